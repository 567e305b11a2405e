// 代替: DB2 への接続。接続文字列を PostgreSQL (Npgsql) のものに直してつなぐ。
//   server (host:port) → ホスト名、database / uid / pwd → そのままデータベース名・ロール・パスワード
// 環境変数 PGHOST / PGPORT があれば、どのサーバー名も PGHOST (ホスト名または unix ソケットのフォルダ) の
// PGPORT 番 (なければ 5432) の PostgreSQL に向ける。起動コマンドとテストがこれを設定する。
using System;
using System.Data;
using System.Data.Common;
using Npgsql;

namespace DB2StandIn
{
	public class DB2Connection : DbConnection
	{
		private readonly NpgsqlConnection inner = new NpgsqlConnection();
		private string connectionString = "";

		public override string ConnectionString
		{
			get { return connectionString; }
			set
			{
				connectionString = value ?? "";
				inner.ConnectionString = ToNpgsql(connectionString);
			}
		}

		/// <summary>DB2 形式の接続文字列 (server=ホスト:ポート;database=;uid=;pwd=) を Npgsql 形式にする</summary>
		private static string ToNpgsql(string value)
		{
			DbConnectionStringBuilder given = new DbConnectionStringBuilder { ConnectionString = value };
			NpgsqlConnectionStringBuilder pg = new NpgsqlConnectionStringBuilder();
			// The host comes from PGHOST when it is set, otherwise from the part of server before
			// the colon. The port after the colon is always dropped in favour of PGPORT or 5432,
			// unlike the IBM provider, which connects to the port written in server.
			pg.Host = Environment.GetEnvironmentVariable("PGHOST") ?? Convert.ToString(given["server"]).Split(':')[0];
			string port = Environment.GetEnvironmentVariable("PGPORT");
			pg.Port = string.IsNullOrEmpty(port) ? 5432 : int.Parse(port);
			pg.Database = Convert.ToString(given["database"]);
			pg.Username = Convert.ToString(given["uid"]);
			pg.Password = Convert.ToString(given["pwd"]);
			return pg.ConnectionString;
		}

		public override string Database { get { return inner.Database; } }
		public override string DataSource { get { return inner.DataSource; } }
		public override string ServerVersion { get { return inner.ServerVersion; } }
		public override ConnectionState State { get { return inner.State; } }
		public override void ChangeDatabase(string databaseName) { inner.ChangeDatabase(databaseName); }
		public override void Open() { inner.Open(); }
		public override void Close() { inner.Close(); }
		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { return inner.BeginTransaction(isolationLevel); }
		protected override DbCommand CreateDbCommand() { return inner.CreateCommand(); }

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				inner.Dispose();
			base.Dispose(disposing);
		}
	}
}
