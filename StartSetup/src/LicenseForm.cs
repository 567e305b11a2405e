using System;

namespace StartSetup
{
	/// <summary>
	/// スタンドアロン版 (LeafThrough-Pro) の使用許諾ダイアログ。
	/// 同意チェックを入れて OK を押すと status が true になる。
	/// </summary>
	public class LicenseForm : License.CLICAgreeDialogBase
	{
		public LicenseForm() : base("Standalone Version")
		{
		}
	}
}
