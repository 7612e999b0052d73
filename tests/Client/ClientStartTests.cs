using System;
using System.Collections;
using System.Linq;
using System.IO;
using System.Reflection;
using CCDPDeviceRefDll;
using Client;
using LordaNix.PC_CCDP.CCDPCommon;
using LordaNix.PC_CCDP.common;
using LordaNix.PC_CCDP.device;
using LordaNix.PC_CCDP.tech.database;
using LordaNix.popup;
using Server;
using Tests.LordaNix;
using TordeRix;
using Xunit;

namespace Tests.Client {
	public class ClientStartTests {
		[Fact]
		public void StartSetsThePartsGoingAndTheMainWindowOpens() {
			int port = HttpStandIn.FreePort();
			var data = Path.Combine(Path.GetTempPath(), "ccdp-client-" + Guid.NewGuid().ToString("N"));
			var ver = Path.Combine(data, "CCDPWebServer", "CCDP_Web", "zh-cn", "ZipAll.ver");
			Directory.CreateDirectory(Path.GetDirectoryName(ver));
			File.WriteAllText(ver, "20261201\n");
			var server = new StandIn();
			server.Start(port, HttpStandIn.FreePort(), data);
			// The listener list is read by reflection so the test can check for the NotifyListener
			// that Program.Start adds, and later remove it.
			var listeners = (IList)typeof(ListenerManager).GetField("_listeners", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ListenerManager.manager());
			using (new CacheState()) {
				try {
					File.WriteAllText(CacheState.File, File.ReadAllText(CacheState.File).Replace("8091", port.ToString()));
					Program.Start();

					Assert.True(Directory.Exists(Resource.TechnicianScreen) && Directory.Exists(Resource.LogPath));
					Assert.Equal(("127.0.0.1", port, Lang.LanguageChn), (YCache.Cache.DiagnosisServer.Host, YCache.Cache.DiagnosisServer.Port, YCache.Cache.Language));
					Assert.Equal("20261201", YCache.Cache.ResourceVersion);
					Assert.True(SqLiteDatabase.TechnicianDatabase.ExistTable("TEC_MY") && SqLiteDatabase.TechnicianDatabase.ExistTable("TEC_KV"));
					Assert.Contains(listeners.Cast<object>(), o => o is NotifyListener);
					Assert.Equal(6001, DeviceManager.Manager.Device.DetectPort);

					using (var form = new MainForm()) {
						form.Show();
						Ui.Pump(50);
						Assert.Equal(YTextMap.Get(YStrings.Global.Caption), ((TextItem)form.TitleBar.FindItem(form.TitleBar.Xbuilder.MiddleId)).Text);
						var bottom = form.TabBar;
						Assert.Equal(4, new[] { bottom.BoxItemId, bottom.TechItemId, bottom.LearnItemId, bottom.MineItemId }.Distinct().Count());
						// This clicks at five eighths of the tab bar's width, which is expected to
						// land on the learn tab.
						Ui.Click(bottom, bottom.Width * 5 / 8, 30);
						Assert.Equal(bottom.LearnItemId, bottom.CurrentItem);
					}
				} finally {
					// Every NotifyListener is removed so that later tests do not receive its
					// notifications.
					foreach (var o in listeners.Cast<object>().Where(o => o is NotifyListener).ToList())
						DeviceManager.Manager.RemoveListener((IListener)o);
					SqLiteDatabase.TechnicianDatabase.Close();
					File.Delete(Program.DatabaseFile);
					server.Stop();
					Directory.Delete(data, true);
				}
			}
		}
	}
}
