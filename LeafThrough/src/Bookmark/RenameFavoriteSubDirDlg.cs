using System;
using System.Collections.Generic;
using System.Resources;

namespace LeafThrough.Bookmark
{
    /// <summary>
    /// お気に入りのサブフォルダ名を変更するダイアログ。入力と確認はサブフォルダ作成のダイアログと同じ。
    /// </summary>
    class RenameFavoriteSubDirDlg : MakeFavoriteSubDirDlg
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="inExistDirList">既存のサブフォルダ名 (null 可)</param>
        /// <param name="inRenameBeforeDir">変更前の名前</param>
        /// <param name="inRm"></param>
        public RenameFavoriteSubDirDlg(List<string> inExistDirList, string inRenameBeforeDir, ResourceManager inRm)
            : base(inExistDirList, inRm)
        {
            Text = inRm.GetString("FAVORITE_DIALOG_RENAME_FOLDER");
            textBoxName.Text = inRenameBeforeDir;
        }

        /// <summary>
        /// 変更後のサブフォルダ名を取得。キャンセル時・未変更時は null。
        /// </summary>
        public string getRenameAfterDir()
        {
            return getNewDirName();
        }
    }
}
