/*
 * Writes single key values into INI files through the Windows WritePrivateProfileString API, and
 * deletes whole INI files after clearing their attributes.
 */
using System.IO;
using System.Runtime.InteropServices;


namespace FENDADEX.EV.Setup.ConsoleApplication
{
    /// <summary>
    /// ファイル操作を行うクラス
    /// </summary>
    public class clsIni
    {
        /// <summary>
        /// The Win32 call creates the file and section when missing; a null entry string removes
        /// the key and a null entry name removes the whole section.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "WritePrivateProfileString")]
        private static extern uint ApiWritePrivateProfileString(string lpApplicationName,string lpEntryName,string lpEntryString,string lpFileName);

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public clsIni()
        { }

        /// <summary>
        /// INIファイルにデータを書き込む(新規ファイル含む)
        /// </summary>
        /// <param name="appName">アプリケーション名</param>
        /// <param name="entryName">登録名</param>
        /// <param name="entryString">登録値</param>
        /// <param name="filePath">INIファイルパス</param>
        public void EditIni(string appName, string entryName, string entryString, string filePath)
        {
            try
            {
                // The API's return value is dropped here; a file name without a directory is
                // resolved in the Windows directory rather than the current one.
                ApiWritePrivateProfileString(appName, entryName, entryString, filePath);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// INIファイルを削除する
        /// </summary>
        /// <param name="filePath">削除対象ファイルパス</param>
        public void DeleteIni(string filePath)
        {
            try 
            {
                // A file that does not exist is skipped without error.
                if (File.Exists(filePath))
                {
                    // File.Delete refuses a read-only file, so attributes are reset to Normal
                    // first.
                    File.SetAttributes(filePath, FileAttributes.Normal);
                    File.Delete(filePath);
                }
            }
            catch
            {
                throw;
            }
        }
    }
}
