// Stands in for Saitek's DirectOutput SDK (the X52 Pro MFD/LEDs and the Flight Instrument Panel).
// Devices are listed in devices.txt in Folder ($DIRECTOUTPUT_DIR, else DirectOutput beside the
// program): lines "X52Pro <instance guid>" or "FIP <instance guid>". Each device's state is written
// to <instance guid>.txt and each FIP page image to <instance guid>-<page>.png; input is read from
// <instance guid>.in ("page N" activates page N, "buttons MASK" presses soft buttons).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

public static class DirectOutput
{
	public const int S_OK = 0;
	public const int E_HANDLE = unchecked((int)0x80070006);
	public const int E_INVALIDARG = unchecked((int)0x80070057);
	public const uint FLAG_SET_AS_ACTIVE = 1;

	public static readonly Guid DeviceType_X52Pro = new Guid("29DAD506-F93B-4F20-85FA-1E02C04FAC17");
	public static readonly Guid DeviceType_Fip = new Guid("3E083CD8-6A37-4A58-80A8-3D6A2C07513E");

	public delegate void DeviceChangeCallback(IntPtr device, bool added, IntPtr context);
	public delegate void EnumerateCallback(IntPtr device, IntPtr context);
	public delegate void PageChangeCallback(IntPtr device, uint page, bool activated, IntPtr context);
	public delegate void SoftButtonCallback(IntPtr device, uint buttons, IntPtr context);

	private const int ImageSize = 320 * 240 * 3;

	private class Page
	{
		public uint Number;
		public string Name;
		public string[] Lines = new string[] { "", "", "" };
		public SortedDictionary<uint, uint> Leds = new SortedDictionary<uint, uint>();
		public byte[] Image;
	}

	private class Device
	{
		public IntPtr Handle;
		public Guid Type;
		public Guid Instance;
		public SortedDictionary<uint, Page> Pages = new SortedDictionary<uint, Page>();
		public Page Active;
		public PageChangeCallback PageCallback;
		public IntPtr PageContext;
		public SoftButtonCallback ButtonCallback;
		public IntPtr ButtonContext;
	}

	private static readonly object sync = new object();
	private static readonly List<Device> devices = new List<Device>();
	private static int nextHandle = 1;
	private static bool initialized;
	private static DeviceChangeCallback deviceCallback;
	private static IntPtr deviceContext;
	private static Thread inputThread;
	private static volatile bool inputRunning;

	public static string Folder
	{
		get
		{
			string dir = Environment.GetEnvironmentVariable("DIRECTOUTPUT_DIR");
			if (string.IsNullOrEmpty(dir))
				dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DirectOutput");
			return dir;
		}
	}

	/// <summary>
	/// pluginName is ignored in this stub. The Saitek SDK passes it to the DirectOutput service to
	/// name the calling application, but here devices come from devices.txt instead of from the
	/// service.
	/// </summary>
	public static int Initialize(string pluginName)
	{
		Deinitialize();
		lock (sync)
		{
			initialized = true;
			ReadDevices();
		}
		inputRunning = true;
		inputThread = new Thread(InputLoop);
		inputThread.IsBackground = true;
		inputThread.Name = "DirectOutput input";
		inputThread.Start();
		return S_OK;
	}

	public static int Deinitialize()
	{
		Thread thread = inputThread;
		inputRunning = false;
		inputThread = null;
		if (thread != null && thread != Thread.CurrentThread)
			thread.Join(1000);
		lock (sync)
		{
			initialized = false;
			devices.Clear();
			deviceCallback = null;
			deviceContext = IntPtr.Zero;
		}
		return S_OK;
	}

	/// <summary>
	/// In this stub the callback fires only when ServiceStarted or ServiceStopped below is called:
	/// the first re-reads devices.txt and the second drops every device. With the Saitek SDK, it
	/// fires when a device is plugged in or removed.
	/// </summary>
	public static int RegisterDeviceCallback(DeviceChangeCallback cb, IntPtr context)
	{
		lock (sync)
		{
			deviceCallback = cb;
			deviceContext = context;
		}
		return S_OK;
	}

