/*
 * Runs Form1, handing it the folder that follows the last "-d" argument, or null.
 */
using System;
using System.Windows.Forms;

namespace PreviewCreator
{
	static class Program
	{
		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// "-d &lt;フォルダ&gt;" ならそのフォルダのプレビューを作って終わる(LeafThrough の「閲覧用データ作成」ボタンから)。
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			string requestFolder = null;
			// The loop stops one short of the end, so a trailing "-d" with no folder is ignored.
			for (int i = 0; i < args.Length - 1; i++)
			{
				if (args[i] == "-d")
				{
					requestFolder = args[i + 1];
				}
			}
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new Form1(requestFolder));
		}
	}
}
