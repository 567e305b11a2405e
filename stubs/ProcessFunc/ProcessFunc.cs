// 代替: LeafThrough の補助プログラム ProcessFunc.exe (ツリーに無い)。LeafThrough の呼び出し方から書いたもの:
//   ProcessFunc KillRemainedProcess <名前> <ウィンドウタイトル|null> [<名前> <タイトル|null> ...]
//       名前のプロセスを終了させる。タイトルを指定したときはメインウィンドウのタイトルにそれを含むものだけ
//       ("" はウィンドウの無いもの)、null はすべて。呼び出したプロセス自身は終了させない。終了コード 0。
//   ProcessFunc GetWindowProcessCnt <名前>
//       名前のプロセス (呼び出し元を含む) の数を終了コードで返す。
// 対象は同じデスクトップのプロセス (Linux では環境変数 DISPLAY が同じもの) に限る。
// Mono で動くプログラムはプロセス名が mono になるので、コマンドラインの .exe の名前をプロセス名とする。
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace ProcessFunc
{
    static class ProcessFunc
    {
        static int Main(string[] args)
        {
            if (args.Length >= 3 && args[0] == "KillRemainedProcess")
            {
                int caller = ParentId();
                for (int i = 1; i + 1 < args.Length; i += 2)
                {
                    foreach (Process p in Find(args[i]))
                    {
                        if (p.Id != caller && TitleMatches(p, args[i + 1]))
                        {
                            try
                            {
                                p.Kill();
                                p.WaitForExit(5000);
                            }
                            catch (Exception e)
                            {
                                Console.Error.WriteLine("ProcessFunc: " + p.Id + ": " + e.Message);
                            }
                        }
                    }
                }
                return 0;
            }
            if (args.Length == 2 && args[0] == "GetWindowProcessCnt")
            {
                return Find(args[1]).Count;
            }
            Console.Error.WriteLine("usage: ProcessFunc KillRemainedProcess <name> <title|null> ... | GetWindowProcessCnt <name>");
            return -1;
        }

        /// <summary>名前 (".exe" は付いていてもよい) のプロセス。自分自身は除く</summary>
        static List<Process> Find(string name)
        {
            if (name.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
            {
                name = name.Substring(0, name.Length - 4);
            }
            List<Process> list = new List<Process>();
            int self = Process.GetCurrentProcess().Id;
            string display = Environment.GetEnvironmentVariable("DISPLAY");
            foreach (Process p in Process.GetProcesses())
            {
                if (p.Id != self && String.Compare(NameOf(p), name, true) == 0 && DisplayOf(p.Id, display) == display)
                {
                    list.Add(p);
                }
            }
            return list;
        }

        static string NameOf(Process p)
        {
            try
            {
                string cmdline = "/proc/" + p.Id + "/cmdline";
                if (File.Exists(cmdline))
                {
                    string[] argv = File.ReadAllText(cmdline).Split('\0');
                    string program = Path.GetFileName(argv[0]);
                    if (program.StartsWith("mono") || program == "cli")
                    {
                        for (int i = 1; i < argv.Length; i++)
                        {
                            if (argv[i].EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
                            {
                                return Path.GetFileNameWithoutExtension(argv[i].Replace('\\', '/'));
                            }
                        }
                    }
                }
                return p.ProcessName;
            }
            catch (Exception)
            {
                return "";    // 調べている間に終了したプロセス
            }
        }

        /// <summary>プロセスのデスクトップ (環境変数 DISPLAY)。調べられなければ dflt</summary>
        static string DisplayOf(int pid, string dflt)
        {
            try
            {
                string environ = "/proc/" + pid + "/environ";
                if (!File.Exists(environ))
                {
                    return dflt;
                }
                foreach (string v in File.ReadAllText(environ).Split('\0'))
                {
                    if (v.StartsWith("DISPLAY="))
                    {
                        return v.Substring(8);
                    }
                }
                return null;
            }
            catch (Exception)
            {
                return dflt;
            }
        }

        static bool TitleMatches(Process p, string title)
        {
            if (title == "null")
            {
                return true;
            }
            if (p.MainWindowHandle == IntPtr.Zero)
            {
                return title.Length == 0;
            }
            return title.Length > 0 && (p.MainWindowTitle ?? "").Contains(title);
        }

        /// <summary>呼び出したプロセスの ID (分からなければ 0)</summary>
        static int ParentId()
        {
            try
            {
                string stat = File.ReadAllText("/proc/self/stat");
                // "pid (comm) state ppid ..."
                return int.Parse(stat.Substring(stat.LastIndexOf(')') + 2).Split(' ')[1]);
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }
}
