namespace LeafThrough
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class Form1 : Form, LeafThroughPlugIn.IPlugInHost
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

            ComponentResourceManager resources = new ComponentResourceManager(typeof(Form1));

            this.toolStripContainer2 = new ToolStripContainer();
            this.toolStrip4 = new ToolStrip();
            this.toolStripButtonZoomUp = new ToolStripButton();
            this.toolStripButtonZoomDown = new ToolStripButton();
            this.toolStripButtonToRightPageEnd = new ToolStripButton();
            this.toolStripButtonFlipRightPage10 = new ToolStripButton();
            this.toolStripButtonFlipRightPage = new ToolStripButton();
            this.toolStripButtonFlipLeftPage = new ToolStripButton();
            this.toolStripButtonFlipLeftPage10 = new ToolStripButton();
            this.toolStripButtonToLeftPageEnd = new ToolStripButton();
            this.toolStripButtonAutoFlip2 = new ToolStripButton();
            this.toolStripButtonAutoFlip = new ToolStripButton();
            this.toolStripDropDownButtonFlipSpeed = new ToolStripDropDownButton();
            this.toolStripMenuItemMaxFast = new ToolStripMenuItem();
            this.toolStripMenuItemFast = new ToolStripMenuItem();
            this.toolStripMenuItemMedium = new ToolStripMenuItem();
            this.toolStripMenuItemSlow = new ToolStripMenuItem();
            this.toolStripMenuItemMaxSlow = new ToolStripMenuItem();
            this.toolStripButtonClose = new ToolStripButton();
            this.toolStripButtonPageNum = new ToolStripButton();
            this.toolStripButton1 = new ToolStripButton();
            this.panel1 = new Panel();
            this.splitContainer1 = new SplitContainer();
            this.splitContainer2 = new SplitContainer();
            this.treeView1 = new TreeView();
            this.imageList1 = new ImageList(this.components);
            this.splitContainer3 = new SplitContainer();
            this.showPreviewOnly = new System.Windows.Forms.CheckBox();
            this.subFolderShow = new System.Windows.Forms.CheckBox();
            this.l = new ListBox();
            this.listBoxInfomation = new ListBox();
            this.splitContainer4 = new System.Windows.Forms.SplitContainer();
            this.panel2 = new System.Windows.Forms.Panel();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.listViewerControl1 = new ListViewerControl();
            this.rightClickContextMenuStrip = new ContextMenuStrip(this.components);
            this.RunApp_Menu = new ToolStripMenuItem();
            this.OpenExplore_Menu = new ToolStripMenuItem();
            this.OpenProperty_Menu = new ToolStripMenuItem();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.Bookmark_Menu = new ToolStripMenuItem();
            this.AddDiffFolder_Menu = new ToolStripMenuItem();
            this.ReCreatePreview_Menu = new ToolStripMenuItem();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.Copy_Menu = new ToolStripMenuItem();
            this.Paste_Menu = new ToolStripMenuItem();
            this.Move_Menu = new ToolStripMenuItem();
            this.Delete_Menu = new ToolStripMenuItem();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.OpenParentFoler_Menu = new ToolStripMenuItem();
            this.Print_Menu = new ToolStripMenuItem();
            this.toolStripSeparator8 = new ToolStripSeparator();
            this.ZoomNavi_Menu = new ToolStripMenuItem();
            this.Loupe_Menu = new ToolStripMenuItem();
            this.ZoomUp_Menu = new ToolStripMenuItem();
            this.ZoomDown_Menu = new ToolStripMenuItem();
            this.Zoom_Menu = new ToolStripMenuItem();
            this.ZoomAllPage_Menu = new ToolStripMenuItem();
            this.Zoom100_Menu = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.Update_Menu = new ToolStripMenuItem();
            this.AutoFlip_Menu = new ToolStripMenuItem();
            this.ClosePage_Menu = new ToolStripMenuItem();
            this.fastMultiViewerControl1 = new FastMultiViewerControl();
            this.toolStrip3 = new ToolStrip();
            this.toolStripButtonFolderBack = new ToolStripButton();
            this.toolStripButtonFolderGo = new ToolStripButton();
            this.toolStripButtonFolderUp = new ToolStripButton();
            this.toolStripLabelSearchResult = new ToolStripLabel();
            this.toolStripButtonCompleteOpen = new ToolStripButton();
            this.toolStripButtonUncompleteOpen = new ToolStripButton();
            this.toolStripButtonSingleOpen = new ToolStripButton();
            this.toolStripSeparator9 = new ToolStripSeparator();
            this.DropDownHelpButton1 = new ToolStripDropDownButton();
            this.HelpToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem1 = new ToolStripMenuItem();
            this.toolStripMenuItem2 = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.LeafThroughOnlineMenuItem = new ToolStripMenuItem();
            this.UpdateToolStripMenuItem = new ToolStripMenuItem();
            this.VersionInfoToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripButtonCreatePreview = new ToolStripButton();
            this.toolStripButtonFlipPage = new ToolStripButton();
            this.toolStripButtonBindUpFlip = new ToolStripButton();
            this.toolStripButtonArrangePage = new ToolStripButton();
            this.toolStripButtonFileName = new ToolStripButton();
            this.toolStripSeparator10 = new ToolStripSeparator();
            this.toolStripButtonLeftSideBook = new ToolStripButton();
            this.toolStripButtonRightSideBook = new ToolStripButton();
            this.toolStripSeparator12 = new ToolStripSeparator();
            this.toolStripTextBoxSearch = new ToolStripTextBox();
            this.toolStripButtonSearch = new ToolStripButton();
            this.toolStripButtonFavorite = new ToolStripButton();
            this.toolStripButtonAddSticky = new ToolStripButton();
            this.toolStripButtonSearchBack = new ToolStripButton();
            this.toolStripButtonSearchNext = new ToolStripButton();
            this.toolStripSeparator14 = new ToolStripSeparator();
            this.toolStripButtonLink = new ToolStripButton();
            this.toolTip1 = new ToolTip(this.components);
            this.progressBar1 = new ProgressBar();
            this.StatusText = new System.Windows.Forms.Label();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.toolStripMenuItem3 = new ToolStripMenuItem();
            this.DeleteToolStripMenuItem = new ToolStripMenuItem();
            this.favoriteContextMenu = new ContextMenuStrip(this.components);
            this.NewFavoriteDir_Menu = new ToolStripMenuItem();
            this.DelFavoriteDir_Menu = new ToolStripMenuItem();
            this.RenameFavoriteDir_Menu = new ToolStripMenuItem();
            this.SaveFavorite_Menu = new ToolStripMenuItem();
            this.rightClickContextMenuStripForCV = new ContextMenuStrip(this.components);
            this.ZoomUp_Menu_ForCV = new ToolStripMenuItem();
            this.ZoomDown_Menu_ForCV = new ToolStripMenuItem();
            this.Zoom_Menu_ForCV = new ToolStripMenuItem();
            this.ZoomAllPage_Menu_ForCV = new ToolStripMenuItem();
            this.Zoom100_Menu_ForCV = new ToolStripMenuItem();
            this.toolStripSeparator11 = new ToolStripSeparator();
            this.Update_Menu_ForCV = new ToolStripMenuItem();
            this.AutoFlip_Menu_ForCV = new ToolStripMenuItem();
            this.ClosePage_Menu_ForCV = new ToolStripMenuItem();
            this.toolStripSeparator7 = new ToolStripSeparator();
            this.Loupe_Menu_ForCV = new ToolStripMenuItem();
            this.ZoomNavi_Menu_ForCV = new ToolStripMenuItem();
            this.toolStripSeparator6 = new ToolStripSeparator();
            this.RunApp_Menu_ForCV = new ToolStripMenuItem();
            this.rightClickContextMenuStripForCV_LTB = new ContextMenuStrip(this.components);
            this.Print_Menu_ForCV_LTB = new ToolStripMenuItem();
            this.toolStripSeparator16 = new ToolStripSeparator();
            this.ZoomNavi_Menu_ForCV_LTB = new ToolStripMenuItem();
            this.Loupe_Menu_ForCV_LTB = new ToolStripMenuItem();
            this.ZoomUp_Menu_ForCV_LTB = new ToolStripMenuItem();
            this.ZoomDown_Menu_ForCV_LTB = new ToolStripMenuItem();
            this.Zoom_Menu_ForCV_LTB = new ToolStripMenuItem();
            this.ZoomAllPage_Menu_ForCV_LTB = new ToolStripMenuItem();
            this.Zoom100_Menu_ForCV_LTB = new ToolStripMenuItem();
            this.toolStripSeparator13 = new ToolStripSeparator();
            this.Update_Menu_ForCV_LTB = new ToolStripMenuItem();
            this.AutoFlip_Menu_ForCV_LTB = new ToolStripMenuItem();
            this.ClosePage_Menu_ForCV_LTB = new ToolStripMenuItem();
            this.notesContextMenuStrip = new ContextMenuStrip(this.components);
            this.NotesAddToolStripMenuItem = new ToolStripMenuItem();
            this.NotesDeleteToolStripMenuItem = new ToolStripMenuItem();
            this.timer1 = new Timer(this.components);
            this.saveFavoriteDialog = new SaveFileDialog();
            this.toolStripButtonLinkEdit = new ToolStripButton();

            this.toolStripContainer2.BottomToolStripPanel.SuspendLayout();
            this.toolStripContainer2.ContentPanel.SuspendLayout();
            this.toolStripContainer2.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer2.SuspendLayout();
            this.toolStrip4.SuspendLayout();
            this.panel1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.splitContainer4.Panel1.SuspendLayout();
            this.splitContainer4.Panel2.SuspendLayout();
            this.splitContainer4.SuspendLayout();
            this.panel2.SuspendLayout();
            this.rightClickContextMenuStrip.SuspendLayout();
            this.toolStrip3.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.favoriteContextMenu.SuspendLayout();
            this.rightClickContextMenuStripForCV.SuspendLayout();
            this.rightClickContextMenuStripForCV_LTB.SuspendLayout();
            this.notesContextMenuStrip.SuspendLayout();
            this.SuspendLayout();

            resources.ApplyResources(this.toolStripContainer2, "toolStripContainer2");
            this.toolStripContainer2.BottomToolStripPanel.Controls.Add(this.toolStrip4);
            this.toolStripContainer2.ContentPanel.Controls.Add(this.panel1);
            resources.ApplyResources(this.toolStripContainer2.ContentPanel, "toolStripContainer2.ContentPanel");
            this.toolStripContainer2.Name = "toolStripContainer2";
            this.toolStripContainer2.TopToolStripPanel.Controls.Add(this.toolStrip3);

            resources.ApplyResources(this.toolStrip4, "toolStrip4");
            this.toolStrip4.Items.AddRange(new ToolStripItem[]
            {
                this.toolStripButtonZoomUp,
                this.toolStripButtonZoomDown,
                this.toolStripButtonToRightPageEnd,
                this.toolStripButtonFlipRightPage10,
                this.toolStripButtonFlipRightPage,
                this.toolStripButtonFlipLeftPage,
                this.toolStripButtonFlipLeftPage10,
                this.toolStripButtonToLeftPageEnd,
                this.toolStripButtonAutoFlip2,
                this.toolStripButtonAutoFlip,
                this.toolStripDropDownButtonFlipSpeed,
                this.toolStripButtonClose,
                this.toolStripButtonPageNum,
                this.toolStripButton1
            });
            this.toolStrip4.Name = "toolStrip4";

            resources.ApplyResources(this.toolStripButtonZoomUp, "toolStripButtonZoomUp");
            this.toolStripButtonZoomUp.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonZoomUp.Image = global::LeafThrough.Properties.Resources._24pix_zoom_up01;
            this.toolStripButtonZoomUp.Name = "toolStripButtonZoomUp";
            this.toolStripButtonZoomUp.Click += new System.EventHandler(this.toolStripButtonZoomUp_Click);

            resources.ApplyResources(this.toolStripButtonZoomDown, "toolStripButtonZoomDown");
            this.toolStripButtonZoomDown.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonZoomDown.Image = global::LeafThrough.Properties.Resources._24pix_zoom_down01;
            this.toolStripButtonZoomDown.Name = "toolStripButtonZoomDown";
            this.toolStripButtonZoomDown.Click += new System.EventHandler(this.toolStripButtonZoomDown_Click);

            resources.ApplyResources(this.toolStripButtonToRightPageEnd, "toolStripButtonToRightPageEnd");
            this.toolStripButtonToRightPageEnd.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonToRightPageEnd.Image = global::LeafThrough.Properties.Resources._24pix_左先頭03_01;
            this.toolStripButtonToRightPageEnd.Margin = new Padding(20, 1, 0, 2);
            this.toolStripButtonToRightPageEnd.Name = "toolStripButtonToRightPageEnd";
            this.toolStripButtonToRightPageEnd.Click += new System.EventHandler(this.toolStripButtonToRightPageEnd_Click);

            resources.ApplyResources(this.toolStripButtonFlipRightPage10, "toolStripButtonFlipRightPage10");
            this.toolStripButtonFlipRightPage10.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFlipRightPage10.Image = global::LeafThrough.Properties.Resources._24pix08_01_連続左めくり;
            this.toolStripButtonFlipRightPage10.Margin = new Padding(10, 1, 0, 2);
            this.toolStripButtonFlipRightPage10.Name = "toolStripButtonFlipRightPage10";
            this.toolStripButtonFlipRightPage10.Click += new System.EventHandler(this.toolStripButtonFlipRightPage10_Click);

            resources.ApplyResources(this.toolStripButtonFlipRightPage, "toolStripButtonFlipRightPage");
            this.toolStripButtonFlipRightPage.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFlipRightPage.Image = global::LeafThrough.Properties.Resources._24pix08_01_左めくり;
            this.toolStripButtonFlipRightPage.Margin = new Padding(10, 1, 0, 2);
            this.toolStripButtonFlipRightPage.Name = "toolStripButtonFlipRightPage";
            this.toolStripButtonFlipRightPage.Click += new System.EventHandler(this.toolStripButtonFlipRightPage_Click);

            resources.ApplyResources(this.toolStripButtonFlipLeftPage, "toolStripButtonFlipLeftPage");
            this.toolStripButtonFlipLeftPage.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFlipLeftPage.Image = global::LeafThrough.Properties.Resources._24pix08_01_右めくり;
            this.toolStripButtonFlipLeftPage.Margin = new Padding(20, 1, 0, 2);
            this.toolStripButtonFlipLeftPage.Name = "toolStripButtonFlipLeftPage";
            this.toolStripButtonFlipLeftPage.Click += new System.EventHandler(this.toolStripButtonFlipLeftPage_Click);

            resources.ApplyResources(this.toolStripButtonFlipLeftPage10, "toolStripButtonFlipLeftPage10");
            this.toolStripButtonFlipLeftPage10.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFlipLeftPage10.Image = global::LeafThrough.Properties.Resources._24pix08_01_連続右めくり;
            this.toolStripButtonFlipLeftPage10.Margin = new Padding(10, 1, 0, 2);
            this.toolStripButtonFlipLeftPage10.Name = "toolStripButtonFlipLeftPage10";
            this.toolStripButtonFlipLeftPage10.Click += new System.EventHandler(this.toolStripButtonFlipLeftPage10_Click);

            resources.ApplyResources(this.toolStripButtonToLeftPageEnd, "toolStripButtonToLeftPageEnd");
            this.toolStripButtonToLeftPageEnd.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonToLeftPageEnd.Image = global::LeafThrough.Properties.Resources._24pix_右先頭03_01;
            this.toolStripButtonToLeftPageEnd.Margin = new Padding(10, 1, 0, 2);
            this.toolStripButtonToLeftPageEnd.Name = "toolStripButtonToLeftPageEnd";
            this.toolStripButtonToLeftPageEnd.Click += new System.EventHandler(this.toolStripButtonToLeftPageEnd_Click);

            resources.ApplyResources(this.toolStripButtonAutoFlip2, "toolStripButtonAutoFlip2");
            this.toolStripButtonAutoFlip2.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAutoFlip2.Image = global::LeafThrough.Properties.Resources._24pix08_06_AUTO_stop;
            this.toolStripButtonAutoFlip2.Margin = new Padding(20, 1, 0, 2);
            this.toolStripButtonAutoFlip2.Name = "toolStripButtonAutoFlip2";
            this.toolStripButtonAutoFlip2.Click += new System.EventHandler(this.toolStripButtonAutoFlip_Click);

            resources.ApplyResources(this.toolStripButtonAutoFlip, "toolStripButtonAutoFlip");
            this.toolStripButtonAutoFlip.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAutoFlip.Image = global::LeafThrough.Properties.Resources._24pix08_03_AUTO;
            this.toolStripButtonAutoFlip.Margin = new Padding(20, 1, 0, 2);
            this.toolStripButtonAutoFlip.Name = "toolStripButtonAutoFlip";
            this.toolStripButtonAutoFlip.Click += new System.EventHandler(this.toolStripButtonAutoFlip_Click);

            this.toolStripDropDownButtonFlipSpeed.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripDropDownButtonFlipSpeed.DropDownItems.AddRange(new ToolStripItem[]
            {
                this.toolStripMenuItemMaxFast,
                this.toolStripMenuItemFast,
                this.toolStripMenuItemMedium,
                this.toolStripMenuItemSlow,
                this.toolStripMenuItemMaxSlow
            });
            this.toolStripDropDownButtonFlipSpeed.Image = global::LeafThrough.Properties.Resources._24pix_speed_C_004;
            resources.ApplyResources(this.toolStripDropDownButtonFlipSpeed, "toolStripDropDownButtonFlipSpeed");
            this.toolStripDropDownButtonFlipSpeed.Name = "toolStripDropDownButtonFlipSpeed";
            this.toolStripDropDownButtonFlipSpeed.Click += new System.EventHandler(this.toolStripDropDownButtonFlipSpeed_Click);

            // toolStripMenuItemMaxFast
            this.toolStripMenuItemMaxFast.Name = "toolStripMenuItemMaxFast";
            resources.ApplyResources(this.toolStripMenuItemMaxFast, "toolStripMenuItemMaxFast");
            this.toolStripMenuItemMaxFast.Click += new System.EventHandler(this.toolStripMenuItemMaxFast_Click);

            // toolStripMenuItemFast
            this.toolStripMenuItemFast.Name = "toolStripMenuItemFast";
            resources.ApplyResources(this.toolStripMenuItemFast, "toolStripMenuItemFast");
            this.toolStripMenuItemFast.Click += new System.EventHandler(this.toolStripMenuItemFast_Click);

            // toolStripMenuItemMedium
            this.toolStripMenuItemMedium.Name = "toolStripMenuItemMedium";
            resources.ApplyResources(this.toolStripMenuItemMedium, "toolStripMenuItemMedium");
            this.toolStripMenuItemMedium.Click += new System.EventHandler(this.toolStripMenuItemMedium_Click);

            // toolStripMenuItemSlow
            this.toolStripMenuItemSlow.Name = "toolStripMenuItemSlow";
            resources.ApplyResources(this.toolStripMenuItemSlow, "toolStripMenuItemSlow");
            this.toolStripMenuItemSlow.Click += new System.EventHandler(this.toolStripMenuItemSlow_Click);

            // toolStripMenuItemMaxSlow
            this.toolStripMenuItemMaxSlow.Name = "toolStripMenuItemMaxSlow";
            resources.ApplyResources(this.toolStripMenuItemMaxSlow, "toolStripMenuItemMaxSlow");
            this.toolStripMenuItemMaxSlow.Click += new System.EventHandler(this.ToolStripMenuItemMaxSlow_Click);

            resources.ApplyResources(this.toolStripButtonClose, "toolStripButtonClose");
            this.toolStripButtonClose.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonClose.Image = global::LeafThrough.Properties.Resources._24pix_ページ閉じる;
            this.toolStripButtonClose.Margin = new Padding(30, 1, 0, 2);
            this.toolStripButtonClose.Name = "toolStripButtonClose";
            this.toolStripButtonClose.Click += new System.EventHandler(this.toolStripButtonClose_Click);

            resources.ApplyResources(this.toolStripButtonPageNum, "toolStripButtonPageNum");
            this.toolStripButtonPageNum.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripButtonPageNum.Name = "toolStripButtonPageNum";
            this.toolStripButtonPageNum.Click += new System.EventHandler(this.toolStripButtonPageNum_Click);

            // toolStripButton1
            this.toolStripButton1.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Name = "toolStripButton1";
            resources.ApplyResources(this.toolStripButton1, "toolStripButton1");

            this.panel1.Controls.Add(this.splitContainer1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";

            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.FixedPanel = FixedPanel.Panel1;
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer4);

            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            this.splitContainer2.FixedPanel = FixedPanel.Panel2;
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Panel1.Controls.Add(this.treeView1);
            this.splitContainer2.Panel2.Controls.Add(this.splitContainer3);

            resources.ApplyResources(this.treeView1, "treeView1");
            this.treeView1.HideSelection = false;
            this.treeView1.HotTracking = true;
            this.treeView1.ImageList = this.imageList1;
            this.treeView1.Name = "treeView1";
            this.treeView1.AfterSelect += new TreeViewEventHandler(this.treeView1_AfterSelect);
            this.treeView1.MouseDown += new MouseEventHandler(this.treeView1_MouseDown);
            this.treeView1.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseClick);
            this.treeView1.AfterExpand += new TreeViewEventHandler(this.treeView1_AfterExpand);

            this.imageList1.ImageStream = (ImageListStreamer)resources.GetObject("imageList1.ImageStream");
            this.imageList1.TransparentColor = Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            this.imageList1.Images.SetKeyName(2, "");
            this.imageList1.Images.SetKeyName(3, "");
            this.imageList1.Images.SetKeyName(4, "");
            this.imageList1.Images.SetKeyName(5, "");
            this.imageList1.Images.SetKeyName(6, "");
            this.imageList1.Images.SetKeyName(7, "");
            this.imageList1.Images.SetKeyName(8, "");
            this.imageList1.Images.SetKeyName(9, "");
            this.imageList1.Images.SetKeyName(10, "");
            this.imageList1.Images.SetKeyName(11, "");
            this.imageList1.Images.SetKeyName(12, "");
            this.imageList1.Images.SetKeyName(13, "");

            resources.ApplyResources(this.splitContainer3, "splitContainer3");
            this.splitContainer3.FixedPanel = FixedPanel.Panel2;
            this.splitContainer3.Name = "splitContainer3";
            // splitContainer3.Panel1
            this.splitContainer3.Panel1.BackColor = SystemColors.Window;
            this.splitContainer3.Panel1.Controls.Add(this.showPreviewOnly);
            this.splitContainer3.Panel1.Controls.Add(this.subFolderShow);
            this.splitContainer3.Panel1.Controls.Add(this.l);
            // splitContainer3.Panel2
            this.splitContainer3.Panel2.Controls.Add(this.listBoxInfomation);

            resources.ApplyResources(this.showPreviewOnly, "showPreviewOnly");
            this.showPreviewOnly.BackColor = Color.Transparent;
            this.showPreviewOnly.Name = "showPreviewOnly";
            this.toolTip1.SetToolTip(this.showPreviewOnly, resources.GetString("showPreviewOnly.ToolTip"));
            this.showPreviewOnly.UseVisualStyleBackColor = false;
            this.showPreviewOnly.CheckedChanged += new System.EventHandler(this.showPreviewOnly_CheckedChanged);

            resources.ApplyResources(this.subFolderShow, "subFolderShow");
            this.subFolderShow.BackColor = Color.Transparent;
            this.subFolderShow.Name = "subFolderShow";
            this.toolTip1.SetToolTip(this.subFolderShow, resources.GetString("subFolderShow.ToolTip"));
            this.subFolderShow.UseVisualStyleBackColor = false;
            this.subFolderShow.CheckedChanged += new System.EventHandler(this.subFolderShow_CheckedChanged);

            resources.ApplyResources(this.l, "l");
            this.l.FormattingEnabled = true;
            this.l.Name = "l";

            resources.ApplyResources(this.listBoxInfomation, "listBoxInfomation");
            this.listBoxInfomation.FormattingEnabled = true;
            this.listBoxInfomation.Name = "listBoxInfomation";
            this.listBoxInfomation.MouseDoubleClick += new MouseEventHandler(this.listBoxInfomation_MouseDoubleClick);
            this.listBoxInfomation.MouseMove += new MouseEventHandler(this.listBoxInfomation_MouseMove);

            resources.ApplyResources(this.splitContainer4, "splitContainer4");
            this.splitContainer4.Name = "splitContainer4";
            this.splitContainer4.Panel1.Controls.Add(this.panel2);
            this.splitContainer4.Panel2.Controls.Add(this.listViewerControl1);
            this.splitContainer4.Panel2.Controls.Add(this.fastMultiViewerControl1);

            this.panel2.BorderStyle = BorderStyle.Fixed3D;
            this.panel2.Controls.Add(this.webBrowser1);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";

            resources.ApplyResources(this.webBrowser1, "webBrowser1");
            this.webBrowser1.MinimumSize = new Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.ScriptErrorsSuppressed = true;
            this.webBrowser1.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser1_DocumentCompleted);
            this.webBrowser1.Navigated += new System.Windows.Forms.WebBrowserNavigatedEventHandler(this.webBrowser1_Navigated);

            this.listViewerControl1.AllowDrop = true;
            this.listViewerControl1.ContextMenuStrip = this.rightClickContextMenuStrip;
            resources.ApplyResources(this.listViewerControl1, "listViewerControl1");
            this.listViewerControl1.FastMultiViewerControl = null;
            this.listViewerControl1.Name = "listViewerControl1";
            this.listViewerControl1.RequestMoveFolder = null;
            this.listViewerControl1.UseCompatibleStateImageBehavior = false;
            this.listViewerControl1.View = View.Details;
            this.rightClickContextMenuStrip.Items.AddRange(new ToolStripItem[]
            {
                this.RunApp_Menu,
                this.OpenExplore_Menu,
                this.OpenProperty_Menu,
                this.toolStripSeparator3,
                this.Bookmark_Menu,
                this.AddDiffFolder_Menu,
                this.ReCreatePreview_Menu,
                this.toolStripSeparator5,
                this.Copy_Menu,
                this.Paste_Menu,
                this.Move_Menu,
                this.Delete_Menu,
                this.toolStripSeparator4,
                this.OpenParentFoler_Menu,
                this.Print_Menu,
                this.toolStripSeparator8,
                this.ZoomNavi_Menu,
                this.Loupe_Menu,
                this.ZoomUp_Menu,
                this.ZoomDown_Menu,
                this.Zoom_Menu,
                this.toolStripSeparator2,
                this.Update_Menu,
                this.AutoFlip_Menu,
                this.ClosePage_Menu
            });
            this.rightClickContextMenuStrip.Name = "rightClickContextMenuStrip";
            this.rightClickContextMenuStrip.ShowCheckMargin = true;
            resources.ApplyResources(this.rightClickContextMenuStrip, "rightClickContextMenuStrip");
            this.rightClickContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.rightClickContextMenuStrip_Opening);

            this.RunApp_Menu.Name = "RunApp_Menu";
            resources.ApplyResources(this.RunApp_Menu, "RunApp_Menu");
            this.RunApp_Menu.Click += new System.EventHandler(this.RunApp_Menu_Click);

            this.OpenExplore_Menu.Name = "OpenExplore_Menu";
            resources.ApplyResources(this.OpenExplore_Menu, "OpenExplore_Menu");
            this.OpenExplore_Menu.Click += new System.EventHandler(this.OpenExplore_Menu_Click);

            this.OpenProperty_Menu.Name = "OpenProperty_Menu";
            resources.ApplyResources(this.OpenProperty_Menu, "OpenProperty_Menu");
            this.OpenProperty_Menu.Click += new System.EventHandler(this.OpenProperty_Menu_Click);

            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");

            this.Bookmark_Menu.Image = global::LeafThrough.Properties.Resources.お気に入りアイコン__更新済み_;
            this.Bookmark_Menu.Name = "Bookmark_Menu";
            resources.ApplyResources(this.Bookmark_Menu, "Bookmark_Menu");
            this.Bookmark_Menu.Click += new System.EventHandler(this.Bookmark_Menu_Click);

            this.AddDiffFolder_Menu.Name = "AddDiffFolder_Menu";
            resources.ApplyResources(this.AddDiffFolder_Menu, "AddDiffFolder_Menu");
            this.AddDiffFolder_Menu.Click += new System.EventHandler(this.AddDiffFolder_Menu_Click);

            this.ReCreatePreview_Menu.Name = "ReCreatePreview_Menu";
            resources.ApplyResources(this.ReCreatePreview_Menu, "ReCreatePreview_Menu");
            this.ReCreatePreview_Menu.Click += new System.EventHandler(this.ReCreatePreview_Menu_Click);

            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");

            this.Copy_Menu.Name = "Copy_Menu";
            resources.ApplyResources(this.Copy_Menu, "Copy_Menu");
            this.Copy_Menu.Click += new System.EventHandler(this.Copy_Menu_Click);

            this.Paste_Menu.Name = "Paste_Menu";
            resources.ApplyResources(this.Paste_Menu, "Paste_Menu");
            this.Paste_Menu.Click += new System.EventHandler(this.Paste_Menu_Click);

            this.Move_Menu.Name = "Move_Menu";
            resources.ApplyResources(this.Move_Menu, "Move_Menu");
            this.Move_Menu.Click += new System.EventHandler(this.Move_Menu_Click);

            this.Delete_Menu.Name = "Delete_Menu";
            resources.ApplyResources(this.Delete_Menu, "Delete_Menu");
            this.Delete_Menu.Click += new System.EventHandler(this.Delete_Menu_Click);

            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");

            this.OpenParentFoler_Menu.Name = "OpenParentFoler_Menu";
            resources.ApplyResources(this.OpenParentFoler_Menu, "OpenParentFoler_Menu");
            this.OpenParentFoler_Menu.Click += new System.EventHandler(this.OpenParentFoler_Menu_Click);

            this.Print_Menu.Image = global::LeafThrough.Properties.Resources._24pix_print001;
            this.Print_Menu.Name = "Print_Menu";
            resources.ApplyResources(this.Print_Menu, "Print_Menu");
            this.Print_Menu.Click += new System.EventHandler(this.Print_Menu_Click);

            this.toolStripSeparator8.Name = "toolStripSeparator8";
            resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");

            this.ZoomNavi_Menu.Image = global::LeafThrough.Properties.Resources._24pix_Zoom_NAV006;
            this.ZoomNavi_Menu.Name = "ZoomNavi_Menu";
            resources.ApplyResources(this.ZoomNavi_Menu, "ZoomNavi_Menu");
            this.ZoomNavi_Menu.Click += new System.EventHandler(this.ZoomNavi_Menu_Click);

            this.Loupe_Menu.Image = global::LeafThrough.Properties.Resources._24pix_Lupe001;
            this.Loupe_Menu.Name = "Loupe_Menu";
            resources.ApplyResources(this.Loupe_Menu, "Loupe_Menu");
            this.Loupe_Menu.Click += new System.EventHandler(this.Loupe_Menu_Click);

            this.ZoomUp_Menu.Image = global::LeafThrough.Properties.Resources._24pix_zoom_up01;
            this.ZoomUp_Menu.Name = "ZoomUp_Menu";
            resources.ApplyResources(this.ZoomUp_Menu, "ZoomUp_Menu");
            this.ZoomUp_Menu.Click += new System.EventHandler(this.ZoomUp_Menu_Click);

            this.ZoomDown_Menu.Image = global::LeafThrough.Properties.Resources._24pix_zoom_down01;
            this.ZoomDown_Menu.Name = "ZoomDown_Menu";
            resources.ApplyResources(this.ZoomDown_Menu, "ZoomDown_Menu");
            this.ZoomDown_Menu.Click += new System.EventHandler(this.ZoomDown_Menu_Click);

            this.Zoom_Menu.DropDownItems.AddRange(new ToolStripItem[]
            {
                this.ZoomAllPage_Menu,
                this.Zoom100_Menu
            });
            this.Zoom_Menu.Name = "Zoom_Menu";
            resources.ApplyResources(this.Zoom_Menu, "Zoom_Menu");

            this.ZoomAllPage_Menu.Name = "ZoomAllPage_Menu";
            resources.ApplyResources(this.ZoomAllPage_Menu, "ZoomAllPage_Menu");
            this.ZoomAllPage_Menu.Click += new System.EventHandler(this.Zoom_AllPage_Click);

            this.Zoom100_Menu.Name = "Zoom100_Menu";
            resources.ApplyResources(this.Zoom100_Menu, "Zoom100_Menu");
            this.Zoom100_Menu.Click += new System.EventHandler(this.Zoom_100_Click);

            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");

            this.Update_Menu.Name = "Update_Menu";
            resources.ApplyResources(this.Update_Menu, "Update_Menu");
            this.Update_Menu.Click += new System.EventHandler(this.Update_Menu_Click);

            this.AutoFlip_Menu.Image = global::LeafThrough.Properties.Resources._24pix08_03_AUTO;
            this.AutoFlip_Menu.Name = "AutoFlip_Menu";
            resources.ApplyResources(this.AutoFlip_Menu, "AutoFlip_Menu");
            this.AutoFlip_Menu.Click += new System.EventHandler(this.AutoFlip_Menu_Click);

            this.ClosePage_Menu.Image = global::LeafThrough.Properties.Resources._24pix_ページ閉じる;
            this.ClosePage_Menu.Name = "ClosePage_Menu";
            resources.ApplyResources(this.ClosePage_Menu, "ClosePage_Menu");
            this.ClosePage_Menu.Click += new System.EventHandler(this.ClosePage_Menu_Click);

            this.fastMultiViewerControl1.AllowDrop = true;
            this.fastMultiViewerControl1.BackColor = Color.White;
            this.fastMultiViewerControl1.BorderStyle = BorderStyle.Fixed3D;
            this.fastMultiViewerControl1.ClickableMapEnable = false;
            this.fastMultiViewerControl1.DispMode = FastMultiViewerControl.DisplayMode.DoublePage;
            resources.ApplyResources(this.fastMultiViewerControl1, "fastMultiViewerControl1");
            this.fastMultiViewerControl1.DragAndDropSw = true;
            this.fastMultiViewerControl1.EnableCreatePreviewDataByClick = false;
            this.fastMultiViewerControl1.HighLightingText = null;
            this.fastMultiViewerControl1.HighLightingTextSW = false;
            this.fastMultiViewerControl1.MakeDiffObjectSw = false;
            this.fastMultiViewerControl1.Name = "fastMultiViewerControl1";
            this.fastMultiViewerControl1.ProgressCnt = 100;
            this.fastMultiViewerControl1.ProgressText = null;
            this.fastMultiViewerControl1.RequestMoveFolder = null;
            this.fastMultiViewerControl1.RequestReActivateMainWindow = false;
            this.fastMultiViewerControl1.ResizeMode = FastMultiViewerControl.ResizeModeEnum.FullResize;
            this.fastMultiViewerControl1.ScrollValue = 0;
            this.fastMultiViewerControl1.SearchFilesCnt = 0;
            this.fastMultiViewerControl1.ShiftSetDIBitsToDevice = 0;
            this.fastMultiViewerControl1.ShowPreviewFilesOnlySW = false;
            this.fastMultiViewerControl1.ZoomNaviPoint = new Point(0, 0);
            this.fastMultiViewerControl1.ZoomUpFirstSw = false;
            this.fastMultiViewerControl1.ZoonUpWithNewWindow = false;

            resources.ApplyResources(this.toolStrip3, "toolStrip3");
            this.toolStrip3.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip3.Items.AddRange(new ToolStripItem[]
            {
                this.toolStripButtonFolderBack,
                this.toolStripButtonFolderGo,
                this.toolStripButtonFolderUp,
                this.toolStripLabelSearchResult,
                this.toolStripButtonCompleteOpen,
                this.toolStripButtonUncompleteOpen,
                this.toolStripButtonSingleOpen,
                this.toolStripSeparator9,
                this.DropDownHelpButton1,
                this.toolStripButtonCreatePreview,
                this.toolStripButtonFlipPage,
                this.toolStripButtonBindUpFlip,
                this.toolStripButtonArrangePage,
                this.toolStripButtonFileName,
                this.toolStripSeparator10,
                this.toolStripButtonLeftSideBook,
                this.toolStripButtonRightSideBook,
                this.toolStripSeparator12,
                this.toolStripTextBoxSearch,
                this.toolStripButtonSearch,
                this.toolStripButtonFavorite,
                this.toolStripButtonAddSticky,
                this.toolStripButtonSearchBack,
                this.toolStripButtonSearchNext,
                this.toolStripSeparator14,
                this.toolStripButtonLink,
                this.toolStripButtonLinkEdit
            });
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.Stretch = true;

            resources.ApplyResources(this.toolStripButtonFolderBack, "toolStripButtonFolderBack");
            this.toolStripButtonFolderBack.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFolderBack.Image = global::LeafThrough.Properties.Resources._24pix戻る;
            this.toolStripButtonFolderBack.Name = "toolStripButtonFolderBack";
            this.toolStripButtonFolderBack.Click += new System.EventHandler(this.toolStripButtonFolderBack_Click);

            resources.ApplyResources(this.toolStripButtonFolderGo, "toolStripButtonFolderGo");
            this.toolStripButtonFolderGo.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFolderGo.Image = global::LeafThrough.Properties.Resources._24pix進む;
            this.toolStripButtonFolderGo.Name = "toolStripButtonFolderGo";
            this.toolStripButtonFolderGo.Click += new System.EventHandler(this.toolStripButtonFolderGo_Click);

            resources.ApplyResources(this.toolStripButtonFolderUp, "toolStripButtonFolderUp");
            this.toolStripButtonFolderUp.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFolderUp.Image = global::LeafThrough.Properties.Resources._24pix上へ;
            this.toolStripButtonFolderUp.Name = "toolStripButtonFolderUp";
            this.toolStripButtonFolderUp.Click += new System.EventHandler(this.toolStripButtonFolderUp_Click);

            this.toolStripLabelSearchResult.Name = "toolStripLabelSearchResult";
            resources.ApplyResources(this.toolStripLabelSearchResult, "toolStripLabelSearchResult");

            resources.ApplyResources(this.toolStripButtonCompleteOpen, "toolStripButtonCompleteOpen");
            this.toolStripButtonCompleteOpen.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCompleteOpen.Image = global::LeafThrough.Properties.Resources._24pix見開き表示07_001;
            this.toolStripButtonCompleteOpen.Margin = new Padding(20, 1, 0, 2);
            this.toolStripButtonCompleteOpen.Name = "toolStripButtonCompleteOpen";
            this.toolStripButtonCompleteOpen.Click += new System.EventHandler(this.toolStripButtonCompleteOpen_Click);

            resources.ApplyResources(this.toolStripButtonUncompleteOpen, "toolStripButtonUncompleteOpen");
            this.toolStripButtonUncompleteOpen.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUncompleteOpen.Image = global::LeafThrough.Properties.Resources._24pix片見開き表示07_001;
            this.toolStripButtonUncompleteOpen.Name = "toolStripButtonUncompleteOpen";
            this.toolStripButtonUncompleteOpen.Click += new System.EventHandler(this.toolStripButtonUncompleteOpen_Click);

            resources.ApplyResources(this.toolStripButtonSingleOpen, "toolStripButtonSingleOpen");
            this.toolStripButtonSingleOpen.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSingleOpen.Image = global::LeafThrough.Properties.Resources._24pix単開き表示_001;
            this.toolStripButtonSingleOpen.Name = "toolStripButtonSingleOpen";
            this.toolStripButtonSingleOpen.Click += new System.EventHandler(this.toolStripButtonSingleOpen_Click);

            this.toolStripSeparator9.Name = "toolStripSeparator9";
            resources.ApplyResources(this.toolStripSeparator9, "toolStripSeparator9");

            this.DropDownHelpButton1.Alignment = ToolStripItemAlignment.Right;
            this.DropDownHelpButton1.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.DropDownHelpButton1.DropDownItems.AddRange(new ToolStripItem[]
            {
                this.HelpToolStripMenuItem,
                this.toolStripMenuItem1,
                this.toolStripMenuItem2,
                this.toolStripSeparator1,
                this.LeafThroughOnlineMenuItem,
                this.UpdateToolStripMenuItem,
                this.VersionInfoToolStripMenuItem
            });
            this.DropDownHelpButton1.Image = global::LeafThrough.Properties.Resources._24pixヘルプ02;
            resources.ApplyResources(this.DropDownHelpButton1, "DropDownHelpButton1");
            this.DropDownHelpButton1.Name = "DropDownHelpButton1";

            this.HelpToolStripMenuItem.Name = "HelpToolStripMenuItem";
            resources.ApplyResources(this.HelpToolStripMenuItem, "HelpToolStripMenuItem");
            this.HelpToolStripMenuItem.Click += new System.EventHandler(this.HelpToolStripMenuItem_Click);

            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);

            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);

            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");

            this.LeafThroughOnlineMenuItem.Name = "LeafThroughOnlineMenuItem";
            resources.ApplyResources(this.LeafThroughOnlineMenuItem, "LeafThroughOnlineMenuItem");
            this.LeafThroughOnlineMenuItem.Click += new System.EventHandler(this.LeafThroughOnlineMenuItem_Click);

            this.UpdateToolStripMenuItem.Name = "UpdateToolStripMenuItem";
            resources.ApplyResources(this.UpdateToolStripMenuItem, "UpdateToolStripMenuItem");
            this.UpdateToolStripMenuItem.Click += new System.EventHandler(this.UpdateToolStripMenuItem_Click);

            this.VersionInfoToolStripMenuItem.Name = "VersionInfoToolStripMenuItem";
            resources.ApplyResources(this.VersionInfoToolStripMenuItem, "VersionInfoToolStripMenuItem");
            this.VersionInfoToolStripMenuItem.Click += new System.EventHandler(this.VersionInfoToolStripMenuItem_Click);

            this.toolStripButtonCreatePreview.Alignment = ToolStripItemAlignment.Right;
            resources.ApplyResources(this.toolStripButtonCreatePreview, "toolStripButtonCreatePreview");
            this.toolStripButtonCreatePreview.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCreatePreview.Image = global::LeafThrough.Properties.Resources._24pix_PreviewC_icon001;
            this.toolStripButtonCreatePreview.Margin = new Padding(0, 1, 10, 2);
            this.toolStripButtonCreatePreview.Name = "toolStripButtonCreatePreview";
            this.toolStripButtonCreatePreview.Click += new System.EventHandler(this.toolStripButtonCreatePreview_Click);

            resources.ApplyResources(this.toolStripButtonFlipPage, "toolStripButtonFlipPage");
            this.toolStripButtonFlipPage.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFlipPage.Image = global::LeafThrough.Properties.Resources._24pix_めくり_ページ;
            this.toolStripButtonFlipPage.Name = "toolStripButtonFlipPage";
            this.toolStripButtonFlipPage.Click += new System.EventHandler(this.toolStripButtonFlipPage_Click);

            resources.ApplyResources(this.toolStripButtonBindUpFlip, "toolStripButtonBindUpFlip");
            this.toolStripButtonBindUpFlip.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonBindUpFlip.Image = global::LeafThrough.Properties.Resources._24pix_めくり_重ねて;
            this.toolStripButtonBindUpFlip.Name = "toolStripButtonBindUpFlip";
            this.toolStripButtonBindUpFlip.Click += new System.EventHandler(this.toolStripButtonBindUpFlip_Click);

            resources.ApplyResources(this.toolStripButtonArrangePage, "toolStripButtonArrangePage");
            this.toolStripButtonArrangePage.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonArrangePage.Image = global::LeafThrough.Properties.Resources._24pix_一覧;
            this.toolStripButtonArrangePage.Name = "toolStripButtonArrangePage";
            this.toolStripButtonArrangePage.Click += new System.EventHandler(this.toolStripButtonArrangePage_Click);

            resources.ApplyResources(this.toolStripButtonFileName, "toolStripButtonFileName");
            this.toolStripButtonFileName.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFileName.Name = "toolStripButtonFileName";
            this.toolStripButtonFileName.Click += new System.EventHandler(this.toolStripButtonFileName_Click);

            this.toolStripSeparator10.Name = "toolStripSeparator10";
            resources.ApplyResources(this.toolStripSeparator10, "toolStripSeparator10");

            resources.ApplyResources(this.toolStripButtonLeftSideBook, "toolStripButtonLeftSideBook");
            this.toolStripButtonLeftSideBook.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonLeftSideBook.Image = global::LeafThrough.Properties.Resources._24pix左綴じ2_02;
            this.toolStripButtonLeftSideBook.Name = "toolStripButtonLeftSideBook";
            this.toolStripButtonLeftSideBook.Click += new System.EventHandler(this.toolStripButtonLeftSideBook_Click);

            resources.ApplyResources(this.toolStripButtonRightSideBook, "toolStripButtonRightSideBook");
            this.toolStripButtonRightSideBook.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRightSideBook.Image = global::LeafThrough.Properties.Resources._24pix右綴じ2_02;
            this.toolStripButtonRightSideBook.Name = "toolStripButtonRightSideBook";
            this.toolStripButtonRightSideBook.Click += new System.EventHandler(this.toolStripButtonRightSideBook_Click);

            this.toolStripSeparator12.Name = "toolStripSeparator12";
            resources.ApplyResources(this.toolStripSeparator12, "toolStripSeparator12");

            this.toolStripTextBoxSearch.Name = "toolStripTextBoxSearch";
            resources.ApplyResources(this.toolStripTextBoxSearch, "toolStripTextBoxSearch");
            this.toolStripTextBoxSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.toolStripTextBoxSearch_KeyPress);

            resources.ApplyResources(this.toolStripButtonSearch, "toolStripButtonSearch");
            this.toolStripButtonSearch.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSearch.Image = global::LeafThrough.Properties.Resources._24pix検索8;
            this.toolStripButtonSearch.Margin = new Padding(1, 1, 0, 2);
            this.toolStripButtonSearch.Name = "toolStripButtonSearch";
            this.toolStripButtonSearch.Click += new System.EventHandler(this.toolStripButtonSearch_Click);

            resources.ApplyResources(this.toolStripButtonFavorite, "toolStripButtonFavorite");
            this.toolStripButtonFavorite.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFavorite.Image = global::LeafThrough.Properties.Resources._24pixお気に入り;
            this.toolStripButtonFavorite.Name = "toolStripButtonFavorite";
            this.toolStripButtonFavorite.Click += new System.EventHandler(this.toolStripButtonFavorite_Click);

            resources.ApplyResources(this.toolStripButtonAddSticky, "toolStripButtonAddSticky");
            this.toolStripButtonAddSticky.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddSticky.Name = "toolStripButtonAddSticky";
            this.toolStripButtonAddSticky.Click += new System.EventHandler(this.toolStripButtonAddSticky_Click);

            this.toolStripButtonSearchBack.DisplayStyle = ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.toolStripButtonSearchBack, "toolStripButtonSearchBack");
            this.toolStripButtonSearchBack.Name = "toolStripButtonSearchBack";
            this.toolStripButtonSearchBack.Click += new System.EventHandler(this.toolStripButtonSearchBack_Click);

            this.toolStripButtonSearchNext.DisplayStyle = ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.toolStripButtonSearchNext, "toolStripButtonSearchNext");
            this.toolStripButtonSearchNext.Name = "toolStripButtonSearchNext";
            this.toolStripButtonSearchNext.Click += new System.EventHandler(this.toolStripButtonSearchNext_Click);

            this.toolStripSeparator14.Name = "toolStripSeparator14";
            resources.ApplyResources(this.toolStripSeparator14, "toolStripSeparator14");

            resources.ApplyResources(this.toolStripButtonLink, "toolStripButtonLink");
            this.toolStripButtonLink.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonLink.Image = global::LeafThrough.Properties.Resources._24pix_チェーン;
            this.toolStripButtonLink.Margin = new Padding(1, 1, 0, 2);
            this.toolStripButtonLink.Name = "toolStripButtonLink";
            this.toolStripButtonLink.Click += new System.EventHandler(this.toolStripButtonLink_Click);

            resources.ApplyResources(this.progressBar1, "progressBar1");
            this.progressBar1.Name = "progressBar1";
            resources.ApplyResources(this.StatusText, "StatusText");
            this.StatusText.Name = "StatusText";
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[]
            {
                this.toolStripMenuItem3,
                this.DeleteToolStripMenuItem
            });
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            this.toolStripMenuItem3.Image = global::LeafThrough.Properties.Resources.WebFolderTop;
            resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Click += new System.EventHandler(this.toolStripMenuItem3_Click);
            this.DeleteToolStripMenuItem.Image = global::LeafThrough.Properties.Resources.WebFolderTop;
            resources.ApplyResources(this.DeleteToolStripMenuItem, "DeleteToolStripMenuItem");
            this.DeleteToolStripMenuItem.Name = "DeleteToolStripMenuItem";
            this.DeleteToolStripMenuItem.Click += new System.EventHandler(this.toolStripMenuItem4_Click);

            this.favoriteContextMenu.Items.AddRange(new ToolStripItem[]
            {
                this.NewFavoriteDir_Menu,
                this.DelFavoriteDir_Menu,
                this.RenameFavoriteDir_Menu,
                this.SaveFavorite_Menu
            });
            this.favoriteContextMenu.Name = "favorite";
            resources.ApplyResources(this.favoriteContextMenu, "favoriteContextMenu");
            this.favoriteContextMenu.Opening += new CancelEventHandler(this.favoriteContextMenu_Opening);
            this.NewFavoriteDir_Menu.Image = global::LeafThrough.Properties.Resources.お気に入りアイコン__更新済み_;
            this.NewFavoriteDir_Menu.Name = "NewFavoriteDir_Menu";
            resources.ApplyResources(this.NewFavoriteDir_Menu, "NewFavoriteDir_Menu");
            this.NewFavoriteDir_Menu.Click += new System.EventHandler(this.NewFavoriteDir_Menu_Click);
            this.DelFavoriteDir_Menu.Image = global::LeafThrough.Properties.Resources.お気に入りアイコン__更新済み_;
            this.DelFavoriteDir_Menu.Name = "DelFavoriteDir_Menu";
            resources.ApplyResources(this.DelFavoriteDir_Menu, "DelFavoriteDir_Menu");
            this.DelFavoriteDir_Menu.Click += new System.EventHandler(this.DelFavoriteDir_Menu_Click);
            this.RenameFavoriteDir_Menu.Image = global::LeafThrough.Properties.Resources.お気に入りアイコン__更新済み_;
            this.RenameFavoriteDir_Menu.Name = "RenameFavoriteDir_Menu";
            resources.ApplyResources(this.RenameFavoriteDir_Menu, "RenameFavoriteDir_Menu");
            this.RenameFavoriteDir_Menu.Click += new System.EventHandler(this.RenameFavoriteDir_Menu_Click);
            this.SaveFavorite_Menu.Image = global::LeafThrough.Properties.Resources.お気に入りアイコン__更新済み_;
            this.SaveFavorite_Menu.Name = "SaveFavorite_Menu";
            resources.ApplyResources(this.SaveFavorite_Menu, "SaveFavorite_Menu");
            this.SaveFavorite_Menu.Click += new System.EventHandler(this.SaveFavorite_Menu_Click);

            this.rightClickContextMenuStripForCV.Items.AddRange(new ToolStripItem[]
            {
                this.ZoomUp_Menu_ForCV,
                this.ZoomDown_Menu_ForCV,
                this.Zoom_Menu_ForCV,
                this.toolStripSeparator11,
                this.Update_Menu_ForCV,
                this.AutoFlip_Menu_ForCV,
                this.ClosePage_Menu_ForCV,
                this.toolStripSeparator7,
                this.Loupe_Menu_ForCV,
                this.ZoomNavi_Menu_ForCV,
                this.toolStripSeparator6,
                this.RunApp_Menu_ForCV
            });
            this.rightClickContextMenuStripForCV.Name = "rightClickContextMenuStripForCV";
            resources.ApplyResources(this.rightClickContextMenuStripForCV, "rightClickContextMenuStripForCV");
            this.rightClickContextMenuStripForCV.Opening += new System.ComponentModel.CancelEventHandler(this.rightClickContextMenuStripForCV_Opening);

            this.ZoomUp_Menu_ForCV.Image = global::LeafThrough.Properties.Resources._24pix_zoom_up01;
            this.ZoomUp_Menu_ForCV.Name = "ZoomUp_Menu_ForCV";
            resources.ApplyResources(this.ZoomUp_Menu_ForCV, "ZoomUp_Menu_ForCV");
            this.ZoomUp_Menu_ForCV.Click += new System.EventHandler(this.ZoomUp_Menu_Click);

            this.ZoomDown_Menu_ForCV.Image = global::LeafThrough.Properties.Resources._24pix_zoom_down01;
            this.ZoomDown_Menu_ForCV.Name = "ZoomDown_Menu_ForCV";
            resources.ApplyResources(this.ZoomDown_Menu_ForCV, "ZoomDown_Menu_ForCV");
            this.ZoomDown_Menu_ForCV.Click += new System.EventHandler(this.ZoomDown_Menu_Click);

            this.Zoom_Menu_ForCV.DropDownItems.AddRange(new ToolStripItem[]
            {
                this.ZoomAllPage_Menu_ForCV,
                this.Zoom100_Menu_ForCV
            });
            this.Zoom_Menu_ForCV.Name = "Zoom_Menu_ForCV";
            resources.ApplyResources(this.Zoom_Menu_ForCV, "Zoom_Menu_ForCV");

            this.ZoomAllPage_Menu_ForCV.Name = "ZoomAllPage_Menu_ForCV";
            resources.ApplyResources(this.ZoomAllPage_Menu_ForCV, "ZoomAllPage_Menu_ForCV");
            this.ZoomAllPage_Menu_ForCV.Click += new System.EventHandler(this.Zoom_AllPage_ForCV_Click);

            this.Zoom100_Menu_ForCV.Name = "Zoom100_Menu_ForCV";
            resources.ApplyResources(this.Zoom100_Menu_ForCV, "Zoom100_Menu_ForCV");
            this.Zoom100_Menu_ForCV.Click += new System.EventHandler(this.Zoom_100_ForCV_Click);

            this.toolStripSeparator11.Name = "toolStripSeparator11";
            resources.ApplyResources(this.toolStripSeparator11, "toolStripSeparator11");

            this.Update_Menu_ForCV.Name = "Update_Menu_ForCV";
            resources.ApplyResources(this.Update_Menu_ForCV, "Update_Menu_ForCV");
            this.Update_Menu_ForCV.Click += new System.EventHandler(this.Update_Menu_Click);

            this.AutoFlip_Menu_ForCV.Image = global::LeafThrough.Properties.Resources._24pix08_03_AUTO;
            this.AutoFlip_Menu_ForCV.Name = "AutoFlip_Menu_ForCV";
            resources.ApplyResources(this.AutoFlip_Menu_ForCV, "AutoFlip_Menu_ForCV");
            this.AutoFlip_Menu_ForCV.Click += new System.EventHandler(this.AutoFlip_Menu_Click);

            this.ClosePage_Menu_ForCV.Image = global::LeafThrough.Properties.Resources._24pix_ページ閉じる;
            this.ClosePage_Menu_ForCV.Name = "ClosePage_Menu_ForCV";
            resources.ApplyResources(this.ClosePage_Menu_ForCV, "ClosePage_Menu_ForCV");
            this.ClosePage_Menu_ForCV.Click += new System.EventHandler(this.ClosePage_Menu_Click);

            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");

            this.Loupe_Menu_ForCV.Image = global::LeafThrough.Properties.Resources._24pix_Lupe001;
            this.Loupe_Menu_ForCV.Name = "Loupe_Menu_ForCV";
            resources.ApplyResources(this.Loupe_Menu_ForCV, "Loupe_Menu_ForCV");
            this.Loupe_Menu_ForCV.Click += new System.EventHandler(this.Loupe_Menu_Click);

            this.ZoomNavi_Menu_ForCV.Image = global::LeafThrough.Properties.Resources._24pix_Zoom_NAV006;
            this.ZoomNavi_Menu_ForCV.Name = "ZoomNavi_Menu_ForCV";
            resources.ApplyResources(this.ZoomNavi_Menu_ForCV, "ZoomNavi_Menu_ForCV");
            this.ZoomNavi_Menu_ForCV.Click += new System.EventHandler(this.ZoomNavi_Menu_Click);

            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");

            this.RunApp_Menu_ForCV.Name = "RunApp_Menu_ForCV";
            resources.ApplyResources(this.RunApp_Menu_ForCV, "RunApp_Menu_ForCV");
            this.RunApp_Menu_ForCV.Click += new System.EventHandler(this.RunApp_Menu_Click);

            this.rightClickContextMenuStripForCV_LTB.Items.AddRange(new ToolStripItem[]
            {
                this.Print_Menu_ForCV_LTB,
                this.toolStripSeparator16,
                this.ZoomNavi_Menu_ForCV_LTB,
                this.Loupe_Menu_ForCV_LTB,
                this.ZoomUp_Menu_ForCV_LTB,
                this.ZoomDown_Menu_ForCV_LTB,
                this.Zoom_Menu_ForCV_LTB,
                this.toolStripSeparator13,
                this.Update_Menu_ForCV_LTB,
                this.AutoFlip_Menu_ForCV_LTB,
                this.ClosePage_Menu_ForCV_LTB
            });
            this.rightClickContextMenuStripForCV_LTB.Name = "rightClickContextMenuStripForCV";
            resources.ApplyResources(this.rightClickContextMenuStripForCV_LTB, "rightClickContextMenuStripForCV_LTB");
            this.rightClickContextMenuStripForCV_LTB.Opening += new System.ComponentModel.CancelEventHandler(this.rightClickContextMenuStripForCV_LTB_Opening);

            this.Print_Menu_ForCV_LTB.Image = global::LeafThrough.Properties.Resources._24pix_print001;
            this.Print_Menu_ForCV_LTB.Name = "Print_Menu_ForCV_LTB";
            resources.ApplyResources(this.Print_Menu_ForCV_LTB, "Print_Menu_ForCV_LTB");
            this.Print_Menu_ForCV_LTB.Click += new System.EventHandler(this.Print_Menu_Click);

            this.toolStripSeparator16.Name = "toolStripSeparator16";
            resources.ApplyResources(this.toolStripSeparator16, "toolStripSeparator16");

            this.ZoomNavi_Menu_ForCV_LTB.Image = global::LeafThrough.Properties.Resources._24pix_Zoom_NAV006;
            this.ZoomNavi_Menu_ForCV_LTB.Name = "ZoomNavi_Menu_ForCV_LTB";
            resources.ApplyResources(this.ZoomNavi_Menu_ForCV_LTB, "ZoomNavi_Menu_ForCV_LTB");
            this.ZoomNavi_Menu_ForCV_LTB.Click += new System.EventHandler(this.ZoomNavi_Menu_Click);

            this.Loupe_Menu_ForCV_LTB.Image = global::LeafThrough.Properties.Resources._24pix_Lupe001;
            this.Loupe_Menu_ForCV_LTB.Name = "Loupe_Menu_ForCV_LTB";
            resources.ApplyResources(this.Loupe_Menu_ForCV_LTB, "Loupe_Menu_ForCV_LTB");
            this.Loupe_Menu_ForCV_LTB.Click += new System.EventHandler(this.Loupe_Menu_Click);

            this.ZoomUp_Menu_ForCV_LTB.Image = global::LeafThrough.Properties.Resources._24pix_zoom_up01;
            this.ZoomUp_Menu_ForCV_LTB.Name = "ZoomUp_Menu_ForCV_LTB";
            resources.ApplyResources(this.ZoomUp_Menu_ForCV_LTB, "ZoomUp_Menu_ForCV_LTB");
            this.ZoomUp_Menu_ForCV_LTB.Click += new System.EventHandler(this.ZoomUp_Menu_Click);

            this.ZoomDown_Menu_ForCV_LTB.Image = global::LeafThrough.Properties.Resources._24pix_zoom_down01;
            this.ZoomDown_Menu_ForCV_LTB.Name = "ZoomDown_Menu_ForCV_LTB";
            resources.ApplyResources(this.ZoomDown_Menu_ForCV_LTB, "ZoomDown_Menu_ForCV_LTB");
            this.ZoomDown_Menu_ForCV_LTB.Click += new System.EventHandler(this.ZoomDown_Menu_Click);

            this.Zoom_Menu_ForCV_LTB.DropDownItems.AddRange(new ToolStripItem[]
            {
                this.ZoomAllPage_Menu_ForCV_LTB,
                this.Zoom100_Menu_ForCV_LTB
            });
            this.Zoom_Menu_ForCV_LTB.Name = "Zoom_Menu_ForCV_LTB";
            resources.ApplyResources(this.Zoom_Menu_ForCV_LTB, "Zoom_Menu_ForCV_LTB");

            this.ZoomAllPage_Menu_ForCV_LTB.Name = "ZoomAllPage_Menu_ForCV_LTB";
            resources.ApplyResources(this.ZoomAllPage_Menu_ForCV_LTB, "ZoomAllPage_Menu_ForCV_LTB");
            this.ZoomAllPage_Menu_ForCV_LTB.Click += new System.EventHandler(this.Zoom_AllPage_Click);

            this.Zoom100_Menu_ForCV_LTB.Name = "Zoom100_Menu_ForCV_LTB";
            resources.ApplyResources(this.Zoom100_Menu_ForCV_LTB, "Zoom100_Menu_ForCV_LTB");
            this.Zoom100_Menu_ForCV_LTB.Click += new System.EventHandler(this.Zoom_100_Click);

            this.toolStripSeparator13.Name = "toolStripSeparator13";
            resources.ApplyResources(this.toolStripSeparator13, "toolStripSeparator13");

            this.Update_Menu_ForCV_LTB.Name = "Update_Menu_ForCV_LTB";
            resources.ApplyResources(this.Update_Menu_ForCV_LTB, "Update_Menu_ForCV_LTB");
            this.Update_Menu_ForCV_LTB.Click += new System.EventHandler(this.Update_Menu_Click);

            this.AutoFlip_Menu_ForCV_LTB.Image = global::LeafThrough.Properties.Resources._24pix08_03_AUTO;
            this.AutoFlip_Menu_ForCV_LTB.Name = "AutoFlip_Menu_ForCV_LTB";
            resources.ApplyResources(this.AutoFlip_Menu_ForCV_LTB, "AutoFlip_Menu_ForCV_LTB");
            this.AutoFlip_Menu_ForCV_LTB.Click += new System.EventHandler(this.AutoFlip_Menu_Click);

            this.ClosePage_Menu_ForCV_LTB.Image = global::LeafThrough.Properties.Resources._24pix_ページ閉じる;
            this.ClosePage_Menu_ForCV_LTB.Name = "ClosePage_Menu_ForCV_LTB";
            resources.ApplyResources(this.ClosePage_Menu_ForCV_LTB, "ClosePage_Menu_ForCV_LTB");
            this.ClosePage_Menu_ForCV_LTB.Click += new System.EventHandler(this.ClosePage_Menu_Click);

            this.notesContextMenuStrip.Items.AddRange(new ToolStripItem[]
            {
                this.NotesAddToolStripMenuItem,
                this.NotesDeleteToolStripMenuItem
            });
            this.notesContextMenuStrip.Name = "notesContextMenuStrip";
            resources.ApplyResources(this.notesContextMenuStrip, "notesContextMenuStrip");
            this.notesContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.notesContextMenuStrip_Opening);

            this.NotesAddToolStripMenuItem.Name = "NotesAddToolStripMenuItem";
            resources.ApplyResources(this.NotesAddToolStripMenuItem, "NotesAddToolStripMenuItem");
            this.NotesAddToolStripMenuItem.Click += new System.EventHandler(this.NotesAddToolStripMenuItem_Click);

            this.NotesDeleteToolStripMenuItem.Name = "NotesDeleteToolStripMenuItem";
            resources.ApplyResources(this.NotesDeleteToolStripMenuItem, "NotesDeleteToolStripMenuItem");
            this.NotesDeleteToolStripMenuItem.Click += new System.EventHandler(this.NotesDeleteToolStripMenuItem_Click);

            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);

            this.saveFavoriteDialog.RestoreDirectory = true;

            resources.ApplyResources(this.toolStripButtonLinkEdit, "toolStripButtonLinkEdit");
            this.toolStripButtonLinkEdit.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonLinkEdit.Margin = new Padding(1, 1, 0, 2);
            this.toolStripButtonLinkEdit.Name = "toolStripButtonLinkEdit";
            this.toolStripButtonLinkEdit.Click += new System.EventHandler(this.toolStripButtonLinkEdit_Click);

            this.AutoScaleMode = AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.StatusText);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.toolStripContainer2);
            this.KeyPreview = true;
            this.Name = "Form1";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Shown += new System.EventHandler(this.Form1_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Resize += new System.EventHandler(this.Form1_Resize);
            this.toolStripContainer2.BottomToolStripPanel.ResumeLayout(false);
            this.toolStripContainer2.BottomToolStripPanel.PerformLayout();
            this.toolStripContainer2.ContentPanel.ResumeLayout(false);
            this.toolStripContainer2.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer2.ResumeLayout(false);
            this.toolStripContainer2.PerformLayout();
            this.toolStrip4.ResumeLayout(false);
            this.toolStrip4.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel1.PerformLayout();
            this.splitContainer3.Panel2.ResumeLayout(false);
            this.splitContainer3.ResumeLayout(false);
            this.splitContainer4.Panel1.ResumeLayout(false);
            this.splitContainer4.Panel2.ResumeLayout(false);
            this.splitContainer4.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.rightClickContextMenuStrip.ResumeLayout(false);
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.favoriteContextMenu.ResumeLayout(false);
            this.rightClickContextMenuStripForCV.ResumeLayout(false);
            this.rightClickContextMenuStripForCV_LTB.ResumeLayout(false);
            this.notesContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components = null;
        private ToolStripContainer toolStripContainer2;
        private ToolStrip toolStrip4;
        private ToolStripButton toolStripButtonZoomUp;
        private ToolStripButton toolStripButtonZoomDown;
        private ToolStripButton toolStripButtonToRightPageEnd;
        private ToolStripButton toolStripButtonFlipRightPage10;
        private ToolStripButton toolStripButtonFlipRightPage;
        private ToolStripButton toolStripButtonFlipLeftPage;
        private ToolStripButton toolStripButtonFlipLeftPage10;
        private ToolStripButton toolStripButtonToLeftPageEnd;
        private ToolStripButton toolStripButtonAutoFlip2;
        private ToolStripButton toolStripButtonAutoFlip;
        private ToolStripDropDownButton toolStripDropDownButtonFlipSpeed;
        private ToolStripMenuItem toolStripMenuItemMaxFast;
        private ToolStripMenuItem toolStripMenuItemFast;
        private ToolStripMenuItem toolStripMenuItemMedium;
        private ToolStripMenuItem toolStripMenuItemSlow;
        private ToolStripMenuItem toolStripMenuItemMaxSlow;
        private ToolStripButton toolStripButtonClose;
        private ToolStripButton toolStripButtonPageNum;
        private ToolStripButton toolStripButton1;
        private Panel panel1;
        private SplitContainer splitContainer1;
        private SplitContainer splitContainer2;
        private TreeView treeView1;
        private ImageList imageList1;
        private SplitContainer splitContainer3;
        internal System.Windows.Forms.CheckBox showPreviewOnly;
        private System.Windows.Forms.CheckBox subFolderShow;
        private ListBox l;
        private ListBox listBoxInfomation;
        private System.Windows.Forms.SplitContainer splitContainer4;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.WebBrowser webBrowser1;
        private ListViewerControl listViewerControl1;
        private ContextMenuStrip rightClickContextMenuStrip;
        private ToolStripMenuItem RunApp_Menu;
        private ToolStripMenuItem OpenExplore_Menu;
        private ToolStripMenuItem OpenProperty_Menu;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem Bookmark_Menu;
        private ToolStripMenuItem AddDiffFolder_Menu;
        private ToolStripMenuItem ReCreatePreview_Menu;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem Copy_Menu;
        private ToolStripMenuItem Paste_Menu;
        private ToolStripMenuItem Move_Menu;
        private ToolStripMenuItem Delete_Menu;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem OpenParentFoler_Menu;
        private ToolStripMenuItem Print_Menu;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripMenuItem ZoomNavi_Menu;
        private ToolStripMenuItem Loupe_Menu;
        private ToolStripMenuItem ZoomUp_Menu;
        private ToolStripMenuItem ZoomDown_Menu;
        private ToolStripMenuItem Zoom_Menu;
        private ToolStripMenuItem ZoomAllPage_Menu;
        private ToolStripMenuItem Zoom100_Menu;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem Update_Menu;
        private ToolStripMenuItem AutoFlip_Menu;
        private ToolStripMenuItem ClosePage_Menu;
        private FastMultiViewerControl fastMultiViewerControl1;
        private ToolStrip toolStrip3;
        private ToolStripButton toolStripButtonFolderBack;
        private ToolStripButton toolStripButtonFolderGo;
        private ToolStripButton toolStripButtonFolderUp;
        private ToolStripLabel toolStripLabelSearchResult;
        private ToolStripButton toolStripButtonCompleteOpen;
        private ToolStripButton toolStripButtonUncompleteOpen;
        private ToolStripButton toolStripButtonSingleOpen;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripDropDownButton DropDownHelpButton1;
        private ToolStripMenuItem HelpToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem LeafThroughOnlineMenuItem;
        private ToolStripMenuItem UpdateToolStripMenuItem;
        private ToolStripMenuItem VersionInfoToolStripMenuItem;
        private ToolStripButton toolStripButtonCreatePreview;
        private ToolStripButton toolStripButtonFlipPage;
        private ToolStripButton toolStripButtonBindUpFlip;
        private ToolStripButton toolStripButtonArrangePage;
        private ToolStripButton toolStripButtonFileName;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripButton toolStripButtonLeftSideBook;
        private ToolStripButton toolStripButtonRightSideBook;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripTextBox toolStripTextBoxSearch;
        private ToolStripButton toolStripButtonSearch;
        private ToolStripButton toolStripButtonFavorite;
        private ToolStripButton toolStripButtonAddSticky;
        private ToolStripButton toolStripButtonSearchBack;
        private ToolStripButton toolStripButtonSearchNext;
        private ToolStripSeparator toolStripSeparator14;
        private ToolStripButton toolStripButtonLink;
        private ToolTip toolTip1;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label StatusText;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem toolStripMenuItem3;
        private ToolStripMenuItem DeleteToolStripMenuItem;
        private ContextMenuStrip favoriteContextMenu;
        private ToolStripMenuItem NewFavoriteDir_Menu;
        private ToolStripMenuItem DelFavoriteDir_Menu;
        private ToolStripMenuItem RenameFavoriteDir_Menu;
        private ToolStripMenuItem SaveFavorite_Menu;
        private ContextMenuStrip rightClickContextMenuStripForCV;
        private ToolStripMenuItem ZoomUp_Menu_ForCV;
        private ToolStripMenuItem ZoomDown_Menu_ForCV;
        private ToolStripMenuItem Zoom_Menu_ForCV;
        private ToolStripMenuItem ZoomAllPage_Menu_ForCV;
        private ToolStripMenuItem Zoom100_Menu_ForCV;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripMenuItem Update_Menu_ForCV;
        private ToolStripMenuItem AutoFlip_Menu_ForCV;
        private ToolStripMenuItem ClosePage_Menu_ForCV;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripMenuItem Loupe_Menu_ForCV;
        private ToolStripMenuItem ZoomNavi_Menu_ForCV;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem RunApp_Menu_ForCV;
        private ContextMenuStrip rightClickContextMenuStripForCV_LTB;
        private ToolStripMenuItem Print_Menu_ForCV_LTB;
        private ToolStripSeparator toolStripSeparator16;
        private ToolStripMenuItem ZoomNavi_Menu_ForCV_LTB;
        private ToolStripMenuItem Loupe_Menu_ForCV_LTB;
        private ToolStripMenuItem ZoomUp_Menu_ForCV_LTB;
        private ToolStripMenuItem ZoomDown_Menu_ForCV_LTB;
        private ToolStripMenuItem Zoom_Menu_ForCV_LTB;
        private ToolStripMenuItem ZoomAllPage_Menu_ForCV_LTB;
        private ToolStripMenuItem Zoom100_Menu_ForCV_LTB;
        private ToolStripSeparator toolStripSeparator13;
        private ToolStripMenuItem Update_Menu_ForCV_LTB;
        private ToolStripMenuItem AutoFlip_Menu_ForCV_LTB;
        private ToolStripMenuItem ClosePage_Menu_ForCV_LTB;
        private ContextMenuStrip notesContextMenuStrip;
        private ToolStripMenuItem NotesAddToolStripMenuItem;
        private ToolStripMenuItem NotesDeleteToolStripMenuItem;
        private System.Windows.Forms.Timer timer1;
        private SaveFileDialog saveFavoriteDialog;
        private ToolStripButton toolStripButtonLinkEdit;
    }
}
