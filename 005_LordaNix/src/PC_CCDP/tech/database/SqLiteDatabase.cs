/*
 * Keeps one shared SQLite store, reached through the static TechnicianDatabase instance, for the
 * technician profile table TEC_MY and the key/value table TEC_KV. Open must succeed before
 * anything else, because every command runs on the connection that Open stores in _mConnection.
 * Every write goes through ExecuteNonQuery, which wraps the single statement in its own
 * begin/commit and rolls back on failure. Every read goes through Select, which turns rows into
 * dictionaries keyed by the requested column names. Exceptions are logged and swallowed, so a
 * caller sees an empty result or a no-op rather than an error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using LordaNix.PC_CCDP.log;
using static PC_Update.tools.YTool;
using System.Data.SQLite;

namespace LordaNix.PC_CCDP.tech.database
{
	public class SqLiteDatabase
	{
		/// <summary>
		/// Private, so the only instance is the static MTechnicianDatabase.
		/// </summary>
		private SqLiteDatabase()
		{
			
		}

		/// <summary>
		/// SQLite creates a missing file when a connection opens, so opening and closing one leaves
		/// an empty database file. A blank path or an existing file returns at once, and a failure
		/// is only logged.
		/// </summary>
		private void Create(string path)
		{
			if (string.IsNullOrWhiteSpace(path))
			{
				return;
			}
			try
			{
				if (File.Exists(path))
				{
					return;
				}
				string connectionString = $"data source={path}";
				using (var conn = new SQLiteConnection(connectionString))
				{
					conn.Open();
					conn.Close();
				}
			}
			catch (Exception ex)
			{
				PCLogger.warn(ex.StackTrace);
			}
		}
		/// <summary>
		/// Open runs only once: after a success, later calls return true without looking at the
		/// path, even if it differs. A missing file is created first. It returns false when opening
		/// throws, and _mHasOpened stays false.
		/// </summary>
		public bool Open(string path)
		{
			if (_mHasOpened)
			{
				return true;
			}
			if (!File.Exists(path))
			{
				Create(path);
			}
			try
			{
				string connectionString = $"data source={path}";
				_mConnection = new SQLiteConnection(connectionString);
				_mConnection.Open();
				_mHasOpened = true;
				return true;
			}
			catch (Exception ex)
			{
				PCLogger.warn(ex.StackTrace);
			}
			return false;
		}

		public void Close()
		{
			// The flag is cleared before the connection closes, so a later Open builds a fresh
			// connection.
			_mHasOpened = false;
			if (_mConnection != null)
			{
				_mConnection.Close();
				_mConnection = null;
			}
		}
		#region 技师端

		/// <summary>
		/// For an existing table, each listed column is added only when ExistField does not find
		/// its name in the table's stored CREATE statement. A missing table is created with all
		/// columns at once.
		/// </summary>
		public void CreateMyTable()
		{
			if (ExistTable("TEC_MY"))
			{
				if (!ExistField("TEC_MY", "Role"))
				{
					ExecuteNonQuery("ALTER TABLE [TEC_MY] ADD COLUMN [Role] INT DEFAULT 1;", null);
				}
				if (!ExistField("TEC_MY", "UnionId"))
				{
					ExecuteNonQuery("ALTER TABLE [TEC_MY] ADD COLUMN [UnionId] TEXT ;", null);
				}
				if (!ExistField("TEC_MY", "RoleIds"))
				{
					ExecuteNonQuery("ALTER TABLE [TEC_MY] ADD COLUMN [RoleIds] TEXT ;", null);
				}
				if (!ExistField("TEC_MY", "SellServerId"))
				{
					ExecuteNonQuery("ALTER TABLE [TEC_MY] ADD COLUMN [SellServerId] TEXT ;", null);
				} 
				return;
			}
			var sb = new StringBuilder();
			sb.Append("CREATE TABLE IF NOT EXISTS [TEC_MY] (");
			sb.Append("[" + SqLiteKey.TecMy.KeyId + "] INT64 NOT NULL, ");
			sb.Append("[" + SqLiteKey.TecMy.KeyNickName + "] TEXT, ");
			sb.Append("[" + SqLiteKey.TecMy.KeyIcon + "] TEXT, ");
			sb.Append("[" + SqLiteKey.TecMy.KeyTempToken + "] TEXT, ");
			sb.Append("[" + SqLiteKey.TecMy.KeyRongToken + "] TEXT, ");
			sb.Append("[" + SqLiteKey.TecMy.KeyRole + "] INT, ");
			sb.Append("[" + SqLiteKey.TecMy.UnionId + "] TEXT, ");
			sb.Append("[" + SqLiteKey.TecMy.RoleIds + "] TEXT, ");
			sb.Append("[" + SqLiteKey.TecMy.SellServerId + "] TEXT, ");
			// The id column is the primary key, so REPLACE INTO with an existing id overwrites
			// that row.
			sb.Append("CONSTRAINT [] PRIMARY KEY ([" + SqLiteKey.TecMy.KeyId + "]))");
			ExecuteNonQuery(sb.ToString(), null);
		}

		public void UpdateMy(TechnicianMySelf my)
		{
			ClearMy();
			var dic = new Dictionary<string, object>
			{
				{SqLiteKey.TecMy.KeyId, my.Id},
				{SqLiteKey.TecMy.KeyNickName, my.NickName},
				{SqLiteKey.TecMy.KeyIcon, my.Icon},
				{SqLiteKey.TecMy.KeyTempToken, my.TempToken},
				{SqLiteKey.TecMy.KeyRongToken, my.RongToken},
                {SqLiteKey.TecMy.KeyRole, my.Role},
                {SqLiteKey.TecMy.UnionId, my.UnionId},
                {SqLiteKey.TecMy.RoleIds, my.RoleIds},
                {SqLiteKey.TecMy.SellServerId, my.SellServerId}
            };
            var sb = new StringBuilder();
			var parameters = new List<SQLiteParameter>();
			sb.Append("REPLACE INTO `TEC_MY`");
			sb.Append(" ( " + string.Join(",", dic.Keys.ToArray()) + ")");
			sb.Append(" values(");
			var keys = new List<string>();
			keys.AddRange(dic.Keys);
			foreach (var key in keys)
			{
				sb.Append("@" + key);
				// Puts a comma after every placeholder but the last. IndexOf is exact here because
				// dictionary keys are unique.
				if (keys.IndexOf(key) != keys.Count - 1)
				{
					sb.Append(",");
				}
				parameters.Add(new SQLiteParameter("@" + key, dic[key]));
			}
			sb.Append(");");
			ExecuteNonQuery(sb.ToString(), parameters);
		}

		public void UpdateMyRongToken(int id, string rongToken)
		{
			UpdateMyField(id, SqLiteKey.TecMy.KeyRongToken, rongToken);
		}

		/// <summary>
		/// The field name is put into the SQL text both as the column and as the parameter name, so
		/// it must be a valid column identifier. The value and the id are bound as parameters. If
		/// no row has that id, nothing changes.
		/// </summary>
		public void UpdateMyField(int id, string field, object val)
		{
			var sb = new StringBuilder();
			var parameters = new List<SQLiteParameter>();
			sb.Append("UPDATE `TEC_MY` ");
			sb.Append(" SET ");
			sb.Append(field + "= @" + field);
			sb.Append(" WHERE ");
			sb.Append(SqLiteKey.TecMy.KeyId + "= @" + SqLiteKey.TecMy.KeyId);
			parameters.Add(new SQLiteParameter("@" + field, val));
			parameters.Add(new SQLiteParameter("@" + SqLiteKey.TecMy.KeyId, id));
			ExecuteNonQuery(sb.ToString(), parameters);
		}

		public void ClearMy()
		{
			// The guard avoids a logged failure when UpdateMy runs before the table exists.
			if (!ExistTable("TEC_MY"))
			{
				return;
			}
			var sb = new StringBuilder();
			sb.Append("DELETE FROM `TEC_MY`");
			ExecuteNonQuery(sb.ToString(), null);
		}

		/// <summary>
		/// Returns the temp token of the first row. It returns "" when the table is empty or
		/// missing, or when the query fails, because Select returns an empty list on error.
		/// </summary>
		public string QueryLoginToken()
		{
			var sb = new StringBuilder();
			sb.Append("SELECT " + SqLiteKey.TecMy.KeyTempToken + " FROM `TEC_MY`");
			var columns = new List<string> { SqLiteKey.TecMy.KeyTempToken };
			var map = Select(sb.ToString(), columns, null);
			if (map.Count > 0)
			{
				return SqLiteTool.GetFromMap(map[0], SqLiteKey.TecMy.KeyTempToken, "");
			}
			return "";
		}
		#endregion

		#region 键值对

		/// <summary>
		/// TEC_KV has no key constraint. UpdateKeyVal keeps keys unique by deleting before it
		/// inserts.
		/// </summary>
		public void CreateTableKeyVal()
		{
			var sb = new StringBuilder();
			sb.Append("CREATE TABLE IF NOT EXISTS [TEC_KV] (");
			sb.Append("[" + SqLiteKey.TecKeyVal.KeyKey + "] TEXT NOT NULL, ");
			sb.Append("[" + SqLiteKey.TecKeyVal.KeyVal + "] TEXT");
			sb.Append(")");
			ExecuteNonQuery(sb.ToString(), null);
		}

		/// <summary>
		/// A null or empty key is ignored. The delete and the insert are separate ExecuteNonQuery
		/// calls, and each one commits on its own.
		/// </summary>
		public void UpdateKeyVal(string key,string val)
		{
			if (string.IsNullOrEmpty(key))
			{
				return;
			}
			var sqlD = "delete from `TEC_KV` where " + SqLiteKey.TecKeyVal.KeyKey + "=@" + SqLiteKey.TecKeyVal.KeyKey;
			var parameters = new List<SQLiteParameter> {new SQLiteParameter("@" + SqLiteKey.TecKeyVal.KeyKey, key)};
			ExecuteNonQuery(sqlD, parameters);

			var sqlI = "insert into `TEC_KV` ( " + SqLiteKey.TecKeyVal.KeyKey + "," + SqLiteKey.TecKeyVal.KeyVal + ") values (@" + SqLiteKey.TecKeyVal.KeyKey + ",@" + SqLiteKey.TecKeyVal.KeyVal + ");";
			// The list already holds the key parameter used by the delete, so only the value
			// parameter is added for the insert.
			parameters.Add(new SQLiteParameter("@" + SqLiteKey.TecKeyVal.KeyVal, val));
			ExecuteNonQuery(sqlI, parameters);
		}

		/// <summary>
		/// Returns "" when the database is not open, the key is absent, or the query fails.
		/// </summary>
		public string GetKeyVal(string key)
		{
			if (!_mHasOpened)
			{
				return "";
			}
			var columns = new List<string> { SqLiteKey.TecKeyVal.KeyKey, SqLiteKey.TecKeyVal.KeyVal };
			var sb = new StringBuilder();
			sb.Append("select * from `TEC_KV` where ");
			sb.Append(SqLiteKey.TecKeyVal.KeyKey);
			sb.Append(" = @");
			sb.Append(SqLiteKey.TecKeyVal.KeyKey);
			var parameters = new List<SQLiteParameter>
			{
				new SQLiteParameter("@" + SqLiteKey.TecKeyVal.KeyKey, key)
			};
			var map = Select(sb.ToString(), columns, parameters);
			if (map != null && map.Count > 0)
			{
				return YMap.GetString(map[0], SqLiteKey.TecKeyVal.KeyVal, "");
			}
			return "";
		}


		#endregion

		public static SqLiteDatabase TechnicianDatabase => MTechnicianDatabase;
		/// <summary>
		/// Shared by all commands. It is null until Open succeeds and again after Close.
		/// </summary>
		private SQLiteConnection _mConnection;
		/// <summary>
		/// Set only by a successful Open. Open and GetKeyVal read it.
		/// </summary>
		private bool _mHasOpened;

		#region 基础方法

		/// <summary>
		/// On any exception the SQL and the stack trace are logged and the transaction is rolled
		/// back. Nothing is thrown to the caller. A failed BeginTransaction is also only logged.
		/// </summary>
		private void ExecuteNonQuery(string sql, List<SQLiteParameter> parameters)
		{
			BeginTransaction();
			try
			{
				using (var cmd = new SQLiteCommand())
				{
					cmd.Connection = _mConnection;
					cmd.CommandText = sql;
					if (parameters != null)
					{
						cmd.Parameters.AddRange(parameters.ToArray());
					}
					cmd.ExecuteNonQuery();
				}
				Commit();
			}
			catch (Exception ex)
			{
				PCLogger.warn(sql);
				PCLogger.warn(ex.StackTrace);
				Rollback();
			}
		}

		/// <summary>
		/// Each row's values are read by name through dr[column], so each entry in columns must
		/// match a result-set name, such as the alias cnt. On an exception, the rows read so far
		/// are still returned.
		/// </summary>
		private List<Dictionary<string, object>> Select(string sql, List<string> columns, List<SQLiteParameter> parameters)
		{
			var list = new List<Dictionary<string, object>>();
			try
			{
				using (var cmd = new SQLiteCommand())
				{
					cmd.Connection = _mConnection;
					cmd.CommandText = sql;
					if (parameters != null)
					{
						cmd.Parameters.AddRange(parameters.ToArray());
					}
					var dr = cmd.ExecuteReader();
					if (dr != null)
					{
						if (dr.HasRows)
						{
							while (dr.Read())
							{
								var map = new Dictionary<string, object>();
								foreach (var column in columns)
								{
									map[column] = dr[column];
								}
								list.Add(map);
							}
						}
						dr.Close();
					}
				}
			}
			catch (Exception ex)
			{
				PCLogger.warn(sql);
				PCLogger.warn(ex.StackTrace);
			}
			return list;
		}
		private void BeginTransaction()
		{
			try
			{
				using (var cmd = new SQLiteCommand())
				{
					cmd.Connection = _mConnection;
					cmd.CommandText = "begin transaction;";
					cmd.ExecuteNonQuery();
				}
			}
			catch (Exception ex)
			{
				PCLogger.warn(ex.StackTrace);
			}
		}
		private void Commit()
		{
			try
			{
				using (var cmd = new SQLiteCommand())
				{
					cmd.Connection = _mConnection;
					cmd.CommandText = "COMMIT;";
					cmd.ExecuteNonQuery();
				}
			}
			catch (Exception ex)
			{
				PCLogger.warn(ex.StackTrace);
			}
		}
		private void Rollback()
		{
			try
			{
				using (var cmd = new SQLiteCommand())
				{
					cmd.Connection = _mConnection;
					cmd.CommandText = "ROLLBACK;";
					cmd.ExecuteNonQuery();
				}
			}
			catch (Exception ex)
			{
				PCLogger.warn(ex.StackTrace);
			}
		}
		/// <summary>
		/// Counts sqlite_master entries of type table with this exact name. The "cnt" alias is the
		/// column that Select reads.
		/// </summary>
		public bool ExistTable(string tableName)
		{
			var sb = new StringBuilder();
			sb.Append("SELECT COUNT(*) cnt FROM sqlite_master where type='table' and name=@tableName");
			var columns = new List<string> { "cnt" };
			var parameters = new List<SQLiteParameter> { new SQLiteParameter("@tableName", tableName) };
			var map = Select(sb.ToString(), columns, parameters);
			return map.Count > 0 && SqLiteTool.GetIntFromMap(map[0], "cnt") > 0;
		}

		/// <summary>
		/// This is a substring test on the table's CREATE text: fieldName "Role" becomes the
		/// pattern "%Role%", which also matches a table that has only RoleIds.
		/// </summary>
		public bool ExistField(string tableName,string fieldName)
		{
			var sb = new StringBuilder();
			sb.Append("SELECT COUNT(*) cnt FROM sqlite_master where name=@tableName and sql like @fieldPattern");
			var columns = new List<string> { "cnt" };
			var parameters = new List<SQLiteParameter>
			{
				new SQLiteParameter("@tableName", tableName),
				new SQLiteParameter("@fieldPattern", "%" + fieldName + "%")
			};
			var map = Select(sb.ToString(), columns, parameters);
			return map.Count > 0 && SqLiteTool.GetIntFromMap(map[0], "cnt") > 0;
		}
		#endregion
		/// <summary>
		/// Created when the type initializes. TechnicianDatabase exposes it.
		/// </summary>
		private static readonly SqLiteDatabase MTechnicianDatabase = new SqLiteDatabase();

	}





}
