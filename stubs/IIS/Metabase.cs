// 代替: IIS のメタベース (IIS://localhost/W3SVC/<サイト ID>/Root/<仮想ディレクトリ>)。
// この環境には IIS がないので、渡された仮想ディレクトリをサイトごとに XML ファイル metabase.xml に持つ。
// ファイルのフォルダは環境変数 IIS_METABASE_DIR、なければプログラムのフォルダの IIS。
using System;
using System.IO;
using System.Xml;

namespace IIS
{
	public class Metabase
	{
		private readonly string path;
		private readonly XmlDocument doc = new XmlDocument();

		public Metabase()
		{
			string dir = Environment.GetEnvironmentVariable("IIS_METABASE_DIR");
			if (string.IsNullOrEmpty(dir))
				dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IIS");
			path = Path.Combine(dir, "metabase.xml");
			if (File.Exists(path))
				doc.Load(path);
			else
				doc.AppendChild(doc.CreateElement("metabase"));
		}

		/// <summary>サイトに仮想ディレクトリを作る (あれば設定を置き換える)</summary>
		public void SetVirtualDir(string siteId, string siteName, string name, string physicalPath, int authFlags, string appPool, string domain)
		{
			XmlElement site = null;
			foreach (XmlElement e in doc.DocumentElement.ChildNodes)
				if (e.GetAttribute("id") == siteId)
					site = e;
			if (site == null)
			{
				site = (XmlElement)doc.DocumentElement.AppendChild(doc.CreateElement("site"));
				site.SetAttribute("id", siteId);
				site.SetAttribute("name", siteName);
			}
			XmlElement dir = null;
			foreach (XmlElement e in site.ChildNodes)
				if (string.Equals(e.GetAttribute("name"), name, StringComparison.OrdinalIgnoreCase))
					dir = e;
			if (dir == null)
				dir = (XmlElement)site.AppendChild(doc.CreateElement("virtualdir"));
			dir.SetAttribute("name", name);
			dir.SetAttribute("path", physicalPath);
			dir.SetAttribute("authflags", authFlags.ToString());
			dir.SetAttribute("apppool", appPool);
			dir.SetAttribute("domain", domain);
			// Only this XML file changes; nothing is served over HTTP, unlike IIS, where a virtual
			// directory makes the folder reachable under the site.
			Save();
		}

		/// <summary>名前の仮想ディレクトリを (どのサイトにあっても) 消す。なければ何もしない</summary>
		public void RemoveVirtualDir(string name)
		{
			foreach (XmlElement e in doc.SelectNodes("/metabase/site/virtualdir"))
				if (string.Equals(e.GetAttribute("name"), name, StringComparison.OrdinalIgnoreCase))
					e.ParentNode.RemoveChild(e);
			Save();
		}

		private void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			doc.Save(path);
		}
	}
}
