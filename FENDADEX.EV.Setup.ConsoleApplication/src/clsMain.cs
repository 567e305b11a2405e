/*
 * Runs one setup step per process. args[0] is a PROC_TYPE number that selects the step, the
 * remaining arguments are that step's inputs, and the outcome goes to an ini file beside the
 * executable. Every step writes Rtn in section SetupResult as SUCCESS or FAILED, and some steps
 * add Error, XmlPath, PreferenceValue or ProductExists. Any exception, including too few arguments
 * or an unknown type, is caught at the end and recorded as FAILED with the message under Error, so
 * Main reports failure through the file rather than by throwing.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.IO;
using FENDADEX.EV.Setup.Library;
using FENDADEX.EV.Config;
using FENDADEX.EV.InstallInfo;
using FENDADEX.Foundation.Install;

namespace FENDADEX.EV.Setup.ConsoleApplication
{
	/// <summary>
	/// clsMain の概要の説明です。
	/// </summary>
	class clsMain
	{
		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			//==============================
			//生成クラスの宣言
			//==============================
			clsIni cls_ini = new clsIni();					//外とのやり取りに利用するiniファイル操作クラス
			clsConfig cls_config = new clsConfig();			//configファイル操作クラス
			clsVirDir cls_dir = new clsVirDir();			//仮想ディレクトリ操作クラス
			clsServerInfo cls_server = new clsServerInfo();
			clsDB cls_db = new clsDB();						//データベース操作クラス
			clsInstallInfo cls_inst = new clsInstallInfo();
			clsPreference cls_pref = new clsPreference();
			clsResultXml cls_result = new clsResultXml();
			clsFileOperation cls_file = new clsFileOperation();
			clsCallDLL cls_call = new clsCallDLL();

			string iniFilePath = "";
			
			// The result file is deleted before any step runs, so the caller reads only what this
			// run writes.
			try
			{
				//セットアップのパスが書かれている
				iniFilePath = Path.Combine(Application.StartupPath, "eValueSetupTool.ini");
				//delete and then create ini file
				cls_ini.DeleteIni(iniFilePath);
				
				// A missing args[0] throws IndexOutOfRangeException and a non-numeric one throws
				// FormatException; both reach the catch as FAILED. Each case checks args.Length
				// against the highest index it reads plus one.
				switch(Convert.ToInt32(args[0]))
				{
						//DBのスクリプトを実行する
					case (int)clsConst.PROC_TYPE.CREATE_DB:	//db execute script
						// The step expects args[1] as the database type, then args[2] server,
						// args[3] database, args[4] user, args[5] password and args[6] script
						// path. Enum.Parse accepts either the DatabaseType member name or its
						// number.
						if(args.Length < 7)
							throw new Exception("パラメーターが不足しています。");
						string strErrMsg = cls_db.ExecuteQuerySQL(args[2].ToString(), args[3].ToString(), args[4].ToString(), args[5].ToString(), args[6].ToString(), (DatabaseType) Enum.Parse(typeof(DatabaseType), args[1]));
						if(strErrMsg == "")
							cls_ini.EditIni("SetupResult", "Rtn", Convert.ToInt32(clsConst.RETURN_VALUE.SUCCESS).ToString(), iniFilePath);			//戻り値書き込み(処理成功)
						else
							cls_ini.EditIni("SetupResult", "Rtn", Convert.ToInt32(clsConst.RETURN_VALUE.FAILED).ToString(), iniFilePath);			//戻り値書き込み(処理失敗)
						// Error is written in both outcomes, so after a success it holds the empty
						// string that ExecuteQuerySQL returned.
						cls_ini.EditIni("SetupResult", "Error", strErrMsg, iniFilePath);			//エラー内容書き込み
						break;

						//DB接続情報をxmlファイルに保存する
					case (int)clsConst.PROC_TYPE.CREATE_INSTALLXML:
						if(args.Length < 2)
							throw new Exception("パラメーターが不足しています。");
						// SaveInstallInfo throws rather than returning an error, so a bad XML path
						// is reported through the outer catch.
						string xmlPath = cls_inst.SaveInstallInfo(args[1].ToString());
						cls_ini.EditIni("SetupResult", "Rtn", Convert.ToInt32(clsConst.RETURN_VALUE.SUCCESS).ToString(), iniFilePath);			//戻り値書き込み(処理成功)
						cls_ini.EditIni("SetupResult", "XmlPath", xmlPath, iniFilePath);		//圧縮ファイルの場所を書く
						break;

						//app.configファイルのappSettings,appSecuritySettingsノードに情報を追加する
					case (int)clsConst.PROC_TYPE.CREATE_PREF_INSTALL_INFO:
						if(args.Length < 3)
							throw new Exception("パラメーターが不足しています。");
						cls_pref.AddInstallInfo(args[1].ToString(), args[2].ToString());
						
						cls_ini.EditIni("SetupResult", "Rtn", Convert.ToInt32(clsConst.RETURN_VALUE.SUCCESS).ToString(), iniFilePath);			//戻り値書き込み(処理成功
						break;
					case (int)clsConst.PROC_TYPE.DELETE_PREF_INSTALL_INFO:
						if(args.Length < 2)
							throw new Exception("パラメーターが不足しています。");
						cls_pref.DeleteInstallInfo(args[1].ToString());
						cls_ini.EditIni("SetupResult", "Rtn", Convert.ToInt32(clsConst.RETURN_VALUE.SUCCESS).ToString(), iniFilePath);			//戻り値書き込み(処理成功)
						break;

						//データ取り込み結果xmlファイルのエラーコード、エラー内容を更新する
					case (int)clsConst.PROC_TYPE.CREATE_RESULTXML:
						if(args.Length < 4)
							throw new Exception("パラメーターが不足しています。");
						cls_result.SaveResultInfo(args[1].ToString(), args[2].ToString(), args[3].ToString());
						cls_ini.EditIni("SetupResult", "Rtn", Convert.ToInt32(clsConst.RETURN_VALUE.SUCCESS).ToString(), iniFilePath);			//戻り値書き込み(処理成功)
						break;

						//app.configのappSettingsノードの内容を更新する
					case (int)clsConst.PROC_TYPE.EDIT_CONFIG:
						if(args.Length < 6)
							throw new Exception("パラメーターが不足しています。");
						// args[1] must be the name or number of an XML_UPDATE_MODE member; the
						// next four arguments go to UpdateNode unchanged.
						cls_config.UpdateNode((clsConst.XML_UPDATE_MODE)Enum.Parse(typeof(clsConst.XML_UPDATE_MODE), args[1]), args[2].ToString(), args[3].ToString(), args[4].ToString(), args[5].ToString());
						cls_ini.EditIni("SetupResult", "Rtn", Convert.ToInt32(clsConst.RETURN_VALUE.SUCCESS).ToString(), iniFilePath);			//戻り値書き込み(処理成功)
						break;

						//仮想ディレクトリを作成
					case (int)clsConst.PROC_TYPE.CREATE_VIRDIR:	//vir directory create
						if(args.Length < 8)
							throw new Exception("パラメーターが不足しています。");
						// CreateVirDir catches its own exceptions and returns false, so an IIS
						// failure is recorded as FAILED with no Error entry.
						if(cls_dir.CreateVirDir(args[1].ToString(), args[2].ToString(), args[3].ToString(), args[4].ToString(), args[5].ToString(), args[6].ToString(), args[7].ToString()))
							cls_ini.EditIni("SetupResult", "Rtn", Convert.ToInt32(clsConst.RETURN_VALUE.SUCCESS).ToString(), iniFilePath);			//戻り値書き込み(処理成功)
						else
							cls_ini.EditIni("SetupResult", "Rtn", Convert.ToInt32(clsConst.RETURN_VALUE.FAILED).ToString(), iniFilePath);			//戻り値書き込み(処理失敗)
						break;

						//仮想ディレクトリを削除
					case (int)clsConst.PROC_TYPE.DELETE_VIRDIR:
						if(args.Length < 2)
							throw new Exception("パラメーターが不足しています。");
						cls_dir.DeleteVirtualDir(args[1].ToString());
						cls_ini.EditIni("SetupResult", "Rtn", Convert.ToInt32(clsConst.RETURN_VALUE.SUCCESS).ToString(), iniFilePath);			//戻り値書き込み(処理成功)
						break;

						//インストール情報を取得（装置名）
					case (int)clsConst.PROC_TYPE.GET_PREFERENCE_INFO:
						if(args.Length < 3)
							throw new Exception("パラメーターが不足しています。");
						// The value found for args[1] and args[2] is written under PreferenceValue
						// for the caller.
						string retPrefer = cls_pref.GetPreference(args[1].ToString(), args[2].ToString());
						cls_ini.EditIni("SetupResult", "Rtn", Convert.ToInt32(clsConst.RETURN_VALUE.SUCCESS).ToString(), iniFilePath);			//戻り値書き込み(処理成功)
						cls_ini.EditIni("SetupResult", "PreferenceValue", retPrefer, iniFilePath);			//インストール情報を書く
						break;
						//preference update
					case (int)clsConst.PROC_TYPE.UPDATE_PREFERENCE_INFO:
						if(args.Length < 5)
							throw new Exception("パラメーターが不足しています。");
						// The last flag is passed as true only when the fourth argument is exactly
						// "1"; any other text, including "true", passes false.
						cls_pref.UpdatePreference(args[1].ToString(), args[2].ToString(), args[3].ToString(), args[4].ToString() == "1");
						cls_ini.EditIni("SetupResult", "Rtn", Convert.ToInt32(clsConst.RETURN_VALUE.SUCCESS).ToString(), iniFilePath);			//戻り値書き込み(処理成功)
						break;

						//ファイル更新(文字列)
					case (int)clsConst.PROC_TYPE.REPLACE_FILE_STRING:
						if(args.Length < 4)
							throw new Exception("パラメーターが不足しています。");
						cls_file.ReplaceStringInFile(args[1].ToString(), args[2].ToString(), args[3].ToString());
						cls_ini.EditIni("SetupResult", "Rtn", Convert.ToInt32(clsConst.RETURN_VALUE.SUCCESS).ToString(), iniFilePath);			//戻り値書き込み(処理成功)
						break;

						//DLL実行区分
					case (int)clsConst.PROC_TYPE.CALL_DLL:
						if(args.Length < 4)
							throw new Exception("パラメーターが不足しています。");

						string str_Date = args[1];
						// DateTime.Parse reads args[1] with the current culture, so the date text
						// must match the machine's format; a parse failure ends in the catch.
						DateTime clientMakeDate = DateTime.Parse(str_Date);
						if(cls_call.CallDLL(clientMakeDate, args[2].ToString(), args[3].ToString()))
							cls_ini.EditIni("SetupResult", "Rtn", Convert.ToInt32(clsConst.RETURN_VALUE.SUCCESS).ToString(), iniFilePath);			//戻り値書き込み(処理成功)
						else
							//不要なDLLが含まれる場合のみ
							cls_ini.EditIni("SetupResult", "Rtn", Convert.ToInt32(clsConst.RETURN_VALUE.FAILED).ToString(), iniFilePath);			//戻り値書き込み(処理失敗)
						break;

						//ユーザ設定情報の存在チェック
					case (int)clsConst.PROC_TYPE.CHECK_PRODUCT_EXISTENCE:
						if(args.Length < 4)
							throw new Exception("パラメーターが不足しています。");
						bool retProdExist = cls_pref.CheckProductExistence(args[1].ToString(), args[2].ToString(), args[3].ToString());
						cls_ini.EditIni("SetupResult", "Rtn", Convert.ToInt32(clsConst.RETURN_VALUE.SUCCESS).ToString(), iniFilePath);			//戻り値書き込み(処理成功)
						// The Boolean is written with ToString, so the ini holds True or False.
						cls_ini.EditIni("SetupResult", "ProductExists", retProdExist.ToString(), iniFilePath);			//プロプロダクト存在情報を書く
						break;

						//プロダクト存在チェック
					case (int)clsConst.PROC_TYPE.CHECK_OSKPRODUCT_EXISTENCE:
						// This step reads nothing beyond args[0], so it has no length check.
						bool retInstExist = cls_inst.CheckFENDADEXProductExistence();
						cls_ini.EditIni("SetupResult", "Rtn", Convert.ToInt32(clsConst.RETURN_VALUE.SUCCESS).ToString(), iniFilePath);			//戻り値書き込み(処理成功)
						cls_ini.EditIni("SetupResult", "ProductExists", retInstExist.ToString(), iniFilePath);			//プロプロダクト存在情報を書く
						break;

					default:
						// An unknown type number becomes an exception so that it reaches the same
						// catch and is recorded as FAILED.
						throw new Exception("指定された処理タイプは無効です。");
				}
			}
			catch(Exception err)
			{
				// If EditIni itself throws here, the exception leaves Main.
				cls_ini.EditIni("SetupResult", "Rtn", Convert.ToInt32(clsConst.RETURN_VALUE.FAILED).ToString(), iniFilePath);			//戻り値書き込み(処理失敗)
				cls_ini.EditIni("SetupResult", "Error", err.Message, iniFilePath);			//エラー内容書き込み
			}
		}
	}
}
