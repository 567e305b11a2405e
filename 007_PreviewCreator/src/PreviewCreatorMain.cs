using System;
using LeafThrough;
using StartSetup;

namespace PreviewCreator
{
	/// <summary>
	/// ファイル監視およびプレビュー作成メインプログラム
	/// </summary>
	public class PreviewCreatorMain
	{
		/// <summary>
		/// プレビュー作成に使うビューア
		/// </summary>
		private FastMultiViewerControl mFmv;

		/// <summary>
		/// StartSetupパラメータ
		/// </summary>
		private StartSetupParam mStartSetup;

		/// <summary>
		/// eValue NS として動くかを決め、Preview.eValueNS_Flag に設定する
		/// </summary>
		public static void eValueNSInit()
		{
			throw new NotImplementedException("previewcreator: eValueNSInit");
		}

		/// <param name="fmv">プレビューを作るビューア</param>
		/// <param name="startSetup">StartSetupパラメータ</param>
		public PreviewCreatorMain(FastMultiViewerControl fmv, StartSetupParam startSetup)
		{
			mFmv = fmv;
			mStartSetup = startSetup;
		}

		/// <summary>
		/// 監視開始: 対象フォルダを監視し、新しいファイルと変わったファイルのプレビューを作る
		/// </summary>
		public void StartWatching()
		{
			throw new NotImplementedException("previewcreator: StartWatching");
		}

		/// <summary>
		/// 監視停止: 処理中のファイルがあれば、その終了を待つ
		/// </summary>
		public void StopWatching()
		{
			throw new NotImplementedException("previewcreator: StopWatching");
		}
	}
}
