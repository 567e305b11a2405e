/*
 * Shows and edits a batch schedule: an every-day window, one window per weekday and three windows
 * on specific dates, each with an enable check box and start/end hours and minutes. The
 * constructor builds the controls and then calls Read, which parses the string from
 * StartSetupParam.getBatchParams into those controls. The OK button calls Save, which writes the
 * controls back into the same format, passes it to setBatchParams and then calls writeParam.
 * IsProcessingTime reads the live control values each time it is called and reports whether the
 * current moment falls inside any enabled window. A window whose end comes before its start runs
 * past midnight, so the previous day's settings are also checked for the early-morning part.
 */
using System;

using System.Windows.Forms;

using StartSetup;


namespace PreviewCreator
{
	public class BatchSetUp : System.Windows.Forms.Form
	{

		/// <summary>
		/// Settings object supplied by the caller: Read takes the schedule string from it, and Save
		/// puts the new string back and asks it to persist.
		/// </summary>
		private StartSetupParam mStartSetup;

		/// <summary>
		/// InitializeComponent has to run before Read, because Read writes straight into the
		/// controls. Read's result is ignored here, so a parse error leaves the form partly loaded:
		/// controls set before the exception keep their new values, and the rest keep their
		/// designer defaults.
		/// </summary>
		public BatchSetUp (StartSetupParam startSetup)
		{
			// Windows フォーム デザイナ サポートに必要です。
			InitializeComponent();

			mStartSetup = startSetup;
			Read();
		}
		
		/// <summary>
		/// Checks in a fixed order and returns true at the first match: the every-day window, then
		/// today's weekday together with the overnight tail of the previous weekday, then the three
		/// dated windows. The weekday and every-day checks work on whole minutes only, because the
		/// seconds of now are dropped when hour and minute are taken.
		/// </summary>
		public bool IsProcessingTime()
		{
			DateTime now = DateTime.Now; int hour = now.Hour; int minute = now.Minute;

			// CheckBeforeTime catches the after-midnight part of an every-day window that started
			// the evening before. CheckTime covers the window that starts today.
			if (checkBox_EveryDay.Checked == true){
				if (CheckBeforeTime(numericUpDown_EveryDayH1.Value,numericUpDown_EveryDayM1.Value,
					numericUpDown_EveryDayH2.Value,numericUpDown_EveryDayM2.Value,hour,minute)) return true;
				if (CheckTime(numericUpDown_EveryDayH1.Value,numericUpDown_EveryDayM1.Value,
					numericUpDown_EveryDayH2.Value,numericUpDown_EveryDayM2.Value,hour,minute)) return true;
			}
			// Each case first tests the previous weekday's settings with CheckBeforeTime, then
			// today's with CheckTime. Example: Friday is enabled for 22:00–02:00 and it is
			// Saturday 01:30. The Saturday case passes Friday's values, 22*60+0=1320 > 2*60+0=120,
			// and 01:30 lies between 00:00 and 02:00, so the result is true.
			switch (now.DayOfWeek){
				// Monday's tail check uses the Sunday controls, so a Sunday overnight window
				// carries into Monday morning.
				case DayOfWeek.Monday:
					if (checkBox_Sun.Checked == true){
						if (CheckBeforeTime(numericUpDown_SunH1.Value,numericUpDown_SunM1.Value,
							numericUpDown_SunH2.Value,numericUpDown_SunM2.Value,hour,minute)) return true;
					}
					if (checkBox_Mon.Checked == true){
						if (CheckTime(numericUpDown_MonH1.Value,numericUpDown_MonM1.Value,
							numericUpDown_MonH2.Value,numericUpDown_MonM2.Value,hour,minute)) return true;

					}
					break;
				case DayOfWeek.Tuesday:
					if (checkBox_Mon.Checked == true){
						if (CheckBeforeTime(numericUpDown_MonH1.Value,numericUpDown_MonM1.Value,
							numericUpDown_MonH2.Value,numericUpDown_MonM2.Value,hour,minute)) return true;
					}
					if (checkBox_Tue.Checked == true){
						if (CheckTime(numericUpDown_TueH1.Value,numericUpDown_TueM1.Value,
							numericUpDown_TueH2.Value,numericUpDown_TueM2.Value,hour,minute)) return true;

					}
					break;
				case DayOfWeek.Wednesday:
					if (checkBox_Tue.Checked == true){
						if (CheckBeforeTime(numericUpDown_TueH1.Value,numericUpDown_TueM1.Value,
							numericUpDown_TueH2.Value,numericUpDown_TueM2.Value,hour,minute)) return true;
					}
					if (checkBox_Wed.Checked == true){
						if (CheckTime(numericUpDown_WedH1.Value,numericUpDown_WedM1.Value,
							numericUpDown_WedH2.Value,numericUpDown_WedM2.Value,hour,minute)) return true;

					}
					break;
				case DayOfWeek.Thursday:
					if (checkBox_Wed.Checked == true){
						if (CheckBeforeTime(numericUpDown_WedH1.Value,numericUpDown_WedM1.Value,
							numericUpDown_WedH2.Value,numericUpDown_WedM2.Value,hour,minute)) return true;
					}
					if (checkBox_Thu.Checked == true){
						if (CheckTime(numericUpDown_ThuH1.Value,numericUpDown_ThuM1.Value,
							numericUpDown_ThuH2.Value,numericUpDown_ThuM2.Value,hour,minute)) return true;

					}
					break;
				case DayOfWeek.Friday:
					if (checkBox_Thu.Checked == true){
						if (CheckBeforeTime(numericUpDown_ThuH1.Value,numericUpDown_ThuM1.Value,
							numericUpDown_ThuH2.Value,numericUpDown_ThuM2.Value,hour,minute)) return true;
					}
					if (checkBox_Fri.Checked == true){
						if (CheckTime(numericUpDown_FriH1.Value,numericUpDown_FriM1.Value,
							numericUpDown_FriH2.Value,numericUpDown_FriM2.Value,hour,minute)) return true;

					}
					break;
				case DayOfWeek.Saturday:
					if (checkBox_Fri.Checked == true){
						if (CheckBeforeTime(numericUpDown_FriH1.Value,numericUpDown_FriM1.Value,
							numericUpDown_FriH2.Value,numericUpDown_FriM2.Value,hour,minute)) return true;
					}
					if (checkBox_Sat.Checked == true){
						if (CheckTime(numericUpDown_SatH1.Value,numericUpDown_SatM1.Value,
							numericUpDown_SatH2.Value,numericUpDown_SatM2.Value,hour,minute)) return true;

					}
					break;
				case DayOfWeek.Sunday:
					if (checkBox_Sat.Checked == true){
						if (CheckBeforeTime(numericUpDown_SatH1.Value,numericUpDown_SatM1.Value,
							numericUpDown_SatH2.Value,numericUpDown_SatM2.Value,hour,minute)) return true;
					}
					if (checkBox_Sun.Checked == true){
						if (CheckTime(numericUpDown_SunH1.Value,numericUpDown_SunM1.Value,
							numericUpDown_SunH2.Value,numericUpDown_SunM2.Value,hour,minute)) return true;

					}
					break;
			}
			// Dated windows are compared against the full DateTime now, date and seconds included,
			// through CheckDayTime rather than the minute-only helpers.
			if (checkBox_Day1.Checked == true){
				if (CheckDayTime(numericUpDown_Day1H1.Value,numericUpDown_Day1M1.Value,
					numericUpDown_Day1H2.Value,numericUpDown_Day1M2.Value,
					dateTimePicker_Day1.Value.Year,
					dateTimePicker_Day1.Value.Month,
					dateTimePicker_Day1.Value.Day,now)) return true;
			}
			if (checkBox_Day2.Checked == true){
				if (CheckDayTime(numericUpDown_Day2H1.Value,numericUpDown_Day2M1.Value,
					numericUpDown_Day2H2.Value,numericUpDown_Day2M2.Value,
					dateTimePicker_Day2.Value.Year,
					dateTimePicker_Day2.Value.Month,
					dateTimePicker_Day2.Value.Day,now)) return true;
			}
			if (checkBox_Day3.Checked == true){
				if (CheckDayTime(numericUpDown_Day3H1.Value,numericUpDown_Day3M1.Value,
					numericUpDown_Day3H2.Value,numericUpDown_Day3M2.Value,
					dateTimePicker_Day3.Value.Year,
					dateTimePicker_Day3.Value.Month,
					dateTimePicker_Day3.Value.Day,now)) return true;
			}
			return false;
		}
		//DATE 
		private bool CheckDayTime(decimal h1, decimal m1, decimal h2, decimal m2,
			int year, int month, int day, DateTime now)
		{

			// A strict < sends equal start and end to the overnight branch. There the window runs
			// from the start time to 23:59:59 on the given date, then from 00:00 to the end time
			// on the following day. Example: 10:00–10:00 on a date covers 10:00 that day through
			// 10:00 the next day. In the normal branch the end is built with seconds 0, so with an
			// end of 12:30, a now of 12:30:30 falls outside.
			if(h1 * 60 + m1 < h2 * 60 + m2){
				DateTime date1 = new DateTime(year,month,day,Convert.ToInt32(h1),
					Convert.ToInt32(m1),0);
				DateTime date2 = new DateTime(year,month,day,Convert.ToInt32(h2),
					Convert.ToInt32(m2),0);
				if(date1 <= now && now <= date2) return true;
			}else{
				DateTime date1 = new DateTime(year,month,day,Convert.ToInt32(h1),
					Convert.ToInt32(m1),0);
				DateTime date2 = new DateTime(year,month,day,23,59,59);
				if(date1 <= now && now <= date2) return true;
				// AddDays handles month and year rollover before the date parts are taken apart.
				// For example, December 31 becomes January 1 of the next year.
				DateTime nextDay = date1.AddDays(1);
				DateTime date1t = new DateTime(nextDay.Year,nextDay.Month,nextDay.Day,0,0,0);
				DateTime date2t = new DateTime(nextDay.Year,nextDay.Month,nextDay.Day,Convert.ToInt32(h2),
					Convert.ToInt32(m2),0);
				if(date1t <= now && now <= date2t) return true;

			}
			return false;
		}
		//TIME
		private bool CheckTime(decimal h1, decimal m1, decimal h2, decimal m2, int hour, int minute)
		{
			// All three DateTimes share one fixed date, so only their time of day is compared.
			// Both bounds are inclusive: for 09:00–17:30, a time of 17:30 returns true and 17:31
			// returns false. The <= means equal start and end form a one-minute window. In the
			// overnight case below, 22:00–02:00 at 23:15 gives 1395 >= 1320, which is true. At
			// 01:00 it is false here; that time is covered by CheckBeforeTime when the following
			// day is checked.
			if(h1 * 60 + m1 <= h2 * 60 + m2){
				DateTime d1 = new DateTime(2011,1,3,Convert.ToInt32(h1),Convert.ToInt32(m1),0);
				DateTime d2 = new DateTime(2011,1,3,Convert.ToInt32(h2),Convert.ToInt32(m2),0);
				DateTime current = new DateTime(2011,1,3,hour,minute,0);
				if(d1 <= current && current <= d2)return true;
			}else if(hour * 60 + minute >= h1 * 60 + m1) return true;	// 日をまたぐ時間帯の、その日の夜の部分
			return false;
		}
		/// <summary>
		/// Acts only on overnight windows (start later than end) and is true from 00:00 up to and
		/// including the end minute. When start equals end it returns false, because CheckTime
		/// treats that case as a same-day window.
		/// </summary>
		private bool CheckBeforeTime(decimal h1, decimal m1, decimal h2, decimal m2, int hour, int minute)
		{
			if(h1 * 60 + m1 > h2 * 60 + m2){
				DateTime d1 = new DateTime(2011,1,3,0,0,0);
				DateTime d2 = new DateTime(2011,1,3,Convert.ToInt32(h2),Convert.ToInt32(m2),0);
				DateTime current = new DateTime(2011,1,3,hour,minute,0);
				if(d1 <= current && current <= d2)return true;
			}
			return false;
		}

