/*
 * Builds a fixed-size dialog in code that tells the user .NET Framework 3.0 is missing, in
 * Japanese, Chinese or English.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace StartSetup
{
	/// <summary>
	/// .NET Framework 3.0 がインストールされていないことを知らせるダイアログ (ja/zh/en)
	/// </summary>
	public class InstallFramewok3 : Form
	{
		public InstallFramewok3(string languageType)
		{
			Label label = new Label();
			Button buttonOK = new Button();

			// Any other language code, null included, gets the English text.
			if (languageType == "ja")
			{
				label.Text = ".NET Framework 3.0 がインストールされていません。\n.NET Framework 3.0 をインストールしてから起動してください。";
			}
			else if (languageType == "zh")
			{
				label.Text = "未安装 .NET Framework 3.0。\n请安装 .NET Framework 3.0 后再启动。";
			}
			else
			{
				label.Text = ".NET Framework 3.0 is not installed.\nPlease install .NET Framework 3.0 and start the program again.";
			}
			label.SetBounds(12, 12, 396, 60);

			buttonOK.Text = "OK";
			// The button's DialogResult closes a modal ShowDialog call with OK, and AcceptButton
			// lets Enter press that button.
			buttonOK.DialogResult = DialogResult.OK;
			buttonOK.SetBounds(333, 80, 75, 23);

			Text = ".NET Framework 3.0";
			ClientSize = new Size(420, 115);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterScreen;
			AcceptButton = buttonOK;
			Controls.AddRange(new Control[] { label, buttonOK });
		}
	}
}
