/*
 * Replaces every occurrence of one string with another across a whole text file, reading the file
 * into memory and writing it back to the same path, both as Shift_JIS.
 */
using System;
using System.Text;
using System.IO;

using FENDADEX.EV.Setup.Library;

namespace FENDADEX.EV.Setup.ConsoleApplication
{
    /// <summary>
    /// ファイル操作を行うクラス
    /// </summary>
    public class clsFileOperation
    {
        /// <summary>
        /// 指定したファイル内の文字列を置換する
        /// </summary>
        /// <param name="filePath">文字列置換対象ファイルパス</param>
        /// <param name="valueToBeReplaced">置換される文字列</param>
        /// <param name="valueReplacing">置換する文字列</param>
        public void ReplaceStringInFile(string filePath, string valueToBeReplaced, string valueReplacing)
        {
            try
            {
                string readString = "";

                //ファイルを開き、文字を置換して再度保存する
                using (StreamReader streamReader = new StreamReader(filePath, Encoding.GetEncoding("shift_jis")))
                {
                    readString = streamReader.ReadToEnd();
                    streamReader.Close();
                }

                // Replace is ordinal and non-overlapping, so replacing aa with b in aaa gives ba;
                // an empty search string throws, and a null replacement deletes the matches.
                readString = readString.Replace(valueToBeReplaced, valueReplacing);

                // Passing false truncates the file, so it is rewritten even when nothing matched.
                using (StreamWriter streamWriter = new StreamWriter(filePath, false, Encoding.GetEncoding("shift_jis")))
                {
                    streamWriter.Write(readString);
                    streamWriter.Close(); 
                }
            }
            catch
            {
                throw;
            }
        }
    }
}
