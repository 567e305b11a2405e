/*
 * Checks license keys through CLICCertification and keeps an accepted key in a per-user file. At
 * start-up certificateLICWithStart reads that file and maps the key to an edition number.
 * certificateLICWithDialog asks the user for a key, rejects it with a message when getEdition
 * gives 0, and otherwise writes it to the same path that later start-ups read. Both paths share
 * getEdition and getLICFilePath, so a key counts only if it passes certification and also carries
 * a product number in the edition range.
 */
using System;
using System.IO;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using LIC;

namespace License{
	/**
	 * LICキーの認証と保存を管理する
	 * 認証済みのキーはユーザーのアプリケーションデータフォルダ (LeafThrough/LIC.key) に保存する。
	 * キーの製品番号がエディションを表す: 1:StandAlone 2:Viewer 3:StandAlone+CAD 4:Viewer+CAD
	 */
	public class CLICAdmin{
		private const string LIC_FILE_NAME = "LIC.key";
		/// <summary>
		/// Highest product number accepted as an edition; getEdition turns a product of 0 or 5 into
		/// 0.
		/// </summary>
		private const int    EDITION_MAX   = 4;
		/// <summary>
		/// Address opened by the dialog's buy link; when it is null or empty the link is hidden.
		/// </summary>
		private string mBuyLicenseUrl;

		public CLICAdmin(string inBuyLicenseUrl){
			mBuyLicenseUrl = inBuyLicenseUrl;
		}

		/**
		 * キーの正当性を確認する
		 */
		public bool certificateLICKey(string inLICKey){
			if(inLICKey == null) return false;
			return new CLICCertification().certificateLIC(inLICKey.ToCharArray());
		}

		/**
		 * 起動時: 保存済みのキーを認証してエディション (1～4) を返す
		 * キーがない、または正当でなければ 0 (評価版)
		 */
		public int certificateLICWithStart(){
			string path = getLICFilePath();
			if(!File.Exists(path)) return 0;
			// Trim drops surrounding whitespace or a trailing line break in the file, the same
			// trimming the dialog applies before saving.
			return getEdition(File.ReadAllText(path).Trim());
		}

		/**
		 * キーを入力させて認証し、正当なときだけ保存する
		 */
		public bool certificateLICWithDialog(){
			string key = inputLICKey();
			if(key == null) return false;

			if(getEdition(key) == 0){
				MessageBox.Show("The license key is not valid.", "License");
				return false;
			}

			string path = getLICFilePath();
			// CreateDirectory makes the LeafThrough folder on the first save and does nothing if
			// it exists, so WriteAllText does not fail on a missing folder; any earlier key in the
			// file is overwritten.
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, key);
			return true;
		}

		/**
		 * キーを認証してエディションを返す (正当でない、製品番号がエディションでなければ 0)
		 */
		private int getEdition(string inLICKey){
			CLICCertification cert = new CLICCertification();
			// getProductNum is asked of this same instance, and only after its certification has
			// passed.
			if(!cert.certificateLIC(inLICKey.ToCharArray())) return 0;

			int product = cert.getProductNum();
			// Example: product 3 returns 3 (StandAlone+CAD); product 7 is out of range and returns
			// 0, the same as an invalid key.
			return (product >= 1 && product <= EDITION_MAX) ? product : 0;
		}

		private static string getLICFilePath(){
			return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "LeafThrough"), LIC_FILE_NAME);
		}

		/**
		 * キー入力ダイアログ。キャンセルなら null
		 */
		private string inputLICKey(){
			using(Form form = new Form()){
				Label     label   = new Label();
				TextBox   textBox = new TextBox();
				LinkLabel link    = new LinkLabel();
				Button    ok      = new Button();
				Button    cancel  = new Button();

				label.Text = "Enter the license key (20 characters).";
				label.SetBounds(12, 12, 336, 20);
				textBox.SetBounds(12, 36, 336, 20);
				link.Text = "Buy a license";
				link.SetBounds(12, 66, 200, 20);
				link.Visible = !string.IsNullOrEmpty(mBuyLicenseUrl);
				link.LinkClicked += delegate { Process.Start(mBuyLicenseUrl); };
				ok.Text = "OK";
				ok.DialogResult = DialogResult.OK;
				ok.SetBounds(192, 95, 75, 23);
				cancel.Text = "Cancel";
				cancel.DialogResult = DialogResult.Cancel;
				cancel.SetBounds(273, 95, 75, 23);

				form.Text            = "License Key";
				form.ClientSize      = new Size(360, 130);
				form.FormBorderStyle = FormBorderStyle.FixedDialog;
				form.MaximizeBox     = false;
				form.MinimizeBox     = false;
				form.StartPosition   = FormStartPosition.CenterScreen;
				form.AcceptButton    = ok;
				form.CancelButton    = cancel;
				form.Controls.AddRange(new Control[]{ label, textBox, link, ok, cancel });

				// Escape (through CancelButton) or closing the window gives a result other than
				// OK, so null is returned and the caller stops without a message. An empty entry
				// returns an empty string, not null, and is then certified like any other key.
				if(form.ShowDialog() != DialogResult.OK) return null;
				return textBox.Text.Trim();
			}
		}
	}
}
