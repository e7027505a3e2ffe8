// Stands in for the Windows service manager (System.ServiceProcess.ServiceController; Mono's does
// not work on Linux). It knows one service, Saitek's DirectOutput ("Saitek DirectOutput" or
// "SaiDOutput"): stopping it drops the DirectOutput stand-in's devices, starting it lists them again.
using System;
using System.Collections.Generic;
using System.Threading;

namespace System.ServiceProcess
{
	public enum ServiceControllerStatus
	{
		Stopped = 1,
		StartPending = 2,
		StopPending = 3,
		Running = 4,
		ContinuePending = 5,
		PausePending = 6,
		Paused = 7
	}

	public class ServiceController : IDisposable
	{
		private static readonly object sync = new object();
		private static readonly Dictionary<string, ServiceControllerStatus> statuses =
			new Dictionary<string, ServiceControllerStatus>(StringComparer.OrdinalIgnoreCase);

		private readonly string name;

		public ServiceController(string name)
		{
			this.name = name;
		}

		public string ServiceName
		{
			get { return name; }
		}

		// The key of the service's status, or null when there is no such service.
		private string Key
		{
			get
			{
				if (string.Equals(name, "Saitek DirectOutput", StringComparison.OrdinalIgnoreCase) ||
					string.Equals(name, "SaiDOutput", StringComparison.OrdinalIgnoreCase))
					return "Saitek DirectOutput";
				return null;
			}
		}

		public ServiceControllerStatus Status
		{
			get
			{
				string key = Known();
				lock (sync)
				{
					ServiceControllerStatus s;
					return statuses.TryGetValue(key, out s) ? s : ServiceControllerStatus.Running;
				}
			}
		}

		private string Known()
		{
			string key = Key;
			if (key == null)
				throw new InvalidOperationException("Service " + name + " was not found on computer '.'.");
			return key;
		}

		private void Set(ServiceControllerStatus s)
		{
			lock (sync)
				statuses[Known()] = s;
		}

		public void Stop()
		{
			if (Status == ServiceControllerStatus.Stopped)
				throw new InvalidOperationException("Cannot stop " + name + " service on computer '.'.");
			// The status becomes Stopped at once in this stub. The Windows class only sends the
			// stop request, and the service passes through StopPending.
			Set(ServiceControllerStatus.Stopped);
			DirectOutput.ServiceStopped();
		}

		public void Start()
		{
			if (Status != ServiceControllerStatus.Stopped)
				throw new InvalidOperationException("Cannot start service " + name + " on computer '.'.");
			Set(ServiceControllerStatus.Running);
			DirectOutput.ServiceStarted();
		}

		public void WaitForStatus(ServiceControllerStatus desired)
		{
			WaitForStatus(desired, TimeSpan.MaxValue);
		}

		public void WaitForStatus(ServiceControllerStatus desired, TimeSpan timeout)
		{
			DateTime start = DateTime.UtcNow;
			while (Status != desired)
			{
				if (timeout != TimeSpan.MaxValue && DateTime.UtcNow - start >= timeout)
					throw new TimeoutException("Time out has expired and the operation has not been completed.");
				Thread.Sleep(50);
			}
		}

		/// <summary>
		/// Empty here: this stub reads the status fresh on each access, while the Windows class
		/// caches it until Refresh.
		/// </summary>
		public void Refresh()
		{
		}

		public void Close()
		{
		}

		public void Dispose()
		{
		}
	}
}
