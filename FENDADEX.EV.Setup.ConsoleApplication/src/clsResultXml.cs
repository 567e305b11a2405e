/*
 * Builds a new XML document recording a setup run's outcome, with a setupresult root holding an
 * error element and a log element, and saves it over any existing file at xmlPath.
 */
using System.Xml;

using FENDADEX.EV.Setup.Library;

namespace FENDADEX.EV.Setup.ConsoleApplication
{
    /// <summary>
    /// セットアップ実行結果XMLを操作するクラス
    /// </summary>
    public class clsResultXml
    {
        /// <summary>
        /// XMLに処理結果情報を登録する
        /// </summary>
        /// <param name="xmlPath"></param>
        /// <param name="isError"></param>
        /// <param name="logPath"></param>
        public void SaveResultInfo(string xmlPath, string isError, string logPath)
        {
            try
            {
                //XML作成
                XmlDocument doc = new XmlDocument();

                //XMLの宣言文の作成
                doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", ""));

                // AppendChild returns the node it added, so casting it back gives the element to
                // attach children to.
                XmlElement elmRoot = (XmlElement)doc.AppendChild(doc.CreateElement("setupresult"));

                //エラー
                XmlElement elmErr = (XmlElement)elmRoot.AppendChild(doc.CreateElement("error"));
                // isError is stored as given rather than parsed; InnerText escapes special
                // characters, and a null value leaves the element empty.
                elmErr.InnerText = isError;

                XmlElement elmLog = (XmlElement)elmRoot.AppendChild(doc.CreateElement("log"));
                elmLog.InnerText = logPath;

                //保存
                doc.Save(xmlPath);
            }
            catch
            {
                throw;
            }


        }
    }
}
