/*
 * Loads, holds and saves the program's startup settings, kept as a Shift_JIS text file of lines
 * shaped key"value", where each key starts with two asterisks and ends with a colon. A constructor
 * first settles the boot type from command-line switches and the process name. DoStartSetupParam
 * then runs the licensing checks, places the settings file under the application data folder (or a
 * registry-given folder for the SYSTEM account), reads it with readParam, picks the UI language
 * and checks the framework install. Most other members are get/set pairs over fields that
 * writeParam writes back in a fixed order. UpDate rereads the file when its write time is newer
 * than the last read or write.
 */
using System;
using System.IO;
using System.Text;
using System.Diagnostics;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;
using System.Reflection;
using System.Collections.Generic;
using System.Drawing;
using System.Net.NetworkInformation;

namespace StartSetup
{
	/// <summary>
	/// Fields start at their initializer values. readParam overwrites only those whose key appears
	/// in the file, so a missing line keeps the default and a key that appears twice keeps its last
	/// value, except TARGET_FOLDERS, whose lines accumulate.
	/// </summary>
	public class StartSetupParam
	{
		/// <summary>
		/// Bare file name. It is joined to the folder chosen in setParamFileToAppDataDir, and the
		/// same name is looked for on each preview server's share in readCommonParamOnServer.
		/// </summary>
		private const string	mParamFileName = "param.txt";
		/// <summary>
		/// Starts as a relative name, so until setParamFileToAppDataDir succeeds it resolves
		/// against the current directory, which DoStartSetupParam sets to the executable's folder.
		/// If that method fails, the path stays relative.
		/// </summary>
		private string			mParamFilePath = mParamFileName;
		/// <summary>
		/// Created by both constructors except on the -eValueNS path. DoStartSetupParam checks it
		/// for null before asking whether the server edition is installed, so on that path the
		/// client licence check through CLICAdmin runs instead.
		/// </summary>
		public License.SLLCore	SLLCoreObj;
		/// <summary>
		/// Written as the PAGE_COUNT_LIMIT value, and only when the machine is licensed and the
		/// version type is right.
		/// </summary>
		private const string	mPageCountLimit			= "6846";

		/// <summary>
		/// Upper bound and fallback for the preview page limit. CheckPreviewLimitPageNum returns it
		/// for non-numeric text and for anything outside 1..9998.
		/// </summary>
		private const	int		MAX_PREVIEW_LIMIT_PAGENUM = 9999;

		/// <summary>
		/// Key prefixes of the settings file. Each ends with a colon, so a StartsWith test cannot
		/// take one key for a longer key with the same start. For example, "**ENABLE_WEB:" does not
		/// match a line beginning "**ENABLE_WEBDAV:". A full line is the key, a quote, the value
		/// and a closing quote.
		/// </summary>
		private const string	MACHINENAME					= "**MACHINENAME:";
		private const string	PAGE_COUNT_LIMIT			= "**PAGE_COUNT_LIMIT:";
		private const string	PREVIEW_FOLDER				= "**PREVIEW_FOLDER:";
		private const string	PREVIEW_FOLDER_FOR_WEBDAV	= "**PREVIEW_FOLDER_FOR_WEBDAV:";
		private const string	PREVIEW_WH					= "**PREVIEW_WH:";
		private const string	PREVIEW_COMPRESS			= "**PREVIEW_COMPRESS:";
		private const string	CONVERT_WORD				= "**WORD:";
		private const string	CONVERT_POWERPOINT			= "**POWERPOINT:";
		private const string	CONVERT_EXCEL				= "**EXCEL:";
		private const string	CONVERT_PDF					= "**PDF:";
		private const string	CONVERT_JPEG				= "**JPEG:";
		private const string	CONVERT_PNG					= "**PNG:";
		private const string	CONVERT_BMP					= "**BMP:";
		private const string	CONVERT_TIFF				= "**TIFF:";
		private const string	CONVERT_GIF					= "**GIF:";
		private const string	CONVERT_XPS					= "**XPS:";
		private const string	CONVERT_TXT					= "**TXT:";
		private const string	CONVERT_SUBFOLDER			= "**SUBFOLDER:";
		private const string	BKGND_CDOLOR				= "**BKGND_CDOLOR:";
		private const string	PREVIEW_MEMORY_LIMIT		= "**PREVIEW_MEMORY_LIMIT:";
		private const string	MAIN_DISPLAY_URL			= "**MAIN_DISPLAY_URL:";
		private const string	BUY_LICENSE_URL				= "**BUY_LICENSE_URL:";
		private const string	SERVER_RESERVE_LIMIT		= "**WEBDAV_RESERVE_LIMIT:";
		private const string	SERVER_CLEANUP_ALIVE		= "**WEBDAV_CLEANUP_ALIVE:";
		private const string	PREVIEW_SERVERS				= "**PREVIEW_SERVERS:";
		private const string	TARGET_FOLDERS				= "**TARGET_FOLDERS:";
		private const string	PREVIEW_TIME_LIMIT			= "**PREVIEW_TIME_LIMIT:";
		private const string	CONVERT_HTML				= "**HTML:";
		private const string	CONVERT_ILLUSTRATOR			= "**ILLUSTRATOR:";
		private const string	CONVERT_DWF					= "**DWF:";
		private const string	CONVERT_DWG					= "**DWG:";
		private const string	CONVERT_SXF					= "**SXF:";
		private const string	CONVERT_JWCAD				= "**JWCAD:";
		private const string	ENABLE_WEBDAV				= "**ENABLE_WEBDAV:";
		private const string	ENABLE_OUTLOOK				= "**ENABLE_OUTLOOK:";
		private const string	ENABLE_NOTES				= "**ENABLE_NOTES:";
		private const string	NOTES_CLIENT_PASSWORD		= "**NOTES_CLIENT_PASSWORD:";
		private const string	ENABLE_WEB					= "**ENABLE_WEB:";
		/// <summary>
		/// The field holding this switch is mIsPrisaria, read and written under this key.
		/// </summary>
		private const string	PRISARIA					= "**IP_ADDRESS_SUPPORT:";
		private const string	PREVIEW_LIMIT_PAGENUM		= "**PREVIEW_LIMIT_PAGENUM:";
		private const string	VISIBLE_NOT_SUPPORTED_FILE	= "**VISIBLE_NOT_SUPPORTED_FILE:";
		/// <summary>
		/// Unlike the other keys, this one has no trailing colon. getKeyValue still works for it
		/// because it only expects a quote right after the key text, which writeFlag always
		/// supplies.
		/// </summary>
		private const string	AUTO_PREVIEW_CREATE			= "**AUTO_PREVIEW_CREATE";
		private const string	ONLINE_URL					= "**ONLINE_URL:";
		private const string	FILEWATCHER_RUN_WHEN_PREVIEWCREATOR_STARTS = "**FILEWATCHER_RUN_WHEN_PREVIEWCREATOR_STARTS:";
		private const string	RENAME_AND_MOVE				= "**RENAME_AND_MOVE:";
		private const string	WEB_DOCUMENT_PREVIEW		= "**WEB_DOCUMENT_PREVIEW:";
		private const string	LOUPE_SW					= "**LOUPE_SW:";
		private const string	ZOOM_NAVI_SW				= "**ZOOM_NAVI_SW:";
		private const string	CAD_SUPPORT					= "**CAD_SUPPORT:";
		private const string	DOCUWORKS_SUPPORT			= "**DOCUWORKS_SUPPORT:";
		private const string	FILESYSTEM_WATCH_MODE		= "**FILESYSTEM_WATCH_MODE:";
		private const string	SEARCH_BY_XPS_PREVIEW_MODE	= "**SEARCH_BY_XPS_PREVIEW_MODE:";
		private const string	WINDOWS_RECTANGLE			= "**WINDOWS_RECTANGLE:";
		private const string	FOLDER_TREE_NODE			= "**FOLDER_TREE_NODE:";
		private const string	ZOOM_NAVI_POINT				= "**ZOOM_NAVI_POINT:";
		private const string	RENDERING_MODE				= "**RENDERING_MODE:";
		private const string	PDF_PAGE_SPREAD				= "**PDF_PAGE_SPREAD:";
		private const string	DISPLAY_ICON_MAX_NUM		= "**DISPLAY_ICON_MAX_NUM:";
		private const string	GUI_EFFECT_MODE				= "**GUI_EFFECT_MODE:";
		private const string	DIFF_PAGE_MODE				= "**DIFF_PAGE_MODE:";
		private const string	OFFICE_PRINT_IN_BG_SW		= "**OFFICE_PRINT_IN_BG_SW:";
		private const string	MAX_SEARCH_NUM				= "**MAX_SEARCH_NUM:";
		private const string	CREATE_XPS_PREVIEW_FROM_PDF	= "**CREATE_XPS_PREVIEW_FROM_PDF:";
		private const string	COMP_IMAGE_WHEN_SAVE_LTF	= "**COMP_IMAGE_WHEN_SAVE_LTF:";
		private const string	SUPPORT_AMATERASU			= "**SUPPORT_AMATERASU:";
		private const string	PREVIEW_WITH_TEXT_RECTS		= "**PREVIEW_WITH_TEXT_RECTS:";
		private const string	PREVIEW_JPEG_QUALITY		= "**PREVIEW_JPEG_QUALITY:";
		private const string	BORDER_VALUE_OF_CREATE_PREVIEW_IMAGE = "**BORDER_VALUE_OF_CREATE_PREVIEW_IMAGE:";
		private const string	UPDATE_URL					= "**UPDATE_URL:";
		private const string	UPDATE_DISP_SW				= "**UPDATE_DISP_SW:";
		private const string	CONVERT_XDW					= "**XDW:";
		private const string	SYNC_SCROLL_SW				= "**SYNC_SCROLL_SW:";
		private const string	CREATE_FILETYPE_XXX1_SW		= "**CREATE_FILETYPE_XXX1_SW:";
		private const string	CREATE_FILETYPE_XXX2_SW		= "**CREATE_FILETYPE_XXX2_SW:";
		private const string	CREATE_FILETYPE_XXX3_SW		= "**CREATE_FILETYPE_XXX3_SW:";
		private const string	CREATE_FILETYPE_XXX4_SW		= "**CREATE_FILETYPE_XXX4_SW:";
		private const string	CREATE_FILETYPE_XXX5_SW		= "**CREATE_FILETYPE_XXX5_SW:";
		private const string	CREATE_FILETYPE_XXX6_SW		= "**CREATE_FILETYPE_XXX6_SW:";
		private const string	NOTES_FOLDER				= "**NOTES_FOLDER:";
		private const string	BATCH_PARAMS				= "**BATCH_PARAMS:";
		private const string	LOG_TYPE					= "**LOG_TYPE:";
		/// <summary>
		/// Extra attempts writeParam makes to open the file, one second apart, so there are at most
		/// four opens in total.
		/// </summary>
		private const int		WRITE_PARAM_RETRY_COUNT		= 3;

		/// <summary>
		/// Each alias has the numeric value of the member it names, so comparisons with
		/// BootTypeCheck treat, say, BOOT_TYPE_SERVER and Server as the same value.
		/// </summary>
		public enum BootType { StandAlone, Viewer, Server ,ContentsViewer, FreeViewer, ContentsViewerLTB,
			NONE, MODELESS, FROM_WS, SnapShotWiz, LTScreenGet, IndexView, FROMLTB, FROMLTWEB,
			LeafThrough = StandAlone, BOOT_TYPE_FULL_STANDALONE = StandAlone, STANDALONE = StandAlone,
			LeafThroughViewer = Viewer, BOOT_TYPE_VIEWER = Viewer,
			BOOT_TYPE_SERVER = Server, LeafThroughViewerCallByServer = Server,
			LeafThroughViewerCV = ContentsViewer, BOOT_TYPE_CV_CORE_FUNCTION_ONLY = ContentsViewer,
			LeafThroughReader = FreeViewer, BOOT_TYPE_FREE_VIEWER = FreeViewer, FROMINTRANET = FreeViewer,
			LeafThroughViewerLTB = ContentsViewerLTB, BOOT_TYPE_LTB = ContentsViewerLTB, SEARCHLTB = ContentsViewerLTB };
		/// <summary>
		/// Stored in the file as the text "System" or "File" by setLogType. getLogType maps
		/// anything but "System" to File.
		/// </summary>
		public enum LogType{ File, System };
		/// <summary>
		/// Set by the args constructor for the viewer modes, then possibly replaced by
		/// DoStartSetupParam from the licence result. getAppLTSubDir reads it, so it must be final
		/// before setParamFileToAppDataDir runs.
		/// </summary>
		private BootType		BootTypeCheck = BootType.StandAlone;
		/// <summary>
		/// The stored string codes are not the enum's numeric values. "0" means
		/// JAWSRIP_InvisibleTransparent (value 1) and "1" means JAWSRIP (value 0). Only
		/// getRenderingMode and setRenderingMode should translate between them.
		/// </summary>
		public enum RenderingMode{JAWSRIP, JAWSRIP_InvisibleTransparent, PDFXChange, PDFXChangeView, QuickPDF,
			Standard = JAWSRIP, AsIs = JAWSRIP_InvisibleTransparent, Original = PDFXChange, PDFium = QuickPDF};
		/// <summary>
		/// Kept in mFileSystemWatchMode as "0" for FileSystemWatcher and "1" for SearchDirectory.
		/// </summary>
		public enum FileSystemWatchMode{FileSystemWatcher,SearchDirectory};
		/// <summary>
		/// Kept in mSearchByXpsPreviewMode as "0" for None and "1" for DwgDwf.
		/// </summary>
		public enum SearchByXpsPreviewMode{ None, DwgDwf };

		/// <summary>
		/// Filled by setupLanguageByDesktop with "ja", "zh" or "en". It is empty until then, so the
		/// install dialog in checkFrameworkVersion depends on that call coming first.
		/// </summary>
		private string			mLanguageType			= "";
		/// <summary>
		/// True when the file's MACHINENAME value equals this machine's name, or after checkLicense
		/// succeeds. writeParam writes MACHINENAME only while it is true, which is how the state
		/// carries over to the next start.
		/// </summary>
		private	bool			mIsLicenseFlag			= false;
		/// <summary>
		/// True when the boot mode or the licence check says this start needs no licence dialog.
		/// Together with mIsLicenseFlag it decides whether checkLicense runs.
		/// </summary>
		private	bool			mIsRightVersionType		= false;
		private string			mPreviewFolder			= "";
		private string			mPreviewFolderForWebDAV	= "";
		private string			mPreviewWH				= "";
		private string			mPreviewCompress		= "JPEG+GIF";
		private string			mBkgndColor				= "";
		private string			mPreviewMemoryLimit		= "2000";
		/// <summary>
		/// Default main-page and licence-purchase addresses. DoStartSetupParam swaps in the _EN
		/// pair when the installed UI culture is not Japanese, and readParam may then replace
		/// either with a file value.
		/// </summary>
		private string			mMainDisplayUrl			= "http://www.vendor.example";
		private string			mBuyLicenseUrl			= "http://www..vendor.example/leafThrough";
		private string			mMainDisplayUrl_EN		= "http://www.vendor.example";
		private string			mBuyLicenseUrl_EN		= "http://www.vendor.example";
		private string			mOnlineUrl				= "";

