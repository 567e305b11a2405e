using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace LeafThrough.SearchByKeyword.ProgressBar
{
	/// <summary>
	/// 検索中の進捗ダイアログ。Value が 100 以上になると閉じる。
	/// キャンセルボタンで登録されたキャンセル関数を呼ぶ。
	/// </summary>
	public class ProgressBar : Form
	{
		/// <summary>
		/// キャンセル時に呼ぶ関数
		/// </summary>
		public delegate void CancelCallbackFunc();

		private System.Windows.Forms.ProgressBar progressBar1 = new System.Windows.Forms.ProgressBar();
		private Button buttonCancel = new Button();
		private CancelCallbackFunc mCancelCallbackFunc = null;

		public ProgressBar()
		{
			ClientSize = new Size(320, 75);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ControlBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;

			progressBar1.SetBounds(12, 12, 296, 20);
			progressBar1.Minimum = 0;
			progressBar1.Maximum = 100;
			buttonCancel.SetBounds(233, 42, 75, 23);
			buttonCancel.Text = CultureInfo.CurrentUICulture.Name.StartsWith("ja") ? "キャンセル" : "Cancel";
			buttonCancel.Click += new EventHandler(buttonCancel_Click);
			Controls.AddRange(new Control[] { progressBar1, buttonCancel });
		}

		/// <summary>
		/// 進捗 (0～100)。100 以上で閉じる。
		/// </summary>
		public int Value
		{
			get { return progressBar1.Value; }
			set
			{
				progressBar1.Value = Math.Max(0, Math.Min(100, value));
				if (value >= 100)
				{
					Close();
				}
			}
		}

		/// <summary>
		/// キャンセル時に呼ぶ関数を登録する。
		/// </summary>
		public void SetCancelCallbackFunc(CancelCallbackFunc inFunc)
		{
			mCancelCallbackFunc = inFunc;
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			if (mCancelCallbackFunc != null)
			{
				mCancelCallbackFunc();
			}
		}
	}
}
