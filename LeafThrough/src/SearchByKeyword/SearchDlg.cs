/*
 * Shows a keyword-search dialog whose controls mirror a shared SearchSettingInfo. The constructor
 * fills the lists with localized strings and then selects the saved values; saveParamFromUI writes
 * the controls back into the same object before each search and when the form closes, and
 * SearchByKeywordControl then persists the settings or runs the search. Choices are stored as enum
 * member names and shown as resource strings, with paired converters translating in both
 * directions. Three sections collapse and expand by swapping a full group box with a header-only
 * box, and the +/- button text is the only record of that state. A 500 ms timer polls
 * Form1.LastSetFolderFiles and writes the chosen folder into the last entry of the place list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Text;
using System.Windows.Forms;

namespace LeafThrough.SearchByKeyword
{
    /// <summary>
    /// Holds no settings of its own: every value it reads or writes goes through the
    /// SearchSettingInfo passed in, so the caller sees changes as soon as saveParamFromUI runs.
    /// mSearchControl is only asked to persist the settings or to search.
    /// </summary>
    internal class SearchDlg : Form
    {
        /// <summary>
        /// Header-only group boxes created here rather than in InitializeComponent. SearchDlg_Load
        /// copies the width, caption, position, margin and padding of the matching full box, sets
        /// the height to the toggle button's height and adds each box to the form, where it is
        /// shown while its section is collapsed.
        /// </summary>
        private GroupBox searchObjectGroupBox_Close = new GroupBox();
        /// <summary>
        /// Collapsed form of searchDateGroupBox, prepared the same way in SearchDlg_Load.
        /// </summary>
        private GroupBox searchDateGroupBox_Close = new GroupBox();
        /// <summary>
        /// Collapsed form of searchFileTypeGroupBox, prepared the same way in SearchDlg_Load.
        /// </summary>
        private GroupBox searchFileTypeGroupBox_Close = new GroupBox();

        /// <summary>
        /// Scratch point reused by setSearchDlgControls_Location. Point is a struct, so each
        /// assignment to a Location copies the value, and later edits to cntrlPnt do not move
        /// controls that are already placed.
        /// </summary>
        private Point cntrlPnt = new Point();
        /// <summary>
        /// Scratch size that setSearchDlgControls_Location fills and assigns to ClientSize after
        /// each layout pass.
        /// </summary>
        private Size formSize = new Size();

        /// <summary>
        /// Settings object shared with the caller; it is read in setParamForUI and SearchDlg_Load
        /// and overwritten field by field in saveParamFromUI.
        /// </summary>
        private SearchSettingInfo mSearchSettingInfo;
        /// <summary>
        /// Receives saveParamToSetupParam on close and excecuteSearch or excecuteSearchNotes on a
        /// search; the dialog calls nothing else on it.
        /// </summary>
        private SearchByKeywordControl mSearchControl;

        //XLTで標準セットアップファイルの文字列参照に使用するリソース情報。
        private ResourceManager mRsrcMng;
        /// <summary>
        /// Starts with the text from LT_Resource.Ja_LT_Resource1, and the constructor replaces it
        /// from mRsrcMng. These strings are both the combo box entries and the keys that
        /// saveSearchObjectFromUI matches, so the display text and the reverse lookup stay in step
        /// only while both read these same fields.
        /// </summary>
        private string UI_ITEM_FILEONLY = LeafThrough.LT_Resource.Ja_LT_Resource1.UI_ITEM_FILEONLY;
        private string UI_ITEM_DIRONLY = LeafThrough.LT_Resource.Ja_LT_Resource1.UI_ITEM_DIRONLY;
        private string UI_ITEM_FILE_AND_DIR = LeafThrough.LT_Resource.Ja_LT_Resource1.UI_ITEM_FILE_AND_DIR;
        private string UI_ITEM_NONE_SPECIFIED = LeafThrough.LT_Resource.Ja_LT_Resource1.UI_ITEM_NONE_SPECIFIED;
        /// <summary>
        /// The five period strings are the entries of searchComboBox_Date and also the keys
        /// compared in saveSearchDateFromUI and searchComboBox_Date_SelectedIndexChanged. If two of
        /// them were equal, the later one could never be reached in those if-else chains.
        /// </summary>
        private string UI_ITEM_WITHIN_A_WEEK = LeafThrough.LT_Resource.Ja_LT_Resource1.UI_ITEM_WITHIN_A_WEEK;
        private string UI_ITEM_WITHIN_A_MONTH = LeafThrough.LT_Resource.Ja_LT_Resource1.UI_ITEM_WITHIN_A_MONTH;
        private string UI_ITEM_WITHIN_A_YEAR = LeafThrough.LT_Resource.Ja_LT_Resource1.UI_ITEM_WITHIN_A_YEAR;
        private string UI_ITEM_SPECIFIED_DATE = LeafThrough.LT_Resource.Ja_LT_Resource1.UI_ITEM_SPECIFIED_DATE;

        /// <summary>
        /// Container that owns timer1, because the timer is constructed with it, so Dispose
        /// releases the timer together with the form.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox searchComboBox_Place;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox searchComboBox_Object;
        private System.Windows.Forms.GroupBox searchObjectGroupBox;
        private System.Windows.Forms.GroupBox searchDateGroupBox;
        private System.Windows.Forms.Label searchLabel_SpecifiedDate;
        private System.Windows.Forms.GroupBox searchFileTypeGroupBox;
        private System.Windows.Forms.CheckBox searchCheckBox_HTML;
        private System.Windows.Forms.CheckBox searchCheckBox_ILL;
        private System.Windows.Forms.CheckBox searchCheckBox_TXT;
        private System.Windows.Forms.CheckBox searchCheckBox_PNG;
        private System.Windows.Forms.CheckBox searchCheckBox_JPG;
        private System.Windows.Forms.CheckBox searchCheckBox_BMP;
        private System.Windows.Forms.CheckBox searchCheckBox_PDF;
        private System.Windows.Forms.CheckBox searchCheckBox_XPS;
        private System.Windows.Forms.CheckBox searchCheckBox_Excel;
        private System.Windows.Forms.CheckBox searchCheckBox_PPT;
        private System.Windows.Forms.CheckBox searchCheckBox_Word;
        private System.Windows.Forms.Button searchButton_SearchRun;
        private System.Windows.Forms.Button searchButton_Close;
        public System.Windows.Forms.ComboBox searchComboBox_Date;
        private System.Windows.Forms.Label searchLabel_SpecifiedDateMark;
        private System.Windows.Forms.DateTimePicker searchDateTimePicker_End;
        private System.Windows.Forms.DateTimePicker searchDateTimePicker_Start;
        public System.Windows.Forms.Label searchResultLabel;
        public System.Windows.Forms.TextBox searchTextBox_Kewyword;
        private System.Windows.Forms.Label searchLabel_SpecifiedDateMark2;
        private System.Windows.Forms.CheckBox searchCheckBox_GIF;
        private System.Windows.Forms.CheckBox searchCheckBox_TIFF;
        private System.Windows.Forms.Button ExpandMenuButton_Date;
        private System.Windows.Forms.Button ExpandMenuButton_Object;
        private System.Windows.Forms.Button ExpandMenuButton_FileType;
        private System.Windows.Forms.CheckBox searchCheckBox_DWF;
        private System.Windows.Forms.CheckBox searchCheckBox_DWG;
        private System.Windows.Forms.CheckBox searchCheckBox_XDW;
        /// <summary>
        /// Ticks every 500 ms, as set in InitializeComponent, once the constructor enables it;
        /// nothing in this form disables it again.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.CheckBox searchCheckBox_LTB;
        /// <summary>
        /// Six slots for preview plugins. setCheckboxVisiblePlugins fills them in list order, and
        /// they are saved as SearchFileTypeItem.XXX1 to XXX6 by position, so a checked slot belongs
        /// to whichever plugin sits at that position in the list.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBoxXXX1;
        private System.Windows.Forms.CheckBox checkBoxXXX5;
        private System.Windows.Forms.CheckBox checkBoxXXX4;
        private System.Windows.Forms.CheckBox checkBoxXXX3;
        private System.Windows.Forms.CheckBox checkBoxXXX2;
        private System.Windows.Forms.CheckBox checkBoxXXX6;

        /// <summary>
        /// Order matters here. The controls must exist before any assignment, and the resource
        /// strings must be loaded before setItemToUI adds them as entries. setItemToUI must also
        /// run before setParamForUI, because assigning SelectedItem only selects an entry that is
        /// already in the list.
        /// </summary>
        public SearchDlg(SearchSettingInfo inSettingInfo, SearchByKeywordControl inSearchControl, ResourceManager inRm)
        {
            InitializeComponent();
            mSearchSettingInfo = inSettingInfo;
            mSearchControl = inSearchControl;
            mRsrcMng = inRm;

            //XLTで標準セットアップファイルの文字列参照に使用するリソース情報です。
            //標準セットアップ利用可能の条件を満たしている場合のみ文字列を取得します。
            //標準セットアップが利用出来ない場合には以下の変数にリソースにハードコードされた文字列が
            //設定されます。
            try
            {
                // Any exception from a lookup ends the block at that line. The strings already
                // fetched keep their new text, and the rest keep the values from their field
                // initializers.
                UI_ITEM_FILEONLY = mRsrcMng.GetString("UI_ITEM_FILEONLY");
                UI_ITEM_DIRONLY = mRsrcMng.GetString("UI_ITEM_DIRONLY");
                UI_ITEM_FILE_AND_DIR = mRsrcMng.GetString("UI_ITEM_FILE_AND_DIR");
                UI_ITEM_NONE_SPECIFIED = mRsrcMng.GetString("UI_ITEM_NONE_SPECIFIED");
                UI_ITEM_WITHIN_A_WEEK = mRsrcMng.GetString("UI_ITEM_WITHIN_A_WEEK");
                UI_ITEM_WITHIN_A_MONTH = mRsrcMng.GetString("UI_ITEM_WITHIN_A_MONTH");
                UI_ITEM_WITHIN_A_YEAR = mRsrcMng.GetString("UI_ITEM_WITHIN_A_YEAR");
                UI_ITEM_SPECIFIED_DATE = mRsrcMng.GetString("UI_ITEM_SPECIFIED_DATE");
            }
            catch { }

            setItemToUI();                                  //入力欄に初期値をセットする。
            setParamForUI();                                //UIに前回情報をセットする。

            //他フォルダを設定している場合に、設定後にもタイマーを動かし続ける。
            timer1.Enabled = true;
        }

        /// <summary>
        /// 検索条件UIへ設定する。
        /// （ここで日本語を設定するのは諸々の理由により不適切、、２つ対応表を用意して。）
        /// </summary>
        private void setItemToUI()
        {
            //検索場所をコンボボックスにセットし、最後に使用した物を表示する。
            if (mSearchSettingInfo.SearchTargetPlaceList.Count > 0)
            {
                // Counts the combo positions of the entries that are not the local folder. It
                // starts at 1 so that it matches when the local entry comes first: for the list
                // [LOCAL, A, B] the entries land at 0, 1 and 2, and index ends at 3.
                int index = 1;
                foreach (string searchPlace in mSearchSettingInfo.SearchTargetPlaceList)
                {
                    //LTローカルフォルダだけはリソースフォルダの記述に置き換える。
                    if (searchPlace == mRsrcMng.GetString("LOCAL"))
                    {
                        // The local entry is added as the resource text itself, which equals
                        // searchPlace here, and position 0 is selected for it.
                        searchComboBox_Place.Items.Add(mRsrcMng.GetString("LOCAL"));
                        searchComboBox_Place.SelectedIndex = 0;
                    }
                    else
                    {
                        searchComboBox_Place.Items.Add(searchPlace);
                        // Each intermediate selection is overwritten by the next one and finally
                        // by the trailing empty entry.
                        searchComboBox_Place.SelectedIndex = index;
                        index++;
                    }
                }

                //末尾に他フォルダ用の空項目を追加する。
                searchComboBox_Place.Items.Add("");
                // After the loop, index equals the position of the empty entry just added (3 in
                // the example above), so that entry starts selected; setParamForUI later moves the
                // selection to the saved place if its text is in the list. timer1_Tick and
                // searchComboBox_Place_SelectionChangeCommitted treat this last entry as the slot
                // for another folder. When SearchTargetPlaceList is empty, nothing at all is added
                // here.
                searchComboBox_Place.SelectedIndex = index;
            }


            //ファイル・フォルダ
            searchComboBox_Object.Items.Add(UI_ITEM_FILEONLY);
            // Each Add is followed by selecting the new entry, so the selection ends on
            // UI_ITEM_FILE_AND_DIR; setParamForUI then replaces it with the saved choice.
            searchComboBox_Object.SelectedIndex = 0;
            searchComboBox_Object.Items.Add(UI_ITEM_DIRONLY);
            searchComboBox_Object.SelectedIndex = 1;
            searchComboBox_Object.Items.Add(UI_ITEM_FILE_AND_DIR);
            searchComboBox_Object.SelectedIndex = 2;

            //期間指定
            searchComboBox_Date.Items.Add(UI_ITEM_NONE_SPECIFIED);
            // Every SelectedIndex assignment raises searchComboBox_Date_SelectedIndexChanged, so
            // the date pickers are disabled by the first four and enabled by the last one.
            // setParamForUI raises the event again when the saved period differs from the last
            // entry.
            searchComboBox_Date.SelectedIndex = 0;
            searchComboBox_Date.Items.Add(UI_ITEM_WITHIN_A_WEEK);
            searchComboBox_Date.SelectedIndex = 1;
            searchComboBox_Date.Items.Add(UI_ITEM_WITHIN_A_MONTH);
            searchComboBox_Date.SelectedIndex = 2;
            searchComboBox_Date.Items.Add(UI_ITEM_WITHIN_A_YEAR);
            searchComboBox_Date.SelectedIndex = 3;
            searchComboBox_Date.Items.Add(UI_ITEM_SPECIFIED_DATE);
            searchComboBox_Date.SelectedIndex = 4;
        }

        /// <summary>
        /// 設定情報を検索条件UIへ設定する。
        /// </summary>
        private void setParamForUI()
        {
            //検索キーワード
            searchTextBox_Kewyword.Text = mSearchSettingInfo.SearchKeyword;
            //検索場所
            searchComboBox_Place.SelectedItem = mSearchSettingInfo.SearchPlace;
            //ファイル／フォルダ／（不明の場合のみすべて）
            searchComboBox_Object.SelectedItem
                = getUIItemOfSearchObject(mSearchSettingInfo.SearchObject);
            //期間指定
            searchComboBox_Date.SelectedItem
                = getUIItemOfSearchDate(mSearchSettingInfo.SearchDate);
            //期間指定の場合の開始日時
            searchDateTimePicker_Start.Value
                = mSearchSettingInfo.SearchSpecifiedDate_Start;
            //期間指定の場合の終了日時
            searchDateTimePicker_End.Value
                = mSearchSettingInfo.SearchSpecifiedDate_End;

            //指定ファイルタイプをチェック（XDWはフラグからのみ）
            List<string> fileTypeList
                = mSearchSettingInfo.SearchFileTypeList;
            // A null list leaves every file-type checkbox at the Checked value InitializeComponent
            // gave it. A non-null list, even an empty one, sets each box from its own membership
            // test, so an empty list clears them all.
            if (fileTypeList != null)
            {
                // Each box is checked exactly when the list holds its enum member name; for the
                // list ["Word", "Pdf"], only the Word and PDF boxes end up checked.
                searchCheckBox_Word.Checked = getFlagToSearchFileType(fileTypeList,
                            SearchSettingInfo.SearchFileTypeItem.Word);
                searchCheckBox_PPT.Checked = getFlagToSearchFileType(fileTypeList,
                            SearchSettingInfo.SearchFileTypeItem.Ppt);
                searchCheckBox_Excel.Checked = getFlagToSearchFileType(fileTypeList,
                            SearchSettingInfo.SearchFileTypeItem.Excel);
                searchCheckBox_XPS.Checked = getFlagToSearchFileType(fileTypeList,
                            SearchSettingInfo.SearchFileTypeItem.Xps);
                searchCheckBox_TXT.Checked = getFlagToSearchFileType(fileTypeList,
                            SearchSettingInfo.SearchFileTypeItem.Txt);
                searchCheckBox_HTML.Checked = getFlagToSearchFileType(fileTypeList,
                            SearchSettingInfo.SearchFileTypeItem.Html);
                searchCheckBox_PDF.Checked = getFlagToSearchFileType(fileTypeList,
                            SearchSettingInfo.SearchFileTypeItem.Pdf);
                // The ILL box is tied to the Ai item, so its saved name is "Ai".
                searchCheckBox_ILL.Checked = getFlagToSearchFileType(fileTypeList,
                            SearchSettingInfo.SearchFileTypeItem.Ai);
                searchCheckBox_JPG.Checked = getFlagToSearchFileType(fileTypeList,
                            SearchSettingInfo.SearchFileTypeItem.Jpg);
                searchCheckBox_BMP.Checked = getFlagToSearchFileType(fileTypeList,
                            SearchSettingInfo.SearchFileTypeItem.Bmp);
                searchCheckBox_PNG.Checked = getFlagToSearchFileType(fileTypeList,
                            SearchSettingInfo.SearchFileTypeItem.Png);
                searchCheckBox_TIFF.Checked = getFlagToSearchFileType(fileTypeList,
                            SearchSettingInfo.SearchFileTypeItem.Tiff);
                searchCheckBox_GIF.Checked = getFlagToSearchFileType(fileTypeList,
                            SearchSettingInfo.SearchFileTypeItem.Gif);
                searchCheckBox_DWF.Checked = getFlagToSearchFileType(fileTypeList,
                            SearchSettingInfo.SearchFileTypeItem.DWF);
                searchCheckBox_DWG.Checked = getFlagToSearchFileType(fileTypeList,
                            SearchSettingInfo.SearchFileTypeItem.DWG);
                // Set from the list whether or not the box is made visible further down.
                searchCheckBox_XDW.Checked = getFlagToSearchFileType(fileTypeList,
                            SearchSettingInfo.SearchFileTypeItem.XDW);
                searchCheckBox_LTB.Checked = getFlagToSearchFileType(fileTypeList,
                            SearchSettingInfo.SearchFileTypeItem.LTB);
                // Plugin slots are restored by position, matching the order that
                // setCheckboxVisiblePlugins uses to label them.
                checkBoxXXX1.Checked = getFlagToSearchFileType(fileTypeList,
                            SearchSettingInfo.SearchFileTypeItem.XXX1);
                checkBoxXXX2.Checked = getFlagToSearchFileType(fileTypeList,
                            SearchSettingInfo.SearchFileTypeItem.XXX2);
                checkBoxXXX3.Checked = getFlagToSearchFileType(fileTypeList,
                            SearchSettingInfo.SearchFileTypeItem.XXX3);
                checkBoxXXX4.Checked = getFlagToSearchFileType(fileTypeList,
                            SearchSettingInfo.SearchFileTypeItem.XXX4);
                checkBoxXXX5.Checked = getFlagToSearchFileType(fileTypeList,
                            SearchSettingInfo.SearchFileTypeItem.XXX5);
                checkBoxXXX6.Checked = getFlagToSearchFileType(fileTypeList,
                            SearchSettingInfo.SearchFileTypeItem.XXX6);
            }

            //グループボックスの拡張状態（＋／－ボタン）
            ExpandMenuButton_Object.Text
                = getExpandGroupBox_ButtonText(mSearchSettingInfo.IsExpandObjectGroupBox);
            // Like the line above, this writes the saved flag as "-" or "+". SearchDlg_Load writes
            // the same flags again, and from then on the text is what every layout and save step
            // reads as the expand state.
            ExpandMenuButton_Date.Text
                = getExpandGroupBox_ButtonText(mSearchSettingInfo.IsExpandDateGroupBox);
            ExpandMenuButton_FileType.Text
                = getExpandGroupBox_ButtonText(mSearchSettingInfo.IsExpandFileTypeGroupBox);

            //CADが使えれば＝プレビュー機能が使える（DWF形式）。
            if (mSearchSettingInfo.IsEnableCAD)
            {
                // These boxes are only ever made visible here, never hidden; when IsEnableCAD is
                // false they keep whatever visibility InitializeComponent left them with.
                searchCheckBox_DWF.Visible = true;
                searchCheckBox_DWG.Visible = true;
            }
            
            //DocuWorksが使えればＸＤＷ形式のプレビュー機能が使える。
            if (mSearchSettingInfo.IsEnableDocuWorks)
            {
                // The same rule applies to the XDW box, whose saved state is still read and
                // written while it is hidden.
                searchCheckBox_XDW.Visible = true;
            }

            // ---プレビュー----
            setCheckboxVisiblePlugins();
        }

        /// <summary>
        /// Runs Preview.CreatePreviewPluginsSetup first, then walks Preview.createPreviewPlugIns
        /// and gives each of the first six plugins a visible checkbox labelled with its Title. With
        /// two plugins, only XXX1 and XXX2 are shown, and XXX3 to XXX6 are left untouched.
        /// </summary>
        private void setCheckboxVisiblePlugins()
        {

             // ReInitialized preview plugin **************************
            Preview.CreatePreviewPluginsSetup();

            //プレビュー対応する追加プラグイン一覧をチェック候補へ表示する。
            int i = 1;
            // The enumeration order decides which slot a plugin gets, and saveParamFromUI saves
            // the slots by position. The same order must therefore hold between sessions for saved
            // flags to stay with their plugins.
            foreach (Preview.CreatePreviewPlugIn pip in Preview.createPreviewPlugIns)
            {
                switch (i)
                {
                    case (1):
                        checkBoxXXX1.Text = pip.Title;
                        checkBoxXXX1.Visible = true;
                        break;
                    case (2):
                        checkBoxXXX2.Text = pip.Title;
                        checkBoxXXX2.Visible = true;
                        break;
                    case (3):
                        checkBoxXXX3.Text = pip.Title;
                        checkBoxXXX3.Visible = true;
                        break;
                    case (4):
                        checkBoxXXX4.Text = pip.Title;
                        checkBoxXXX4.Visible = true;
                        break;
                    case (5):
                        checkBoxXXX5.Text = pip.Title;
                        checkBoxXXX5.Visible = true;
                        break;
                    case (6):
                        checkBoxXXX6.Text = pip.Title;
                        checkBoxXXX6.Visible = true;
                        break;
                    // A seventh or later plugin gets no checkbox and cannot be chosen as a search
                    // type in this dialog.
                    default:
                        break;
                }
                i++;
            }
        }


        /// <summary>
        /// 検索条件UIの状態を設定情報へ格納する
        /// </summary>
        private void saveParamFromUI()
        {
            //検索キーワード
            mSearchSettingInfo.SearchKeyword = searchTextBox_Kewyword.Text;

            //検索場所
            mSearchSettingInfo.SearchPlace = searchComboBox_Place.Text;
            //ファイル／フォルダ／（不明の場合のみすべて）
            mSearchSettingInfo.SearchObject
                = saveSearchObjectFromUI(searchComboBox_Object.SelectedItem.ToString());
            //期間指定
            mSearchSettingInfo.SearchDate
                = saveSearchDateFromUI(searchComboBox_Date.SelectedItem.ToString());
            //期間指定の場合の開始／終了日時
            mSearchSettingInfo.SearchSpecifiedDate_Start
                = searchDateTimePicker_Start.Value;
            // Both dates are stored whatever period is selected, so they survive while the pickers
            // are disabled and reappear the next time the dialog opens.
            mSearchSettingInfo.SearchSpecifiedDate_End
                = searchDateTimePicker_End.Value;

            //ファイルタイプをチェックボックスから格納
            List<string> fileTypeList = mSearchSettingInfo.SearchFileTypeList;
            // The list is cleared in place and refilled rather than replaced, so the
            // SearchSettingInfo keeps the same List instance and unchecked types drop out. The
            // refill order follows the calls below, not the order in which boxes were clicked.
            fileTypeList.Clear();
            // Each checked box appends its enum member name; with only the PDF and JPG boxes
            // checked, the list becomes ["Pdf", "Jpg"].
            saveSearchFileTypeFromUI(fileTypeList, SearchSettingInfo.SearchFileTypeItem.Word,
                                            searchCheckBox_Word.Checked);
            saveSearchFileTypeFromUI(fileTypeList, SearchSettingInfo.SearchFileTypeItem.Ppt,
                                            searchCheckBox_PPT.Checked);
            saveSearchFileTypeFromUI(fileTypeList, SearchSettingInfo.SearchFileTypeItem.Excel,
                                            searchCheckBox_Excel.Checked);
            saveSearchFileTypeFromUI(fileTypeList, SearchSettingInfo.SearchFileTypeItem.Xps,
                                            searchCheckBox_XPS.Checked);
            saveSearchFileTypeFromUI(fileTypeList, SearchSettingInfo.SearchFileTypeItem.Txt,
                                            searchCheckBox_TXT.Checked);
            saveSearchFileTypeFromUI(fileTypeList, SearchSettingInfo.SearchFileTypeItem.Html,
                                            searchCheckBox_HTML.Checked);
            saveSearchFileTypeFromUI(fileTypeList, SearchSettingInfo.SearchFileTypeItem.Pdf,
                                            searchCheckBox_PDF.Checked);
            saveSearchFileTypeFromUI(fileTypeList, SearchSettingInfo.SearchFileTypeItem.Ai,
                                            searchCheckBox_ILL.Checked);
            saveSearchFileTypeFromUI(fileTypeList, SearchSettingInfo.SearchFileTypeItem.Jpg,
                                            searchCheckBox_JPG.Checked);
            saveSearchFileTypeFromUI(fileTypeList, SearchSettingInfo.SearchFileTypeItem.Bmp,
                                            searchCheckBox_BMP.Checked);
            saveSearchFileTypeFromUI(fileTypeList, SearchSettingInfo.SearchFileTypeItem.Png,
                                            searchCheckBox_PNG.Checked);
            saveSearchFileTypeFromUI(fileTypeList, SearchSettingInfo.SearchFileTypeItem.Tiff,
                                            searchCheckBox_TIFF.Checked);
            saveSearchFileTypeFromUI(fileTypeList, SearchSettingInfo.SearchFileTypeItem.Gif,
                                            searchCheckBox_GIF.Checked);
            saveSearchFileTypeFromUI(fileTypeList, SearchSettingInfo.SearchFileTypeItem.DWF,
                                            searchCheckBox_DWF.Checked);
            saveSearchFileTypeFromUI(fileTypeList, SearchSettingInfo.SearchFileTypeItem.DWG,
                                            searchCheckBox_DWG.Checked);
            // Saved from the checkbox state even when the box is hidden, so its default of checked
            // from InitializeComponent is written out whenever the loaded list was null.
            saveSearchFileTypeFromUI(fileTypeList, SearchSettingInfo.SearchFileTypeItem.XDW,
                                            searchCheckBox_XDW.Checked);
            saveSearchFileTypeFromUI(fileTypeList, SearchSettingInfo.SearchFileTypeItem.LTB,
                                            searchCheckBox_LTB.Checked);
            //プレビュー外部プラグインのフラグを保存
            saveSearchFileTypeFromUI(fileTypeList,SearchSettingInfo.SearchFileTypeItem.XXX1,checkBoxXXX1.Checked);
            // Slots are saved by position, so XXX2 records whatever plugin
            // setCheckboxVisiblePlugins put in the second slot.
            saveSearchFileTypeFromUI(fileTypeList,SearchSettingInfo.SearchFileTypeItem.XXX2,checkBoxXXX2.Checked);
            saveSearchFileTypeFromUI(fileTypeList,SearchSettingInfo.SearchFileTypeItem.XXX3,checkBoxXXX3.Checked);
            saveSearchFileTypeFromUI(fileTypeList,SearchSettingInfo.SearchFileTypeItem.XXX4,checkBoxXXX4.Checked);
            saveSearchFileTypeFromUI(fileTypeList,SearchSettingInfo.SearchFileTypeItem.XXX5,checkBoxXXX5.Checked);
            saveSearchFileTypeFromUI(fileTypeList,SearchSettingInfo.SearchFileTypeItem.XXX6,checkBoxXXX6.Checked);
            //グループボックスの拡張／縮小状態を保存する。
            mSearchSettingInfo.IsExpandObjectGroupBox = isExpandGroupBox(ExpandMenuButton_Object.Text);
            // The button text is the only record of each section's state, and isExpandGroupBox
            // reads it back, with "-" meaning expanded.
            mSearchSettingInfo.IsExpandDateGroupBox = isExpandGroupBox(ExpandMenuButton_Date.Text);
            mSearchSettingInfo.IsExpandFileTypeGroupBox
                = isExpandGroupBox(ExpandMenuButton_FileType.Text);
        }

        /// <summary>
        /// 検索対象（ファイル／フォルダ／どちらも）をUIの日本語項目に変換する。
        /// UI項目に日本語を直値で使用するとリソースフォルダが使えない。
        /// 意味のある日本語ではないのでabc文字列項目にしてくれると。
        /// </summary>
        public string getUIItemOfSearchObject(string inItem)
        {
            // Maps a stored enum name to its display string using ordinal, case-sensitive string
            // equality. "DirOnly" yields UI_ITEM_DIRONLY, and a name that matches none of the
            // three yields null.
            string rt = null;

            if (inItem == SearchSettingInfo.SearchObjectItem.FileOnly.ToString())
            {
                rt = UI_ITEM_FILEONLY;
            }
            else if (inItem == SearchSettingInfo.SearchObjectItem.DirOnly.ToString())
            {
                rt = UI_ITEM_DIRONLY;
            }
            else if (inItem == SearchSettingInfo.SearchObjectItem.FileAndDir.ToString())
            {
                rt = UI_ITEM_FILE_AND_DIR;
            }

            return rt;
        }

        /// <summary>
        /// 検索対象（ファイル／フォルダ／どちらも）をUI用の日本語から設定項目用の英数字に変換する。
        /// </summary>
        private string saveSearchObjectFromUI(string inSelectItem)
        {
            // The inverse of getUIItemOfSearchObject. It matches the selected display text against
            // the same fields that filled the combo box and returns the enum member name, or null
            // when nothing matches.
            string rt = null ;

            if (inSelectItem == UI_ITEM_FILEONLY)
            {
                rt = SearchSettingInfo.SearchObjectItem.FileOnly.ToString();
            }
            else if (inSelectItem == UI_ITEM_DIRONLY)
            {
                rt = SearchSettingInfo.SearchObjectItem.DirOnly.ToString();
            }
            else if (inSelectItem == UI_ITEM_FILE_AND_DIR)
            {
                rt = SearchSettingInfo.SearchObjectItem.FileAndDir.ToString();
            }

            return rt;
        }

        /// <summary>
        /// 検索対象期間（すべて／１週間／１ケ月／１年／指定日時）をUIの日本語項目に変換する。
        /// </summary>
        public string getUIItemOfSearchDate(string inItem)
        {
            // Same mapping for the period: "withinAMonth" yields UI_ITEM_WITHIN_A_MONTH, and an
            // unrecognized name yields null. searchComboBox_Date_SelectedIndexChanged also calls
            // it to get the display text of SpecifiedDate.
            string rt = null;

            if (inItem == SearchSettingInfo.SearchDateItem.NoneSpecified.ToString())
            {
                rt = UI_ITEM_NONE_SPECIFIED;
            }
            else if (inItem == SearchSettingInfo.SearchDateItem.withinAWeek.ToString())
            {
                rt = UI_ITEM_WITHIN_A_WEEK;
            }
            else if (inItem == SearchSettingInfo.SearchDateItem.withinAMonth.ToString())
            {
                rt = UI_ITEM_WITHIN_A_MONTH;
            }
            else if (inItem == SearchSettingInfo.SearchDateItem.withinAYear.ToString())
            {
                rt = UI_ITEM_WITHIN_A_YEAR;
            }
            else if (inItem == SearchSettingInfo.SearchDateItem.SpecifiedDate.ToString())
            {
                rt = UI_ITEM_SPECIFIED_DATE;
            }

            return rt;
        }

        /// <summary>
        /// 検索対象期間（すべて／１週間／１ケ月／１年／指定日時）をUI用の日本語から
        /// 設定項目用の英数字に変換する。
        /// </summary>
        private string saveSearchDateFromUI(string inSelectItem)
        {
            // Inverse of getUIItemOfSearchDate: the first matching display string wins, and
            // unknown text returns null.
            string rt = null;

            if (inSelectItem == UI_ITEM_NONE_SPECIFIED)
            {
                rt = SearchSettingInfo.SearchDateItem.NoneSpecified.ToString();
            }
            else if (inSelectItem == UI_ITEM_WITHIN_A_WEEK)
            {
                rt = SearchSettingInfo.SearchDateItem.withinAWeek.ToString();
            }
            else if (inSelectItem == UI_ITEM_WITHIN_A_MONTH)
            {
                rt = SearchSettingInfo.SearchDateItem.withinAMonth.ToString();
            }
            else if (inSelectItem == UI_ITEM_WITHIN_A_YEAR)
            {
                rt = SearchSettingInfo.SearchDateItem.withinAYear.ToString();
            }
            else if (inSelectItem == UI_ITEM_SPECIFIED_DATE)
            {
                rt = SearchSettingInfo.SearchDateItem.SpecifiedDate.ToString();
            }

            return rt;
        }

        /// <summary>
        /// リストに指定の項目が含まれていればTrue、含まれてなければFalseを返す。
        /// </summary>
        public bool getFlagToSearchFileType(List<string> inList, SearchSettingInfo.SearchFileTypeItem inItem)
        {
            // Tests membership of the enum member name. Duplicates in the list change nothing, and
            // the list must not be null, since Contains is called on it directly; setParamForUI
            // checks this before calling.
            bool rt = false;

            if (inList.Contains(inItem.ToString()) == true)
            {
                //含まれていればTrue
                rt = true;
            }

            return rt;
        }

        /// <summary>
        /// チェックボックスからの入力情報をList情報へ入力する。
        /// </summary>
        private void saveSearchFileTypeFromUI(List<string> inList, SearchSettingInfo.SearchFileTypeItem inItem,
                                                bool inIsSearch)
        {
            if (inIsSearch == true)
            {
                // Only a true flag adds an entry; a false flag leaves the list as it is, so
                // removals rely on the Clear in saveParamFromUI.
                inList.Add(inItem.ToString());
            }
        }

        /// <summary>
        /// 終了時
        /// </summary>
        private void SearchByKeywordDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            //UIから設定ファイル保存用の情報を保持する。
            saveParamFromUI();
            //設定ファイルへの書き込みを制御する。
            mSearchControl.saveParamToSetupParam();
        }

        //検索する
        private void searchButton_SearchRun_Click(object sender, EventArgs e)
        {
            //TextBoxなどのデータは、終了處理の場合以外は、LostFocusでしか設定されない。
            //検索開始ボタンを押しても、TextBoxがフォーカスを失うわけではないので、
            //打たれた文字列などは、明示しないと更新されない。
            //設定ファイル保存用の情報を保持する。
            saveParamFromUI();

            // The current cursor is kept so it can be put back once the search call returns; the
            // wait cursor shows for the duration of that call.
            Cursor orgCusor = this.Cursor;
            this.Cursor = Cursors.WaitCursor;
            
            //Form1.LastSetFolderFilesで予め指定されている検索対象のパス。
            //「Notes」で始まる場合はNotesデータベースを検索する。
            string searchRootPath = Form1.LastSetFolderFiles;
            // The null check must come first, because the place handler resets LastSetFolderFiles
            // to null whenever an entry other than the last one is committed. A value starting
            // with the fixed prefix goes to excecuteSearchNotes; anything else, null included,
            // goes to excecuteSearch. StartsWith here uses the current culture and is
            // case-sensitive.
            if (searchRootPath != null && searchRootPath.StartsWith("Notes"))
            {
                mSearchControl.excecuteSearchNotes();
            }
            else
            {
                mSearchControl.excecuteSearch();
            }

            this.Cursor = orgCusor;
        }

        /// <summary>
        /// 閉じる
        /// </summary>
        private void searchButton_Close_Click(object sender, EventArgs e)
        {
            // Closing raises FormClosing, whose handler saves the controls and calls
            // saveParamToSetupParam, so this button needs no save of its own.
            this.Close();
        }

        /// <summary>
        /// 検索日時を指定可能に（指定日以外はグレイアウトさせて修正を禁止する）
        /// </summary>
        private void searchComboBox_Date_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Compares the selected text with the display string obtained by converting
            // SpecifiedDate, which is UI_ITEM_SPECIFIED_DATE. Only that choice enables the date
            // range; every other choice disables the pickers and their labels.
            if (searchComboBox_Date.SelectedItem.ToString()
                == getUIItemOfSearchDate(SearchSettingInfo.SearchDateItem.SpecifiedDate.ToString()))
            {
                searchDateTimePicker_Start.Enabled = true;
                searchDateTimePicker_End.Enabled = true;
                searchLabel_SpecifiedDate.Enabled = true;
                searchLabel_SpecifiedDateMark.Enabled = true;
                searchLabel_SpecifiedDateMark2.Enabled = true;
            }
            else
            {
                searchDateTimePicker_Start.Enabled = false;
                searchDateTimePicker_End.Enabled = false;
                searchLabel_SpecifiedDate.Enabled = false;
                searchLabel_SpecifiedDateMark.Enabled = false;
                searchLabel_SpecifiedDateMark2.Enabled = false;
            }
        }

        /// <summary>
        /// ロード時
        /// </summary>
        private void SearchDlg_Load(object sender, EventArgs e)
        {
            //縮小化した場合の名称／場所／大きさを揃えておく。
            searchObjectGroupBox_Close.Width = searchObjectGroupBox.Width;
            // The collapsed box is made exactly as tall as the toggle button, so a collapsed
            // section takes up one button height in the layout.
            searchObjectGroupBox_Close.Height = ExpandMenuButton_Object.Height;
            searchObjectGroupBox_Close.Text = searchObjectGroupBox.Text;
            // Same location as the full box, so swapping visibility shows the other form in the
            // same place, and setSearchDlgControls_Location can then restack everything below it.
            searchObjectGroupBox_Close.Location = searchObjectGroupBox.Location;
            searchObjectGroupBox_Close.Margin = searchObjectGroupBox.Margin;
            searchObjectGroupBox_Close.Padding = searchObjectGroupBox.Padding;

            //グループボックスと、拡張タグをボタン化したものを配置して、どちらを有効にするか
            //切り替える処理になっている。
            //ボタンで切り替えると背景へ自動で入れ替わるので入れ子が必要。
            this.Controls.Add(searchObjectGroupBox_Close);
            // InitializeComponent makes the button a child of searchObjectGroupBox. Adding it to
            // the form's Controls moves it out of the group box, so it stays visible when the full
            // box is hidden.
            this.Controls.Add(ExpandMenuButton_Object);
            //ボタンはグループボックスの上へ持っていく。
            ExpandMenuButton_Object.Location = searchObjectGroupBox.Location;
            // Placed at the box's top-left corner and brought to the front so it sits above
            // whichever box is showing at that spot.
            ExpandMenuButton_Object.BringToFront();
            // Only the box for the saved state is set visible here. The button text written
            // alongside is what the click handlers and layout methods read afterwards.
            if (mSearchSettingInfo.IsExpandObjectGroupBox == true)
            {
                searchObjectGroupBox.Visible = true;
                ExpandMenuButton_Object.Text = "-";
            }
            else
            {
                searchObjectGroupBox_Close.Visible = true;
                ExpandMenuButton_Object.Text = "+";
            }


            //縮小化した場合の名称／場所／大きさを揃えておく。
            searchDateGroupBox_Close.Width = searchDateGroupBox.Width;
            // Same preparation for the period section, with its own button height.
            searchDateGroupBox_Close.Height = ExpandMenuButton_Date.Height;
            searchDateGroupBox_Close.Text = searchDateGroupBox.Text;
            searchDateGroupBox_Close.Location = searchDateGroupBox.Location;
            searchDateGroupBox_Close.Margin = searchDateGroupBox.Margin;
            searchDateGroupBox_Close.Padding = searchDateGroupBox.Padding;

            //グループボックスと、拡張タグをボタン化したものを配置して、どちらを有効にするか
            //切り替える処理になっている。
            //ボタンで切り替えると背景へ自動で入れ替わるので入れ子が必要。
            this.Controls.Add(searchDateGroupBox_Close);
            this.Controls.Add(ExpandMenuButton_Date);
            //ボタンはグループボックスの上へ持っていく。
            ExpandMenuButton_Date.Location = searchDateGroupBox.Location;
            ExpandMenuButton_Date.BringToFront();
            // Same choice for the period section, taken from IsExpandDateGroupBox.
            if (mSearchSettingInfo.IsExpandDateGroupBox == true)
            {
                searchDateGroupBox.Visible = true;
                ExpandMenuButton_Date.Text = "-";
            }
            else
            {
                searchDateGroupBox_Close.Visible = true;
                ExpandMenuButton_Date.Text = "+";
            }


            //縮小化した場合の名称／場所／大きさを揃えておく。
            searchFileTypeGroupBox_Close.Width = searchFileTypeGroupBox.Width;
            // Same preparation for the file-type section.
            searchFileTypeGroupBox_Close.Height = ExpandMenuButton_FileType.Height;
            searchFileTypeGroupBox_Close.Text = searchFileTypeGroupBox.Text;
            searchFileTypeGroupBox_Close.Location = searchFileTypeGroupBox.Location;
            searchFileTypeGroupBox_Close.Margin = searchFileTypeGroupBox.Margin;
            searchFileTypeGroupBox_Close.Padding = searchFileTypeGroupBox.Padding;

            //グループボックスと、拡張タグをボタン化したものを配置して、どちらを有効にするか
            //切り替える処理になっている。
            //ボタンで切り替えると背景へ自動で入れ替わるので入れ子が必要。
            this.Controls.Add(searchFileTypeGroupBox_Close);
            this.Controls.Add(ExpandMenuButton_FileType);
            //ボタンはグループボックスの上へ持っていく。
            ExpandMenuButton_FileType.Location = searchFileTypeGroupBox.Location;
            ExpandMenuButton_FileType.BringToFront();
            // Same choice for the file-type section, taken from IsExpandFileTypeGroupBox.
            if (mSearchSettingInfo.IsExpandFileTypeGroupBox == true)
            {
                searchFileTypeGroupBox.Visible = true;
                ExpandMenuButton_FileType.Text = "-";
            }
            else
            {
                searchFileTypeGroupBox_Close.Visible = true;
                ExpandMenuButton_FileType.Text = "+";
            }

            //縮小化・拡張した場合の位置情報ををセットする。
            setSearchDlgControls_Location();
        }

        /// <summary>
        /// 縮小→＋／拡張→－
        /// </summary>
        private void ExpandMenuButton_Object_Click(object sender, EventArgs e)
        {
            // The text is switched before the layout call because setSearchDlgControls_Location
            // and the Bottom getters decide from this text which box to measure. Flipping it after
            // the call would stack the sections on the old state.
            if (ExpandMenuButton_Object.Text == "-")
            {
                //グループボックスの拡張(Expand)＋縮小
                ExpandMenuButton_Object.Text = "+";
                // Collapsing hides the full box and shows the header-only box. SearchDlg_Load
                // moved the button onto the form, so hiding the box does not hide the button.
                searchObjectGroupBox.Visible = false;
                searchObjectGroupBox_Close.Visible = true;
                ExpandMenuButton_Object.Visible = true;
            }
            else
            {
                //グループボックスの縮小(Close)＋拡張
                ExpandMenuButton_Object.Text = "-";
                searchObjectGroupBox.Visible = true;
                searchObjectGroupBox_Close.Visible = false;
                ExpandMenuButton_Object.Visible = true;
            }

            //＋／－の実表示状態に合わせた座標をとってくる。
            setSearchDlgControls_Location();
        }

        /// <summary>
        /// 縮小→＋／拡張→－
        /// </summary>
        private void ExpandMenuButton_Date_Click(object sender, EventArgs e)
        {
            // Same toggle for the period section; the text change must come before the layout
            // call.
            if (ExpandMenuButton_Date.Text == "-")
            {
                //グループボックスの拡張(Expand)＋縮小
                ExpandMenuButton_Date.Text = "+";
                searchDateGroupBox.Visible = false;
                searchDateGroupBox_Close.Visible = true;
                ExpandMenuButton_Date.Visible = true;
            }
            else
            {
                //グループボックスの縮小(Close)＋拡張
                ExpandMenuButton_Date.Text = "-";
                searchDateGroupBox.Visible = true;
                searchDateGroupBox_Close.Visible = false;
                ExpandMenuButton_Date.Visible = true;
            }

            //＋／－の実表示状態に合わせた座標をとってくる。
            setSearchDlgControls_Location();
        }

        /// <summary>
        /// 縮小→＋／拡張→－
        /// </summary>
        private void ExpandMenuButton_FileType_Click(object sender, EventArgs e)
        {
            // Same toggle for the file-type section. Afterwards the run button, close button,
            // result label and form height all move with the new bottom.
            if (ExpandMenuButton_FileType.Text == "-")
            {
                //グループボックスの拡張(Expand)＋縮小
                ExpandMenuButton_FileType.Text = "+";
                searchFileTypeGroupBox.Visible = false;
                searchFileTypeGroupBox_Close.Visible = true;
                ExpandMenuButton_FileType.Visible = true;
            }
            else
            {
                //グループボックスの縮小(Close)＋拡張
                ExpandMenuButton_FileType.Text = "-";
                searchFileTypeGroupBox.Visible = true;
                searchFileTypeGroupBox_Close.Visible = false;
                ExpandMenuButton_FileType.Visible = true;
            }

            //＋／－の実表示状態に合わせた座標をとってくる。
            setSearchDlgControls_Location();
        }

        /// <summary>
        /// 縮小・拡張の状況を反映したダイアログ情報を反映する。
        /// </summary>
        private void setSearchDlgControls_Location()
        {
            // Gap in pixels between stacked blocks. The object section stays where it is, and each
            // later block is placed at the previous shown box's Bottom plus this gap. For example,
            // if the expanded object box ends at 120, the period section goes to 126; if the
            // period section is collapsed with a 23-pixel button, it ends at 149 and the file-type
            // section goes to 155.
            int marginHeight = 6;

            //選択したグループボックス群の親フォーム上の位置情報を取得する。
            //このフレームの下が反対側グループボックスになるように座標情報を切り替える。
            //取得Ｘ座標には小縮小・拡張は影響しない。
            cntrlPnt.X = searchDateGroupBox.Location.X;
            //取得Ｙ座標には小縮小・拡張か影響する。
            cntrlPnt.Y = getSearchObjectGroupBox_Bottom() + marginHeight;
            // Moves only the box that matches the current button text, plus the button. The hidden
            // box keeps its old place until it is shown, and each toggle calls this method right
            // after switching, so the newly shown box is placed then.
            setSearchDateGroupBox_Location(cntrlPnt);


            //今度は期間指定の位置情報を取得する。
            //取得Ｘ座標には小縮小・拡張は影響しない。
            cntrlPnt.X = searchFileTypeGroupBox.Location.X;
            //取得Ｙ座標には小縮小・拡張か影響する。
            cntrlPnt.Y = getSearchDateGroupBox_Bottom() + marginHeight;
            // Same step for the file-type section, using the period section's bottom just
            // computed.
            setSearchFileTypeGroupBox_Location(cntrlPnt);

            //実行ボタンの取得Ｘ座標には小縮小・拡張は影響しない。
            cntrlPnt.X = searchButton_SearchRun.Location.X;
            //実行ボタンの取得Ｙ座標には小縮小・拡張か影響する。
            cntrlPnt.Y = getSearchFileTypeGroupBox_Bottom() + marginHeight;
            // The run button follows the file-type section, and the close button and result label
            // are then lined up on the same row by copying its Y.
            searchButton_SearchRun.Location = cntrlPnt;

            //戻るボタンの取得Ｘ座標には小縮小・拡張は影響しない。
            cntrlPnt.X = searchButton_Close.Location.X;
            //戻るボタンの取得Ｙ座標には小縮小・拡張か影響しない。
            cntrlPnt.Y = searchButton_SearchRun.Location.Y;
            searchButton_Close.Location = cntrlPnt;

            //処理結果の取得Ｘ座標には小縮小・拡張は影響しない。
            cntrlPnt.X = searchResultLabel.Location.X;
            //処理結果の取得Ｙ座標には小縮小・拡張か影響しない。
            cntrlPnt.Y = searchButton_SearchRun.Location.Y;
            searchResultLabel.Location = cntrlPnt;

            //フォームの大きさを拡張・縮小に合わせた大きさに変更して上げる。
            formSize.Width = this.Width;
            // The client height ends one gap below the close button, so collapsing a section
            // shrinks the form by the height removed. For example, a close button bottom of 400
            // gives a client height of 406.
            formSize.Height = searchButton_Close.Bottom + marginHeight;
            this.ClientSize = formSize;
        }

        /// <summary>
        /// Returns the Bottom (Top plus Height) of whichever object box the button text says is
        /// showing: the full box for "-", and the header-only box otherwise.
        /// </summary>
        private int getSearchObjectGroupBox_Bottom()
        {
            int rt = 0;

            if (ExpandMenuButton_Object.Text == "-")
            {
                rt = searchObjectGroupBox.Bottom;
            }
            else
            {
                rt = searchObjectGroupBox_Close.Bottom;
            }

            return rt;
        }

        /// <summary>
        /// Object-section counterpart of setSearchDateGroupBox_Location: it places the box matching
        /// the button text, and the button, at the given point.
        /// </summary>
        private void setSearchObjectGroupBox_Location(Point inPnt)
        {
            if (ExpandMenuButton_Object.Text == "-")
            {
                searchObjectGroupBox.Location = inPnt;
            }
            else
            {
                searchObjectGroupBox_Close.Location = inPnt;
            }
            ExpandMenuButton_Object.Location = inPnt;
        }

        /// <summary>
        /// Makes the same choice as getSearchObjectGroupBox_Bottom for the period section.
        /// </summary>
        private int getSearchDateGroupBox_Bottom()
        {
            int rt = 0;

            if (ExpandMenuButton_Date.Text == "-")
            {
                rt = searchDateGroupBox.Bottom;
            }
            else
            {
                rt = searchDateGroupBox_Close.Bottom;
            }

            return rt;
        }

        /// <summary>
        /// Moves the period box that the button text marks as shown, then the button, to the same
        /// point, so the button stays on the box's corner.
        /// </summary>
        private void setSearchDateGroupBox_Location(Point inPnt)
        {
            if (ExpandMenuButton_Date.Text == "-")
            {
                searchDateGroupBox.Location = inPnt;
            }
            else
            {
                searchDateGroupBox_Close.Location = inPnt;
            }
            ExpandMenuButton_Date.Location = inPnt;
        }

        /// <summary>
        /// Makes the same choice for the file-type section.
        /// </summary>
        private int getSearchFileTypeGroupBox_Bottom()
        {
            int rt = 0;

            if (ExpandMenuButton_FileType.Text == "-")
            {
                rt = searchFileTypeGroupBox.Bottom;
            }
            else
            {
                rt = searchFileTypeGroupBox_Close.Bottom;
            }

            return rt;
        }

        /// <summary>
        /// Moves the shown file-type box and its button to the same point.
        /// </summary>
        private void setSearchFileTypeGroupBox_Location(Point inPnt)
        {
            if (ExpandMenuButton_FileType.Text == "-")
            {
                searchFileTypeGroupBox.Location = inPnt;
            }
            else
            {
                searchFileTypeGroupBox_Close.Location = inPnt;
            }
            ExpandMenuButton_FileType.Location = inPnt;
        }

        /// <summary>
        /// ボタンに書かれて化した文字からボタンが表している状態を返す。
        /// </summary>
        private bool isExpandGroupBox(string inStr)
        {
            // Only an exact "-" counts as expanded; "+", empty text or any other text reads as
            // collapsed.
            bool rt = false;

            if (inStr == "-")
            {
                //ボタンが[-]なら拡大中
                rt = true;
            }

            return rt;
        }

        /// <summary>
        /// ボタンの状態から書くべき文字を返す。
        /// </summary>
        private string getExpandGroupBox_ButtonText(bool inExpand)
        {
            // Inverse of isExpandGroupBox: true gives "-" and false gives "+", so a saved state
            // round-trips through the button text.
            string rt = "-";

            if (inExpand == false)
            {
                rt = "+";
            }

            return rt;
        }

        /// <summary>
        /// エンターキーが入力されたら検索実行
        /// </summary>
        private void searchTextBox_Kewyword_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // PerformClick runs searchButton_SearchRun_Click, so Enter saves the typed keyword and
            // starts the same search as the button.
            if (e.KeyCode == Keys.Return)
            {
                searchButton_SearchRun.PerformClick();
            }
        }

        /// <summary>
        /// コンボボックスで他フォルダが選択されたら、最後に選択された情報を保持する。
        /// 初期は事前に用意された物、他フォルダが選択されたら、其れをリストに用意させる。
        /// </summary>
        private void searchComboBox_Place_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Cleared on every committed choice, so picking any entry but the last sends the next
            // search down the excecuteSearch path. SelectionChangeCommitted fires for the user's
            // picks, not for the SelectedItem assignments made in code.
            Form1.LastSetFolderFiles = null;

            //コンボボックスの末尾＝「手動切替を選択可能にする「[]」の項目」なら、
            //※コンボボックスに直入力出来るが、選択した物でないので無視する。
            if (searchComboBox_Place.SelectedIndex == searchComboBox_Place.Items.Count - 1)
            {
                //選択おされた項番の項目名を採用する。
                string scbPathLowOrigin
                    = searchComboBox_Place.SelectedItem.ToString();

                // With items [LOCAL, A, ""], picking A leaves this null, while picking the last
                // entry stores its current text, which timer1_Tick may already have replaced with
                // a folder path.
                Form1.LastSetFolderFiles = scbPathLowOrigin;
            }
        }

        /// <summary>
        /// 「他フォルダ」が有効に選択されている場合に、
        /// 次回始めて開かれるのは、前回「他フォルダ」の結果が自動反映される。
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            //追加した「他フォルダ」の次回起動時からの検索対象を検知して、
            //再検知時以外はなにもしない。
            string lastIndexColl
                = searchComboBox_Place.Items[searchComboBox_Place.Items.Count - 1].ToString();

            // Skips the conversions while no folder is set. The two calls below receive
            // LastSetFolderFiles, and their result is compared as a plain string with the last
            // entry's text.
            if (Form1.LastSetFolderFiles != null)
            {
                //↑のnullのチェックは必要。
                string ProPath = FastMultiViewerControl.GetFullPath(Form1.LastSetFolderFiles);
                ProPath = Form1.GetSearchPlacePathFromNodeText(ProPath);

                // Replacing and reselecting only when the text differs means a tick with an
                // unchanged path leaves the combo box and its selection alone.
                if (ProPath != lastIndexColl)
                {
                    //最後の要素を、対象フォルダに切り替える。
                    searchComboBox_Place.Items[searchComboBox_Place.Items.Count - 1]
                        = ProPath;
                    //コンボボックスを表示する。
                    searchComboBox_Place.SelectedItem
                        = searchComboBox_Place.Items[searchComboBox_Place.Items.Count - 1];
                }
            }
        }

        /// <summary>
        /// Disposing components also disposes timer1, which was created with that container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every control, applies the localized layout and text through
        /// ComponentResourceManager, and wires the handlers this form relies on. These are the
        /// keyword PreviewKeyDown, place SelectionChangeCommitted, period SelectedIndexChanged, the
        /// three toggle and two button Clicks, the timer Tick, Load and FormClosing. The LTB, DWF,
        /// DWG and plugin boxes start unchecked, and every other file-type box starts checked. The
        /// toggle buttons start inside their group boxes until SearchDlg_Load moves them onto the
        /// form.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchDlg));
            this.searchTextBox_Kewyword = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.searchComboBox_Place = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.searchComboBox_Object = new System.Windows.Forms.ComboBox();
            this.searchObjectGroupBox = new System.Windows.Forms.GroupBox();
            this.ExpandMenuButton_Object = new System.Windows.Forms.Button();
            this.searchDateGroupBox = new System.Windows.Forms.GroupBox();
            this.ExpandMenuButton_Date = new System.Windows.Forms.Button();
            this.searchLabel_SpecifiedDateMark2 = new System.Windows.Forms.Label();
            this.searchDateTimePicker_End = new System.Windows.Forms.DateTimePicker();
            this.searchDateTimePicker_Start = new System.Windows.Forms.DateTimePicker();
            this.searchLabel_SpecifiedDateMark = new System.Windows.Forms.Label();
            this.searchLabel_SpecifiedDate = new System.Windows.Forms.Label();
            this.searchComboBox_Date = new System.Windows.Forms.ComboBox();
            this.searchFileTypeGroupBox = new System.Windows.Forms.GroupBox();
            this.checkBoxXXX6 = new System.Windows.Forms.CheckBox();
            this.checkBoxXXX5 = new System.Windows.Forms.CheckBox();
            this.checkBoxXXX4 = new System.Windows.Forms.CheckBox();
            this.checkBoxXXX3 = new System.Windows.Forms.CheckBox();
            this.checkBoxXXX2 = new System.Windows.Forms.CheckBox();
            this.checkBoxXXX1 = new System.Windows.Forms.CheckBox();
            this.searchCheckBox_LTB = new System.Windows.Forms.CheckBox();
            this.searchCheckBox_XDW = new System.Windows.Forms.CheckBox();
            this.searchCheckBox_DWF = new System.Windows.Forms.CheckBox();
            this.searchCheckBox_DWG = new System.Windows.Forms.CheckBox();
            this.ExpandMenuButton_FileType = new System.Windows.Forms.Button();
            this.searchCheckBox_GIF = new System.Windows.Forms.CheckBox();
            this.searchCheckBox_TIFF = new System.Windows.Forms.CheckBox();
            this.searchCheckBox_HTML = new System.Windows.Forms.CheckBox();
            this.searchCheckBox_ILL = new System.Windows.Forms.CheckBox();
            this.searchCheckBox_TXT = new System.Windows.Forms.CheckBox();
            this.searchCheckBox_PNG = new System.Windows.Forms.CheckBox();
            this.searchCheckBox_JPG = new System.Windows.Forms.CheckBox();
            this.searchCheckBox_BMP = new System.Windows.Forms.CheckBox();
            this.searchCheckBox_PDF = new System.Windows.Forms.CheckBox();
            this.searchCheckBox_XPS = new System.Windows.Forms.CheckBox();
            this.searchCheckBox_Excel = new System.Windows.Forms.CheckBox();
            this.searchCheckBox_PPT = new System.Windows.Forms.CheckBox();
            this.searchCheckBox_Word = new System.Windows.Forms.CheckBox();
            this.searchButton_SearchRun = new System.Windows.Forms.Button();
            this.searchButton_Close = new System.Windows.Forms.Button();
            this.searchResultLabel = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.searchObjectGroupBox.SuspendLayout();
            this.searchDateGroupBox.SuspendLayout();
            this.searchFileTypeGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // searchTextBox_Kewyword
            // 
            resources.ApplyResources(this.searchTextBox_Kewyword, "searchTextBox_Kewyword");
            this.searchTextBox_Kewyword.Name = "searchTextBox_Kewyword";
            this.searchTextBox_Kewyword.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.searchTextBox_Kewyword_PreviewKeyDown);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // searchComboBox_Place
            // 
            this.searchComboBox_Place.FormattingEnabled = true;
            resources.ApplyResources(this.searchComboBox_Place, "searchComboBox_Place");
            this.searchComboBox_Place.Name = "searchComboBox_Place";
            this.searchComboBox_Place.SelectionChangeCommitted += new System.EventHandler(this.searchComboBox_Place_SelectionChangeCommitted);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // searchComboBox_Object
            // 
            resources.ApplyResources(this.searchComboBox_Object, "searchComboBox_Object");
            this.searchComboBox_Object.FormattingEnabled = true;
            this.searchComboBox_Object.Name = "searchComboBox_Object";
            // 
            // searchObjectGroupBox
            // 
            resources.ApplyResources(this.searchObjectGroupBox, "searchObjectGroupBox");
            this.searchObjectGroupBox.Controls.Add(this.ExpandMenuButton_Object);
            this.searchObjectGroupBox.Controls.Add(this.searchComboBox_Object);
            this.searchObjectGroupBox.Name = "searchObjectGroupBox";
            this.searchObjectGroupBox.TabStop = false;
            // 
            // ExpandMenuButton_Object
            // 
            resources.ApplyResources(this.ExpandMenuButton_Object, "ExpandMenuButton_Object");
            this.ExpandMenuButton_Object.Name = "ExpandMenuButton_Object";
            this.ExpandMenuButton_Object.UseVisualStyleBackColor = true;
            this.ExpandMenuButton_Object.Click += new System.EventHandler(this.ExpandMenuButton_Object_Click);
            // 
            // searchDateGroupBox
            // 
            resources.ApplyResources(this.searchDateGroupBox, "searchDateGroupBox");
            this.searchDateGroupBox.Controls.Add(this.ExpandMenuButton_Date);
            this.searchDateGroupBox.Controls.Add(this.searchLabel_SpecifiedDateMark2);
            this.searchDateGroupBox.Controls.Add(this.searchDateTimePicker_End);
            this.searchDateGroupBox.Controls.Add(this.searchDateTimePicker_Start);
            this.searchDateGroupBox.Controls.Add(this.searchLabel_SpecifiedDateMark);
            this.searchDateGroupBox.Controls.Add(this.searchLabel_SpecifiedDate);
            this.searchDateGroupBox.Controls.Add(this.searchComboBox_Date);
            this.searchDateGroupBox.Name = "searchDateGroupBox";
            this.searchDateGroupBox.TabStop = false;
            // 
            // ExpandMenuButton_Date
            // 
            resources.ApplyResources(this.ExpandMenuButton_Date, "ExpandMenuButton_Date");
            this.ExpandMenuButton_Date.Name = "ExpandMenuButton_Date";
            this.ExpandMenuButton_Date.UseVisualStyleBackColor = true;
            this.ExpandMenuButton_Date.Click += new System.EventHandler(this.ExpandMenuButton_Date_Click);
            // 
            // searchLabel_SpecifiedDateMark2
            // 
            resources.ApplyResources(this.searchLabel_SpecifiedDateMark2, "searchLabel_SpecifiedDateMark2");
            this.searchLabel_SpecifiedDateMark2.Name = "searchLabel_SpecifiedDateMark2";
            // 
            // searchDateTimePicker_End
            // 
            resources.ApplyResources(this.searchDateTimePicker_End, "searchDateTimePicker_End");
            this.searchDateTimePicker_End.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.searchDateTimePicker_End.Name = "searchDateTimePicker_End";
            // 
            // searchDateTimePicker_Start
            // 
            resources.ApplyResources(this.searchDateTimePicker_Start, "searchDateTimePicker_Start");
            this.searchDateTimePicker_Start.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.searchDateTimePicker_Start.Name = "searchDateTimePicker_Start";
            // 
            // searchLabel_SpecifiedDateMark
            // 
            resources.ApplyResources(this.searchLabel_SpecifiedDateMark, "searchLabel_SpecifiedDateMark");
            this.searchLabel_SpecifiedDateMark.Name = "searchLabel_SpecifiedDateMark";
            // 
            // searchLabel_SpecifiedDate
            // 
            resources.ApplyResources(this.searchLabel_SpecifiedDate, "searchLabel_SpecifiedDate");
            this.searchLabel_SpecifiedDate.Name = "searchLabel_SpecifiedDate";
            // 
            // searchComboBox_Date
            // 
            resources.ApplyResources(this.searchComboBox_Date, "searchComboBox_Date");
            this.searchComboBox_Date.FormattingEnabled = true;
            this.searchComboBox_Date.Name = "searchComboBox_Date";
            this.searchComboBox_Date.SelectedIndexChanged += new System.EventHandler(this.searchComboBox_Date_SelectedIndexChanged);
            // 
            // searchFileTypeGroupBox
            // 
            this.searchFileTypeGroupBox.Controls.Add(this.checkBoxXXX6);
            this.searchFileTypeGroupBox.Controls.Add(this.checkBoxXXX5);
            this.searchFileTypeGroupBox.Controls.Add(this.checkBoxXXX4);
            this.searchFileTypeGroupBox.Controls.Add(this.checkBoxXXX3);
            this.searchFileTypeGroupBox.Controls.Add(this.checkBoxXXX2);
            this.searchFileTypeGroupBox.Controls.Add(this.checkBoxXXX1);
            this.searchFileTypeGroupBox.Controls.Add(this.searchCheckBox_LTB);
            this.searchFileTypeGroupBox.Controls.Add(this.searchCheckBox_XDW);
            this.searchFileTypeGroupBox.Controls.Add(this.searchCheckBox_DWF);
            this.searchFileTypeGroupBox.Controls.Add(this.searchCheckBox_DWG);
            this.searchFileTypeGroupBox.Controls.Add(this.ExpandMenuButton_FileType);
            this.searchFileTypeGroupBox.Controls.Add(this.searchCheckBox_GIF);
            this.searchFileTypeGroupBox.Controls.Add(this.searchCheckBox_TIFF);
            this.searchFileTypeGroupBox.Controls.Add(this.searchCheckBox_HTML);
            this.searchFileTypeGroupBox.Controls.Add(this.searchCheckBox_ILL);
            this.searchFileTypeGroupBox.Controls.Add(this.searchCheckBox_TXT);
            this.searchFileTypeGroupBox.Controls.Add(this.searchCheckBox_PNG);
            this.searchFileTypeGroupBox.Controls.Add(this.searchCheckBox_JPG);
            this.searchFileTypeGroupBox.Controls.Add(this.searchCheckBox_BMP);
            this.searchFileTypeGroupBox.Controls.Add(this.searchCheckBox_PDF);
            this.searchFileTypeGroupBox.Controls.Add(this.searchCheckBox_XPS);
            this.searchFileTypeGroupBox.Controls.Add(this.searchCheckBox_Excel);
            this.searchFileTypeGroupBox.Controls.Add(this.searchCheckBox_PPT);
            this.searchFileTypeGroupBox.Controls.Add(this.searchCheckBox_Word);
            resources.ApplyResources(this.searchFileTypeGroupBox, "searchFileTypeGroupBox");
            this.searchFileTypeGroupBox.Name = "searchFileTypeGroupBox";
            this.searchFileTypeGroupBox.TabStop = false;
            // 
            // checkBoxXXX6
            // 
            resources.ApplyResources(this.checkBoxXXX6, "checkBoxXXX6");
            this.checkBoxXXX6.Name = "checkBoxXXX6";
            this.checkBoxXXX6.UseVisualStyleBackColor = true;
            // 
            // checkBoxXXX5
            // 
            resources.ApplyResources(this.checkBoxXXX5, "checkBoxXXX5");
            this.checkBoxXXX5.Name = "checkBoxXXX5";
            this.checkBoxXXX5.UseVisualStyleBackColor = true;
            // 
            // checkBoxXXX4
            // 
            resources.ApplyResources(this.checkBoxXXX4, "checkBoxXXX4");
            this.checkBoxXXX4.Name = "checkBoxXXX4";
            this.checkBoxXXX4.UseVisualStyleBackColor = true;
            // 
            // checkBoxXXX3
            // 
            resources.ApplyResources(this.checkBoxXXX3, "checkBoxXXX3");
            this.checkBoxXXX3.Name = "checkBoxXXX3";
            this.checkBoxXXX3.UseVisualStyleBackColor = true;
            // 
            // checkBoxXXX2
            // 
            resources.ApplyResources(this.checkBoxXXX2, "checkBoxXXX2");
            this.checkBoxXXX2.Name = "checkBoxXXX2";
            this.checkBoxXXX2.UseVisualStyleBackColor = true;
            // 
            // checkBoxXXX1
            // 
            resources.ApplyResources(this.checkBoxXXX1, "checkBoxXXX1");
            this.checkBoxXXX1.Name = "checkBoxXXX1";
            this.checkBoxXXX1.UseVisualStyleBackColor = true;
            // 
            // searchCheckBox_LTB
            // 
            resources.ApplyResources(this.searchCheckBox_LTB, "searchCheckBox_LTB");
            this.searchCheckBox_LTB.Name = "searchCheckBox_LTB";
            this.searchCheckBox_LTB.UseVisualStyleBackColor = true;
            // 
            // searchCheckBox_XDW
            // 
            resources.ApplyResources(this.searchCheckBox_XDW, "searchCheckBox_XDW");
            this.searchCheckBox_XDW.Checked = true;
            this.searchCheckBox_XDW.CheckState = System.Windows.Forms.CheckState.Checked;
            this.searchCheckBox_XDW.Name = "searchCheckBox_XDW";
            this.searchCheckBox_XDW.UseVisualStyleBackColor = true;
            // 
            // searchCheckBox_DWF
            // 
            resources.ApplyResources(this.searchCheckBox_DWF, "searchCheckBox_DWF");
            this.searchCheckBox_DWF.Name = "searchCheckBox_DWF";
            this.searchCheckBox_DWF.UseVisualStyleBackColor = true;
            // 
            // searchCheckBox_DWG
            // 
            resources.ApplyResources(this.searchCheckBox_DWG, "searchCheckBox_DWG");
            this.searchCheckBox_DWG.Name = "searchCheckBox_DWG";
            this.searchCheckBox_DWG.UseVisualStyleBackColor = true;
            // 
            // ExpandMenuButton_FileType
            // 
            resources.ApplyResources(this.ExpandMenuButton_FileType, "ExpandMenuButton_FileType");
            this.ExpandMenuButton_FileType.Name = "ExpandMenuButton_FileType";
            this.ExpandMenuButton_FileType.UseVisualStyleBackColor = true;
            this.ExpandMenuButton_FileType.Click += new System.EventHandler(this.ExpandMenuButton_FileType_Click);
            // 
            // searchCheckBox_GIF
            // 
            resources.ApplyResources(this.searchCheckBox_GIF, "searchCheckBox_GIF");
            this.searchCheckBox_GIF.Checked = true;
            this.searchCheckBox_GIF.CheckState = System.Windows.Forms.CheckState.Checked;
            this.searchCheckBox_GIF.Name = "searchCheckBox_GIF";
            this.searchCheckBox_GIF.UseVisualStyleBackColor = true;
            // 
            // searchCheckBox_TIFF
            // 
            resources.ApplyResources(this.searchCheckBox_TIFF, "searchCheckBox_TIFF");
            this.searchCheckBox_TIFF.BackColor = System.Drawing.Color.Transparent;
            this.searchCheckBox_TIFF.Checked = true;
            this.searchCheckBox_TIFF.CheckState = System.Windows.Forms.CheckState.Checked;
            this.searchCheckBox_TIFF.Name = "searchCheckBox_TIFF";
            this.searchCheckBox_TIFF.UseVisualStyleBackColor = false;
            // 
            // searchCheckBox_HTML
            // 
            resources.ApplyResources(this.searchCheckBox_HTML, "searchCheckBox_HTML");
            this.searchCheckBox_HTML.BackColor = System.Drawing.Color.Transparent;
            this.searchCheckBox_HTML.Checked = true;
            this.searchCheckBox_HTML.CheckState = System.Windows.Forms.CheckState.Checked;
            this.searchCheckBox_HTML.Name = "searchCheckBox_HTML";
            this.searchCheckBox_HTML.UseVisualStyleBackColor = false;
            // 
            // searchCheckBox_ILL
            // 
            resources.ApplyResources(this.searchCheckBox_ILL, "searchCheckBox_ILL");
            this.searchCheckBox_ILL.BackColor = System.Drawing.Color.Transparent;
            this.searchCheckBox_ILL.Checked = true;
            this.searchCheckBox_ILL.CheckState = System.Windows.Forms.CheckState.Checked;
            this.searchCheckBox_ILL.Name = "searchCheckBox_ILL";
            this.searchCheckBox_ILL.UseVisualStyleBackColor = false;
            // 
            // searchCheckBox_TXT
            // 
            resources.ApplyResources(this.searchCheckBox_TXT, "searchCheckBox_TXT");
            this.searchCheckBox_TXT.BackColor = System.Drawing.Color.Transparent;
            this.searchCheckBox_TXT.Checked = true;
            this.searchCheckBox_TXT.CheckState = System.Windows.Forms.CheckState.Checked;
            this.searchCheckBox_TXT.Name = "searchCheckBox_TXT";
            this.searchCheckBox_TXT.UseVisualStyleBackColor = false;
            // 
            // searchCheckBox_PNG
            // 
            resources.ApplyResources(this.searchCheckBox_PNG, "searchCheckBox_PNG");
            this.searchCheckBox_PNG.BackColor = System.Drawing.Color.Transparent;
            this.searchCheckBox_PNG.Checked = true;
            this.searchCheckBox_PNG.CheckState = System.Windows.Forms.CheckState.Checked;
            this.searchCheckBox_PNG.Name = "searchCheckBox_PNG";
            this.searchCheckBox_PNG.UseVisualStyleBackColor = false;
            // 
            // searchCheckBox_JPG
            // 
            resources.ApplyResources(this.searchCheckBox_JPG, "searchCheckBox_JPG");
            this.searchCheckBox_JPG.BackColor = System.Drawing.Color.Transparent;
            this.searchCheckBox_JPG.Checked = true;
            this.searchCheckBox_JPG.CheckState = System.Windows.Forms.CheckState.Checked;
            this.searchCheckBox_JPG.Name = "searchCheckBox_JPG";
            this.searchCheckBox_JPG.UseVisualStyleBackColor = false;
            // 
            // searchCheckBox_BMP
            // 
            resources.ApplyResources(this.searchCheckBox_BMP, "searchCheckBox_BMP");
            this.searchCheckBox_BMP.BackColor = System.Drawing.Color.Transparent;
            this.searchCheckBox_BMP.Checked = true;
            this.searchCheckBox_BMP.CheckState = System.Windows.Forms.CheckState.Checked;
            this.searchCheckBox_BMP.Name = "searchCheckBox_BMP";
            this.searchCheckBox_BMP.UseVisualStyleBackColor = false;
            // 
            // searchCheckBox_PDF
            // 
            resources.ApplyResources(this.searchCheckBox_PDF, "searchCheckBox_PDF");
            this.searchCheckBox_PDF.BackColor = System.Drawing.Color.Transparent;
            this.searchCheckBox_PDF.Checked = true;
            this.searchCheckBox_PDF.CheckState = System.Windows.Forms.CheckState.Checked;
            this.searchCheckBox_PDF.Name = "searchCheckBox_PDF";
            this.searchCheckBox_PDF.UseVisualStyleBackColor = false;
            // 
            // searchCheckBox_XPS
            // 
            resources.ApplyResources(this.searchCheckBox_XPS, "searchCheckBox_XPS");
            this.searchCheckBox_XPS.BackColor = System.Drawing.Color.Transparent;
            this.searchCheckBox_XPS.Checked = true;
            this.searchCheckBox_XPS.CheckState = System.Windows.Forms.CheckState.Checked;
            this.searchCheckBox_XPS.Name = "searchCheckBox_XPS";
            this.searchCheckBox_XPS.UseVisualStyleBackColor = false;
            // 
            // searchCheckBox_Excel
            // 
            resources.ApplyResources(this.searchCheckBox_Excel, "searchCheckBox_Excel");
            this.searchCheckBox_Excel.BackColor = System.Drawing.Color.Transparent;
            this.searchCheckBox_Excel.Checked = true;
            this.searchCheckBox_Excel.CheckState = System.Windows.Forms.CheckState.Checked;
            this.searchCheckBox_Excel.Name = "searchCheckBox_Excel";
            this.searchCheckBox_Excel.UseVisualStyleBackColor = false;
            // 
            // searchCheckBox_PPT
            // 
            resources.ApplyResources(this.searchCheckBox_PPT, "searchCheckBox_PPT");
            this.searchCheckBox_PPT.BackColor = System.Drawing.Color.Transparent;
            this.searchCheckBox_PPT.Checked = true;
            this.searchCheckBox_PPT.CheckState = System.Windows.Forms.CheckState.Checked;
            this.searchCheckBox_PPT.Name = "searchCheckBox_PPT";
            this.searchCheckBox_PPT.UseVisualStyleBackColor = false;
            // 
            // searchCheckBox_Word
            // 
            resources.ApplyResources(this.searchCheckBox_Word, "searchCheckBox_Word");
            this.searchCheckBox_Word.BackColor = System.Drawing.Color.Transparent;
            this.searchCheckBox_Word.Checked = true;
            this.searchCheckBox_Word.CheckState = System.Windows.Forms.CheckState.Checked;
            this.searchCheckBox_Word.Name = "searchCheckBox_Word";
            this.searchCheckBox_Word.UseVisualStyleBackColor = false;
            // 
            // searchButton_SearchRun
            // 
            resources.ApplyResources(this.searchButton_SearchRun, "searchButton_SearchRun");
            this.searchButton_SearchRun.Name = "searchButton_SearchRun";
            this.searchButton_SearchRun.UseVisualStyleBackColor = true;
            this.searchButton_SearchRun.Click += new System.EventHandler(this.searchButton_SearchRun_Click);
            // 
            // searchButton_Close
            // 
            resources.ApplyResources(this.searchButton_Close, "searchButton_Close");
            this.searchButton_Close.Name = "searchButton_Close";
            this.searchButton_Close.UseVisualStyleBackColor = true;
            this.searchButton_Close.Click += new System.EventHandler(this.searchButton_Close_Click);
            // 
            // searchResultLabel
            // 
            this.searchResultLabel.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            resources.ApplyResources(this.searchResultLabel, "searchResultLabel");
            this.searchResultLabel.Name = "searchResultLabel";
            // 
            // timer1
            // 
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // SearchDlg
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.searchResultLabel);
            this.Controls.Add(this.searchButton_Close);
            this.Controls.Add(this.searchButton_SearchRun);
            this.Controls.Add(this.searchFileTypeGroupBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.searchComboBox_Place);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.searchTextBox_Kewyword);
            this.Controls.Add(this.searchObjectGroupBox);
            this.Controls.Add(this.searchDateGroupBox);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SearchDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.SearchDlg_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SearchByKeywordDlg_FormClosing);
            this.searchObjectGroupBox.ResumeLayout(false);
            this.searchDateGroupBox.ResumeLayout(false);
            this.searchDateGroupBox.PerformLayout();
            this.searchFileTypeGroupBox.ResumeLayout(false);
            this.searchFileTypeGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
