using LordaNix.PC_CCDP.common;
using LordaNix.PC_CCDP.device;
using Xunit;

namespace Tests.LordaNix {
	public class CoreDeviceTests {
		[Fact]
		public void DeviceFacadeStartsDetectsAndFollowsTheDevice() {
			var m = DeviceManager.Manager;
			var d = m.Device;
			// The manager and its device are process-wide and CacheState does not cover them, so
			// these fields are restored in finally.
			var kept = (d.Binded, d.Bios, d.HostIp, d.DetectTime, d.DetectPort, d.DetectFast, d.Detecting);
			using (new CacheState()) {
				try {
					foreach (bool debug in new[] { true, false }) {
						YCache.Cache.StartDebug = debug;
						m.StartDevice("127.0.0.1", 6001, "FREE", "dev");
						Assert.Equal("bootstrap_start2", d.LastCall);
						// The port is passed as a short. The debug flag is the last argument and
						// follows YCache.Cache.StartDebug.
						Assert.Equal(new object[] { "127.0.0.1", (short)6001, "FREE", "dev", "", debug }, d.LastArgs);
					}

					d.Binded = true;
					d.Bios = true;
					Assert.True(m.IsBindStatusBios && !m.IsBindStatusNone && m.IsOnBios && !m.IsOnBusiness);
					d.HostIp = "127.0.0.1";
					YCache.Cache.AutoConnectDevIp = "127.0.0.1";
					m.ChangeNetAndDetect();
					Assert.Equal(("0.0.0.0", false, ""), (YCache.Cache.AutoConnectDevIp, d.Binded, d.HostIp));
					Assert.Equal((6001, 500, true, true), (d.DetectPort, d.DetectTime, d.DetectFast, d.Detecting));
					Assert.True(m.IsBindStatusNone && !m.IsBindStatusBios);
				} finally {
					(d.Binded, d.Bios, d.HostIp, d.DetectTime, d.DetectPort, d.DetectFast, d.Detecting) = kept;
				}
			}
		}

		[Fact]
		public void SetDeviceTakesTheAutoConnectAddressAndValidates() {
			using (new CacheState()) {
				var c = YCache.Cache;
				c.AutoConnectDevIp = "127.0.0.1";
				c.AutoConnectDevPort = 7000;
				YCacheFunction.Device.SetDevice("Box", "D1");
				Assert.Equal(("Box", "D1", "127.0.0.1", (short)7000), (c.CurrentDevice.DeviceName, c.CurrentDevice.DeviceId, c.CurrentDevice.Ip, c.CurrentDevice.Port));
				// The device is not yet marked valid, so it counts as unconnected and GetPort
				// gives the default port rather than 7000.
				Assert.False(YCacheFunction.Device.IsConnected());
				Assert.Equal(YCache.DefaultTcpPort, YCacheFunction.Device.GetPort());

				// no auto-connect address: the stored one stays
				c.AutoConnectDevIp = null;
				c.AutoConnectDevPort = 0;
				YCacheFunction.Device.SetDevice("Box2", "D2");
				Assert.Null(YCacheFunction.Device.GetIp());
				// The address and port read back only once the device is marked valid.
				YCacheFunction.Device.SetValidDevice();
				Assert.True(YCacheFunction.Device.IsConnected());
				Assert.Equal(("127.0.0.1", (short)7000), (YCacheFunction.Device.GetIp(), YCacheFunction.Device.GetPort()));
				YCacheFunction.Device.SetValidDevice(false);
				Assert.False(YCacheFunction.Device.IsConnected());
			}
		}
	}
}
