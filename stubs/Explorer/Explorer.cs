// 代替: Windows のエクスプローラ (EXPLORER.EXE)。LeafThrough は "/select,<パス>" (そのファイルを含むフォルダを開く)
// と "/e, <フォルダ>" (フォルダを開く) で起動する。ここではそのフォルダをデスクトップのファイルマネージャ
// (xdg-open) で開く。
using System;
using System.Diagnostics;
using System.IO;

namespace Explorer
{
    static class Explorer
    {
        static int Main(string[] args)
        {
            // Windows のコマンドラインは 1 本の文字列: 空白で分かれた引数をつなぎ直す
            string line = string.Join(" ", args);
            string folder = null;
            if (line.StartsWith("/select,", StringComparison.OrdinalIgnoreCase))
            {
                // Only the containing folder is opened; unlike Explorer, the file itself is not
                // selected.
                folder = Path.GetDirectoryName(line.Substring(8).Trim().Replace('\\', '/'));
            }
            else if (line.StartsWith("/e,", StringComparison.OrdinalIgnoreCase))
            {
                folder = line.Substring(3).Trim().Replace('\\', '/');
            }
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
            {
                Console.Error.WriteLine("EXPLORER: no folder in \"" + line + "\"");
                return 1;
            }
            try
            {
                Process.Start(new ProcessStartInfo("xdg-open", "\"" + folder + "\"") { UseShellExecute = false }).Dispose();
                return 0;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("EXPLORER: " + e.Message);
                return 1;
            }
        }
    }
}
