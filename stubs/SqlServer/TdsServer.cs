// 代替: SQL Server (Windows のデータベースサーバー)。この環境には SQL Server がないので、
// SqlClient (System.Data.SqlClient) が話す TDS をループバックで受け、SQL をローカルの PostgreSQL で実行する。
//   mono SqlServerStandIn.exe [ポート (既定 1433)]
// 接続文字列の server=localhost (既定のポート) や server=localhost,ポート がここに届く。
// PostgreSQL の場所は環境変数 PGHOST / PGPORT (なければ localhost:5432)。ログインのユーザー・パスワード・
// データベースはそのまま PostgreSQL のロール・パスワード・データベースになる。
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServerStandIn
{
	public static class TdsServer
	{
		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 1433;
			TcpListener listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Console.WriteLine("SQL Server stand-in: localhost," + port);
			while (true)
			{
				TcpClient client = listener.AcceptTcpClient();
				new Thread(new TdsSession(client).Run) { IsBackground = true }.Start();
			}
		}
	}
}
