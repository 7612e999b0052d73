using System;
using System.Data.SQLite;
using System.IO;
using LordaNix.PC_CCDP.common;
using LordaNix.PC_CCDP.json;
using LordaNix.PC_CCDP.tech.database;
using Xunit;

namespace Tests.LordaNix {
	public class CoreDatabaseTests {
		[Fact]
		public void TechnicianStoreCreatesUpgradesSavesAndReadsBack() {
			// The database is a shared singleton. It is closed before each open and again in
			// finally, so neither pass nor a later test finds it open on another file.
			var db = SqLiteDatabase.TechnicianDatabase;
			string dir = Path.Combine(Path.GetTempPath(), "core-db-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			string old = Path.Combine(dir, "old.db");
			using (var conn = new SQLiteConnection("data source=" + old)) {
				conn.Open();
				// old.db gets a TEC_MY table without SellServerId. The second pass shows that
				// CreateMyTable adds the column to an existing table.
				using (var cmd = new SQLiteCommand("CREATE TABLE [TEC_MY] ([KId] INT64 NOT NULL, [NickName] TEXT, [Icon] TEXT, [TempToken] TEXT, [RongToken] TEXT)", conn))
					cmd.ExecuteNonQuery();
			}
			using (new CacheState()) {
				try {
					// A new file is tried first, then the old schema. Both must give the same
					// results.
					foreach (string path in new[] { Path.Combine(dir, "new.db"), old }) {
						db.Close();
						Assert.True(db.Open(path));
						db.CreateMyTable();
						db.CreateTableKeyVal();
						Assert.True(db.ExistField("TEC_MY", "SellServerId"));
						YCacheFunction.Database.RefreshSelf(new JsonObject("{\"userId\":7,\"nickName\":\"Li\",\"token\":\"T7\",\"role\":2,\"roleIds\":[3,5],\"sellServerId\":\"S1\"}"));
						Assert.Equal("T7", db.QueryLoginToken());
						Assert.Equal((7, "Li", "S1", 5), (YCacheFunction.Technician.SelfId(), YCacheFunction.Technician.SelfNickname(), YCacheFunction.Technician.SelfSellServerId(), YCacheFunction.Technician.SelfRoleIds().GetInt(1)));
						Assert.True(YCacheFunction.Technician.IsSalesman() && YCacheFunction.Technician.IsAppManager());

						db.UpdateKeyVal(SqliteField.KeySilence, "1");
						YCacheFunction.Database.LoadSlience();
						Assert.True(YCache.Cache.Silence);
						db.UpdateKeyVal(SqliteField.KeySilence, "0");
						// A key that was never written reads back as an empty string, not null.
						Assert.Equal(("0", ""), (db.GetKeyVal(SqliteField.KeySilence), db.GetKeyVal(SqliteField.KeyZone)));
						YCacheFunction.Database.LoadSlience();
						Assert.False(YCache.Cache.Silence);
					}
				} finally {
					db.Close();
					// The folder may still be held open. A failed delete is ignored so it cannot
					// hide the test result.
					try { Directory.Delete(dir, true); } catch (IOException) { }
				}
			}
		}
	}
}
