/*
 * Lists a company's installed products by opening HKLM\SOFTWARE\<company> in the registry and
 * adding one empty product record per subkey. A missing key yields an empty list, so callers can
 * only test the count.
 */
using System.Collections.Generic;
using Microsoft.Win32;

namespace FENDADEX.Foundation.Install
{
    /// <summary>
    /// 会社の製品のインストール情報 (レジストリ HKLM\SOFTWARE\会社名 の下のキーが製品)
    /// </summary>
    public class Install
    {
        private readonly string company;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="company">会社名</param>
        public Install(string company)
        {
            this.company = company;
        }

        /// <summary>
        /// インストールされている製品を分類を指定せずに取得する
        /// </summary>
        /// <returns>製品情報の一覧</returns>
        public List<製品情報> GetProducts()
        {
            List<製品情報> products = new List<製品情報>();
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\" + company))
            {
                if (key != null)
                {
                    // Each subkey counts as one product; neither its name nor its values are read.
                    foreach (string name in key.GetSubKeyNames())
                        products.Add(new 製品情報());
                }
            }
            return products;
        }
    }
}
