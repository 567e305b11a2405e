namespace FENDADEX.EV.Setup.ConsoleApplication
{
    /// <summary>
    /// 定数クラス
    /// </summary>
    public class clsConst
    {
        #region 列挙型

        /// <summary>
        /// 処理タイプ定数
        /// </summary>
        public enum PROC_TYPE
        {
            CREATE_VIRDIR = 1,          //仮想ディレクトリ作成
            DELETE_VIRDIR = 2,          //仮想ディレクトリ削除
            CREATE_DB = 3,              //データベース作成
            DELETE_DB = 4,              //データベース削除
            CREATE_INSTALLXML = 5,      //配布基盤システム向けインストール情報ファイル作成
            CREATE_PREF_INSTALL_INFO = 6,       //インストール情報作成
            DELETE_PREF_INSTALL_INFO = 7,       //インストール情報削除
            CREATE_RESULTXML = 8,               //セットアップ結果XML作成
            EDIT_CONFIG = 9,                    //Config編集
            GET_PREFERENCE_INFO = 10,           //インストール対象製品情報取得
            UPDATE_PREFERENCE_INFO = 11,        //インストール情報更新
            REPLACE_FILE_STRING = 12,           //ファイル内文字列置換
            CALL_DLL = 13,                       //DLL関数呼び出し
            CHECK_PRODUCT_EXISTENCE = 14,       //製品の有無チェック
            CHECK_OSKPRODUCT_EXISTENCE = 15,    //OSK製品の有無チェック
        }

        /// <summary>
        /// SQLServer接続 戻り値
        /// </summary>
        public enum SQLCONNECT_RETURN_VALUE
        {
            UPDATE_GO = 3,              //DBは既に最新にアップデート済み。アップデートを行ってもよい
            UPDATE_NO = 2,              //DBは既に最新にアップデート済み。バックアップを行う必要はないが、更新を行わない
            DB_CREATED = 1,             //データベースが存在しない
            DB_NOT_CREATED = 0,         //データベースが既に存在する
            OLD_DB_EXISTS = -1,         //データベースのバージョンが古い
            CONNECT_FAILED = -2,        //接続失敗
            DELETE_FAILED = -3,         //DB削除失敗
        }

        /// <summary>
        /// DB2接続 戻り値
        /// </summary>
        public enum DB2CONNECT_RETURN_VALUE
        {
            CONNECT_SUCCESS = 0,   //接続成功
            PASSWORD_INVALID = -1, //パスワード失敗
            CONNECT_FAILED = -2,   //接続失敗
            DB_EXISTS = -3,        //既にDB2データベースが存在する
        }

        /// <summary>
        /// 戻り値エラーコード
        /// </summary>
        public enum RETURN_VALUE
        {
            SUCCESS = 0,
            FAILED = -1,
        }


        /// <summary>
        /// 探索条件
        /// </summary>
        public enum SEARCH_CONDITION
        {
            NONE = -1,
            AND,
            OR
        }

        /// <summary>
        /// XMLを更新するモード
        /// </summary>
        public enum XML_UPDATE_MODE
        {
            UpdateAttributeValue = 1,       //属性値を更新
            UpdateInnerText,                //InnerTextを更新
        }

        /// <summary>
        /// 製品タイプ
        /// </summary>
        public enum DB_PRODUCT
        {
            SQL,
            DB2
        }

        #endregion

        #region 定数


        /// <summary>
        /// 共通ダイアログ用キャプション
        /// </summary>
        public const string CAPTION = "Visual Finder";

        /// <summary>
        /// 処理タイプ無効
        /// </summary>
        public const string ERR_PROCTYPE_INVALID = "指定された処理タイプは無効です。";

        /// <summary>
        /// パラメータ不足
        /// </summary>
        public const string ERR_PARAM_INVALID = "パラメーターが不足しています。";

        /// <summary>
        /// サーバー名不正
        /// </summary>
        public const string ERR_SERVERNAME_INVALID = "サーバー名に無効な文字列が指定されています。\nサーバー名には以下の文字列のみを含めてください。\n・半角英数字\n・ハイフン(-)、ピリオド(.)";

        /// <summary>
        /// パスワード不正
        /// </summary>
        public const string ERR_PASSWORD_INVALID = "指定されたパスワードが間違っています。";

        /// <summary>
        /// データベース接続失敗
        /// </summary>
        public const string ERR_DBCONNECT_FAILED = "データベースへの接続に失敗しました。";

        /// <summary>
        /// DB削除失敗
        /// </summary>
        public const string ERR_DBDELETE_FAILED = "vf4データベースの削除に失敗しました。";

        /// <summary>
        /// DB2データベース既存
        /// </summary>
        public const string ERR_DB2DB_EXISTS = "vf4データベースが既に存在します。\n既存のデータベースを削除してからインストールを行ってください。";

        /// <summary>
        /// vf4データベース既存（インストール時）
        /// </summary>
        public const string CONFIRM_CURRENTDB_EXISTS = "vf4データベースが既に存在します。既存のデータベースを削除しますか？\n削除しない場合、本セットアップではデータベース作成処理を行いません。";

        /// <summary>
        /// vf4データベース既存（アンインストール時）
        /// </summary>
        public const string CONFIRM_NONCURRENTDB_EXISTS = "vf4データベースが既に存在します。既存のデータベースを削除しますか？\n削除しない場合、セットアップを中止します。";

        /// <summary>
        /// データベース最新確認メッセージ
        /// </summary>
        public const string CONFIRM_UPDATEDB = "vf4データベースはすでに最新にアップデートされています。再度更新を行いますか？";

        /// <summary>
        /// ファイル名
        /// </summary>
        public const string INI_APP = "SetupResult";
        public const string INI_NAME = "eValueSetupTool.ini";

        /// <summary>
        /// DB名関連定数
        /// </summary>
        public const string DB_NAME = "vf4";

        /// <summary>
        /// Visual Finderインストール時に作成されるレジストリキー
        /// </summary>
        public const string REG_SUBKEY = "SOFTWARE\\FENDADEX.CO.\\Visual Finder";

        /// <summary>
        /// 探索条件定数
        /// ※「1つ以上一致するともっとも深い階層を返却」の探索条件をサポート
        /// </summary>
        public const char CONDITION_AND = ',';
        public const char CONDITION_OR = '|';

        #endregion
    }
}
