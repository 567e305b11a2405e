/*
 * Keeps one SearchHistory in memory for each keyword-and-place pair, creating it on the first save
 * and numbering new entries 0, 1, 2 and so on. Later saves and reads for the same pair go to that
 * entry. Lookup goes through the fields mSearchInfo_Keyword and mSearchInfo_Place, which each
 * public method sets before it searches.
 */
using System;
using System.Collections.Generic;

namespace LeafThrough.SearchByKeyword
{
    class SaveSearchResults
    {
        private List<SearchHistory>   mSearchHistoryList = null;
        private string      mSearchInfo_Keyword  = null;
        private string      mSearchInfo_Place  = null;
        /// <summary>
        /// Number for the next new SearchHistory, which grows only when an entry is added. Saving
        /// "abc" at C: and then at D: gives 0 and 1, and saving "abc" at C: again reuses 0.
        /// </summary>
        private int         mLogNo  = 0;

        public SaveSearchResults() {
            mSearchHistoryList = new List<SearchHistory>();
        }

        public void saveSearchResultLog(string inKeyword, string inPlace, List<string> inResults) {
            mSearchInfo_Keyword = inKeyword;
            mSearchInfo_Place = inPlace;

            if (inKeyword == null || inPlace == null) {
                return;
            }

            SearchHistory sh = getSearchHistory(mSearchInfo_Keyword, mSearchInfo_Place);

            if (sh != null) {
                sh.writeResultLog(inResults);

            } else {
                SearchHistory newSH = new SearchHistory(mSearchInfo_Keyword, mSearchInfo_Place, mLogNo);

                newSH.writeResultLog(inResults);

                mSearchHistoryList.Add(newSH);

                mLogNo++;
            }
        }

        /// <summary>
        /// Returns null for a null keyword or place, or when that pair was never saved.
        /// </summary>
        public List<string> getSearchResultLog(string inKeyword, string inPlace) {
            List<string> rList = null;

            mSearchInfo_Keyword = inKeyword;
            mSearchInfo_Place = inPlace;

            if (inKeyword == null || inPlace == null) {
                return null;
            }
            
            SearchHistory sh = getSearchHistory(mSearchInfo_Keyword, mSearchInfo_Place);

            if (sh != null) {
                rList = sh.readSearchLog();
            }
            return rList;
        }

        /// <summary>
        /// The parameters are only null-checked, and matching uses the fields set by the caller, so
        /// those fields must hold the same pair.
        /// </summary>
        private SearchHistory getSearchHistory(string inKeyword, string inPlace) {
            SearchHistory rSearchHistory = null;

            if (inKeyword == null || inPlace == null) {
                return null;
            }

            Predicate<SearchHistory> isExistsPre = new Predicate<SearchHistory>(isExistsHistory);

            rSearchHistory = mSearchHistoryList.Find(isExistsPre);

            return rSearchHistory;
        }
        private bool isExistsHistory(SearchHistory inSearchHistory) {
            bool rv = false;

            // Both keyword and place must compare equal under String.CompareTo, which uses the
            // current culture.
            if (inSearchHistory.SearchKeyword.CompareTo(mSearchInfo_Keyword) == 0 && 
                inSearchHistory.SearchPlace.CompareTo(mSearchInfo_Place) == 0) {

                rv = true;
            }

            return rv;
        }

        public static void delSearchHistory() {
            SearchHistory.delSearchLogDir();
        }
    }
}
