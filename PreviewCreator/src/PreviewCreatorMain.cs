/*
 * Watches configured folders and explicit folder requests, queues files that need a preview, and
 * creates the previews one at a time on a single background thread running at below-normal
 * priority. CreateFolderPreviews and StartWatching put folders on a search list, and watcher
 * events call Add directly. Each pass of the worker loop takes a pending folder search first, and
 * only otherwise asks Next for a file. Next skips any file changed less than a second ago and,
 * unless the file was requested, waits for the batch time window. The lock on mQueue guards the
 * queue, the item map, the search list, the watcher list, the thread reference and the status
 * properties. StopWatching drops all pending work and joins the thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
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
		/// プレビューを作るファイル
		/// </summary>
		private class Item
		{
			/// <summary>最後に変わった時刻(書き込み中のファイルは落ち着くまで待つ)</summary>
			public DateTime Changed;
			/// <summary>要求されたファイル(-d、開始ボタン)。バッチ処理の時間帯を見ない</summary>
			public bool Requested;
		}

		/// <summary>ファイルが変わってから作り始めるまでの時間(ミリ秒)</summary>
		private const int SETTLE_TIME = 1000;

		/// <summary>
		/// プレビュー作成に使うビューア
		/// </summary>
		private FastMultiViewerControl mFmv;

		/// <summary>
		/// StartSetupパラメータ
		/// </summary>
		private StartSetupParam mStartSetup;

		/// <summary>作るファイル(順番)と、その状態</summary>
		private readonly List<string> mQueue = new List<string>();
		/// <summary>
		/// Holds exactly the paths in mQueue. Add inserts into both and Next removes from both, so
		/// a path is queued at most once, and repeated events only refresh its Item.
		/// </summary>
		private readonly Dictionary<string, Item> mItems = new Dictionary<string, Item>();
		/// <summary>探すフォルダ(フォルダ、要求されたか)</summary>
		private readonly List<KeyValuePair<string, bool>> mSearchFolders = new List<KeyValuePair<string, bool>>();
		private readonly List<FileSystemWatcher> mWatchers = new List<FileSystemWatcher>();
		private Thread mThread;
		/// <summary>
		/// Read without the lock by the worker loop and by SearchFolder between files, so a stop
		/// takes effect after the current file.
		/// </summary>
		private volatile bool mStop;
		/// <summary>バッチ処理の時間帯(BATCH_PARAMS が変わったら作り直す)</summary>
		private BatchSetUp mBatchSetUp;
		/// <summary>
		/// The BATCH_PARAMS string mBatchSetUp was built from, compared by value on each call to
		/// IsProcessingTime.
		/// </summary>
		private string mBatchParams;

		/// <summary>中断中(作成を止めておく)</summary>
		public volatile bool Suspended;
		/// <summary>作ったファイル数</summary>
		public int CreatedCount { get; private set; }
		/// <summary>作成中のファイル(無ければ null)</summary>
		public string CurrentFile { get; private set; }
		/// <summary>フォルダを探している</summary>
		public bool Searching { get; private set; }

		/// <summary>残りのファイル数</summary>
		public int RemainCount
		{
			get { lock (mQueue) { return mQueue.Count; } }
		}

		/// <summary>作るものも探すものも無い</summary>
		public bool Idle
		{
			// CurrentFile and Searching are checked too, because the worker removes a file or
			// folder from the lists before working on it. During a folder scan mSearchFolders can
			// already be empty while Searching is true.
			get { lock (mQueue) { return mQueue.Count == 0 && mSearchFolders.Count == 0 && CurrentFile == null && !Searching; } }
		}

		/// <summary>フォルダを監視している</summary>
		public bool Watching
		{
			get { lock (mQueue) { return mWatchers.Count > 0; } }
		}

		/// <summary>
		/// eValue NS として動くか(コマンドラインの -eValueNS)を決め、Preview.eValueNS_Flag に設定する
		/// </summary>
		public static void eValueNSInit()
		{
			// Exact, case-sensitive match on one whole argument.
			Preview.eValueNS_Flag = Array.IndexOf(Environment.GetCommandLineArgs(), "-eValueNS") >= 0;
		}

		/// <param name="fmv">プレビューを作るビューア</param>
		/// <param name="startSetup">StartSetupパラメータ</param>
		public PreviewCreatorMain(FastMultiViewerControl fmv, StartSetupParam startSetup)
		{
			mFmv = fmv;
			mStartSetup = startSetup;

			// プレビューの設定
			if (startSetup.getPreviewFolderPath().Length > 0)
			{
				fmv.SetPreviewFolder(startSetup.getPreviewFolderPath());
			}
			if (startSetup.getPreviewWH().Length > 0)
			{
				// Convert.ToInt32 throws on a non-numeric string, which makes the constructor
				// fail.
				fmv.SetPreviewWH(Convert.ToInt32(startSetup.getPreviewWH()));
			}
			fmv.SetPreviewImageFormat(startSetup.getPreviewCompress(), startSetup.getJpegQuality());
			// Original maps to WDSAPI and PDFium to PDFium; any other mode falls back to MuPDF_Lt.
			switch (startSetup.getRenderingMode())
			{
				case StartSetupParam.RenderingMode.Original:
					PDFAccessControl.pdfLibraryName = PDFAccessControl.PDFLibraryName.WDSAPI;
					break;
				case StartSetupParam.RenderingMode.PDFium:
					PDFAccessControl.pdfLibraryName = PDFAccessControl.PDFLibraryName.PDFium;
					break;
				default:
					PDFAccessControl.pdfLibraryName = PDFAccessControl.PDFLibraryName.MuPDF_Lt;
					break;
			}
			CSystemLogger.LogType = startSetup.getLogType();
		}

		/// <summary>
		/// 要求されたフォルダ(-d、開始ボタン)のプレビューを作る: フォルダを探し、プレビューが無いか古いファイルを作る。
		/// バッチ処理の時間帯は見ない。すぐに戻る(作成は別スレッド)
		/// </summary>
		public void CreateFolderPreviews(List<string> folders)
		{
			lock (mQueue)
			{
				foreach (string folder in folders)
				{
					// true marks the search results as requested, so they are built outside the
					// batch time window.
					mSearchFolders.Add(new KeyValuePair<string, bool>(folder, true));
				}
			}
			StartThread();
		}

		/// <summary>
		/// 監視開始: 対象フォルダ(TARGET_FOLDERS、SUBFOLDER)を監視し、新しいファイルと変わったファイルのプレビューを作る。
		/// 監視の方法が SearchDirectory なら、始めにフォルダを探して、プレビューが無いか古いファイルも作る。
		/// 作るのはバッチ処理の時間帯(BatchSetUp.IsProcessingTime)だけ。すぐに戻る(作成は別スレッド)
		/// </summary>
		public void StartWatching()
		{
			// A null folder list is treated as empty; the worker thread is still started.
			List<string> folders = mStartSetup.getTargetFolderList() ?? new List<string>();
			lock (mQueue)
			{
				mStop = false;
				foreach (string folder in folders)
				{
					// A missing folder is only logged, and it is neither watched nor searched.
					if (!Directory.Exists(folder))
					{
						CSystemLogger.WriteLog(CSystemLogger.loggingTag.WARN, "PreviewCreatorMain::StartWatching", "no folder: " + folder);
						continue;
					}
					FileSystemWatcher watcher = new FileSystemWatcher(folder);
					watcher.IncludeSubdirectories = mStartSetup.getFlagToConvertSubfolder();
					watcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.LastWrite | NotifyFilters.Size;
					// These handlers run on watcher threads, which is why Add takes the lock.
					// Renamed queues the new path, and deletions are not handled. Passing false
					// makes these files wait for the batch time window.
					watcher.Created += delegate(object sender, FileSystemEventArgs e) { Add(e.FullPath, false); };
					watcher.Changed += delegate(object sender, FileSystemEventArgs e) { Add(e.FullPath, false); };
					watcher.Renamed += delegate(object sender, RenamedEventArgs e) { Add(e.FullPath, false); };
					watcher.EnableRaisingEvents = true;
					mWatchers.Add(watcher);
					// In other modes, files already in the folder are not scanned; only files that
					// change after the start are picked up.
					if (mStartSetup.getFileSystemWatchMode() == StartSetupParam.FileSystemWatchMode.SearchDirectory)
					{
						mSearchFolders.Add(new KeyValuePair<string, bool>(folder, false));
					}
				}
			}
			StartThread();
		}

		/// <summary>
		/// 監視停止: 監視と残りの作成をやめる。処理中のファイルがあれば、その終了を待つ
		/// </summary>
		public void StopWatching()
		{
			Thread thread;
			lock (mQueue)
			{
				mStop = true;
				foreach (FileSystemWatcher watcher in mWatchers)
				{
					watcher.EnableRaisingEvents = false;
					watcher.Dispose();
				}
				mWatchers.Clear();
				mQueue.Clear();
				mItems.Clear();
				mSearchFolders.Clear();
				// The thread is captured under the lock but joined outside it, because the
				// worker's finally block takes the same lock; joining while holding it would
				// deadlock.
				thread = mThread;
			}
			if (thread != null)
			{
				thread.Join();
				lock (mQueue)
				{
					// Clears the reference only if it still names the joined thread, so a thread
					// set up by another caller in the meantime is kept.
					if (mThread == thread)
					{
						mThread = null;
					}
				}
			}
		}

		/// <summary>作成のスレッドが無ければ始める</summary>
		private void StartThread()
		{
			lock (mQueue)
			{
				// Resetting mStop lets a call made after StopWatching resume work. Checking and
				// setting mThread under the lock keeps the worker to at most one.
				mStop = false;
				if (mThread == null)
				{
					mThread = new Thread(ThreadCreatePreviews);
					mThread.IsBackground = true;
					mThread.Priority = ThreadPriority.BelowNormal;
					mThread.Start();
				}
			}
		}

		/// <summary>
		/// プレビューを作るファイルに加える(作る種類のファイルだけ。プレビューフォルダの中は除く)
		/// </summary>
		private void Add(string path, bool requested)
		{
			// Filtered before taking the lock. Files inside the preview folder are excluded, so
			// previews that the worker writes into a watched folder are not queued again.
			if (!mStartSetup.getFlagToConvert(path) || mFmv.IsPreviewFiles(path))
			{
				return;
			}
			lock (mQueue)
			{
				Item item;
				if (!mItems.TryGetValue(path, out item))
				{
					item = new Item();
					mItems.Add(path, item);
					mQueue.Add(path);
				}
				// Each event pushes Changed forward, so a file written over many events waits
				// until 1000 ms after its last event.
				item.Changed = DateTime.Now;
				// The flag is OR'd and never cleared: a file queued by the watcher with false and
				// then found by a request with true stays requested.
				item.Requested |= requested;
			}
		}

		/// <summary>
		/// フォルダを探し、プレビューが無いか古いファイルを加える
		/// </summary>
		private void SearchFolder(string folder, bool requested)
		{
			SearchOption option = mStartSetup.getFlagToConvertSubfolder() ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
			// Directory.GetFiles lists the whole folder first and throws if it is missing; the
			// worker catches and logs that.
			foreach (string file in Directory.GetFiles(folder, "*", option))
			{
				if (mStop)
				{
					return;
				}
				// Only files without a current preview are queued; Add checks the convert flag
				// again.
				if (mStartSetup.getFlagToConvert(file) && !new Preview(file).ExistCurrentPreview())
				{
					Add(file, requested);
				}
			}
		}

		/// <summary>
		/// 次に作るファイル(中断中、時間帯の外、書き込み中のファイルは除く)。無ければ null
		/// </summary>
		private string Next()
		{
			// Returning null makes the worker sleep 200 ms and poll again.
			if (Suspended)
			{
				return null;
			}
			// Evaluated outside the lock, because it may rebuild and dispose a BatchSetUp.
			bool processingTime = IsProcessingTime();
			lock (mQueue)
			{
				// Scans in insertion order, so the oldest eligible file wins, but a newer file can
				// go ahead of an older one that is still settling. Example: changed at
				// 10:00:00.500 and checked at 10:00:01.200 gives 700 ms, which is under 1000, so
				// that file is skipped this round.
				foreach (string path in mQueue)
				{
					Item item = mItems[path];
					if ((item.Requested || processingTime) && (DateTime.Now - item.Changed).TotalMilliseconds >= SETTLE_TIME)
					{
						// Changing the list inside the foreach is only valid because the method
						// returns at once, before the enumerator advances again.
						mQueue.Remove(path);
						mItems.Remove(path);
						// Set under the same lock as the removal, so Idle never sees the file
						// missing from both the queue and CurrentFile.
						CurrentFile = path;
						return path;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// バッチ処理の時間帯か(BATCH_PARAMS に有効な時間帯が１つも無ければ、いつでも作る)
		/// </summary>
		private bool IsProcessingTime()
		{
			string batchParams = mStartSetup.getBatchParams() ?? "";
			// With no "True" anywhere in BATCH_PARAMS, no window is enabled and previews are made
			// at any time.
			if (!batchParams.Contains("True"))
			{
				return true;
			}
			// Called only from the worker thread through Next, so mBatchSetUp and mBatchParams
			// need no lock. The schedule object is rebuilt only when the setting string changes,
			// and the old one is disposed first.
			if (batchParams != mBatchParams)
			{
				if (mBatchSetUp != null)
				{
					mBatchSetUp.Dispose();
				}
				mBatchSetUp = new BatchSetUp(mStartSetup);
				mBatchParams = batchParams;
			}
			return mBatchSetUp.IsProcessingTime();
		}

		/// <summary>
		/// 作成のスレッド: フォルダを探し、ファイルのプレビューを順に作る(ページ数、時間、メモリの上限の中で)
		/// </summary>
		private void ThreadCreatePreviews()
		{
			while (!mStop)
			{
				// The default pair has a null Key, which means no folder search this pass.
				KeyValuePair<string, bool> search = new KeyValuePair<string, bool>();
				lock (mQueue)
				{
					if (mSearchFolders.Count > 0)
					{
						search = mSearchFolders[0];
						mSearchFolders.RemoveAt(0);
						Searching = true;
					}
				}
				string file = null;
				try
				{
					if (search.Key != null)
					{
						SearchFolder(search.Key, search.Value);
						// continue still runs the finally block, which clears Searching.
						continue;
					}
					file = Next();
					if (file == null)
					{
						Thread.Sleep(200);
						continue;
					}
					// Checked again because the file may have been deleted or given a preview
					// since it was queued. A file is counted only when CreatePreviewData reports
					// at least one page within the page, time and memory limits.
					if (File.Exists(file) && !new Preview(file).ExistCurrentPreview())
					{
						int pages = mFmv.CreatePreviewData(file, mStartSetup.getPreviewLimitPageNum(),
							Convert.ToInt32(mStartSetup.getPreviewTimeLimit()), Convert.ToInt32(mStartSetup.getPreviewMemoryLimit()));
						if (pages > 0)
						{
							CreatedCount++;
						}
					}
				}
				catch (Exception ex)
				{
					// A failing file or folder is logged under whichever one was being handled,
					// and the loop carries on with the next.
					CSystemLogger.WriteLog(CSystemLogger.loggingTag.WARN, "PreviewCreatorMain::ThreadCreatePreviews", (file ?? search.Key) + ": " + ex.Message);
				}
				finally
				{
					lock (mQueue)
					{
						Searching = false;
						CurrentFile = null;
					}
				}
			}
		}
	}
}
