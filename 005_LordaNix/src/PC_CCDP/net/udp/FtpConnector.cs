/*
 * Sends UTF-8 text datagrams to port 6003 of a given host from a local UDP socket, and a
 * background thread passes each received datagram to a callback. Start creates the events and the
 * receiver thread before the socket exists; until then the receiver loop only checks for quit. Any
 * received datagram sets a connected event. Send resets that event, and its retry task and
 * HasConntect both wait on it. Stop closes the socket, signals the receiver to quit, waits up to
 * 200 ms and then aborts the thread.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using LordaNix.PC_CCDP.json;
using LordaNix.PC_CCDP.log;
using static PC_Update.tools.YTool;

namespace LordaNix.PC_CCDP.net.udp
{
	public class FtpConnector
	{
		public string Host { get; set; }

		private UdpClient mClient;
		private IPEndPoint mEndPoint;

		private Thread mReceiver;
		private ManualResetEvent mEventQuit;
		private ManualResetEvent mEventDone;

		private Action<string, IPEndPoint> mFnCallback;


		private ManualResetEvent mEventConnected;



		public void Start(string host, Action<string, IPEndPoint> fnCallback)
		{
			this.Host = host;
			mFnCallback = fnCallback;

			StartReceiver();
			StartBroadcast(host);
		}

		public void Stop()
		{
			CloseBroadcast();
			StopReceiver();
		}

		public void Send(string message, bool retry = true, int retryCount = 3)
		{
			if (mClient != null)
			{
				// Resetting first means only a datagram that arrives after this send counts as a
				// reply for the retry loop and HasConntect.
				mEventConnected.Reset();
				TrySend(message);

				if (retry)
				{
					Task.Factory.StartNew(
					() =>
					{
						// With the default retryCount of 3 the message goes out at most 4 times:
						// once now, plus up to three resends, each after 500 ms with no reply.
						while (retryCount-- > 0)
						{
							if (mEventConnected.WaitOne(500))
								break;

							TrySend(message);
						}
					});
				}
			}
		}

		public bool HasConntect()
		{
			// Blocks the caller for up to 5000 ms and returns true as soon as any datagram has
			// arrived since the last reset in Send.
			return mEventConnected.WaitOne(5000);
		}

		private void TrySend(string message)
		{
			byte[] buf = Encoding.UTF8.GetBytes(message);
			mClient.Send(buf, buf.Length, mEndPoint);
			PCLogger.Debug(message);
		}

		private void StartBroadcast(string host)
		{
			// Port 0 lets the OS pick the local port, so replies come back to this same client,
			// which the receiver thread reads from.
			mClient = new UdpClient(new IPEndPoint(IPAddress.Any, 0));
			mEndPoint = new IPEndPoint(IPAddress.Parse(host), 6003);
		}

		private void StartReceiver()
		{
			mEventQuit = new ManualResetEvent(false);
			mEventDone = new ManualResetEvent(false);
			mEventConnected = new ManualResetEvent(false);

			mReceiver = new Thread(new ParameterizedThreadStart(DoReceive));
			mReceiver.Start();
		}

		private void CloseBroadcast()
		{
			if (mClient != null)
			{
				mClient.Close();
				mClient = null;
			}
		}

		private void StopReceiver()
		{
			mEventQuit.Set();
			mEventDone.WaitOne(200);

			if (mReceiver != null)
			{
				mReceiver.Abort();
				mReceiver = null;
			}

			mEventQuit = null;
			mEventDone = null;
		}


		private void DoReceive(object obj)
		{
			IPEndPoint remoteIP = new IPEndPoint(IPAddress.Any, 0);

			while (true)
			{
				// The 100 ms wait also serves as the loop's delay, so quit is noticed within about
				// 100 ms whenever Receive is not blocking.
				if (mEventQuit.WaitOne(100))
				{
					mEventDone.Set();
					return;
				}

				try
				{
					if (mClient != null)
					{
						// remoteIP is overwritten with each sender's address, so the callback gets
						// the real source rather than mEndPoint.
						string text = Encoding.UTF8.GetString(mClient.Receive(ref remoteIP));
						mEventConnected.Set();

						if (mFnCallback != null)
						{
							mFnCallback(text, remoteIP);
						}
					}
				}
				catch (Exception ex)
				{
					PCLogger.error(ex.Message);
				}
			}
		}
	}
}