	public static int Enumerate(EnumerateCallback cb, IntPtr context)
	{
		if (cb == null)
			return E_INVALIDARG;
		List<IntPtr> handles = new List<IntPtr>();
		lock (sync)
		{
			foreach (Device d in devices)
				handles.Add(d.Handle);
		}
		foreach (IntPtr h in handles)
			cb(h, context);
		return S_OK;
	}

	public static int GetDeviceType(IntPtr device, out Guid type)
	{
		type = Guid.Empty;
		lock (sync)
		{
			Device d = Find(device);
			if (d == null)
				return E_HANDLE;
			type = d.Type;
		}
		return S_OK;
	}

	public static int GetDeviceInstance(IntPtr device, out Guid instance)
	{
		instance = Guid.Empty;
		lock (sync)
		{
			Device d = Find(device);
			if (d == null)
				return E_HANDLE;
			instance = d.Instance;
		}
		return S_OK;
	}

	public static int RegisterPageCallback(IntPtr device, PageChangeCallback cb, IntPtr context)
	{
		lock (sync)
		{
			Device d = Find(device);
			if (d == null)
				return E_HANDLE;
			d.PageCallback = cb;
			d.PageContext = context;
		}
		return S_OK;
	}

	public static int RegisterSoftButtonCallback(IntPtr device, SoftButtonCallback cb, IntPtr context)
	{
		lock (sync)
		{
			Device d = Find(device);
			if (d == null)
				return E_HANDLE;
			d.ButtonCallback = cb;
			d.ButtonContext = context;
		}
		return S_OK;
	}

	public static int AddPage(IntPtr device, uint page, string debugName, uint flags)
	{
		Device d;
		Page old = null;
		bool activate = (flags & FLAG_SET_AS_ACTIVE) != 0;
		lock (sync)
		{
			d = Find(device);
			if (d == null)
				return E_HANDLE;
			if (d.Pages.ContainsKey(page))
				return E_INVALIDARG;
			Page p = new Page();
			p.Number = page;
			p.Name = debugName ?? "";
			d.Pages[page] = p;
			if (activate)
			{
				old = d.Active;
				d.Active = p;
			}
			WriteState(d);
		}
		if (activate)
			PageChanged(d, old, page);
		return S_OK;
	}

	public static int RemovePage(IntPtr device, uint page)
	{
		Device d;
		bool wasActive;
		lock (sync)
		{
			d = Find(device);
			if (d == null)
				return E_HANDLE;
			Page p;
			if (!d.Pages.TryGetValue(page, out p))
				return E_INVALIDARG;
			d.Pages.Remove(page);
			wasActive = d.Active == p;
			if (wasActive)
				d.Active = null;
			TryDelete(ImagePath(d, page));
			WriteState(d);
		}
		if (wasActive && d.PageCallback != null)
			d.PageCallback(d.Handle, page, false, d.PageContext);
		return S_OK;
	}

	public static int SetLed(IntPtr device, uint page, uint index, uint value)
	{
		lock (sync)
		{
			Device d = Find(device);
			if (d == null)
				return E_HANDLE;
			Page p;
			if (!d.Pages.TryGetValue(page, out p))
				return E_INVALIDARG;
			uint old;
			if (!p.Leds.TryGetValue(index, out old) || old != value)
			{
				p.Leds[index] = value;
				WriteState(d);
			}
		}
		return S_OK;
	}

	public static int SetString(IntPtr device, uint page, uint index, string value)
	{
		lock (sync)
		{
			Device d = Find(device);
			if (d == null)
				return E_HANDLE;
			Page p;
			if (d.Type != DeviceType_X52Pro || index > 2 || !d.Pages.TryGetValue(page, out p))
				return E_INVALIDARG;
			value = value ?? "";
			if (p.Lines[index] != value)
			{
				p.Lines[index] = value;
				WriteState(d);
			}
		}
		return S_OK;
	}

