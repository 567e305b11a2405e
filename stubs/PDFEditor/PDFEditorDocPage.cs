// PDF エディタ ActiveX (IPDFEDITORLib.PDFEditorDocPage) の代わり: PdfPig のページから本文と文字の位置を作る
using System;
using System.Collections.Generic;
using System.Text;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;

namespace IPDFEDITORLib
{
    /// <summary>
    /// PDF のページ
    /// </summary>
    public class PDFEditorDocPage
    {
        private readonly Page page;

        /// <summary>行末の CR LF を除いた本文 (FindTextOnPage が探す)</summary>
        internal readonly string Chars;

        /// <summary>Chars の各文字の範囲 (ページ座標)</summary>
        internal readonly List<PdfRectangle> Boxes = new List<PdfRectangle>();

        internal PDFEditorDocPage(Page page)
        {
            this.page = page;

            // 内容の順に文字を並べ、基線が変わるか左へ戻れば改行、字間が空けば空白を一つ入れる
            StringBuilder text = new StringBuilder();
            StringBuilder chars = new StringBuilder();
            Letter prev = null;
            foreach (Letter letter in page.Letters)
            {
                PdfRectangle box = letter.GlyphRectangleLoose;
                if (prev != null)
                {
                    double size = Math.Max(prev.PointSize, 1);
                    if (Math.Abs(letter.StartBaseLine.Y - prev.StartBaseLine.Y) > size / 2 || letter.StartBaseLine.X < prev.StartBaseLine.X - size)
                    {
                        text.Append("\r\n");
                    }
                    else if (letter.StartBaseLine.X - prev.EndBaseLine.X > size * 0.15 && !string.IsNullOrWhiteSpace(prev.Value) && !string.IsNullOrWhiteSpace(letter.Value))
                    {
                        PdfRectangle prevBox = prev.GlyphRectangleLoose;
                        Add(text, chars, ' ', new PdfRectangle(prevBox.Right, prevBox.Bottom, box.Left, prevBox.Top));
                    }
                }
                string value = string.IsNullOrEmpty(letter.Value) ? "?" : letter.Value;
                foreach (char ch in value)
                {
                    Add(text, chars, char.IsControl(ch) ? '?' : ch, box);
                }
                prev = letter;
            }
            if (prev != null)
            {
                text.Append("\r\n");
            }

            Text = text.ToString();
            Chars = chars.ToString();
        }

        private void Add(StringBuilder text, StringBuilder chars, char ch, PdfRectangle box)
        {
            text.Append(ch);
            chars.Append(ch);
            Boxes.Add(box);
        }

        /// <summary>ページの本文 (各行の終わりに CR LF)</summary>
        public string Text { get; private set; }

        /// <summary>ページの範囲 (左下の位置と大きさ)</summary>
        public void PageSize(ref double x, ref double y, ref double w, ref double h)
        {
            PdfRectangle bounds = page.CropBox.Bounds;
            x = bounds.Left;
            y = bounds.Bottom;
            w = page.Width;
            h = page.Height;
        }
    }
}
