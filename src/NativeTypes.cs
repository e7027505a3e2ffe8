using System.Runtime.InteropServices;

// The program's native types. Layouts are 32-bit: every pointer field is an int, and every
// object whose address is stored is allocated with Module1.@new.

/// <summary>
/// The base of every device instance: its DirectOutput device handle, its device type GUID and
/// the GCHandle of the DirectOutput callbacks that lead back to it.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 24)]
internal struct DeviceInstance
{
	[FieldOffset(0)] public int Device;
	[FieldOffset(4)] public _GUID Type;
	[FieldOffset(20)] public int Callbacks;
}

/// <summary>
/// The base of every device config; +52 holds its settings map (std.dk), built empty.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 84)]
internal struct DeviceConfig
{
	[FieldOffset(0)] public _GUID Type;
	[FieldOffset(52)] public std.StringMap Settings;
}

/// <summary>
/// A vector of 4-byte pointers: +0 owner word, +8 allocator, +12 first, +16 last, +20 capacity end.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 24)]
internal struct PointerVector
{
	[FieldOffset(0)] public int Owner;
	[FieldOffset(12)] public int First;
	[FieldOffset(16)] public int Last;
	[FieldOffset(20)] public int End;
}

[StructLayout(LayoutKind.Explicit, Size = 32)]
internal struct X52ProInstance
{
	[FieldOffset(0)] public DeviceInstance Base;
	[FieldOffset(24)] public int Config;
	[FieldOffset(28)] public int Page;
}

[StructLayout(LayoutKind.Explicit, Size = 132)]
internal struct X52ProConfig
{
	[FieldOffset(0)] public DeviceConfig Base;
	[FieldOffset(84)] public PointerVector Pages;
	[FieldOffset(108)] public PointerVector Leds;
}

/// <summary>
/// One X52 Pro MFD page: three lines, each a strdup'ed text with {field} markers.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct X52ProPage
{
	public int Line0;
	public int Line1;
	public int Line2;
}

/// <summary>
/// Colour: 0 off, 1 red, 2 green, 3 amber. +8 red LED index, +12 green LED index (InitLed).
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
internal struct LED
{
	[FieldOffset(0)] public int Color;
	[FieldOffset(8)] public int Red;
	[FieldOffset(12)] public int Green;
}

/// <summary>
/// The LED shows its colour while FlightData's Field compared by Op ('&lt;' or '&gt;') with
/// Value holds, else it is off.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 28)]
internal struct LEDCondition
{
	[FieldOffset(0)] public LED Led;
	[FieldOffset(16)] public int Field;
	[FieldOffset(20)] public int Op;
	[FieldOffset(24)] public float Value;
}

[StructLayout(LayoutKind.Explicit, Size = 36)]
internal struct FIPInstance
{
	[FieldOffset(0)] public DeviceInstance Base;
	[FieldOffset(24)] public int Config;
	[FieldOffset(28)] public int Page;
	[FieldOffset(32)] public int Bitmap;
}

[StructLayout(LayoutKind.Explicit, Size = 108)]
internal struct FIPConfig
{
	[FieldOffset(0)] public DeviceConfig Base;
	[FieldOffset(84)] public PointerVector Pages;
}

[StructLayout(LayoutKind.Explicit, Size = 28)]
internal struct FIPPage
{
	[FieldOffset(0)] public PointerVector Layers;
	[FieldOffset(24)] public int Name;
}

/// <summary>
/// Copies the rectangle (X, Y, W, H) of Falcon's cockpit texture onto (FipX, FipY, FipW, FipH).
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal struct FIPLayer
{
	public int X, Y, W, H, FipX, FipY, FipW, FipH;
}

/// <summary>
/// 320x240 pixels, 3 bytes each, then the Bitmap slot (msclr.qf) and the Graphics slot (msclr.qg).
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 230408)]
internal struct FIPBitmap
{
	[FieldOffset(230400)] public msclr.BitmapAutoRoot BitmapRoot;
	[FieldOffset(230404)] public msclr.GraphicsAutoRoot GraphicsRoot;
}

[StructLayout(LayoutKind.Sequential)]
internal struct Clock
{
	public int tv_sec;
	public int tv_usec;
	public double count_up_to_secs;
}

[StructLayout(LayoutKind.Sequential)]
internal struct DrawingToolbox
{
	public BrushesRoot Brushes;
	public PensRoot Pens;
	public FontsRoot Fonts;
	public GraphicsRoot Graphics;
	public PointsRoot Points;
	public PointFsRoot PointFs;
}

internal struct FalconOutput { }

internal struct CStr
{
	internal struct Less { }
}