	// data: a 320x240 DIB, 3 bytes a pixel (BGR), rows bottom-up.
	public static int SetImage(IntPtr device, uint page, uint index, byte[] data)
	{
		lock (sync)
		{
			Device d = Find(device);
			if (d == null)
				return E_HANDLE;
			Page p;
			if (d.Type != DeviceType_Fip || data == null || data.Length < ImageSize || !d.Pages.TryGetValue(page, out p))
				return E_INVALIDARG;
			if (p.Image != null && SameBytes(p.Image, data))
				return S_OK;
			bool first = p.Image == null;
			p.Image = new byte[ImageSize];
			Array.Copy(data, p.Image, ImageSize);
			SaveImage(p.Image, ImagePath(d, page));
			if (first)
				WriteState(d);
		}
		return S_OK;
	}

	// The DirectOutput service stopped: every device goes away.
	internal static void ServiceStopped()
	{
		List<Device> gone;
		DeviceChangeCallback cb;
		IntPtr context;
		lock (sync)
		{
			gone = new List<Device>(devices);
			devices.Clear();
			cb = deviceCallback;
			context = deviceContext;
		}
		if (cb != null)
			foreach (Device d in gone)
				cb(d.Handle, false, context);
	}

	// The DirectOutput service started: the devices in devices.txt come back.
	internal static void ServiceStarted()
	{
		List<Device> added;
		DeviceChangeCallback cb;
		IntPtr context;
		lock (sync)
		{
			if (!initialized)
				return;
			added = ReadDevices();
			cb = deviceCallback;
			context = deviceContext;
		}
		if (cb != null)
			foreach (Device d in added)
				cb(d.Handle, true, context);
	}

	private static Device Find(IntPtr handle)
	{
		foreach (Device d in devices)
			if (d.Handle == handle)
				return d;
		return null;
	}

	// Adds the devices listed in devices.txt that are not listed yet (called under the lock).
	private static List<Device> ReadDevices()
	{
		List<Device> added = new List<Device>();
		string file = Path.Combine(Folder, "devices.txt");
		if (!File.Exists(file))
			return added;
		foreach (string raw in File.ReadAllLines(file))
		{
			string line = raw.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
				continue;
			string[] parts = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			Guid instance;
			if (parts.Length < 2 || !Guid.TryParse(parts[1], out instance))
				continue;
			Guid type;
			if (string.Equals(parts[0], "X52Pro", StringComparison.OrdinalIgnoreCase))
				type = DeviceType_X52Pro;
			else if (string.Equals(parts[0], "FIP", StringComparison.OrdinalIgnoreCase))
				type = DeviceType_Fip;
			else
				continue;
			if (devices.Exists(x => x.Instance == instance))
				continue;
			Device d = new Device();
			d.Handle = new IntPtr(nextHandle++);
			d.Type = type;
			d.Instance = instance;
			devices.Add(d);
			added.Add(d);
			WriteState(d);
		}
		return added;
	}

	private static void PageChanged(Device d, Page old, uint page)
	{
		PageChangeCallback cb = d.PageCallback;
		if (cb == null)
			return;
		if (old != null)
			cb(d.Handle, old.Number, false, d.PageContext);
		cb(d.Handle, page, true, d.PageContext);
	}

	private static void InputLoop()
	{
		while (inputRunning)
		{
			List<Device> list;
			lock (sync)
				list = new List<Device>(devices);
			foreach (Device d in list)
			{
				string file = Path.Combine(Folder, d.Instance.ToString() + ".in");
				string[] lines;
				try
				{
					if (!File.Exists(file))
						continue;
					lines = File.ReadAllLines(file);
					File.Delete(file);
				}
				catch (IOException)
				{
					continue;
				}
				foreach (string line in lines)
					Input(d, line.Trim());
			}
			Thread.Sleep(100);
		}
	}

