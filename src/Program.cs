/*
 * Holds the program's shared state and its start-up and shutdown steps. Settings are read from and
 * written to a key = value text file, DirectOutput is initialised with a device-change callback
 * that refreshes the main form's list, and StartDevices builds one instance for each device with a
 * startup config and hands them to a FalconThread. Config holds the settings, Falcon the running
 * thread, and Form the window that gets updates. StopDevices runs before a service restart and
 * before Deinitialize, so instances are shut down while DirectOutput is still available.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Windows.Forms;
using F4SharedMem;
using TormeLix;

internal unsafe partial class Module1
{
	// The settings file and the Configs folder are relative to the current directory.
	internal const string SettingsFile = "Settings.txt";
	internal const string ConfigFolder = "Configs";
	internal const string DirectOutputService = "Saitek DirectOutput";

	internal static FalconConfig Config = new FalconConfig();
	internal static MainForm Form;
	internal static FalconThread Falcon;
	/// <summary>
	/// Kept in a static field so the delegate is not collected while DirectOutput holds it.
	/// </summary>
	static DirectOutput.DeviceChangeCallback DeviceChanged;

	[STAThread]
	internal static void Main()
	{
		// The C++/CLI module start-up: the native and per-process initialisation stages.
		CrtImplementationDetails.LanguageSupport languageSupport;
		LanguageSupportInit(&languageSupport);
		LanguageSupportInitialize(&languageSupport);
		LanguageSupportDestroy(&languageSupport);
		Application.EnableVisualStyles();
		Application.SetCompatibleTextRenderingDefault(false);
		// Application.Run blocks until the main form closes.
		Application.Run(new MainForm());
	}

	/// <summary>
	/// Reads the settings file into a new FalconConfig; what it lacks keeps FalconConfig's defaults.
	/// </summary>
	internal static FalconConfig LoadSettings()
	{
		FalconConfig config = new FalconConfig();
		if (!File.Exists(SettingsFile))
			return config;
		foreach (string line in File.ReadAllLines(SettingsFile))
		{
			// Lines without '=' are skipped, and unknown keys are ignored.
			int eq = line.IndexOf('=');
			if (eq < 0)
				continue;
			string key = line.Substring(0, eq).Trim();
			string value = line.Substring(eq + 1).Trim();
			// The key is split at its first '.' only: "Path.3" gives {"Path", "3"}.
			string[] parts = key.Split(new char[] { '.' }, 2);
			FalconDataFormats format;
			if (key == "FalconType")
				config.FalconType = (FalconDataFormats)Enum.Parse(typeof(FalconDataFormats), value);
			else if (key == "WaitForFalcon")
				config.WaitForFalcon = bool.Parse(value);
			else if (key == "AutoLaunch")
				config.AutoLaunch = bool.Parse(value);
			else if (parts.Length == 2 && parts[0] == "Startup")
				config.StartupConfigs[parts[1]] = new List<string>(value.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries));
			else if (parts.Length == 2 && (parts[0] == "Path" || parts[0] == "Parameters") && Enum.TryParse(parts[1], out format))
				(parts[0] == "Path" ? config.FalconPaths : config.FalconParameters)[format] = value;
		}
		return config;
	}

	internal static void SaveSettings(FalconConfig config)
	{
		List<string> lines = new List<string>();
		// Enums are written as integers and bools as True or False, which LoadSettings reads back;
		// the file is overwritten each time.
		lines.Add("FalconType = " + (int)config.FalconType);
		lines.Add("WaitForFalcon = " + config.WaitForFalcon);
		lines.Add("AutoLaunch = " + config.AutoLaunch);
		foreach (KeyValuePair<FalconDataFormats, string> path in config.FalconPaths)
			lines.Add("Path." + (int)path.Key + " = " + path.Value);
		foreach (KeyValuePair<FalconDataFormats, string> parameters in config.FalconParameters)
			lines.Add("Parameters." + (int)parameters.Key + " = " + parameters.Value);
		foreach (KeyValuePair<string, List<string>> startup in config.StartupConfigs)
			lines.Add("Startup." + startup.Key + " = " + string.Join("|", startup.Value.ToArray()));
		File.WriteAllLines(SettingsFile, lines.ToArray());
	}

	internal static void InitDirectOutput(MainForm form)
	{
		Form = form;
		DirectOutput.Initialize("Belrivex's Falcon 4 to Saitek Utility");
		DeviceChanged = delegate(IntPtr device, bool added, IntPtr context)
		{
			// The callback may come on another thread, so the list refresh is posted to the form's
			// thread, and nothing is posted before the handle exists or after CloseProgram clears
			// Form.
			if (Form != null && Form.IsHandleCreated)
				Form.BeginInvoke(new EventHandler(Form.InstanceListBox_Update), Form, EventArgs.Empty);
		};
		DirectOutput.RegisterDeviceCallback(DeviceChanged, IntPtr.Zero);
	}

	/// <summary>
	/// The devices DirectOutput reports now, by instance GUID, with their types.
	/// </summary>
	internal static List<KeyValuePair<IntPtr, Guid>> Devices()
	{
		List<IntPtr> handles = new List<IntPtr>();
		// Handles are collected first; devices whose instance GUID cannot be read are dropped.
		DirectOutput.Enumerate(delegate(IntPtr device, IntPtr context) { handles.Add(device); }, IntPtr.Zero);
		List<KeyValuePair<IntPtr, Guid>> devices = new List<KeyValuePair<IntPtr, Guid>>();
		foreach (IntPtr device in handles)
		{
			Guid instance;
			if (DirectOutput.GetDeviceInstance(device, out instance) == DirectOutput.S_OK)
				devices.Add(new KeyValuePair<IntPtr, Guid>(device, instance));
		}
		return devices;
	}

	internal static string DeviceTypeName(IntPtr device)
	{
		Guid type;
		DirectOutput.GetDeviceType(device, out type);
		// Types other than X52 Pro and FIP are shown as their GUID string.
		return type == DirectOutput.DeviceType_X52Pro ? "X52 Pro" : type == DirectOutput.DeviceType_Fip ? "FIP" : type.ToString();
	}

	internal static void RestartDirectOutputService()
	{
		// Instances are stopped before the service goes down; each wait allows 30 seconds and
		// WaitForStatus throws on timeout.
		StopDevices();
		using (ServiceController service = new ServiceController(DirectOutputService))
		{
			service.Stop();
			service.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30));
			service.Start();
			service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
		}
		if (Form != null)
			Form.InstanceListBox_Update(Form, EventArgs.Empty);
	}

	internal static void CloseProgram()
	{
		// Devices stop before Deinitialize, and Form is cleared so a late device callback posts
		// nothing.
		StopDevices();
		DirectOutput.Deinitialize();
		Form = null;
		SaveSettings(Config);
	}

	/// <summary>
	/// Launches Falcon when AutoLaunch is on, then drives each detected device that has a readable
	/// startup config. Returns whether a FalconThread runs.
	/// </summary>
	internal static bool StartDevices()
	{
		string path, parameters;
		// Falcon starts only with AutoLaunch on and a non-empty path for the chosen type; missing
		// parameters become "".
		if (Config.AutoLaunch && Config.FalconPaths.TryGetValue(Config.FalconType, out path) && path.Length != 0)
		{
			Config.FalconParameters.TryGetValue(Config.FalconType, out parameters);
			Process.Start(path, parameters ?? "");
		}
		List<IntPtr> instances = new List<IntPtr>();
		foreach (KeyValuePair<IntPtr, Guid> device in Devices())
		{
			List<string> startup;
			// Startup configs are keyed by the device's instance GUID string, and only the first
			// config in the list is used.
			if (!Config.StartupConfigs.TryGetValue(device.Value.ToString(), out startup) || startup.Count == 0)
				continue;
			string error;
			DeviceInstance* instance = CreateInstance(device.Key, startup[0], out error);
			if (instance == null)
				MessageBox.Show(error, "Config " + startup[0], MessageBoxButtons.OK, MessageBoxIcon.Error);
			else
				instances.Add((IntPtr)instance);
		}
		// With no usable instance, no FalconThread starts and Falcon keeps its previous value.
		if (instances.Count == 0)
			return false;
		Falcon = new FalconThread(Config.FalconType, Config.WaitForFalcon, instances);
		return true;
	}

	internal static void StopDevices()
	{
		// Stop waits for the reader and device threads; afterwards Falcon is null, and with no
		// thread running this does nothing.
		if (Falcon != null)
			Falcon.Stop();
		Falcon = null;
	}

	/// <summary>
	/// Degrees to radians.
	/// </summary>
	internal static float ToRadians(float degrees)
	{
		return (float)ToRadians((double)degrees);
	}

	/// <summary>
	/// Seconds since the clock was set.
	/// </summary>
	internal static double GetClockElapsedSeconds(Clock* c)
	{
		timeval now;
		gettimeofday(&now, 0);
		// Set at 10 s 900000 µs, now 12 s 100000 µs: 2 + (-800000 / 1e6) = 1.2 s; the seconds
		// absorb a negative microsecond difference.
		return now.tv_sec - c->tv_sec + (now.tv_usec - c->tv_usec) / 1000000.0;
	}

	/// <summary>
	/// Copies a DrawingToolbox: each of its six slots gets its own handle to the same object.
	/// </summary>
	internal static DrawingToolbox* CopyDrawingToolbox(DrawingToolbox* toolbox, DrawingToolbox* other)
	{
		BrushesRootInit(&toolbox->Brushes, BrushesRootGet(&other->Brushes));
		PensRootInit(&toolbox->Pens, PensRootGet(&other->Pens));
		FontsRootInit(&toolbox->Fonts, FontsRootGet(&other->Fonts));
		// The last three slots are first initialised empty and then assigned the other toolbox's
		// object.
		GraphicsRootAssign(GraphicsRootInit(&toolbox->Graphics), GraphicsRootGet(&other->Graphics));
		PointsRootAssign(PointsRootInit(&toolbox->Points), PointsRootGet(&other->Points));
		PointFsRootAssign(PointFsRootInit(&toolbox->PointFs), PointFsRootGet(&other->PointFs));
		return toolbox;
	}

	/// <summary>
	/// Tears a DrawingToolbox down: frees the handles of its six slots.
	/// </summary>
	internal static void DestroyDrawingToolbox(DrawingToolbox* toolbox)
	{
		BrushesRootFree(&toolbox->Brushes);
		PensRootFree(&toolbox->Pens);
		FontsRootFree(&toolbox->Fonts);
		GraphicsRootFree(&toolbox->Graphics);
		PointsRootFree(&toolbox->Points);
		PointFsRootFree(&toolbox->PointFs);
	}
}
