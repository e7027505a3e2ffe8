using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using F4SharedMem;

/// <summary>
/// Reads Falcon's FlightData and cockpit texture in a loop and runs one DeviceThread a device.
/// With WaitForFalcon the devices are left alone until Falcon runs.
/// </summary>
internal class FalconThread
{
	public FlightData FD;
	public Bitmap Tex;
	public volatile bool Running = true;
	readonly FalconDataFormats Format;
	readonly bool WaitForFalcon;
	readonly List<IntPtr> Instances;
	readonly List<DeviceThread> DeviceThreads = new List<DeviceThread>();
	readonly Thread Thread;

	public FalconThread(FalconDataFormats format, bool waitForFalcon, List<IntPtr> instances)
	{
		Format = format;
		WaitForFalcon = waitForFalcon;
		Instances = instances;
		Thread = new Thread(Run);
		Thread.IsBackground = true;
		Thread.Start();
	}

	unsafe void Run()
	{
		using (Reader reader = new Reader(Format))
		using (F4TexSharedMem.Reader texReader = new F4TexSharedMem.Reader())
		{
			while (Running && WaitForFalcon && !reader.IsFalconRunning)
				Thread.Sleep(100);
			lock (DeviceThreads)
				if (Running)
					foreach (IntPtr instance in Instances)
						DeviceThreads.Add(new DeviceThread(this, (DeviceInstance*)instance, 100));
			while (Running)
			{
				FlightData fd = reader.IsFalconRunning ? reader.GetCurrentData() : null;
				Bitmap tex = texReader.FullImage;
				lock (this)
				{
					if (fd != null)
						FD = fd;
					if (Tex != null)
						Tex.Dispose();
					Tex = tex;
				}
				Thread.Sleep(50);
			}
		}
	}

	/// <summary>
	/// Stops reading and waits for the devices to be shut down; instances never started are freed.
	/// </summary>
	public unsafe void Stop()
	{
		Running = false;
		Thread.Join();
		lock (DeviceThreads)
		{
			foreach (DeviceThread deviceThread in DeviceThreads)
				deviceThread.Thread.Join();
			if (DeviceThreads.Count == 0)
				foreach (IntPtr instance in Instances)
					Module1.DeleteInstance((DeviceInstance*)instance);
		}
	}
}
