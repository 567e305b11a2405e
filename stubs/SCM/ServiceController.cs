// 代替: Windows のサービスコントロールマネージャ (System.ServiceProcess.ServiceController)。Mono の ServiceController は
// 何もできない (NotImplementedException) ので、サービスを mono-service で動かす。
// サービスのプログラムは、Windows のインストールが書くレジストリ HKLM\SYSTEM\CurrentControlSet\Services\<名前> の ImagePath
// (Mono のレジストリ) から読む。動いているかは mono-service のロックファイル <一時フォルダ>/<名前>.lock のプロセス ID で見る。
// 停止はそのプロセスに SIGTERM (mono-service はサービスの OnStop を呼んで終わる)。
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Microsoft.Win32;

namespace System.ServiceProcess
{
	/// <summary>サービスの状態</summary>
	public enum ServiceControllerStatus
	{
		/// <summary>
		/// Only four states here; .NET also has ContinuePending, PausePending and Paused.
		/// </summary>
		Stopped = 1,
		StartPending = 2,
		StopPending = 3,
		Running = 4
	}

	/// <summary>サービスの開始・停止・状態</summary>
	public class ServiceController
	{
		private readonly string name;

		public ServiceController(string name)
		{
			this.name = name;
		}

		/// <summary>mono-service のロックファイル</summary>
		private string LockFile
		{
			get { return Path.Combine(Path.GetTempPath(), name + ".lock"); }
		}

		/// <summary>動いているサービスのプロセス ID (無ければ 0)</summary>
		private int Pid()
		{
			int pid;
			if (File.Exists(LockFile) && int.TryParse(File.ReadAllText(LockFile).Trim(), out pid) && Directory.Exists("/proc/" + pid))
			{
				return pid;
			}
			return 0;
		}

		public ServiceControllerStatus Status
		{
			// This stub reads the state afresh on each call and gives only Running or Stopped,
			// unlike .NET, which caches the state until Refresh.
			get { return Pid() != 0 ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped; }
		}

		/// <summary>サービスを mono-service で始める</summary>
		public void Start()
		{
			string exe = null;
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\" + name))
			{
				if (key != null)
				{
					exe = key.GetValue("ImagePath") as string;
				}
			}
			if (exe == null)
			{
				throw new InvalidOperationException("Service " + name + " was not found on computer '.'.");
			}
			if (Pid() != 0)
			{
				throw new InvalidOperationException("An instance of the service is already running.");
			}
			exe = exe.Trim('"');
			ProcessStartInfo info = new ProcessStartInfo("mono-service", "-l:\"" + LockFile + "\" -d:\"" + Path.GetDirectoryName(exe) + "\" -m:" + name + " \"" + exe + "\"");
			info.UseShellExecute = false;
			Process.Start(info).WaitForExit();
		}

		/// <summary>サービスを止める(SIGTERM)</summary>
		public void Stop()
		{
			int pid = Pid();
			if (pid == 0)
			{
				throw new InvalidOperationException("Cannot stop " + name + " service on computer '.'.");
			}
			// Dependent services are not stopped first here, unlike .NET's Stop.
			Process.Start("kill", pid.ToString()).WaitForExit();
		}

		/// <summary>状態が status になるまで待つ</summary>
		public void WaitForStatus(ServiceControllerStatus status, TimeSpan timeout)
		{
			DateTime end = DateTime.Now + timeout;
			while (Status != status)
			{
				if (DateTime.Now > end)
				{
					throw new TimeoutException("Time out has expired and the operation has not been completed.");
				}
				Thread.Sleep(250);
			}
		}
	}
}
