/*
 * Turns text config files into native X52 Pro or FIP configs and wraps them in device instances
 * that DirectOutput drives. ReadConfig accepts a Type line first, then Page and LED lines or Page
 * and Layer lines, and builds pointer vectors of @new-allocated items; FreeConfig releases them
 * again. CreateInstance pairs a config with a matching device, InstanceInit registers callbacks
 * and adds pages, InstanceUpdate redraws the active page, and InstanceShutdown undoes InstanceInit
 * before DeleteInstance frees the instance and config. The page callbacks store the active page in
 * the instance, and the update methods read it from there.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using F4SharedMem;

/// <summary>
/// Configs and device instances: reading a config file into a native config, and the X52 Pro and
/// FIP instances that DeviceThread drives.
/// </summary>
internal unsafe partial class Module1
{
	/// <summary>
	/// Group 1 holds the name between the braces, so "{abc}" yields "abc"; only word characters
	/// match, and "{a b}" is left as plain text.
	/// </summary>
	static readonly Regex FieldMarker = new Regex(@"\{(\w+)\}");

	internal static string[] ConfigNames()
	{
		// A missing folder gives an empty list, so callers need not create the folder before
		// listing.
		if (!Directory.Exists(ConfigFolder))
			return new string[0];
		string[] names = Directory.GetFiles(ConfigFolder);
		// Only the bare file names are kept, and they are the names ConfigPath expects back.
		for (int i = 0; i < names.Length; i++)
			names[i] = Path.GetFileName(names[i]);
		Array.Sort(names, StringComparer.OrdinalIgnoreCase);
		return names;
	}

	internal static string ConfigPath(string name)
	{
		return Path.Combine(ConfigFolder, name);
	}

	/// <summary>
	/// A config line without its comment, split at its first '='; null when it is blank.
	/// </summary>
	static string[] ConfigLine(string line)
	{
		// Everything from the first '#' on is dropped, even inside a value, so "Page = a#b" reads
		// as Page with value "a".
		int hash = line.IndexOf('#');
		line = (hash < 0 ? line : line.Substring(0, hash)).Trim();
		if (line.Length == 0)
			return null;
		int eq = line.IndexOf('=');
		// "LED = 1 2 red x < 5" gives {"LED", "1 2 red x < 5"}; a line with no '=' gives {line,
		// null}, which ReadConfig rejects as unreadable.
		return eq < 0 ? new string[] { line, null } : new string[] { line.Substring(0, eq).Trim(), line.Substring(eq + 1).Trim() };
	}

	/// <summary>
	/// "X52 Pro" or "FIP" from the config's Type line.
	/// </summary>
	internal static string ConfigTypeName(string name)
	{
		// The first Type line wins; values other than "X52Pro" are returned unchanged, and a file
		// with no Type line gives "".
		foreach (string line in File.ReadAllLines(ConfigPath(name)))
		{
			string[] pair = ConfigLine(line);
			if (pair != null && pair[0] == "Type")
				return pair[1] == "X52Pro" ? "X52 Pro" : pair[1];
		}
		return "";
	}

	static FieldInfo FlightDataField(string name)
	{
		// Only public float or int fields qualify, and names match case-sensitively; an unknown
		// name or any other field type gives null.
		FieldInfo field = typeof(FlightData).GetField(name);
		return field != null && (field.FieldType == typeof(float) || field.FieldType == typeof(int)) ? field : null;
	}

	static float FieldValue(FlightData fd, string name)
	{
		// Callers pass only names already accepted by FlightDataField, which ReadConfig checks for
		// every marker and LED field.
		return Convert.ToSingle(FlightDataField(name).GetValue(fd));
	}

	/// <summary>
	/// The line with each {field} replaced by that FlightData value.
	/// </summary>
	static string Expand(string line, FlightData fd)
	{
		// Values get at most two decimals in the invariant culture: 3.14159 becomes "3.14", 2.0
		// becomes "2", and 1234.5 stays "1234.5".
		return FieldMarker.Replace(line, delegate(Match m) { return FieldValue(fd, m.Groups[1].Value).ToString("0.##", CultureInfo.InvariantCulture); });
	}

	static sbyte* NativeString(string text)
	{
		// Encoding.Default is the system ANSI code page; one extra byte is allocated for the
		// terminating zero, and the caller owns the block and frees it with delete.
		byte[] bytes = Encoding.Default.GetBytes(text);
		sbyte* str = (sbyte*)@new((uint)bytes.Length + 1);
		Marshal.Copy(bytes, 0, (IntPtr)str, bytes.Length);
		str[bytes.Length] = 0;
		return str;
	}

	static void FillVector(PointerVector* vector, List<IntPtr> items)
	{
		// The vector is sized for exactly items.Count entries and its owner word is set to its own
		// address.
		AllocateVector((std.VectorBase*)vector, (uint)items.Count);
		vector->Owner = (int)vector;
		foreach (IntPtr item in items)
		{
			*(int*)vector->Last = (int)item;
			// Each address is written as a 4-byte int at Last, which then moves on by 4, so
			// afterwards Last - First equals 4 × items.Count.
			vector->Last += 4;
		}
	}

	static int VectorCount(PointerVector* vector)
	{
		// The byte span divided by 4 gives the element count: 12 bytes means 3 pointers.
		return (vector->Last - vector->First) >> 2;
	}

	/// <summary>
	/// Deletes each element of a vector of pointers, then its storage.
	/// </summary>
	static void FreeElements(PointerVector* vector)
	{
		// Only the pointed-to blocks are deleted, not anything they point to, so FreeConfig frees
		// strings held inside elements before calling this.
		for (int item = vector->First; item != vector->Last; item += 4)
			delete((void*)*(int*)item);
		FreeVector((std.VectorBase*)vector);
	}

	static bool ParseLed(string value, List<IntPtr> leds)
	{
		// Expects six whitespace-separated tokens: red LED index, green LED index, colour,
		// FlightData field, '<' or '>', and a threshold, e.g. "1 2 amber F > 100".
		string[] parts = value.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		int red, green, color;
		float number;
		// "off" is index 0 and an unknown colour is -1, so both fail the "<= 0" test; colour names
		// and operators match case-sensitively.
		if (parts.Length != 6 || !int.TryParse(parts[0], out red) || !int.TryParse(parts[1], out green) || FlightDataField(parts[3]) == null
			|| (color = Array.IndexOf(new string[] { "off", "red", "green", "amber" }, parts[2])) <= 0 || parts[4] != "<" && parts[4] != ">"
			|| !float.TryParse(parts[5], NumberStyles.Float, CultureInfo.InvariantCulture, out number))
			return false;
		// The field name is stored as a native string; once added to leds, the condition is freed
		// by ReadConfig on a later error or by FreeConfig.
		LEDCondition* condition = (LEDCondition*)@new((uint)sizeof(LEDCondition));
		InitLed(&condition->Led, red, green);
		condition->Led.Color = color;
		condition->Field = (int)NativeString(parts[3]);
		condition->Op = parts[4][0];
		condition->Value = number;
		leds.Add((IntPtr)condition);
		return true;
	}

	static int[] ParseLayer(string value)
	{
		// The eight numbers follow FIPLayer's field order X, Y, W, H, FipX, FipY, FipW, FipH; any
		// other count or a non-integer gives null.
		string[] parts = value.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		int[] numbers = new int[8];
		for (int i = 0; i < numbers.Length; i++)
			if (parts.Length != numbers.Length || !int.TryParse(parts[i], out numbers[i]))
				return null;
		return numbers;
	}

	/// <summary>
	/// Reads a config file into a native X52ProConfig or FIPConfig. A line it cannot read gives
	/// null and an error that quotes it.
	/// </summary>
	internal static DeviceConfig* ReadConfig(string name, out string error)
	{
		// type stays null until a valid Type line, and every Page, LED or Layer test needs a set
		// type, so Type must come first and a second Type line is rejected.
		string type = null;
		List<string[]> pages = new List<string[]>();
		List<IntPtr> leds = new List<IntPtr>();
		List<List<int[]>> layers = new List<List<int[]>>();
		string[] lines = File.ReadAllLines(ConfigPath(name));
		error = null;
		// Parsing stops at the first line that fails.
		for (int i = 0; i < lines.Length && error == null; i++)
		{
			int[] layer;
			string[] pair = ConfigLine(lines[i]);
			if (pair == null)
				continue;
			// read begins as "this line has a value" and is cleared by any check that fails.
			bool read = pair[1] != null;
			if (read && pair[0] == "Type" && type == null && (pair[1] == "X52Pro" || pair[1] == "FIP"))
				type = pair[1];
			else if (read && type == "X52Pro" && pair[0] == "Page")
			{
				// Up to three '|'-separated display lines: "A {x}|B" gives two lines, and four
				// parts fail the length check.
				string[] page = pair[1].Split('|');
				foreach (Match m in FieldMarker.Matches(pair[1]))
					read &= FlightDataField(m.Groups[1].Value) != null;
				pages.Add(page);
				read &= page.Length <= 3;
			}
			else if (read && type == "X52Pro" && pair[0] == "LED")
				read = ParseLed(pair[1], leds);
			else if (read && type == "FIP" && pair[0] == "Page")
			{
				// Each FIP Page opens a new, empty layer list, so Layer lines attach to the latest
				// Page and pages and layers stay the same length.
				pages.Add(new string[] { pair[1] });
				layers.Add(new List<int[]>());
			}
			else if (read && type == "FIP" && pair[0] == "Layer" && layers.Count != 0 && (layer = ParseLayer(pair[1])) != null)
				layers[layers.Count - 1].Add(layer);
			else
				read = false;
			// The message quotes the 1-based line number and the raw line text.
			if (!read)
				error = "Cannot read line " + (i + 1) + " of the config \"" + name + "\":\n" + lines[i];
		}
		// An empty file or one with only comments ends up here.
		if (error == null && type == null)
			error = "The config \"" + name + "\" has no Type line (Type = X52Pro or Type = FIP).";
		if (error != null)
		{
			// At this point only LED conditions hold native memory; pages are still managed
			// strings.
			foreach (IntPtr led in leds)
			{
				delete((void*)((LEDCondition*)led)->Field);
				delete((void*)led);
			}
			return null;
		}
		List<IntPtr> items = new List<IntPtr>();
		DeviceConfig* config;
		if (type == "X52Pro")
		{
			X52ProConfig* x52 = (X52ProConfig*)@new((uint)sizeof(X52ProConfig));
			foreach (string[] page in pages)
			{
				X52ProPage* p = (X52ProPage*)@new((uint)sizeof(X52ProPage));
				// Line0 to Line2 are consecutive ints, so they are indexed as an array of up to
				// three string pointers.
				int* line = &p->Line0;
				for (int i = 0; i < page.Length; i++)
					line[i] = (int)NativeString(page[i]);
				items.Add((IntPtr)p);
			}
			FillVector(&x52->Pages, items);
			FillVector(&x52->Leds, leds);
			// The Type GUID is written through the base, where IsType reads it for both configs
			// and instances.
			config = &x52->Base;
			*(Guid*)&config->Type = DirectOutput.DeviceType_X52Pro;
		}
		else
		{
			FIPConfig* fip = (FIPConfig*)@new((uint)sizeof(FIPConfig));
			for (int i = 0; i < pages.Count; i++)
			{
				FIPPage* p = (FIPPage*)@new((uint)sizeof(FIPPage));
				List<IntPtr> pageLayers = new List<IntPtr>();
				// layers[i] belongs to pages[i], because each FIP Page line added one entry to
				// each list.
				foreach (int[] numbers in layers[i])
				{
					FIPLayer* layer = (FIPLayer*)@new((uint)sizeof(FIPLayer));
					// The eight ints are copied straight into the struct, matching its sequential
					// field order.
					Marshal.Copy(numbers, 0, (IntPtr)layer, 8);
					pageLayers.Add((IntPtr)layer);
				}
				FillVector(&p->Layers, pageLayers);
				p->Name = (int)NativeString(pages[i][0]);
				items.Add((IntPtr)p);
			}
			FillVector(&fip->Pages, items);
			config = &fip->Base;
			*(Guid*)&config->Type = DirectOutput.DeviceType_Fip;
		}
		// The settings map starts empty: its head node links to itself and is marked nil.
		int* map = (int*)&config->Settings;
		int head = (int)@new(72);
		*(int*)head = *(int*)(head + 4) = *(int*)(head + 8) = head;
		*(byte*)(head + 68) = 1;
		*(byte*)(head + 69) = 1;
		// Word 0 of the map holds its own address, word 6 the head node and word 7 the element
		// count, zero; FreeConfig deletes word 6 after DestroyDeviceConfig.
		map[0] = (int)map;
		map[6] = head;
		map[7] = 0;
		return config;
	}

	/// <summary>
	/// Frees inner strings first, then the vector elements and storage, then the config's own
	/// teardown, the settings head node and the config block.
	/// </summary>
	static void FreeConfig(DeviceConfig* config)
	{
		if (IsType(&config->Type, DirectOutput.DeviceType_X52Pro))
		{
			X52ProConfig* x52 = (X52ProConfig*)config;
			// Each X52 Pro page has three line pointers, deleted before FreeElements deletes the
			// page itself.
			for (int page = x52->Pages.First; page != x52->Pages.Last; page += 4)
				for (int line = 0; line < 3; line++)
					delete((void*)((int*)*(int*)page)[line]);
			for (int led = x52->Leds.First; led != x52->Leds.Last; led += 4)
				delete((void*)((LEDCondition*)*(int*)led)->Field);
			FreeElements(&x52->Pages);
			FreeElements(&x52->Leds);
		}
		else
		{
			FIPConfig* fip = (FIPConfig*)config;
			for (int page = fip->Pages.First; page != fip->Pages.Last; page += 4)
			{
				// A FIP page's layer vector and its layers are freed, then its name string, before
				// the page itself.
				FreeElements(&((FIPPage*)*(int*)page)->Layers);
				delete((void*)((FIPPage*)*(int*)page)->Name);
			}
			FreeElements(&fip->Pages);
		}
		DestroyDeviceConfig(config);
		delete((void*)((int*)&config->Settings)[6]);
		delete(config);
	}

	static bool IsType(_GUID* type, Guid other)
	{
		// The managed Guid is copied to a local so its address can be passed; a nonzero result
		// means equal.
		return GuidEquals(type, (_GUID*)&other) != 0;
	}

	/// <summary>
	/// A device instance for the DirectOutput device with the named config, or null and an error.
	/// </summary>
	internal static DeviceInstance* CreateInstance(IntPtr device, string configName, out string error)
	{
		Guid type;
		// The device type decides the instance kind and must match the config's Type line.
		DirectOutput.GetDeviceType(device, out type);
		DeviceConfig* config = ReadConfig(configName, out error);
		if (config == null)
			return null;
		// Configs are only X52Pro or FIP, so after this check the else branch below is reached
		// only for a FIP device.
		if (!IsType(&config->Type, type))
		{
			error = "The config \"" + configName + "\" is not for this device.";
			FreeConfig(config);
			return null;
		}
		DeviceInstance* instance;
		if (type == DirectOutput.DeviceType_X52Pro)
		{
			X52ProInstance* x52 = (X52ProInstance*)@new((uint)sizeof(X52ProInstance));
			// The instance owns the config from here, and DeleteInstance frees both.
			x52->Config = (int)config;
			instance = &x52->Base;
		}
		else
		{
			FIPInstance* fip = (FIPInstance*)@new((uint)sizeof(FIPInstance));
			fip->Config = (int)config;
			instance = &fip->Base;
		}
		instance->Device = (int)device;
		*(Guid*)&instance->Type = type;
		return instance;
	}

	internal static void DeleteInstance(DeviceInstance* dev)
	{
		// Word 6 is byte offset 24, where both X52ProInstance and FIPInstance keep their Config
		// pointer.
		FreeConfig((DeviceConfig*)((int*)dev)[6]);
		delete(dev);
	}

	/// <summary>
	/// Registers the page callback and hands soft button changes to the instance's button member.
	/// </summary>
	static void RegisterCallbacks(DeviceInstance* dev, DirectOutput.PageChangeCallback page)
	{
		// last holds the previous button mask for this registration; XOR picks the bits that
		// changed: last 0b0010 and mask 0b0110 report bit 2 as pressed, one call per changed bit.
		uint last = 0;
		DirectOutput.SoftButtonCallback buttons = delegate(IntPtr device, uint mask, IntPtr context)
		{
			for (int bit = 0; bit < 32; bit++)
				if (((mask ^ last) >> bit & 1) != 0)
					BaseInstanceSoftButton((DeviceInstance*)context, 1u << bit, (mask >> bit & 1) != 0);
			last = mask;
		};
		// The GCHandle keeps both delegates from being collected while DirectOutput holds them;
		// RemovePages frees it.
		dev->Callbacks = (int)(IntPtr)GCHandle.Alloc(new Delegate[] { page, buttons });
		DirectOutput.RegisterPageCallback((IntPtr)dev->Device, page, (IntPtr)dev);
		DirectOutput.RegisterSoftButtonCallback((IntPtr)dev->Device, buttons, (IntPtr)dev);
	}

	static void RemovePages(DeviceInstance* dev, int count)
	{
		// Both callbacks are unregistered before pages are removed and before the handle is freed,
		// so none can fire into a freed delegate.
		DirectOutput.RegisterPageCallback((IntPtr)dev->Device, null, IntPtr.Zero);
		DirectOutput.RegisterSoftButtonCallback((IntPtr)dev->Device, null, IntPtr.Zero);
		for (int page = 0; page < count; page++)
			DirectOutput.RemovePage((IntPtr)dev->Device, (uint)page);
		((GCHandle)(IntPtr)dev->Callbacks).Free();
	}

	static void AddPages(DeviceInstance* dev, int count)
	{
		for (int page = 0; page < count; page++)
			DirectOutput.AddPage((IntPtr)dev->Device, (uint)page, "Page " + (page + 1), page == 0 ? DirectOutput.FLAG_SET_AS_ACTIVE : 0);
	}

	internal static void InstanceInit(DeviceInstance* dev)
	{
		if (IsType(&dev->Type, DirectOutput.DeviceType_X52Pro))
		{
			RegisterCallbacks(dev, delegate(IntPtr device, uint page, bool activated, IntPtr context)
			{
				// The stored index is what X52ProUpdate reads to pick the page to draw.
				if (activated)
					((X52ProInstance*)context)->Page = (int)page;
			});
			AddPages(dev, VectorCount(&((X52ProConfig*)((X52ProInstance*)dev)->Config)->Pages));
		}
		else if (IsType(&dev->Type, DirectOutput.DeviceType_Fip))
		{
			FIPInstance* fip = (FIPInstance*)dev;
			FIPBitmap* bitmap = (FIPBitmap*)@new((uint)sizeof(FIPBitmap));
			// A 320x240, 24-bit bitmap matches the FIPBitmap pixel buffer that FIPUpdate fills row
			// by row.
			Bitmap image = new Bitmap(320, 240, PixelFormat.Format24bppRgb);
			InitBitmapRoot(&bitmap->BitmapRoot, image);
			InitGraphicsRoot(&bitmap->GraphicsRoot, Graphics.FromImage(image));
			fip->Bitmap = (int)bitmap;
			RegisterCallbacks(dev, delegate(IntPtr device, uint page, bool activated, IntPtr context)
			{
				if (activated)
					SetPage((FIPInstance*)context, (int)page);
			});
			AddPages(dev, (int)PagesSize((std.PageVector*)&((FIPConfig*)fip->Config)->Pages));
		}
		else
			BaseInstanceInit(dev);
	}

	internal static void InstanceShutdown(DeviceInstance* dev)
	{
		if (IsType(&dev->Type, DirectOutput.DeviceType_X52Pro))
			RemovePages(dev, VectorCount(&((X52ProConfig*)((X52ProInstance*)dev)->Config)->Pages));
		else if (IsType(&dev->Type, DirectOutput.DeviceType_Fip))
		{
			FIPInstance* fip = (FIPInstance*)dev;
			FIPBitmap* bitmap = (FIPBitmap*)fip->Bitmap;
			// Callbacks and pages go first; then the root slots are cleared and the GCHandles in
			// their first words are freed before the bitmap block is deleted.
			RemovePages(dev, (int)PagesSize((std.PageVector*)&((FIPConfig*)fip->Config)->Pages));
			ResetGraphicsRoot(&bitmap->GraphicsRoot, null);
			ResetBitmapRoot(&bitmap->BitmapRoot, null);
			((GCHandle)(IntPtr)(*(int*)&bitmap->GraphicsRoot)).Free();
			((GCHandle)(IntPtr)(*(int*)&bitmap->BitmapRoot)).Free();
			delete(bitmap);
		}
		else
			BaseInstanceShutdown(dev);
	}

	internal static void InstanceUpdate(DeviceInstance* dev, FlightData fd, Bitmap tex, double dt)
	{
		if (IsType(&dev->Type, DirectOutput.DeviceType_X52Pro))
			X52ProUpdate((X52ProInstance*)dev, fd);
		else if (IsType(&dev->Type, DirectOutput.DeviceType_Fip))
			FIPUpdate((FIPInstance*)dev, tex);
		else
			BaseInstanceUpdate(dev, fd, tex, dt);
	}

	/// <summary>
	/// Writes the active page's lines with their FlightData values, and sets each LED to its colour
	/// while its condition holds, else off.
	/// </summary>
	static void X52ProUpdate(X52ProInstance* x52, FlightData fd)
	{
		X52ProConfig* config = (X52ProConfig*)x52->Config;
		IntPtr device = (IntPtr)x52->Base.Device;
		uint page = (uint)x52->Page;
		// An out-of-range page, including a config with no pages, leaves text and LEDs untouched.
		if (page >= VectorCount(&config->Pages))
			return;
		X52ProPage* p = (X52ProPage*)*(int*)ElementAt((std.VectorBase*)&config->Pages, page);
		int* line = &p->Line0;
		for (uint i = 0; i < 3; i++)
			DirectOutput.SetString(device, page, i, line[i] == 0 ? "" : Expand(new string((sbyte*)line[i]), fd));
		// Each iterator is an 8-byte value kept in a long.
		long it, end;
		LedConditionsBegin((std.LedConditionVector*)&config->Leds, (std.LedConditionVectorIterator*)&it);
		LedConditionsEnd((std.LedConditionVector*)&config->Leds, (std.LedConditionVectorIterator*)&end);
		for (; LedConditionIteratorNotEqual((std.LedConditionVectorConstIterator*)&it, (std.LedConditionVectorConstIterator*)&end); AdvancePointerVectorIterator((std.X52ProPageVectorConstIterator*)&it, 1))
		{
			LEDCondition* condition = (LEDCondition*)*(int*)LedConditionIteratorDeref((std.LedConditionVectorIterator*)&it);
			float value = FieldValue(fd, new string((sbyte*)condition->Field));
			// The comparison is strict: with '<' and threshold 100, a value of exactly 100 turns
			// the LED off.
			bool holds = condition->Op == '<' ? value < condition->Value : value > condition->Value;
			int color = holds ? condition->Led.Color : 0;
			// Bit 0 of the colour drives the red LED and bit 1 the green one: amber 3 lights both,
			// red 1 only red, green 2 only green, 0 neither.
			DirectOutput.SetLed(device, page, (uint)condition->Led.Red, (uint)(color & 1));
			DirectOutput.SetLed(device, page, (uint)condition->Led.Green, (uint)(color >> 1));
		}
	}

	/// <summary>
	/// Draws the current page's layers of the cockpit texture (black elsewhere) and sends the image.
	/// </summary>
	static void FIPUpdate(FIPInstance* fip, Bitmap tex)
	{
		FIPConfig* config = (FIPConfig*)fip->Config;
		FIPBitmap* bitmap = (FIPBitmap*)fip->Bitmap;
		uint page = (uint)fip->Page;
		// This Graphics draws on the same Bitmap that RootedBitmap returns below.
		Graphics graphics = BitmapGraphics(bitmap);
		// Clearing first leaves the whole screen black when the page is out of range or no texture
		// is available.
		graphics.Clear(Color.Black);
		if (page < PagesSize((std.PageVector*)&config->Pages))
		{
			FIPPage* p = (FIPPage*)*(int*)PagesAt((std.PageVector*)&config->Pages, page);
			// One 16-byte block holds both iterators; word 1 of each is the current element
			// pointer, which moves 4 bytes per layer.
			std.LayerVectorIterator* it = (std.LayerVectorIterator*)@new(16);
			std.LayerVectorIterator* end = (std.LayerVectorIterator*)((byte*)it + 8);
			LayersBegin((std.LayerVector*)&p->Layers, it);
			LayersEnd((std.LayerVector*)&p->Layers, end);
			for (; tex != null && ((int*)it)[1] != ((int*)end)[1]; ((int*)it)[1] += 4)
			{
				FIPLayer* layer = (FIPLayer*)*(int*)((int*)it)[1];
				// The source rectangle of the texture is scaled into the destination rectangle on
				// the 320x240 screen.
				graphics.DrawImage(tex, new Rectangle(layer->FipX, layer->FipY, layer->FipW, layer->FipH), new Rectangle(layer->X, layer->Y, layer->W, layer->H), GraphicsUnit.Pixel);
			}
			delete(it);
		}
		graphics.Flush();
		Bitmap image = RootedBitmap(&bitmap->BitmapRoot);
		BitmapData data = image.LockBits(new Rectangle(0, 0, 320, 240), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
		// The device takes the rows bottom-up, as a DIB.
		for (int y = 0; y < 240; y++)
			memmove_s((byte*)bitmap + (239 - y) * 960, 960, (byte*)data.Scan0 + y * data.Stride, 960);
		image.UnlockBits(data);
		// 230400 = 320 × 240 × 3, the pixel part of FIPBitmap before its two root slots.
		byte[] pixels = new byte[230400];
		Marshal.Copy((IntPtr)bitmap, pixels, 0, pixels.Length);
		DirectOutput.SetImage((IntPtr)fip->Base.Device, page, 0, pixels);
	}
}
