/*
 * Holds the settings of a keyword search: the keyword, the place, the target kind, the date
 * filter, the file types and the list of places offered, plus expansion and feature flags that are
 * only stored. Target kind, date filter and file types are kept as enum names in strings, and the
 * isAvailable methods accept a string only when it equals one of those names exactly. The
 * constructor fills the default file types and builds the place list from the given resource
 * manager and drives, so that manager must not be null.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Resources;

namespace LeafThrough.SearchByKeyword {
    public class SearchSettingInfo {
        /// <summary>
        /// Supplies the LOCAL and ALL_SERVER_SEARCH texts in the chosen display language.
        /// </summary>
        private ResourceManager mRsrcMng;

        public enum SearchObjectItem {
            FileOnly,
            DirOnly,
            FileAndDir,
        }
        public enum SearchDateItem {
            NoneSpecified,
            withinAWeek,
            withinAMonth,
            withinAYear,
            SpecifiedDate,
        }
        /// <summary>
        /// In this class only the names matter, not the numeric values, because settings hold them
        /// as strings made with ToString.
        /// </summary>
        public enum SearchFileTypeItem {
            Word,
            Ppt,
            Excel,
            Xps,
            Txt,
            Html,
            Pdf,
            Ai,
            Bmp,
            Jpg,
            Png,
            Tiff,
            Gif,
            ALL,
            DWF,
            DWG,
            XDW,
            JPEG2000,
            LTB,
            XXX1,
            XXX2,
            XXX3,
            XXX4,
            XXX5,
            XXX6,
        }
        /// <summary>
        /// "*" is the keyword until a caller sets another one.
        /// </summary>
        private string mKeyword = "*";
        /// <summary>
        /// Field initializers run before the constructor, and the constructor replaces this
        /// Japanese text with the LOCAL text of the given manager.
        /// </summary>
        private string mSearchPlace = LT_Resource.Ja_LT_Resource1.LOCAL;
        private string mSearchObject = SearchObjectItem.FileOnly.ToString();
        private string mSearchDate = SearchDateItem.NoneSpecified.ToString();
        /// <summary>
        /// Both ends hold the moment of construction until a caller sets them.
        /// </summary>
        private DateTime mSearchSpecifiedDate_Start = DateTime.Now;
        private DateTime mSearchSpecifiedDate_End = DateTime.Now;
        /// <summary>
        /// The constructor fills this with 14 default types. ALL, DWF, DWG, XDW, JPEG2000 and XXX1
        /// to XXX6 are left out, though isAvailableSearchFileType accepts them.
        /// </summary>
        private List<string> mSearchFileTypeList = new List<string>();
        /// <summary>
        /// The constructor puts the local place first, then the drives, then the all-server entry
        /// when there are enough places.
        /// </summary>
        private List<string> mSearchTargetPlaceList = new List<string>();
        private bool mIsExpandObjectGroupBox;
        private bool mIsExpandDateGroupBox;
        private bool mIsExpandFileTypeGroupBox;
        private bool mIsEnableCAD;
        private bool mIsEnableOutlook;
        private bool mIsEnableDocuWorks;

        /// <summary>
        /// inRm is used without a null check, so a null manager throws at the first GetString call.
        /// inDrives may be null or empty.
        /// </summary>
        public SearchSettingInfo(ResourceManager inRm, List<string> inDrives) {
            mSearchFileTypeList.Add(SearchFileTypeItem.Word.ToString());
            mSearchFileTypeList.Add(SearchFileTypeItem.Ppt.ToString());
            mSearchFileTypeList.Add(SearchFileTypeItem.Excel.ToString());
            mSearchFileTypeList.Add(SearchFileTypeItem.Xps.ToString());
            mSearchFileTypeList.Add(SearchFileTypeItem.Txt.ToString());
            mSearchFileTypeList.Add(SearchFileTypeItem.Html.ToString());
            mSearchFileTypeList.Add(SearchFileTypeItem.Pdf.ToString());
            mSearchFileTypeList.Add(SearchFileTypeItem.Ai.ToString());
            // The list keeps this order and not the enum order, so Jpg comes before Bmp here.
            mSearchFileTypeList.Add(SearchFileTypeItem.Jpg.ToString());
            mSearchFileTypeList.Add(SearchFileTypeItem.Bmp.ToString());
            mSearchFileTypeList.Add(SearchFileTypeItem.Png.ToString());
            mSearchFileTypeList.Add(SearchFileTypeItem.Tiff.ToString());
            mSearchFileTypeList.Add(SearchFileTypeItem.Gif.ToString());
            mSearchFileTypeList.Add(SearchFileTypeItem.LTB.ToString());

            mRsrcMng = inRm;
            mSearchPlace = mRsrcMng.GetString("LOCAL"); // 既定の検索場所は表示の言語のローカル

            mSearchTargetPlaceList.Add(mRsrcMng.GetString("LOCAL"));

            if (inDrives != null && inDrives.Count > 0) {
                foreach (string drv in inDrives) {
                    mSearchTargetPlaceList.Add(drv);
                }
            }

            // A count of three means LOCAL plus at least two drives. For example, drives X: and Y:
            // give LOCAL, X:, Y: and the all-server text, while a single drive gives only LOCAL
            // and that drive.
            if (mSearchTargetPlaceList != null && mSearchTargetPlaceList.Count >= 3) {
                mSearchTargetPlaceList.Add(mRsrcMng.GetString("ALL_SERVER_SEARCH"));
            }
        }

        public string SearchKeyword {
            get { return mKeyword; }
            set { mKeyword = value; }
        }
        public string SearchPlace {
            get { return mSearchPlace; }
            set { mSearchPlace = value; }
        }
        public string SearchObject {
            get { return mSearchObject; }
            set { mSearchObject = value; }
        }
        public string SearchDate {
            get { return mSearchDate; }
            set { mSearchDate = value; }
        }
        public DateTime SearchSpecifiedDate_Start {
            get { return mSearchSpecifiedDate_Start; }
            set { mSearchSpecifiedDate_Start = value; }
        }

        public DateTime SearchSpecifiedDate_End {
            get { return mSearchSpecifiedDate_End; }
            set { mSearchSpecifiedDate_End = value; }
        }
        /// <summary>
        /// The getter hands out the live list, so adding to the returned list changes these
        /// settings. The setter replaces the list by reference without a null check.
        /// </summary>
        public List<string> SearchFileTypeList {
            get { return mSearchFileTypeList; }
            set { mSearchFileTypeList = value; }
        }
        public List<string> SearchTargetPlaceList {
            get { return mSearchTargetPlaceList; }
            set { mSearchTargetPlaceList = value; }
        }

        /// <summary>
        /// Matching uses string ==, which is ordinal and case-sensitive, so "fileonly" is rejected
        /// and null returns false.
        /// </summary>
        public bool isAvailableSearchObject(string inObject) {
            bool retVal = false;

            if (inObject == null) {
                retVal = false;

            } else if (inObject == SearchObjectItem.FileOnly.ToString()) {
                retVal = true;

            } else if (inObject == SearchObjectItem.DirOnly.ToString()) {
                retVal = true;

            } else if (inObject == SearchObjectItem.FileAndDir.ToString()) {
                retVal = true;
            }
            return retVal;
        }
        /// <summary>
        /// Accepts exactly the five SearchDateItem names, for example "withinAWeek" but not
        /// "WithinAWeek".
        /// </summary>
        public bool isAvailableSearchDate(string inDate) {
            bool retVal = false;

            if (inDate == null) {
                retVal = false;

            } else if (inDate == SearchDateItem.NoneSpecified.ToString()) {
                retVal = true;

            } else if (inDate == SearchDateItem.withinAWeek.ToString()) {
                retVal = true;

            } else if (inDate == SearchDateItem.withinAMonth.ToString()) {
                retVal = true;

            } else if (inDate == SearchDateItem.withinAYear.ToString()) {
                retVal = true;

            } else if (inDate == SearchDateItem.SpecifiedDate.ToString()) {
                retVal = true;
            }
            return retVal;
        }
        /// <summary>
        /// Accepts every SearchFileTypeItem name, including those missing from the default list,
        /// while null and any other text return false.
        /// </summary>
        public bool isAvailableSearchFileType(string inFileType) {
            bool retVal = false;

            if (inFileType == null) {
                retVal = false;

            } else if (inFileType == SearchFileTypeItem.Word.ToString()) {
                retVal = true;

            } else if (inFileType == SearchFileTypeItem.Ppt.ToString()) {
                retVal = true;

            } else if (inFileType == SearchFileTypeItem.Excel.ToString()) {
                retVal = true;

            } else if (inFileType == SearchFileTypeItem.Xps.ToString()) {
                retVal = true;

            } else if (inFileType == SearchFileTypeItem.Txt.ToString()) {
                retVal = true;

            } else if (inFileType == SearchFileTypeItem.Html.ToString()) {
                retVal = true;

            } else if (inFileType == SearchFileTypeItem.Pdf.ToString()) {
                retVal = true;

            } else if (inFileType == SearchFileTypeItem.Ai.ToString()) {
                retVal = true;

            } else if (inFileType == SearchFileTypeItem.Jpg.ToString()) {
                retVal = true;

            } else if (inFileType == SearchFileTypeItem.Bmp.ToString()) {
                retVal = true;

            } else if (inFileType == SearchFileTypeItem.Png.ToString()) {
                retVal = true;

            } else if (inFileType == SearchFileTypeItem.Tiff.ToString()) {
                retVal = true;

            } else if (inFileType == SearchFileTypeItem.Gif.ToString()) {
                retVal = true;

            } else if (inFileType == SearchFileTypeItem.ALL.ToString()) {
                retVal = true;

            } else if (inFileType == SearchFileTypeItem.DWF.ToString()) {
                retVal = true;

            } else if (inFileType == SearchFileTypeItem.DWG.ToString()) {
                retVal = true;

            } else if (inFileType == SearchFileTypeItem.XDW.ToString()) {
                retVal = true;

            } else if (inFileType == SearchFileTypeItem.JPEG2000.ToString()) {
                retVal = true;

            } else if (inFileType == SearchFileTypeItem.LTB.ToString()) {
                retVal = true;

            } else {
                // The six placeholder names are built as XXX plus 1 to 6, so "XXX3" matches at
                // ccnt 3 while "XXX0" and "XXX7" stay false.
                for (int ccnt = 1; ccnt <= 6; ccnt++) {

                    if (inFileType == "XXX" + ccnt) {
                        retVal = true;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// The expand and enable flags start false and are only stored, since nothing in this class
        /// reads them.
        /// </summary>
        public bool IsExpandObjectGroupBox {
            get { return mIsExpandObjectGroupBox; }
            set { mIsExpandObjectGroupBox = value; }
        }
        public bool IsExpandDateGroupBox {
            get { return mIsExpandDateGroupBox; }
            set { mIsExpandDateGroupBox = value; }
        }        
        public bool IsExpandFileTypeGroupBox {
            get { return mIsExpandFileTypeGroupBox; }
            set { mIsExpandFileTypeGroupBox = value; }
        }
        
        public bool IsEnableCAD {
            get { return mIsEnableCAD; }
            set { mIsEnableCAD = value; }
        }
        public bool IsEnableOutlook {
            get { return mIsEnableOutlook; }
            set { mIsEnableOutlook = value; }
        }
        public bool IsEnableDocuWorks {
            get { return mIsEnableDocuWorks; }
            set { mIsEnableDocuWorks = value; }
        }
    }
}
