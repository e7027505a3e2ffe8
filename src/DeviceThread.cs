using System.Drawing;
using System.Threading;
using F4SharedMem;

internal class DeviceThread
{
	/// <summary>
	/// Raw pointer field, so this file only compiles with unsafe code enabled.
	/// </summary>
	unsafe DeviceInstance* Instance;

	FalconThread MasterThread;

	public int SleepMs;

	public Bitmap Tex;

	public Bitmap TexCopy;

	public FlightData FD;

	public Thread Thread;

	public unsafe DeviceThread(FalconThread masterThread, DeviceInstance* instance, int sleepMs)
	{
		MasterThread = masterThread;
		Instance = instance;
		SleepMs = sleepMs;
		Thread = new Thread(Run);
		Thread.IsBackground = true;
		Thread.Start();
	}

	/// <summary>
	/// Updates the device with the master's FlightData and a copy of its texture until the master
	/// stops, then shuts the device down.
	/// </summary>
	unsafe void Run()
	{
		Clock clock;
		Module1.InstanceInit(Instance);
		Module1.ClockInit(&clock);
		while (MasterThread.Running)
		{
			lock (MasterThread)
			{
				FD = MasterThread.FD;
				Tex = MasterThread.Tex;
				TexCopy = Tex == null ? null : new Bitmap(Tex);
			}
			double seconds = Module1.GetClockElapsedSeconds(&clock);
			Module1.ClockReset(&clock);
			Module1.InstanceUpdate(Instance, FD ?? new FlightData(), TexCopy, seconds);
			if (TexCopy != null)
				TexCopy.Dispose();
			Thread.Sleep(SleepMs);
		}
		Module1.InstanceShutdown(Instance);
		Module1.DeleteInstance(Instance);
	}
}
