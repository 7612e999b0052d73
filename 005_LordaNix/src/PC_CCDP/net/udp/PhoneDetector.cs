/*
 * Sends a fixed JSON search request to port 6003 of the given host and reports every datagram
 * received back to a callback, together with its sender. Start launches the receiver thread, then
 * creates the socket, then starts a timer. The timer fires after 1 ms and then every second,
 * running the optional pre-detect action before each send. DoOne sends one extra request on
 * demand. Stop closes the socket, stops the receiver thread and disposes the timer. SendDetect
 * does nothing while the socket is null, so a tick that runs after the socket is closed sends
 * nothing.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using LordaNix.PC_CCDP.json;
using LordaNix.PC_CCDP.log;
using static PC_Update.tools.YTool;

namespace LordaNix.PC_CCDP.net.udp
{
	public class PhoneDetector
	{
		private System.Threading.Timer mTimer;

		private UdpClient mClient;
		private IPEndPoint mEndPoint;
		private string mDetect;
		private long mRequestId;

		private Thread mReceiverDetect;
		private ManualResetEvent mEventQuit;
		private ManualResetEvent mEventDone;
		private string mHost;

		private Action mFnPre;
		private Action<string, IPEndPoint> mFnCallback;

		/// <summary>
		/// The request text is built once here, so every send carries the same requestId; a
		/// different id needs a new PhoneDetector.
		/// </summary>
		public PhoneDetector(long requestId)
		{
			mRequestId = requestId;

			JsonObject detect = new JsonObject();
			detect.Put("cmd", "search");
			detect.Put("requestId", mRequestId);
			detect.Put("data", "");

			mDetect = detect.ToString();

		}

		public void Start(string host, Action fnBeforeDetect, Action<string, IPEndPoint> fnCallback)
		{
			mHost = host;
			mFnPre = fnBeforeDetect;
			mFnCallback = fnCallback;

			StartReceiver();
			StartBroadcast(host);

			StartTimer();
		}

		public void Stop()
		{
			CloseBroadcast();
			StopReceiver();

			StopTimer();
		}

		// 送1次
		public void DoOne()
		{
			// Unlike a timer tick, this skips the pre-detect action. It sends nothing before Start
			// or after Stop has closed the socket.
			SendDetect();
		}

		private void StartTimer()
		{
			// A repeated Start keeps the existing timer instead of adding a second one, so sends
			// do not double up.
			if (mTimer != null)
				return;

			// The due time of 1 ms sends the first search almost at once, then one every 1000 ms.
			// Ticks run on thread-pool threads, so mFnPre runs off the caller's thread.
			mTimer = new System.Threading.Timer(state =>
			{
				if (mFnPre != null)
				{
					mFnPre();
				}

				SendDetect();

			}, null, 1, 1000);
		}
		private void StopTimer()
		{
			if (mTimer != null)
			{
				mTimer.Dispose();
				mTimer = null;
			}
		}

		private void StartBroadcast(string host)
		{
			mClient = new UdpClient(new IPEndPoint(IPAddress.Any, 0));
			// IPAddress.Parse accepts only a literal IP address and throws on a host name. By that
			// point the receiver thread is already running.
			mEndPoint = new IPEndPoint(IPAddress.Parse(host), 6003);
		}

		private void StartReceiver()
		{
			mEventQuit = new ManualResetEvent(false);
			mEventDone = new ManualResetEvent(false);

			mReceiverDetect = new Thread(new ParameterizedThreadStart(DoReceive));
			mReceiverDetect.Start();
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

			if (mReceiverDetect != null)
			{
				mReceiverDetect.Abort();
				mReceiverDetect = null;
			}

			mEventQuit = null;
			mEventDone = null;
		}

		private void SendDetect()
		{
			if (mClient != null)
			{
				byte[] buf = Encoding.UTF8.GetBytes(mDetect);
				mClient.Send(buf, buf.Length, mEndPoint);
				PCLogger.Debug(mDetect);
			}
		}
		private void DoReceive(object obj)
		{
			IPEndPoint remoteIP = new IPEndPoint(IPAddress.Any, 0);

			while (true)
			{
				// The 100 ms wait doubles as the poll delay, so a quit request is seen within
				// about 100 ms whenever Receive is not blocking.
				if (mEventQuit.WaitOne(100))
				{
					mEventDone.Set();
					return;
				}

				try
				{
					if (mClient != null)
					{
						// Every datagram from any sender is reported with its source endpoint.
						string text = Encoding.UTF8.GetString(mClient.Receive(ref remoteIP));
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
