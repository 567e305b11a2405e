// 代替: 外部ライセンスエンジン「SLL」(サーバー版ライセンスの SDK, License.SLLCore)。
// 本物はこの環境では入手できない。このマシンには SLL のライセンスが何も入っていない
// ものとして答える: サーバー版としてのインストールなし、ライセンスなし、オプションライセンスなし。
// 呼び出し元 (008 StartSetupParam, 005 Program) が使うメンバーだけを持つ。
using System;

namespace License
{
	public class SLLCore
	{
		/// <summary>ライセンスの状態</summary>
		public enum LicenseMode { NoLicense, TrialMode, LicenseExists_Class };

		/// <summary>CheckLicense の戻り値: ライセンスなし (005 Program.cs の MS_NO_LICENSE)</summary>
		public const int ERROR_NO_LICENSE = -1;

		/// <summary>GetRemainingDays の戻り値: 残り日数を表示しない</summary>
		public const int NO_REMAINING_DAYS = -1;

		/// <summary>このマシンに入っている SLL ライセンス (代替では常にない)</summary>
		private readonly LicenseMode mMode = LicenseMode.NoLicense;

		/// <summary>サーバー版としてインストールされているか (ライセンスがなければ false)</summary>
		public bool IsInstalledAsSeverVersion()
		{
			return mMode == LicenseMode.LicenseExists_Class;
		}

		/// <summary>ライセンスの状態を返す</summary>
		public LicenseMode GetLicenseMode()
		{
			return mMode;
		}

		/// <summary>ライセンスを確認する。0:正常 / -1:ライセンスなし</summary>
		public int CheckLicense()
		{
			return mMode == LicenseMode.LicenseExists_Class ? 0 : ERROR_NO_LICENSE;
		}

		/// <summary>オプション (例 "CAD") のライセンスがあるか</summary>
		public bool CheckOptionLicense(string option)
		{
			return false;
		}

		/// <summary>試用期間の残り日数。試用中でなければ -1 (表示しない)</summary>
		public int GetRemainingDays(bool inDays)
		{
			return NO_REMAINING_DAYS;
		}
	}
}