	private static void Input(Device d, string line)
	{
		string[] parts = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		uint n;
		if (parts.Length != 2 || !ParseNumber(parts[1], out n))
			return;
		if (parts[0] == "page")
		{
			Page old, p;
			lock (sync)
			{
				if (!devices.Contains(d) || !d.Pages.TryGetValue(n, out p) || d.Active == p)
					return;
				old = d.Active;
				d.Active = p;
				WriteState(d);
			}
			PageChanged(d, old, n);
		}
		else if (parts[0] == "buttons")
		{
			SoftButtonCallback cb = d.ButtonCallback;
			if (cb != null)
				cb(d.Handle, n, d.ButtonContext);
		}
	}

	private static bool ParseNumber(string s, out uint n)
	{
		if (s.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
			return uint.TryParse(s.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out n);
		return uint.TryParse(s, NumberStyles.None, CultureInfo.InvariantCulture, out n);
	}

	private static string ImagePath(Device d, uint page)
	{
		return Path.Combine(Folder, d.Instance.ToString() + "-" + page + ".png");
	}

	// Writes <instance guid>.txt (called under the lock).
	private static void WriteState(Device d)
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendLine("type = " + (d.Type == DeviceType_Fip ? "FIP" : "X52Pro"));
		sb.AppendLine("handle = " + d.Handle);
		sb.AppendLine("active = " + (d.Active == null ? "none" : d.Active.Number.ToString()));
		foreach (Page p in d.Pages.Values)
		{
			sb.AppendLine("page " + p.Number + " \"" + p.Name + "\"");
			if (d.Type == DeviceType_X52Pro)
				for (int i = 0; i < 3; i++)
					sb.AppendLine("  line " + i + " = " + p.Lines[i]);
			foreach (KeyValuePair<uint, uint> led in p.Leds)
				sb.AppendLine("  led " + led.Key + " = " + led.Value);
			if (p.Image != null)
				sb.AppendLine("  image = " + Path.GetFileName(ImagePath(d, p.Number)));
		}
		string file = Path.Combine(Folder, d.Instance.ToString() + ".txt");
		try
		{
			Directory.CreateDirectory(Folder);
			File.WriteAllText(file + ".tmp", sb.ToString());
			Replace(file + ".tmp", file);
		}
		catch (IOException)
		{
		}
	}

	private static void SaveImage(byte[] data, string file)
	{
		using (Bitmap bmp = new Bitmap(320, 240, PixelFormat.Format24bppRgb))
		{
			BitmapData bd = bmp.LockBits(new Rectangle(0, 0, 320, 240), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
			for (int y = 0; y < 240; y++)
				Marshal.Copy(data, (239 - y) * 960, bd.Scan0 + y * bd.Stride, 960);
			bmp.UnlockBits(bd);
			try
			{
				Directory.CreateDirectory(Folder);
				bmp.Save(file + ".tmp", ImageFormat.Png);
				Replace(file + ".tmp", file);
			}
			catch (IOException)
			{
			}
		}
	}

	private static bool SameBytes(byte[] a, byte[] b)
	{
		for (int i = 0; i < ImageSize; i++)
			if (a[i] != b[i])
				return false;
		return true;
	}

	private static void TryDelete(string file)
	{
		try
		{
			File.Delete(file);
		}
		catch (IOException)
		{
		}
	}

	[DllImport("libc", EntryPoint = "rename", SetLastError = true)]
	private static extern int rename(string from, string to);

	// Moves from over to in one step, so readers see the old file or the new one, never a part.
	private static void Replace(string from, string to)
	{
		if (Environment.OSVersion.Platform == PlatformID.Unix)
		{
			if (rename(from, to) != 0)
				throw new IOException("rename " + from + " failed: " + Marshal.GetLastWin32Error());
			return;
		}
		if (File.Exists(to))
			File.Replace(from, to, null);
		else
			File.Move(from, to);
	}
}