		//変換対象ファイル種別
		bool					mIsConvertWord			= true;
		/// <summary>
		/// These conversion flags default to true. readParam turns one off only for a value of
		/// exactly "0", so an empty or malformed value leaves it on.
		/// </summary>
		bool					mIsConvertPowerpoint	= true;
		bool					mIsConvertExcel			= true;
		bool					mIsConvertPdf			= true;
		bool					mIsConvertJpeg			= true;
		bool					mIsConvertJpeg2000		= true;
		bool					mIsConvertPng			= true;
		bool					mIsConvertBmp			= true;
		bool					mIsConvertTiff			= true;
		bool					mIsConvertGif			= true;
		bool					mIsConvertXps			= true;
		bool					mIsConvertTxt			= true;
		bool					mIsConvertSubfolder		= true;

		//	2008/09/25;add;200機能要件定義
		string					mServerReserveLimit		= "1";			//	Cache retention period or log retention period(unit:day)
		/// <summary>
		/// Written as SERVER_CLEANUP_ALIVE; like the conversion flags, only "0" turns it off.
		/// </summary>
		bool					mServerCashCleanupAlive	= true;			//	Alive/Dead(default is alive)
		/// <summary>
		/// Null until a PREVIEW_SERVERS line is read or a list is set. Entries read from the file
		/// are upper-cased. readCommonParamOnServer pings each name in list order.
		/// </summary>
		List<string>			mPreviewServerList;
		/// <summary>
		/// Null until a TARGET_FOLDERS line is read or a list is set. Each such line adds one
		/// entry, and the list is cleared only at the first such line of each read.
		/// </summary>
		List<string>			mTargetFolerList;

		//	2008/12/30;add;250機能要件定義
		string					mPreviewTimeLimit		= "30";			//	Preview generation time(uint:second)
		/// <summary>
		/// HTML and Illustrator default on and go off only on "0". The CAD formats and the feature
		/// switches below default off and go on only on "1".
		/// </summary>
		bool					mIsConvertHTML			= true;
		bool					mIsConvertIllustrator	= true;
		bool					mIsConvertDWF			= false;
		bool					mIsConvertDWG			= false;
		bool					mIsConvertSXF			= false;
		bool					mIsConvertJwCad			= false;
		bool					mIsEnableWebDAV			= false;
		bool					mIsEnableOutlook		= false;
		bool					mIsEnableNotes			= false;
		/// <summary>
		/// Held as plain text in memory. readParam unscrambles the stored hex and writeParam
		/// scrambles it again on every write.
		/// </summary>
		string					mNotesClientPassword	= "";
		bool					mIsEnableWeb			= false;		//RFP作成資料画像化対応
		bool					mIsPrisaria				= false;
		bool					mIsVisibleNotSupportedFile= false;

		//	2008/12/30;add;「プレピューシートから画面表示までの流れ」改版対応
		bool					mIsAutoPrviewCreate		= false;

		//	2009/03/09;add;処理概要書から該当0件問題対応(画面表示ページ数の制御パラメータ)
		string					mPreviewLimitPageNum	= MAX_PREVIEW_LIMIT_PAGENUM.ToString();

		//	2009/04/01;NONEW_GUI6.0;機器別管理機能追加
		bool					mIsWatcherRun			= true;			//プレビュー作成開始時にログ監視機能を実行するかどうか
		bool					mIsRenameAndMove		= false;		//プレビュー作成終了時にファイル名の変更、移動を行うかどうか

		//	S;2009/04/28;largelist;【LeafThrough No.58(FeatureNo.220)】WEB文書プレビューのプレビュー使用制限設定か追加対応
		string					mWebDocumentPreview			= "1";		//0＝ウイルスチェックのみで10MB以上は使用不可(デフォ)，1＝プレ作成のみで10MB以上は使用不可，2＝完全解放

		bool					mIsLoupe			= false;
		/// <summary>
		/// Defaults on and goes off only when the file holds "0".
		/// </summary>
		bool					mIsZoomNavi			= true;

		/// <summary>
		/// CAD_SUPPORT can set this from the file, but DoStartSetupParam ends by calling
		/// setIsEnableCAD with the licence result. The file value therefore does not survive
		/// startup.
		/// </summary>
		bool					mIsEnableCAD			= false;
		/// <summary>
		/// A reachable preview server whose settings file holds DOCUWORKS_SUPPORT overrides the
		/// local value (see readCommonParamOnServer).
		/// </summary>
		bool					mIsEnableDocuWorks		= false;
		string					mFileSystemWatchMode	= "0";		//0=透スレでのファイル検出方法=FileSystemWatcherONLY,1=透スレでのファイル検出方法=ディレクトリ構成検索＋FileSystemWatcher

		//キーワード検索時のプレビュー生成対象ファイル数モード
		// 0 = プレビュー生成対象ファイル数が 最大検索件数 を超えた場合は24時間以内検索
		// 1 = プレビュー生成対象ファイル数が 最大検索件数 を超えた場合は検索しない
		string					mSearchByXpsPreviewMode		= "0";

		//2009/05/25:200機能要防定義;mantis【LeafThrough No.10(FeatureNo.209】上リストにフォルダツリー(本文)登録⇒《条件検索》操作でその本文フォルダに赴く
		Rectangle				mWindowRectangle		= new Rectangle();
		/// <summary>
		/// Null until set or read; writeParam leaves the key out while it is null.
		/// </summary>
		string					mFolderTreeNode;

		//	2009/10/08; ズームナビゲータの上下左右サイズ格納
		Point					mZoomNaviPoint			= new Point(-1, -1);

		// 2009/10/13; PDF表示時のレンダリングモード設定
		string					mRenderingMode			= "1";

		// 2009/10/13; PDF表示時のページ見開き表示設定
		string					mPdfPageSpread			= "1";

		// 2009/10/13; 表示最大件数設定
		string					mDisplayIconMaxNum		= "1000";

		// 2009/10/26; GUI エフェクト
		string					mGuiEffectMode			= "1";

		// 2009/10/26; 図面比較モード
		string					mDiffPageMode			= "0";
		
		// 2009/11/28; Officeの印刷をバックグラウンドで実行する
		bool					mOfficePrintInBg		= true;

		// 2010/01/22; 最大検索件数
		string					mMaxSearchNum			= "1000";

		//Nonew_gui1.5 Must機能改修 2010/03/12 Add
		string					mCreateXPSPreviewFromPDF	= "0";		//0＝ラスタ化したPDFからプレ作成を行う、1＝XPSプレビューから作成を行う
		string					mCompImageWhenSaveLTF		= "0";		//0＝ラスタを圧縮しない、1＝ラスタを圧縮する

		//変換のオプション
		private string			mJpegQuality				= "75";		
		private string			mBorderValueOfCreatePreviewImage = "1.0";

		//アップデートのオプション
		string					mUpdateUrl					= "http://www.vendor.example/leafThrough/download";
		bool					mIsUpdateDispFlg			= true;

		//2010/09/17:NONEW_GUI;Amaterasu文書対応(モードと、ダミーのXPSファイルを作る)
		bool					mSupportAmaterasu			= false;

		//2010/09/17:NONEW_GUI;IJが遅い問題料解消に伴う対応策
		bool					mPreviewWithTextRects		= false;

		//2011/03/04:NONEW_GUI;XDW対応
		bool					mIsConvertXDW			= false;

		//2010/09/28;NONEW_GUI。PDFとユーザーログとページ同期
		bool					mSyncScrollSW			= false;

		//オプション
		private string mNotesFolder = "";
		private string mBatchParams = "";
		/// <summary>
		/// Kept as text; getLogType maps it to LogType, treating empty as File.
		/// </summary>
		private string mLogType = "";
		bool mCreateFileTypeXXX1SW = false;
		bool mCreateFileTypeXXX2SW = false;
		bool mCreateFileTypeXXX3SW = false;
		bool mCreateFileTypeXXX4SW = false;
		bool mCreateFileTypeXXX5SW = false;
		bool mCreateFileTypeXXX6SW = false;

		/// <summary>
		/// Time of the last successful read or write; UpDate rereads when the file's last write
		/// time is later. It starts at DateTime.MinValue, so before any successful read every
		/// existing file counts as newer.
		/// </summary>
		private DateTime paramFileAccessTime = new DateTime();
		/// <summary>
		/// XOR key for Scramble and UnScramble. It is cycled over the text by character index, so
		/// both methods must use the same key and the same starting index.
		/// </summary>
		private const string scrambleText = "SCRAMBLE_KEY_PLACEHOLDER";

		//P No.(FeatueNo.206)
		bool mIsConnectCheckToLTServer = false;
		private const string	CONNECT_CHECK_TO_LTSERVER	= "**CONNECT_CHECK_TO_LTSERVER:";

		//P No.(FeatueNo.221)
		private const string SEARCH_OBJECT = "**SEARCH_OBJECT:";
		private const string SEARCH_DATE = "**SEARCH_DATE:";
		private const string SEARCH_SPECIFIED_DATE_START = "**SEARCH_SPECIFIED_DATE_START:";
		private const string SEARCH_SPECIFIED_DATE_END = "**SEARCH_SPECIFIED_DATE_END:";
		private const string SEARCH_FILE_TYPES = "**SEARCH_FILE_TYPES:";
		private const string EXPAND_OBJECT_GROUPBOX = "**EXPAND_OBJECT_GROUPBOX:";
		private const string EXPAND_DATE_GROUPBOX = "**EXPAND_DATE_GROUPBOX:";
		private const string EXPAND_FILETYPE_GROUPBOX = "**EXPAND_FILETYPE_GROUPBOX:";
		
		/// <summary>
		/// Null by default. writeSearchParam only skips a field whose text equals "", so a null
		/// field is still written, as an empty quoted value, and reads back as "".
		/// </summary>
		string mSearchObject;
		string mSearchDate;
		string mSearchSpecifiedDate_Start;
		string mSearchSpecifiedDate_End;
		List<string> mSearchFileTypeList;
		bool mIsExpandObjectGroupBox;
		bool mIsExpandDateGroupBox;
		bool mIsExpandFileTypeGroupBox;

		//	2008/12/30;add;をStartApp内へ組み込み
		public StartSetupParam(string[] args)
		{
			// -eValueNS anywhere in args, including args[0], skips the viewer checks and the
			// SLLCoreObj creation. The shorter preview time limit set here can still be replaced
			// by a PREVIEW_TIME_LIMIT line in the file.
			if (IsEValueNS(args))
			{
				mPreviewTimeLimit = "10";
				mIsRightVersionType = true;
			}
			else
			{

				// SLLCoreObj has no initializer, so at this point it is always null and is created
				// here.
				if (SLLCoreObj == null)
				{
					SLLCoreObj = new License.SLLCore();
				}

				// The checks run in this order and the first match wins: content viewer by -cv or
				// -cvClose, then free viewer by process name or -fv, then the LTB viewer by
				// process name. A matching mode bypasses the licensing block in DoStartSetupParam.
				if (IsContextViewer(args))
				{
					mIsRightVersionType = true;
					BootTypeCheck = BootType.ContentsViewer;
				}
				else if (IsFreeViewer(args))
				{
					mIsRightVersionType = true;
					BootTypeCheck = BootType.FreeViewer;
				}
				//2008/12/30 Mod Start
				else if (IsContextViewerLTB(args))
				{
					mIsRightVersionType = true;
					BootTypeCheck = BootType.ContentsViewerLTB;
				}
				//2008/12/30 Mod End
			}

			// Runs last, so the boot type chosen above steers licensing and the choice of settings
			// sub-folder.
			DoStartSetupParam();
		}

		//	2008/12/30 add Start
		public StartSetupParam()
		{
			// No boot-type checks are made here, so DoStartSetupParam starts from the StandAlone
			// default and always runs the licensing block.
			if (SLLCoreObj == null)
			{
				SLLCoreObj = new License.SLLCore();
			}

			DoStartSetupParam();
		}

		/// <summary>
		/// The order of the steps matters. The boot type must be settled before
		/// setParamFileToAppDataDir picks the sub-folder from it. readParam must run before the
		/// licence test because it sets mIsLicenseFlag. The language must be known before
		/// checkFrameworkVersion shows its dialog. Any exception is shown in a message box and
		/// skips the remaining steps.
		/// </summary>
		public void DoStartSetupParam()
		{
			try
			{
				// Makes the executing assembly's first module's folder the process's current
				// directory. setParamFileToAppDataDir looks there for an older settings file, and
				// the relative default mParamFilePath resolves there.
				Module[] modules = Assembly.GetExecutingAssembly().GetModules(false);
				Module exeModule = modules[0];
				System.Environment.CurrentDirectory = Path.GetDirectoryName(exeModule.FullyQualifiedName);

				//現在の言語が日本語じゃなかったらサイトのURLを書き換える
				if (!CultureInfo.InstalledUICulture.ToString().StartsWith("ja"))
				{
					// Uses InstalledUICulture, the OS install language, whereas
					// setupLanguageByDesktop uses CurrentUICulture. Values read from the file
					// later still take precedence over these.
					mMainDisplayUrl = mMainDisplayUrl_EN;
					mBuyLicenseUrl = mBuyLicenseUrl_EN;
				}

				// The licence decides CAD support. setIsEnableCAD applies this at the end,
				// replacing any CAD_SUPPORT value from the file.
				bool isEnableCAD = false;


				// The viewer modes skip licensing here; the constructor has already set
				// mIsRightVersionType for them.
				if (	BootTypeCheck != BootType.ContentsViewer	&&
						BootTypeCheck != BootType.ContentsViewerLTB	&&
						BootTypeCheck != BootType.FreeViewer			)
				{
					// Server edition: the version is right only when the licence mode is
					// LicenseExists_Class. The boot type becomes Server either way, which makes
					// checkLicense use the server dialog later.
					if (SLLCoreObj != null && SLLCoreObj.IsInstalledAsSeverVersion())
					{
						if (SLLCoreObj.GetLicenseMode() == License.SLLCore.LicenseMode.LicenseExists_Class)
						{
							mIsRightVersionType = true;
						}
						else
						{
							mIsRightVersionType = false;
						}

						BootTypeCheck = BootType.Server;

						//2010/05/26:add;2010/06/02:modify
						if (SLLCoreObj.CheckOptionLicense("CAD"))
						{
							isEnableCAD = true;
						}
					}
					else
					{
						// Client edition. The admin object receives the licence-purchase URL as it
						// stands now, which is the default or English value, because readParam has
						// not run yet.
						License.CLICAdmin licenseAdmin = new License.CLICAdmin(mBuyLicenseUrl);
						int retLicense = licenseAdmin.certificateLICWithStart();

						// Codes 1 and 3 mean stand-alone, 2 and 4 mean viewer, and 3 and 4 also
						// enable CAD. Any other code changes nothing, leaving mIsRightVersionType
						// as it was, so checkLicense may still run later.
						switch (retLicense)
						{
							case 1:
								mIsRightVersionType = true;
								BootTypeCheck = BootType.StandAlone;
								break;
							case 2:
								mIsRightVersionType = true;
								BootTypeCheck = BootType.Viewer;
								break;
							case 3:
								mIsRightVersionType = true;
								BootTypeCheck = BootType.StandAlone;
								isEnableCAD = true;
								break;
							case 4:
								mIsRightVersionType = true;
								BootTypeCheck = BootType.Viewer;
								isEnableCAD = true;
								break;
						}
					}
				}

				// Must come before readParam so the file is read from its final location, after
				// any one-time copy of an older file.
				setParamFileToAppDataDir();

				readParam();

				setupLanguageByDesktop();

				//.NET Framework3.0以上がインストールされてるか調べる
				checkFrameworkVersion();

				//ライセンス認証済みでなく，起動バージョンがライセンス未認証な場合，ライセンス認証させる
				if (mIsLicenseFlag == false && mIsRightVersionType == false)
				{
					// Runs only when neither the settings file vouches for this machine nor the
					// boot or licence check did. checkLicense ends the process if the user does
					// not complete the dialog.
					checkLicense();
				}

				setIsEnableCAD(isEnableCAD);
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message);
			}
		}
		//	2008/12/30 add End

