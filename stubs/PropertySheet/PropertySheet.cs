// 代替: Windows のシェルのプロパティシート。stubs/win32 の ShellExecuteEx が動詞 "properties" で
// "mono PropertySheet.exe <パス>" と起動する。ファイルシステムから読んだ名前、種類、場所、サイズ、
// 作成・更新・アクセス日時、属性を並べた素朴なウィンドウを出す。
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace PropertySheet
{
    static class PropertySheet
    {
        [STAThread]
        static int Main(string[] args)
        {
            string path = args.Length > 0 ? args[0].Replace('\\', '/') : "";
            FileSystemInfo info = Directory.Exists(path) ? (FileSystemInfo)new DirectoryInfo(path) : new FileInfo(path);
            if (!info.Exists)
            {
                Console.Error.WriteLine("PropertySheet: not found: " + path);
                return 1;
            }

            bool ja = CultureInfo.CurrentUICulture.Name.StartsWith("ja");
            bool folder = info is DirectoryInfo;
            // For an extension with no registered type this matches the shell's "EXT File (.ext)"
            // label, but where Windows shows a registered type name such as Text Document, this
            // code still builds the label from the extension.
            string type = folder ? (ja ? "ファイル フォルダー" : "File folder")
                : info.Extension.Length > 1 ? info.Extension.Substring(1).ToUpperInvariant() + (ja ? " ファイル (" : " File (") + info.Extension + ")"
                : (ja ? "ファイル" : "File");
            long size = folder ? FolderSize((DirectoryInfo)info) : ((FileInfo)info).Length;
            // Unlike the shell's property sheet, there are no tabs, no size on disk and no "Opens
            // with" line, and attributes appear as enum text instead of check boxes that can be
            // changed.
            string[,] rows =
            {
                { ja ? "名前:" : "Name:", info.Name },
                { ja ? "種類:" : "Type:", type },
                { ja ? "場所:" : "Location:", Path.GetDirectoryName(info.FullName.TrimEnd('/')) ?? "/" },
                { ja ? "サイズ:" : "Size:", size.ToString("N0") + (ja ? " バイト" : " bytes") },
                { ja ? "作成日時:" : "Created:", info.CreationTime.ToString("F") },
                { ja ? "更新日時:" : "Modified:", info.LastWriteTime.ToString("F") },
                { ja ? "アクセス日時:" : "Accessed:", info.LastAccessTime.ToString("F") },
                { ja ? "属性:" : "Attributes:", info.Attributes.ToString() },
            };

            Form form = new Form();
            form.Text = ja ? info.Name + "のプロパティ" : info.Name + " Properties";
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.MaximizeBox = form.MinimizeBox = false;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.ClientSize = new Size(420, 24 * rows.GetLength(0) + 60);
            for (int i = 0; i < rows.GetLength(0); i++)
            {
                form.Controls.Add(new Label { Text = rows[i, 0], Location = new Point(12, 12 + 24 * i), AutoSize = true });
                form.Controls.Add(new Label { Text = rows[i, 1], Location = new Point(110, 12 + 24 * i), Size = new Size(300, 20), AutoEllipsis = true });
            }
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(330, form.ClientSize.Height - 36) };
            form.Controls.Add(ok);
            form.AcceptButton = form.CancelButton = ok;
            form.ShowDialog();
            return 0;
        }

        /// <summary>フォルダの中のファイルの合計 (読めないところは数えない)</summary>
        static long FolderSize(DirectoryInfo dir)
        {
            long size = 0;
            try
            {
                foreach (FileInfo file in dir.GetFiles())
                {
                    size += file.Length;
                }
                foreach (DirectoryInfo sub in dir.GetDirectories())
                {
                    size += FolderSize(sub);
                }
            }
            catch (Exception)
            {
            }
            return size;
        }
    }
}
