/*
 * Serves the setup console with two methods. One reads a product XML file, takes the text of
 * /製品情報/ID, hands the ID and the loaded document to InstallInfo.Set and returns what Set returns.
 * The other reports whether the registry lists any product under a fixed company key.
 */
using System.Collections.Generic;
using System.Xml;

using FENDADEX.EV.Setup.Library;

namespace FENDADEX.EV.Setup.ConsoleApplication
{
    /// <summary>
    /// インストール情報クラス 
    /// 配布基盤システムにパッケージインストール情報を渡すために使用する
    /// </summary>
    public class clsInstallInfo
    {

        #region メソッド

        /// <summary>
        /// XMLファイルからインストール情報ファイルを作成する
        /// </summary>
        /// <param name="xmlPath">XMLファイルのパス</param>
        /// <returns>生成されたファイルの絶対パス</returns>
        public string SaveInstallInfo(string xmlPath)
        {
            string strResult = "";

            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(xmlPath);

                //製品ID取得
                string strProductId = doc.SelectSingleNode("/製品情報/ID").InnerText;


                //インストール情報ファイルを保存
                FENDADEX.EV.InstallInfo.InstallInfo info = new FENDADEX.EV.InstallInfo.InstallInfo();
                strResult = info.Set(strProductId, doc);
            }
            catch
            {
                throw;
            }

            return strResult;

        }

        /// <summary>
        /// OSK製品の有無を取得します。
        /// </summary>
        /// <returns>true:存在する false:存在しない</returns>
        public bool CheckFENDADEXProductExistence()
        {
            bool isExist = false;

            try
            {
                FENDADEX.Foundation.Install.Install fendadexInst = new FENDADEX.Foundation.Install.Install("FENDADEX.CO");
                //C++プロジェクト「seturip」との整合性をとるため、分類を指定せず製品を取得する
                List<FENDADEX.Foundation.Install.製品情報> infos = fendadexInst.GetProducts();
                // The result is true when the company key has at least one subkey; a missing key
                // gives an empty list and false.
                isExist = (infos.Count > 0 ? true : false);
            }
            catch
            {
                throw;
            }

            return isExist;

        }


        #endregion

    }


}