		//	2008/12/30;add;をStartApp内へ組み込み
		public StartSetupParam.BootType getBootType()
		{
			// After DoStartSetupParam this is the final boot type. For non-viewer starts the
			// licence result may have replaced the constructor's choice.
			return BootTypeCheck;
		}

		//パラメータファイル読込み
		private void readParam()
		{
			// Lines are matched against the keys in the order below and the first match wins;
			// unmatched lines go to the search and connect-check readers. A missing file changes
			// nothing. Any exception closes the reader and stops reading. Values from earlier
			// lines stay applied, and the server lookup and the timestamp update are skipped.
			StreamReader fs = null;
			string onLine = "";

			//	2008/09/25;add;200機能要件定義
			int targetFolderIndex = 0;

			try
			{
				if (File.Exists(mParamFilePath) == true)
				{
					fs = new StreamReader(mParamFilePath, Encoding.GetEncoding("Shift_JIS"));

					// Peek returns -1 at end of stream, so the loop reads every line, including a
					// last line without a line break.
					while(fs.Peek() != -1)
					{
						onLine = fs.ReadLine();

						// A machine name equal to Environment.MachineName marks this machine as
						// licensed; any other name clears the flag again.
						if(onLine.StartsWith(MACHINENAME) == true)
						{
							//機器の名前をチェックしてライセンスの必要性ありなしをきめる
							if(getKeyValue(MACHINENAME, onLine).CompareTo(Environment.MachineName) == 0)
							{
								mIsLicenseFlag = true;
							}
							else
							{
								mIsLicenseFlag = false;
							}
						}
						else if(onLine.StartsWith(PREVIEW_FOLDER) == true)
						{
							mPreviewFolder = getKeyValue(PREVIEW_FOLDER, onLine);
						}
						else if(onLine.StartsWith(PREVIEW_FOLDER_FOR_WEBDAV) == true)
						{
							mPreviewFolderForWebDAV = getKeyValue(PREVIEW_FOLDER_FOR_WEBDAV, onLine);
						}
						else if(onLine.StartsWith(PREVIEW_WH) == true)
						{
							mPreviewWH = getKeyValue(PREVIEW_WH, onLine);
						}
						else if(onLine.StartsWith(PREVIEW_COMPRESS) == true)
						{
							mPreviewCompress = getKeyValue(PREVIEW_COMPRESS, onLine);
						}
						else if(onLine.StartsWith(BKGND_CDOLOR) == true)
						{
							mBkgndColor = getKeyValue(BKGND_CDOLOR, onLine);
						}
						else if(onLine.StartsWith(CONVERT_WORD) == true)
						{
							// Pattern for default-on flags: only "0" turns them off. Anything
							// else, including the empty string getKeyValue returns for a malformed
							// line, turns them on.
							if(getKeyValue(CONVERT_WORD, onLine) == "0")
							{
								mIsConvertWord = false;
							}
							else
							{
								mIsConvertWord = true;
							}
						}
						else if(onLine.StartsWith(CONVERT_POWERPOINT) == true)
						{
							if(getKeyValue(CONVERT_POWERPOINT, onLine) == "0")
							{
								mIsConvertPowerpoint = false;
							}
							else
							{
								mIsConvertPowerpoint = true;
							}
						}
						else if(onLine.StartsWith(CONVERT_EXCEL) == true)
						{
							if(getKeyValue(CONVERT_EXCEL, onLine) == "0")
							{
								mIsConvertExcel = false;
							}
							else
							{
								mIsConvertExcel = true;
							}
						}
						else if(onLine.StartsWith(CONVERT_PDF) == true)
						{
							if(getKeyValue(CONVERT_PDF, onLine) == "0")
							{
								mIsConvertPdf = false;
							}
							else
							{
								mIsConvertPdf = true;
							}
						}
						else if(onLine.StartsWith(CONVERT_JPEG) == true)
						{
							if(getKeyValue(CONVERT_JPEG, onLine) == "0")
							{
								mIsConvertJpeg = false;
							}
							else
							{
								mIsConvertJpeg = true;
							}
						}
						else if(onLine.StartsWith(CONVERT_PNG) == true)
						{
							if(getKeyValue(CONVERT_PNG, onLine) == "0")
							{
								mIsConvertPng = false;
							}
							else
							{
								mIsConvertPng = true;
							}
						}
						else if(onLine.StartsWith(CONVERT_BMP) == true)
						{
							if(getKeyValue(CONVERT_BMP, onLine) == "0")
							{
								mIsConvertBmp = false;
							}
							else
							{
								mIsConvertBmp = true;
							}
						}
						else if(onLine.StartsWith(CONVERT_TIFF) == true)
						{
							if(getKeyValue(CONVERT_TIFF, onLine) == "0")
							{
								mIsConvertTiff = false;
							}
							else
							{
								mIsConvertTiff = true;
							}
						}
						else if(onLine.StartsWith(CONVERT_GIF) == true)
						{
							if(getKeyValue(CONVERT_GIF, onLine) == "0")
							{
								mIsConvertGif = false;
							}
							else
							{
								mIsConvertGif = true;
							}
						}
						else if(onLine.StartsWith(CONVERT_XPS) == true)
						{
							if(getKeyValue(CONVERT_XPS, onLine) == "0")
							{
								mIsConvertXps = false;
							}
							else
							{
								mIsConvertXps = true;
							}
						}
						else if(onLine.StartsWith(CONVERT_TXT) == true)
						{
							if(getKeyValue(CONVERT_TXT, onLine) == "0")
							{
								mIsConvertTxt = false;
							}
							else
							{
								mIsConvertTxt = true;
							}
						}
						else if(onLine.StartsWith(CONVERT_SUBFOLDER) == true)
						{
							if(getKeyValue(CONVERT_SUBFOLDER, onLine) == "0")
							{
								mIsConvertSubfolder = false;
							}
							else
							{
								mIsConvertSubfolder = true;
							}
						}
						else if(onLine.StartsWith(PREVIEW_MEMORY_LIMIT) == true)
						{
							mPreviewMemoryLimit = getKeyValue(PREVIEW_MEMORY_LIMIT, onLine);
						}
						else if(onLine.StartsWith(SERVER_CLEANUP_ALIVE) == true)
						{
							if(getKeyValue(SERVER_CLEANUP_ALIVE, onLine) == "0")
							{
								mServerCashCleanupAlive = false;
							}
							else
							{
								mServerCashCleanupAlive = true;
							}
						}
						else if(onLine.StartsWith(VISIBLE_NOT_SUPPORTED_FILE) == true)
						{
							// Default-off flags use the opposite test: only "1" turns them on, so
							// empty or malformed values leave them off.
							if(getKeyValue(VISIBLE_NOT_SUPPORTED_FILE, onLine) == "1")
							{
								mIsVisibleNotSupportedFile = true;
							}
							else
							{
								mIsVisibleNotSupportedFile = false;
							}
						}
						else if(onLine.StartsWith(AUTO_PREVIEW_CREATE) == true)
						{
							if(getKeyValue(AUTO_PREVIEW_CREATE, onLine) == "1")
							{
								mIsAutoPrviewCreate = true;
							}
							else
							{
								mIsAutoPrviewCreate = false;
							}
						}
						else if(onLine.StartsWith(MAIN_DISPLAY_URL) == true)
						{
							if(getKeyValue(MAIN_DISPLAY_URL, onLine).StartsWith("http://") == true)
							{
								mMainDisplayUrl = getKeyValue(MAIN_DISPLAY_URL, onLine);
							}
						}
						else if(onLine.StartsWith(BUY_LICENSE_URL) == true)
						{
							if(getKeyValue(BUY_LICENSE_URL, onLine).StartsWith("http://") == true)
							{
								mBuyLicenseUrl = getKeyValue(BUY_LICENSE_URL, onLine);
							}
						}
						else if(onLine.StartsWith(PREVIEW_LIMIT_PAGENUM) == true)
						{
							// Sanitised before storing, so getPreviewLimitPageNum gets a numeric
							// value from any file input. For example, "20" is stored as "21" and
							// "0" as "9999".
							mPreviewLimitPageNum = CheckPreviewLimitPageNum(getKeyValue(PREVIEW_LIMIT_PAGENUM, onLine));
						}
						else if(onLine.StartsWith(ENABLE_WEBDAV) == true)
						{
							if(getKeyValue(ENABLE_WEBDAV, onLine) == "1")
							{
								mIsEnableWebDAV = true;
							}
							else
							{
								mIsEnableWebDAV = false;
							}
						}
						else if(onLine.StartsWith(ENABLE_OUTLOOK) == true)
						{
							if(getKeyValue(ENABLE_OUTLOOK, onLine) == "1")
							{
								mIsEnableOutlook = true;
							}
							else
							{
								mIsEnableOutlook = false;
							}
						}
						else if(onLine.StartsWith(ENABLE_NOTES) == true)
						{
							if(getKeyValue(ENABLE_NOTES, onLine) == "1")
							{
								mIsEnableNotes = true;
							}
							else
							{
								mIsEnableNotes = false;
							}
						}
						else if(onLine.StartsWith(NOTES_CLIENT_PASSWORD) == true)
						{
							mNotesClientPassword = getKeyValue(NOTES_CLIENT_PASSWORD, onLine);
							// UnScramble expects an even number of hex digits. An odd count
							// throws, and the outer catch then ends the whole read at this line.
							mNotesClientPassword = UnScramble(mNotesClientPassword);
						}
						else if(onLine.StartsWith(ENABLE_WEB) == true)
						{
							if(getKeyValue(ENABLE_WEB, onLine) == "1")
							{
								mIsEnableWeb = true;
							}
							else
							{
								mIsEnableWeb = false;
							}
						}
						else if (onLine.StartsWith(SERVER_RESERVE_LIMIT) == true)
						{
							mServerReserveLimit = getKeyValue(SERVER_RESERVE_LIMIT, onLine);
						}
						else if (onLine.StartsWith(PREVIEW_SERVERS) == true)
						{
							string previewServerListStr = getKeyValue(PREVIEW_SERVERS, onLine);
							// Colon-separated list matching the join in writeParam, with each
							// entry upper-cased. An empty value still yields one empty entry,
							// because Split returns a single element.
							string[] splitPreviewServerList = previewServerListStr.Split(':');//delimiter is colon

							// Cleared before filling, so a later PREVIEW_SERVERS line or a reread
							// through UpDate replaces the list rather than extending it.
							if(mPreviewServerList != null && mPreviewServerList.Count > 0)
							{
								mPreviewServerList.Clear();
							}

							if(splitPreviewServerList.Length > 0)
							{
								if(mPreviewServerList == null)
								{
									mPreviewServerList = new List<string>();
								}

								foreach(string splitStr in splitPreviewServerList)
								{
									mPreviewServerList.Add(splitStr.ToUpper());//	ユーザーおよびドメイン情報ともに大文字小文字が無効であるため、比較時間短縮のために大文字に統一して扱う。2008/10/29
								}
							}
						}
						else if (onLine.StartsWith(TARGET_FOLDERS) == true)
						{
							// targetFolderIndex is local to this call. The list left from a
							// previous read is therefore cleared at the first TARGET_FOLDERS line,
							// and each further line appends; writeParam writes one line per folder
							// to match.
							if(targetFolderIndex == 0 && mTargetFolerList != null)
							{
								mTargetFolerList.Clear();
							}

							if(mTargetFolerList == null)
							{
								mTargetFolerList = new List<string>();
							}

							string tempTargetFolder = getKeyValue(TARGET_FOLDERS, onLine);

							if(tempTargetFolder != null)
							{
								mTargetFolerList.Add(tempTargetFolder);
								targetFolderIndex++;
							}
						}
						else if(onLine.StartsWith(PREVIEW_TIME_LIMIT) == true)
						{
							mPreviewTimeLimit = getKeyValue(PREVIEW_TIME_LIMIT, onLine);
						}
						else if(onLine.StartsWith(CONVERT_HTML) == true)
						{
							if(getKeyValue(CONVERT_HTML, onLine) == "0")
							{
								mIsConvertHTML = false;
							}
							else
							{
								mIsConvertHTML = true;
							}
						}
						else if(onLine.StartsWith(CONVERT_ILLUSTRATOR) == true)
						{
							if(getKeyValue(CONVERT_ILLUSTRATOR, onLine) == "0")
							{
								mIsConvertIllustrator = false;
							}
							else
							{
								mIsConvertIllustrator = true;
							}
						}
						else if(onLine.StartsWith(CONVERT_DWF) == true)
						{
							if(getKeyValue(CONVERT_DWF, onLine) == "1")
							{
								mIsConvertDWF = true;
							}
							else
							{
								mIsConvertDWF = false;
							}
						}
						else if(onLine.StartsWith(CONVERT_DWG) == true)
						{
							if(getKeyValue(CONVERT_DWG, onLine) == "1")
							{
								mIsConvertDWG = true;
							}
							else
							{
								mIsConvertDWG= false;
							}
						}
						else if(onLine.StartsWith(CONVERT_SXF) == true)
						{
							if(getKeyValue(CONVERT_SXF, onLine) == "1")
							{
								mIsConvertSXF = true;
							}
							else
							{
								mIsConvertSXF= false;
							}
						}
						else if(onLine.StartsWith(CONVERT_JWCAD) == true)
						{
							if(getKeyValue(CONVERT_JWCAD, onLine) == "1")
							{
								mIsConvertJwCad = true;
							}
							else
							{
								mIsConvertJwCad = false;
							}
						}
						else if(onLine.StartsWith(PRISARIA) == true)
						{
							if(getKeyValue(PRISARIA, onLine) == "1")
							{
								mIsPrisaria = true;
							}
							else
							{
								mIsPrisaria = false;
							}
						}
						else if(onLine.StartsWith(ONLINE_URL) == true)
						{
							mOnlineUrl = getKeyValue(ONLINE_URL, onLine);
						}
						else if(onLine.StartsWith(FILEWATCHER_RUN_WHEN_PREVIEWCREATOR_STARTS) == true)
						{
							if(getKeyValue(FILEWATCHER_RUN_WHEN_PREVIEWCREATOR_STARTS, onLine) == "1")
							{
								mIsWatcherRun = true;
							}
							else
							{
								mIsWatcherRun = false;
							}
						}
						else if(onLine.StartsWith(RENAME_AND_MOVE) == true)
						{
							if(getKeyValue(RENAME_AND_MOVE, onLine) == "1")
							{
								mIsRenameAndMove = true;
							}
							else
							{
								mIsRenameAndMove = false;
							}
						}
						else if(onLine.StartsWith(WEB_DOCUMENT_PREVIEW) == true)
						{
							mWebDocumentPreview = getKeyValue(WEB_DOCUMENT_PREVIEW, onLine);
						}
						else if(onLine.StartsWith(LOUPE_SW) == true)
						{
							if(getKeyValue(LOUPE_SW, onLine) == "1")
							{
								mIsLoupe = true;
							}
							else
							{
								mIsLoupe = false;
							}
						}
						else if(onLine.StartsWith(ZOOM_NAVI_SW) == true)
						{
							if(getKeyValue(ZOOM_NAVI_SW, onLine) == "0")
							{
								mIsZoomNavi = false;
							}
							else
							{
								mIsZoomNavi = true;
							}
						}
						else if(onLine.StartsWith(CAD_SUPPORT) == true)
						{
							if(getKeyValue(CAD_SUPPORT, onLine) == "1")
							{
								mIsEnableCAD = true;
							}
							else
							{
								mIsEnableCAD = false;
							}
						}
						else if(onLine.StartsWith(DOCUWORKS_SUPPORT) == true)
						{
							if(getKeyValue(DOCUWORKS_SUPPORT, onLine) == "1")
							{
								mIsEnableDocuWorks = true;
							}
							else
							{
								mIsEnableDocuWorks = false;
							}
						}
						else if(onLine.StartsWith(FILESYSTEM_WATCH_MODE) == true)
						{
							mFileSystemWatchMode = getKeyValue(FILESYSTEM_WATCH_MODE, onLine);
						}
						else if(onLine.StartsWith(SEARCH_BY_XPS_PREVIEW_MODE) == true)
						{
							mSearchByXpsPreviewMode = getKeyValue(SEARCH_BY_XPS_PREVIEW_MODE, onLine);
						}
						else if(onLine.StartsWith(WINDOWS_RECTANGLE) == true)
						{
							string tmpWindowRectStr = getKeyValue(WINDOWS_RECTANGLE, onLine);
							// Expects exactly four comma-separated integers X,Y,Width,Height, as
							// writeParam writes them; any other count is ignored. A part that is
							// not an integer makes int.Parse throw, which ends the read.
							string[] windowRects = tmpWindowRectStr.Split(',');//delimiter is comma

							if(windowRects.Length == 4)
							{
								mWindowRectangle.X			= int.Parse(windowRects[0]);
								mWindowRectangle.Y			= int.Parse(windowRects[1]);
								mWindowRectangle.Width		= int.Parse(windowRects[2]);
								mWindowRectangle.Height		= int.Parse(windowRects[3]);
							}
						}
						else if(onLine.StartsWith(FOLDER_TREE_NODE) == true)
						{
							mFolderTreeNode = getKeyValue(FOLDER_TREE_NODE, onLine);
						}
						else if(onLine.StartsWith(ZOOM_NAVI_POINT) == true)
						{
							string tmpZoomNaviStr = getKeyValue(ZOOM_NAVI_POINT, onLine);
							// Expects two comma-separated integers X,Y; the same count and parse
							// rules apply as for the window rectangle.
							string[] zoomNaviPoints = tmpZoomNaviStr.Split(',');//delimiter is comma

							if(zoomNaviPoints.Length == 2)
							{
								mZoomNaviPoint.X = int.Parse(zoomNaviPoints[0]);
								mZoomNaviPoint.Y = int.Parse(zoomNaviPoints[1]);
							}
						}
						else if(onLine.StartsWith(RENDERING_MODE) == true)
						{
							mRenderingMode = getKeyValue(RENDERING_MODE, onLine);
						}
						else if(onLine.StartsWith(PDF_PAGE_SPREAD) == true)
						{
							mPdfPageSpread = getKeyValue(PDF_PAGE_SPREAD, onLine);
						}
						else if(onLine.StartsWith(DISPLAY_ICON_MAX_NUM) == true)
						{
							mDisplayIconMaxNum = getKeyValue(DISPLAY_ICON_MAX_NUM, onLine);
						}
						else if(onLine.StartsWith(GUI_EFFECT_MODE) == true)
						{
							mGuiEffectMode = getKeyValue(GUI_EFFECT_MODE, onLine);
						}
						else if(onLine.StartsWith(DIFF_PAGE_MODE) == true)
						{
							mDiffPageMode = getKeyValue(DIFF_PAGE_MODE, onLine);
						}
						else if(onLine.StartsWith(OFFICE_PRINT_IN_BG_SW) == true)
						{
							if(getKeyValue(OFFICE_PRINT_IN_BG_SW, onLine) == "0")
							{
								mOfficePrintInBg = false;
							}
							else
							{
								mOfficePrintInBg = true;
							}
						}
						else if(onLine.StartsWith(MAX_SEARCH_NUM) == true)
						{
							mMaxSearchNum = getKeyValue(MAX_SEARCH_NUM, onLine);
						}
						else if (onLine.StartsWith(PREVIEW_JPEG_QUALITY))
						{
							mJpegQuality = getKeyValue(PREVIEW_JPEG_QUALITY, onLine);
						}
						else if (onLine.StartsWith(BORDER_VALUE_OF_CREATE_PREVIEW_IMAGE))
						{
							mBorderValueOfCreatePreviewImage = getKeyValue(BORDER_VALUE_OF_CREATE_PREVIEW_IMAGE, onLine);
						}
						else if (onLine.StartsWith(CREATE_XPS_PREVIEW_FROM_PDF) == true)
						{
							mCreateXPSPreviewFromPDF = getKeyValue(CREATE_XPS_PREVIEW_FROM_PDF, onLine);
						}
						else if (onLine.StartsWith(COMP_IMAGE_WHEN_SAVE_LTF) == true)
						{
							mCompImageWhenSaveLTF = getKeyValue(COMP_IMAGE_WHEN_SAVE_LTF, onLine);
						}
						else if (onLine.StartsWith(SUPPORT_AMATERASU) == true)
						{
							if (getKeyValue(SUPPORT_AMATERASU, onLine) == "0")
							{
								mSupportAmaterasu = false;
							}
							else
							{
								mSupportAmaterasu = true;
							}
						}
						else if (onLine.StartsWith(PREVIEW_WITH_TEXT_RECTS) == true)
						{
							if (getKeyValue(PREVIEW_WITH_TEXT_RECTS, onLine) == "0")
							{
								mPreviewWithTextRects = false;
							}
							else
							{
								mPreviewWithTextRects = true;
							}
						}
						else if (onLine.StartsWith(UPDATE_URL) == true)
						{
							mUpdateUrl = getKeyValue(UPDATE_URL, onLine);
						}
						else if (onLine.StartsWith(UPDATE_DISP_SW) == true)
						{
							if (getKeyValue(UPDATE_DISP_SW, onLine) == "0")
							{
								mIsUpdateDispFlg = false;
							}
							else
							{
								mIsUpdateDispFlg = true;
							}
						}
						else if (onLine.StartsWith(CONVERT_XDW) == true)
						{
							if (getKeyValue(CONVERT_XDW, onLine) == "1")
							{
								mIsConvertXDW = true;
							}
							else
							{
								mIsConvertXDW= false;
							}
						}
						else if (onLine.StartsWith(SYNC_SCROLL_SW) == true)
						{
							if (getKeyValue(SYNC_SCROLL_SW, onLine) == "1")
							{
								mSyncScrollSW = true;
							}
							else
							{
								mSyncScrollSW = false;
							}
						}
						else if (onLine.StartsWith(CREATE_FILETYPE_XXX1_SW) == true)
						{
							if (getKeyValue(CREATE_FILETYPE_XXX1_SW, onLine) == "1")
							{
								mCreateFileTypeXXX1SW = true;
							}
							else
							{
								mCreateFileTypeXXX1SW = false;
							}
						}
						else if (onLine.StartsWith(CREATE_FILETYPE_XXX2_SW) == true)
						{
							if (getKeyValue(CREATE_FILETYPE_XXX2_SW, onLine) == "1")
							{
								mCreateFileTypeXXX2SW = true;
							}
							else
							{
								mCreateFileTypeXXX2SW = false;
							}
						}
						else if (onLine.StartsWith(CREATE_FILETYPE_XXX3_SW) == true)
						{
							if (getKeyValue(CREATE_FILETYPE_XXX3_SW, onLine) == "1")
							{
								mCreateFileTypeXXX3SW = true;
							}
							else
							{
								mCreateFileTypeXXX3SW = false;
							}
						}
						else if (onLine.StartsWith(CREATE_FILETYPE_XXX4_SW) == true)
						{
							if (getKeyValue(CREATE_FILETYPE_XXX4_SW, onLine) == "1")
							{
								mCreateFileTypeXXX4SW = true;
							}
							else
							{
								mCreateFileTypeXXX4SW = false;
							}
						}
						else if (onLine.StartsWith(CREATE_FILETYPE_XXX5_SW) == true)
						{
							if (getKeyValue(CREATE_FILETYPE_XXX5_SW, onLine) == "1")
							{
								mCreateFileTypeXXX5SW = true;
							}
							else
							{
								mCreateFileTypeXXX5SW = false;
							}
						}
						else if (onLine.StartsWith(CREATE_FILETYPE_XXX6_SW) == true)
						{
							if (getKeyValue(CREATE_FILETYPE_XXX6_SW, onLine) == "1")
							{
								mCreateFileTypeXXX6SW = true;
							}
							else
							{
								mCreateFileTypeXXX6SW = false;
							}
						}
						else if (onLine.StartsWith(NOTES_FOLDER) == true)
						{
							mNotesFolder = getKeyValue(NOTES_FOLDER, onLine);
						}
						else if (onLine.StartsWith(BATCH_PARAMS) == true)
						{
							mBatchParams = getKeyValue(BATCH_PARAMS, onLine);
						}
						else if (onLine.StartsWith(LOG_TYPE) == true)
						{
							mLogType = getKeyValue(LOG_TYPE, onLine);
						}
						else 
						{
							// Lines not matched above are offered to both readers. Each ignores
							// keys that are not its own, and a line that matches no reader is
							// dropped.
							readSearchParam(onLine);
							readConnectCheckParam(onLine);
						}
					}

					if (fs != null)
						fs.Close();

					// Recorded only after a complete read, so UpDate rereads only for edits made
					// after this moment.
					paramFileAccessTime = DateTime.Now;
					// Runs after the local file, so a value fetched from a preview server
					// overrides the local one.
					readCommonParamOnServer();
				}
			}
			catch(Exception)
			{
				if (fs != null)
					fs.Close();
			}
		}

