/*
 * Loads an XML file, finds one node by an XPath expression, and sets either one of that node's
 * attribute values or its inner text before saving the document back to the same path. Each call
 * reads and rewrites the whole file, so several edits to one file mean several full load and save
 * cycles.
 */
using System;
using System.Xml;
using System.IO;

namespace FENDADEX.EV.Setup.ConsoleApplication
{
    /// <summary>
    /// Config.xmlを操作するクラス
    /// ※セットアップ時に実行する操作
    /// </summary>
    /// 
    public class clsConfig
    {
        private string msg;

        /// <summary>
        /// ファイルパス
        /// </summary>
        protected string FilePath { get; set; }

        /// <summary>
        /// ノードのパス
        /// </summary>
        protected string NodePath { get; set; }

        /// <summary>
        /// 属性値の更新対象の場合は属性名
        /// ※InnerText（ノードの値）の更新対象の場合は無視する
        /// </summary>
        protected string Key { get; set; }

        /// <summary>
        /// 更新する値　
        /// </summary>
        protected string Value { get; set; }


        /// <summary>
        /// コンストラクタ
        /// </summary>
        public clsConfig()
        { }


        /// <summary>
        /// ノードを更新する(保存もする)
        /// </summary>
        /// <param name="updateMode">更新モード</param>
        /// <param name="filePath">更新するファイルのパス</param>
        /// <param name="nodePath">更新するノード</param>
        /// <param name="key">更新モードが属性値の場合はその属性、それ以外は無視される</param>
        /// <param name="newValue">新しい値</param>
        public void UpdateNode(clsConst.XML_UPDATE_MODE updateMode, string filePath, string nodePath, string key, string newValue)
        {
            // Missing files, missing nodes and load errors all reach the caller unchanged; the
            // file is written only after the update succeeds, so a failed call leaves it as it
            // was.
            try
            {
                //ファイルが存在するか
                if (!File.Exists(filePath))
                {
                    throw new Exception(filePath + "が見つかりません。");
                }

                XmlDocument doc = new XmlDocument();
                doc.Load(filePath);

                // nodePath is XPath and only the first match in document order is changed, for
                // example the first add element under appSettings when several share that path.
                XmlNode node = doc.SelectSingleNode(nodePath);

                //ノードが存在するか
                if (node == null)
                {
                    throw new Exception("ノード：" + nodePath + "は存在しません。");
                }

                //更新モードに応じて更新処理
                if (updateMode == clsConst.XML_UPDATE_MODE.UpdateAttributeValue)
                {
                    // If the node has no attribute named key, the indexer returns null and this
                    // line throws; a node without attributes at all, such as a text node, throws
                    // as well.
                    node.Attributes[key].Value = newValue;
                }
                else
                {
                    // Every mode other than UpdateAttributeValue lands here, and setting InnerText
                    // replaces all of the node's child elements with a single text node.
                    node.InnerText = newValue;
                }

                //保存
                doc.Save(filePath);
            }
            catch
            {
                throw;
            }
        }
    }
}
