/*
 * Runs keyword searches through the Windows Search index, either on this machine or by handing the
 * request to a remote preview server over a file share. The constructor turns the search settings
 * into one AQS where-restriction string that both search paths reuse. The string holds a scope
 * clause, an item-type list and an optional date range. Local search runs the OLE DB query on a
 * background thread and keeps only hits inside the selected folder. Meanwhile a modal progress
 * dialog blocks the caller, and progress is marshalled onto the main form's thread. Remote search
 * writes a Shift_JIS request file into a work folder, copies it into a server's Request share,
 * then polls the Result share for a reply named with the Re_ prefix and parses the path list in
 * it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Management;
using System.Resources;
using System.Windows.Forms;
using System.Threading;
using Microsoft.Win32;
using WDSapi;

namespace LeafThrough.SearchByKeyword
{
	/// <summary>
	/// Instances keep per-search state (request and result names, the preview-server flag, the
	/// local result list), so one instance drives one search at a time, while the work folder path
	/// is static and shared by all instances.
	/// </summary>
	public class CallWDS
	{
		#region Tags

		// Tag for Where Restrictions
		private const string mTag_Word = "doc OR docx OR rtf";
		private const string mTag_PPT = "ppt OR pptx";
		private const string mTag_Excel = "xls OR xlsx";
		private const string mTag_XPS = "xps";
		private const string mTag_TXT = "txt";
		private const string mTag_HTML = "html OR htm or url";
		private const string mTag_PDF = "pdf";
		private const string mTag_ILL = "ai";
		private const string mTag_BMP = "bmp";
		private const string mTag_JPG = "jpg";
		private const string mTag_PNG = "png";
		private const string mTag_TIFF = "tif OR tiff";
		private const string mTag_GIF = "gif";
		/// <summary>
		/// The folder tag is used on its own for folder-only searches and starts the list when
		/// files and folders are both searched.
		/// </summary>
		private const string mTag_Dir = "folder or Directory";
		private const string mTag_DWF = "dwf";
		private const string mTag_DWG = "dwg";
		private const string mTag_XDW = "xdw";
		private const string mTag_LTB = "ltb";

		#endregion Tags

		// Max Number of Search Results
		private const int WDSmaxResultsCount = 1000;
		/// <summary>
		/// A preview server is used only when this share and both its Request and Result subfolders
		/// exist on it.
		/// </summary>
		private const string SERVERSERCH_SHARE = "LTSearch$";		// search share folder
		private const string SERVERSERCH_REQUEST = "Request";		// search request folder in search share folder
		private const string SERVERSERCH_RESULT = "Result";		// search results folder  in search share
		private const string SERVERSERCH_RESULTFILE_MARK = "Re_";	// Re_+Request File Name

		// Request File
		private const string VERSION_NO = "**VERSION:";
		/// <summary>
		/// Each key is written as the marker followed by a double-quoted value, e.g.
		/// **KEY_WORD:"report"; VERSION_NO, RESULT_FILES and END_MARK are also the markers looked
		/// for when a result file is read back.
		/// </summary>
		private const string KEY_WORD = "**KEY_WORD:";
		private const string TATGET_SERVER = "**TARGET_SERVER:";
		private const string IS_PREVIEWSERVER = "**IS_PREVIEWSERVER:";
		private const string ERROR_MESSAGE = "**ERROR_MESSAGE:";
		private const string RESULT_FILES = "**RESULT_FILES:";
		private const string END_MARK = "**END:";
		private const string QUERY_WHERE_RESTRICTIONS = "**QUERY_WHERE_RESTRICTIONS:";

		/// <summary>
		/// The restriction is built from these settings once, in the constructor, while the keyword
		/// and search place are read again at search time.
		/// </summary>
		private SearchSettingInfo mSearchSettingInfo = null;
		/// <summary>
		/// Stays null when no item type was selected; the local thread then skips the query, and a
		/// request file carries it as an empty quoted value.
		/// </summary>
		private string mQueryWhereRestrictions = null;

		private ResourceManager mRsrcMngr;

		// Search in local
		private bool WDSearchLocalCancelFlag = false;
		/// <summary>
		/// Null until the query has produced a reader, so a search that fails earlier returns null
		/// to the caller.
		/// </summary>
		private List<string> WDSSearchLocalResult = null;
		/// <summary>
		/// Shown modally by WDSearchLocalProgressBarStart and updated only through
		/// Form1.threadForm1.Invoke.
		/// </summary>
		private ProgressBar.ProgressBar wdsSearchProgressBar = null;

		// Work Folder
		private static string mWorkFolderName = ".RSWork";
		/// <summary>
		/// setWorkFolder recomputes this from the current directory at the start of every remote
		/// search.
		/// </summary>
		private static string mWorkFolderPath = null;

		// Tmp File
		private string mRequestFileName = null;		// Request File name
		private string mRequestFilePath = null;		// Request File path
		private string mResutlFileName = null;		// Result File name
		private string mResutlFilePath = null;		// Result File path

		/// <summary>
		/// True when the target's server name matches an entry of Preview.PreviewServerLIST
		/// ignoring case; the request then goes to that server only.
		/// </summary>
		private bool mIsPreviewServer = false;
		private string mFormatSearchPlace = null;	// local path-> show path, SERVER-Path->UNC path

		public CallWDS(SearchSettingInfo inSettingInfo, ResourceManager inRm)
		{
			mSearchSettingInfo = inSettingInfo;
			mRsrcMngr = inRm;

			// AQS Restrictions
			string whatRestriction = makeWhatRestriction();
			string whenRestriction = makeWhenRestriction();

			// A null type restriction means nothing to search: the date part is dropped too and
			// mQueryWhereRestrictions stays null. Both parts start with " AND", and a null date
			// part concatenates as nothing.
			if (whatRestriction != null)
			{
				// The mapi: scope brings mail items into the index query; the reader loop keeps
				// them apart from file hits.
				if (inSettingInfo.IsEnableOutlook)
				{
					mQueryWhereRestrictions = "AND (scope = 'otfs:' OR scope = 'file:' OR scope = 'mapi:')" + whatRestriction + whenRestriction;
				}
				else
				{
					mQueryWhereRestrictions = "AND (scope = 'otfs:' OR scope = 'file:')" + whatRestriction + whenRestriction;
				}
			}
		}

		#region Search in Local
		private delegate void SetProgressValueDelegate(ProgressBar.ProgressBar pbar, int num);
		private delegate void SetProgressTitleDelegate(ProgressBar.ProgressBar pbar, string title);

		// Search in Local
		public List<string> WDSearchLocal()
		{
			// Cleared first so a query that never runs or fails early returns null rather than a
			// previous search's list.
			WDSSearchLocalResult = null;
			wdsSearchProgressBar = new ProgressBar.ProgressBar();	// 検索スレッドが進捗を知らせる前に作っておく

			// Search
			Thread th = new Thread(new ThreadStart(WDSearchLocalThreadFunc));
			// A background thread does not keep the process alive if the application closes
			// mid-search.
			th.IsBackground = true;
			th.Start();

			// Show ProgressBar
			WDSearchLocalProgressBarStart();
			// ShowDialog blocks until the progress dialog closes, so the field is read only after
			// that; it holds the hits kept so far, or null if the list was never created.
			return WDSSearchLocalResult;
		}

		private string CreateFixedSearchKeyword(string keyword)
		{
			string fixedKeyword = keyword;

			// Splits on both the ASCII space and the full-width space and drops empty pieces, so
			// blank input yields an empty string; null input would throw here, which the caller
			// prevents by checking for null.
			string[] keywordSplitBySpace = fixedKeyword.Split(new char[] { ' ', '　' }, StringSplitOptions.RemoveEmptyEntries);

			// quote each keyword
			for (int i = 0; i < keywordSplitBySpace.Length; i++)
			{
				// Quotes are added only where missing, so each term becomes a quoted phrase:
				// annual "report gives "annual" "report". A lone " counts as both start and end
				// and stays one character.
				if (!keywordSplitBySpace[i].StartsWith("\""))
				{
					keywordSplitBySpace[i] = "\"" + keywordSplitBySpace[i];
				}
				if (!keywordSplitBySpace[i].EndsWith("\""))
				{
					keywordSplitBySpace[i] = keywordSplitBySpace[i] + "\"";
				}
			}

			// make keyword sentence again
			string resultKeyword = "";
			for (int i = 0; i < keywordSplitBySpace.Length; i++)
			{
				if (i > 0)
				{
					resultKeyword += " ";
				}
				resultKeyword += keywordSplitBySpace[i];
			}

			return resultKeyword;
		}

		// Search in Local Thread
		private void WDSearchLocalThreadFunc()
		{
			try
			{
				// With no keyword or no restriction the query is skipped, but progress is still
				// pushed to 100 for the dialog.
				if ((mSearchSettingInfo.SearchKeyword == null) || (mQueryWhereRestrictions == null))
				{
					SetWDSearchLocalProgressValueInvoke(100);
					return;
				}

				string fixedSearchKeyword = CreateFixedSearchKeyword(mSearchSettingInfo.SearchKeyword);

				WDSearchLocalCancelFlag = false;

				try
				{
					// Windows Search OLE DB provider; the SQL it runs comes from the SystemIndex
					// catalog's query helper below.
					using (OleDbConnection connection = new OleDbConnection("Provider=Search.CollatorDSO;" + "Extended Properties='Application=Windows';"))
					{
						connection.Open();
						try
						{
							CSearchManager manager = new CSearchManagerClass();
							CSearchCatalogManager catalog = manager.GetCatalog("SystemIndex");
							CSearchQueryHelper queryHelper = catalog.GetQueryHelper();

							// AQS Restrictions
							queryHelper.QueryWhereRestrictions = mQueryWhereRestrictions;

							// The helper merges the quoted keywords with the stored
							// where-restriction; column 0 of each row is read below as the item's
							// path or URL.
							string sSQL = queryHelper.GenerateSQLFromUserQuery(fixedSearchKeyword);

							OleDbCommand command = new OleDbCommand();
							command.Connection = connection;
							command.CommandText = sSQL;
							OleDbDataReader reader = command.ExecuteReader();

							WDSSearchLocalResult = new List<string>();
							List<string> mapiResults = new List<string>();
							// Stops on cancel, on end of rows, or once WDSmaxResultsCount hits
							// have been kept; rows rejected by the folder filter do not count
							// toward the limit.
							while (!WDSearchLocalCancelFlag && reader.Read())
							{
								// Result Files Max = WDSmaxResultsCount
								if (WDSSearchLocalResult.Count >= WDSmaxResultsCount)
								{
									break;
								}

								// Progress Bar  5 - 75
								SetWDSearchLocalProgressValueInvoke(5 + 70 * WDSSearchLocalResult.Count / WDSmaxResultsCount);

								string resultFilePath = reader.GetString(0);
								// For otfs: URLs everything after the first '}' is kept, slashes
								// are flipped and one backslash is prefixed, so a tail
								// /srv/share/a.doc becomes \\srv\share\a.doc; with no '}', IndexOf
								// is -1 and the whole string is kept.
								if (resultFilePath.StartsWith("otfs:") || resultFilePath.StartsWith("OTFS:"))
								{
									int i = resultFilePath.IndexOf('}');
									resultFilePath = resultFilePath.Substring(i + 1);
									resultFilePath = resultFilePath.Replace('/', '\\');
									resultFilePath = "\\" + resultFilePath;
								}

								if (resultFilePath.StartsWith("mapi:"))
								{
									mapiResults.Add(resultFilePath);
								}
								else
								{
									// File hits are kept only when they lie under the folder
									// currently selected in the main form.
									if (WDSearchLocalIsSelectedFolder(resultFilePath))
									{
										WDSSearchLocalResult.Add(resultFilePath);
									}
								}
							}
							reader.Close();
						}
						catch (COMException )
						{
							MessageBox.Show(mRsrcMngr.GetString("MESSAGE_DESKTOP_SEARCH_ERROR"), mRsrcMngr.GetString("MESSAGE_ERROR"));
						}

					}


				}
				catch (Exception )
				{
					// query error
					MessageBox.Show(mRsrcMngr.GetString("MESSAGE_DESKTOP_SEARCH_ERROR"), mRsrcMngr.GetString("MESSAGE_ERROR"));
				}
				// Reached after either the success or the error path, so the bar always gets its
				// final value here.
				SetWDSearchLocalProgressValueInvoke(100);
			}
			catch (Exception ex)
			{
				// Only failures outside the query itself reach this log, such as one in keyword
				// preparation.
				CSystemLogger.WriteLog(CSystemLogger.loggingTag.LOGGING_ERROR, "WDSearchLocalThreadFunc ", ex.Message);
			}
		}

		private bool WDSearchLocalIsSelectedFolder(string filePath)
		{
			// A null path or no selected folder accepts every hit. Otherwise GetFullPath is tried
			// first, and when it returns the text unchanged the text is treated as tree-node text
			// and mapped to a search place.
			if ((filePath != null) && (Form1.LastSetFolderFiles != null))
			{
				string folderPath = FastMultiViewerControl.GetFullPath(Form1.LastSetFolderFiles);
				if (folderPath == Form1.LastSetFolderFiles)
				{
					folderPath = Form1.GetSearchPlacePathFromNodeText(Form1.LastSetFolderFiles);
				}
				// if local, check everything
				if (folderPath == mRsrcMngr.GetString("LOCAL"))
				{
					return true;
				}
				// check path
				folderPath = folderPath.Replace("\\", "/").TrimEnd('/') + "/";	// 同じ名前で始まる隣のフォルダは含めない
				folderPath = folderPath.ToLower();
				// This is a case-insensitive containment test, not a prefix test: c:/docs/ matches
				// c:/docs/a.txt and also any path that contains that text further along.
				if (filePath.Replace("\\", "/").ToLower().Contains(folderPath))
				{
					return true;
				}
				return false;
			}
			return true;
		}

		// Progress Bar
		public void WDSearchLocalProgressBarStart()
		{
			wdsSearchProgressBar.Text = mRsrcMngr.GetString("DM_Searching");
			wdsSearchProgressBar.SetCancelCallbackFunc(this.WDSearchLocalProgressBarCancelFunc);
			// Runs on the thread that called WDSearchLocal and blocks it until the dialog, owned
			// by Form1.threadForm1, closes.
			wdsSearchProgressBar.ShowDialog(Form1.threadForm1);
		}

		public void WDSearchLocalProgressBarCancelFunc()
		{
			// Only raises the flag; the reader loop notices it at its next row, while the bar is
			// set to 100 at once.
			WDSearchLocalCancelFlag = true;
			SetWDSearchLocalProgressValueInvoke(100);
		}

		private void SetWDSearchLocalProgressValueInvoke(int num)
		{
			try
			{
				// Invoke runs SetProgressValue synchronously on the form's UI thread; any
				// exception, for example from a disposed form, is swallowed so progress reporting
				// cannot abort the search.
				Form1.threadForm1.Invoke(new SetProgressValueDelegate(CallWDS.SetProgressValue), wdsSearchProgressBar, num);
			}
			catch (Exception )
			{
			}
		}

		private void SetWDSearchLocalProgressTitleInvoke(string title)
		{
			try
			{
				Form1.threadForm1.Invoke(new SetProgressTitleDelegate(CallWDS.SetProgressTitle), wdsSearchProgressBar, title);
			}
			catch (Exception )
			{
			}
		}

		private static void SetProgressValue(ProgressBar.ProgressBar pbar, int num)
		{
			pbar.Value = num;
		}

		private static void SetProgressTitle(ProgressBar.ProgressBar pbar, string title)
		{
			pbar.Text = title;
		}

		#endregion Search in Local

		#region Search at remote PCs
		// Search at PCs
		public List<string> WDSearchServer(string networkDrive)
		{
			List<string> resultFiles = null;

			// With no keyword nothing touches the network and null is returned; a non-empty
			// networkDrive replaces the configured search place.
			if (mSearchSettingInfo.SearchKeyword == null)
			{
				return null;
			}

			resultFiles = searchServer(networkDrive);

			return resultFiles;
		}

		// Where Restrictions
		private string makeWhatRestriction()
		{
			// Builds an OR list of type tags that is wrapped in a System.ItemType clause, e.g.
			// FileAndDir with Word and Pdf selected gives " AND Contains(System.ItemType, 'folder
			// or Directory OR doc OR docx OR rtf OR pdf')". Returns null when nothing was chosen.
			string retStr = null;

			// Where Restrictions
			if (mSearchSettingInfo.SearchObject == SearchSettingInfo.SearchObjectItem.DirOnly.ToString())
			{
				// Folder
				retStr = mTag_Dir;						// only Folder
			}
			else
			{
				if (mSearchSettingInfo.SearchObject == SearchSettingInfo.SearchObjectItem.FileAndDir.ToString())
				{
					// File and Folder
					retStr = mTag_Dir;
				}
				if (mSearchSettingInfo.SearchFileTypeList.Contains(SearchSettingInfo.SearchFileTypeItem.Word.ToString()))
				{
					// Word
					retStr = addSearchFileTypeRestriction(mTag_Word, retStr);
				}
				if (mSearchSettingInfo.SearchFileTypeList.Contains(SearchSettingInfo.SearchFileTypeItem.Ppt.ToString()))
				{
					// PPT
					retStr = addSearchFileTypeRestriction(mTag_PPT, retStr);
				}
				if (mSearchSettingInfo.SearchFileTypeList.Contains(SearchSettingInfo.SearchFileTypeItem.Excel.ToString()))
				{
					// Excel
					retStr = addSearchFileTypeRestriction(mTag_Excel, retStr);
				}
				if (mSearchSettingInfo.SearchFileTypeList.Contains(SearchSettingInfo.SearchFileTypeItem.Xps.ToString()))
				{
					// XPS
					retStr = addSearchFileTypeRestriction(mTag_XPS, retStr);
				}
				if (mSearchSettingInfo.SearchFileTypeList.Contains(SearchSettingInfo.SearchFileTypeItem.Txt.ToString()))
				{
					// Text
					retStr = addSearchFileTypeRestriction(mTag_TXT, retStr);
				}
				if (mSearchSettingInfo.SearchFileTypeList.Contains(SearchSettingInfo.SearchFileTypeItem.Html.ToString()))
				{
					// HTML
					retStr = addSearchFileTypeRestriction(mTag_HTML, retStr);
				}
				if (mSearchSettingInfo.SearchFileTypeList.Contains(SearchSettingInfo.SearchFileTypeItem.Pdf.ToString()))
				{
					// PDF
					retStr = addSearchFileTypeRestriction(mTag_PDF, retStr);
				}
				if (mSearchSettingInfo.SearchFileTypeList.Contains(SearchSettingInfo.SearchFileTypeItem.Ai.ToString()))
				{
					// ILL
					retStr = addSearchFileTypeRestriction(mTag_ILL, retStr);
				}
				if (mSearchSettingInfo.SearchFileTypeList.Contains(SearchSettingInfo.SearchFileTypeItem.Jpg.ToString()))
				{
					// JPEG
					retStr = addSearchFileTypeRestriction(mTag_JPG, retStr);
				}
				if (mSearchSettingInfo.SearchFileTypeList.Contains(SearchSettingInfo.SearchFileTypeItem.Bmp.ToString()))
				{
					// BMP
					retStr = addSearchFileTypeRestriction(mTag_BMP, retStr);
				}
				if (mSearchSettingInfo.SearchFileTypeList.Contains(SearchSettingInfo.SearchFileTypeItem.Png.ToString()))
				{
					// PNG
					retStr = addSearchFileTypeRestriction(mTag_PNG, retStr);
				}
				if (mSearchSettingInfo.SearchFileTypeList.Contains(SearchSettingInfo.SearchFileTypeItem.Tiff.ToString()))
				{
					// TIFF
					retStr = addSearchFileTypeRestriction(mTag_TIFF, retStr);
				}
				if (mSearchSettingInfo.SearchFileTypeList.Contains(SearchSettingInfo.SearchFileTypeItem.Gif.ToString()))
				{
					// GIF
					retStr = addSearchFileTypeRestriction(mTag_GIF, retStr);
				}
				if (mSearchSettingInfo.SearchFileTypeList.Contains(SearchSettingInfo.SearchFileTypeItem.DWF.ToString()))
				{
					// DWF
					retStr = addSearchFileTypeRestriction(mTag_DWF, retStr);
				}
				if (mSearchSettingInfo.SearchFileTypeList.Contains(SearchSettingInfo.SearchFileTypeItem.DWG.ToString()))
				{
					// DWG
					retStr = addSearchFileTypeRestriction(mTag_DWG, retStr);
				}
				if (mSearchSettingInfo.SearchFileTypeList.Contains(SearchSettingInfo.SearchFileTypeItem.XDW.ToString()))
				{
					// XDW
					retStr = addSearchFileTypeRestriction(mTag_XDW, retStr);
				}
				if (mSearchSettingInfo.SearchFileTypeList.Contains(SearchSettingInfo.SearchFileTypeItem.LTB.ToString()))
				{
					// LTB
					retStr = addSearchFileTypeRestriction(mTag_LTB, retStr);
				}
				// Plugin-provided types are appended after the built-in ones.
				retStr = this.addSearchFileTypeRestrictionByPlugins(retStr);

			}
			if (retStr != null)
			{
				retStr = " AND Contains(System.ItemType, '" + retStr + "')";
			}
			return retStr;
		}

		private string addSearchFileTypeRestrictionByPlugins(string inWhereRestriction)
		{
			string retStr = inWhereRestriction;
			LeafThrough.Preview.CreatePreviewPluginsSetup();
			int num = 1;
			// Plugins are matched by position: the first answers to the type key XXX1, the second
			// to XXX2, and so on.
			foreach (LeafThrough.Preview.CreatePreviewPlugIn plugIn in LeafThrough.Preview.createPreviewPlugIns)
			{
				if (mSearchSettingInfo.SearchFileTypeList.Contains("XXX" + num))
				{
					// Splitting on ';', spaces and dots turns an extension string like .abc; .xyz
					// into the tags abc and xyz.
					string[] tagDomains = plugIn.Extention.Split(new char[] { ';', ' ', '.' }, StringSplitOptions.RemoveEmptyEntries);
					foreach (string tagDomain in tagDomains)
					{
						retStr = this.addSearchFileTypeRestriction(tagDomain, retStr);
					}
				}
				num++;
			}
			return retStr;
		}

		// When Restrictions
		private string makeWhenRestriction()
		{
			string retStr = null;

			// With no date selected there is no date clause.
			if (mSearchSettingInfo.SearchDate == SearchSettingInfo.SearchDateItem.NoneSpecified.ToString())
			{
				return null;
			}

			DateTime searchSttDate;
			DateTime searchEndDate;
			TimeSpan tsUTC = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);

			if (mSearchSettingInfo.SearchDate == SearchSettingInfo.SearchDateItem.withinAWeek.ToString())
			{
				// The end bound is tomorrow's midnight, so today is included; on the 10th a week
				// spans the 4th 00:00 up to, but not including, the 11th 00:00.
				searchEndDate = DateTime.Now.AddDays(+1);
				searchSttDate = searchEndDate.AddDays(-7);
			}
			else if (mSearchSettingInfo.SearchDate == SearchSettingInfo.SearchDateItem.withinAMonth.ToString())
			{
				searchEndDate = DateTime.Now.AddDays(+1);
				searchSttDate = searchEndDate.AddMonths(-1);
			}
			else if (mSearchSettingInfo.SearchDate == SearchSettingInfo.SearchDateItem.withinAYear.ToString())
			{
				searchEndDate = DateTime.Now.AddDays(+1);
				searchSttDate = searchEndDate.AddYears(-1);
			}
			else
			{
				// Specified
				searchEndDate = mSearchSettingInfo.SearchSpecifiedDate_End.AddDays(+1);
				searchSttDate = mSearchSettingInfo.SearchSpecifiedDate_Start;
			}

			// adjust to UTC
			searchSttDate = searchSttDate.Date.Subtract(tsUTC);
			searchEndDate = searchEndDate.Date.Subtract(tsUTC);

			// The invariant culture keeps '/' as the date separator in the custom format, whatever
			// the user's locale is.
			retStr = " AND(System.ItemDate >= '" + searchSttDate.ToString("yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture)
				+ "') AND(System.ItemDate < '" + searchEndDate.ToString("yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "')";

			return retStr;
		}

		// Add Search File Type Restriction
		private string addSearchFileTypeRestriction(string inFileTypeTag, string inWhereRestriction)
		{
			// " OR " is inserted only when text already exists; starting from null, the result is
			// just the tag.
			string retStr = inWhereRestriction;

			if (retStr != null)
			{
				retStr += " OR ";
			}
			retStr += inFileTypeTag;

			return retStr;
		}

		// Search
		private List<string> searchServer(string networkDrive)
		{
			List<string> retResultFiles = null;
			bool isOk = true;

			// 1 Work Folder
			if (setWorkFolder() == false)
			{
				isOk = false;
			}

			// 2 Request
			string searchPlace = mSearchSettingInfo.SearchPlace;
			if ((networkDrive != null) && (networkDrive.Length > 0))
			{
				searchPlace = networkDrive;
			}
			if (isOk)
			{
				// The place is converted to a UNC path so its server name can be compared with the
				// preview server list.
				mFormatSearchPlace = Preview.GetUNCPath(searchPlace);

				// PreviewServer List
				if ((Preview.PreviewServerLIST != null) && (Preview.PreviewServerLIST.Count > 0))
				{
					// isPreviewServer
					string thatServerName = ConvertPreviewData.getServerNameFromUNCPath(mFormatSearchPlace);
					// The flag ends true only when some entry matches; each mismatch resets it,
					// clearing a value left from an earlier search.
					foreach (string serverName in Preview.PreviewServerLIST)
					{
						if (thatServerName.ToUpper() == serverName.ToUpper())
						{
							mIsPreviewServer = true;
							break;
						}
						mIsPreviewServer = false;
					}

					// The expected reply name is Re_ plus the request name, and its local copy
					// goes into the work folder.
					if ((makeRequestFile() == true) && (mRequestFileName != null))
					{
						// written finished
						// mark = Re_+Request File Name
						mResutlFileName = SERVERSERCH_RESULTFILE_MARK + mRequestFileName;
						mResutlFilePath = (mWorkFolderPath + "\\" + mResutlFileName);
					}
					else
					{
						isOk = false;
					}
				}
				else
				{
					// Without any configured preview server there is nobody to ask, so the search
					// fails with null.
					isOk = false;
				}
			}

			// 3 search
			if (isOk)
			{
				retResultFiles = remoteSearch();
			}
			// 4 clean up work folder
			DirectoryInfo di = new DirectoryInfo(mWorkFolderPath);
			if (di.Exists)
			{
				FileInfo[] fiList = di.GetFiles();
				if (fiList != null)
				{
					if (fiList.Length > 0)
					{
						foreach (FileInfo fi in fiList)
						{
							try
							{
								fi.Delete();
							}
							catch
							{
							}
						}
					}
				}
			}
			return retResultFiles;
		}

		private bool setWorkFolder()
		{
			bool retIsOk = true;
			// The folder sits under the process's current directory, which can differ from the
			// executable's folder.
			mWorkFolderPath = Directory.GetCurrentDirectory() + "\\" + mWorkFolderName;
			try
			{
				if (Directory.Exists(mWorkFolderPath) == false)
				{
					if (Directory.CreateDirectory(mWorkFolderPath) == null)
					{
						retIsOk = false;
					}
				}
			}
			catch (Exception )
			{
				retIsOk = false;
			}
			if (retIsOk)
			{
				// Leftover files from an earlier search are deleted before a new request is
				// written; delete failures are ignored.
				DirectoryInfo di = new DirectoryInfo(mWorkFolderPath);
				FileInfo[] fiList = di.GetFiles();
				if (fiList != null)
				{
					if (fiList.Length > 0)
					{
						foreach (FileInfo fi in fiList)
						{
							try
							{
								fi.Delete();
							}
							catch
							{
							}
						}
					}
				}
			}
			return retIsOk;
		}

		private bool makeRequestFile()
		{
			DateTime date = DateTime.Now;
			string dateStr = null;
			bool retIsOk = true;
			FileSecurity fSecurity = null;
			FileInfo Finfo = null;
			try
			{
				// The name is the machine name plus the current date and time with '/' and ':'
				// removed, so its exact form follows the culture's short date and long time
				// formats, and two requests in the same second get the same name.
				dateStr = date.ToShortDateString() + date.ToLongTimeString();
				dateStr = dateStr.Replace("/", "");
				dateStr = dateStr.Replace(":", "");
				mRequestFileName = Environment.MachineName.ToString() + "_" + dateStr;
				mRequestFilePath = mWorkFolderPath + "\\" + mRequestFileName;

				if (writeRequestFile())
				{
					Finfo = new FileInfo(mRequestFilePath);
					if (Finfo != null)
					{
						try {	// ファイルの ACL が無い環境 (Mono) では共有先の権限に任せる
						// Grants Everyone full control on the local request file; the copy placed
						// on the server is a separate file created by CopyParamFile.
						fSecurity = Finfo.GetAccessControl();
						fSecurity.AddAccessRule(new FileSystemAccessRule(
							"Everyone",
							FileSystemRights.FullControl,
							AccessControlType.Allow));
						File.SetAccessControl(Finfo.FullName, fSecurity);
						} catch (PlatformNotSupportedException) { }
					}
					else
					{
						retIsOk = false;
					}
				}
				else
				{
					// write error
					retIsOk = false;
				}
			}
			catch (Exception )
			{
				retIsOk = false;
			}

			return retIsOk;
		}

		private bool writeRequestFile()
		{

			StreamWriter sw = null;
			bool isOk = true;
			try
			{
				// Uses Shift_JIS, matching CopyParamFile and readResultFile; any existing file of
				// the same name is replaced.
				sw = new StreamWriter(new FileStream(mRequestFilePath, FileMode.Create), Encoding.GetEncoding("Shift_JIS"));

				if (sw != null)
				{
					// The order of lines is fixed: keyword, target server, preview-server flag,
					// restriction, then a bare END_MARK. Errors inside the single write helpers
					// are swallowed, so success here means the stream was opened and closed.
					writeString(sw, KEY_WORD, mSearchSettingInfo.SearchKeyword);
					writeString(sw, TATGET_SERVER, mFormatSearchPlace);
					writeFlag(sw, IS_PREVIEWSERVER, mIsPreviewServer);
					writeString(sw, QUERY_WHERE_RESTRICTIONS, mQueryWhereRestrictions);
					sw.WriteLine(END_MARK);
					sw.Close();
				}
				else
				{
					isOk = false;
				}
			}
			catch (Exception )
			{
				if (sw != null)
				{
					sw.Close();
				}
				isOk = false;
			}
			return isOk;
		}

		private void writeFlag(StreamWriter inSW, string inKeyName, bool inFlag)
		{
			string flagStr = "1";

			try
			{
				if (inFlag == false)
				{
					flagStr = "0";
				}
				// Writes the flag as "1" or "0" inside quotes, e.g. **IS_PREVIEWSERVER:"1".
				inSW.WriteLine(inKeyName + "\"" + flagStr + "\"");
			}
			catch (Exception )
			{
			}
		}

		private void writeString(StreamWriter inSW, string inKeyName, string inStr)
		{
			try
			{
				// A null value concatenates as nothing, giving an empty quoted value.
				inSW.WriteLine(inKeyName + "\"" + inStr + "\"");
			}
			catch (Exception )
			{
			}
		}

		private List<string> remoteSearch()
		{
			string thatServerName = null;
			List<string> resultFiles = null;

			bool isTimeOver = false;
			// Send Request
			if (mIsPreviewServer)
			{
				// This PC is Preview Server
				thatServerName = ConvertPreviewData.getServerNameFromUNCPath(mFormatSearchPlace);
				resultFiles = RequestToPreviewServer(thatServerName, ref isTimeOver);
			}
			else
			{
				// Send PreviewServer
				if ((Preview.PreviewServerLIST != null) && (Preview.PreviewServerLIST.Count > 0))
				{
					foreach (string thatPreviewServer in Preview.PreviewServerLIST)
					{
						resultFiles = RequestToPreviewServer(thatPreviewServer, ref isTimeOver);
						// Stops at the first server that returns a non-empty list, or at a timeout
						// so the user is not made to wait on every server.
						if (((resultFiles != null) && (resultFiles.Count > 0)) || (isTimeOver))
						{
							break;
						}
					}
				}
			}
			return resultFiles;
		}

		private List<string> RequestToPreviewServer(string inPreviewServer, ref bool isTimeOver)
		{
			string prevFolderPath = null;
			string reqPath = null;
			string resPath = null;

			List<string> resultFiles = null;

			try
			{
				if ((inPreviewServer != null) && (inPreviewServer.Length > 0))
				{
					// PC
					prevFolderPath = "\\\\" + inPreviewServer + "\\" + SERVERSERCH_SHARE;
					// Request Folder
					reqPath = prevFolderPath + "\\" + SERVERSERCH_REQUEST;
					// Result Folder
					resPath = prevFolderPath + "\\" + SERVERSERCH_RESULT;

					// If the share or either subfolder is missing, the server is skipped with a
					// null result and no waiting.
					if (Directory.Exists(prevFolderPath) && Directory.Exists(reqPath) && Directory.Exists(resPath))
					{
						string reqPathFilePath = reqPath + "\\" + mRequestFileName;
						CopyParamFile(mRequestFilePath, reqPathFilePath);

						int i = 0;
						string searchResultPath = null;
						// Polls up to 30 times, one second apart, so about 30 seconds per server.
						while (i < 30)
						{
							searchResultPath = resPath + "\\" + mResutlFileName;

							if (File.Exists(searchResultPath))
							{
								try
								{
									// Moving the reply takes it off the share before parsing; if
									// the move or read throws, polling simply continues.
									File.Move(searchResultPath, mResutlFilePath);
									resultFiles = readResultFile(mResutlFilePath);
									try
									{
										File.Delete(mResutlFilePath);
									}
									catch
									{
									}
									break;
								}
								catch (Exception )
								{
								}
							}

							System.Threading.Thread.Sleep(1000);
							i++;
							// After the last wait the user is told, and isTimeOver stops
							// remoteSearch from trying further servers.
							if (i == 30)
							{
								MessageBox.Show(mRsrcMngr.GetString("MESSAGE_NOT_RESPONSE_FROM_PREVIEW_SERVER"),
									mRsrcMngr.GetString("NOT_RESPONSE_FROM_PREVIEW_SERVER"));
								isTimeOver = true;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Search Error",
							MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			return resultFiles;
		}

		private void CopyParamFile(string src,string dest)
		{
			// Copies the request as Shift_JIS text into the server's Request folder; exceptions
			// propagate to RequestToPreviewServer, which shows them.
			using (StreamReader srcReader = new StreamReader(src, Encoding.GetEncoding("Shift_JIS")))
			{

				string srcString = srcReader.ReadToEnd();

				// 書き込むファイルが既に存在している場合は、上書きする
				using (StreamWriter destWriter = new StreamWriter(new FileStream(dest, FileMode.Create), Encoding.GetEncoding("Shift_JIS")))
				{
					destWriter.Write(srcString);
					destWriter.Flush();
					destWriter.Close();
				}

			}
		}

		private List<string> readResultFile(string inResultFile)
		{
			List<string> filePathList = null;
			StreamReader sr = null;
			string fileLine = null;
			string version = null;
			try
			{
				if (inResultFile != null)
				{
					if (File.Exists(inResultFile))
					{
						sr = new StreamReader(inResultFile, Encoding.GetEncoding("Shift_JIS"));
						if (sr != null)
						{
							// Lines count only after a **VERSION: line whose quoted value is 1.0.
							// A **RESULT_FILES: line starts a new list, each later line is added
							// verbatim as a path, and **END: stops. So VERSION "1.0",
							// RESULT_FILES, \\srv\a.doc, END yields one path.
							while (sr.Peek() != -1)
							{
								fileLine = sr.ReadLine();
								int buffSize = fileLine.Length;
								if (fileLine.StartsWith(VERSION_NO))
								{
									version = getKeyValue(VERSION_NO, fileLine);
								}
								if (version == "1.0")
								{
									if (fileLine.StartsWith(END_MARK))
									{
										// FINISH!!
										break;
									}
									else if (fileLine.StartsWith(RESULT_FILES))
									{
										filePathList = new List<string>();
									}
									else
									{
										if (filePathList != null)
										{
											filePathList.Add(fileLine);
										}
									}
								}
							}
							sr.Close();
						}
					}
				}
			}
			catch (Exception )
			{
				// After a read error the lines collected so far are still returned; null means the
				// file was missing or no RESULT_FILES marker was seen.
				if (sr != null)
				{
					sr.Close();
				}
			}

			return filePathList;
		}

		private string getKeyValue(string inKeyName, string inStr)
		{
			string retStr = "";
			int i = 0;
			int j = 0;
			try
			{
				i = inKeyName.Length;
				j = inStr.Length;
				// At least one character must sit between the quotes. For example, key **VERSION:
				// (10 chars) on **VERSION:"1.0" (15 chars) passes 14 - 10 > 1 and takes
				// Substring(11, 3), which is 1.0. An empty "" value, or a value without quotes at
				// both ends, yields an empty string.
				if (((j - 1) - i) > 1)
				{
					if (inStr[i] == '"' && inStr[j - 1] == '"')
					{
						retStr = inStr.Substring((i + 1), (j - i - 2));
					}
				}
			}
			catch (Exception )
			{
			}
			return retStr;
		}
		#endregion Search at remote PCs
	}
}
