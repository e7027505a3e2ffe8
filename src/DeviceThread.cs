using System.Drawing;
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
}