		/// <summary>
		/// If Save fails, the dialog stays open after the error message, so the user's edits are
		/// not lost. It closes only after a successful save.
		/// </summary>
		private void button_OK_Click(object sender, System.EventArgs e)
		{
			if (Save() == false){
				MessageBox.Show("バッチ設定を保存できませんでした。", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			Close();
		}

		/// <summary>
		/// Closes without calling Save, so nothing is passed to setBatchParams or writeParam.
		/// </summary>
		private void button_Cancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}
		/// <summary>
		/// Splitting on both '|' and ':' with RemoveEmptyEntries turns the string into one flat
		/// token list. Each keyword is followed by a fixed number of values: 5 for EveryDay and the
		/// weekdays (flag, H1, M1, H2, M2), and 8 for Day1–Day3, which add year, month and day.
		/// Example: "|Mon:True:22:0:2:0" becomes ["Mon","True","22","0","2","0"]. Tokens that match
		/// no case are stepped over one at a time. Any exception returns false, and controls
		/// already assigned keep their new values. This includes too few tokens, non-numeric text,
		/// a value outside a control's range or an invalid date.
		/// </summary>
		private bool Read(){
			try{
				string s = mStartSetup.getBatchParams();
				string[] strParams = s.Split(new Char []{'|',':'},StringSplitOptions.RemoveEmptyEntries);
				for(int i = 0; i < strParams.Length; i++){
					switch(strParams[i]){
						case "EveryDay":
							// A box is checked only when the token is exactly "True", which is
							// what Save produces when it concatenates a bool. Any other text
							// leaves it unchecked.
							checkBox_EveryDay.Checked = strParams[i+1] == "True";
							// NumericUpDown raises an exception when given a value above its
							// Maximum (23 for hours, 59 for minutes in InitializeComponent), so an
							// out-of-range stored value ends Read through the catch.
							numericUpDown_EveryDayH1.Value = Convert.ToInt32(strParams[i+2]);
							numericUpDown_EveryDayM1.Value = Convert.ToInt32(strParams[i+3]);
							numericUpDown_EveryDayH2.Value = Convert.ToInt32(strParams[i+4]);
							numericUpDown_EveryDayM2.Value = Convert.ToInt32(strParams[i+5]);
							// Together with the loop's i++, this lands i on the keyword after the
							// five values.
							i += 5;
							break;
						case "Mon":
							checkBox_Mon.Checked = strParams[i+1] == "True";
							numericUpDown_MonH1.Value = Convert.ToInt32(strParams[i+2]);
							numericUpDown_MonM1.Value = Convert.ToInt32(strParams[i+3]);
							numericUpDown_MonH2.Value = Convert.ToInt32(strParams[i+4]);
							numericUpDown_MonM2.Value = Convert.ToInt32(strParams[i+5]);
							i += 5;
							break;
						case "Tue":
							checkBox_Tue.Checked = strParams[i+1] == "True";
							numericUpDown_TueH1.Value = Convert.ToInt32(strParams[i+2]);
							numericUpDown_TueM1.Value = Convert.ToInt32(strParams[i+3]);
							numericUpDown_TueH2.Value = Convert.ToInt32(strParams[i+4]);
							numericUpDown_TueM2.Value = Convert.ToInt32(strParams[i+5]);
							i += 5;
							break;
						case "Wed":
							checkBox_Wed.Checked = strParams[i+1] == "True";
							numericUpDown_WedH1.Value = Convert.ToInt32(strParams[i+2]);
							numericUpDown_WedM1.Value = Convert.ToInt32(strParams[i+3]);
							numericUpDown_WedH2.Value = Convert.ToInt32(strParams[i+4]);
							numericUpDown_WedM2.Value = Convert.ToInt32(strParams[i+5]);
							i += 5;
							break;
						case "Thu":
							checkBox_Thu.Checked = strParams[i+1] == "True";
							numericUpDown_ThuH1.Value = Convert.ToInt32(strParams[i+2]);
							numericUpDown_ThuM1.Value = Convert.ToInt32(strParams[i+3]);
							numericUpDown_ThuH2.Value = Convert.ToInt32(strParams[i+4]);
							numericUpDown_ThuM2.Value = Convert.ToInt32(strParams[i+5]);
							i += 5;
							break;
						case "Fri":
							checkBox_Fri.Checked = strParams[i+1] == "True";
							numericUpDown_FriH1.Value = Convert.ToInt32(strParams[i+2]);
							numericUpDown_FriM1.Value = Convert.ToInt32(strParams[i+3]);
							numericUpDown_FriH2.Value = Convert.ToInt32(strParams[i+4]);
							numericUpDown_FriM2.Value = Convert.ToInt32(strParams[i+5]);
							i += 5;
							break;
						case "Sat":
							checkBox_Sat.Checked = strParams[i+1] == "True";
							numericUpDown_SatH1.Value = Convert.ToInt32(strParams[i+2]);
							numericUpDown_SatM1.Value = Convert.ToInt32(strParams[i+3]);
							numericUpDown_SatH2.Value = Convert.ToInt32(strParams[i+4]);
							numericUpDown_SatM2.Value = Convert.ToInt32(strParams[i+5]);
							i += 5;
							break;
						case "Sun":
							checkBox_Sun.Checked = strParams[i+1] == "True";
							numericUpDown_SunH1.Value = Convert.ToInt32(strParams[i+2]);
							numericUpDown_SunM1.Value = Convert.ToInt32(strParams[i+3]);
							numericUpDown_SunH2.Value = Convert.ToInt32(strParams[i+4]);
							numericUpDown_SunM2.Value = Convert.ToInt32(strParams[i+5]);
							i += 5;
							break;
						case "Day1":
							checkBox_Day1.Checked = strParams[i+1] == "True";
							numericUpDown_Day1H1.Value = Convert.ToInt32(strParams[i+2]);
							numericUpDown_Day1M1.Value = Convert.ToInt32(strParams[i+3]);
							numericUpDown_Day1H2.Value = Convert.ToInt32(strParams[i+4]);
							numericUpDown_Day1M2.Value = Convert.ToInt32(strParams[i+5]);
							// DateTimePicker receives a date at midnight. Only its Year, Month and
							// Day are used later, by IsProcessingTime and Save.
							dateTimePicker_Day1.Value = new DateTime(Convert.ToInt32(strParams[i+6]),
								Convert.ToInt32(strParams[i+7]),
								Convert.ToInt32(strParams[i+8]));
							// Skips the flag, four time fields and three date fields, so the
							// loop's i++ reaches the next keyword.
							i += 8;
							break;
						case "Day2":
							checkBox_Day2.Checked = strParams[i+1] == "True";
							numericUpDown_Day2H1.Value = Convert.ToInt32(strParams[i+2]);
							numericUpDown_Day2M1.Value = Convert.ToInt32(strParams[i+3]);
							numericUpDown_Day2H2.Value = Convert.ToInt32(strParams[i+4]);
							numericUpDown_Day2M2.Value = Convert.ToInt32(strParams[i+5]);
							dateTimePicker_Day2.Value = new DateTime(Convert.ToInt32(strParams[i+6]),
								Convert.ToInt32(strParams[i+7]),
								Convert.ToInt32(strParams[i+8]));
							i += 8;
							break;
						case "Day3":
							checkBox_Day3.Checked = strParams[i+1] == "True";
							numericUpDown_Day3H1.Value = Convert.ToInt32(strParams[i+2]);
							numericUpDown_Day3M1.Value = Convert.ToInt32(strParams[i+3]);
							numericUpDown_Day3H2.Value = Convert.ToInt32(strParams[i+4]);
							numericUpDown_Day3M2.Value = Convert.ToInt32(strParams[i+5]);
							dateTimePicker_Day3.Value = new DateTime(Convert.ToInt32(strParams[i+6]),
								Convert.ToInt32(strParams[i+7]),
								Convert.ToInt32(strParams[i+8]));
							i += 8;
							break;
					}
				}

			}catch{
				return false;
			}
			return true;
		}
		/// <summary>
		/// Builds the string in exactly the token order and counts that Read expects, so a change
		/// to either method must be mirrored in the other. The leading '|' and the closing one
		/// after Day3 produce empty entries, which Read drops. Dates are written as year:month:day
		/// with no time.
		/// </summary>
		public bool Save()
		{
			try{
				string  wBuf ;
				// Concatenating a bool gives "True" or "False", and concatenating a decimal Value
				// gives its text form. Both are parsed back by Read.
				wBuf = "|EveryDay:" + checkBox_EveryDay.Checked + ":" +
					numericUpDown_EveryDayH1.Value + ":" +
					numericUpDown_EveryDayM1.Value + ":" +
					numericUpDown_EveryDayH2.Value + ":" +
					numericUpDown_EveryDayM2.Value;
				wBuf += "|Mon:" + checkBox_Mon.Checked + ":" + numericUpDown_MonH1.Value + ":" + numericUpDown_MonM1.Value + ":" + numericUpDown_MonH2.Value + ":" + numericUpDown_MonM2.Value;
				wBuf += "|Tue:" + checkBox_Tue.Checked + ":" + numericUpDown_TueH1.Value + ":" + numericUpDown_TueM1.Value + ":" + numericUpDown_TueH2.Value + ":" + numericUpDown_TueM2.Value;
				wBuf += "|Wed:" + checkBox_Wed.Checked + ":" + numericUpDown_WedH1.Value + ":" + numericUpDown_WedM1.Value + ":" + numericUpDown_WedH2.Value + ":" + numericUpDown_WedM2.Value;
				wBuf += "|Thu:" + checkBox_Thu.Checked + ":" + numericUpDown_ThuH1.Value + ":" + numericUpDown_ThuM1.Value + ":" + numericUpDown_ThuH2.Value + ":" + numericUpDown_ThuM2.Value;
				wBuf += "|Fri:" + checkBox_Fri.Checked + ":" + numericUpDown_FriH1.Value + ":" + numericUpDown_FriM1.Value + ":" + numericUpDown_FriH2.Value + ":" + numericUpDown_FriM2.Value;
				wBuf += "|Sat:" + checkBox_Sat.Checked + ":" + numericUpDown_SatH1.Value + ":" + numericUpDown_SatM1.Value + ":" + numericUpDown_SatH2.Value + ":" + numericUpDown_SatM2.Value;
				wBuf += "|Sun:" + checkBox_Sun.Checked + ":" + numericUpDown_SunH1.Value + ":" + numericUpDown_SunM1.Value + ":" + numericUpDown_SunH2.Value + ":" + numericUpDown_SunM2.Value;
				wBuf += "|Day1:" + checkBox_Day1.Checked + ":" + numericUpDown_Day1H1.Value + ":" + numericUpDown_Day1M1.Value + ":" + numericUpDown_Day1H2.Value + ":" + numericUpDown_Day1M2.Value + ":" + dateTimePicker_Day1.Value.Year + ":" + dateTimePicker_Day1.Value.Month + ":" + dateTimePicker_Day1.Value.Day ;
				wBuf += "|Day2:" + checkBox_Day2.Checked + ":" + numericUpDown_Day2H1.Value + ":" + numericUpDown_Day2M1.Value + ":" + numericUpDown_Day2H2.Value + ":" + numericUpDown_Day2M2.Value + ":" + dateTimePicker_Day2.Value.Year + ":" + dateTimePicker_Day2.Value.Month + ":" + dateTimePicker_Day2.Value.Day ;
				wBuf += "|Day3:" + checkBox_Day3.Checked + ":" + numericUpDown_Day3H1.Value + ":" + numericUpDown_Day3M1.Value + ":" + numericUpDown_Day3H2.Value + ":" + numericUpDown_Day3M2.Value +	":" + dateTimePicker_Day3.Value.Year + ":" + dateTimePicker_Day3.Value.Month + ":" + dateTimePicker_Day3.Value.Day + "|";
				// The new string is given to the settings object before persisting, so it already
				// holds the edits even when writeParam then reports failure.
				mStartSetup.setBatchParams(wBuf);
				// A false result from writeParam, or any exception raised while building or
				// storing, makes Save return false. button_OK_Click then keeps the dialog open.
				if (mStartSetup.writeParam() == false) return false;
			}catch{
				return false;
			}
			return true;
		}
		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// IsProcessingTime, Read and Save all read these controls directly by name. Renaming or
		/// removing one means updating all three methods.
		/// </summary>
		private System.Windows.Forms.CheckBox checkBox_Mon;
		private System.Windows.Forms.CheckBox checkBox_Tue;
		private System.Windows.Forms.CheckBox checkBox_Wed;
		private System.Windows.Forms.CheckBox checkBox_Thu;
		private System.Windows.Forms.CheckBox checkBox_Fri;
		private System.Windows.Forms.CheckBox checkBox_Sat;
		private System.Windows.Forms.CheckBox checkBox_Sun;
		private System.Windows.Forms.CheckBox checkBox_Day1;
		private System.Windows.Forms.CheckBox checkBox_Day2;
		private System.Windows.Forms.CheckBox checkBox_Day3;
		private System.Windows.Forms.Button button_Cancel;
		private System.Windows.Forms.CheckBox checkBox_EveryDay;
		private System.Windows.Forms.Button button_OK;
		/// <summary>
		/// InitializeComponent sets the hour controls to a Maximum of 23 and the minute controls to
		/// 59. These limits keep the values that reach the DateTime constructors in the check
		/// methods within range.
		/// </summary>
		private System.Windows.Forms.NumericUpDown numericUpDown_EveryDayH1;
		private System.Windows.Forms.NumericUpDown numericUpDown_EveryDayM1;
		private System.Windows.Forms.NumericUpDown numericUpDown_EveryDayM2;
		private System.Windows.Forms.NumericUpDown numericUpDown_EveryDayH2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.NumericUpDown numericUpDown_MonM2;
		private System.Windows.Forms.NumericUpDown numericUpDown_MonH2;
		private System.Windows.Forms.NumericUpDown numericUpDown_MonM1;
		private System.Windows.Forms.NumericUpDown numericUpDown_MonH1;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.NumericUpDown numericUpDown_TueM2;
		private System.Windows.Forms.NumericUpDown numericUpDown_TueH2;
		private System.Windows.Forms.NumericUpDown numericUpDown_TueM1;
		private System.Windows.Forms.NumericUpDown numericUpDown_TueH1;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.NumericUpDown numericUpDown_WedM2;
		private System.Windows.Forms.NumericUpDown numericUpDown_WedH2;
		private System.Windows.Forms.NumericUpDown numericUpDown_WedM1;
		private System.Windows.Forms.NumericUpDown numericUpDown_WedH1;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.NumericUpDown numericUpDown_ThuM2;
		private System.Windows.Forms.NumericUpDown numericUpDown_ThuH2;
		private System.Windows.Forms.NumericUpDown numericUpDown_ThuM1;
		private System.Windows.Forms.NumericUpDown numericUpDown_ThuH1;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.Label label24;
		private System.Windows.Forms.NumericUpDown numericUpDown_FriM2;
		private System.Windows.Forms.NumericUpDown numericUpDown_FriH2;
		private System.Windows.Forms.NumericUpDown numericUpDown_FriM1;
		private System.Windows.Forms.NumericUpDown numericUpDown_FriH1;
		private System.Windows.Forms.Label label25;
		private System.Windows.Forms.Label label26;
		private System.Windows.Forms.Label label27;
		private System.Windows.Forms.Label label28;
		private System.Windows.Forms.NumericUpDown numericUpDown_SatM2;
		private System.Windows.Forms.NumericUpDown numericUpDown_SatH2;
		private System.Windows.Forms.NumericUpDown numericUpDown_SatM1;
		private System.Windows.Forms.NumericUpDown numericUpDown_SatH1;
		private System.Windows.Forms.Label label29;
		private System.Windows.Forms.Label label30;
		private System.Windows.Forms.Label label31;
		private System.Windows.Forms.Label label32;
		private System.Windows.Forms.NumericUpDown numericUpDown_SunM2;
		private System.Windows.Forms.NumericUpDown numericUpDown_SunH2;
		private System.Windows.Forms.NumericUpDown numericUpDown_SunM1;
		private System.Windows.Forms.NumericUpDown numericUpDown_SunH1;
		private System.Windows.Forms.Label label33;
		private System.Windows.Forms.Label label34;
		private System.Windows.Forms.Label label35;
		private System.Windows.Forms.Label label36;
		private System.Windows.Forms.NumericUpDown numericUpDown_Day1M2;
		private System.Windows.Forms.NumericUpDown numericUpDown_Day1H2;
		private System.Windows.Forms.NumericUpDown numericUpDown_Day1M1;
		private System.Windows.Forms.NumericUpDown numericUpDown_Day1H1;
		private System.Windows.Forms.Label label37;
		private System.Windows.Forms.Label label38;
		private System.Windows.Forms.Label label39;
		private System.Windows.Forms.Label label40;
		private System.Windows.Forms.NumericUpDown numericUpDown_Day2M2;
		private System.Windows.Forms.NumericUpDown numericUpDown_Day2H2;
		private System.Windows.Forms.NumericUpDown numericUpDown_Day2M1;
		private System.Windows.Forms.NumericUpDown numericUpDown_Day2H1;
		private System.Windows.Forms.Label label41;
		private System.Windows.Forms.Label label42;
		private System.Windows.Forms.Label label43;
		private System.Windows.Forms.Label label44;
		private System.Windows.Forms.NumericUpDown numericUpDown_Day3M2;
		private System.Windows.Forms.NumericUpDown numericUpDown_Day3H2;
		private System.Windows.Forms.NumericUpDown numericUpDown_Day3M1;
		private System.Windows.Forms.NumericUpDown numericUpDown_Day3H1;
		private System.Windows.Forms.DateTimePicker dateTimePicker_Day1;
		private System.Windows.Forms.DateTimePicker dateTimePicker_Day2;
		private System.Windows.Forms.DateTimePicker dateTimePicker_Day3;	/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released when disposing is true. The base Form then
			// disposes the controls that were added to it.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.checkBox_Mon = new System.Windows.Forms.CheckBox();
			this.checkBox_Tue = new System.Windows.Forms.CheckBox();
			this.checkBox_Wed = new System.Windows.Forms.CheckBox();
			this.checkBox_Thu = new System.Windows.Forms.CheckBox();
			this.checkBox_Fri = new System.Windows.Forms.CheckBox();
			this.checkBox_Sat = new System.Windows.Forms.CheckBox();
			this.checkBox_Sun = new System.Windows.Forms.CheckBox();
			this.checkBox_Day1 = new System.Windows.Forms.CheckBox();
			this.checkBox_Day2 = new System.Windows.Forms.CheckBox();
			this.checkBox_Day3 = new System.Windows.Forms.CheckBox();
			this.button_Cancel = new System.Windows.Forms.Button();
			this.checkBox_EveryDay = new System.Windows.Forms.CheckBox();
			this.button_OK = new System.Windows.Forms.Button();
			this.numericUpDown_EveryDayH1 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDown_EveryDayM1 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDown_EveryDayM2 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDown_EveryDayH2 = new System.Windows.Forms.NumericUpDown();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.numericUpDown_MonM2 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDown_MonH2 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDown_MonM1 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDown_MonH1 = new System.Windows.Forms.NumericUpDown();
			this.label9 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.numericUpDown_TueM2 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDown_TueH2 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDown_TueM1 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDown_TueH1 = new System.Windows.Forms.NumericUpDown();
			this.label13 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.numericUpDown_WedM2 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDown_WedH2 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDown_WedM1 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDown_WedH1 = new System.Windows.Forms.NumericUpDown();
			this.label17 = new System.Windows.Forms.Label();
			this.label18 = new System.Windows.Forms.Label();
			this.label19 = new System.Windows.Forms.Label();
			this.label20 = new System.Windows.Forms.Label();
			this.numericUpDown_ThuM2 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDown_ThuH2 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDown_ThuM1 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDown_ThuH1 = new System.Windows.Forms.NumericUpDown();
			this.label21 = new System.Windows.Forms.Label();
			this.label22 = new System.Windows.Forms.Label();
			this.label23 = new System.Windows.Forms.Label();
			this.label24 = new System.Windows.Forms.Label();
			this.numericUpDown_FriM2 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDown_FriH2 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDown_FriM1 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDown_FriH1 = new System.Windows.Forms.NumericUpDown();
			this.label25 = new System.Windows.Forms.Label();
			this.label26 = new System.Windows.Forms.Label();
			this.label27 = new System.Windows.Forms.Label();
			this.label28 = new System.Windows.Forms.Label();
			this.numericUpDown_SatM2 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDown_SatH2 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDown_SatM1 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDown_SatH1 = new System.Windows.Forms.NumericUpDown();
			this.label29 = new System.Windows.Forms.Label();
			this.label30 = new System.Windows.Forms.Label();
			this.label31 = new System.Windows.Forms.Label();
			this.label32 = new System.Windows.Forms.Label();
			this.numericUpDown_SunM2 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDown_SunH2 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDown_SunM1 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDown_SunH1 = new System.Windows.Forms.NumericUpDown();
			this.label33 = new System.Windows.Forms.Label();
			this.label34 = new System.Windows.Forms.Label();
			this.label35 = new System.Windows.Forms.Label();
			this.label36 = new System.Windows.Forms.Label();
			this.numericUpDown_Day1M2 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDown_Day1H2 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDown_Day1M1 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDown_Day1H1 = new System.Windows.Forms.NumericUpDown();
			this.label37 = new System.Windows.Forms.Label();
			this.label38 = new System.Windows.Forms.Label();
			this.label39 = new System.Windows.Forms.Label();
			this.label40 = new System.Windows.Forms.Label();
			this.numericUpDown_Day2M2 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDown_Day2H2 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDown_Day2M1 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDown_Day2H1 = new System.Windows.Forms.NumericUpDown();
			this.label41 = new System.Windows.Forms.Label();
			this.label42 = new System.Windows.Forms.Label();
			this.label43 = new System.Windows.Forms.Label();
			this.label44 = new System.Windows.Forms.Label();
			this.numericUpDown_Day3M2 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDown_Day3H2 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDown_Day3M1 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDown_Day3H1 = new System.Windows.Forms.NumericUpDown();
			this.dateTimePicker_Day1 = new System.Windows.Forms.DateTimePicker();
			this.dateTimePicker_Day2 = new System.Windows.Forms.DateTimePicker();
			this.dateTimePicker_Day3 = new System.Windows.Forms.DateTimePicker();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_EveryDayH1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_EveryDayM1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_EveryDayM2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_EveryDayH2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_MonM2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_MonH2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_MonM1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_MonH1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_TueM2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_TueH2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_TueM1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_TueH1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_WedM2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_WedH2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_WedM1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_WedH1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ThuM2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ThuH2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ThuM1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ThuH1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_FriM2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_FriH2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_FriM1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_FriH1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_SatM2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_SatH2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_SatM1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_SatH1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_SunM2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_SunH2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_SunM1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_SunH1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Day1M2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Day1H2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Day1M1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Day1H1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Day2M2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Day2H2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Day2M1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Day2H1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Day3M2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Day3H2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Day3M1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Day3H1)).BeginInit();
			this.SuspendLayout();
			// 
			// checkBox_Mon
			// 
			this.checkBox_Mon.AutoSize = true;
			this.checkBox_Mon.Location = new System.Drawing.Point(23, 60);
			this.checkBox_Mon.Name = "checkBox_Mon";
			this.checkBox_Mon.Size = new System.Drawing.Size(60, 16);
			this.checkBox_Mon.TabIndex = 0;
			this.checkBox_Mon.Text = "月曜日";
			this.checkBox_Mon.UseVisualStyleBackColor = true;
			// 
			// checkBox_Tue
			// 
			this.checkBox_Tue.AutoSize = true;
			this.checkBox_Tue.Location = new System.Drawing.Point(23, 90);
			this.checkBox_Tue.Name = "checkBox_Tue";
			this.checkBox_Tue.Size = new System.Drawing.Size(60, 16);
			this.checkBox_Tue.TabIndex = 1;
			this.checkBox_Tue.Text = "火曜日";
			this.checkBox_Tue.UseVisualStyleBackColor = true;
			// 
			// checkBox_Wed
			// 
			this.checkBox_Wed.AutoSize = true;
			this.checkBox_Wed.Location = new System.Drawing.Point(23, 120);
			this.checkBox_Wed.Name = "checkBox_Wed";
			this.checkBox_Wed.Size = new System.Drawing.Size(60, 16);
			this.checkBox_Wed.TabIndex = 2;
			this.checkBox_Wed.Text = "水曜日";
			this.checkBox_Wed.UseVisualStyleBackColor = true;
			// 
			// checkBox_Thu
			// 
			this.checkBox_Thu.AutoSize = true;
			this.checkBox_Thu.Location = new System.Drawing.Point(23, 150);
			this.checkBox_Thu.Name = "checkBox_Thu";
			this.checkBox_Thu.Size = new System.Drawing.Size(60, 16);
			this.checkBox_Thu.TabIndex = 3;
			this.checkBox_Thu.Text = "木曜日";
			this.checkBox_Thu.UseVisualStyleBackColor = true;
			// 
			// checkBox_Fri
			// 
			this.checkBox_Fri.AutoSize = true;
			this.checkBox_Fri.Location = new System.Drawing.Point(23, 180);
			this.checkBox_Fri.Name = "checkBox_Fri";
			this.checkBox_Fri.Size = new System.Drawing.Size(60, 16);
			this.checkBox_Fri.TabIndex = 4;
			this.checkBox_Fri.Text = "金曜日";
			this.checkBox_Fri.UseVisualStyleBackColor = true;
			// 
			// checkBox_Sat
			// 
			this.checkBox_Sat.AutoSize = true;
			this.checkBox_Sat.Location = new System.Drawing.Point(23, 210);
			this.checkBox_Sat.Name = "checkBox_Sat";
			this.checkBox_Sat.Size = new System.Drawing.Size(60, 16);
			this.checkBox_Sat.TabIndex = 5;
			this.checkBox_Sat.Text = "土曜日";
			this.checkBox_Sat.UseVisualStyleBackColor = true;
			// 
			// checkBox_Sun
			// 
			this.checkBox_Sun.AutoSize = true;
			this.checkBox_Sun.Location = new System.Drawing.Point(23, 240);
			this.checkBox_Sun.Name = "checkBox_Sun";
			this.checkBox_Sun.Size = new System.Drawing.Size(60, 16);
			this.checkBox_Sun.TabIndex = 6;
			this.checkBox_Sun.Text = "日曜日";
			this.checkBox_Sun.UseVisualStyleBackColor = true;
			// 
			// checkBox_Day1
			// 
			this.checkBox_Day1.AutoSize = true;
			this.checkBox_Day1.Location = new System.Drawing.Point(23, 294);
			this.checkBox_Day1.Name = "checkBox_Day1";
			this.checkBox_Day1.Size = new System.Drawing.Size(66, 16);
			this.checkBox_Day1.TabIndex = 7;
			this.checkBox_Day1.Text = "指定日1";
			this.checkBox_Day1.UseVisualStyleBackColor = true;
			// 
			// checkBox_Day2
			// 
			this.checkBox_Day2.AutoSize = true;
			this.checkBox_Day2.Location = new System.Drawing.Point(23, 357);
			this.checkBox_Day2.Name = "checkBox_Day2";
			this.checkBox_Day2.Size = new System.Drawing.Size(66, 16);
			this.checkBox_Day2.TabIndex = 8;
			this.checkBox_Day2.Text = "指定日2";
			this.checkBox_Day2.UseVisualStyleBackColor = true;
			// 
			// checkBox_Day3
			// 
			this.checkBox_Day3.AutoSize = true;
			this.checkBox_Day3.Location = new System.Drawing.Point(23, 420);
			this.checkBox_Day3.Name = "checkBox_Day3";
			this.checkBox_Day3.Size = new System.Drawing.Size(66, 16);
			this.checkBox_Day3.TabIndex = 9;
			this.checkBox_Day3.Text = "指定日3";
			this.checkBox_Day3.UseVisualStyleBackColor = true;
			// 
			// button_Cancel
			// 
			this.button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button_Cancel.Location = new System.Drawing.Point(336, 499);
			this.button_Cancel.Name = "button_Cancel";
			this.button_Cancel.Size = new System.Drawing.Size(75, 23);
			this.button_Cancel.TabIndex = 10;
			this.button_Cancel.Text = "キャンセル";
			this.button_Cancel.UseVisualStyleBackColor = true;
			this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
			// 
			// checkBox_EveryDay
			// 
			this.checkBox_EveryDay.AutoSize = true;
			this.checkBox_EveryDay.Location = new System.Drawing.Point(23, 15);
			this.checkBox_EveryDay.Name = "checkBox_EveryDay";
			this.checkBox_EveryDay.Size = new System.Drawing.Size(48, 16);
			this.checkBox_EveryDay.TabIndex = 11;
			this.checkBox_EveryDay.Text = "毎日";
			this.checkBox_EveryDay.UseVisualStyleBackColor = true;
			// 
			// button_OK
			// 
			this.button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button_OK.Location = new System.Drawing.Point(255, 499);
			this.button_OK.Name = "button_OK";
			this.button_OK.Size = new System.Drawing.Size(75, 23);
			this.button_OK.TabIndex = 12;
			this.button_OK.Text = "OK";
			this.button_OK.UseVisualStyleBackColor = true;
			this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
			// 
			// numericUpDown_EveryDayH1
			// 
			this.numericUpDown_EveryDayH1.Location = new System.Drawing.Point(118, 14);
			this.numericUpDown_EveryDayH1.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
			this.numericUpDown_EveryDayH1.Name = "numericUpDown_EveryDayH1";
			this.numericUpDown_EveryDayH1.Size = new System.Drawing.Size(38, 19);
			this.numericUpDown_EveryDayH1.TabIndex = 13;
			// 
			// numericUpDown_EveryDayM1
			// 
			this.numericUpDown_EveryDayM1.Location = new System.Drawing.Point(183, 14);
			this.numericUpDown_EveryDayM1.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
			this.numericUpDown_EveryDayM1.Name = "numericUpDown_EveryDayM1";
			this.numericUpDown_EveryDayM1.Size = new System.Drawing.Size(38, 19);
			this.numericUpDown_EveryDayM1.TabIndex = 14;
			// 
			// numericUpDown_EveryDayM2
			// 
			this.numericUpDown_EveryDayM2.Location = new System.Drawing.Point(336, 14);
			this.numericUpDown_EveryDayM2.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
			this.numericUpDown_EveryDayM2.Name = "numericUpDown_EveryDayM2";
			this.numericUpDown_EveryDayM2.Size = new System.Drawing.Size(38, 19);
			this.numericUpDown_EveryDayM2.TabIndex = 16;
			// 
			// numericUpDown_EveryDayH2
			// 
			this.numericUpDown_EveryDayH2.Location = new System.Drawing.Point(271, 14);
			this.numericUpDown_EveryDayH2.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
			this.numericUpDown_EveryDayH2.Name = "numericUpDown_EveryDayH2";
			this.numericUpDown_EveryDayH2.Size = new System.Drawing.Size(38, 19);
			this.numericUpDown_EveryDayH2.TabIndex = 15;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(162, 17);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(17, 12);
			this.label1.TabIndex = 17;
			this.label1.Text = "時";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(313, 17);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(17, 12);
			this.label2.TabIndex = 18;
			this.label2.Text = "時";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(227, 17);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(37, 12);
			this.label3.TabIndex = 19;
			this.label3.Text = "分　～";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(380, 17);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(17, 12);
			this.label4.TabIndex = 20;
			this.label4.Text = "分";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(380, 60);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(17, 12);
			this.label5.TabIndex = 28;
			this.label5.Text = "分";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(227, 60);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(37, 12);
			this.label6.TabIndex = 27;
			this.label6.Text = "分　～";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(313, 60);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(17, 12);
			this.label7.TabIndex = 26;
			this.label7.Text = "時";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(162, 60);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(17, 12);
			this.label8.TabIndex = 25;
			this.label8.Text = "時";
			// 
			// numericUpDown_MonM2
			// 
			this.numericUpDown_MonM2.Location = new System.Drawing.Point(336, 57);
			this.numericUpDown_MonM2.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
			this.numericUpDown_MonM2.Name = "numericUpDown_MonM2";
			this.numericUpDown_MonM2.Size = new System.Drawing.Size(38, 19);
			this.numericUpDown_MonM2.TabIndex = 24;
			// 
			// numericUpDown_MonH2
			// 
			this.numericUpDown_MonH2.Location = new System.Drawing.Point(271, 57);
			this.numericUpDown_MonH2.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
			this.numericUpDown_MonH2.Name = "numericUpDown_MonH2";
			this.numericUpDown_MonH2.Size = new System.Drawing.Size(38, 19);
			this.numericUpDown_MonH2.TabIndex = 23;
			// 
			// numericUpDown_MonM1
			// 
			this.numericUpDown_MonM1.Location = new System.Drawing.Point(183, 57);
			this.numericUpDown_MonM1.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
			this.numericUpDown_MonM1.Name = "numericUpDown_MonM1";
			this.numericUpDown_MonM1.Size = new System.Drawing.Size(38, 19);
			this.numericUpDown_MonM1.TabIndex = 22;
			// 
			// numericUpDown_MonH1
			// 
			this.numericUpDown_MonH1.Location = new System.Drawing.Point(118, 57);
			this.numericUpDown_MonH1.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
			this.numericUpDown_MonH1.Name = "numericUpDown_MonH1";
			this.numericUpDown_MonH1.Size = new System.Drawing.Size(38, 19);
			this.numericUpDown_MonH1.TabIndex = 21;
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(380, 90);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(17, 12);
			this.label9.TabIndex = 36;
			this.label9.Text = "分";
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(227, 90);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(37, 12);
			this.label10.TabIndex = 35;
			this.label10.Text = "分　～";
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(313, 90);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(17, 12);
			this.label11.TabIndex = 34;
			this.label11.Text = "時";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(162, 90);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(17, 12);
			this.label12.TabIndex = 33;
			this.label12.Text = "時";
			// 
			// numericUpDown_TueM2
			// 
			this.numericUpDown_TueM2.Location = new System.Drawing.Point(336, 87);
			this.numericUpDown_TueM2.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
			this.numericUpDown_TueM2.Name = "numericUpDown_TueM2";
			this.numericUpDown_TueM2.Size = new System.Drawing.Size(38, 19);
			this.numericUpDown_TueM2.TabIndex = 32;
			// 
			// numericUpDown_TueH2
			// 
			this.numericUpDown_TueH2.Location = new System.Drawing.Point(271, 87);
			this.numericUpDown_TueH2.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
			this.numericUpDown_TueH2.Name = "numericUpDown_TueH2";
			this.numericUpDown_TueH2.Size = new System.Drawing.Size(38, 19);
			this.numericUpDown_TueH2.TabIndex = 31;
			// 
			// numericUpDown_TueM1
			// 
			this.numericUpDown_TueM1.Location = new System.Drawing.Point(183, 87);
			this.numericUpDown_TueM1.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
			this.numericUpDown_TueM1.Name = "numericUpDown_TueM1";
			this.numericUpDown_TueM1.Size = new System.Drawing.Size(38, 19);
			this.numericUpDown_TueM1.TabIndex = 30;
			// 
			// numericUpDown_TueH1
			// 
			this.numericUpDown_TueH1.Location = new System.Drawing.Point(118, 87);
			this.numericUpDown_TueH1.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
			this.numericUpDown_TueH1.Name = "numericUpDown_TueH1";
			this.numericUpDown_TueH1.Size = new System.Drawing.Size(38, 19);
			this.numericUpDown_TueH1.TabIndex = 29;
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(380, 120);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(17, 12);
			this.label13.TabIndex = 44;
			this.label13.Text = "分";
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(227, 120);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(37, 12);
			this.label14.TabIndex = 43;
			this.label14.Text = "分　～";
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(313, 120);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(17, 12);
			this.label15.TabIndex = 42;
			this.label15.Text = "時";
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(162, 120);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(17, 12);
			this.label16.TabIndex = 41;
			this.label16.Text = "時";
			// 
			// numericUpDown_WedM2
			// 
			this.numericUpDown_WedM2.Location = new System.Drawing.Point(336, 117);
			this.numericUpDown_WedM2.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
			this.numericUpDown_WedM2.Name = "numericUpDown_WedM2";
			this.numericUpDown_WedM2.Size = new System.Drawing.Size(38, 19);
			this.numericUpDown_WedM2.TabIndex = 40;
			// 
			// numericUpDown_WedH2
			// 
			this.numericUpDown_WedH2.Location = new System.Drawing.Point(271, 117);
			this.numericUpDown_WedH2.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
			this.numericUpDown_WedH2.Name = "numericUpDown_WedH2";
			this.numericUpDown_WedH2.Size = new System.Drawing.Size(38, 19);
			this.numericUpDown_WedH2.TabIndex = 39;
			// 
			// numericUpDown_WedM1
			// 
			this.numericUpDown_WedM1.Location = new System.Drawing.Point(183, 117);
			this.numericUpDown_WedM1.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
			this.numericUpDown_WedM1.Name = "numericUpDown_WedM1";
			this.numericUpDown_WedM1.Size = new System.Drawing.Size(38, 19);
			this.numericUpDown_WedM1.TabIndex = 38;
			// 
			// numericUpDown_WedH1
			// 
			this.numericUpDown_WedH1.Location = new System.Drawing.Point(118, 117);
			this.numericUpDown_WedH1.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
			this.numericUpDown_WedH1.Name = "numericUpDown_WedH1";
			this.numericUpDown_WedH1.Size = new System.Drawing.Size(38, 19);
			this.numericUpDown_WedH1.TabIndex = 37;
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.Location = new System.Drawing.Point(380, 150);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(17, 12);
			this.label17.TabIndex = 52;
			this.label17.Text = "分";
			// 
			// label18
			// 
			this.label18.AutoSize = true;
			this.label18.Location = new System.Drawing.Point(227, 150);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(37, 12);
			this.label18.TabIndex = 51;
			this.label18.Text = "分　～";
			// 
			// label19
			// 
			this.label19.AutoSize = true;
			this.label19.Location = new System.Drawing.Point(313, 150);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(17, 12);
			this.label19.TabIndex = 50;
			this.label19.Text = "時";
			// 
			// label20
			// 
			this.label20.AutoSize = true;
			this.label20.Location = new System.Drawing.Point(162, 150);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(17, 12);
			this.label20.TabIndex = 49;
			this.label20.Text = "時";
			// 
			// numericUpDown_ThuM2
			// 
			this.numericUpDown_ThuM2.Location = new System.Drawing.Point(336, 147);
			this.numericUpDown_ThuM2.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
			this.numericUpDown_ThuM2.Name = "numericUpDown_ThuM2";
			this.numericUpDown_ThuM2.Size = new System.Drawing.Size(38, 19);
			this.numericUpDown_ThuM2.TabIndex = 48;
			// 
			// numericUpDown_ThuH2
			// 
			this.numericUpDown_ThuH2.Location = new System.Drawing.Point(271, 147);
			this.numericUpDown_ThuH2.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
			this.numericUpDown_ThuH2.Name = "numericUpDown_ThuH2";
			this.numericUpDown_ThuH2.Size = new System.Drawing.Size(38, 19);
			this.numericUpDown_ThuH2.TabIndex = 47;
			// 
			// numericUpDown_ThuM1
			// 
			this.numericUpDown_ThuM1.Location = new System.Drawing.Point(183, 147);
			this.numericUpDown_ThuM1.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
			this.numericUpDown_ThuM1.Name = "numericUpDown_ThuM1";
			this.numericUpDown_ThuM1.Size = new System.Drawing.Size(38, 19);
			this.numericUpDown_ThuM1.TabIndex = 46;
			// 
			// numericUpDown_ThuH1
			// 
			this.numericUpDown_ThuH1.Location = new System.Drawing.Point(118, 147);
			this.numericUpDown_ThuH1.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
			this.numericUpDown_ThuH1.Name = "numericUpDown_ThuH1";
			this.numericUpDown_ThuH1.Size = new System.Drawing.Size(38, 19);
			this.numericUpDown_ThuH1.TabIndex = 45;
			// 
			// label21
			// 
			this.label21.AutoSize = true;
			this.label21.Location = new System.Drawing.Point(380, 180);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(17, 12);
			this.label21.TabIndex = 60;
			this.label21.Text = "分";
			// 
			// label22
			// 
			this.label22.AutoSize = true;
			this.label22.Location = new System.Drawing.Point(227, 180);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(37, 12);
			this.label22.TabIndex = 59;
			this.label22.Text = "分　～";
			// 
			// label23
			// 
			this.label23.AutoSize = true;
			this.label23.Location = new System.Drawing.Point(313, 180);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(17, 12);
			this.label23.TabIndex = 58;
			this.label23.Text = "時";
			// 
			// label24
			// 
			this.label24.AutoSize = true;
			this.label24.Location = new System.Drawing.Point(162, 180);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(17, 12);
			this.label24.TabIndex = 57;
			this.label24.Text = "時";
			// 
			// numericUpDown_FriM2
			// 
			this.numericUpDown_FriM2.Location = new System.Drawing.Point(336, 177);
			this.numericUpDown_FriM2.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
			this.numericUpDown_FriM2.Name = "numericUpDown_FriM2";
			this.numericUpDown_FriM2.Size = new System.Drawing.Size(38, 19);
			this.numericUpDown_FriM2.TabIndex = 56;
			// 
			// numericUpDown_FriH2
			// 
			this.numericUpDown_FriH2.Location = new System.Drawing.Point(271, 177);
			this.numericUpDown_FriH2.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
			this.numericUpDown_FriH2.Name = "numericUpDown_FriH2";
			this.numericUpDown_FriH2.Size = new System.Drawing.Size(38, 19);
			this.numericUpDown_FriH2.TabIndex = 55;
			// 
			// numericUpDown_FriM1
			// 
			this.numericUpDown_FriM1.Location = new System.Drawing.Point(183, 177);
			this.numericUpDown_FriM1.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
			this.numericUpDown_FriM1.Name = "numericUpDown_FriM1";
			this.numericUpDown_FriM1.Size = new System.Drawing.Size(38, 19);
			this.numericUpDown_FriM1.TabIndex = 54;
			// 
			// numericUpDown_FriH1
			// 
			this.numericUpDown_FriH1.Location = new System.Drawing.Point(118, 177);
			this.numericUpDown_FriH1.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
			this.numericUpDown_FriH1.Name = "numericUpDown_FriH1";
			this.numericUpDown_FriH1.Size = new System.Drawing.Size(38, 19);
			this.numericUpDown_FriH1.TabIndex = 53;
			// 
			// label25
			// 
			this.label25.AutoSize = true;
			this.label25.Location = new System.Drawing.Point(380, 210);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(17, 12);
			this.label25.TabIndex = 68;
			this.label25.Text = "分";
			// 
			// label26
			// 
			this.label26.AutoSize = true;
			this.label26.Location = new System.Drawing.Point(227, 210);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(37, 12);
			this.label26.TabIndex = 67;
			this.label26.Text = "分　～";
			// 
			// label27
			// 
			this.label27.AutoSize = true;
			this.label27.Location = new System.Drawing.Point(313, 210);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(17, 12);
			this.label27.TabIndex = 66;
			this.label27.Text = "時";
			// 
			// label28
			// 
			this.label28.AutoSize = true;
			this.label28.Location = new System.Drawing.Point(162, 210);
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size(17, 12);
			this.label28.TabIndex = 65;
			this.label28.Text = "時";
			// 
			// numericUpDown_SatM2
			// 
			this.numericUpDown_SatM2.Location = new System.Drawing.Point(336, 207);
			this.numericUpDown_SatM2.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
			this.numericUpDown_SatM2.Name = "numericUpDown_SatM2";
			this.numericUpDown_SatM2.Size = new System.Drawing.Size(38, 19);
			this.numericUpDown_SatM2.TabIndex = 64;
			// 
			// numericUpDown_SatH2
			// 
			this.numericUpDown_SatH2.Location = new System.Drawing.Point(271, 207);
			this.numericUpDown_SatH2.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
			this.numericUpDown_SatH2.Name = "numericUpDown_SatH2";
			this.numericUpDown_SatH2.Size = new System.Drawing.Size(38, 19);
			this.numericUpDown_SatH2.TabIndex = 63;
			// 
			// numericUpDown_SatM1
			// 
			this.numericUpDown_SatM1.Location = new System.Drawing.Point(183, 207);
			this.numericUpDown_SatM1.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
			this.numericUpDown_SatM1.Name = "numericUpDown_SatM1";
			this.numericUpDown_SatM1.Size = new System.Drawing.Size(38, 19);
			this.numericUpDown_SatM1.TabIndex = 62;
			// 
			// numericUpDown_SatH1
			// 
			this.numericUpDown_SatH1.Location = new System.Drawing.Point(118, 207);
			this.numericUpDown_SatH1.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
			this.numericUpDown_SatH1.Name = "numericUpDown_SatH1";
			this.numericUpDown_SatH1.Size = new System.Drawing.Size(38, 19);
			this.numericUpDown_SatH1.TabIndex = 61;
			// 
			// label29
			// 
			this.label29.AutoSize = true;
			this.label29.Location = new System.Drawing.Point(380, 240);
			this.label29.Name = "label29";
			this.label29.Size = new System.Drawing.Size(17, 12);
			this.label29.TabIndex = 76;
			this.label29.Text = "分";
			// 
			// label30
			// 
			this.label30.AutoSize = true;
			this.label30.Location = new System.Drawing.Point(227, 240);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(37, 12);
			this.label30.TabIndex = 75;
			this.label30.Text = "分　～";
			// 
			// label31
			// 
			this.label31.AutoSize = true;
			this.label31.Location = new System.Drawing.Point(313, 240);
			this.label31.Name = "label31";
			this.label31.Size = new System.Drawing.Size(17, 12);
			this.label31.TabIndex = 74;
			this.label31.Text = "時";
			// 
			// label32
			// 
			this.label32.AutoSize = true;
			this.label32.Location = new System.Drawing.Point(162, 240);
			this.label32.Name = "label32";
			this.label32.Size = new System.Drawing.Size(17, 12);
			this.label32.TabIndex = 73;
			this.label32.Text = "時";
			// 
			// numericUpDown_SunM2
			// 
			this.numericUpDown_SunM2.Location = new System.Drawing.Point(336, 237);
			this.numericUpDown_SunM2.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
			this.numericUpDown_SunM2.Name = "numericUpDown_SunM2";
			this.numericUpDown_SunM2.Size = new System.Drawing.Size(38, 19);
			this.numericUpDown_SunM2.TabIndex = 72;
			// 
			// numericUpDown_SunH2
			// 
			this.numericUpDown_SunH2.Location = new System.Drawing.Point(271, 237);
			this.numericUpDown_SunH2.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
			this.numericUpDown_SunH2.Name = "numericUpDown_SunH2";
			this.numericUpDown_SunH2.Size = new System.Drawing.Size(38, 19);
			this.numericUpDown_SunH2.TabIndex = 71;
			// 
			// numericUpDown_SunM1
			// 
			this.numericUpDown_SunM1.Location = new System.Drawing.Point(183, 237);
			this.numericUpDown_SunM1.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
			this.numericUpDown_SunM1.Name = "numericUpDown_SunM1";
			this.numericUpDown_SunM1.Size = new System.Drawing.Size(38, 19);
			this.numericUpDown_SunM1.TabIndex = 70;
			// 
			// numericUpDown_SunH1
			// 
			this.numericUpDown_SunH1.Location = new System.Drawing.Point(118, 237);
			this.numericUpDown_SunH1.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
			this.numericUpDown_SunH1.Name = "numericUpDown_SunH1";
			this.numericUpDown_SunH1.Size = new System.Drawing.Size(38, 19);
			this.numericUpDown_SunH1.TabIndex = 69;
			// 
			// label33
			// 
			this.label33.AutoSize = true;
			this.label33.Location = new System.Drawing.Point(380, 323);
			this.label33.Name = "label33";
			this.label33.Size = new System.Drawing.Size(17, 12);
			this.label33.TabIndex = 84;
			this.label33.Text = "分";
			// 
			// label34
			// 
			this.label34.AutoSize = true;
			this.label34.Location = new System.Drawing.Point(227, 323);
			this.label34.Name = "label34";
			this.label34.Size = new System.Drawing.Size(37, 12);
			this.label34.TabIndex = 83;
			this.label34.Text = "分　～";
			// 
			// label35
			// 
			this.label35.AutoSize = true;
			this.label35.Location = new System.Drawing.Point(313, 323);
			this.label35.Name = "label35";
			this.label35.Size = new System.Drawing.Size(17, 12);
			this.label35.TabIndex = 82;
			this.label35.Text = "時";
			// 
			// label36
			// 
			this.label36.AutoSize = true;
			this.label36.Location = new System.Drawing.Point(162, 323);
			this.label36.Name = "label36";
			this.label36.Size = new System.Drawing.Size(17, 12);
			this.label36.TabIndex = 81;
			this.label36.Text = "時";
			// 
			// numericUpDown_Day1M2
			// 
			this.numericUpDown_Day1M2.Location = new System.Drawing.Point(336, 320);
			this.numericUpDown_Day1M2.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
			this.numericUpDown_Day1M2.Name = "numericUpDown_Day1M2";
			this.numericUpDown_Day1M2.Size = new System.Drawing.Size(38, 19);
			this.numericUpDown_Day1M2.TabIndex = 80;
			// 
			// numericUpDown_Day1H2
			// 
			this.numericUpDown_Day1H2.Location = new System.Drawing.Point(271, 320);
			this.numericUpDown_Day1H2.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
			this.numericUpDown_Day1H2.Name = "numericUpDown_Day1H2";
			this.numericUpDown_Day1H2.Size = new System.Drawing.Size(38, 19);
			this.numericUpDown_Day1H2.TabIndex = 79;
			// 
			// numericUpDown_Day1M1
			// 
			this.numericUpDown_Day1M1.Location = new System.Drawing.Point(183, 320);
			this.numericUpDown_Day1M1.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
			this.numericUpDown_Day1M1.Name = "numericUpDown_Day1M1";
			this.numericUpDown_Day1M1.Size = new System.Drawing.Size(38, 19);
			this.numericUpDown_Day1M1.TabIndex = 78;
			// 
			// numericUpDown_Day1H1
			// 
			this.numericUpDown_Day1H1.Location = new System.Drawing.Point(118, 320);
			this.numericUpDown_Day1H1.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
			this.numericUpDown_Day1H1.Name = "numericUpDown_Day1H1";
			this.numericUpDown_Day1H1.Size = new System.Drawing.Size(38, 19);
			this.numericUpDown_Day1H1.TabIndex = 77;
			// 
			// label37
			// 
			this.label37.AutoSize = true;
			this.label37.Location = new System.Drawing.Point(380, 386);
			this.label37.Name = "label37";
			this.label37.Size = new System.Drawing.Size(17, 12);
			this.label37.TabIndex = 92;
			this.label37.Text = "分";
			// 
			// label38
			// 
			this.label38.AutoSize = true;
			this.label38.Location = new System.Drawing.Point(227, 386);
			this.label38.Name = "label38";
			this.label38.Size = new System.Drawing.Size(37, 12);
			this.label38.TabIndex = 91;
			this.label38.Text = "分　～";
			// 
			// label39
			// 
			this.label39.AutoSize = true;
			this.label39.Location = new System.Drawing.Point(313, 386);
			this.label39.Name = "label39";
			this.label39.Size = new System.Drawing.Size(17, 12);
			this.label39.TabIndex = 90;
			this.label39.Text = "時";
			// 
			// label40
			// 
			this.label40.AutoSize = true;
			this.label40.Location = new System.Drawing.Point(162, 386);
			this.label40.Name = "label40";
			this.label40.Size = new System.Drawing.Size(17, 12);
			this.label40.TabIndex = 89;
			this.label40.Text = "時";
			// 
			// numericUpDown_Day2M2
			// 
			this.numericUpDown_Day2M2.Location = new System.Drawing.Point(336, 383);
			this.numericUpDown_Day2M2.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
			this.numericUpDown_Day2M2.Name = "numericUpDown_Day2M2";
			this.numericUpDown_Day2M2.Size = new System.Drawing.Size(38, 19);
			this.numericUpDown_Day2M2.TabIndex = 88;
			// 
			// numericUpDown_Day2H2
			// 
			this.numericUpDown_Day2H2.Location = new System.Drawing.Point(271, 383);
			this.numericUpDown_Day2H2.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
			this.numericUpDown_Day2H2.Name = "numericUpDown_Day2H2";
			this.numericUpDown_Day2H2.Size = new System.Drawing.Size(38, 19);
			this.numericUpDown_Day2H2.TabIndex = 87;
			// 
			// numericUpDown_Day2M1
			// 
			this.numericUpDown_Day2M1.Location = new System.Drawing.Point(183, 383);
			this.numericUpDown_Day2M1.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
			this.numericUpDown_Day2M1.Name = "numericUpDown_Day2M1";
			this.numericUpDown_Day2M1.Size = new System.Drawing.Size(38, 19);
			this.numericUpDown_Day2M1.TabIndex = 86;
			// 
			// numericUpDown_Day2H1
			// 
			this.numericUpDown_Day2H1.Location = new System.Drawing.Point(118, 383);
			this.numericUpDown_Day2H1.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
			this.numericUpDown_Day2H1.Name = "numericUpDown_Day2H1";
			this.numericUpDown_Day2H1.Size = new System.Drawing.Size(38, 19);
			this.numericUpDown_Day2H1.TabIndex = 85;
			// 
			// label41
			// 
			this.label41.AutoSize = true;
			this.label41.Location = new System.Drawing.Point(380, 450);
			this.label41.Name = "label41";
			this.label41.Size = new System.Drawing.Size(17, 12);
			this.label41.TabIndex = 100;
			this.label41.Text = "分";
			// 
			// label42
			// 
			this.label42.AutoSize = true;
			this.label42.Location = new System.Drawing.Point(227, 450);
			this.label42.Name = "label42";
			this.label42.Size = new System.Drawing.Size(37, 12);
			this.label42.TabIndex = 99;
			this.label42.Text = "分　～";
			// 
			// label43
			// 
			this.label43.AutoSize = true;
			this.label43.Location = new System.Drawing.Point(313, 450);
			this.label43.Name = "label43";
			this.label43.Size = new System.Drawing.Size(17, 12);
			this.label43.TabIndex = 98;
			this.label43.Text = "時";
			// 
			// label44
			// 
			this.label44.AutoSize = true;
			this.label44.Location = new System.Drawing.Point(162, 450);
			this.label44.Name = "label44";
			this.label44.Size = new System.Drawing.Size(17, 12);
			this.label44.TabIndex = 97;
			this.label44.Text = "時";
			// 
			// numericUpDown_Day3M2
			// 
			this.numericUpDown_Day3M2.Location = new System.Drawing.Point(336, 447);
			this.numericUpDown_Day3M2.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
			this.numericUpDown_Day3M2.Name = "numericUpDown_Day3M2";
			this.numericUpDown_Day3M2.Size = new System.Drawing.Size(38, 19);
			this.numericUpDown_Day3M2.TabIndex = 96;
			// 
			// numericUpDown_Day3H2
			// 
			this.numericUpDown_Day3H2.Location = new System.Drawing.Point(271, 447);
			this.numericUpDown_Day3H2.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
			this.numericUpDown_Day3H2.Name = "numericUpDown_Day3H2";
			this.numericUpDown_Day3H2.Size = new System.Drawing.Size(38, 19);
			this.numericUpDown_Day3H2.TabIndex = 95;
			// 
			// numericUpDown_Day3M1
			// 
			this.numericUpDown_Day3M1.Location = new System.Drawing.Point(183, 447);
			this.numericUpDown_Day3M1.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
			this.numericUpDown_Day3M1.Name = "numericUpDown_Day3M1";
			this.numericUpDown_Day3M1.Size = new System.Drawing.Size(38, 19);
			this.numericUpDown_Day3M1.TabIndex = 94;
			// 
			// numericUpDown_Day3H1
			// 
			this.numericUpDown_Day3H1.Location = new System.Drawing.Point(118, 447);
			this.numericUpDown_Day3H1.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
			this.numericUpDown_Day3H1.Name = "numericUpDown_Day3H1";
			this.numericUpDown_Day3H1.Size = new System.Drawing.Size(38, 19);
			this.numericUpDown_Day3H1.TabIndex = 93;
			// 
			// dateTimePicker_Day1
			// 
			this.dateTimePicker_Day1.Location = new System.Drawing.Point(118, 291);
			this.dateTimePicker_Day1.Name = "dateTimePicker_Day1";
			this.dateTimePicker_Day1.Size = new System.Drawing.Size(146, 19);
			this.dateTimePicker_Day1.TabIndex = 101;
			// 
			// dateTimePicker_Day2
			// 
			this.dateTimePicker_Day2.Location = new System.Drawing.Point(118, 354);
			this.dateTimePicker_Day2.Name = "dateTimePicker_Day2";
			this.dateTimePicker_Day2.Size = new System.Drawing.Size(146, 19);
			this.dateTimePicker_Day2.TabIndex = 102;
			// 
			// dateTimePicker_Day3
			// 
			this.dateTimePicker_Day3.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
			this.dateTimePicker_Day3.Location = new System.Drawing.Point(118, 417);
			this.dateTimePicker_Day3.Name = "dateTimePicker_Day3";
			this.dateTimePicker_Day3.Size = new System.Drawing.Size(146, 19);
			this.dateTimePicker_Day3.TabIndex = 103;
			// 
			// BatchSetUp
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(423, 538);
			this.Controls.Add(this.dateTimePicker_Day3);
			this.Controls.Add(this.dateTimePicker_Day2);
			this.Controls.Add(this.dateTimePicker_Day1);
			this.Controls.Add(this.label41);
			this.Controls.Add(this.label42);
			this.Controls.Add(this.label43);
			this.Controls.Add(this.label44);
			this.Controls.Add(this.numericUpDown_Day3M2);
			this.Controls.Add(this.numericUpDown_Day3H2);
			this.Controls.Add(this.numericUpDown_Day3M1);
			this.Controls.Add(this.numericUpDown_Day3H1);
			this.Controls.Add(this.label37);
			this.Controls.Add(this.label38);
			this.Controls.Add(this.label39);
			this.Controls.Add(this.label40);
			this.Controls.Add(this.numericUpDown_Day2M2);
			this.Controls.Add(this.numericUpDown_Day2H2);
			this.Controls.Add(this.numericUpDown_Day2M1);
			this.Controls.Add(this.numericUpDown_Day2H1);
			this.Controls.Add(this.label33);
			this.Controls.Add(this.label34);
			this.Controls.Add(this.label35);
			this.Controls.Add(this.label36);
			this.Controls.Add(this.numericUpDown_Day1M2);
			this.Controls.Add(this.numericUpDown_Day1H2);
			this.Controls.Add(this.numericUpDown_Day1M1);
			this.Controls.Add(this.numericUpDown_Day1H1);
			this.Controls.Add(this.label29);
			this.Controls.Add(this.label30);
			this.Controls.Add(this.label31);
			this.Controls.Add(this.label32);
			this.Controls.Add(this.numericUpDown_SunM2);
			this.Controls.Add(this.numericUpDown_SunH2);
			this.Controls.Add(this.numericUpDown_SunM1);
			this.Controls.Add(this.numericUpDown_SunH1);
			this.Controls.Add(this.label25);
			this.Controls.Add(this.label26);
			this.Controls.Add(this.label27);
			this.Controls.Add(this.label28);
			this.Controls.Add(this.numericUpDown_SatM2);
			this.Controls.Add(this.numericUpDown_SatH2);
			this.Controls.Add(this.numericUpDown_SatM1);
			this.Controls.Add(this.numericUpDown_SatH1);
			this.Controls.Add(this.label21);
			this.Controls.Add(this.label22);
			this.Controls.Add(this.label23);
			this.Controls.Add(this.label24);
			this.Controls.Add(this.numericUpDown_FriM2);
			this.Controls.Add(this.numericUpDown_FriH2);
			this.Controls.Add(this.numericUpDown_FriM1);
			this.Controls.Add(this.numericUpDown_FriH1);
			this.Controls.Add(this.label17);
			this.Controls.Add(this.label18);
			this.Controls.Add(this.label19);
			this.Controls.Add(this.label20);
			this.Controls.Add(this.numericUpDown_ThuM2);
			this.Controls.Add(this.numericUpDown_ThuH2);
			this.Controls.Add(this.numericUpDown_ThuM1);
			this.Controls.Add(this.numericUpDown_ThuH1);
			this.Controls.Add(this.label13);
			this.Controls.Add(this.label14);
			this.Controls.Add(this.label15);
			this.Controls.Add(this.label16);
			this.Controls.Add(this.numericUpDown_WedM2);
			this.Controls.Add(this.numericUpDown_WedH2);
			this.Controls.Add(this.numericUpDown_WedM1);
			this.Controls.Add(this.numericUpDown_WedH1);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.label11);
			this.Controls.Add(this.label12);
			this.Controls.Add(this.numericUpDown_TueM2);
			this.Controls.Add(this.numericUpDown_TueH2);
			this.Controls.Add(this.numericUpDown_TueM1);
			this.Controls.Add(this.numericUpDown_TueH1);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.numericUpDown_MonM2);
			this.Controls.Add(this.numericUpDown_MonH2);
			this.Controls.Add(this.numericUpDown_MonM1);
			this.Controls.Add(this.numericUpDown_MonH1);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.numericUpDown_EveryDayM2);
			this.Controls.Add(this.numericUpDown_EveryDayH2);
			this.Controls.Add(this.numericUpDown_EveryDayM1);
			this.Controls.Add(this.numericUpDown_EveryDayH1);
			this.Controls.Add(this.button_OK);
			this.Controls.Add(this.checkBox_EveryDay);
			this.Controls.Add(this.button_Cancel);
			this.Controls.Add(this.checkBox_Day3);
			this.Controls.Add(this.checkBox_Day2);
			this.Controls.Add(this.checkBox_Day1);
			this.Controls.Add(this.checkBox_Sun);
			this.Controls.Add(this.checkBox_Sat);
			this.Controls.Add(this.checkBox_Fri);
			this.Controls.Add(this.checkBox_Thu);
			this.Controls.Add(this.checkBox_Wed);
			this.Controls.Add(this.checkBox_Tue);
			this.Controls.Add(this.checkBox_Mon);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BatchSetUp";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "バッチ処理の設定";
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_EveryDayH1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_EveryDayM1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_EveryDayM2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_EveryDayH2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_MonM2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_MonH2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_MonM1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_MonH1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_TueM2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_TueH2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_TueM1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_TueH1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_WedM2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_WedH2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_WedM1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_WedH1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ThuM2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ThuH2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ThuM1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ThuH1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_FriM2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_FriH2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_FriM1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_FriH1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_SatM2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_SatH2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_SatM1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_SatH1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_SunM2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_SunH2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_SunM1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_SunH1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Day1M2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Day1H2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Day1M1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Day1H1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Day2M2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Day2H2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Day2M1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Day2H1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Day3M2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Day3H2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Day3M1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Day3H1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#endregion
	}
}