		/// <summary>
		/// Visits the preview servers in list order. It pings each with a 500 ms timeout, and if
		/// one replies, reads the settings file of the same name from that server's LTPreview$
		/// share, taking only DOCUWORKS_SUPPORT from it. A later reachable server overrides an
		/// earlier one. Unresolvable names are skipped, and a server without the file changes
		/// nothing.
		/// </summary>
		private void readCommonParamOnServer()
		{
			List<string> previewServerList = this.getPreviewServerList();

			if(previewServerList != null)
			{
				foreach(string serverName in previewServerList)
				{
					PingReply reply;
					// The Ping object is disposed at the end of this block; the reply it returned
					// can still be read afterwards.
					using (Ping ping = new Ping())
					{
						try
						{
							// Each server can hold up startup for up to the 500 ms timeout when it
							// does not answer.
							reply = ping.Send(serverName, 500);
						}
						catch (PingException)
						{
							continue;	// 名前の引けないサーバは飛ばして次を調べる
						}
						catch (System.Net.Sockets.SocketException)
						{
							continue;	// (Mono では名前の引けないことをこの例外で知らせる)
						}
					}

					// A timeout or any other non-success status skips the server without raising
					// an error.
					if (reply.Status == IPStatus.Success)
					{
						// Builds a UNC path of the form \\server\LTPreview$\table\ plus the
						// settings file name.
						string serverParamName = @"\\" + serverName + @"\LTPreview$\table\" + mParamFileName;
						if(File.Exists(serverParamName) == true)
						{
							StreamReader fs = new StreamReader(serverParamName, Encoding.GetEncoding("Shift_JIS"));
							while(fs.Peek() != -1)
							{
								string onLine = fs.ReadLine();

								if (onLine.StartsWith(DOCUWORKS_SUPPORT))
								{
									if (getKeyValue(DOCUWORKS_SUPPORT, onLine) == "1")
									{
										mIsEnableDocuWorks = true;
									}
									else
									{
										mIsEnableDocuWorks = false;
									}
								}
							}

							if (fs != null)
								fs.Close();
						}
					}
				}
			}
		}


		/// <summary>
		/// Returns an odd page count between 1 and 9999. Values 1..9998 are kept if odd and raised
		/// by one if even. Zero, negatives, 9999 and above, and non-numeric text give 9999.
		/// Examples: "7" gives "7", "10" gives "11", "9998" gives "9999", and "abc" gives "9999".
		/// </summary>
		private string CheckPreviewLimitPageNum(string inPageNum)
		{
			Int32 intPageNum;
			string resultStr;

			try
			{
				intPageNum = Convert.ToInt32(inPageNum);

				if(intPageNum > 0 && intPageNum < MAX_PREVIEW_LIMIT_PAGENUM)
				{
					switch(intPageNum % 2)
					{
						case 0:
							resultStr = Convert.ToString(intPageNum + 1);
							break;
						case 1:
							resultStr = Convert.ToString(intPageNum);
							break;
						default:
							return MAX_PREVIEW_LIMIT_PAGENUM.ToString();
					}
				}
				else
				{
					return MAX_PREVIEW_LIMIT_PAGENUM.ToString();
				}
			}
			catch(Exception)
			{
				return MAX_PREVIEW_LIMIT_PAGENUM.ToString();
			}

			return resultStr;
		}

		/// <summary>
		/// Returns the text between the quote right after the key and the last character, which
		/// must also be a quote; any other shape returns "". For key "**PDF:" (6 characters) and
		/// the line **PDF:"1" (9 characters): 9-1-6 = 2 &gt; 1, positions 6 and 8 hold quotes, and
		/// Substring(7, 1) gives "1". It does not check that the line starts with the key; callers
		/// do that first.
		/// </summary>
		private string getKeyValue(string inKeyName, string inStr)
		{
			string retStr = "";
			int keyLen = 0;
			int strLen = 0;

			try
			{
				keyLen = inKeyName.Length;
				strLen = inStr.Length;

				if(strLen-1-keyLen > 1 && inStr[keyLen] =='"' && inStr[strLen-1] =='"')
				{
					retStr = inStr.Substring(keyLen+1, strLen-keyLen-2);
				}
			}
			catch(Exception)
			{
			}

			return retStr;
		}

		//	StartSetup
		public bool writeParam()
		{
			// Public entry point; it uses the default retry count.
			return writeParam(WRITE_PARAM_RETRY_COUNT);
		}

