using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace LeafThrough
{
    /// <summary>
    /// ビュアーに表示する１つの文書(またはフォルダ)
    /// </summary>
    public class DSXObject
    {
        /// <summary>
        /// 点が文書のどこにあるか
        /// </summary>
        public enum InsidePosition
        {
            Out,
            LEFT,
            RIGHT
        }

        /// <summary>
        /// "-cm" 描画プロセスの片側(左/右)のページ
        /// </summary>
        public class DrawToMemoryWithXPSPage
        {
            /// <summary>ページ画像</summary>
            public DSXImage pageImage;
            /// <summary>描画結果</summary>
            public DSXImageMemory preview;
            /// <summary>表示範囲</summary>
            public Rectangle viewArea;
        }

        /// <summary>
        /// "-cm" 描画プロセスのパラメータ
        /// </summary>
        public class DrawToMemoryWithXPSParams
        {
            public DrawToMemoryWithXPSPage left = new DrawToMemoryWithXPSPage();
            public DrawToMemoryWithXPSPage right = new DrawToMemoryWithXPSPage();
        }

        /// <summary>サイズの違うページもすべて描画するか</summary>
        public static bool DrawAllDiffSizePage;
        /// <summary>ハイライトする文字列</summary>
        public static string HighLightingText;

        /// <summary>対象のパス</summary>
        public string Target { get; set; }
        /// <summary>表示名</summary>
        public string DisplayName { get; set; }
        /// <summary>フリップ表示するファイル</summary>
        public List<DSXImage> DisplayList { get; set; }
        /// <summary>ファイルの種類</summary>
        public Preview.FileType FileType { get; set; }
        /// <summary>フリップ表示中のページ</summary>
        public int FlipPage { get; set; }
        /// <summary>表示位置</summary>
        public Point Position { get; set; }

        public DSXObject(string target)
            : this(target, null, null)
        {
        }

        public DSXObject(string target, string displayName, List<DSXImage> displayList)
        {
            Target = target;
            DisplayName = displayName;
            DisplayList = displayList;
        }

        /// <summary>フォルダか</summary>
        public bool IsDirectory()
        {
            return Target != null && Directory.Exists(Target);
        }

        /// <summary>対象が存在するか</summary>
        public bool IsExist()
        {
            return Target != null && (File.Exists(Target) || Directory.Exists(Target));
        }

        /// <summary>印刷できるか</summary>
        public bool IsPrintable()
        {
            throw new NotImplementedException("viewer: DSXObject.IsPrintable");
        }

        /// <summary>表示領域</summary>
        public Rectangle GetArea()
        {
            throw new NotImplementedException("viewer: DSXObject.GetArea");
        }

        /// <summary>点が左右どちらのページにあるか</summary>
        public InsidePosition IsInside(Point point)
        {
            throw new NotImplementedException("viewer: DSXObject.IsInside");
        }

        /// <summary>表示中の左右のページ</summary>
        public void GetLeftRightPage(ref DSXImage leftPage, ref DSXImage rightPage)
        {
            throw new NotImplementedException("viewer: DSXObject.GetLeftRightPage");
        }

        /// <summary>総ページ数</summary>
        public int GetTotalPageNum()
        {
            throw new NotImplementedException("viewer: DSXObject.GetTotalPageNum");
        }

        /// <summary>サムネイルを読む</summary>
        public bool ReadThumbnail(int maxPage, ref bool result)
        {
            throw new NotImplementedException("viewer: DSXObject.ReadThumbnail");
        }

        /// <summary>"-cm" 描画プロセス: パラメータファイルを読む</summary>
        public static bool DrawToMemoryWithXPSParamsRead(ref DrawToMemoryWithXPSParams pa, FileStream stream, ref string highLightingText)
        {
            throw new NotImplementedException("viewer: DrawToMemoryWithXPSParamsRead");
        }

        /// <summary>"-cm" 描画プロセス: 左右のページを描画する</summary>
        public static void DrawToMemoryWithXPSCreatePreview(ref DrawToMemoryWithXPSParams pa)
        {
            throw new NotImplementedException("viewer: DrawToMemoryWithXPSCreatePreview");
        }

        /// <summary>"-cm" 描画プロセス: ハイライトの四角を描く</summary>
        public static void DrawToMemoryHightLightRects(DSXImageMemory memory, DrawToMemoryWithXPSPage page, int offsetX, int offsetY)
        {
            throw new NotImplementedException("viewer: DrawToMemoryHightLightRects");
        }
    }
}
