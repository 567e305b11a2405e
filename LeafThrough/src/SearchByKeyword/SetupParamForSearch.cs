/*
 * Copies search settings in both directions between the startup settings (StartSetupParam) and the
 * live search settings (SearchSettingInfo). getSettingInfoFromSetupParam keeps a stored value only
 * if SearchSettingInfo accepts it or it parses as a date; otherwise the existing setting is left
 * as it is. The accordion flags and the CAD and DocuWorks flags are copied without checks.
 * setSettingInfoToSetupParam writes values back without validation and turns the dates into text
 * with ToString. That text is in the current culture's format, which DateTime.Parse reads again on
 * the next load. The file type list is handed over as the same list object, not a copy.
 */
using System;
using System.Collections.Generic;
using StartSetup;

namespace LeafThrough.SearchByKeyword
{
    /// <summary>
    /// Holds references to both settings objects, so changes made here are seen by every other
    /// holder of them.
    /// </summary>
    public class SetupParamForSearch
    {
        /// <summary>
        /// 検索設定情報を表すクラスです。
        /// </summary>
        private  SearchSettingInfo mSearchSettingInfo;

        /// <summary>
        /// 初期設定オブジェクトです。
        /// </summary>
        private StartSetupParam mStartSetupParam;


        /// <summary>
        /// 初期化設定で決定された検索設定をロードします。
        /// </summary>
        /// <param name="inSettingInfo">検索設定情報</param>
        /// <param name="inSetup">初期設定情報</param>
        public SetupParamForSearch(SearchSettingInfo inSettingInfo, StartSetupParam inSetup)
        {
            // 検索設定情報
            mSearchSettingInfo = inSettingInfo;

            // 初期設定オブジェクト
            mStartSetupParam = inSetup;
        }

        /// <summary>
        /// 初期設定情報を、検索設定情報に反映する。
        /// </summary>
        public void getSettingInfoFromSetupParam()
        {
            // 初期設定が存在する場合は、検索設定に反映する
            if (mStartSetupParam != null)
            {
                // 検索対象
                if (mStartSetupParam.SearchObject != null && mSearchSettingInfo.isAvailableSearchObject(mStartSetupParam.SearchObject))
                {
                    // An unrecognised search target is ignored and the current target stays in
                    // place.
                    mSearchSettingInfo.SearchObject = mStartSetupParam.SearchObject;

                }
                // 検索日付
                if (mStartSetupParam.SearchDate != null && mSearchSettingInfo.isAvailableSearchDate(mStartSetupParam.SearchDate))
                {
                    // Applied only when isAvailableSearchDate accepts the stored value.
                    mSearchSettingInfo.SearchDate = mStartSetupParam.SearchDate;

                }
                // 検索日付開始指定
                if (mStartSetupParam.SearchSpecifiedDate_Start != null && mStartSetupParam.SearchSpecifiedDate_Start.Length > 0)
                {
                    try
                    {
                        // Parsed with the current culture; text that cannot be parsed throws, the
                        // exception is swallowed, and the previous start date is kept.
                        DateTime wDateTime = DateTime.Parse(mStartSetupParam.SearchSpecifiedDate_Start);
                        string wDateString = wDateTime.ToShortDateString();
                        // 正しい文字列の場合
                        if (wDateString != null && wDateString.Length > 0)
                        {
                            mSearchSettingInfo.SearchSpecifiedDate_Start = wDateTime;
                        }
                    }
                    catch
                    {
                        // 処理なし
                    }
                }
                // 検索日付終了指定
                if (mStartSetupParam.SearchSpecifiedDate_End != null && mStartSetupParam.SearchSpecifiedDate_End.Length > 0)
                {
                    try
                    {
                        // Same handling as the start date: unparseable text leaves the current end
                        // date unchanged.
                        DateTime wDateTime = DateTime.Parse(mStartSetupParam.SearchSpecifiedDate_End);
                        string wDateString = wDateTime.ToShortDateString();
                        // 正しい文字列の場合
                        if (wDateString != null && wDateString.Length > 0)
                        {
                            mSearchSettingInfo.SearchSpecifiedDate_End = wDateTime;
                        }
                    }
                    catch
                    {
                        // 処理なし
                    }
                }


                // 検索ファイル
                if (mStartSetupParam.SearchFileTypeList != null && mStartSetupParam.SearchFileTypeList.Count > 0)
                {
                    // 検索設定情報を一時リストに詰める
                    List<string> wList = new List<string>();
                    // 検索オブジェクトリスト内のアイテム文字列を検索
                    foreach (string wStr in mStartSetupParam.SearchFileTypeList)
                    {
                        // 検索可能なオブジェクトの場合、リストに追加
                        if (mSearchSettingInfo.isAvailableSearchFileType(wStr))
                        {
                            // Unsupported entries are dropped silently. For example, with a stored
                            // list of ["a","b"] where only "a" is available, the result is ["a"].
                            // If no entry is available, an empty list still replaces the previous
                            // selection.
                            wList.Add(wStr);
                        }
                    }
                    // 検索設定情報を検索オブジェクトリストにセット
                    mSearchSettingInfo.SearchFileTypeList = wList;
                }
                // 検索対象アコーディオンの開閉情報
                mSearchSettingInfo.IsExpandObjectGroupBox = mStartSetupParam.IsExpandObjectGroupBox;
                // 検索日付アコーディオンの開閉情報
                mSearchSettingInfo.IsExpandDateGroupBox = mStartSetupParam.IsExpandDateGroupBox;
                // 検索ファイルタイプアコーディオンの開閉情報
                mSearchSettingInfo.IsExpandFileTypeGroupBox = mStartSetupParam.IsExpandFileTypeGroupBox;

                // CAD in DocuWorksを対象とするかどうか
                mSearchSettingInfo.IsEnableCAD = mStartSetupParam.getIsEnableCAD();

                // DocuWorksを対象とするかどうか
                mSearchSettingInfo.IsEnableDocuWorks = mStartSetupParam.getIsEnableDocuWorks();



            }
        }

        /// <summary>
        /// 検索設定情報を、初期設定情報に反映する。
        /// </summary>
        public void setSettingInfoToSetupParam()
        {
            // 検索対象
            mStartSetupParam.SearchObject = mSearchSettingInfo.SearchObject;

            // 検索日付
            mStartSetupParam.SearchDate = mSearchSettingInfo.SearchDate;

            // 検索日付開始
            mStartSetupParam.SearchSpecifiedDate_Start = mSearchSettingInfo.SearchSpecifiedDate_Start.ToString();

            // 検索日付終了
            mStartSetupParam.SearchSpecifiedDate_End = mSearchSettingInfo.SearchSpecifiedDate_End.ToString();

            // 検索ファイル
            mStartSetupParam.SearchFileTypeList = mSearchSettingInfo.SearchFileTypeList;

            // 検索対象アコーディオンの開閉情報
            mStartSetupParam.IsExpandObjectGroupBox = mSearchSettingInfo.IsExpandObjectGroupBox;

            // 検索日付アコーディオンの開閉情報
            mStartSetupParam.IsExpandDateGroupBox = mSearchSettingInfo.IsExpandDateGroupBox;

            // 検索ファイルタイプアコーディオンの開閉情報
            mStartSetupParam.IsExpandFileTypeGroupBox = mSearchSettingInfo.IsExpandFileTypeGroupBox;
        }

    }
}