		/// <summary>パラメータファイルを書き込む。開けなければ 1 秒おきに inRetryCount 回まで開き直す</summary>
		private bool writeParam(int inRetryCount)
		{
			// Returns false if the file cannot be opened after all retries or if writing throws.
			// On success it records the time, so UpDate does not reread this write.
			StreamWriter fs = null;

			//パラメータファイル書込み
			try
			{
				if(File.Exists(mParamFilePath) == true)
				{
					// An existing file is truncated in place; Create is used only when no file
					// exists.
					fs = new StreamWriter(new FileStream(mParamFilePath, FileMode.Truncate), Encoding.GetEncoding("Shift_JIS"));
				}

				if(fs == null)
				{
					fs = new StreamWriter(new FileStream(mParamFilePath, FileMode.Create), Encoding.GetEncoding("Shift_JIS"));
				}
			}
			catch(Exception)
			{
				if (fs != null)
					fs.Close();
				// Each failed open waits a second and recurses with one fewer retry. A count of 3
				// allows up to four attempts with about three seconds of waiting before false is
				// returned.
				if (inRetryCount <= 0)
					return false;
				Thread.Sleep(1000);
				return writeParam(inRetryCount - 1);
			}

			try
			{
				if(fs != null)
				{
					// The machine name, and the page limit with it, is written only once this
					// machine is licensed. That line is what lets readParam restore mIsLicenseFlag
					// on the next start.
					if(mIsLicenseFlag == true)
					{
						writeString(fs, MACHINENAME, Environment.MachineName);
						if (mIsRightVersionType == true)
						{
							writeString(fs, PAGE_COUNT_LIMIT, mPageCountLimit);
						}
					}

					//配備パス/配備パス(WebDAV)/base64エンコード/圧縮・分割形式＋プレビュー解像度/背景色の順
					if(mPreviewFolder != "")
					{
						writeString(fs, PREVIEW_FOLDER, mPreviewFolder);
					}
					if(mPreviewFolderForWebDAV != "")
					{
						writeString(fs, PREVIEW_FOLDER_FOR_WEBDAV, mPreviewFolderForWebDAV);
					}
					if(mPreviewWH != "")
					{
						writeString(fs, PREVIEW_WH, mPreviewWH);
					}
					if(mPreviewCompress != "")
					{
						writeString(fs, PREVIEW_COMPRESS, mPreviewCompress);
					}
					// Quality and border value are written even when empty, unlike the
					// neighbouring text settings, which are skipped when empty and so fall back to
					// their defaults on the next read.
					writeString(fs, PREVIEW_JPEG_QUALITY, mJpegQuality);
					writeString(fs, BORDER_VALUE_OF_CREATE_PREVIEW_IMAGE, mBorderValueOfCreatePreviewImage);
					if(mBkgndColor != "")
					{
						writeString(fs, BKGND_CDOLOR, mBkgndColor);
					}
					if(mPreviewMemoryLimit != "")
					{
						writeString(fs, PREVIEW_MEMORY_LIMIT, mPreviewMemoryLimit);
					}
					if(mMainDisplayUrl != "")
					{
						writeString(fs, MAIN_DISPLAY_URL, mMainDisplayUrl);
					}
					if(mBuyLicenseUrl != "")
					{
						writeString(fs, BUY_LICENSE_URL, mBuyLicenseUrl);
					}
					if (mServerReserveLimit != "")
					{
						writeString(fs, SERVER_RESERVE_LIMIT, mServerReserveLimit);
					}
					if(mPreviewLimitPageNum != "")
					{
						writeString(fs, PREVIEW_LIMIT_PAGENUM, mPreviewLimitPageNum);
					}
					if(mFileSystemWatchMode != "")
					{
						writeString(fs, FILESYSTEM_WATCH_MODE, mFileSystemWatchMode);
					}
					if(mSearchByXpsPreviewMode != "")
					{
						writeString(fs, SEARCH_BY_XPS_PREVIEW_MODE, mSearchByXpsPreviewMode);
					}

					//フラグ類は順番を関係なく書き込む
					writeFlag(fs, CONVERT_WORD, mIsConvertWord);
					writeFlag(fs, CONVERT_POWERPOINT, mIsConvertPowerpoint);
					writeFlag(fs, CONVERT_EXCEL, mIsConvertExcel);
					writeFlag(fs, CONVERT_PDF, mIsConvertPdf);
					writeFlag(fs, CONVERT_JPEG, mIsConvertJpeg);
					writeFlag(fs, CONVERT_PNG, mIsConvertPng);
					writeFlag(fs, CONVERT_BMP, mIsConvertBmp);
					writeFlag(fs, CONVERT_TIFF, mIsConvertTiff);
					writeFlag(fs, CONVERT_GIF, mIsConvertGif);
					writeFlag(fs, CONVERT_XPS, mIsConvertXps);
					writeFlag(fs, CONVERT_TXT, mIsConvertTxt);
					writeFlag(fs, CONVERT_HTML, mIsConvertHTML);
					writeFlag(fs, CONVERT_ILLUSTRATOR, mIsConvertIllustrator);
					writeFlag(fs, CONVERT_DWF, mIsConvertDWF);
					writeFlag(fs, CONVERT_DWG, mIsConvertDWG);
					writeFlag(fs, CONVERT_SXF, mIsConvertSXF);
					writeFlag(fs, CONVERT_JWCAD, mIsConvertJwCad);
					writeFlag(fs, SERVER_CLEANUP_ALIVE, mServerCashCleanupAlive);
					writeFlag(fs, VISIBLE_NOT_SUPPORTED_FILE, mIsVisibleNotSupportedFile);
					writeFlag(fs, CONVERT_SUBFOLDER, mIsConvertSubfolder);
					writeFlag(fs, ENABLE_WEBDAV, mIsEnableWebDAV);
					writeFlag(fs, ENABLE_OUTLOOK, mIsEnableOutlook);
					writeFlag(fs, ENABLE_NOTES, mIsEnableNotes);
					// Written on every save in scrambled form; an empty password becomes an empty
					// value and reads back as empty.
					writeString(fs, NOTES_CLIENT_PASSWORD, Scramble(mNotesClientPassword));
					writeFlag(fs, ENABLE_WEB, mIsEnableWeb);
					writeFlag(fs, AUTO_PREVIEW_CREATE, mIsAutoPrviewCreate);
					if(mWebDocumentPreview != "")
					{
						writeString(fs, WEB_DOCUMENT_PREVIEW, mWebDocumentPreview);
					}
					writeFlag(fs, LOUPE_SW, mIsLoupe);
					writeFlag(fs, ZOOM_NAVI_SW, mIsZoomNavi);
					writeFlag(fs, CAD_SUPPORT, mIsEnableCAD);
					writeFlag(fs, DOCUWORKS_SUPPORT, mIsEnableDocuWorks);

					// Joined with colons to match the Split(':') in readParam; for example,
					// entries SRV1 and SRV2 become "SRV1:SRV2".
					if(mPreviewServerList != null && mPreviewServerList.Count > 0)
					{
						string outString = null;
						int index = 0;

						foreach(string piece in mPreviewServerList)
						{
							if(index == 0)
							{
								outString = piece;
							}
							else
							{
								outString = outString + @":" + piece;
							}

							index++;
						}

						writeString(fs, PREVIEW_SERVERS, outString);
					}

					// One TARGET_FOLDERS line per folder; readParam appends them back in the same
					// order.
					if(mTargetFolerList != null && mTargetFolerList.Count > 0)
					{
						foreach(string piece in mTargetFolerList)
						{
							writeString(fs, TARGET_FOLDERS, piece);
						}
					}

					if(mPreviewTimeLimit != "")
					{
						writeString(fs, PREVIEW_TIME_LIMIT, mPreviewTimeLimit);
					}
					writeFlag(fs, PRISARIA, mIsPrisaria);
					// Search settings go in the middle of the output; readParam does not depend on
					// the position of any key.
					writeSearchParam(fs);
					writeString(fs, ONLINE_URL, mOnlineUrl);
					writeFlag(fs, FILEWATCHER_RUN_WHEN_PREVIEWCREATOR_STARTS, mIsWatcherRun);
					writeFlag(fs, RENAME_AND_MOVE, mIsRenameAndMove);
					writeConnectCheckParam(fs);

					//LeafThrough再起動時のみ書き込まれる（次回起動までずっと）もの
					if(!mWindowRectangle.IsEmpty)
					{
						// Written only when some part of the rectangle is non-zero, so the
						// all-zero default is left out.
						string tmpWindowRectStr = mWindowRectangle.X.ToString()+","+mWindowRectangle.Y.ToString()+","+mWindowRectangle.Width.ToString()+","+mWindowRectangle.Height.ToString();
						writeString(fs, WINDOWS_RECTANGLE, tmpWindowRectStr);
					}
					if(mFolderTreeNode != null)
					{
						writeString(fs, FOLDER_TREE_NODE, mFolderTreeNode);
					}

					// The default (-1,-1) is not written. A point is saved only if X or Y is
					// positive, so (0,0) and wholly negative positions are dropped too.
					if (mZoomNaviPoint.X > 0 || mZoomNaviPoint.Y > 0)
					{
						writeString(fs, ZOOM_NAVI_POINT, mZoomNaviPoint.X.ToString() + "," + mZoomNaviPoint.Y.ToString());
					}
					if (mRenderingMode != "")
					{
						writeString(fs, RENDERING_MODE, mRenderingMode);
					}
					if (mPdfPageSpread != "")
					{
						writeString(fs, PDF_PAGE_SPREAD, mPdfPageSpread);
					}
					if (mDisplayIconMaxNum != "")
					{
						writeString(fs, DISPLAY_ICON_MAX_NUM, mDisplayIconMaxNum);
					}
					if (mGuiEffectMode != "")
					{
						writeString(fs, GUI_EFFECT_MODE, mGuiEffectMode);
					}
					if (mDiffPageMode != "")
					{
						writeString(fs, DIFF_PAGE_MODE, mDiffPageMode);
					}
					writeFlag(fs, OFFICE_PRINT_IN_BG_SW, mOfficePrintInBg);

					writeString(fs, MAX_SEARCH_NUM, mMaxSearchNum);
					writeString(fs, CREATE_XPS_PREVIEW_FROM_PDF, mCreateXPSPreviewFromPDF);
					writeString(fs, COMP_IMAGE_WHEN_SAVE_LTF,    mCompImageWhenSaveLTF);
					writeFlag(fs, SUPPORT_AMATERASU, mSupportAmaterasu);
					writeFlag(fs, PREVIEW_WITH_TEXT_RECTS,    mPreviewWithTextRects);

					writeString(fs, UPDATE_URL, mUpdateUrl);
					writeFlag(fs, UPDATE_DISP_SW, mIsUpdateDispFlg);
					writeFlag(fs, CONVERT_XDW, mIsConvertXDW);
					writeFlag(fs, SYNC_SCROLL_SW, mSyncScrollSW);

					writeString(fs, NOTES_FOLDER, mNotesFolder);
					writeString(fs, BATCH_PARAMS, mBatchParams);

					writeString(fs, LOG_TYPE, mLogType);
					writeFlag(fs, CREATE_FILETYPE_XXX1_SW, mCreateFileTypeXXX1SW);
					writeFlag(fs, CREATE_FILETYPE_XXX2_SW, mCreateFileTypeXXX2SW);
					writeFlag(fs, CREATE_FILETYPE_XXX3_SW, mCreateFileTypeXXX3SW);
					writeFlag(fs, CREATE_FILETYPE_XXX4_SW, mCreateFileTypeXXX4SW);
					writeFlag(fs, CREATE_FILETYPE_XXX5_SW, mCreateFileTypeXXX5SW);
					writeFlag(fs, CREATE_FILETYPE_XXX6_SW, mCreateFileTypeXXX6SW);

					// Closed here on success; the catch below closes it on failure.
					fs.Close();

				}
			}
			catch(Exception)
			{
				if (fs != null)
					fs.Close();
				return false;
			}

			// Set only after a successful write, so a failed write leaves UpDate free to pick up
			// outside changes.
			paramFileAccessTime = DateTime.Now;

			return true;
		}

