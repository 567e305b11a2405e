/*
 * Main window of the preview creator. Each button is forwarded to PreviewCreatorMain or to the
 * viewer it shares, while a 500 ms timer polls the created and remaining counts and the current
 * file to update the labels and progress bar. A folder given with -d is processed as soon as the
 * form loads, and the window closes itself once the work goes idle. StartSetupParam is built from
 * the command line in the constructor and writeParam is called when the form closes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceProcess;
using System.Windows.Forms;
using LeafThrough;
using PreviewCreator.PC_Resource;
using StartSetup;

namespace PreviewCreator
{
	/// <summary>
	/// PreviewCreator のメイン画面: プレビュー作成の開始・停止・中断・スキップ、監視、監視サービス、進み具合と件数、バッチ処理の設定
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// 監視サービスの名前
		/// </summary>
		private const string SERVICE_NAME = "evDocumentBookview";

		/// <summary>
		/// StartSetupパラメータ
		/// </summary>
		private StartSetupParam mStartSetup;

		/// <summary>
		/// プレビューを作るビューア
		/// </summary>
		private FastMultiViewerControl mFmv;

		/// <summary>
		/// ファイル監視およびプレビュー作成
		/// </summary>
		private PreviewCreatorMain mMain;

		/// <summary>
		/// -d で要求されたフォルダ(作り終えたら閉じる)。無ければ null
		/// </summary>
		private string mRequestFolder;

		/// <summary>
		/// 作成を始めたか(開始、監視、-d)
		/// </summary>
		private bool mStarted;

		/// <param name="requestFolder">-d で要求されたフォルダ(無ければ null)</param>
		public Form1(string requestFolder)
		{
			InitializeComponent();

			mStartSetup = new StartSetupParam(Environment.GetCommandLineArgs());
			if (!mStartSetup.getIsRightVerType())
			{
				this.Text += En_PC_Resource1.EVALUATION_VERSION;
			}
			mFmv = new FastMultiViewerControl();
			// mMain gets the same viewer that Skip cancels through mFmv, so both act on the same
			// preview creation.
			mMain = new PreviewCreatorMain(mFmv, mStartSetup);
			mRequestFolder = requestFolder;
		}

		private void Form1_Load(object sender, EventArgs e)
		{
			try
			{
				// A missing native PDF DLL surfaces here as DllNotFoundException. The message is
				// shown and loading continues.
				PDFAccessControl.GetPageCount("");
			}
			catch (DllNotFoundException)
			{
				label_Message.Text = En_PC_Resource1.DM_PDFComponentError;
			}
			try
			{
				// Reading Status throws InvalidOperationException when the service is not
				// installed; the button then keeps its start text.
				if (new ServiceController(SERVICE_NAME).Status == ServiceControllerStatus.Running)
				{
					button_WatchService.Text = En_PC_Resource1.WATCHSERVICE_STOP;
				}
			}
			catch (InvalidOperationException)
			{
				// サービスが登録されていない
			}
			if (mRequestFolder != null)
			{
				if (Directory.Exists(mRequestFolder))
				{
					mStarted = true;
					mMain.CreateFolderPreviews(new List<string> { mRequestFolder });
				}
				else
				{
					// Clearing mRequestFolder keeps the timer from closing the window for a folder
					// that was never started.
					label_Message.Text = En_PC_Resource1.DM_NoFolder;
					mRequestFolder = null;
				}
			}
			timer_Status.Start();
		}

		private void Form1_FormClosed(object sender, FormClosedEventArgs e)
		{
			timer_Status.Stop();
			mMain.StopWatching();
			mStartSetup.writeParam();
		}

		/// <summary>
		/// 進み具合と件数を表示する。-d で要求されたフォルダを作り終えたら閉じる
		/// </summary>
		private void timer_Status_Tick(object sender, EventArgs e)
		{
			int created = mMain.CreatedCount;
			int remain = mMain.RemainCount;
			string current = mMain.CurrentFile;
			label_CreatedCount.Text = En_PC_Resource1.DM_CreatedCount + created;
			label_RemainCount.Text = En_PC_Resource1.DM_RemainCount + remain;
			// The file in progress counts as one more item, so the bar isn't full while it is
			// being made. Math.Max(1, …) keeps Maximum above zero. For example, 3 created, 5
			// remaining and one current give 3 of 9.
			progressBar_Progress.Maximum = Math.Max(1, created + remain + (current != null ? 1 : 0));
			// ProgressBar throws when Value exceeds Maximum, and Math.Min keeps Value within it.
			progressBar_Progress.Value = Math.Min(created, progressBar_Progress.Maximum);
			// Before anything starts, the message label keeps its initial or error text.
			if (!mStarted)
			{
				return;
			}
			// The order decides which state wins: suspended, then searching, then the current file
			// name. Completion or watching is shown only when none of these applies and mMain
			// reports idle.
			if (mMain.Suspended)
			{
				label_Message.Text = En_PC_Resource1.SUSPEND;
			}
			else if (mMain.Searching)
			{
				label_Message.Text = En_PC_Resource1.DM_Searching;
			}
			else if (current != null)
			{
				label_Message.Text = Path.GetFileName(current);
			}
			else if (mMain.Idle)
			{
				label_Message.Text = mMain.Watching ? En_PC_Resource1.WATCH : En_PC_Resource1.DM_Completion;
				if (mRequestFolder != null)
				{
					Close();
				}
			}
		}

		/// <summary>
		/// 対象フォルダ(TARGET_FOLDERS)が無ければ知らせる
		/// </summary>
		private List<string> GetTargetFolders()
		{
			List<string> folders = mStartSetup.getTargetFolderList();
			// Both an empty list and the first folder that doesn't exist stop the action with a
			// message. Returning null tells callers to do nothing.
			if (folders == null || folders.Count == 0)
			{
				label_Message.Text = En_PC_Resource1.DM_SetUpTargetFolder;
				return null;
			}
			foreach (string folder in folders)
			{
				if (!Directory.Exists(folder))
				{
					label_Message.Text = En_PC_Resource1.DM_NoFolder + " " + folder;
					return null;
				}
			}
			return folders;
		}

		/// <summary>
		/// 開始: 対象フォルダのプレビューを作る
		/// </summary>
		private void button_Start_Click(object sender, EventArgs e)
		{
			List<string> folders = GetTargetFolders();
			if (folders != null)
			{
				mStarted = true;
				// Start clears any earlier suspension so creation runs at once.
				mMain.Suspended = false;
				mMain.CreateFolderPreviews(folders);
			}
		}

		/// <summary>
		/// 停止: 監視と作成をやめる(処理中のファイルは終わるまで待つ)
		/// </summary>
		private void button_Stop_Click(object sender, EventArgs e)
		{
			Cursor = Cursors.WaitCursor;
			mMain.StopWatching();
			Cursor = Cursors.Default;
			// Watch disables itself while watching, so Stop enables it again.
			button_Watch.Enabled = true;
		}

		/// <summary>
		/// 中断(もう一度押すと続ける)
		/// </summary>
		private void button_Suspend_Click(object sender, EventArgs e)
		{
			mMain.Suspended = !mMain.Suspended;
		}

		/// <summary>
		/// 処理中のファイルを飛ばす
		/// </summary>
		private void button_Skip_Click(object sender, EventArgs e)
		{
			mFmv.CancelCreatePreview();
		}

		/// <summary>
		/// 対象フォルダの監視
		/// </summary>
		private void button_Watch_Click(object sender, EventArgs e)
		{
			if (GetTargetFolders() != null)
			{
				mStarted = true;
				mMain.StartWatching();
				button_Watch.Enabled = false;
			}
		}

		/// <summary>
		/// 監視サービス (evDocumentBookview) の開始・停止
		/// </summary>
		private void button_WatchService_Click(object sender, EventArgs e)
		{
			ServiceController service = new ServiceController(SERVICE_NAME);
			try
			{
				Cursor = Cursors.WaitCursor;
				if (service.Status == ServiceControllerStatus.Running)
				{
					label_Message.Text = En_PC_Resource1.WATCHSERVICE_STOPPING;
					// Update repaints the label now, because the UI thread then blocks in
					// WaitForStatus for up to 60 seconds.
					label_Message.Update();
					service.Stop();
					// If the status isn't reached within 60 seconds, WaitForStatus throws a
					// TimeoutException, and the catch shows its message.
					service.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(60));
				}
				else
				{
					label_Message.Text = En_PC_Resource1.WATCHSERVICE_STARTING;
					label_Message.Update();
					service.Start();
					service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(60));
				}
				label_Message.Text = "";
				// Status is read again so the button names the action that fits the state now
				// reached.
				button_WatchService.Text = service.Status == ServiceControllerStatus.Running ? En_PC_Resource1.WATCHSERVICE_STOP : En_PC_Resource1.WATCHSERVICE;
			}
			catch (Exception ex)
			{
				label_Message.Text = ex.Message;
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// バッチ処理の設定
		/// </summary>
		private void button_BatchSetUp_Click(object sender, EventArgs e)
		{
			using (BatchSetUp dlg = new BatchSetUp(mStartSetup))
			{
				// The dialog gets the same mStartSetup object that writeParam handles when this
				// form closes.
				dlg.ShowDialog(this);
			}
		}

		#region Windows フォーム デザイナで生成されたコード

		private System.Windows.Forms.Button button_Start;
		private System.Windows.Forms.Button button_Stop;
		private System.Windows.Forms.Button button_Suspend;
		private System.Windows.Forms.Button button_Skip;
		private System.Windows.Forms.Button button_Watch;
		private System.Windows.Forms.Button button_WatchService;
		private System.Windows.Forms.Button button_BatchSetUp;
		private System.Windows.Forms.Label label_Message;
		private System.Windows.Forms.ProgressBar progressBar_Progress;
		private System.Windows.Forms.Label label_CreatedCount;
		private System.Windows.Forms.Label label_RemainCount;
		private System.Windows.Forms.Timer timer_Status;
		private System.ComponentModel.IContainer components;

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.timer_Status = new System.Windows.Forms.Timer(this.components);
			this.button_Start = new System.Windows.Forms.Button();
			this.button_Stop = new System.Windows.Forms.Button();
			this.button_Suspend = new System.Windows.Forms.Button();
			this.button_Skip = new System.Windows.Forms.Button();
			this.button_Watch = new System.Windows.Forms.Button();
			this.button_WatchService = new System.Windows.Forms.Button();
			this.button_BatchSetUp = new System.Windows.Forms.Button();
			this.label_Message = new System.Windows.Forms.Label();
			this.progressBar_Progress = new System.Windows.Forms.ProgressBar();
			this.label_CreatedCount = new System.Windows.Forms.Label();
			this.label_RemainCount = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// button_Start
			// 
			this.button_Start.Location = new System.Drawing.Point(12, 12);
			this.button_Start.Name = "button_Start";
			this.button_Start.Size = new System.Drawing.Size(90, 28);
			this.button_Start.TabIndex = 0;
			this.button_Start.Text = En_PC_Resource1.START;
			this.button_Start.Click += new System.EventHandler(this.button_Start_Click);
			// 
			// button_Stop
			// 
			this.button_Stop.Location = new System.Drawing.Point(108, 12);
			this.button_Stop.Name = "button_Stop";
			this.button_Stop.Size = new System.Drawing.Size(90, 28);
			this.button_Stop.TabIndex = 1;
			this.button_Stop.Text = En_PC_Resource1.STOP;
			this.button_Stop.Click += new System.EventHandler(this.button_Stop_Click);
			// 
			// button_Suspend
			// 
			this.button_Suspend.Location = new System.Drawing.Point(204, 12);
			this.button_Suspend.Name = "button_Suspend";
			this.button_Suspend.Size = new System.Drawing.Size(90, 28);
			this.button_Suspend.TabIndex = 2;
			this.button_Suspend.Text = En_PC_Resource1.SUSPEND;
			this.button_Suspend.Click += new System.EventHandler(this.button_Suspend_Click);
			// 
			// button_Skip
			// 
			this.button_Skip.Location = new System.Drawing.Point(300, 12);
			this.button_Skip.Name = "button_Skip";
			this.button_Skip.Size = new System.Drawing.Size(90, 28);
			this.button_Skip.TabIndex = 3;
			this.button_Skip.Text = En_PC_Resource1.SKIP;
			this.button_Skip.Click += new System.EventHandler(this.button_Skip_Click);
			// 
			// button_Watch
			// 
			this.button_Watch.Location = new System.Drawing.Point(12, 46);
			this.button_Watch.Name = "button_Watch";
			this.button_Watch.Size = new System.Drawing.Size(90, 28);
			this.button_Watch.TabIndex = 4;
			this.button_Watch.Text = En_PC_Resource1.WATCH;
			this.button_Watch.Click += new System.EventHandler(this.button_Watch_Click);
			// 
			// button_WatchService
			// 
			this.button_WatchService.Location = new System.Drawing.Point(108, 46);
			this.button_WatchService.Name = "button_WatchService";
			this.button_WatchService.Size = new System.Drawing.Size(150, 28);
			this.button_WatchService.TabIndex = 5;
			this.button_WatchService.Text = En_PC_Resource1.WATCHSERVICE;
			this.button_WatchService.Click += new System.EventHandler(this.button_WatchService_Click);
			// 
			// button_BatchSetUp
			// 
			this.button_BatchSetUp.Location = new System.Drawing.Point(264, 46);
			this.button_BatchSetUp.Name = "button_BatchSetUp";
			this.button_BatchSetUp.Size = new System.Drawing.Size(126, 28);
			this.button_BatchSetUp.TabIndex = 6;
			this.button_BatchSetUp.Text = "バッチ処理の設定";
			this.button_BatchSetUp.Click += new System.EventHandler(this.button_BatchSetUp_Click);
			// 
			// label_Message
			// 
			this.label_Message.Location = new System.Drawing.Point(12, 84);
			this.label_Message.Name = "label_Message";
			this.label_Message.Size = new System.Drawing.Size(378, 16);
			this.label_Message.Text = En_PC_Resource1.DM_Preinitiation;
			// 
			// progressBar_Progress
			// 
			this.progressBar_Progress.Location = new System.Drawing.Point(12, 104);
			this.progressBar_Progress.Name = "progressBar_Progress";
			this.progressBar_Progress.Size = new System.Drawing.Size(378, 20);
			// 
			// label_CreatedCount
			// 
			this.label_CreatedCount.Location = new System.Drawing.Point(12, 132);
			this.label_CreatedCount.Name = "label_CreatedCount";
			this.label_CreatedCount.Size = new System.Drawing.Size(186, 16);
			this.label_CreatedCount.Text = En_PC_Resource1.DM_CreatedCount + "0";
			// 
			// label_RemainCount
			// 
			this.label_RemainCount.Location = new System.Drawing.Point(204, 132);
			this.label_RemainCount.Name = "label_RemainCount";
			this.label_RemainCount.Size = new System.Drawing.Size(186, 16);
			this.label_RemainCount.Text = En_PC_Resource1.DM_RemainCount + "0";
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(402, 158);
			this.Controls.Add(this.button_Start);
			this.Controls.Add(this.button_Stop);
			this.Controls.Add(this.button_Suspend);
			this.Controls.Add(this.button_Skip);
			this.Controls.Add(this.button_Watch);
			this.Controls.Add(this.button_WatchService);
			this.Controls.Add(this.button_BatchSetUp);
			this.Controls.Add(this.label_Message);
			this.Controls.Add(this.progressBar_Progress);
			this.Controls.Add(this.label_CreatedCount);
			this.Controls.Add(this.label_RemainCount);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "Form1";
			this.Text = "PreviewCreator";
			this.Load += new System.EventHandler(this.Form1_Load);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
			// 
			// timer_Status
			// 
			this.timer_Status.Interval = 500;
			this.timer_Status.Tick += new System.EventHandler(this.timer_Status_Tick);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
