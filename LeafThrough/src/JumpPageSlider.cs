/*
 * A small tool window that moves the viewer's zoomed document to the page chosen on a slider and
 * keeps its title showing the current page. The viewer passed to the constructor is held for the
 * window's life, and each call looks the zoomed document up again. Update closes the window as
 * soon as the viewer has no zoomed document. Closing clears Form1.jumpPageSlider.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LeafThrough
{
    /// <summary>
    /// 拡大表示中の文書のページをスライダーで指定して移動するウィンドウ。
    /// 閉じると Form1.jumpPageSlider を空にする。
    /// </summary>
    public class JumpPageSlider : Form
    {
        private TrackBar trackBarPage = new TrackBar();
        private FastMultiViewerControl mViewer;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="inViewer">拡大表示中の文書を持つビューア</param>
        public JumpPageSlider(FastMultiViewerControl inViewer)
        {
            mViewer = inViewer;

            Text = "ページ移動";
            ClientSize = new Size(400, 50);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;

            trackBarPage.SetBounds(12, 5, 376, 40);
            trackBarPage.Minimum = 1;
            // Math.Max keeps the range at least 1..1, so a document that reports 0 pages still
            // gives a usable slider.
            trackBarPage.Maximum = Math.Max(1, mViewer.getZoomObject().GetTotalPageNum());
            trackBarPage.Scroll += new EventHandler(trackBarPage_Scroll);
            Controls.Add(trackBarPage);

            // Clearing the static reference on close lets the next request build a fresh slider.
            FormClosed += delegate { Form1.jumpPageSlider = null; };
        }

        /// <summary>
        /// スライダーの位置のページへ移動する。
        /// </summary>
        private void trackBarPage_Scroll(object sender, EventArgs e)
        {
            // Looked up again on every scroll because zooming may have ended since the window
            // opened; with null no flip is made and the Update below closes the window.
            DSXObject obj = mViewer.getZoomObject();
            if (obj != null)
            {
                mViewer.FlipToPage(obj, trackBarPage.Value);
            }
            Update();
        }

        /// <summary>
        /// スライダーのゲージが伸びないので、タイトルに表示中のページを出す(Form1 のタイマーから)。
        /// 拡大表示が終わっていれば閉じる。
        /// </summary>
        public new void Update()
        {
            // This method hides Control.Update with new, so only calls made through a
            // JumpPageSlider reference run this check; calls made through a Form or Control
            // reference go straight to base.Update.
            DSXObject obj = mViewer.getZoomObject();
            if (obj == null)
            {
                Close();
                return;
            }
            Text = "ページ移動  " + mViewer.GetPageExpressionString(obj);
            base.Update();
        }
    }
}
