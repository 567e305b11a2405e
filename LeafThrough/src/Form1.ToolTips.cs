/*
 * Replaces the standard ToolStrip tooltips on the toolbar buttons with one owner-drawn ToolTip,
 * toolTip1. MonoToolTipInit moves each button's designer ToolTipText into its Tag and hooks the
 * shared MouseMove and MouseLeave handlers. MouseMove copies a button's text into toolTip1.Tag and
 * shows it under the button. The Popup handler sizes the tip from that Tag, and the Draw handler
 * paints it. toolTipDispObject records which button owns the visible tip, so repeated moves over
 * one button don't re-show it. The file also adds a sticky to the zoomed object, and its Dispose
 * override ends the whole process.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LeafThrough
{
    //==================
    // 本体
    //===================
    public partial class Form1 : Form, LeafThroughPlugIn.IPlugInHost
    {
        //================
        // ツールチップの初期化
        //================
        private void MonoToolTipInit()
        {
            // Without OwnerDraw set, the Draw event below is never raised and the default tooltip
            // look is used.
            toolTip1.OwnerDraw = true;                                              // OwnerDraw 属性を true にする
            // Popup runs before Draw, so the size set there fixes the bounds that the Draw handler
            // paints into.
            toolTip1.Popup += new PopupEventHandler(toolTip1_Popup_1);                  // Popup イベントを登録
            toolTip1.Draw += new DrawToolTipEventHandler(toolTip1_Draw_1);              // Draw イベントを登録

            // 独自ツールチップ登録
            toolStripButtonCompleteOpen.MouseMove += new MouseEventHandler(toolStripButton_MouseMove);
            toolStripButtonCompleteOpen.MouseLeave += new EventHandler(toolStripButton_MouseLeave);
            // Turning off AutoToolTip and emptying ToolTipText keeps the ToolStrip from showing
            // its own tooltip alongside toolTip1.
            toolStripButtonCompleteOpen.AutoToolTip = false;
            // Tag must be read from ToolTipText before the next line clears it. If this method ran
            // a second time, it would copy the now empty text into Tag, and MouseMove would then
            // skip every button.
            toolStripButtonCompleteOpen.Tag = toolStripButtonCompleteOpen.ToolTipText;
            toolStripButtonCompleteOpen.ToolTipText = "";

            // Every button below gets the same five steps, so the MouseMove and MouseLeave
            // handlers can treat all of them alike.
            toolStripButtonUncompleteOpen.MouseMove += new MouseEventHandler(toolStripButton_MouseMove);
            toolStripButtonUncompleteOpen.MouseLeave += new EventHandler(toolStripButton_MouseLeave);
            toolStripButtonUncompleteOpen.AutoToolTip = false;
            toolStripButtonUncompleteOpen.Tag = toolStripButtonUncompleteOpen.ToolTipText;
            toolStripButtonUncompleteOpen.ToolTipText = "";

            toolStripButtonSingleOpen.MouseMove += new MouseEventHandler(toolStripButton_MouseMove);
            toolStripButtonSingleOpen.MouseLeave += new EventHandler(toolStripButton_MouseLeave);
            toolStripButtonSingleOpen.AutoToolTip = false;
            toolStripButtonSingleOpen.Tag = toolStripButtonSingleOpen.ToolTipText;
            toolStripButtonSingleOpen.ToolTipText = "";

            toolStripButtonLeftSideBook.MouseMove += new MouseEventHandler(toolStripButton_MouseMove);
            toolStripButtonLeftSideBook.MouseLeave += new EventHandler(toolStripButton_MouseLeave);
            toolStripButtonLeftSideBook.AutoToolTip = false;
            toolStripButtonLeftSideBook.Tag = toolStripButtonLeftSideBook.ToolTipText;
            toolStripButtonLeftSideBook.ToolTipText = "";

            toolStripButtonRightSideBook.MouseMove += new MouseEventHandler(toolStripButton_MouseMove);
            toolStripButtonRightSideBook.MouseLeave += new EventHandler(toolStripButton_MouseLeave);
            toolStripButtonRightSideBook.AutoToolTip = false;
            toolStripButtonRightSideBook.Tag = toolStripButtonRightSideBook.ToolTipText;
            toolStripButtonRightSideBook.ToolTipText = "";

            toolStripButtonSearch.MouseMove += new MouseEventHandler(toolStripButton_MouseMove);
            toolStripButtonSearch.MouseLeave += new EventHandler(toolStripButton_MouseLeave);
            toolStripButtonSearch.AutoToolTip = false;
            toolStripButtonSearch.Tag = toolStripButtonSearch.ToolTipText;
            toolStripButtonSearch.ToolTipText = "";

            toolStripButtonSearchBack.MouseMove += new MouseEventHandler(toolStripButton_MouseMove);
            toolStripButtonSearchBack.MouseLeave += new EventHandler(toolStripButton_MouseLeave);
            toolStripButtonSearchBack.AutoToolTip = false;
            toolStripButtonSearchBack.Tag = toolStripButtonSearchBack.ToolTipText;
            toolStripButtonSearchBack.ToolTipText = "";

            toolStripButtonSearchNext.MouseMove += new MouseEventHandler(toolStripButton_MouseMove);
            toolStripButtonSearchNext.MouseLeave += new EventHandler(toolStripButton_MouseLeave);
            toolStripButtonSearchNext.AutoToolTip = false;
            toolStripButtonSearchNext.Tag = toolStripButtonSearchNext.ToolTipText;
            toolStripButtonSearchNext.ToolTipText = "";

            toolStripButtonLink.MouseMove += new MouseEventHandler(toolStripButton_MouseMove);
            toolStripButtonLink.MouseLeave += new EventHandler(toolStripButton_MouseLeave);
            toolStripButtonLink.AutoToolTip = false;
            toolStripButtonLink.Tag = toolStripButtonLink.ToolTipText;
            toolStripButtonLink.ToolTipText = "";

            DropDownHelpButton1.MouseMove += new MouseEventHandler(toolStripButton_MouseMove);
            DropDownHelpButton1.MouseLeave += new EventHandler(toolStripButton_MouseLeave);
            DropDownHelpButton1.AutoToolTip = false;
            DropDownHelpButton1.Tag = DropDownHelpButton1.ToolTipText;
            DropDownHelpButton1.ToolTipText = "";

            toolStripButtonZoomUp.MouseMove += new MouseEventHandler(toolStripButton_MouseMove);
            toolStripButtonZoomUp.MouseLeave += new EventHandler(toolStripButton_MouseLeave);
            toolStripButtonZoomUp.AutoToolTip = false;
            toolStripButtonZoomUp.Tag = toolStripButtonZoomUp.ToolTipText;
            toolStripButtonZoomUp.ToolTipText = "";

            toolStripButtonZoomDown.MouseMove += new MouseEventHandler(toolStripButton_MouseMove);
            toolStripButtonZoomDown.MouseLeave += new EventHandler(toolStripButton_MouseLeave);
            toolStripButtonZoomDown.AutoToolTip = false;
            toolStripButtonZoomDown.Tag = toolStripButtonZoomDown.ToolTipText;
            toolStripButtonZoomDown.ToolTipText = "";

            toolStripButtonToRightPageEnd.MouseMove += new MouseEventHandler(toolStripButton_MouseMove);
            toolStripButtonToRightPageEnd.MouseLeave += new EventHandler(toolStripButton_MouseLeave);
            toolStripButtonToRightPageEnd.AutoToolTip = false;
            toolStripButtonToRightPageEnd.Tag = toolStripButtonToRightPageEnd.ToolTipText;
            toolStripButtonToRightPageEnd.ToolTipText = "";

            toolStripButtonFlipRightPage10.MouseMove += new MouseEventHandler(toolStripButton_MouseMove);
            toolStripButtonFlipRightPage10.MouseLeave += new EventHandler(toolStripButton_MouseLeave);
            toolStripButtonFlipRightPage10.AutoToolTip = false;
            toolStripButtonFlipRightPage10.Tag = toolStripButtonFlipRightPage10.ToolTipText;
            toolStripButtonFlipRightPage10.ToolTipText = "";

            toolStripButtonFlipRightPage.MouseMove += new MouseEventHandler(toolStripButton_MouseMove);
            toolStripButtonFlipRightPage.MouseLeave += new EventHandler(toolStripButton_MouseLeave);
            toolStripButtonFlipRightPage.AutoToolTip = false;
            toolStripButtonFlipRightPage.Tag = toolStripButtonFlipRightPage.ToolTipText;
            toolStripButtonFlipRightPage.ToolTipText = "";

            toolStripButtonFlipLeftPage.MouseMove += new MouseEventHandler(toolStripButton_MouseMove);
            toolStripButtonFlipLeftPage.MouseLeave += new EventHandler(toolStripButton_MouseLeave);
            toolStripButtonFlipLeftPage.AutoToolTip = false;
            toolStripButtonFlipLeftPage.Tag = toolStripButtonFlipLeftPage.ToolTipText;
            toolStripButtonFlipLeftPage.ToolTipText = "";

            toolStripButtonFlipLeftPage10.MouseMove += new MouseEventHandler(toolStripButton_MouseMove);
            toolStripButtonFlipLeftPage10.MouseLeave += new EventHandler(toolStripButton_MouseLeave);
            toolStripButtonFlipLeftPage10.AutoToolTip = false;
            toolStripButtonFlipLeftPage10.Tag = toolStripButtonFlipLeftPage10.ToolTipText;
            toolStripButtonFlipLeftPage10.ToolTipText = "";

            toolStripButtonToLeftPageEnd.MouseMove += new MouseEventHandler(toolStripButton_MouseMove);
            toolStripButtonToLeftPageEnd.MouseLeave += new EventHandler(toolStripButton_MouseLeave);
            toolStripButtonToLeftPageEnd.AutoToolTip = false;
            toolStripButtonToLeftPageEnd.Tag = toolStripButtonToLeftPageEnd.ToolTipText;
            toolStripButtonToLeftPageEnd.ToolTipText = "";

            toolStripButtonAutoFlip.MouseMove += new MouseEventHandler(toolStripButton_MouseMove);
            toolStripButtonAutoFlip.MouseLeave += new EventHandler(toolStripButton_MouseLeave);
            toolStripButtonAutoFlip.AutoToolTip = false;
            toolStripButtonAutoFlip.Tag = toolStripButtonAutoFlip.ToolTipText;
            toolStripButtonAutoFlip.ToolTipText = "";

            toolStripButtonAutoFlip2.MouseMove += new MouseEventHandler(toolStripButton_MouseMove);
            toolStripButtonAutoFlip2.MouseLeave += new EventHandler(toolStripButton_MouseLeave);
            toolStripButtonAutoFlip2.AutoToolTip = false;
            toolStripButtonAutoFlip2.Tag = toolStripButtonAutoFlip2.ToolTipText;
            toolStripButtonAutoFlip2.ToolTipText = "";

            toolStripDropDownButtonFlipSpeed.MouseMove += new MouseEventHandler(toolStripButton_MouseMove);
            toolStripDropDownButtonFlipSpeed.MouseLeave += new EventHandler(toolStripButton_MouseLeave);
            toolStripDropDownButtonFlipSpeed.AutoToolTip = false;
            toolStripDropDownButtonFlipSpeed.Tag = toolStripDropDownButtonFlipSpeed.ToolTipText;
            toolStripDropDownButtonFlipSpeed.ToolTipText = "";

            toolStripButtonClose.MouseMove += new MouseEventHandler(toolStripButton_MouseMove);
            toolStripButtonClose.MouseLeave += new EventHandler(toolStripButton_MouseLeave);
            toolStripButtonClose.AutoToolTip = false;
            toolStripButtonClose.Tag = toolStripButtonClose.ToolTipText;
            toolStripButtonClose.ToolTipText = "";

            toolStripButtonPageNum.MouseMove += new MouseEventHandler(toolStripButton_MouseMove);
            toolStripButtonPageNum.MouseLeave += new EventHandler(toolStripButton_MouseLeave);
            toolStripButtonPageNum.AutoToolTip = false;
            toolStripButtonPageNum.Tag = toolStripButtonPageNum.ToolTipText;
            toolStripButtonPageNum.ToolTipText = "";
        }

        //======================
        // ツールチップ用の描画イベント処理
        //======================
        private void toolTip1_Draw_1(object sender, DrawToolTipEventArgs e)
        {
            // With no text in Tag, nothing is painted. Because OwnerDraw is on, the tip is left
            // undrawn.
            if (((ToolTip)sender).Tag == null)
            {
                return;
            }

            using (StringFormat sf = new StringFormat())
            {
                // フォーマットを作成
                sf.Alignment = StringAlignment.Center;            // 中央
                // Centering on both axes within e.Bounds spreads the extra width and height added
                // in the Popup handler evenly around the text.
                sf.LineAlignment = StringAlignment.Center;        // 中段
                sf.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;    // & 記号を非表示
                sf.FormatFlags = StringFormatFlags.NoWrap;        // テキスト折返し（改行）無し

                // 描画
                using (Font font = new Font(fontName, 9.0f))
                {
                    // d is how many pixels are cut off each corner, which turns the rectangle into
                    // an octagon.
                    int d = 2;
                    // The points go clockwise from the upper left edge and are inset 1 pixel. For
                    // bounds (0,0,120,20) they are
                    // (1,3),(1,17),(3,19),(117,19),(119,17),(119,3),(117,1),(3,1).
                    Point[] p = {
                            new Point(e.Bounds.Left + 1, e.Bounds.Top + 1 + d),
                            new Point(e.Bounds.Left + 1, e.Bounds.Bottom - 1 - d),
                            new Point(e.Bounds.Left + 1 + d, e.Bounds.Bottom - 1),
                            new Point(e.Bounds.Right - 1 - d, e.Bounds.Bottom - 1),
                            new Point(e.Bounds.Right - 1, e.Bounds.Bottom - 1 - d),
                            new Point(e.Bounds.Right - 1, e.Bounds.Top + 1 + d),
                            new Point(e.Bounds.Right - 1 - d, e.Bounds.Top + 1),
                            new Point(e.Bounds.Left + 1 + d, e.Bounds.Top + 1)
                            };
                    // The polygon is filled first and outlined afterwards, so the gray border
                    // stays on top of the white fill.
                    e.Graphics.FillPolygon(Brushes.White, p);
                    e.Graphics.DrawPolygon(Pens.Gray, p);

                    // The string is drawn with the same font name and 9-point size that the Popup
                    // handler measured, so the text fits the size chosen there.
                    e.Graphics.DrawString((string)(((ToolTip)sender).Tag), font, Brushes.Black, e.Bounds, sf);
                }
            }
        }

        //===========================
        // ツールチップ ポップアップイベントの移動
        //===========================
        private void toolTip1_Popup_1(object sender, PopupEventArgs e)
        {
            // If Tag is null, e.ToolTipSize keeps the size the ToolTip computed itself.
            if (((ToolTip)sender).Tag == null)
            {
                return;
            }
            using (Font font = new Font(fontName, 9.0f))
            {
                // This measurement must use the same font as the Draw handler. If only one of the
                // two changes, the text gets clipped or badly padded.
                Size s = TextRenderer.MeasureText((string)(((ToolTip)sender).Tag), font);
                // Padding is about two average character widths plus 6 pixels in height. For
                // example, 10 characters measuring 100x14 give 100 + 100/10*2 = 120 by 20.
                // MouseMove only stores a non-empty string, which keeps the divisor above zero.
                e.ToolTipSize = new Size(s.Width + s.Width / ((string)(((ToolTip)sender).Tag)).Length * 2, s.Height + 6);
            }
        }

        //=========================
        // マウスが動いた
        //=========================
        private void toolStripButton_MouseMove(object sender, MouseEventArgs e)
        {
            // The tip is shown again only when the pointer reaches a different button, or when
            // toolTip1.Active is false. Otherwise the constant MouseMove events would restart it
            // on every pixel.
            if (toolTipDispObject != sender || !toolTip1.Active)
            {
                // Buttons whose Tag is null or empty show no tip and leave toolTipDispObject
                // unchanged.
                if (((ToolStripItem)(sender)).Tag != null && ((string)((ToolStripItem)(sender)).Tag).Length > 0)
                {
                    // Storing the sender here is what stops the next MouseMove over the same
                    // button from passing the check above.
                    toolTipDispObject = sender;
                    // The Popup and Draw handlers read their text from toolTip1.Tag, not from the
                    // Show argument, so this must be set before Show.
                    toolTip1.Tag = ((ToolStripItem)(sender)).Tag;
                    // Item Bounds are relative to the ToolStrip. The offset adds the ToolStrip's
                    // position and its Parent's position, which covers exactly two container
                    // levels to reach form coordinates.
                    int px = ((ToolStripItem)(sender)).GetCurrentParent().Bounds.X + ((ToolStripItem)(sender)).GetCurrentParent().Parent.Bounds.X;
                    int py = ((ToolStripItem)(sender)).GetCurrentParent().Bounds.Y + ((ToolStripItem)(sender)).GetCurrentParent().Parent.Bounds.Y;
                    // The tip is anchored at the button's horizontal center and bottom edge, and
                    // it stays for 5000 ms. For example, with a button at X=50, width 24, bottom
                    // 25, a strip at (3,0) and a parent at (0,24), it shows at (65,49).
                    toolTip1.Show((string)(toolTip1.Tag), this, ((ToolStripItem)(sender)).Bounds.X + ((ToolStripItem)(sender)).Bounds.Width / 2 + px, ((ToolStripItem)(sender)).Bounds.Bottom + py, 5000);
                }
            }
        }

        //=========================
        // ツールチップから離れた
        //=========================
        private void toolStripButton_MouseLeave(object sender, EventArgs e)
        {
            // Leaving any hooked button clears the owner, so moving back onto the same button
            // shows the tip again.
            if (toolTipDispObject != null)
            {
                toolTipDispObject = null;
                // The tip is hidden for this form, the same window that MouseMove passed to Show.
                toolTip1.Hide(this);
            }
        }

        /// <summary>
        /// Places a sticky on the current zoom object. If there is no zoom object, or neither probe
        /// point is inside it, nothing is added.
        /// </summary>
        private void toolStripButtonAddSticky_Click(object sender, EventArgs e)
        {
            DSXObject obj = fastMultiViewerControl1.getZoomObject();
            if (obj != null)
            {
                Rectangle r = obj.GetArea();
                // The first probe point is a quarter of the way across the object's area, at half
                // its height. For an area (100,50,400,300), this is (200,200).
                Point p = new Point(r.Left + r.Width / 4, r.Top + r.Height / 2);
                if (obj.IsInside(p) != DSXObject.InsidePosition.Out)
                {
                    fastMultiViewerControl1.AddSticky(p);
                }
                else
                {
                    // The fallback point is three quarters of the way across. For the same area,
                    // it is (100 + 400*3/4, 200) = (400,200).
                    p = new Point(r.Left + r.Width * 3 / 4, r.Top + r.Height / 2);
                    if (obj.IsInside(p) != DSXObject.InsidePosition.Out)
                    {
                        fastMultiViewerControl1.AddSticky(p);
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            /*
             * リーフスルービューワ、DSXファイル、スレッド等を終了させた上で、
             * リーフスルービューワのプロセスを終了させます。
             * こうしないと、リーフスルービューワからWebブラウザなどを起動後
             * 閉じた時にリーフスルービューワのプロセスが残ってしまいます。
             */
            if (fastMultiViewerControl1 != null)
            {
                // The viewer control is shut down before its worker thread is stopped and before
                // the components are disposed.
                fastMultiViewerControl1.EndProcess();
            }
            if (threadDoFastMultiViewerControlFunc != null)
            {
                // The thread field may be null if the worker was never started, so it is aborted
                // only when present.
                threadDoFastMultiViewerControlFunc.Abort();
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base disposal runs before the process is ended, so the form's handles are
            // released first.
            base.Dispose(disposing);
            // After this step the process ends, so any code the caller placed after disposing the
            // form does not run.
            System.Diagnostics.Process p = System.Diagnostics.Process.GetCurrentProcess();
            p.Kill();
            Environment.Exit(0);
        }
    }
}
