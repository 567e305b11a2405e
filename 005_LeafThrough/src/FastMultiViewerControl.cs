using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace LeafThrough
{
    /// <summary>
    /// ファストマルチビュアー(フォルダの文書のページを並べて表示するビュアー)
    /// </summary>
    public class FastMultiViewerControl : UserControl
    {
        /// <summary>表示モード</summary>
        public enum DisplayMode
        {
            LINE_UP,
            BIND_UP,
            TILE_UP,
            Single = LINE_UP,
            Bind = BIND_UP,
            Organize = TILE_UP,
            Saisetsu,
            DoublePage,
            FourDirection,
            FourDirectionEx
        }

        /// <summary>ページめくりの動作</summary>
        public enum FlipAction
        {
            ONE_LEFT,
            ONE_RIGHT,
            TEN_LEFT,
            TEN_RIGHT,
            TO_LEFT_END,
            TO_RIGHT_END
        }

        /// <summary>検索ヒットページへの移動</summary>
        public enum FlipToSearchEnum
        {
            AnyWhere,
            Next,
            Prev
        }

        /// <summary>表示効果</summary>
        public enum GuiEffectModeEnum
        {
            NoGuiEffect,
            FromGrayToColor
        }

        /// <summary>比較表示のリストの作り方</summary>
        public enum MakeDiffDisplayListMode
        {
            DEFAULT,
            REVIEW_REVISION
        }

        /// <summary>ページの開き方(完全/不完全/単頁)</summary>
        public enum OpenPageMode
        {
            Complete,
            Uncomplete,
            Single
        }

        /// <summary>リサイズの方法</summary>
        public enum ResizeModeEnum
        {
            None,
            Down,
            FullResize
        }

        public delegate bool AddBookmarkFunc(string target, string folder);
        public delegate void CallbackAfterVScroll();
        public delegate void CallbackAfterZoomDownObject(MouseEventArgs e);
        public delegate void UpdateMenuClickFunc(object sender, EventArgs e);
        public delegate bool ZoomUpObjectHandler();

        /// <summary>背景色(ARGB)</summary>
        public static uint BkgndColor;
        public static bool EnableCAD;
        public static GuiEffectModeEnum GuiEffectMode;
        public static string lastSetFolderFiles;

        public AddBookmarkFunc addBookmarkFunc;
        public CallbackAfterVScroll callbackAfterVScroll;
        public UpdateMenuClickFunc updateMenuClickFunc;
        public MakeDiffDisplayListMode makeDiffDisplayListMode;

        public DisplayMode DispMode { get; set; }
        public ResizeModeEnum ResizeMode { get; set; }
        public bool ClickableMapEnable { get; set; }
        public bool ClickableMapEditEnable { get; set; }
        public bool DragAndDropSw { get; set; }
        public bool EnableCreatePreviewDataByClick { get; set; }
        public string HighLightingText { get; set; }
        public bool HighLightingTextSW { get; set; }
        public bool MakeDiffObjectSw { get; set; }
        public int ProgressCnt { get; set; }
        public string ProgressText { get; set; }
        public string RequestMoveFolder { get; set; }
        public bool RequestReActivateMainWindow { get; set; }
        public int ScrollValue { get; set; }
        public int SearchFilesCnt { get; set; }
        public int ShiftSetDIBitsToDevice { get; set; }
        public bool ShowPreviewFilesOnlySW { get; set; }
        public Point ZoomNaviPoint { get; set; }
        public bool ZoomUpFirstSw { get; set; }
        public bool ZoonUpWithNewWindow { get; set; }
        public Point MouseLastLocation { get; set; }
        public string NowPageExpression { get; set; }
        public List<DSXObject> ObjectList { get; set; }

        /// <summary>背景色の赤</summary>
        public int BkgndColorR { get { return (int)((BkgndColor >> 16) & 0xFF); } }
        /// <summary>背景色の緑</summary>
        public int BkgndColorG { get { return (int)((BkgndColor >> 8) & 0xFF); } }
        /// <summary>背景色の青</summary>
        public int BkgndColorB { get { return (int)(BkgndColor & 0xFF); } }

        public bool SetFiles(List<DisplayFile> files, bool createPreviewSW, bool addFileFlag = false, bool sortFlag = false, string searchKeyword = null)
        {
            throw new NotImplementedException("viewer: SetFiles");
        }

        public void AddFiles(string file)
        {
            throw new NotImplementedException("viewer: AddFiles");
        }

        public bool IsDifferent(List<DisplayFile> files)
        {
            throw new NotImplementedException("viewer: IsDifferent");
        }

        public void ClearObjects()
        {
            throw new NotImplementedException("viewer: ClearObjects");
        }

        public DSXObject SelectObject(string target, bool zoomUp)
        {
            throw new NotImplementedException("viewer: SelectObject");
        }

        public DSXObject getSelectedObject()
        {
            throw new NotImplementedException("viewer: getSelectedObject");
        }

        public void setSelectedObject(DSXObject obj)
        {
            throw new NotImplementedException("viewer: setSelectedObject");
        }

        public DSXObject getZoomObject()
        {
            throw new NotImplementedException("viewer: getZoomObject");
        }

        public void ZoomUpObject(DSXObject obj, int page)
        {
            throw new NotImplementedException("viewer: ZoomUpObject");
        }

        public void ZoomDownObject()
        {
            throw new NotImplementedException("viewer: ZoomDownObject");
        }

        public void Zoom100()
        {
            throw new NotImplementedException("viewer: Zoom100");
        }

        public void ZoomAllPage()
        {
            throw new NotImplementedException("viewer: ZoomAllPage");
        }

        public void AddScale(double scale)
        {
            throw new NotImplementedException("viewer: AddScale");
        }

        public void SetZoomUpObjectHandler(ZoomUpObjectHandler handler)
        {
            throw new NotImplementedException("viewer: SetZoomUpObjectHandler");
        }

        public void SetCallbackAfterZoomDownObject(CallbackAfterZoomDownObject callback)
        {
            throw new NotImplementedException("viewer: SetCallbackAfterZoomDownObject");
        }

        public void SetZoomObjectBkgndFromScreen(DSXObject obj)
        {
            throw new NotImplementedException("viewer: SetZoomObjectBkgndFromScreen");
        }

        public void CheckPreviewOfSelectedObject(DSXObject obj)
        {
            throw new NotImplementedException("viewer: CheckPreviewOfSelectedObject");
        }

        public void Flip1Page(FlipAction action)
        {
            throw new NotImplementedException("viewer: Flip1Page");
        }

        public void FlipToSearchedPage(FlipToSearchEnum direction)
        {
            throw new NotImplementedException("viewer: FlipToSearchedPage");
        }

        public void SetFlipSpeed(int speed)
        {
            throw new NotImplementedException("viewer: SetFlipSpeed");
        }

        public void ToggleAutoFlipSW()
        {
            throw new NotImplementedException("viewer: ToggleAutoFlipSW");
        }

        public bool GetToggleAutoFlipSW()
        {
            throw new NotImplementedException("viewer: GetToggleAutoFlipSW");
        }

        public void CompleteOpenPage()
        {
            throw new NotImplementedException("viewer: CompleteOpenPage");
        }

        public void UnCompleteOpenPage()
        {
            throw new NotImplementedException("viewer: UnCompleteOpenPage");
        }

        public void SingleOpenPage()
        {
            throw new NotImplementedException("viewer: SingleOpenPage");
        }

        public OpenPageMode GetOpenPageMode()
        {
            throw new NotImplementedException("viewer: GetOpenPageMode");
        }

        public void SetDocumentStitch(DSXDispParamsDir dir)
        {
            throw new NotImplementedException("viewer: SetDocumentStitch");
        }

        public DSXDispParamsDir GetDocumentStitch()
        {
            throw new NotImplementedException("viewer: GetDocumentStitch");
        }

        public string GetPageExpression(DSXObject obj)
        {
            throw new NotImplementedException("viewer: GetPageExpression");
        }

        public string GetPageExpressionString(DSXObject obj)
        {
            throw new NotImplementedException("viewer: GetPageExpressionString");
        }

        public Point getRightClickPoint()
        {
            throw new NotImplementedException("viewer: getRightClickPoint");
        }

        public bool getIsLoupeSW()
        {
            throw new NotImplementedException("viewer: getIsLoupeSW");
        }

        public void setIsLoupeSW(bool sw)
        {
            throw new NotImplementedException("viewer: setIsLoupeSW");
        }

        public bool getIsZoomNaviSW()
        {
            throw new NotImplementedException("viewer: getIsZoomNaviSW");
        }

        public void setIsZoomNaviSW(bool sw)
        {
            throw new NotImplementedException("viewer: setIsZoomNaviSW");
        }

        public void Loupe_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException("viewer: Loupe_Click");
        }

        public void zoomNavi_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException("viewer: zoomNavi_Click");
        }

        public bool getIsPrintingFlag()
        {
            throw new NotImplementedException("viewer: getIsPrintingFlag");
        }

        public void Print_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException("viewer: Print_Click");
        }

        public void AddSticky(Point point)
        {
            throw new NotImplementedException("viewer: AddSticky");
        }

        public void AddClickableMap(ClickableMap map, string path = null)
        {
            throw new NotImplementedException("viewer: AddClickableMap");
        }

        public void DrawObjectsToMemory(bool redraw)
        {
            throw new NotImplementedException("viewer: DrawObjectsToMemory");
        }

        public void SaveScrollValueForThreadPreviewReader()
        {
            throw new NotImplementedException("viewer: SaveScrollValueForThreadPreviewReader");
        }

        public void SetIsVisibleNotSupportedFile(bool sw)
        {
            throw new NotImplementedException("viewer: SetIsVisibleNotSupportedFile");
        }

        public void EndProcess()
        {
            throw new NotImplementedException("viewer: EndProcess");
        }

        public void DoDragDrop(MouseEventArgs e)
        {
            throw new NotImplementedException("viewer: DoDragDrop");
        }

        public void FastMultiViewerControl_DragDrop(object sender, DragEventArgs e)
        {
            throw new NotImplementedException("viewer: FastMultiViewerControl_DragDrop");
        }

        public void FastMultiViewerControl_DragEnter(object sender, DragEventArgs e)
        {
            throw new NotImplementedException("viewer: FastMultiViewerControl_DragEnter");
        }

        public void FastMultiViewerControl_DragOver(object sender, DragEventArgs e)
        {
            throw new NotImplementedException("viewer: FastMultiViewerControl_DragOver");
        }

        public void FastMultiViewerControl_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            throw new NotImplementedException("viewer: FastMultiViewerControl_QueryContinueDrag");
        }

        public void FastMultiViewerControl_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            throw new NotImplementedException("viewer: FastMultiViewerControl_GiveFeedback");
        }

        public void GetFolderFiles(List<string> files, string folder, bool subFolderSW, int maxFiles, Action<string> addFileFunc)
        {
            throw new NotImplementedException("viewer: GetFolderFiles");
        }

        public void CancelGetFolderFiles()
        {
            throw new NotImplementedException("viewer: CancelGetFolderFiles");
        }

        public static string GetFullPath(string path)
        {
            throw new NotImplementedException("viewer: GetFullPath");
        }

        public static string GetTempPath()
        {
            throw new NotImplementedException("viewer: GetTempPath");
        }

        public static bool GetThreadSleepFlag()
        {
            throw new NotImplementedException("viewer: GetThreadSleepFlag");
        }

        public static void DiffImage(DSXImageMemory image, DSXImageMemory other)
        {
            throw new NotImplementedException("viewer: DiffImage");
        }

        public void SetPreviewFolder(string folder)
        {
            throw new NotImplementedException("previews: SetPreviewFolder");
        }

        public void SetPreviewWH(int wh)
        {
            throw new NotImplementedException("previews: SetPreviewWH");
        }

        public void SetCleanupParam(bool cleanUpSW, int limit, string serverUri = "")
        {
            throw new NotImplementedException("previews: SetCleanupParam");
        }

        public void cleanUpPreviewFolder(bool all)
        {
            throw new NotImplementedException("previews: cleanUpPreviewFolder");
        }

        public bool IsPreviewFiles(string folder)
        {
            throw new NotImplementedException("previews: IsPreviewFiles");
        }

        public void CreatePreviewDataByClick(DSXObject obj)
        {
            throw new NotImplementedException("previews: CreatePreviewDataByClick");
        }

        public void CreatePreviewDataByTargetList(List<string> targets)
        {
            throw new NotImplementedException("previews: CreatePreviewDataByTargetList");
        }

        public void CancelCreatePreview()
        {
            throw new NotImplementedException("previews: CancelCreatePreview");
        }

        public void DeletePreviewFile(DSXObject obj)
        {
            throw new NotImplementedException("previews: DeletePreviewFile");
        }

        public void SetPreivewServerList(List<string> servers)
        {
            throw new NotImplementedException("servers: SetPreivewServerList");
        }

        public void GetNotesDocuments(List<string> files, string notesPath, bool subFolderSW, int maxFiles, Action<string> addFileFunc)
        {
            throw new NotImplementedException("notes: GetNotesDocuments");
        }
    }
}
