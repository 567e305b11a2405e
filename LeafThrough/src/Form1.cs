/*
 * Builds the main window of a document preview browser and configures it from a StartSetupParam
 * object and the process command line. The constructor takes one of three paths. With -cm it makes
 * a headless image-creation run. With -cvClose it starts a helper that ends related processes,
 * then exits. Otherwise it does the normal start, where SetUpParamsFromStartSetupParams applies
 * settings and fixes the boot type and resource manager that later steps read, and DoArgs then
 * handles the arguments. DoArgs turns -af argument files, .ltf containers and .ltb folders into
 * flat option lists and calls itself on them, filling the files to show, the highlight words and
 * the rendering settings. PrepareForViewerOnlyForm trims the toolbar and hides the folder pane for
 * the viewer-only boot types.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using LeafThroughPlugIn;
using System.Reflection;
using System.Resources;
using Microsoft.Win32;

using License;
using StartSetup;
using Preview;
using PreviewData;
using System.Management;
using Microsoft.VisualBasic;
using System.Diagnostics;
using System.Threading;
using PDFAccessControlPlugin;
using System.Drawing.Text;
using System.Net;
using ServerPreview;
using System.Windows.Forms.Design;
using System.Web;
using ReadAndWriteServerParam;
using WDSAPIPlusV1;
using ContentsDispPlugIn;
using MultiViewerFunc;
using DSXDefine;
using HL_StickyTab;
using UseTempFolder;
using NotesObvidor;
using NativeControl;
using CommonUtilityCSharp;

namespace LeafThrough
{
    public partial class Form1 : Form, IPlugInHost
    {
        /// <summary>
        /// Language code read from startSetup. The value "ja" selects the Japanese fonts and
        /// resource set, and Shift_JIS decoding for -af argument files. Any other value uses the
        /// English resources and the default encoding.
        /// </summary>
        private string mLanguageType = "";
        /// <summary>
        /// Assembly that SetUpParamsFromStartSetupParams passes to ResourceManager, so the resource
        /// sets are looked up inside this executable.
        /// </summary>
        Assembly thisExe = System.Reflection.Assembly.GetExecutingAssembly();
        List<string> mActiveNetworkDrives = new List<string>();
        private int progressCnt = -1;

        private string JumpMarker = ">>";//20150629

        private DSXObject infoDispObject = new DSXObject(null);//20150828
        private string LastPageExpression = "";

        System.Windows.Forms.ToolTip listBoxInfomationTip = new System.Windows.Forms.ToolTip();

        /// <summary>
        /// Reads the command line through Environment.GetCommandLineArgs rather than taking it as a
        /// parameter. Entry 0 is the program path, so every argument scan below starts at index 1.
        /// </summary>
        public Form1(StartSetupParam inStartSetup)
        {
            // Image-creation run: it does only the setup that CreateImageForDisplay needs and
            // returns early. The thread, timer, menus and tree view set up further down are
            // skipped.
            if (CreateImageForDisplayCalled(Environment.GetCommandLineArgs()))
            {
                try
                {
                    startSetup = inStartSetup;
                    InitializeComponent();

                    // Runs after InitializeComponent because it sets fonts and visibility on
                    // designer-created controls and creates rm.
                    SetUpParamsFromStartSetupParams();                    
                    setActiveNetworkDrives();
                    SetUpPreviewServerList();
                    // Plugins are loaded before DoArgs on this path, so the -cm case, which calls
                    // CreateImageForDisplay from inside DoArgs, already has plugins and preview
                    // plugins in place.
                    LoadPlugins();
                    Preview.CreatePreviewPluginsSetup();
                    DoArgs(inStartSetup, Environment.GetCommandLineArgs());
                }
                catch (Exception ex)
                {
                    // 画像を作れないことを、呼び出し元に終了コードで知らせる
                    CSystemLogger.WriteLog(CSystemLogger.loggingTag.ER_NT_ATTENTION, "CreateImageForDisplay", ex.Message);
                    Environment.Exit(1);
                }
                return;
            }

            // Close request: the helper receives process names and window titles as arguments. The
            // form exits with code 0 before any control is created.
            if (CloseCalled(Environment.GetCommandLineArgs()))
            {
                System.Diagnostics.Process p = new Process();
                p.StartInfo.FileName = "ProcessFunc.exe";
                p.StartInfo.Arguments = "KillRemainedProcess LeafThroughCV "
                                       + "\"Contents Viewer\" LeafThroughCV null JawsPDFEditor null";
                p.Start();

                Environment.Exit(0);
            }
                
            // Only the first module is used; the loop breaks at once. Setting the current
            // directory makes relative file paths used afterwards resolve against the folder of
            // the executable instead of the folder it was launched from.
            Module[] m = System.Reflection.Assembly.GetExecutingAssembly().GetModules(false);
            foreach (Module mdl in m) {
                Environment.CurrentDirectory = Path.GetDirectoryName(mdl.FullyQualifiedName);
                break;
            }
            startSetup = inStartSetup;
            webPreview = startSetup.getWebDocumentPreview();
            CONNECT_CHECK_TO_LTSERVER = startSetup.ConnectCheck;
            InitializeComponent();
            // Must precede the use of rm at 119 and the bootType switches below, because both rm
            // and bootType are first assigned inside this call.
            SetUpParamsFromStartSetupParams();
            UpdateDialog();
            SizeGripStyle = SizeGripStyle.Show;
            toolStripButtonPageNum.Text = "             ";

            webBrowserOff();

            this.toolStripButtonFlipPage.PerformClick();
            Text = Text.Replace("*****", Application.ProductVersion.Substring(0, 5));
            EnvironmentCheck();
            if (!inStartSetup.getIsRightVerType())
            {
                licenseType = LicenseType.EvaluationVersion;
            }
            else
            {
                licenseType = LicenseType.RightVersion;
            }

            dekTopSearch = new TreeNode(rm.GetString("DESKTOP_SEARCH"));
            searchKeyList = new List<string>();
            internet = new TreeNode(rm.GetString("INTERNET"));
            internetList = new List<string>();
            deskTopServerSearch = new TreeNode(rm.GetString("DESKTOP_SERVER_SEARCH"));
            mServerSearchKeyInfoList = new List<WDSearchKeyInfo>();

            //20180320 CAD用のフラグ取得処理を追加
            if (startSetup.getIsEnableCAD())
            {
                FastMultiViewerControl.EnableCAD = true;
            }

            //20191008 Amaterasu流用処理を追加
            if (startSetup.getSupportAmaterasuSW())
            {
                Amaterasu.supportAmaterasu = true;
            }

            double bv = startSetup.getBorderValueOfCreatePreviewImage();//20161026 paper条件の指定が出来るように余白設定値もとるように変更
            Preview.BorderValueOfCreatePreviewImage = bv;

            //20210721 Add doFastMultiViewerControlFunc()スレッド化対応
            threadForm1 = this;
            // The form reference is stored in threadForm1 before Start, so the worker can reach
            // the form as soon as it runs. As a background thread it does not keep the process
            // alive after the UI closes.
            threadDoFastMultiViewerControlFunc = new Thread(ThreadDoFastMultiViewerControlFunc);
            threadDoFastMultiViewerControlFunc.Name = "ThreadDoFastMultiViewerControlFunc";
            threadDoFastMultiViewerControlFunc.Priority = ThreadPriority.BelowNormal; // 最後だから処理落ちしてもOK
            threadDoFastMultiViewerControlFunc.IsBackground = true;
            threadDoFastMultiViewerControlFunc.Start();

            // Parsed after the thread starts but before the switches below. DoArgs can set
            // debugMode, which is read at 185, and it can rewrite the title and toolbar for CV,
            // LTB or Reader boots.
            DoArgs(inStartSetup, Environment.GetCommandLineArgs());
            fastMultiViewerControl1.SetFlipSpeed(flipSpeed);
            // These delegates let the viewer control call back into this form for menu updates and
            // for adding bookmarks.
            fastMultiViewerControl1.updateMenuClickFunc =
                new FastMultiViewerControl.UpdateMenuClickFunc(Update_Menu_Click);
            fastMultiViewerControl1.addBookmarkFunc =
                new FastMultiViewerControl.AddBookmarkFunc(AddBookmark);

            // Chooses the right-click menu by boot type. Only the default branch relabels the
            // search button's tooltip.
            switch (bootType)
            {
                case StartSetupParam.BootType.LeafThroughViewerCV:
                    fastMultiViewerControl1.ContextMenuStrip = rightClickContextMenuStripForCV;
                    break;
                case StartSetupParam.BootType.LeafThroughViewerLTB:
                    fastMultiViewerControl1.ContextMenuStrip = rightClickContextMenuStripForCV_LTB;
                    break;
                default:
                    fastMultiViewerControl1.ContextMenuStrip = rightClickContextMenuStrip;
                    toolStripButtonSearch.ToolTipText = "ファイル検索";
                    break;
            }

            fastMultiViewerControl1.HighLightingTextSW = true;

            InitializeTreeView();
            splitContainer2.IsSplitterFixed = true;
            splitContainer3.IsSplitterFixed = true;

            StatusText.Text = ""; //起動直後に0/0 が表示されてしまうので、空文字にする
            // Only the plain LeafThrough boot honours the auto-create setting. All other boot
            // types force it off and also write false back into inStartSetup, and they allow
            // creation by click only in debug mode.
            switch (bootType)
            {
                case StartSetupParam.BootType.LeafThrough:
                    createPreviewFlag = inStartSetup.getIsAutoPreviewCreate();
                    fastMultiViewerControl1.EnableCreatePreviewDataByClick = true;
                    break;
                case StartSetupParam.BootType.LeafThroughViewerLTB:
                default:
                    if (debugMode)
                    {
                        fastMultiViewerControl1.EnableCreatePreviewDataByClick = true;
                    }
                    createPreviewFlag = false;
                    inStartSetup.setIsAutoPreviewCreate(false);
                    break;
            }

            // Static switch, so it affects every DSXObject in the process and not just this form's
            // viewer.
            if (bootType == StartSetupParam.BootType.LeafThroughViewerCV
             || bootType == StartSetupParam.BootType.LeafThroughViewerLTB)
            {
                DSXObject.DrawAllDiffSizePage = false;
            }

            // On this path plugins load after DoArgs. The timer is enabled only once all setup is
            // done.
            LoadPlugins();
            Preview.CreatePreviewPluginsSetup();
            timer1.Enabled = true;

            listViewerControl1.FastMultiViewerControl = fastMultiViewerControl1;

        }

        /// <summary>
        /// Matches only the exact token "-cm". A value such as "-CM" or "-cm=1" does not count.
        /// </summary>
        private bool CreateImageForDisplayCalled(string[] args) //20200626 手書サーバ版（LT）から、イメージ記録定義ファイルを生成する場合に、0.1秒の遅延を発生させないように、起動時処理を見分ける
        {
            foreach (string param in args)
            {
                if (param == "-cm")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Exact match on "-cvClose", as with CreateImageForDisplayCalled.
        /// </summary>
        private bool CloseCalled(string[] args)
        {
            foreach (string param in args)
            {
                if (param == "-cvClose")
                {
                    return true;
                }
            }
            return false;
        }

        bool IsVistaControlEnable = true;
        /// <summary>
        /// Default page-flip speed, handed to the viewer control after DoArgs has run.
        /// </summary>
        int flipSpeed = 20;
        /// <summary>
        /// Built from Application.StartupPath when the field is initialised, so the
        /// working-directory change in the constructor does not affect it.
        /// </summary>
        private string ServerLinkReserveFolderPass = Application.StartupPath + "\\Server";
        ReadAndWriteServerParam.ReadAndWriteServerParam mRAWParam = new ReadAndWriteServerParam.ReadAndWriteServerParam();
        List<TreeNode> nodeHistory = new List<TreeNode>();
        List<TreeNode> nodeBackHistory = new List<TreeNode>();
        private string mRequestDeleteServerName = "";
        List<ServerSearchInfo> mServerSearchInfoList = new List<ServerSearchInfo>();
        /// <summary>
        /// Default used only until the normal constructor path overwrites it from
        /// startSetup.getWebDocumentPreview.
        /// </summary>
        private string webPreview = "1";
        private int _bScreenMode = -1;
        List<string> mPreviewServerListBoxitems = new List<string>();
        public bool mSearchHistoryClick = true;
        public string mDirSearchLogDirPath = Application.StartupPath + "\\.SearchLog";
        private string folderSelectedHistory = "";
        /// <summary>
        /// Has two parts. The first block runs only on the first call, guarded by
        /// setUpParamsFromStartSetupParamsFlag. The rest runs on every call and re-applies the
        /// preview folder, size, colours, rendering library and related static switches from
        /// startSetup.
        /// </summary>
        public void SetUpParamsFromStartSetupParams()
        {


            if (!setUpParamsFromStartSetupParamsFlag)
            {//最初の一回のみ実行
                setUpParamsFromStartSetupParamsFlag = true;

                mLanguageType = startSetup.getLanguageType();
                if (mLanguageType == "ja")
                {
                    treeView1.Font = startSetup.getFont();
                    showPreviewOnly.Font = startSetup.getFont();
                    subFolderShow.Font = startSetup.getFont();

                    listBoxInfomation.Font = startSetup.getFont();
                    listViewerControl1.Font = startSetup.getFont();
                }
                //20090709 ﾛｸﾞ位置、ｻｲｽﾞ引継ぎ処理追加
                Rectangle r = startSetup.WindowsRectangle;
                if (!r.IsEmpty)
                {
                    StartPosition = FormStartPosition.Manual;   // 位置位置を手動で指定する
                    if (startSetup.WindowsRectangle.Right >= 0
                     && startSetup.WindowsRectangle.Left <= Screen.PrimaryScreen.Bounds.Width
                     && startSetup.WindowsRectangle.Bottom >= 0
                     && startSetup.WindowsRectangle.Top <= Screen.PrimaryScreen.Bounds.Height)
                    {
                        this.Size = startSetup.WindowsRectangle.Size;
                        this.Location = startSetup.WindowsRectangle.Location;
                    }
                }        


                if (mLanguageType == "ja")
                {   //20160607 LT_Resource.Ja_LT_Resource.resxのリソースファイルに対する参照を、DLLを指定して参照するように変更
                    rm = new ResourceManager("LeafThrough.LT_Resource.Ja_LT_Resource1", thisExe);
                }
                else
                {   //20160607 LT_Resource.En_LT_Resource.resxのリソースファイルに対する参照を、DLLを指定して参照するように変更
                    rm = new ResourceManager("LeafThrough.LT_Resource.En_LT_Resource1", thisExe);
                }

                // Search and link controls start hidden. Only PrepareForViewerOnlyForm for the LTB
                // boot shows them again.
                toolStripTextBoxSearch.Visible = false;
                toolStripButtonSearchBack.Visible = false;
                toolStripButtonSearchNext.Visible = false;
                toolStripButtonLink.Visible = false;
                toolStripButtonLinkEdit.Visible = false;
                toolStripSeparator14.Visible = false;

                UpdateToolStripMenuItem.Visible = false;
                // Cleared first so that a missing registry key or a failed read in the LTB case
                // leaves an empty update URL instead of a stale one.
                startSetup.UpdateURL = "";

                // Stored in a field because the constructor and DoArgs branch on it after this
                // call.
                bootType = startSetup.getBootType();

                switch (bootType)
                { 
                    case StartSetupParam.BootType.LeafThroughViewer:
                        toolStripButtonCreatePreview.Visible = false;
                        Text = Text.Replace("LeafThrough", "LeafThrough Viewer");
                        break;
                    case StartSetupParam.BootType.LeafThroughViewerLTB:
                        try
                        {
                            // Opened read-only. If the key is absent, the break leaves the switch
                            // with UpdateURL still empty. Any registry exception is swallowed.
                            RegistryKey regKey
                            = Registry.CurrentUser.OpenSubKey(
                                @"Software\Velsarix Screen Mfg.Co.,Ltd.\"
                                + @"LeafThroughCV_LTB\Update_URL", false);
                            if (regKey == null)
                            {
                                break;
                            }

                            string path = Convert.ToString(regKey.GetValue("string"));
                            regKey.Close();

                            startSetup.UpdateURL = path;

                        }
                        catch { }
                        break;
                    case StartSetupParam.BootType.LeafThroughReader://L-Thwru-2.4_変形表示
                        toolStripButtonCreatePreview.Visible = false;
                        toolStripSeparator12.Visible = false;
                        toolStripButtonFileName.Visible = false;
                        Text = Text.Replace("LeafThrough", "LeafThrough Reader");
                        PrepareForViewerOnlyForm(StartSetupParam.BootType.LeafThroughReader);
                        break;
                    case StartSetupParam.BootType.LeafThroughViewerCV:
                        break;
                    default:
                        break;
                }
                fastMultiViewerControl1.ZoomNaviPoint = startSetup.ZoomNaviPoint;
                // A failure to read the user ID is ignored, and Preview.UserIdForLTB keeps its
                // previous value.
                try
                {
                    string strUserID = GetLTBUserIDFromRegistry();
                    Preview.UserIdForLTB = strUserID;
                }
                catch { }
            }

            string str = null;
            // Server-called boots try the shared folder first and fall back to startSetup only
            // when that returns null. An empty string does not fall back, and the length check
            // below then skips SetPreviewFolder.
            if (bootType == StartSetupParam.BootType.LeafThroughViewerCallByServer)//20120920
            {
                str = getServerPreviewFolderFromShareFolder();
            }
            if (str == null)
            {
                str = startSetup.getPreviewFolderPath();
            } 

            if (str != null && str.Length > 0)
            {
                fastMultiViewerControl1.SetPreviewFolder(str);
            }
            str = startSetup.getPreviewWH();
            if (str.Length > 0)
            {
                // The setting must hold decimal digits, e.g. "256" becomes 256.
                fastMultiViewerControl1.SetPreviewWH(Convert.ToInt32(str));
            }
            str = startSetup.getBkgndColor();
            if (str.Length > 0)
            {
                // Parsed as hexadecimal, e.g. "FFFFFF" becomes 0x00FFFFFF (16777215).
                FastMultiViewerControl.BkgndColor = Convert.ToUInt32(str, 16);
            }
            str = startSetup.getGuiEffectMode();
            if (str.Length > 0)
            {
                // Only 0 and 1 are mapped. Any other number leaves GuiEffectMode unchanged.
                switch (Convert.ToInt32(str))
                {
                    case 0:
                        FastMultiViewerControl.GuiEffectMode = FastMultiViewerControl.GuiEffectModeEnum.NoGuiEffect;
                        break;
                    case 1:
                        FastMultiViewerControl.GuiEffectMode = FastMultiViewerControl.GuiEffectModeEnum.FromGrayToColor;
                        break;
                }
            }


            //20160213 0=スタンダード、1=見たまま、2=オリジナル、4=PDFium
            StartSetupParam.RenderingMode renderingMode = startSetup.getRenderingMode();
            // The Original and PDFium cases do not touch InvisibleTransparentObject, so it keeps
            // whatever value it held before.
            switch (renderingMode)
            {
                case StartSetupParam.RenderingMode.Standard:
                    Preview.InvisibleTransparentObject = false;
                    PDFAccessControl.pdfLibraryName = PDFAccessControl.PDFLibraryName.MuPDF_Lt;
                    break;
                case StartSetupParam.RenderingMode.AsIs:
                    Preview.InvisibleTransparentObject = true;
                    PDFAccessControl.pdfLibraryName = PDFAccessControl.PDFLibraryName.MuPDF_Lt;
                    break;
                case StartSetupParam.RenderingMode.Original:
                    PDFAccessControl.pdfLibraryName = PDFAccessControl.PDFLibraryName.WDSAPI;
                    break;
                case StartSetupParam.RenderingMode.PDFium:
                    PDFAccessControl.pdfLibraryName = PDFAccessControl.PDFLibraryName.PDFium;
                    break;
            }

            if (!startSetup.getPdfPageSpread())//20171115 PDFの見開き判定を可能に
            {
                Preview.pdfPageSpread = false;
            }
            else
            {
                Preview.pdfPageSpread = true;
            }
            //20170519 XPS分割化
            if (!startSetup.getCreateXpsPreviewFromPdf())
            {
                Preview.PdfPreviewMode = Preview.PdfPreviewModeType.PDF;
            }
            else
            {
                Preview.PdfPreviewMode = Preview.PdfPreviewModeType.XPS;
            }

            //20200914 共有変数の表示数を更新
            if (startSetup.getDisplayIconMaxNum() != maxFiles)
            {
                maxFiles = startSetup.getDisplayIconMaxNum();
                string toolTipStr = toolTip1.GetToolTip(subFolderShow);
                toolTipStr = toolTipStr.Replace("1000", maxFiles.ToString());
                toolTip1.SetToolTip(subFolderShow, toolTipStr);
            }

            //20210628 処理が出来ないファイルは表示しないようにするかどうか
            fastMultiViewerControl1.SetIsVisibleNotSupportedFile(startSetup.getIsVisibleNotSupportedFile());

            //20220530 常設ランチャから呼出の場合だけ、切出&ファイル生成処理を除く
            mIsRenameAndMove = startSetup.getIsRenameAndMove();

            //20230202 複数枚表示方式を切り離し可能に変更
            int dispMode = Convert.ToInt32(startSetup.getDiffPageMode());
            // 1 selects the review-revision layout. Every other value falls back to the default
            // layout.
            if (dispMode == 1)
            {
                fastMultiViewerControl1.makeDiffDisplayListMode = FastMultiViewerControl.MakeDiffDisplayListMode.REVIEW_REVISION;
            }
            else
            {
                fastMultiViewerControl1.makeDiffDisplayListMode = FastMultiViewerControl.MakeDiffDisplayListMode.DEFAULT;
            }

            
            //20230505 Officeのバックグラウンド印刷を可能に
            Preview.OfficePrintInBgSW = startSetup.getOfficePrintInBg();
            //20240313 Notesの暗黒時代パスワードを記載可能に
            FastMultiViewerNotes.notesPassword = startSetup.getNotesClientPassword();
        }
        /// <summary>
        /// Recursive dispatcher. Argument files, .ltf containers and single-file or .ltb calls are
        /// each rewritten into a new argument array and passed back in. Only the final flat option
        /// list reaches the switch loop. Entry 0 is treated as the program path and never parsed.
        /// </summary>
        private void DoArgs(StartSetupParam inStartSetup, string[] args)
        {
            // Null means there is nothing to parse, so the form keeps its defaults.
            if (args == null)
            {//参で起動して、エクスプローラフォルダが見つからない場合
                return;
            }

            // Replaces args through ref with the -af expansion before the other checks run, so
            // options read from an argument file are handled like ones typed on the command line.
            if (ExpandArgsFile(ref args))
            {
                DoArgs(inStartSetup, args);
                return;
            }
            if (args.Length > 1 && args[1].ToLower().EndsWith(".ltf"))
            {
                // Remote or relative .ltf paths are not read here. The array is kept in
                // doDownloadLtfArgs and parsing stops for this call.
                if (args[1].StartsWith("http://")
                    || args[1].StartsWith("../") || args[1].StartsWith("./"))
                {
                    doDownloadLtfArgs = args;
                    return;
                }
                else
                {
                    string[] argAddFiles = ReadContainer(args[1]);
                    if (args.Length > 2)
                    {
                        try
                        {
                            // Drops the .ltf entry but keeps a slot 0, which the loop never reads.
                            // For example, [exe, a.ltf, -f, x.pdf] becomes [null, -f, x.pdf]. The
                            // trailing options are parsed before the container's own arguments.
                            string[] argAll = new string[args.Length - 2 + 1];
                            int j = 2, k = 1;
                            while (j < args.Length)
                            {
                                argAll[k] = args[j];
                                j++;
                                k++;
                            }
                            DoArgs(inStartSetup, argAll);
                        }
                        catch { }
                    }

                    // 後の呼び出しは強調表示の語を消すので、引数で指定された語を戻す
                    string highLightingText = fastMultiViewerControl1.HighLightingText;
                    DoArgs(inStartSetup, argAddFiles);
                    if (highLightingText != null)
                    {
                        fastMultiViewerControl1.HighLightingText = highLightingText;
                    }
                    return;
                }
            }
            // A single supported file is rewritten as an explicit -f option, e.g. [exe, doc.pdf]
            // becomes [exe, -f, doc.pdf]. LTB boots instead expand the file's whole folder through
            // DoLTB.
            if (args.Length == 2 && Preview.IsSupportedFile(args[1]))
            {
                if (bootType == StartSetupParam.BootType.LeafThroughViewerLTB)
                {
                    DoLTB(inStartSetup, args);
                    return;
                }
                string[] arg_f = new string[3];
                arg_f[0] = args[0];
                arg_f[1] = "-f";
                arg_f[2] = args[1];
                DoArgs(inStartSetup, arg_f);
                return;
            }

            string licKey = null;
            // Reset on every pass, so highlight words from an earlier recursive call are lost
            // unless the caller restores them, as the .ltf branch does.
            fastMultiViewerControl1.HighLightingText = null;
            // Any exception, such as an option given as the last token with no value or a
            // non-numeric number, silently ends parsing. The remaining options and the license and
            // title steps after the loop are then skipped.
            try
            {
                for (int i = 1; i < args.Length; i++)
                {
                    switch (args[i])
                    {
                        case "-debug":
                            debugMode = true;
                            break;
                        case "-sf":
                            SetSpecialFile(args[i + 1]);
                            i++;
                            break;
                        case "-f":
                            // The list starts with one empty entry so that -f and -fn can pair in
                            // either order. Each option fills the first entry still missing its
                            // field and appends a new entry only when none is free. For example,
                            // "-fn A -f a" puts both on the same first entry.
                            if (specialFilesList == null)
                            {
                                specialFilesList = new List<DisplayFile>();
                                specialFilesList.Add(new DisplayFile(null));
                            }

                            bool fFlag = false;
                            foreach (DisplayFile s in specialFilesList)
                            {
                                if (s.filePath == null)
                                {
                                    s.filePath = args[i + 1];
                                    fFlag = true;
                                    break;
                                }
                            }
                            if (fFlag == false)
                            {
                                specialFilesList.Add(new DisplayFile(args[i + 1]));
                            }
                            i++;
                            break;
                        case "-pn"://20160401
                            if (specialFilesList == null)
                            {
                                break;
                            }
                            // Sets the opening page on the most recently added entry. It is
                            // ignored when no -f or -fn has come before it.
                            specialFilesList[specialFilesList.Count - 1].openPage = int.Parse(args[i + 1]);
                            break;
                        case "-pf":
                            Preview.AddPreviewFolderList(args[i + 1]);
                            i++;
                            break;
                        case "-PF":
                            Preview.PreviewFolder = args[i + 1];
                            break;
                        case "-cv":
                            licKey = args[i + 1];
                            Preview.PreviewMode = Preview.PreviewModeType.CV;
                            i++;
                            break;
                        case "-cvClose":
                            KillRemainedProcess("LeafThroughCV", "Contents Viewer");
                            KillRemainedProcess("LeafThroughCV", null);
                            KillRemainedProcess("JawsPDFEditor", "Form1");
                            KillRemainedProcess("JawsPDFEditor", null);
                            Environment.Exit(0);
                            break;
                        case "-ss":
                            // Case-insensitive. "left" binds upward and "right" binds downward.
                            // Any other value is consumed without changing the binding.
                            if (args[i + 1].ToLower().CompareTo("left") == 0)
                            {
                                fastMultiViewerControl1.SetDocumentStitch(DSXDispParamsDir.DSX_DISP_PARAMS_DIR_UPWARD);
                            }
                            else if (args[i + 1].ToLower().CompareTo("right") == 0)
                            {
                                fastMultiViewerControl1.SetDocumentStitch(DSXDispParamsDir.DSX_DISP_PARAMS_DIR_DOWNWARD);
                            }
                            i++;
                            break;
                        case "-demo":
                            demoFile = args[i + 1];
                            break;
                        case "-listView":
                            toolStripButtonFileName.PerformClick();
                            break;
                        case "-df"://for call by Server //20120920
                            mRequestDefaultFolder = args[i + 1];
                            break;
                        case "-findtext"://L-Thwru-2.4_クリック禁止
                            // Repeated -findtext options build one string separated by newlines,
                            // e.g. "-findtext a -findtext b" gives "a\nb".
                            if (fastMultiViewerControl1.HighLightingText == null)
                            {
                                fastMultiViewerControl1.HighLightingText = args[i + 1];
                            }
                            else
                            {
                                fastMultiViewerControl1.HighLightingText += "\n" + args[i + 1];
                            }
                            i++;
                            break;
                        case "-highlighting"://L-Thwru-2.5_元絞込.ltf
                            if (Convert.ToInt32(args[i + 1]) == 1)
                            {
                                fastMultiViewerControl1.HighLightingTextSW = true;
                            }
                            i++;
                            break;
                        case "-zoomUpFirst":
                            fastMultiViewerControl1.ZoomUpFirstSw = true;
                            break;
                        case "-cm"://L-Thwru-2.5_手書サーバ
                            CreateImageForDisplay(args[i + 1]);
                            break;
                        case "-windowTitle":
                            this.Text = args[i + 1] + " - " + this.Text;
                            i++;
                            break;
                        case "-fn":
                            if (specialFilesList == null)
                            {
                                specialFilesList = new List<DisplayFile>();
                                specialFilesList.Add(new DisplayFile(null));
                            }

                            fFlag = false;
                            foreach (DisplayFile s in specialFilesList)
                            {
                                if (s.name == null)
                                {
                                    s.name = args[i + 1];
                                    fFlag = true;
                                    break;
                                }
                            }
                            if (fFlag == false)
                            {
                                specialFilesList.Add(new DisplayFile(null));
                                specialFilesList[specialFilesList.Count - 1].name = args[i + 1];
                            }
                            i++;
                            break;

                        case "-renderingMode":
                            // The command-line numbering differs from the settings enum: 0 is
                            // AsIs, 1 is Standard, 2 is Original and 3 is PDFium. The choice is
                            // also written back into inStartSetup. Other numbers change nothing.
                            switch (Convert.ToInt32(args[i + 1]))
                            {
                                case 0:
                                    inStartSetup.setRenderingMode(StartSetupParam.RenderingMode.AsIs);
                                    Preview.InvisibleTransparentObject = true;
                                    PDFAccessControl.pdfLibraryName = PDFAccessControl.PDFLibraryName.MuPDF_Lt;
                                    break;
                                case 1:
                                    inStartSetup.setRenderingMode(StartSetupParam.RenderingMode.Standard);
                                    Preview.InvisibleTransparentObject = false;
                                    PDFAccessControl.pdfLibraryName = PDFAccessControl.PDFLibraryName.MuPDF_Lt;
                                    break;
                                case 2:
                                    inStartSetup.setRenderingMode(StartSetupParam.RenderingMode.Original);
                                    PDFAccessControl.pdfLibraryName = PDFAccessControl.PDFLibraryName.WDSAPI;
                                    break;
                                case 3:
                                    inStartSetup.setRenderingMode(StartSetupParam.RenderingMode.PDFium);
                                    PDFAccessControl.pdfLibraryName = PDFAccessControl.PDFLibraryName.PDFium;
                                    break;
                            }
                            i++;
                            break;
                        case "-clmap":
                            // Remote or relative map paths are first turned into an absolute URL,
                            // falling back to the raw argument if that yields nothing. The file is
                            // then downloaded into DOWNLOAD_LTF under its own name. A failed
                            // download is ignored, and Load is still called on the local path.
                            if (args[i + 1].StartsWith("http://")
                                || args[i + 1].StartsWith("../") || args[i + 1].StartsWith("./"))
                            {
                                string downloadLtfPath = getAbsoluteHttpPath(args[i + 1]);
                                if (String.IsNullOrEmpty(downloadLtfPath))
                                {
                                    downloadLtfPath = args[i + 1];
                                }

                                string fileName = Path.GetFileName(downloadLtfPath);
                                System.Net.WebClient wc = new System.Net.WebClient();
                                Directory.CreateDirectory(DOWNLOAD_LTF);
                                string ltfPath = DOWNLOAD_LTF + fileName;
                                try
                                {
                                    wc.DownloadFile(downloadLtfPath, ltfPath);
                                }
                                catch { }
                                wc.Dispose();

                                ClickableMap cm = new ClickableMap();
                                cm.Load(ltfPath);
                                fastMultiViewerControl1.AddClickableMap(cm);
                            }
                            else
                            {
                                ClickableMap cm = new ClickableMap();
                                cm.Load(args[i + 1]);
                                fastMultiViewerControl1.AddClickableMap(cm);
                            }
                            break;
                    }
                }
                // The left panel's minimum is cleared first because PrepareForViewerOnlyForm sets
                // the splitter distance to 0, which a SplitContainer does not allow below
                // Panel1MinSize.
                splitContainer1.Panel1MinSize = 0;
                // A -cv key takes priority over the boot type. A rejected key shows a message and
                // ends the process. An accepted key upgrades the license and switches to the
                // Contents Viewer layout.
                if (licKey != null)
                {
                    CLICAdmin license = new CLICAdmin("");
                    if (!license.certificateLICKey(licKey))
                    {
                        MessageBox.Show("The license was denied.");
                        Environment.Exit(0);
                    }
                    licenseType = LicenseType.RightVersion;
                    Text = Text.Replace("LeafThrough", "LeafThrough Contents Viewer");
                    PrepareForViewerOnlyForm(StartSetupParam.BootType.LeafThroughViewerCV);
                }
                else if (startSetup.getBootType() == StartSetupParam.BootType.LeafThroughViewerLTB)
                {
                    Text = Text.Replace("LeafThrough", "LeafThrough Contents Viewer LTB");
                    PrepareForViewerOnlyForm(StartSetupParam.BootType.LeafThroughViewerLTB);
                }
                else if (startSetup.getBootType() == StartSetupParam.BootType.LeafThroughReader)
                {//L-Thwru-2.4_変形表示
                    PrepareForViewerOnlyForm(StartSetupParam.BootType.LeafThroughReader);
                }
                else if (!inStartSetup.getIsRightVerType())
                {
                    this.Text += rm.GetString("EVALUATION_VERSION");
                }
            }
            catch (System.Exception e)
            { }
        }
        /// <summary>
        /// Expands one .ltb file into -f/-fn pairs for every .ltb file in its folder, four entries
        /// per file. For example, two files give [exe, -f, f0, -fn, n0, -f, f1, -fn, n1].
        /// </summary>
        private void DoLTB(StartSetupParam inStartSetup, string[] args)
        {
            List<string> files = GetLTBFiles(args[1]);
            string[] newArgs = new string[files.Count * 4 + 1];
            newArgs[0] = args[0];
            for (int i = 0; i < files.Count; i++)
            {
                newArgs[i * 4 + 1] = "-f";
                newArgs[i * 4 + 2] = files[i];
                newArgs[i * 4 + 3] = "-fn";
                try
                {
                    // The display name comes from the container header. Entry 1 holds an index,
                    // and the name sits at index*2+2, e.g. an index of 1 selects entry 4. Any
                    // failure, such as an unreadable header, a non-numeric index or an index out
                    // of range, falls back to the file name without its extension.
                    List<string> readedStrings = Preview.GetDSXContainerHeader(files[i]);
                    int readIndex = Convert.ToInt32(readedStrings[1]);
                    newArgs[i * 4 + 4] = readedStrings[readIndex * 2 + 2];
                }
                catch
                {
                    newArgs[i * 4 + 4] = Path.GetFileNameWithoutExtension(files[i]);
                }
            }
            DoArgs(inStartSetup, newArgs);
        }
        /// <summary>
        /// Lists the files in the given file's own folder, including that file, whose extension
        /// ends in "ltb" in any letter case. Their order is whatever DirectoryInfo.GetFiles
        /// returns.
        /// </summary>
        private List<string> GetLTBFiles(string ltbFile)
        {
            List<string> list = new List<string>();
            string dir = Path.GetDirectoryName(ltbFile);
            DirectoryInfo dirInfo = new DirectoryInfo(dir);
            FileInfo[] fileInfos = dirInfo.GetFiles();
            foreach (FileInfo file in fileInfos)
            {
                if (file.Extension.ToLower().EndsWith("ltb"))
                {
                    list.Add(file.FullName);
                }
            }
            return list;
        }

        private bool ExpandArgsFile(ref string[] args)
        {
            bool flag = false;
            List<string> list = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "-af":
                        try
                        {
                            // Argument files are decoded as Shift_JIS for the Japanese language
                            // setting and with the system default encoding otherwise.
                            System.Text.Encoding encoding = System.Text.Encoding.Default;
                            if (mLanguageType == "ja")
                            {
                                encoding = System.Text.Encoding.GetEncoding("Shift_JIS");
                            }
                            using (System.IO.StreamReader reader = new System.IO.StreamReader(args[i + 1], encoding))
                            {
                                string s;
                                while ((s = reader.ReadLine()) != null)
                                {
                                    if (s.Length < 1)
                                    {
                                        continue;
                                    }
                                    // Splits on spaces and tabs and then rejoins quoted runs. For
                                    // example, the line "C:\My Docs\a.pdf" -f gives the tokens
                                    // C:\My Docs\a.pdf and -f. Empty tokens are skipped outside
                                    // quotes but keep their extra space inside a quoted run. A
                                    // quote left open at the end of a line is discarded with its
                                    // text.
                                    string[] param = s.Split(new char[] { ' ', '\t', '\n', '\r' });
                                    string allParam = null;
                                    for (int j = 0; j < param.Length; j++)
                                    {
                                        if (allParam != null)
                                        {
                                            if (param[j].EndsWith("\""))
                                            {
                                                allParam = allParam + " " + param[j].Substring(0, param[j].Length - 1);
                                                list.Add(allParam);
                                                allParam = null;
                                            }
                                            else
                                            {
                                                allParam = allParam + " " + param[j];
                                            }
                                        }
                                        else if (param[j].StartsWith("\"") && !param[j].EndsWith("\""))
                                        {
                                            allParam = param[j].Substring(1);
                                        }
                                        else if (param[j].Length > 0)
                                        {
                                            // A token that both starts and ends with a quote, or
                                            // has a quote on just one side, has those quote
                                            // characters stripped.
                                            string temp = param[j];
                                            if (temp.StartsWith("\""))
                                            {
                                                temp = temp.Substring(1);
                                            }
                                            if (temp.EndsWith("\""))
                                            {
                                                temp = temp.Substring(0, temp.Length - 1);
                                            }
                                            list.Add(temp);
                                        }
                                    }
                                }
                            }
                        }
                        catch (System.Exception e)
                        { }
                        // Skips the file name that followed -af so it is not copied into the
                        // result.
                        i++;
                        break;
                    default:
                        list.Add(args[i]);
                        break;
                }
            }
            args = list.ToArray();
            return flag;
        }
        /// <summary>
        /// Collapses and disables the folder pane and hides the file creation, search, history and
        /// favourite controls for every viewer-only type. CV and LTB also hide the page-layout
        /// buttons. LTB then shows search, link and update items again, and shows link editing only
        /// when linkEditAvalable is set. Reader hides the layout buttons and separator10. Drag and
        /// drop is turned off in all cases.
        /// </summary>
        private void PrepareForViewerOnlyForm(StartSetupParam.BootType type)
        {
            splitContainer1.SplitterDistance = 0;
            splitContainer1.Panel1.Enabled = false;
            toolStripButtonCreatePreview.Visible = false;
            toolStripMenuItem2.Visible = false;
            toolStripMenuItem1.Visible = false;
            toolStripButtonAddSticky.Visible = false;
            toolStripButtonSearch.Visible = false;
            toolStripButtonFolderBack.Visible = false;
            toolStripButtonFolderGo.Visible = false;
            toolStripButtonFolderUp.Visible = false;
            toolStripLabelSearchResult.Visible = false;
            toolStripButtonFavorite.Visible = false;
            if (type == StartSetupParam.BootType.LeafThroughViewerCV)
            {
                toolStripButtonFlipPage.Visible = false;
                toolStripButtonBindUpFlip.Visible = false;
                toolStripButtonArrangePage.Visible = false;
                toolStripButtonFileName.Visible = false;
                toolStripSeparator9.Visible = false;
            }
            if (type == StartSetupParam.BootType.LeafThroughViewerLTB)
            {
                toolStripButtonFlipPage.Visible = false;
                toolStripButtonBindUpFlip.Visible = false;
                toolStripButtonArrangePage.Visible = false;
                toolStripButtonFileName.Visible = false;
                toolStripSeparator9.Visible = false;
                toolStripButtonSearch.Visible = true;
                toolStripTextBoxSearch.Visible = true;
                toolStripButtonSearchBack.Visible = true;
                toolStripButtonSearchNext.Visible = true;
                toolStripButtonLink.Visible = true;
                if (linkEditAvalable)
                {
                    toolStripButtonLinkEdit.Visible = true;
                }
                toolStripSeparator14.Visible = true;

                toolStripMenuItem2.Visible = true;
                UpdateToolStripMenuItem.Visible = true;

            }

            if (type == StartSetupParam.BootType.LeafThroughReader)
            {//L-Thwru-2.4_変形表示
                toolStripButtonFlipPage.Visible = false;
                toolStripButtonBindUpFlip.Visible = false;
                toolStripButtonArrangePage.Visible = false;
                toolStripSeparator10.Visible = false;
            }
            fastMultiViewerControl1.DragAndDropSw = false;
        }
    }
}
