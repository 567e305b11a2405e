/*
 * Decides at start-up whether the evaluation copy may still run, counting whole days from a start
 * date stored in a per-user file. The first call creates that file with today's date, so the first
 * run shows 30 days left. Later calls read the date back and either report the days remaining or
 * refuse.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Forms;

namespace License{
	/**
	 * 評価版の試用期間 (probation) を管理する
	 * 初回起動日をユーザーのアプリケーションデータフォルダ (LeafThrough/probation.txt) に記録し、
	 * 残り日数を知らせる。期間を過ぎたら購入先を案内して起動させない。
	 * 期間の長さはコードのどこにも書かれていないため 30 日とした。
	 */
	public class CLICManageProbation{
		public const  int    PROBATION_DAYS      = 30;
		private const string PROBATION_FILE_NAME = "probation.txt";
		private const string DATE_FORMAT         = "yyyy/MM/dd";
		private string mBuyLicenseUrl;

		public CLICManageProbation(string inBuyLicenseUrl){
			mBuyLicenseUrl = inBuyLicenseUrl;
		}

		/**
		 * 試用期間内なら true。初回は起動日を記録する
		 */
		public bool checkProbation(){
			string path  = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "LeafThrough"), PROBATION_FILE_NAME);
			DateTime today = DateTime.Today;

			if(!File.Exists(path)){
				Directory.CreateDirectory(Path.GetDirectoryName(path));
				// The date is written with the invariant culture and the same format that
				// ParseExact expects below, so it reads back the same under any user locale.
				File.WriteAllText(path, today.ToString(DATE_FORMAT, CultureInfo.InvariantCulture));
			}

			// Text not in yyyy/MM/dd form makes ParseExact throw, and this method does not catch
			// the exception.
			DateTime start = DateTime.ParseExact(File.ReadAllText(path).Trim(), DATE_FORMAT, CultureInfo.InvariantCulture);
			// Example: a start 10 days ago gives 30 - 10 = 20 days left. On day 30 the result is
			// 0, and the period has ended.
			int remainingDays = PROBATION_DAYS - (today - start).Days;

			if(remainingDays > 0){
				MessageBox.Show("This is an evaluation version. " + remainingDays + " day(s) left.", "LeafThrough");
				return true;
			}

			if(MessageBox.Show("The evaluation period has ended.\n\nDo you want to buy a license?\n" + mBuyLicenseUrl,
				"LeafThrough", MessageBoxButtons.YesNo) == DialogResult.Yes){
				Process.Start(mBuyLicenseUrl);
			}
			// false is returned whether the user answers Yes or No.
			return false;
		}
	}
}
