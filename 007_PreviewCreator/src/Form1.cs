using System;
using System.Windows.Forms;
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
		/// StartSetupパラメータ
		/// </summary>
		private StartSetupParam mStartSetup;

		public Form1()
		{
			InitializeComponent();

			mStartSetup = new StartSetupParam(Environment.GetCommandLineArgs());
			if (!mStartSetup.getIsRightVerType())
			{
				this.Text += En_PC_Resource1.EVALUATION_VERSION;
			}
		}

		/// <summary>
		/// 開始: 対象フォルダのプレビューを作る
		/// </summary>
		private void button_Start_Click(object sender, EventArgs e)
		{
			throw new NotImplementedException("previewcreator: Start");
		}

		/// <summary>
		/// 停止
		/// </summary>
		private void button_Stop_Click(object sender, EventArgs e)
		{
			throw new NotImplementedException("previewcreator: Stop");
		}

		/// <summary>
		/// 中断
		/// </summary>
		private void button_Suspend_Click(object sender, EventArgs e)
		{
			throw new NotImplementedException("previewcreator: Suspend");
		}

		/// <summary>
		/// 処理中のファイルを飛ばす
		/// </summary>
		private void button_Skip_Click(object sender, EventArgs e)
		{
			throw new NotImplementedException("previewcreator: Skip");
		}

		/// <summary>
		/// 対象フォルダの監視
		/// </summary>
		private void button_Watch_Click(object sender, EventArgs e)
		{
			throw new NotImplementedException("previewcreator: Watch");
		}

		/// <summary>
		/// 監視サービス (evDocumentBookview) の開始・停止
		/// </summary>
		private void button_WatchService_Click(object sender, EventArgs e)
		{
			throw new NotImplementedException("previewcreator: WatchService");
		}

		/// <summary>
		/// バッチ処理の設定
		/// </summary>
		private void button_BatchSetUp_Click(object sender, EventArgs e)
		{
			using (BatchSetUp dlg = new BatchSetUp(mStartSetup))
			{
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

		private void InitializeComponent()
		{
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
			this.ResumeLayout(false);
		}

		#endregion
	}
}
