// 代替: DB2 の ADO.NET プロバイダ (IBM.Data.DB2)。
// この環境には DB2 がないので、ローカルの PostgreSQL (Npgsql) が代わりに答える。
// プログラムの .config の <system.data><DbProviderFactories> でプロバイダ名 IBM.Data.DB2 をこのクラスに向ける。
using System.Data.Common;
using Npgsql;

namespace DB2StandIn
{
	public class DB2Factory : DbProviderFactory
	{
		/// <summary>DbProviderFactories が探すインスタンス</summary>
		public static readonly DB2Factory Instance = new DB2Factory();

		public override DbConnection CreateConnection()
		{
			return new DB2Connection();
		}

		public override DbParameter CreateParameter()
		{
			return new NpgsqlParameter();
		}
	}
}
