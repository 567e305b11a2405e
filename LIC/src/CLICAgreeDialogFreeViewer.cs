/*
 * Agreement dialog whose heading and title name the Reader edition.
 */
using System;

namespace License{
	/**
	 * フリービューア (Reader) 版の使用許諾ダイアログ
	 */
	public class CLICAgreeDialogFreeViewer : CLICAgreeDialogBase{
		public CLICAgreeDialogFreeViewer() : base("Reader"){
		}
	}
}
