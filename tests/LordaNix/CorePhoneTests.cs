using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;
using LordaNix.PC_CCDP.json;
using LordaNix.PC_CCDP.net.udp;
using Xunit;

namespace Tests.LordaNix {
	public class CorePhoneTests {
		/// <summary>
		/// Binds 6003 on loopback, the port the detector and connectors send to. The 3 second
		/// timeout makes a lost packet fail the test instead of hanging it.
		/// </summary>
		static UdpClient Peer() {
			var peer = new UdpClient(new IPEndPoint(IPAddress.Loopback, 6003));
			peer.Client.ReceiveTimeout = 3000;
			return peer;
		}

		static string Receive(UdpClient peer, ref IPEndPoint from) {
			return Encoding.UTF8.GetString(peer.Receive(ref from));
		}

		[Fact]
		public void DetectorReportsThePeersSingleReply() {
			var replies = new BlockingCollection<string>();
			// 42 comes back as requestId in the search command.
			var detector = new PhoneDetector(42);
			using (var peer = Peer()) {
				try {
					detector.Start("127.0.0.1", null, (text, from) => replies.Add(text + "@" + from.Port));
					var from = new IPEndPoint(IPAddress.Any, 0);
					var search = new JsonObject(Receive(peer, ref from));
					Assert.Equal(("search", 42L), (search.Get("cmd"), search.GetLong("requestId")));
					peer.Send(Encoding.UTF8.GetBytes("phone"), 5, from);
					Assert.True(replies.TryTake(out string reply, 3000));
					// The callback gets the reply text and its sender, so the port shows it came
					// from the peer.
					Assert.Equal("phone@6003", reply);
				} finally {
					detector.Stop();
				}
			}
		}

		[Fact]
		public void ConnectorRetriesUntilThePeerAnswers() {
			var answered = new FtpConnector();
			var unanswered = new FtpConnector();
			using (var peer = Peer()) {
				try {
					answered.Start("127.0.0.1", null);
					unanswered.Start("127.0.0.1", null);
					answered.Send("hello");
					var from = new IPEndPoint(IPAddress.Any, 0);
					Assert.Equal("hello", Receive(peer, ref from));
					// The second copy is a resend, because the connector has had no answer yet.
					Assert.Equal("hello", Receive(peer, ref from));
					peer.Send(Encoding.UTF8.GetBytes("ok"), 2, from);
					Assert.True(answered.HasConntect());

					// the peer holds port 6003 but never answers this one
					unanswered.Send("hello");
					Assert.False(unanswered.HasConntect());
				} finally {
					answered.Stop();
					unanswered.Stop();
				}
			}
		}
	}
}
