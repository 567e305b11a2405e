/*
 * Partial part of the main form that maps paths onto the folder tree, adds search-result and
 * favorites nodes, and runs the web pane next to the page viewer. searchNode walks a path's parts
 * down from dnMyDrives or NotesNode, selecting each match and then trimming nodeHistory by the
 * number of selections it made. webBrowserOn fills the Internet node from the user's .url
 * favorites and navigates. webBrowser1_DocumentCompleted turns page links into DisplayFile entries
 * for the viewer. splitContainer4 switches between a collapsed layout (SplitterWidth 1, fixed) and
 * a half-and-half layout (SplitterWidth 4). Keyboard shortcuts, a full-screen toggle and saving
 * favorites as a thumbnail container file are handled here too.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using cCells;
using System.IO;
using LeafThroughPlugIn;
using DigitalStampAPI;
using System.Resources;
using StartSetup;
using LeafThrough.Bookmark;

namespace LeafThrough
{
	public partial class Form1 : System.Windows.Forms.Form, IPlugInHost

	{
        /// <summary>
        /// Acts only when the tree already shows a horizontal scroll bar. Nothing scrolls if the
        /// client area is narrower than the node plus its icon. Otherwise it scrolls right until
        /// the node's right edge fits, or scrolls left until the icon and 2 pixels of margin are
        /// visible. Example: a client width of 200 and a node Right of 260 scroll by 60.
        /// </summary>
        public void SetTreeViewHScroll(TreeNode node)
        {
            // 水平スクロールバーの存在をチェックします
            if (Win32.IsShowHScrollBar(this.treeView1.Handle))
            {
                int minWidth;
                // Smallest width that shows both the icon and the label of this node.
                minWidth = treeView1.ImageList.ImageSize.Width +
                        node.Bounds.Width;

                if (treeView1.ClientSize.Width > minWidth)
                {
                    if (treeView1.ClientSize.Width < node.Bounds.Right)
                    {
                        Win32.SetTreeViewHScroll(
                        treeView1.Handle,
                        node.Bounds.Right - treeView1.ClientSize.Width);
                    }
                    else if (node.Bounds.Left <= 0)
                    {
                        Win32.SetTreeViewHScroll(
                        treeView1.Handle,
                        node.Bounds.Left - treeView1.ImageList.ImageSize.Width - 2);
                    }
                }
            }
        }

        /// <summary>
        /// Runs the account wizard with argument 2. If the wizard reports a change, it raises
        /// mUpdateTreeviewFlag and clears the wizard's own flag.
        /// </summary>
        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
            CServerAdministrateUsrAccount.CServerAdministrateUsrAccount adminUsrAccount
                = new CServerAdministrateUsrAccount.CServerAdministrateUsrAccount();
            adminUsrAccount.StartRegisterWizard(2);
            if (adminUsrAccount.UpdateFlag == true)
            {
                mUpdateTreeviewFlag = true;
                adminUsrAccount.UpdateFlag = false;
            }
        }

        private void toolStripMenuItem4_Click(object sender, EventArgs e)
        {
            DialogResult r;
            // The prompt shows the selected node's text in place of the FILEPATH placeholder. The
            // deletion itself uses mRequestDeleteServerName, and nothing is deleted when that name
            // is empty.
            r = MessageBox.Show(
                rm.GetString("IS_DELETE")
                .Replace("FILEPATH", treeView1.SelectedNode.Text),
                rm.GetString("WEBDAV_DELETE_DIALOG"),
                MessageBoxButtons.OKCancel);

            if (r == DialogResult.Cancel) return;

            if (mRequestDeleteServerName != "")
            {
                CServerAdministrateUsrAccount.CServerAdministrateUsrAccount adminUsrAccount
                    = new CServerAdministrateUsrAccount.CServerAdministrateUsrAccount();
                if (adminUsrAccount.DeleteRegisteredServer(mRequestDeleteServerName))
                {
                    mUpdateTreeviewFlag = true;
                    // After a successful delete, selection moves back to the WebDAV root node.
                    treeView1.SelectedNode = WebDAVServerNode;
                }
            }
        }

        /// <summary>
        /// Enables exactly one of the first two context menu items, depending on which tree level
        /// was clicked. Any other option leaves both items as they were.
        /// </summary>
        private void SetContextMenuOfWebDAV(ContextMenuOfWebDAVOption Option)
        {
            switch (Option)
            {
                case ContextMenuOfWebDAVOption.TopNodeClicked:
                    this.contextMenuStrip1.Items[0].Enabled = true;
                    this.contextMenuStrip1.Items[1].Enabled = false;
                    break;
                case ContextMenuOfWebDAVOption.SecondNodeClicked:
                    this.contextMenuStrip1.Items[0].Enabled = false;
                    this.contextMenuStrip1.Items[1].Enabled = true;
                    break;
            }
        }

		/// <summary>
		/// Returns false only when the file has no thumbnail preview; any other kind of preview is
		/// not checked.
		/// </summary>
		public bool isExistPreviewPredicate(string inFilePath){
			
			bool retFlag = true;
			Preview preview = new Preview(inFilePath);

			if (!preview.ExistPreview(Preview.PreviewFileType.PreviewFileType_thumbnailImage)) {
				retFlag = false;
			}

			return retFlag;
		}

		/// <summary>
		/// Resolves a path to a tree node by selecting each matching node from the root down, and
		/// returns null when a part is not found. Paths starting with "Notes\" are split on
		/// backslashes; the missing folders under them are created. Other paths go through
		/// DirectoryInfo, so relative paths become full paths. Example: "C:\Docs\a" splits into
		/// "C:", "Docs" and "a": the drive node is matched first, then "Docs" among its children,
		/// then "a". Letter case is ignored in all comparisons.
		/// </summary>
		private TreeNode searchNode(string inPath){

			TreeNode retNode = dnMyDrives;

			try{
				
				// Selecting dnMyDrives comes first, and the newest nodeHistory entry is dropped
				// right after it.
				treeView1.SelectedNode = dnMyDrives;
				treeView1.BeginUpdate();

				nodeHistory.RemoveAt(nodeHistory.Count - 1);
				// count records how many nodes the walk selects, so the same number of nodeHistory
				// entries can be trimmed at the end.
				int count = 0;
				TreeNode foundNode = null;
				bool found = false;

				string[] pathParts =null ;
				DirectoryInfo di = null ;
				if(inPath.StartsWith(@"Notes\"))
				{
					pathParts = inPath.Split(new Char[] { '\\' });
				
				}else{
				
					di = new DirectoryInfo(inPath);
					pathParts = di.FullName.Split(new Char[] { '\\', Path.DirectorySeparatorChar });
					// On a one-character root, the empty first part is replaced by the root name
					// so the loop treats it as a drive.
					if (di.Root.Name.Length == 1) pathParts[0] = di.Root.Name; // ルート "/" (Linux) をドライブとして扱う
				}

				int i = 0;
				foreach (string key in pathParts)
				{
					if (key.Length > 0)
					{
						
						// Only the first non-empty part is matched against drive nodes or
						// NotesNode; every later part is matched among the children of the
						// previous match.
						if (i == 0)
						{
							if (key == @"Notes") 
							{
								//Notesは特殊な場所
								retNode = NotesNode;
								treeView1.SelectedNode = retNode;	
								count++;
								found = true;
							}else{
								foreach (TreeNode dnDrive in dnMyDrives.Nodes)
								{
									// The first three characters of the root, in upper case (for
									// example "C:\"), are turned into a display name and compared
									// with each drive node's text.
									string displayName = Win32.GetDisplayName(di.Root.ToString().Substring(0, Math.Min(3, di.Root.ToString().Length)).ToUpper());
									
									if (dnDrive.Text.ToUpper().CompareTo(displayName.ToUpper()) == 0)
									{
										retNode = dnDrive;
										treeView1.SelectedNode = retNode;
										count++;
										found = true;
										break;
									}
								}
							}

						}
						else
						{
							// A part that was not found ends the walk; found stays false, so the
							// result becomes null.
							if (!found)
							{
								break;
							}
							found = false;
							foreach (TreeNode dnFolder in retNode.Nodes)
							{
								if (dnFolder.Text.ToUpper().CompareTo(key.ToUpper()) == 0)
								{
									foundNode = dnFolder;
									treeView1.SelectedNode = foundNode;
									count++;
									found = true;
									break;
								}
							}
							// Only Notes paths get missing parts created, as folder-icon nodes, so
							// the walk can go on below them.
							if (!found && pathParts[0] == @"Notes")
							{
								//見つからなかったらNotesの時作る
								TreeNode newNode= new TreeNode(key);
								newNode.ImageIndex = (int)iconImage.directory;
								newNode.SelectedImageIndex = 12;
								foundNode = AddNode(retNode.Nodes, newNode);
								treeView1.SelectedNode = foundNode;
								count++;
								found = true;


							}

							// retNode moves down one level, so the next part is searched among
							// this node's children.
							retNode = foundNode;

						}
					}
					++i;
				}
				{
				
					if (found){
						// foundNode stays null when only the drive or Notes root matched; retNode
						// is then that root node.
						if (foundNode != null) {
							retNode = foundNode;
						}

						// On success, it removes count−1 entries just below the newest one,
						// leaving one history entry for the whole walk. Example: count 3 removes
						// two entries.
						for (int v = 1; v < count; ++v){
							nodeHistory.RemoveAt(nodeHistory.Count - 2);
						}
					}
					else{
						// On failure, it removes every entry the walk added.
						for (int j = 1; j <= count; ++j)
						{
							nodeHistory.RemoveAt(nodeHistory.Count - 1);
						}
						retNode = null;
					}
                    SetTreeViewHScroll(retNode);
					treeView1.EndUpdate();
				}

			}catch(Exception e){
				Debug.WriteLine(">" + e.Message);

			}

			// The catch path skips the EndUpdate inside the try, so this call closes the
			// BeginUpdate in that case as well.
			if (treeView1 != null) treeView1.EndUpdate();

			return retNode;            
		}

		public void addSearchKeyToTreeView(string inKeyword, string inPlace)
		{
			// A place counts as local when it equals the localized local-search label or
			// IsLocalFile accepts it; any other place is treated as a server.
			if(inPlace == rm.GetString(DIRSEARCH_LOCAL) ||  IsLocalFile(inPlace)){
				//通常の検索はローカル検索となる。。
				addLocalSearchKeyToTreeView(inKeyword);
			}else{
				//サーバー検索
				addServerSearchKeyToTreeView(inKeyword, inPlace);
			}
			return;
		}

		private void addLocalSearchKeyToTreeView(string inKeyword)
		{
			// The local search root is added to the tree the first time a keyword arrives.
			if (!treeView1.Nodes.Contains(dekTopSearch)){
				dekTopSearch.ImageIndex = (int)iconImage.searchFolderClose;
				dekTopSearch.SelectedImageIndex = (int)iconImage.searchFolderClose;
				treeView1.Nodes.Add(dekTopSearch);
			}
			// A keyword already in searchKeyList returns early, so no duplicate node is created.
			foreach (string keyword in searchKeyList){
				if (keyword.CompareTo(inKeyword) == 0){
					return;
				}
			}

			searchKeyList.Add(inKeyword);

			treeView1.BeginUpdate();
            
			TreeNode node = new TreeNode(inKeyword);
			node.SelectedImageIndex = 12;
			node.ImageIndex = (int)iconImage.directory;
			treeView1.SelectedNode = node;
			
            AddNode(dekTopSearch.Nodes, node);
			treeView1.EndUpdate();

		}

		/// <summary>
		/// Keeps one ServerSearchInfo per search place, each with its own node under
		/// deskTopServerSearch. A keyword node is added under a place only if that place's
		/// mKeywordList does not already hold it. Nothing happens while mServerSearchInfoList is
		/// null.
		/// </summary>
		private void addServerSearchKeyToTreeView(string inKeyword, string inPlace)
		{
			bool needAddToTreeView = false;

			if (mServerSearchInfoList == null){
				return;
			}

			try{
				if (!treeView1.Nodes.Contains(deskTopServerSearch)){
					deskTopServerSearch.ImageIndex = (int)iconImage.searchFolderClose;
					deskTopServerSearch.SelectedImageIndex = (int)iconImage.searchFolderClose;
					treeView1.Nodes.Add(deskTopServerSearch);
				}
				ServerSearchInfo info = getServerSearchInfo(inPlace);

				if (info != null){
					if (!info.mKeywordList.Contains(inKeyword)){
						needAddToTreeView = true;
					}
				}else{
					// First search for this place: a new ServerSearchInfo is registered and its
					// node is attached before the keyword node is added below it.
					info = new ServerSearchInfo(inPlace);
					mServerSearchInfoList.Add(info);
					AddNode(deskTopServerSearch.Nodes, info.mServerSearchNode);

					needAddToTreeView = true;
				}

				if (needAddToTreeView){

					treeView1.BeginUpdate();

					TreeNode node = new TreeNode(inKeyword);
					node.SelectedImageIndex = 12;
					node.ImageIndex = (int)iconImage.directory;
					treeView1.SelectedNode = node;

					AddNode(info.mServerSearchNode.Nodes, node);
					treeView1.EndUpdate();
				}

			}catch (Exception e){
				Debug.WriteLine(e.StackTrace);
			}
		}

		/// <summary>
		/// Finds the ServerSearchInfo whose mSearchPlace equals inPlace, or returns null.
		/// </summary>
		private ServerSearchInfo getServerSearchInfo(string inPlace)
		{
			ServerSearchInfo retInfo = null;

			// Predicate takes a single argument, so the place is passed to
			// isExistsServerSearchInfo through the _place field. It must be set before Find runs.
			_place = inPlace;

			Predicate<ServerSearchInfo> pred = new Predicate<ServerSearchInfo>(isExistsServerSearchInfo);
			retInfo = mServerSearchInfoList.Find(pred);

			return retInfo;
		}

		private bool isExistsServerSearchInfo(ServerSearchInfo inInfo)
		{
			bool result = false;

			if (inInfo.mSearchPlace.CompareTo(_place) == 0){
				result = true;
			}

			return result;
		}

		/// <summary>
		/// Re-selecting the node that is already shown returns at once. The Internet root is filled
		/// only while it has no children, so favorites load a single time. The browser then opens
		/// the node's Tag URL, or the start page when Tag is null. The viewer is emptied and
		/// collapsed, so the browser takes the full width.
		/// </summary>
		private void webBrowserOn(TreeNode node)
		{
			if (selectedWebNode == node) return;

			if (node.FullPath.CompareTo(rm.GetString("INTERNET")) == 0 && node.GetNodeCount(true) == 0)
			{
				//ブックマークを読み込んで追加する
				treeView1.BeginUpdate();
				try {
					string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Favorites);
					DirectoryInfo dir = new DirectoryInfo(path);
					FileInfo[] files = dir.GetFiles();
					foreach (FileInfo file in files) {
						string name = Path.GetFileName(file.FullName);
						// Only files whose extension compares equal to ".url" become nodes; a file
						// that fails to read is skipped on its own.
						if (Path.GetExtension(name).CompareTo(".url")==0){
							try {
								using (StreamReader r = new StreamReader(file.FullName)) {
									string l = r.ReadLine();
									// The URL is taken from the first BASEURL= or URL= line, as
									// the text after the first '='.
									while(!l.StartsWith("BASEURL=") && !l.StartsWith("URL=")){
										l = r.ReadLine();
									}
									string url = l.Substring(l.IndexOf('=') + 1);
									Icon icon = System.Drawing.Icon.ExtractAssociatedIcon(file.FullName);
									imageList1.Images.Add(icon);
									// Each favorite's icon is appended to imageList1, and the node
									// uses that new last index.
									int iconIndex = imageList1.Images.Count - 1;
									// The node text drops the 4-character ".url" suffix. Example:
									// "News.url" becomes "News", with its URL kept in Tag.
									TreeNode favNode = new TreeNode(name.Substring(0, name.Length - 4));
									favNode.SelectedImageIndex = iconIndex;
									favNode.ImageIndex = iconIndex;
									favNode.Tag = url;
									AddNode(node.Nodes, favNode);
								}
							}catch(Exception){}
						}
					}
				}catch (Exception) { }
				treeView1.EndUpdate();
			}

			if (node.Tag != null)
			{
				webBrowser1.Url = new Uri((String)node.Tag);
			}else{
				webBrowser1.Url = new Uri(startSetup.getMainDisplayUrl());
			}
			toolStripLabelSearchResult.Text = "Results: 0";    

			SetFilesToViewer(	new List<String>(), 
								createPreviewFlag, 
								false, 
								false);
			selectedWebNode = node;
			// Collapsed layout: the splitter sits at the full width and cannot be dragged.
			splitContainer4.SplitterDistance = splitContainer4.Width;
			splitContainer4.IsSplitterFixed = true;
			splitContainer4.SplitterWidth = 1;

		}

		/// <summary>
		/// After a page loads, collects every anchor that points to a viewable file and shows them
		/// in the viewer beside the page. A webPreview value starting with "-1" turns this off.
		/// </summary>
		private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			try
			{
				if (webPreview.StartsWith("-1"))
				{
					return;
				}

				List<DisplayFile> displayFileList = new List<DisplayFile>();

				// リンク先を列挙
				foreach (HtmlElement link in webBrowser1.Document.GetElementsByTagName("A"))
				{
					string filePath = link.GetAttribute("href");
					string title = link.InnerText;
					string ext = Path.GetExtension(filePath);
					// A link with a file extension but no text uses its file name as its title.
					if (!String.IsNullOrEmpty(ext) && String.IsNullOrEmpty(title))
					{
						title = Path.GetFileName(filePath);
					}

					if (!String.IsNullOrEmpty(filePath) && !String.IsNullOrEmpty(title)) {

						filePath = filePath.Replace("+", " ");
						Uri fileUri = new Uri(filePath);
						string path = fileUri.ToString();
						// The redir?url=, /smb, ?seq= and ?page= rules each read the original URI
						// string. When several apply, the last one wins.
						int iRedir = fileUri.ToString().IndexOf("redir?url=");
						if (iRedir != -1)
						{
							// Keeps the target after "redir?url=", cut at its first '?'.
							path = fileUri.ToString().Substring(iRedir + "redir?url=".Length);
							if (path != "")
							{
								int idx = path.IndexOf("?");
								if (idx != -1)
								{
									path = path.Substring(0, idx);
								}
							}
						}
						int iSmb = fileUri.ToString().IndexOf("/smb");
						if (iSmb != -1)
						{
							// Text after "/smb" becomes a backslash path with one leading
							// backslash. Example: "/smb/srv/a.pdf" gives "\\srv\a.pdf".
							path = fileUri.ToString().Substring(iSmb + "/smb".Length);
							if (path != "")
							{
								path = "\\" + path.Replace("/", "\\");
							}
						}
						int iSeq = fileUri.ToString().IndexOf("?seq=");
						if (iSeq != -1)
						{
							path = fileUri.ToString().Substring(0, iSeq);
						}
						int iPage = fileUri.ToString().IndexOf("?page=");
						if(iPage != -1)
						{
							path = fileUri.ToString().Substring(0, iPage);
						}
						int pageNo = 1;
						int iPage2 = path.ToLower().IndexOf("#page=");
						if(iPage2 > 0)
						{
							pageNo = Convert.ToInt32(path.Substring(iPage2 + "#page=".Length).Split('&')[0]);
							path = path.Substring(0, iPage2);
						}
						string[] paths = path.Split(new Char[] { '/', '?' }, StringSplitOptions.RemoveEmptyEntries);
						if (paths.Length >= 3 && paths[paths.Length - 1] == "OpenDocument" && paths[paths.Length - 3] == "$defaultview")
						{
							// Notesに見える形式にする
							path = "Notes|" + paths[1] + "|";
							for (int j = 0; j < paths.Length - 5; j++)
							{
								if (j > 0) path += @"\";
								path += paths[2 + j];
							}
							path = path + "|???|" + paths[paths.Length - 2];
						}
						CheckURLtoUNCPath(ref path);
						CheckUNCtoLocalPath(ref path);

						if(path!=null && path.Length > 0){
							// Notes paths are always kept. Other paths are kept when the show-all
							// setting is on and a '.' lies within the last 12 characters, or, with
							// the setting off, when Preview supports the file. .html and .htm
							// files are excluded in both cases.
							if (path.StartsWith("Notes"))
							{
								displayFileList.Add(new DisplayFile(path, pageNo, title));
							}else if(startSetup.getIsVisibleNotSupportedFile()){
								//全ての添付アイコンを表示する場合
								int n = path.LastIndexOf('.');
								if (n > 0 && n > (path.Length - 12) && !path.ToLower().EndsWith(".html") && !path.ToLower().EndsWith(".htm")) 
								{
									title = title.Replace("\r\n", "");
									displayFileList.Add(new DisplayFile(path, pageNo, title));
								}
							}else if(Preview.IsSupportedFile(path) && !path.ToLower().EndsWith(".html") && !path.ToLower().EndsWith(".htm") ) {
								title = title.Replace("\r\n","");
								displayFileList.Add(new DisplayFile(path, pageNo, title));
							}
						}						
							
					}
				}
				if (displayFileList.Count > 0)
				{
					//検索に成功
					if (this.splitContainer4.IsSplitterFixed)
					{
						this.splitContainer4.SplitterDistance = this.splitContainer4.Width / 2;
						this.splitContainer4.IsSplitterFixed = false;
						this.splitContainer4.SplitterWidth = 4;
					}
					SetFilesToViewer(displayFileList, createPreviewFlag, false, false, null);
					fastMultiViewerControl1.SetZoomUpObjectHandler(new FastMultiViewerControl.ZoomUpObjectHandler(this.zoomUpObjectFunc));
				}else{
					//検索に失敗
					this.splitContainer4.SplitterDistance = this.splitContainer4.Width;
					this.splitContainer4.IsSplitterFixed = true;
					this.splitContainer4.SplitterWidth = 1;
					fastMultiViewerControl1.SetZoomUpObjectHandler(null);
				}
			}catch{
			}
		}

		private void CheckURLtoUNCPath(ref string target){
		
			try{
				if(!target.StartsWith("file://")){
					return;
				}

				char[] separators;
				separators = new char[] { '/' };
				string[] parts = target.Split(separators, StringSplitOptions.RemoveEmptyEntries);
				string part1 = parts[1];
				
				if (part1[1] == ':') {
					return;
				}
				// Removing the 5 characters of "file:" leaves the two slashes, which become the
				// UNC prefix.
				target = target.Substring(5).Replace("/", "\\");

			}catch {

			}
		}
		
		/// <summary>
		/// Replaces "\\server\share" with the share's local folder when server names this machine
		/// (letter case ignored). The folder is looked up through WMI's Win32_Share class. Example:
		/// "\\PC1\docs\a.pdf", where share docs maps to "D:\Docs", becomes "D:\Docs\a.pdf". Paths
		/// on other machines and unknown shares are left unchanged.
		/// </summary>
		private void CheckUNCtoLocalPath (ref string target){
			try{

				if (target.Length <2 || target[0] != '\\')
				{
					return;
				}

				char[] separators;
				separators = new char[] { '\\' };
				string[] parts = target.Split(separators, StringSplitOptions.RemoveEmptyEntries);
				string server = parts[0];
				string share = parts[1];
				if(server.ToUpper() != Environment.MachineName.ToUpper()){
					return;
				}

				string path = null;
				System.Management.ManagementScope tmpscope = new System.Management.ManagementScope(@"root\cimv2");
				tmpscope.Connect();

				// Backslashes and single quotes are escaped so the share name stays inside the
				// quoted WQL string.
				string escapedShare = share.Replace("\\", "\\\\").Replace("'", "\\'");
				System.Management.ObjectQuery tmpquery = new System.Management.ObjectQuery("SELECT * FROM Win32_Share WHERE (name = '" + escapedShare  + "')");
				System.Management.ManagementObjectSearcher tmpsearcher = new System.Management.ManagementObjectSearcher(tmpscope, tmpquery);
				System.Management.ManagementObjectCollection tmpobjFSettings = tmpsearcher.Get();
				foreach (System.Management.ManagementObject tmpobjFSetting in tmpobjFSettings){
					path = tmpobjFSetting["Path"].ToString();
					break;
				}
				if (path != null)
				{
					target = target.Replace(@"\\" + server + @"\" + share, path);
				}
			}catch {
			}
		}

        private void webBrowser1_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {

        }
        /// <summary>
        /// Hides the browser panel by moving the splitter to 0. A splitter already at 0 returns at
        /// once. Clearing selectedWebNode lets webBrowserOn open the same node again.
        /// </summary>
        private void webBrowserOff()
		{
			if (splitContainer4.SplitterDistance == 0) return;

			selectedWebNode = null;
			this.splitContainer4.IsSplitterFixed = true;
			this.splitContainer4.SplitterWidth = 1;
			this.splitContainer4.SplitterDistance = 0;
			fastMultiViewerControl1.SetZoomUpObjectHandler(null);
		}

		// 拡大表示が呼ばれる直前の判定(falseの場合拡大表示されない)
		private bool zoomUpObjectFunc()
		{
			// Installed as the viewer's handler only while link results are shown next to the
			// page.
			return false;
		}

		/// <summary>
		/// Restores the half-and-half split with a draggable 4-pixel splitter.
		/// </summary>
		private void callAfterZoomDownObject(MouseEventArgs e)
		{
			this.splitContainer4.SplitterDistance = this.splitContainer4.Width / 2;
			this.splitContainer4.IsSplitterFixed = false;
			this.splitContainer4.SplitterWidth = 4;
		}

		/// <summary>
		/// F-key shortcuts, with Shift selecting the reverse action. keyData is compared exactly,
		/// so other modifier mixes fall through. processed is set only after the action returns, so
		/// a key whose action throws goes on to base.ProcessCmdKey.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			bool processed = false;
			try
			{
				// キーボードショートカットの実装
				if(keyData == Keys.F2)
				{
					// 拡大
					this.toolStripButtonZoomUp.PerformClick();
					processed = true;
				}
				else if(keyData == (Keys.F2 | Keys.Shift))
				{
					// 縮小
					this.toolStripButtonZoomDown.PerformClick();
					processed = true;
				}
				else if(keyData == Keys.F3)
				{
					// 次ページ
					FlipToSearchedPage(Form1.FlipToSearchedPageEnum.Next);
					processed = true;
				}
				else if(keyData == (Keys.F3 | Keys.Shift))
				{
					// 前ページ
					FlipToSearchedPage(Form1.FlipToSearchedPageEnum.Prev);
					processed = true;
				}
				else if(keyData == Keys.F4)
				{
					// 自動巡回
					if(this.toolStripButtonAutoFlip.Visible)
						this.toolStripButtonAutoFlip.PerformClick();
					else
						this.toolStripButtonAutoFlip2.PerformClick();
					processed = true;
				}
				else if(keyData == Keys.F6)
				{
					// ビューワのみ閉じる
					this.toolStripButtonClose.PerformClick();
					processed = true;
				}
				else if(keyData == Keys.F5)
				{
					// 更新
					this.Update_Menu_Click(null, null);
					processed = true;
				}
				else if(keyData == Keys.F1)
				{
					this.HelpToolStripMenuItem.PerformClick();
					processed = true;
				}
				else if(keyData == Keys.F11)
				{
					// フルスクリーン切り替え
					SwitchFullScreenMode();
					processed = true;
				}
			}
			catch(Exception)
			{
			}
			if (processed)
				return processed;
			return base.ProcessCmdKey (ref msg, keyData);
		}

		/// <summary>
		/// Maps the form's direction enum onto the viewer's own enum; values outside the three
		/// cases do nothing.
		/// </summary>
		private void FlipToSearchedPage(FlipToSearchedPageEnum mode)
		{
			switch(mode)
			{
			case FlipToSearchedPageEnum.AnyWhere:
				this.fastMultiViewerControl1.FlipToSearchedPage(FastMultiViewerControl.FlipToSearchEnum.AnyWhere);
				break;
			case FlipToSearchedPageEnum.Next:
				this.fastMultiViewerControl1.FlipToSearchedPage(FastMultiViewerControl.FlipToSearchEnum.Next);
				break;
			case FlipToSearchedPageEnum.Prev:
				this.fastMultiViewerControl1.FlipToSearchedPage(FastMultiViewerControl.FlipToSearchEnum.Prev);
				break;
			}
		}

		/// <summary>
		/// _bScreenMode is -1 before first use, 0 when windowed and 1 in full screen; each call
		/// switches between 0 and 1. The first call seeds restore values with Normal, Sizable and
		/// the current client size. The viewer zooms to the whole page after either switch.
		/// </summary>
		private void SwitchFullScreenMode()
		{
			if(this._bScreenMode == -1)
			{
				this._bScreenMode = 0;
				this.prevFormState = System.Windows.Forms.FormWindowState.Normal;
				this.prevFormStyle = System.Windows.Forms.FormBorderStyle.Sizable;
				this.prevFormSize = this.ClientSize;
			}
			switch(this._bScreenMode)
			{
			case 0:
				this.prevFormState = this.WindowState;
				this.prevFormStyle = this.FormBorderStyle;
				// The window is un-maximized before ClientSize is saved, so the saved size is the
				// normal-window size.
				if(this.WindowState == System.Windows.Forms.FormWindowState.Maximized)
				{
					this.WindowState = System.Windows.Forms.FormWindowState.Normal;
				}
				this.prevFormSize = this.ClientSize;
				this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
				this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
				// ツールバーを隠す
				this.toolStrip3.Visible = false;
				this.toolStrip4.Visible = false;
				this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
				this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
				// 左右の小ウィンドウを消す
				this.splitterDistance = this.splitContainer1.SplitterDistance;
				this.splitterWidth = this.splitContainer1.SplitterWidth;
				this.splitContainer1.SplitterWidth = 1;
				this.splitContainer1.SplitterDistance = 0;
				this.splitContainer1.Panel1.Enabled = false;

				this._bScreenMode = 1;
				break;
			case 1:
				this._bScreenMode = 0;
				// Resets the viewer offsets that ShowToolBarWhenFullScreenMode may have set while
				// the toolbars were showing.
				this.fastMultiViewerControl1.ResizeMode = FastMultiViewerControl.ResizeModeEnum.None;
				this.fastMultiViewerControl1.ShiftSetDIBitsToDevice = 0;
				this.ClientSize = this.prevFormSize;
				// A window that was maximized before is first set to Normal, so the restored style
				// and state apply from a normal window.
				if(this.prevFormState == System.Windows.Forms.FormWindowState.Maximized)
				{
					this.WindowState = System.Windows.Forms.FormWindowState.Normal;
				}
				this.FormBorderStyle = this.prevFormStyle;
				this.WindowState = this.prevFormState;
				this.toolStrip3.Visible = true;
				this.toolStrip4.Visible = true;
				this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
				this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
				// 左右の小ウィンドウ
				this.splitContainer1.SplitterDistance = this.splitterDistance;
				this.splitContainer1.SplitterWidth = this.splitterWidth;
				this.splitContainer1.Panel1.Enabled = true;
				break;
			}
			this.fastMultiViewerControl1.ZoomAllPage();
		}

		/// <summary>
		/// In full screen only, shows a toolbar while the mouse is over its strip of the viewer and
		/// hides it when the mouse moves away. Example: with toolStrip3 25 pixels high, Y 10 shows
		/// it and shifts the drawing by −25, and Y 40 hides it again. At exactly the boundary the
		/// state does not change.
		/// </summary>
		private void ShowToolBarWhenFullScreenMode()
		{
			if(this._bScreenMode != 1)
				return;
			// フルスクリーンの時のツールバーの挙動
			this.fastMultiViewerControl1.ResizeMode = FastMultiViewerControl.ResizeModeEnum.Down;
			if(this.toolStrip3.Visible == false)
			{
				Point pos = this.fastMultiViewerControl1.MouseLastLocation;
				if(pos.Y < this.toolStrip3.Height)
				{
					// The drawing moves up by the toolbar height, so the toolbar overlaps the
					// image instead of pushing it down.
					this.fastMultiViewerControl1.ShiftSetDIBitsToDevice = - this.toolStrip3.Height;
					this.toolStrip3.Visible = true;
				}
			}
			else
			{
				Point pos = this.fastMultiViewerControl1.MouseLastLocation;
				if(pos.Y > this.toolStrip3.Height)
				{
					this.fastMultiViewerControl1.ShiftSetDIBitsToDevice = 0;
					this.toolStrip3.Visible = false;
				}
			}
			if(this.toolStrip4.Visible == false)
			{
				Point pos = this.fastMultiViewerControl1.MouseLastLocation;
				// The bottom toolbar appears when the mouse is within toolStrip4's height of the
				// viewer's lower edge.
				if(pos.Y > this.fastMultiViewerControl1.Height - this.toolStrip4.Height)
				{
					this.toolStrip4.Visible = true;
				}
			}
			else
			{
				Point pos = this.fastMultiViewerControl1.MouseLastLocation;
				if(pos.Y < this.fastMultiViewerControl1.Height - this.toolStrip4.Height)
				{
					this.toolStrip4.Visible = false;
				}
			}
		}

		private void favoriteContextMenu_Opening(object sender, CancelEventArgs e)
		{
			// お気に入りトップのところでは削除禁止
			if (NowSelectedNode.FullPath.CompareTo(rm.GetString("FAVORITE")) == 0)
			{
				this.DelFavoriteDir_Menu.Enabled = false;
				this.RenameFavoriteDir_Menu.Enabled = false;
			}else{
				this.DelFavoriteDir_Menu.Enabled = true;
				this.RenameFavoriteDir_Menu.Enabled = true;
			}
		}

		private void treeView1_MouseDown(object sender, MouseEventArgs e){
			if (e.Button == MouseButtons.Right){
				// Records where the right click happened, for later use by other handlers.
				mRightClickTreePoint = e.Location;
			}
		}
		

		// お気に入りフォルダを新しく作る
		private void NewFavoriteDir_Menu_Click(object sender, System.EventArgs e)
		{
			try{
				string DirName = null;
				// The folder node is added only when the bookmark store reports success and
				// returns a name.
				if (bookmark.makeFavoriteSubDir(ref DirName) && DirName != null)
				{
                    TreeNode Node = new TreeNode(DirName);
                    Node.SelectedImageIndex = 12;
                    Node.ImageIndex = (int)iconImage.directory;
                    AddNode(this.favoriteNode.Nodes, Node);
					this.treeView1.Refresh();
				}
			}catch{
			}
		}

		// 選択しているお気に入りフォルダを削除する
		private void DelFavoriteDir_Menu_Click(object sender, System.EventArgs e)
		{
			try{
				string DirName = NowSelectedNode.Text;
				if (bookmark.delFavoriteSubDir(DirName))
				{
					NowSelectedNode.Remove(); // Mono の TreeView.Nodes.Remove はトップのノードしか外さない
					this.treeView1.Refresh();
					// Selection moves back to the favorites root after a folder is removed.
					this.treeView1.SelectedNode = this.favoriteNode;
					this.treeView1.Select();
				}
			}catch{
			}
		}

		// 選択しているお気に入りフォルダの名前を変える
		private void RenameFavoriteDir_Menu_Click(object sender, System.EventArgs e)
		{
			try{
				string oldDirName = NowSelectedNode.Text;
				string newDirName = null;
				// The node is renamed only after the bookmark store accepts the new name.
				if (bookmark.renameFavoriteSubDir(oldDirName, ref newDirName) && newDirName != null)
				{
                    NowSelectedNode.Text = newDirName;

					this.treeView1.Refresh();
				}
			}catch{
			}
		}

		// ビューワの対象フォルダをお気に入りとして保存する
		private void SaveFavorite_Menu_Click(object sender, System.EventArgs e)
		{
			// Saves the selected favorites folder as a container of thumbnails. Folders in the
			// list are expanded into their files after one confirmation, and a second prompt can
			// still cancel the save. A file goes into the container only if its thumbnails were
			// read. Any exception hides the progress bar and shows the error message.
			saveFavoriteDialog.DefaultExt = ".ltf";
			saveFavoriteDialog.Filter = rm.GetString("FAVORITE_FILE_FILTER");
			if (saveFavoriteDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				try
				{
					List<string> fileList = null;

					// The favorites root uses the top-level list; any other node is looked up by
					// its text as a subfolder.
					if (NowSelectedNode.FullPath.CompareTo(rm.GetString("FAVORITE")) == 0)
					{
                        fileList = bookmark.getFavoriteTopDirInfo().mFavoriteFileList;
					}
					else
					{
						LeafThrough.Bookmark.Bookmark.FavoriteDirInfo dirInfo = bookmark.getTargetFavoriteSubDirInfo(NowSelectedNode.Text);
						fileList = dirInfo.mFavoriteFileList;
					}
					// フォルダであれば中に含まれるファイルに展開してよいかを聞き、できないのであれば終了する
					if (AskExpandFolder(ref fileList) == false)
					{
						return;
					}
					if (AskSaveOriginalFile(fileList) == false)
					{
						return;
					}
					// お気に入りを作る準備
					this.progressBar1.Value = 1;
					this.progressBar1.Visible = true;
					this.StatusText.Text = rm.GetString("STATUS_DURING_SAVING_FAVORITE");
					Application.DoEvents();
					DSXContainer dsxContainer = new DSXContainer();
					int i = 0;
					foreach (string FilePath1 in fileList)
					{
						DSXObject dsxObject = new DSXObject(FilePath1,null,null);
						bool allRead = false;
						if(dsxObject.ReadThumbnail(999,ref allRead))
						{
							dsxContainer.Add(dsxObject);
						}
						// Progress runs from 1 up to just below 100. Example: with 4 files it
						// shows 1, 26, 51 and 76, then 100 once the loop ends.
						this.progressBar1.Value = 100 * i / fileList.Count + 1;
						i++;
					}
					this.progressBar1.Value = 100;
					string FilePath = saveFavoriteDialog.FileName;
					dsxContainer.Save(FilePath);
					this.progressBar1.Visible = false;
					this.StatusText.Text = "";
				}
				catch (Exception ex)
				{
					this.progressBar1.Visible = false;
					this.StatusText.Text = "";
					MessageBox.Show(ex.Message, rm.GetString("ERROR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// Replaces every folder in fileList with the supported files directly inside it and keeps
		/// plain files in order. The user is asked only on the first folder. Cancelling or an
		/// exception returns false and leaves fileList unchanged, because it is replaced only at
		/// the end.
		/// </summary>
		private bool AskExpandFolder(ref List<string> fileList)
		{
			bool onlyOnceAsk = false;
			List<string> newFileList = new List<string>();
			foreach (string filePath in fileList)
			{
				try
				{
					if (Directory.Exists(filePath))
					{
						if (!onlyOnceAsk)
						{
							DialogResult result = MessageBox.Show(rm.GetString("MS_FOLDER_HIERARCHY"), rm.GetString("MS_TITLE_SAVE_FAVORITE"), MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
							if (result != DialogResult.OK)
							{
								return false;
							}
							onlyOnceAsk = true;
						}
						// フォルダ内のファイルを登録する
						AskExpandFolder(filePath,ref newFileList);
					}
					else
					{
						newFileList.Add(filePath);
					}
				}
				catch
				{
					return false;
				}
			}
			fileList = 	 newFileList;
			return true;
		}

		/// <summary>
		/// Appends the folder's supported files, without subfolders, to fileList in SortFileFunc
		/// order. The files are collected first, so a failure while listing adds nothing.
		/// </summary>
		private bool AskExpandFolder(string folder,ref List<string> fileList)
		{
			try
			{
				List<string> folderFiles = new List<string>();
				DirectoryInfo di = new DirectoryInfo(folder);
				FileInfo[] fileinfos = di.GetFiles();
				foreach (FileInfo fileinfo in fileinfos)
				{
					if (Preview.IsSupportedFile(fileinfo.FullName))
					{
						folderFiles.Add(fileinfo.FullName);
					}	
				}
				folderFiles.Sort(new Comparison<string>(SortFileFunc));
				foreach (string s in folderFiles)
				{
					fileList.Add(s);
				}
			}
			catch
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Paths in different folders or with different extensions compare as plain strings.
		/// Otherwise, when both names end in digits after the first len characters, those numbers
		/// decide the order. Example: if len is 1 for "p2" and "p10", the tails 2 and 10 put "p2"
		/// first, where a plain string compare would put "p10" first.
		/// </summary>
		private int SortFileFunc(string x, string y)
		{
			// ディレクトリが異なる場合
			if (Path.GetDirectoryName(x) != Path.GetDirectoryName(y))
			{
				return x.CompareTo(y);
			}
			// 拡張子が異なる場合
			if (Path.GetExtension(x) != Path.GetExtension(y))
			{
				return x.CompareTo(y);
			}
			// ファイル名(拡張子除外)の比較。数字でよければ数字でソート
			string x1 = Path.GetFileNameWithoutExtension(x);
			string y1 = Path.GetFileNameWithoutExtension(y);

			int len = GetSameLength(x1, y1);

			int i1 = 0, i2 = 0;
			if (HaveOnlynumber(x1, len, ref i1) && HaveOnlynumber(y1, len, ref i2))
			{
				if (i1 > i2)
				return 1;
				if (i1 < i2)
				return -1;
				// Equal numbers, as in "p01" and "p1", fall back to a string compare so the order
				// stays stable.
				return x.CompareTo(y);
			}else{
				return x.CompareTo(y);
			}
		}

		/// <summary>
		/// True when every character from sameLength onward is an ASCII digit and the tail fits in
		/// an int, with the value in num. Example: "p10" with sameLength 1 gives 10. A name with no
		/// characters after sameLength returns false.
		/// </summary>
		private bool HaveOnlynumber(string x, int sameLength, ref int num)
		{
			if (sameLength >= x.Length) return false;
			for (int i = sameLength; i < x.Length; i++)
			{
				if (x[i] < '0' || '9' < x[i])
				{
					return false;
				}
			}
			return int.TryParse(x.Substring(sameLength), out num);	// 長すぎる数字は文字で比べる
		}

	}
}
