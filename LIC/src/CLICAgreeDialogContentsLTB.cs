/*
 * Agreement dialog whose heading and title name the Contents Viewer LTB edition.
 */
using System;

namespace License{
	/**
	 * コンテンツビューア LTB 版の使用許諾ダイアログ
	 */
	public class CLICAgreeDialogContentsLTB : CLICAgreeDialogBase{
		public CLICAgreeDialogContentsLTB() : base("Contents Viewer LTB"){
		}
	}
}
