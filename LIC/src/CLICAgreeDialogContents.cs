/*
 * Agreement dialog whose heading and title name the Contents Viewer edition.
 */
using System;

namespace License{
	/**
	 * コンテンツビューア版の使用許諾ダイアログ
	 */
	public class CLICAgreeDialogContents : CLICAgreeDialogBase{
		public CLICAgreeDialogContents() : base("Contents Viewer"){
		}
	}
}
