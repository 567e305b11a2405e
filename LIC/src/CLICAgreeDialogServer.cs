/*
 * Agreement dialog for the Server Version. Setting OnlySee to true hides the checkbox and Cancel
 * and enables OK, turning the dialog into a read-only view.
 */
using System;

namespace License{
	/**
	 * サーバー版の使用許諾ダイアログ
	 */
	public class CLICAgreeDialogServer : CLICAgreeDialogBase{
		public CLICAgreeDialogServer() : base("Server Version"){
		}

		/**
		 * 許諾文を見るだけ (同意チェックなし、OK で閉じるだけ。status は変わらない)
		 */
		public bool OnlySee{
			set{
				checkBox1.Visible    = !value;
				buttonCancel.Visible = !value;
				buttonOK.Enabled     = value || checkBox1.Checked;
			}
		}
	}
}
