// PDF エディタ ActiveX (IPDFEDITORLib) の代わり: FindTextOnPage の検索方法
using System;

namespace IPDFEDITORLib
{
    /// <summary>
    /// FindTextOnPage の検索方法 (組み合わせて使う)
    /// </summary>
    [Flags]
    public enum tagPDFEditor_FindTextOnPageType
    {
        /// <summary>大文字と小文字を区別する</summary>
        peFindTextOnPage_MatchCase = 1,
        /// <summary>前回見つかった位置の次から探す</summary>
        peFindTextOnPage_MatchTextSearchResults = 2,
    }
}
