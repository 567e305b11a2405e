using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;

namespace LeafThrough
{
    /// <summary>
    /// クリッカブルマップ(ページ上の領域からのリンク)。
    /// 形式は UTF-8 のテキストで、１行に１リンク: "文書のファイル名\tページ(1～)\tx\ty\t幅\t高さ\tリンク先"。
    /// 位置と大きさはページに対する割合(0～1、左上原点)。リンク先は "#ページ"(同じ文書のページ)、
    /// 文書のパス、または URL。
    /// </summary>
    public class ClickableMap
    {
        /// <summary>
        /// １つのリンク
        /// </summary>
        public class Link
        {
            public string Target;
            public int Page;
            public RectangleF Area;
            public string Url;
        }

        /// <summary>リンクの一覧</summary>
        public List<Link> Links = new List<Link>();
        /// <summary>読み込んだファイル(編集したリンクの保存先。.ltf の中のマップは保存しない)</summary>
        internal string FilePath;

        /// <summary>
        /// クリッカブルマップをファイルから読み込む(.ltf ならその中のすべてのマップ)
        /// </summary>
        public void Load(string path)
        {
            if (!File.Exists(path))
            {
                return;
            }
            if (Path.GetExtension(path).ToLower() == ".ltf")
            {
                DSXContainer container = new DSXContainer();
                container.Open(path);
                List<string> names = container.GetClikableMapFileList();
                if (names != null)
                {
                    foreach (string name in names)
                    {
                        Links.AddRange(container.GetClickableMap(name).Links);
                    }
                }
                return;
            }
            Read(File.ReadAllText(path, Encoding.UTF8));
            FilePath = path;
        }

        /// <summary>マップのテキストを読む</summary>
        internal void Read(string text)
        {
            foreach (string line in text.Replace("\r", "").Split('\n'))
            {
                string[] f = line.Split('\t');
                if (f.Length < 7)
                {
                    continue;
                }
                Links.Add(new Link
                {
                    Target = f[0],
                    Page = int.Parse(f[1]),
                    Area = new RectangleF(float.Parse(f[2], CultureInfo.InvariantCulture), float.Parse(f[3], CultureInfo.InvariantCulture),
                        float.Parse(f[4], CultureInfo.InvariantCulture), float.Parse(f[5], CultureInfo.InvariantCulture)),
                    Url = f[6]
                });
            }
        }

        /// <summary>編集したマップを読み込んだファイルに書き戻す</summary>
        internal void Save()
        {
            if (FilePath == null)
            {
                return;
            }
            StringBuilder sb = new StringBuilder();
            foreach (Link l in Links)
            {
                sb.AppendFormat(CultureInfo.InvariantCulture, "{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\n", l.Target, l.Page, l.Area.X, l.Area.Y, l.Area.Width, l.Area.Height, l.Url);
            }
            File.WriteAllText(FilePath, sb.ToString(), new UTF8Encoding(false));
        }
    }
}
