/*
 * Finds plug-ins and creates them. FindPlugins loads every DLL in the Plugins folder beside the
 * running assembly and records the file path and full type name of each public, non-abstract class
 * that implements IPlugIn. One DLL can therefore produce several entries. CreateInstance later
 * loads the DLL again by that path, creates the class by name and assigns the host. The
 * constructor is private, so entries come only from FindPlugins.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using LeafThroughPlugIn;

namespace LeafThrough
{
    /// <summary>
    /// Plug-In の情報
    /// </summary>
    public class PluginInfo
    {
        /// <summary>
        /// ロケーションパス
        /// </summary>
        private string _location;

        /// <summary>
        /// クラス名
        /// </summary>
        private string _className;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="path">ファイルのパス</param>
        /// <param name="cls">クラス名</param>
        private PluginInfo( string path, string cls)
        {
            _location = path;
            _className = cls;
        }

        /// <summary>
        /// Plug-In dll のパス
        /// </summary>
        public string Location
        {
            get { return _location; }
        }

        /// <summary>
        /// クラス名を返す。
        /// </summary>
        public string ClassName
        {
            get { return _className; }
        }

        /// <summary>
        /// Plug-In を探す
        /// </summary>
        /// <returns>見つかったプラグインインフォの配列</returns>
        public static PluginInfo[] FindPlugins()
        {
            // プラグイン情報を格納するリスト
            ArrayList al = new ArrayList();

            // typeof(TType).FullName
            // の返す文字列は TType インターフェイスを実装するもの
            string icls = typeof(IPlugIn).FullName;

            // 実行パス
            string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // プラグインのパスを調整  
            path += "\\Plugins";

            // ディレクトリチェック
            if (!Directory.Exists(path))
            {
                // A missing folder gives null, while a folder with no matching classes gives an
                // empty array; callers must handle both cases.
                return null;
            }

            // dll を全部取得
            string[] dllFiles = Directory.GetFiles(path, "*.dll");


            // ロードを試し、IPlugInを実装したクラスを見つけたらPluginInfoに格納
            foreach (string file in dllFiles)
            {
                // A DLL that fails to load or to list its types is skipped as a whole, and the
                // scan moves on to the next file.
                try
                {
                    // ロードを試みる
                    Assembly asm = Assembly.LoadFile(file);

                    // アセンブリ内の型を全部見る
                    foreach (Type type in asm.GetTypes())
                    {
                        // クラスであるかどうかのチェック
                        if (!type.IsClass) continue;
                        // パブリック型であるかどうかのチェック
                        if (!type.IsPublic) continue;

                        // 抽象クラスは除外
                        if (type.IsAbstract) continue;

                        // 対象型のインターフェイスが格納されている配列に
                        // プラグインのインターフェイスがあるかどうかチェック
                        if (type.GetInterface(icls) == null) continue;

                        // プラグイン情報一つ作ってリストに格納
                        al.Add(new PluginInfo(file, type.FullName));
                    }
                }
                catch { /* 何もしない みつからんかったらそれでええ */ }
            }

            // 列挙できたら配列に格納して返す
            return (PluginInfo[])al.ToArray(typeof(PluginInfo));
        }

        /// <summary>
        /// Plug-In を作成
        /// </summary>
        /// <param name="host">プラグインが接続するホスト</param>
        /// <returns>作ったプラグインのオブジェクト</returns>
        public IPlugIn CreateInstance( IPlugInHost host)
        {
            // Any failure returns null. This includes a class that can no longer be found, because
            // CreateInstance then returns null and the Host assignment throws inside this try.
            try
            {
                // ロードを試みる
                Assembly asm = Assembly.LoadFile(Location);

                // インスタンスを作る
                IPlugIn plugIn = (IPlugIn)asm.CreateInstance(ClassName);

                // ホストをセットする
                plugIn.Host = host;

                // 返す
                return plugIn;
            }
            catch
            {
                return null; // なかった模様です
            }
        }
    }
}
