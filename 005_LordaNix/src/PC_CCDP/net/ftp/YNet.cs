/*
 * Network helpers: an ICMP ping check, a TCP connect attempt bounded by a timeout, and a lookup of
 * the first active adapter's MAC address. TryConnect starts an asynchronous connect and blocks on
 * a ManualResetEvent that CallBackMethod signals. The callback passes the result back through a
 * static flag. Both the event and the flag are class-wide, so every TryConnect call shares them.
 */
using System;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
 

namespace LordaNix.PC_CCDP.net.ftp
{
    public static class YNet
    {
        /// <summary>
        /// Reset at the start of each TryConnect and set by the callback, whether the connect
        /// succeeded or failed.
        /// </summary>
        private static readonly ManualResetEvent TimeoutObject = new ManualResetEvent(false);
        private static bool _isConnectionSuccessful;

        public static bool PingHost(string host, int port)
        {
            try
            {
                bool pingable = false;
                using Ping pinger = new Ping();
                // A Success reply returns true; any other status, or an exception such as an
                // unknown host, returns false.
                PingReply reply = pinger.Send(host);
                if (reply != null && reply.Status == IPStatus.Success)
                {
                    pingable = true;
                }
                return pingable;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            return false;
        }

        public static bool TryConnect(string host, int port, int timeout = 5000)
        {
            TimeoutObject.Reset();
            var tcpClient = new TcpClient();
            tcpClient.BeginConnect(host, port, CallBackMethod, tcpClient);

            // Waits up to timeout milliseconds (5000 by default). If the callback signals in time,
            // the flag decides the result; otherwise the client is closed and false is returned.
            if (TimeoutObject.WaitOne(timeout, false))
            {
                if (_isConnectionSuccessful) return true;
            }
            else
            {
                tcpClient.Close();
            }


            return false;
        }

        private static void CallBackMethod(IAsyncResult asyncresult)
        {
            try
            {
                // Cleared first so that a throw from EndConnect leaves the result false.
                _isConnectionSuccessful = false;
                var tcpclient = asyncresult.AsyncState as TcpClient;

                if (tcpclient != null && tcpclient.Client != null)
                {
                    tcpclient.EndConnect(asyncresult);
                    _isConnectionSuccessful = true;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                _isConnectionSuccessful = false;
            }
            finally
            {
                // Set in finally so the waiting TryConnect is released on both success and
                // failure.
                TimeoutObject.Set();
            }
        }

        public static string GetFirstMacAddress()
        {
            string mac = string.Empty;
            NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
            foreach (NetworkInterface adapter in nics)
            {
                if (adapter.OperationalStatus == OperationalStatus.Up)
                {
                    // PhysicalAddress.ToString gives the bytes as uppercase hex with no
                    // separators. The loop stops at the first adapter that is Up, and an empty
                    // string means no adapter was.
                    mac += adapter.GetPhysicalAddress().ToString();
                    Console.WriteLine(mac);
                    break;
                }
            }
            return mac;
        }
    }
}
