/*
 * Acts for the person at the screen. Run executes the code on a new STA thread with a WinForms
 * timer that calls Answer every 100 ms. After the thread ends, Run rethrows any exception from
 * that code, wrapped.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using License;

namespace StartSetup.Tests
{
	/// <summary>
	/// 利用者の操作の代わり: 開いた使用許諾ダイアログは同意チェックを入れて OK、
	/// ほかのウィンドウ (メッセージボックス) は閉じる。操作は UI スレッドのタイマーから行う。
	/// </summary>
	sealed class User
	{
		public int AgreementsShown;
		public bool OkEnabledBeforeAgreeing;
		public int OtherWindowsClosed;
		/// <summary>キー入力ダイアログに一度だけ入力するキー</summary>
		public string KeyToEnter;

		public T Run<T>(Func<T> action)
		{
			T result = default(T);
			Exception error = null;
			Thread thread = new Thread(() =>
			{
				System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
				timer.Interval = 100;
				timer.Tick += delegate { Answer(); };
				timer.Start();
				try { result = action(); }
				catch (Exception e) { error = e; }
				timer.Dispose();
			});
			// WinForms needs an STA thread, and the timer ticks only while the action runs a
			// message loop, such as a modal dialog.
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			thread.Join();
			if (error != null)
				throw new Exception("UI thread failed", error);
			return result;
		}

		void Answer()
		{
			foreach (Form form in Application.OpenForms)
			{
				CLICAgreeDialogBase agreement = form as CLICAgreeDialogBase;
				if (agreement != null)
				{
					AgreementsShown++;
					OkEnabledBeforeAgreeing |= agreement.buttonOK.Enabled;
					agreement.checkBox1.Checked = true;
					agreement.buttonOK.PerformClick();
				}
				else if (KeyToEnter != null && form.AcceptButton != null)
				{
					foreach (Control control in form.Controls)
						if (control is TextBox)
							control.Text = KeyToEnter;
					KeyToEnter = null;
					form.AcceptButton.PerformClick();
				}
				else
				{
					OtherWindowsClosed++;
					form.Close();
				}
				// One form per tick: clicking or closing changes OpenForms, which the loop must
				// not keep enumerating.
				return;
			}
		}
	}
}