		/// <summary>
		/// Writes key"1" or key"0". Exceptions from WriteLine are caught here, so they never reach
		/// writeParam's own catch.
		/// </summary>
		private void writeFlag(StreamWriter inSW, string inKeyName, bool inFlag)
		{
			string outStr = "1";

			try
			{
				if(inFlag == false)
				{
					outStr = "0";
				}

				inSW.WriteLine(inKeyName + "\"" + outStr + "\"");
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// Writes key"value". A null value becomes an empty pair of quotes, because string
		/// concatenation treats null as empty. Quotes inside the value survive a round trip, since
		/// getKeyValue only checks the first and last quote, but a line break would split the
		/// entry.
		/// </summary>
		private void writeString(StreamWriter inSW, string inKeyName, string inStr)
		{
			try
			{
				inSW.WriteLine(inKeyName + "\"" + inStr + "\"");
			}
			catch(Exception)
			{
			}
		}

		//ライセンスの認証チェック
		//認証していなかったら認証ページを開く
		private void checkLicense()
		{
			// Shows the licence dialog that fits the boot type: the server dialog for Server and
			// the general form otherwise. If the dialog's status is false, or anything throws, the
			// process exits with code 0. On success mIsLicenseFlag is set, so the next writeParam
			// records the machine name.
			try
			{
				//サーバー用は個別のライセンス的な物があるので
				if(BootTypeCheck == BootType.Server)
				{
					//ダイアログ生成
					License.CLICAgreeDialogServer licenseAgree = new License.CLICAgreeDialogServer();

					//ダイアログ表示
					licenseAgree.ShowDialog();

					//ライセンス認証ボタンが押されたかどうか
					if(licenseAgree.status == false)
					{
						//アプリケーション終了
						Environment.Exit(0);
					}

					mIsLicenseFlag = true;
				}
				//生成版の場合はLeafThrought-Pro用です
				else
				{
					//ダイアログ生成
					LicenseForm licenseAgree = new LicenseForm();

					//ダイアログ表示
					licenseAgree.ShowDialog();

					//ライセンス認証ボタンが押されたかどうか
					if(licenseAgree.status == false)
					{
						//アプリケーション終了
						Environment.Exit(0);
					}

					mIsLicenseFlag = true;					
				}
			}
			catch(Exception)
			{
				Environment.Exit(0);
			}
		}

		//	2008/12/30;add;をStartApp内へ組み込み
		public bool getIsRightVerType()
		{
			// Reflects the constructor and licensing decisions; checkLicense sets only
			// mIsLicenseFlag and leaves this unchanged.
			return mIsRightVersionType;
		}

		public string getLanguageType()
		{
			return mLanguageType;
		}

		//WindowsのOSの言語設定によって，デフォルトの言語を設定
		public void setupLanguageByDesktop()
		{
			// Maps CurrentUICulture by the prefix of its name: "ja-JP" gives "ja", any "zh-..."
			// culture gives "zh", and anything else gives "en".
			try
			{
				//日本語だったら日本語版
				if(CultureInfo.CurrentUICulture.ToString().StartsWith("ja") == true)
				{
					mLanguageType = "ja";
				}
				//簡体語だったら簡体語版
				else if (CultureInfo.CurrentUICulture.ToString().StartsWith("zh") == true)
				{
					mLanguageType = "zh";
				}
				//それ以外だったら英語版
				else
				{
					mLanguageType = "en";
				}
			}
			catch(Exception)
			{
			}
		}

		//.NET Framework3.0以上がインストールされてるか調べる
		private void checkFrameworkVersion()
		{
			// Reads the framework 3.0 setup key under HKLM. A missing key, or an InstallSuccess
			// value other than 1, shows the install dialog in mLanguageType and then exits the
			// process. Other exceptions are shown in a message box, and startup goes on.
			string rkStr = @"SOFTWARE\Microsoft\NET Framework Setup\NDP\v3.0\Setup";
			string valueStr = @"InstallSuccess";

			object installSuccess = null;

			try
			{
				RegistryKey rk = Registry.LocalMachine.OpenSubKey(rkStr);

				//該当のレジストリキーがなかったら、Framework3をインストールさせる
				if(rk == null)
				{
					InstallFramewok3 installFramewok3 = new InstallFramewok3(mLanguageType);
					installFramewok3.ShowDialog();
					// Exit ends the process here, so the rest of startup never runs.
					Environment.Exit(0);
				}

				installSuccess = rk.GetValue(valueStr);
				rk.Close();

				//該当のレジストリの値が正解でなかったらFramework3をインストールさせる
				if((int)installSuccess != 1)
				{
					InstallFramewok3 installFramewok3 = new InstallFramewok3(mLanguageType);
					installFramewok3.ShowDialog();
					Environment.Exit(0);
				}
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message);
			}
		}

		//	生成を行うファイルの拡張子かどうか
		public bool getFlagToConvert(string inFile)
		{
			//.docとか.pptとかの表記に対応
			try
			{
				// Uses the text from the last dot, lower-cased, so "Report.Final.DOCX" gives
				// ".docx" and the Word flag. A name with no dot, an unlisted extension or a null
				// name gives false. Note the grouping: .rtf goes with Word, .dxf with DWG, and
				// .url with HTML.
				int dotPos = inFile.LastIndexOf('.');

				if(dotPos < 0)
				{
					return false;
				}

				switch(inFile.Substring(dotPos).ToLower())
				{
// Update 2008-09-19 .rtfもWordで変換するに変更
					case ".doc":
					case ".docx":
					case ".rtf":
						return mIsConvertWord;
					case ".ppt":
					case ".pptx":
						return mIsConvertPowerpoint;
					case ".xls":
					case ".xlsx":
						return mIsConvertExcel;
					case ".pdf":
						return mIsConvertPdf;
					case ".jpg":
					case ".jpeg":
						return mIsConvertJpeg;
					case ".jpf":
					case ".jpx":
					case ".jp2":
					case ".j2k":
					case ".j2c":
					case ".jpc":
						return mIsConvertJpeg2000;
					case ".png":
						return mIsConvertPng;
					case ".bmp":
						return mIsConvertBmp;
					case ".tif":
					case ".tiff":
						return mIsConvertTiff;
					case ".gif":
						return mIsConvertGif;
					case ".xps":
						return mIsConvertXps;
					case ".txt":
						return mIsConvertTxt;
					case ".htm":
					case ".html":
					case ".url":
						return mIsConvertHTML;
					case ".ai":
						return mIsConvertIllustrator;
					case ".dwf":
						return mIsConvertDWF;
					case ".dwg":
					case ".dxf":
						return mIsConvertDWG;
					case ".sfc":
					case ".p21":
						return mIsConvertSXF;
					case ".jww":
					case ".jwc":
						return mIsConvertJwCad;
					case ".xdw":
						return mIsConvertXDW;
					default:
						break;
				}
			}
			catch(Exception)
			{
			}
			
			return false;
		}

		public void setFlagToConvertWord(bool inFlag)
		{
			mIsConvertWord = inFlag;
		}

		public bool getFlagToConvertWord()
		{
			return mIsConvertWord;
		}

		public void setFlagToConvertPowerpoint(bool inFlag)
		{
			mIsConvertPowerpoint = inFlag;
		}

		public bool getFlagToConvertPowerpoint()
		{
			return mIsConvertPowerpoint;
		}

		public void setFlagToConvertExcel(bool inFlag)
		{
			mIsConvertExcel = inFlag;
		}

		public bool getFlagToConvertExcel()
		{
			return mIsConvertExcel;
		}

		public void setFlagToConvertPdf(bool inFlag)
		{
			mIsConvertPdf = inFlag;
		}

		public bool getFlagToConvertPdf()
		{
			return mIsConvertPdf;
		}

		public void setFlagToConvertJpeg(bool inFlag)
		{
			mIsConvertJpeg = inFlag;
		}

		public bool getFlagToConvertJpeg()
		{
			return mIsConvertJpeg;
		}

		public void setFlagToConvertPng(bool inFlag)
		{
			mIsConvertPng = inFlag;
		}

		public bool getFlagToConvertPng()
		{
			return mIsConvertPng;
		}

		public void setFlagToConvertBmp(bool inFlag)
		{
			mIsConvertBmp = inFlag;
		}

		public bool getFlagToConvertBmp()
		{
			return mIsConvertBmp;
		}

		public void setFlagToConvertTiff(bool inFlag)
		{
			mIsConvertTiff = inFlag;
		}

		public bool getFlagToConvertTiff()
		{
			return mIsConvertTiff;
		}

		public void setFlagToConvertGif(bool inFlag)
		{
			mIsConvertGif = inFlag;
		}

		public bool getFlagToConvertGif()
		{
			return mIsConvertGif;
		}

		public void setFlagToConvertXps(bool inFlag)
		{
			mIsConvertXps = inFlag;
		}

		public bool getFlagToConvertXps()
		{
			return mIsConvertXps;
		}

		public void setFlagToConvertTxt(bool inFlag)
		{
			mIsConvertTxt = inFlag;
		}

		public bool getFlagToConvertTxt()
		{
			return mIsConvertTxt;
		}

		public void setFlagToConvertSubfloder(bool inFlag)
		{
			mIsConvertSubfolder = inFlag;
		}

		public bool getFlagToConvertSubfolder()
		{
			return mIsConvertSubfolder;
		}

		//プレビューファイル保存先フォルダパスを設定する
		public void setPreviewFolderPath(string inFolderPath)
		{
			mPreviewFolder = inFolderPath;
		}

		public void setPreviewFolderPathForWeb(string inFolderPath)
		{
			mPreviewFolderForWebDAV = inFolderPath;
		}

		//プレビューファイル保存先フォルダパスを取得する
		public string getPreviewFolderPath()
		{
			return mPreviewFolder;
		}

		//プレビューファイル保存先フォルダパスを取得する
		public string getPreviewFolderPathForWebDAV()
		{
			return mPreviewFolderForWebDAV;
		}

		//プレビュー解像度を取得する
		public string getPreviewWH()
		{
			return mPreviewWH;
		}

		//	2008/12/30;add;「処理内容改版作業」
		public void setPreviewWH(string previewWH)
		{
			mPreviewWH = previewWH;
		}

		//圧縮設定を取得
		public string getPreviewCompress()
		{
			return mPreviewCompress;
		}

		//背景色を取得する
		public string getBkgndColor()
		{
			return mBkgndColor;
		}

		//	2008/12/30;add;「処理内容改版作業」
		public void setBkgndColor(string bkgndColor)
		{
			mBkgndColor = bkgndColor;
		}

		//画面表示メモリ制限を取得
		public string getPreviewMemoryLimit()
		{
			return mPreviewMemoryLimit;
		}

		//メインの表示画面のURLを取得
		public string getMainDisplayUrl()
		{
			return mMainDisplayUrl;
		}

		//ライセンス購入画面のURLを取得
		public string getBuyLicenseUrl()
		{
			return mBuyLicenseUrl;
		}

		//キャッシュ保存期限を取得
		public string getServerReserveLimit()
		{
			return mServerReserveLimit;
		}

		//キャッシュ保存期限を設定
		public void setServerReserveLimit(string inLimit)
		{
			mServerReserveLimit = inLimit;
		}

		/// <summary>
		/// Returns the live list rather than a copy, so a caller's changes show up in the next
		/// writeParam.
		/// </summary>
		public List<string> getPreviewServerList()
		{
			return mPreviewServerList;
		}

		/// <summary>
		/// Stores the caller's list as given. Its entries are not upper-cased here, unlike entries
		/// read from the file.
		/// </summary>
		public void setPreviewServerList(List<string> inList)
		{
			mPreviewServerList = inList;
		}

		public List<string> getTargetFolderList()
		{
			return mTargetFolerList;
		}

		/// <summary>
		/// File values pass through CheckPreviewLimitPageNum first, so this conversion always sees
		/// digits; no setter exists for this value.
		/// </summary>
		public int getPreviewLimitPageNum()
		{
			return Convert.ToInt32(mPreviewLimitPageNum);
		}

		public void setTargetFolderList(List<string> inList)
		{
			mTargetFolerList = inList;
		}

		//プレビュー生成最大処理時間を取得
		public string getPreviewTimeLimit()
		{
			return mPreviewTimeLimit;
		}

		//キャッシュ保存期限の生死フラグを取得
		public bool getCashCleanupAliveFlag()
		{
			return mServerCashCleanupAlive;
		}

		//キャッシュ保存期限の生死フラグを設定
		public void setCashCleanupAliveFlag(bool IsAlive)
		{
			mServerCashCleanupAlive = IsAlive;
		}

		//	2008/12/30;add;をStartApp内へ組み込み
		//	HTMLやRTFなど新規要望対応資料に対応
		public void setFlagToConvertIllustrator(bool inFlag)
		{
			mIsConvertIllustrator = inFlag;
		}

		//	2008/12/30;add;をStartApp内へ組み込み
		//	HTMLやRTFなど新規要望対応資料に対応
		public bool getFlagToConvertIllustrator()
		{
			return mIsConvertIllustrator;
		}

		//	2008/12/30;add;をStartApp内へ組み込み
		//	HTMLやRTFなど新規要望対応資料に対応
		public void setFlagToConvertDWF(bool inFlag)
		{
			mIsConvertDWF = inFlag;
		}

		//	2008/12/30;add;をStartApp内へ組み込み
		//	HTMLやRTFなど新規要望対応資料に対応
		public bool getFlagToConvertDWF()
		{
			return mIsConvertDWF;
		}

		//	2008/12/30;add;をStartApp内へ組み込み
		//	HTMLやRTFなど新規要望対応資料に対応
		public void setFlagToConvertDWG(bool inFlag)
		{
			mIsConvertDWG = inFlag;
		}

		//	2008/12/30;add;をStartApp内へ組み込み
		//	HTMLやRTFなど新規要望対応資料に対応
		public bool getFlagToConvertDWG()
		{
			return mIsConvertDWG;
		}

		//	2008/12/30;add;をStartApp内へ組み込み
		//	HTMLやRTFなど新規要望対応資料に対応
		public void setFlagToConvertSXF(bool inFlag)
		{
			mIsConvertSXF = inFlag;
		}

		//	2008/12/30;add;をStartApp内へ組み込み
		//	HTMLやRTFなど新規要望対応資料に対応
		public bool getFlagToConvertSXF()
		{
			return false;
		}

		//	2008/12/30;add;をStartApp内へ組み込み
		//	HTMLやRTFなど新規要望対応資料に対応
		public void setFlagToConvertJwCad(bool inFlag)
		{
			mIsConvertJwCad = inFlag;
		}

		//	2008/12/30;add;をStartApp内へ組み込み
		//	HTMLやRTFなど新規要望対応資料に対応
		public bool getFlagToConvertJwCad()
		{
			return false;
		}

		//	2009/05/22 add Start
		//	XDW対応資料に対応
		public void setFlagToConvertXDW(bool inFlag)
		{
			mIsConvertXDW = inFlag;
		}

		//	XDW対応資料に対応
		public bool getFlagToConvertXDW()
		{
			return mIsConvertXDW;
		}

		//	1.4 2010/09/28;NONEW_GUI。PDFとユーザーログとページ同期
		//	シンクロスクロール対応
		public void setSyncScrollSW(bool sw)
		{
			mSyncScrollSW = sw;
		}

		//	シンクロスクロール対応スイッチ
		public bool getSyncScrollSW()
		{
			return mSyncScrollSW;
		}
		//	2009/05/22 add End

		//	2008/12/30;add;をStartApp内へ組み込み
		//	HTMLやRTFなど新規要望対応資料に対応
		public void setFlagToConvertHTML(bool inFlag)
		{
			mIsConvertHTML = inFlag;
		}

		//	2008/12/30;add;をStartApp内へ組み込み
		//	HTMLやRTFなど新規要望対応資料に対応
		public bool getFlagToConvertHTML()
		{
			return mIsConvertHTML;
		}

		//	2008/12/30;add;をStartApp内へ組み込み
		//	HTMLやRTFなど新規要望対応資料に対応
		public bool getFlagToConvertTIFF()
		{
			return mIsConvertTiff;
		}

		//	2008/12/30;add;をStartApp内へ組み込み
		//	HTMLやRTFなど新規要望対応資料に対応
		public void setFlagToConvertTIFF(bool inFlag)
		{
			mIsConvertTiff = inFlag;
		}

		//	2008/12/30;add;をStartApp内へ組み込み
		//	HTMLやRTFなど新規要望対応資料に対応
		public bool getFlagToConvertGIF()
		{
			return mIsConvertGif;
		}

		//	2008/12/30;add;をStartApp内へ組み込み
		//	HTMLやRTFなど新規要望対応資料に対応
		public void setFlagToConvertGIF(bool inFlag)
		{
			mIsConvertGif = inFlag;
		}

		//	2008/12/30;add;をStartApp内へ組み込み
		//	WebDAV有効化スイッチ
		public void setIsEnableWebDAV(bool inFlag)
		{
			mIsEnableWebDAV = inFlag;
		}

		//	2008/12/30;add;をStartApp内へ組み込み
		//	WebDAV有効化スイッチ
		public bool getIsEnableWebDAV()
		{
			return mIsEnableWebDAV;
		}

		//	2008/12/30;add;をStartApp内へ組み込み
		//	Outlook有効化スイッチ
		public void setIsEnableOutlook(bool inFlag)
		{
			mIsEnableOutlook = inFlag;
		}

		//	2008/12/30;add;をStartApp内へ組み込み
		//	Outlook有効化スイッチ
		public bool getIsEnableOutlook()
		{
			return mIsEnableOutlook;
		}

		//	2008/12/30;add;をStartApp内へ組み込み
		//	Notes有効化スイッチ
		public void setIsEnableNotes(bool inFlag)
		{
			mIsEnableNotes = inFlag;
		}

		//	2008/12/30;add;をStartApp内へ組み込み
		//	Notes有効化スイッチ
		public bool getIsEnableNotes()
		{
			return mIsEnableNotes;
		}

		//	2009/03/09;add;Notes用クライアント側に必要な情報
		public void setNotesClientPassword(string password)
		{
			mNotesClientPassword = password;
		}

		/// <summary>
		/// Returns the unscrambled text, not the stored hex.
		/// </summary>
		public string getNotesClientPassword()
		{
			return mNotesClientPassword;
		}

		//	2008/12/30;add;をStartApp内へ組み込み
		//	Web有効化スイッチ
		public void setIsEnableWeb(bool inFlag)
		{
			mIsEnableWeb = inFlag;
		}

		//	2008/12/30;add;をStartApp内へ組み込み
		//	Web有効化スイッチ
		public bool getIsEnableWeb()
		{
			return mIsEnableWeb;
		}

		//	2008/12/30;add;をStartApp内へ組み込み
		public bool getIsPrisaria()
		{
			return mIsPrisaria;
		}

		//	2008/12/30;add;をStartApp内へ組み込み
		//	非対応ファイルの表示/非表示を設定
		public bool getIsVisibleNotSupportedFile()
		{
			return mIsVisibleNotSupportedFile;
		}

		//	2008/12/30;add;をStartApp内へ組み込み
		//	非対応ファイルの表示/非表示を設定
		public void setIsVisibleNotSupportedFile(bool inFlag)
		{
			mIsVisibleNotSupportedFile = inFlag;
		}

		//	2008/12/30;add;をStartApp内へ組み込み
		//	「プレビューシートから画面表示までの流れ」改版対応
		public bool getIsAutoPreviewCreate()
		{
			return mIsAutoPrviewCreate;
		}

		//	2008/12/30;add;をStartApp内へ組み込み
		//	「プレビューシートから画面表示までの流れ」改版対応
		public void setIsAutoPreviewCreate(bool inFlag)
		{
			mIsAutoPrviewCreate = inFlag;
		}

		//2008/12/30;add;新規要求対応資料
		//LeafThroughオンラインの展開先URLを取得
		public string getOnlineUrl()
		{
			return mOnlineUrl;
		}

		//2008/12/30;add;新規要求対応資料
		//LeafThroughオンラインの展開先URLを設定
		public void setOnlineUrl(string inUrl)
		{
			mOnlineUrl = inUrl;
		}

		//2009/04/01;NONEW_GUI6.0;機器別管理機能追加
		//プレビューファイル生成処理時に
		//Word,Excel,PPT,PDFのログ監視機能を開始するかどうか
		public bool getIsWatcherRun()
		{
			return mIsWatcherRun;
		}

		//2009/04/01;NONEW_GUI6.0;機器別管理機能追加
		//プレビューファイル生成処理時に
		//Word,Excel,PPT,PDFのログ監視機能を開始するかどうか
		public void setIsWatcherRun(bool inFlag)
		{
			mIsWatcherRun = inFlag;
		}

		//2009/04/01;NONEW_GUI6.0;機器別管理機能追加
		//プレビューファイル生成処理終了時に
		//ファイル名の変更、移動を行うか
		public bool getIsRenameAndMove()
		{
			return mIsRenameAndMove;
		}

		//2009/04/01;NONEW_GUI6.0;機器別管理機能追加
		//プレビューファイル生成処理終了時に
		//ファイル名の変更、移動を行うかどうかを設定する
		public void setIsRenameAndMove(bool inFlag)
		{
			mIsRenameAndMove = inFlag;
		}

		//2009/04/28;largelist;【LeafThrough No.58(FeatureNo.220)】WEB文書プレビューのプレビュー使用制限設定か追加対応
		public string getWebDocumentPreview()
		{
			return mWebDocumentPreview;
		}

		//2009/04/28;largelist;【LeafThrough No.58(FeatureNo.220)】WEB文書プレビューのプレビュー使用制限設定か追加対応
		public void setWebDocumentPreview(string inPreview)
		{
			mWebDocumentPreview = inPreview;
		}

		//2009/03/04;nonew_cad300;cad対応
		//インストールされているcadのアプリケーションを取得する
		public bool getIsEnableCAD()
		{
			return mIsEnableCAD;
		}

		//2009/03/04;nonew_cad300;cad対応
		//インストールされてるCADアプリを設定
		public void setIsEnableCAD(bool inFlag)
		{
			// DoStartSetupParam calls this last with the licence result.
			mIsEnableCAD = inFlag;
		}

		//2009/03/04;nonew_cad300;cad対応
		//インストールされているドキュワークスアプリケーションを取得する
		public bool getIsEnableDocuWorks()
		{
			return mIsEnableDocuWorks;
		}

		//2009/03/04;nonew_cad300;cad対応
		//インストールされているドキュワークスアプリケーションを設定
		public void setIsEnableDocuWorks(bool inFlag)
		{
			mIsEnableDocuWorks = inFlag;
		}

		/// <summary>
		/// Only "1" selects SearchDirectory; any other text, including empty, gives
		/// FileSystemWatcher.
		/// </summary>
		public FileSystemWatchMode getFileSystemWatchMode()
		{
			switch(mFileSystemWatchMode)
			{
				case "1":
					return FileSystemWatchMode.SearchDirectory;
				default:
					return FileSystemWatchMode.FileSystemWatcher;
			}
		}

		public void setFileSystemWatchMode(FileSystemWatchMode mode)
		{
			switch(mode)
			{
				case FileSystemWatchMode.SearchDirectory:
					mFileSystemWatchMode = "1";
					break;
				default:
					mFileSystemWatchMode = "0";
					break;
			}
		}

		/// <summary>
		/// Codes "0" to "4" map to the enum; unknown text falls back to JAWSRIP, the same as "1".
		/// </summary>
		public RenderingMode getRenderingMode()
		{
			switch(mRenderingMode)
			{
				case "0":
					return RenderingMode.JAWSRIP_InvisibleTransparent;
				case "1":
					return RenderingMode.JAWSRIP;
				case "2":
					return RenderingMode.PDFXChange;
				case "3":
					return RenderingMode.PDFXChangeView;
				case "4":
					return RenderingMode.QuickPDF;
				default:
					return RenderingMode.JAWSRIP;
			}
		}

		/// <summary>
		/// Inverse of getRenderingMode. Aliases such as Standard or PDFium equal real members, so
		/// they take those members' cases.
		/// </summary>
		public void setRenderingMode(RenderingMode mode)
		{
			switch(mode)
			{
				case RenderingMode.JAWSRIP_InvisibleTransparent:
					mRenderingMode = "0";
					break;
				case RenderingMode.JAWSRIP:
					mRenderingMode = "1";
					break;
				case RenderingMode.PDFXChange:
					mRenderingMode = "2";
					break;
				case RenderingMode.PDFXChangeView:
					mRenderingMode = "3";
					break;
				case RenderingMode.QuickPDF:
					mRenderingMode = "4";
					break;
				default:
					mRenderingMode = "1";
					break;
			}
		}

		/// <summary>
		/// Only "1" means spread on; the default field value is "1".
		/// </summary>
		public bool getPdfPageSpread()
		{
			switch(mPdfPageSpread)
			{
				case "1":
					return true;
				default:
					return false;
			}
		}

		public void setPdfPageSpread(bool mode)
		{
			if(mode == true)
			{
				mPdfPageSpread = "1";
			}
			else
			{
				mPdfPageSpread = "0";
			}
		}

		/// <summary>
		/// Convert.ToInt32 throws FormatException to the caller if the file held non-numeric text.
		/// </summary>
		public int getDisplayIconMaxNum()
		{
			return Convert.ToInt32(mDisplayIconMaxNum);
		}

		public void setDisplayIconMaxNum(int num)
		{
			mDisplayIconMaxNum = num.ToString();
		}

		public int getMaxSearchNum()
		{
			return Convert.ToInt32(mMaxSearchNum);
		}

		public void setMaxSearchNum(int num)
		{
			mMaxSearchNum = num.ToString();
		}

		public int getJpegQuality()
		{
			return Convert.ToInt32(mJpegQuality);
		}
		public void setJpegQuality(int num)
		{
			mJpegQuality = num.ToString();
		}

		public bool getCreateFileTypeXXX1SW()
		{
			return mCreateFileTypeXXX1SW;
		}
		public void setCreateFileTypeXXX1SW(bool sw)
		{
			mCreateFileTypeXXX1SW = sw;
		}

		public bool getCreateFileTypeXXX2SW()
		{
			return mCreateFileTypeXXX2SW;
		}

		public void setCreateFileTypeXXX2SW(bool sw)
		{
			mCreateFileTypeXXX2SW = sw;
		}

		public bool getCreateFileTypeXXX3SW()
		{
			return mCreateFileTypeXXX3SW;
		}

		public void setCreateFileTypeXXX3SW(bool sw)
		{
			mCreateFileTypeXXX3SW = sw;
		}

		public bool getCreateFileTypeXXX4SW()
		{
			return mCreateFileTypeXXX4SW;
		}

		public void setCreateFileTypeXXX4SW(bool sw)
		{
			mCreateFileTypeXXX4SW = sw;
		}

		public bool getCreateFileTypeXXX5SW()
		{
			return mCreateFileTypeXXX5SW;
		}

		public void setCreateFileTypeXXX5SW(bool sw)
		{
			mCreateFileTypeXXX5SW = sw;
		}

		public bool getCreateFileTypeXXX6SW()
		{
			return mCreateFileTypeXXX6SW;
		}

		public void setCreateFileTypeXXX6SW(bool sw)
		{
			mCreateFileTypeXXX6SW = sw;
		}
		public double getBorderValueOfCreatePreviewImage()
		{
			return Convert.ToDouble(mBorderValueOfCreatePreviewImage);
		}
		/// <summary>
		/// Stores a whole number as text; the getter parses it back as a double.
		/// </summary>
		public void setBorderValueOfCreatePreviewImage(int num)
		{
			mBorderValueOfCreatePreviewImage = num.ToString();
		}

		/// <summary>
		/// True only when the stored text parses to 1, so "01" also counts; non-numeric text
		/// throws.
		/// </summary>
		public bool getCreateXpsPreviewFromPdf()
		{
			if (Convert.ToInt32(mCreateXPSPreviewFromPDF) == 1)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		public void setCreateXpsPreviewFromPdf(int num)
		{
			mCreateXPSPreviewFromPDF = num.ToString();
		}

		public bool getCompImageWhenSaveLTF()
		{
			if (Convert.ToInt32(mCompImageWhenSaveLTF) == 1)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		public void setCompImageWhenSaveLTF(int num)
		{
			mCompImageWhenSaveLTF = num.ToString();
		}
		public string getNotesFolder()
		{
			return mNotesFolder;
		}
		public void setNotesFolder(string notesFolder)
		{
			mNotesFolder = notesFolder;
		}
		
		public string getBatchParams()
		{
			return mBatchParams;
		}
		public void setBatchParams(string batchParams)
		{
			mBatchParams = batchParams;
		}

		/// <summary>
		/// Exact, case-sensitive match on "System"; empty text or anything else gives File.
		/// </summary>
		public LogType getLogType()
		{
			switch(mLogType)
			{
			case "System":
				return LogType.System;
			default:
				return LogType.File;
			}
		}
		/// <summary>
		/// Stores exactly the text getLogType tests for, so a set value reads back unchanged.
		/// </summary>
		public void setLogType(LogType logType)
		{
			switch(logType)
			{
			case LogType.System:
				mLogType = "System";
				break;
			default:
				mLogType = "File";
				break;
			}
		}

		public string getGuiEffectMode()
		{
			return mGuiEffectMode;
		}
		public void setGuiEffectMode(string mode)
		{
			mGuiEffectMode = mode;
		}

		public string getDiffPageMode()
		{
			return mDiffPageMode;
		}
		public void setDiffPageMode(string mode)
		{
			mDiffPageMode = mode;
		}

		public SearchByXpsPreviewMode getSearchByXpsPreviewMode()
		{
			switch(mSearchByXpsPreviewMode)
			{
				case "1":
					return SearchByXpsPreviewMode.DwgDwf;
				default:
					return SearchByXpsPreviewMode.None;
			}
		}

		public void setSearchByXpsPreviewMode(SearchByXpsPreviewMode mode)
		{
			switch(mode)
			{
				case SearchByXpsPreviewMode.DwgDwf:
					mSearchByXpsPreviewMode = "1";
					break;
				default:
					mSearchByXpsPreviewMode = "0";
					break;
			}
		}

		/// <summary>
		/// Scans every argument from index 0. A null array throws inside the try and gives false.
		/// </summary>
		private bool IsEValueNS(string[] args)
		{
			try
			{
				for (int i = 0; args.Length > i; i++)
				{
					if (args[i] == "-eValueNS")
					{
						return true;
					}
				}
			}
			catch (Exception)
			{
			}

			return false;
		}

		/// <summary>
		/// Scans from index 1, so args[0] is never taken as a switch. "-cv" must be followed by a
		/// licence key: a valid key returns true, a rejected key shows a message and exits, and a
		/// missing key throws and yields false. "-cvClose" returns true with no key check, and
		/// whichever switch comes first decides.
		/// </summary>
		private bool IsContextViewer(string[] args)
		{
			try
			{
				string key = null;

				for (int i = 1; args.Length > i; i++)
				{
					if (args[i] == "-cv")
					{
						key = args[i + 1];

						License.CLICAdmin licenseAdmin = new License.CLICAdmin("");
						if (!licenseAdmin.certificateLICKey(key))
						{
							MessageBox.Show("The license was denied. \n\nFailed in starting contents viewer.");
							Environment.Exit(0);
							return false;
						}
						else
						{
							return true;
						}
					}
					else if (args[i] == "-cvClose")
					{
						return true;
					}
				}
			}
			catch (Exception)
			{
			}

			return false;
		}

		/// <summary>
		/// True when the process name is that of the LTB viewer or of the update dialog. The
		/// arguments are not examined.
		/// </summary>
		private bool IsContextViewerLTB(string[] args)
		{
			try
			{
				if (IsMyNameLeafThroughCV_LBT() || IsMyNameUpdateDialog())
				{
					return true;
				}
			}
			catch (Exception)
			{
			}

			return false;
		}

		private bool IsMyNameLeafThroughCV_LBT()
		{
			Process p = Process.GetCurrentProcess();
			if (p.ProcessName == "LeafThroughCV_LTB")
			{
				return true;
			}

			return false;
		}

		private bool IsMyNameUpdateDialog()
		{
			Process p = Process.GetCurrentProcess();
			if (p.ProcessName == "UpdateDialog")
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Checks the process name first, then looks for "-fv" from index 1 on.
		/// </summary>
		private bool IsFreeViewer(string[] args)
		{
			try
			{
				if (IsMyNameLeafThroughFV())
				{
					return true;
				}

				for (int i = 1; args.Length > i; i++)
				{
					if (args[i] == "-fv")
					{
						return true;
					}
				}
			}
			catch (Exception)
			{
			}

			return false;
		}

		/// <summary>
		/// Compares the current process name, which has no extension, for an exact match.
		/// </summary>
		public bool IsMyNameLeafThroughFV()
		{
			Process p = Process.GetCurrentProcess();
			if (p.ProcessName == "LeafThroughFV")
			{
				return true;
			}

			return false;
		}
		/// <summary>
		/// Same test as the private IsMyNameLeafThroughCV_LBT.
		/// </summary>
		public bool IsMyNameLeafThroughCV_LTB()
		{
			Process p = Process.GetCurrentProcess();
			if (p.ProcessName == "LeafThroughCV_LTB")
			{
				return true;
			}

			return false;
		}
		

		/// <summary>
		/// True on NT-family Windows with major version 6 or higher, which includes every later
		/// release as well.
		/// </summary>
		public bool IsVISTA()
		{
			try
			{
				if (Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6)
				{
					return true;
				}
			}
			catch (Exception)
			{
			}

			return false;
		}

		public bool getIsLoupeSW()
		{
			return mIsLoupe;
		}

		public void setIsLoupeSW(bool inSW)
		{
			mIsLoupe = inSW;
		}

		public bool getIsZoomNaviSW()
		{
			return mIsZoomNavi;
		}

		public void setIsZoomNaviSW(bool inSW)
		{
			mIsZoomNavi = inSW;
		}

		public bool getOfficePrintInBg()
		{
			return mOfficePrintInBg;
		}

		public void setOfficePrintInBg(bool inSW)
		{
			mOfficePrintInBg = inSW;
		}
		//2010/09/17:NONEW_GUI;Amaterasu
		public bool getSupportAmaterasuSW()
		{
			return mSupportAmaterasu;
		}
		//2010/09/17:NONEW_GUI;Amaterasu
		public void setSupportAmaterasuSW(bool sw)
		{
			mSupportAmaterasu = sw;
		}
		//2010/09/17:NONEW_GUI;
		public bool getPreviewWithTextRectsSW()
		{
			return mPreviewWithTextRects;
		}
		//2010/09/17:NONEW_GUI;
		public void setPreviewWithTextRectsSW(bool sw)
		{
			mPreviewWithTextRects = sw;
		}
		/// <summary>
		/// Chooses where the settings file lives and creates the folders. Under the SYSTEM account
		/// the folder comes from the registry; otherwise it is the application data folder, then
		/// the app folder, then the sub-folder from getAppLTSubDir. An older file in the current
		/// directory is copied there only when no file exists at the new place, so nothing is
		/// overwritten. Any failure leaves mParamFilePath unchanged.
		/// </summary>
		private void setParamFileToAppDataDir()
		{
		//2008.12.30 Add Start
			string oldPath = null;
			string localAppDataPath = null;
			string appLTDirPath = null;
			string paramPath = null;
		//2008.12.30 Add End

			try
			{ 
				// The current directory is the executable's folder, set earlier by
				// DoStartSetupParam.
				oldPath = Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + mParamFileName;

				//2008.12.30 Mod Start
				if(Environment.UserName == "SYSTEM")
				{
					// A null registry value makes the DirectoryInfo below throw, and the outer
					// catch then keeps the previous relative path.
					paramPath = getParamPath();
				}
				else
				{
					localAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

					//LeafThroughパス作成
					appLTDirPath = localAppDataPath + Path.DirectorySeparatorChar + "LeafThrough";

					// getAppLTSubDir returns its name with a leading separator, so plain
					// concatenation builds the path.
					paramPath = appLTDirPath + getAppLTSubDir();;

					DirectoryInfo ltDir = new DirectoryInfo(appLTDirPath);
					if(!ltDir.Exists)
					{
						ltDir.Create();
					}
				}

				DirectoryInfo ltsDir = new DirectoryInfo(paramPath);
				if(!ltsDir.Exists)
				{
					ltsDir.Create();
				}
				//2008.12.30 Mod End

				mParamFilePath = paramPath + Path.DirectorySeparatorChar + mParamFileName;

				//LeafThroughフォルダにパラメータファイルをコピ
				if (File.Exists(oldPath) && !File.Exists(mParamFilePath))
				{
					try
					{
						File.Copy(oldPath, mParamFilePath);
					}
					catch(Exception)
					{
					}
				}

			} 
			catch {}

			return;
		}

		/// <summary>
		/// Reads the "string" value of a fixed HKLM key. It returns null if the key is missing or
		/// reading fails.
		/// </summary>
		public static string getParamPath()
		{
			string paramPath = null;

			try
			{
				RegistryKey rk = Registry.LocalMachine.OpenSubKey(@"Software\Velsarix Screen Mfg.Co.,Ltd.\LeafThrough\PARAM_PATH");

				if (rk != null)
				{
					paramPath = (string)rk.GetValue("string");
					rk.Close();
				}
			}
			catch
			{
			}

			return paramPath;
		}

		/// <summary>
		/// A missing key leaves installDir null, so the Remove call throws and null is returned. An
		/// empty value throws the same way.
		/// </summary>
		public static string getExePath()
		{
			string exePath = null;

			try
			{
				string	installDir = null;

				RegistryKey rk = Registry.LocalMachine.OpenSubKey(@"Software\Velsarix Screen Mfg.Co.,Ltd.\LeafThrough\INSTALL_DIR");

				if (rk != null)
				{
					installDir = (string)rk.GetValue("string");
					rk.Close();
				}

				//Remove "\"
				exePath = installDir.Remove(installDir.Length -1);
			}
			catch
			{
			}

			return exePath;
		}

		public string getParamFilePath()
		{
			return mParamFilePath;
		}

		/// <summary>
		/// Gives a sub-folder name with a leading separator, picked by boot type. Each viewer mode
		/// keeps its own settings file apart from the default one, and every other boot type uses
		/// the default folder.
		/// </summary>
		private string getAppLTSubDir()
		{
			string appLTDir = Path.DirectorySeparatorChar + "LeafThrough";

			if (BootTypeCheck == BootType.ContentsViewer)
			{
				appLTDir = @"\LeafThroughCV";
			}
			else if (BootTypeCheck == BootType.ContentsViewerLTB)
			{	//	2009/03/17 Add R2:MAIL_M_00045
				appLTDir = Path.DirectorySeparatorChar + "LeafThroughCV_LTB";
			}
			else if (BootTypeCheck == BootType.FreeViewer)
			{
				appLTDir = @"\LeafThroughFV";
			}

			return appLTDir;
		}

		/// <summary>
		/// Rectangle and Point are value types, so these getters return copies; changes must go
		/// back through the setter to be saved.
		/// </summary>
		public Rectangle WindowsRectangle
		{
			get{return mWindowRectangle;}
			set{mWindowRectangle = value;}
		}

		public string FolderTreeNode
		{
			get{return mFolderTreeNode;}
			set{mFolderTreeNode = value;}
		}

		public Point ZoomNaviPoint
		{
			get{return mZoomNaviPoint;}
			set{mZoomNaviPoint = value;}
		}
		public string UpdateURL
		{
			get{return mUpdateUrl;}
			set{mUpdateUrl = value;}
		}

		public bool IsUpdateDispFlg
		{
			get{return mIsUpdateDispFlg;}
			set{mIsUpdateDispFlg = value;}
		}

		/// <summary>
		/// Rereads the file and returns true when its last write time is later than the last
		/// successful read or write; otherwise returns false. The time is taken just after reading
		/// or writing, so this object's own writes do not trigger a reread.
		/// </summary>
		public bool UpDate()
		{
			DateTime currentFileAccessTime = File.GetLastWriteTime(mParamFilePath);

			if(currentFileAccessTime > paramFileAccessTime)
			{
				readParam();
				return true;
			}

			return false;
		}

		/// <summary>
		/// Static counterpart of the folder logic in setParamFileToAppDataDir. It picks the
		/// sub-folder from which executable exists in the executable folder rather than from the
		/// boot type. The executables are tested in a fixed order and the first found wins; if none
		/// is found, the result is empty. For SYSTEM the folders come from the registry, and the
		/// main executable uses the registry folder as it stands.
		/// </summary>
		public static string GetApplicationDataPath()
		{
			string appLTDirPath = String.Empty;
			string paramPath = String.Empty;
			string exeDir = String.Empty;

			//2008.12.30 Mod Start
			if(Environment.UserName == "SYSTEM")
			{
				exeDir = getExePath();
				paramPath = getParamPath();
			}
			else
			{
				exeDir = Environment.CurrentDirectory;
				paramPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + Path.DirectorySeparatorChar + "LeafThrough";
			}

			if(File.Exists(exeDir + Path.DirectorySeparatorChar + "LeafThrough.exe"))
			{
				if(Environment.UserName == "SYSTEM")
				{
					appLTDirPath = paramPath;
				}
				else
				{
					appLTDirPath = paramPath + Path.DirectorySeparatorChar + "LeafThrough";
				}
			}
			else if(File.Exists(exeDir + @"\LeafThroughCV.exe"))
			{
				appLTDirPath = paramPath + @"\LeafThroughCV";
			}
			else if(File.Exists(exeDir + @"\LeafThroughFV.exe"))
			{
				appLTDirPath = paramPath + @"\LeafThroughFV";
			}
			else if(File.Exists(exeDir + Path.DirectorySeparatorChar + "LeafThroughCV_LTB.exe"))
			{
				appLTDirPath = paramPath + Path.DirectorySeparatorChar + "LeafThroughCV_LTB";
			}
			return appLTDirPath;
		}
		
		/// <summary>
		/// Picks a 9-point Japanese UI font by OS version. A new Font is created on each call and
		/// the caller owns it.
		/// </summary>
		public Font getFont()
		{
			Font font;
			
			if (IsVISTA())
			{
				font = new Font("メイリオ",9);
			}
			else
			{
				font = new Font("MS UI Gothic",9);
			}

			return font;
		}

		//	ユーザーID、ドメイン、パスワードを暗号化する
		private string Scramble(string text)
		{
			// XORs character i with key character i modulo the key length and appends the result
			// as at least two lowercase hex digits. UnScramble reverses this by reading two digits
			// per character with the same cycling index.
			string s = "";
			int index = 0;
			foreach (char c in text)
			{
				uint val = (uint)(c ^ (uint)scrambleText[index++ % scrambleText.Length]);
				string h = string.Format("{0:x2}", val);
				s += h;
			}

			return s;
		}

		//	ユーザーID、ドメイン、パスワードを復号する
		private string UnScramble(string text)
		{
			string s = "";
			int index = 0;
			// Reads two hex digits per character; an input of odd length throws at the last pair.
			for (int i = 0; i < text.Length; i += 2)
			{
				string val = text[i].ToString() + text[i + 1].ToString();
				uint value = Convert.ToUInt32(val, 16);
				uint scrambleValue = (uint)scrambleText[index++ % scrambleText.Length];
				uint unscramble = value ^ scrambleValue;
				s += (char)unscramble;
			}

			return s;
		}

		private void writeConnectCheckParam(StreamWriter inSW)
		{
			try
			{
				writeFlag(inSW, CONNECT_CHECK_TO_LTSERVER, mIsConnectCheckToLTServer);
			}
			catch
			{
			}
		}

		private void readConnectCheckParam(string inStrLine)
		{
			try
			{
				if(inStrLine.StartsWith(CONNECT_CHECK_TO_LTSERVER) == true)
				{
					if(getKeyValue(CONNECT_CHECK_TO_LTSERVER, inStrLine) == "1")
					{
						mIsConnectCheckToLTServer = true;
					}
				}
			}
			catch
			{
			}
		}

		public bool ConnectCheck
		{
			get{return mIsConnectCheckToLTServer;}
			set{mIsConnectCheckToLTServer = value;}
		}

		//P No.(FeatueNo.221)
		private void writeSearchParam(StreamWriter inSW)
		{
			// Writes the search panel settings. Text fields are skipped only when exactly "", and
			// file types are joined with colons to match the split in readSearchParam. Exceptions
			// are caught here, so they cannot stop writeParam.
			try
			{
				if(mSearchObject != "")
				{
					writeString(inSW, SEARCH_OBJECT, mSearchObject);
				}
				if (mSearchDate != "")
				{
					writeString(inSW, SEARCH_DATE, mSearchDate);
				}
				if (mSearchSpecifiedDate_Start != "")
				{
					writeString(inSW, SEARCH_SPECIFIED_DATE_START, mSearchSpecifiedDate_Start);
				}
				if (mSearchSpecifiedDate_End != "")
				{
					writeString(inSW, SEARCH_SPECIFIED_DATE_END, mSearchSpecifiedDate_End);
				}

				if(mSearchFileTypeList != null && mSearchFileTypeList.Count > 0)
				{
					string outString = null;
					int index = 0;

					foreach(string piece in mSearchFileTypeList)
					{
						if(index == 0)
						{
							outString = piece;
						}
						else
						{
							outString = outString + @":" + piece;
						}

						index++;
					}

					writeString(inSW, SEARCH_FILE_TYPES, outString);
				}

				writeFlag(inSW, EXPAND_OBJECT_GROUPBOX, mIsExpandObjectGroupBox);
				writeFlag(inSW, EXPAND_DATE_GROUPBOX, mIsExpandDateGroupBox);
				writeFlag(inSW, EXPAND_FILETYPE_GROUPBOX, mIsExpandFileTypeGroupBox);
			}
			catch
			{
			}
		}

		private void readSearchParam(string inStrLine)
		{
			// Matches one line against the search keys and ignores any other line; each
			// SEARCH_FILE_TYPES line replaces the earlier list.
			try
			{
				if(inStrLine.StartsWith(SEARCH_OBJECT) == true)
				{
					mSearchObject = getKeyValue(SEARCH_OBJECT, inStrLine);
				}
				else if(inStrLine.StartsWith(SEARCH_DATE) == true)
				{
					mSearchDate = getKeyValue(SEARCH_DATE, inStrLine);
				}
				else if (inStrLine.StartsWith(SEARCH_SPECIFIED_DATE_START) == true)
				{
					mSearchSpecifiedDate_Start = getKeyValue(SEARCH_SPECIFIED_DATE_START, inStrLine);
				}
				else if (inStrLine.StartsWith(SEARCH_SPECIFIED_DATE_END) == true)
				{
					mSearchSpecifiedDate_End = getKeyValue(SEARCH_SPECIFIED_DATE_END, inStrLine);
				}
				else if(inStrLine.StartsWith(SEARCH_FILE_TYPES) == true)
				{
					string searchFileTypeListStr = getKeyValue(SEARCH_FILE_TYPES, inStrLine);
					string[] searchFileTypes = searchFileTypeListStr.Split(':');//delimiter is colon

					if(mSearchFileTypeList != null && mSearchFileTypeList.Count > 0)
					{
						mSearchFileTypeList.Clear();
					}

					if(searchFileTypes.Length > 0)
					{
						if(mSearchFileTypeList == null)
						{
							mSearchFileTypeList = new List<string>();
						}

						foreach(string searchFileType in searchFileTypes)
						{
							mSearchFileTypeList.Add(searchFileType);
						}
					}
				}
				else if (inStrLine.StartsWith(EXPAND_OBJECT_GROUPBOX) == true)
				{
					if (getKeyValue(EXPAND_OBJECT_GROUPBOX, inStrLine) == "1")
					{
						mIsExpandObjectGroupBox = true;
					}
				}
				else if (inStrLine.StartsWith(EXPAND_DATE_GROUPBOX) == true)
				{
					if (getKeyValue(EXPAND_DATE_GROUPBOX, inStrLine) == "1")
					{
						mIsExpandDateGroupBox = true;
					}
				}
				else if (inStrLine.StartsWith(EXPAND_FILETYPE_GROUPBOX) == true)
				{
					if (getKeyValue(EXPAND_FILETYPE_GROUPBOX, inStrLine) == "1")
					{
						mIsExpandFileTypeGroupBox = true;
					}
				}
			}
			catch
			{
			}
		}
		public string SearchObject
		{
			get { return mSearchObject; }
			set { mSearchObject = value; }
		}
		public string SearchDate
		{
			get { return mSearchDate; }
			set { mSearchDate = value; }
		}
		public string SearchSpecifiedDate_Start
		{
			get { return mSearchSpecifiedDate_Start; }
			set { mSearchSpecifiedDate_Start = value; }
		}
		public string SearchSpecifiedDate_End
		{
			get { return mSearchSpecifiedDate_End; }
			set { mSearchSpecifiedDate_End = value; }
		}
		/// <summary>
		/// Returns the live list, so a caller's edits are written by the next writeParam.
		/// </summary>
		public List<string> SearchFileTypeList
		{
			get { return mSearchFileTypeList; }
			set { mSearchFileTypeList = value; }
		}

		public bool IsExpandObjectGroupBox
		{
			get { return mIsExpandObjectGroupBox; }
			set { mIsExpandObjectGroupBox = value; }
		}
		public bool IsExpandDateGroupBox
		{
			get { return mIsExpandDateGroupBox; }
			set { mIsExpandDateGroupBox = value; }
		}
		public bool IsExpandFileTypeGroupBox
		{
			get { return mIsExpandFileTypeGroupBox; }
			set { mIsExpandFileTypeGroupBox = value; }
		}
	}
}
