/*
 * Builds a fixed-size license agreement window whose text names the edition given to the
 * constructor. The OK button starts disabled and follows the agreement checkbox, so it can only be
 * pressed while the box is ticked. Pressing it records the checkbox state in status and closes the
 * window. Cancel, Escape and closing the window all leave status false. Subclasses only pass an
 * edition name, and because the controls are public, a subclass can change them after
 * construction.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace License{
	/**
	 * ライセンス使用許諾ダイアログの共通部分
	 * 許諾文 (textBox1)、同意チェック (checkBox1)、OK / キャンセル。
	 * OK は同意チェックを入れたときだけ押せる。status は同意して OK を押したとき true。
	 */
	public class CLICAgreeDialogBase : Form{
		public TextBox  textBox1;
		public CheckBox checkBox1;
		public Button   buttonOK;
		public Button   buttonCancel;
		/// <summary>
		/// Read after the dialog closes; it is true only when OK was pressed with the box ticked.
		/// </summary>
		public bool     status = false;

		private const string AGREEMENT_TEXT =
			"Software License Agreement - LeafThrough {0}\r\n\r\n" +
			"1. This software is licensed, not sold. You may install and use it on the computers your license covers.\r\n" +
			"2. You may not copy, modify, rent or distribute the software except as this agreement allows.\r\n" +
			"3. The software is provided \"as is\", without warranty of any kind. The maker is not liable for any damage arising from its use.\r\n" +
			"4. An evaluation copy may be used only during the evaluation period.\r\n\r\n" +
			"Tick \"I agree\" and press OK to accept this agreement.";

		public CLICAgreeDialogBase(string inEdition){
			textBox1     = new TextBox();
			checkBox1    = new CheckBox();
			buttonOK     = new Button();
			buttonCancel = new Button();

			textBox1.Multiline  = true;
			textBox1.ReadOnly   = true;
			textBox1.ScrollBars = ScrollBars.Vertical;
			textBox1.Location   = new Point(12, 12);
			textBox1.Size       = new Size(590, 440);
			// {0} in the agreement heading is filled with the edition name, for example "Server
			// Version".
			textBox1.Text       = string.Format(AGREEMENT_TEXT, inEdition);

			checkBox1.Text     = "I agree to the terms of this license agreement.";
			checkBox1.Location = new Point(12, 470);
			checkBox1.Size     = new Size(400, 24);
			// OK stays enabled exactly while the box is ticked, and unticking disables it again.
			checkBox1.CheckedChanged += delegate { buttonOK.Enabled = checkBox1.Checked; };

			buttonOK.Text     = "OK";
			buttonOK.Enabled  = false;
			buttonOK.Location = new Point(429, 520);
			buttonOK.Size     = new Size(80, 25);
			// Close ends the modal dialog, and the caller then reads status.
			buttonOK.Click   += delegate { status = checkBox1.Checked; Close(); };

			buttonCancel.Text     = "Cancel";
			buttonCancel.Location = new Point(522, 520);
			buttonCancel.Size     = new Size(80, 25);
			buttonCancel.Click   += delegate { status = false; Close(); };

			Text            = "License Agreement - LeafThrough " + inEdition;
			ClientSize      = new Size(614, 557);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox     = false;
			MinimizeBox     = false;
			StartPosition   = FormStartPosition.CenterScreen;
			CancelButton    = buttonCancel;
			Controls.AddRange(new Control[]{ textBox1, checkBox1, buttonOK, buttonCancel });
			// Focus starts on the checkbox, so Space ticks it without first tabbing past the
			// read-only text.
			ActiveControl   = checkBox1;
		}
	}
}
