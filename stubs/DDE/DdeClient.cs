// 代替: DDE クライアント (Handshake.DdeClient: 開いたアプリケーションへ DDE でコマンドを送る)。
// Windows では Acrobat の DDE サーバ (サービス "Acroview"、トピック "Control") へ [DocGoTo(NULL,n)] を送り、
// 表示中の文書を n ページ目 (0 から) へ移す。ここでは、この利用者がデスクトップで PDF を開いている
// 表示プログラム (いちばん新しく起動したもの) をその DDE サーバとし、DocGoTo はその文書を
// 同じプログラムでページを指定して開く (evince・okular は開いているウィンドウがそのページへ移る)。
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;

namespace Handshake
{
    /// <summary>
    /// DDE クライアント
    /// </summary>
    public class DdeClient : IDisposable
    {
        /// <summary>表示プログラムの名前と、ページ (1 から) を指定して文書を開く引数 ({0}: ファイル、{1}: ページ)</summary>
        private static readonly Dictionary<string, string> PageArguments = new Dictionary<string, string>
        {
            { "evince", "-i {1} \"{0}\"" }, { "atril", "-i {1} \"{0}\"" }, { "xreader", "-i {1} \"{0}\"" },
            { "okular", "--unique -p {1} \"{0}\"" }, { "zathura", "-P {1} \"{0}\"" },
            { "mupdf", "\"{0}\" {1}" }, { "mupdf-x11", "\"{0}\" {1}" }, { "mupdf-gl", "\"{0}\" {1}" }, { "xpdf", "\"{0}\" {1}" },
        };

        private int mTimeoutSec;
        private string mViewer;
        private string mDocument;

        /// <summary>
        /// DDE を初期化する。
        /// </summary>
        /// <param name="inTimeoutSec">会話を始めるときにサーバを待つ秒数</param>
        public void Initialize(int inTimeoutSec)
        {
            mTimeoutSec = inTimeoutSec;
        }

        /// <summary>
        /// サービス名・トピック名で会話を開始する。サーバが無ければ例外。
        /// </summary>
        public void Connect(string inService, string inTopic)
        {
            // Only the Acrobat service and topic are accepted, and any other pair throws; a real
            // DDE client can converse with any running server under its name.
            if (inService != "Acroview" || inTopic != "Control")
            {
                throw new InvalidOperationException("DDE: no server for " + inService + "|" + inTopic);
            }
            DateTime limit = DateTime.Now.AddSeconds(mTimeoutSec);
            while (!findViewer())
            {
                if (DateTime.Now > limit)
                {
                    throw new InvalidOperationException("DDE: " + inService + " is not running");
                }
                Thread.Sleep(250);
            }
        }

        /// <summary>
        /// コマンドを送る。[DocGoTo(NULL,n)]: 表示中の文書の n ページ目 (0 から) を開く。
        /// </summary>
        public void Execute(string inCommand)
        {
            if (mViewer == null)
            {
                throw new InvalidOperationException("DDE: not connected");
            }
            // Only DocGoTo is understood, and every other command throws NotSupportedException,
            // although Acrobat's DDE interface also takes commands such as DocOpen.
            Match m = Regex.Match(inCommand, @"^\[DocGoTo\(NULL,\s*(\d+)\)\]$");
            if (!m.Success)
            {
                throw new NotSupportedException("DDE: " + inCommand);
            }
            int page = int.Parse(m.Groups[1].Value) + 1;
            // Nothing is sent to the running viewer. A new viewer process is started with a page
            // argument, and it is not waited for.
            Process.Start(new ProcessStartInfo(mViewer, string.Format(PageArguments[Path.GetFileName(mViewer)], mDocument, page))
            {
                UseShellExecute = false
            }).Dispose();
        }

        /// <summary>
        /// 会話を終了する。
        /// </summary>
        public void Dispose()
        {
            mViewer = null;
            mDocument = null;
        }

        /// <summary>
        /// この利用者のプロセスのうち、既知の表示プログラムで PDF を開いているいちばん新しいものを探す。
        /// </summary>
        private bool findViewer()
        {
            string uid = uidOf("self");
            long newest = -1;
            foreach (string dir in Directory.GetDirectories("/proc"))
            {
                try
                {
                    string[] args = File.ReadAllText(dir + "/cmdline").Split('\0');
                    if (!PageArguments.ContainsKey(Path.GetFileName(args[0])) || uidOf(Path.GetFileName(dir)) != uid)
                    {
                        continue;
                    }
                    string stat = File.ReadAllText(dir + "/stat");
                    long start = long.Parse(stat.Substring(stat.LastIndexOf(')') + 2).Split(' ')[19]);
                    for (int i = 1; i < args.Length && start > newest; i++)
                    {
                        string file = Path.Combine(dir + "/cwd", args[i]);
                        if (args[i].EndsWith(".pdf", StringComparison.OrdinalIgnoreCase) && File.Exists(file))
                        {
                            newest = start;
                            mViewer = args[0];
                            mDocument = Path.IsPathRooted(args[i]) ? args[i] : file;
                        }
                    }
                }
                catch (IOException) { }
                catch (UnauthorizedAccessException) { }
            }
            return mViewer != null;
        }

        private static string uidOf(string inPid)
        {
            foreach (string line in File.ReadAllLines("/proc/" + inPid + "/status"))
            {
                if (line.StartsWith("Uid:"))
                {
                    return line;
                }
            }
            return null;
        }
    }
}
