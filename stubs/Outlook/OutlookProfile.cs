// 代替: Outlook (メールクライアントのプロファイル)。この環境には Outlook がないので、メールのフォルダを
// この機械のフォルダで表す: $OUTLOOK_DATA (既定は実行ファイルのフォルダの Outlook) の下のフォルダ (受信トレイ など)。
using System;
using System.Collections.Generic;
using System.IO;

namespace OutlookStandIn
{
	/// <summary>Outlook のプロファイル</summary>
	public static class OutlookProfile
	{
		/// <summary>メールのフォルダ名 (名前順)。プロファイルがなければ空。</summary>
		public static List<string> GetMailFolders()
		{
			string data = Environment.GetEnvironmentVariable("OUTLOOK_DATA");
			if (String.IsNullOrEmpty(data))
				data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Outlook");
			List<string> folders = new List<string>();
			if (Directory.Exists(data))
				foreach (string dir in Directory.GetDirectories(data))
					folders.Add(Path.GetFileName(dir));
			folders.Sort(StringComparer.Ordinal);
			return folders;
		}
	}
}
