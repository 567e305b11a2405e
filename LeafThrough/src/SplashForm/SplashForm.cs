/*
 * Builds a borderless, always-on-top 400×200 white window, centred on screen and kept off the
 * taskbar. A label filling the whole client area shows the product name and version on two lines
 * in large centred text.
 */
using System.Drawing;
using System.Windows.Forms;

namespace LeafThrough.SplashForm
{
    /// <summary>
    /// 起動中に表示するスプラッシュ画面 (製品名とバージョン)。
    /// </summary>
    class SplashForm : Form
    {
        private Label labelTitle = new Label();

        public SplashForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
            ClientSize = new Size(400, 200);
            BackColor = Color.White;

            labelTitle.Dock = DockStyle.Fill;
            labelTitle.TextAlign = ContentAlignment.MiddleCenter;
            labelTitle.Font = new Font(FontFamily.GenericSansSerif, 20f);
            labelTitle.Text = Application.ProductName + "\n" + Application.ProductVersion;
            Controls.Add(labelTitle);
        }
    }
}
