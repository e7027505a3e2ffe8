/*
 * Base for the window tests: each instance builds a fresh temporary folder and deletes it again on
 * Dispose. Configs and devices.txt are copied there, and DIRECTOUTPUT_DIR and FALCON_SHARED_MEMORY
 * are set to point at it. The folder is made the working directory, so relative paths like
 * "Configs/Mine" resolve inside it. Tests find controls by name, poll with WaitFor while pumping
 * messages, and read device state files. Parallel runs are off because environment variables and
 * the current directory are shared by the whole process.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using F4SharedMem;
using TormeLix;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the program in a folder of its own: Configs copied from the build, a DirectOutput folder
/// with the shipped devices.txt, and an empty shared-memory folder for Falcon's files.
/// </summary>
public class Harness : IDisposable
{
	/// <summary>
	/// GUIDs of the two devices in the shipped devices.txt; State, Pixel and the ".in" files build
	/// their names from them.
	/// </summary>
	public const string X52Pro = "6f1d2b61-d5a0-11cf-bfc7-444553540001";
	public const string Fip = "6f1d2b61-d5a0-11cf-bfc7-444553540002";
	/// <summary>
	/// A new GUID for each test instance keeps folders from ever colliding, even with one left
	/// behind.
	/// </summary>
	public readonly string Dir = Path.Combine(Path.GetTempPath(), "falcon-test-" + Guid.NewGuid().ToString("N"));
	public string DirectOutputDir { get { return Path.Combine(Dir, "DirectOutput"); } }
	public string SharedDir { get { return Path.Combine(Dir, "shm"); } }

	public Harness()
	{
		string build = AppDomain.CurrentDomain.BaseDirectory;
		Directory.CreateDirectory(Path.Combine(Dir, "Configs"));
		Directory.CreateDirectory(DirectOutputDir);
		Directory.CreateDirectory(SharedDir);
		foreach (string file in Directory.GetFiles(Path.Combine(build, "Configs")))
			File.Copy(file, Path.Combine(Dir, "Configs", Path.GetFileName(file)));
		File.Copy(Path.Combine(build, "DirectOutput", "devices.txt"), Path.Combine(DirectOutputDir, "devices.txt"));
		Environment.SetEnvironmentVariable("DIRECTOUTPUT_DIR", DirectOutputDir);
		Environment.SetEnvironmentVariable("FALCON_SHARED_MEMORY", SharedDir);
		Environment.CurrentDirectory = Dir;
	}

	/// <summary>
	/// The main window as Module1.Main builds it, shown.
	/// </summary>
	public MainForm Start()
	{
		MainForm form = new MainForm();
		form.Show();
		Application.DoEvents();
		return form;
	}

	public static T Find<T>(Form form, string name) where T : Control
	{
		// Searches child controls at any depth. A missing name throws IndexOutOfRangeException,
		// and a control of another type fails the cast.
		return (T)form.Controls.Find(name, true)[0];
	}

	public static bool WaitFor(Func<bool> condition, int ms = 10000)
	{
		// Checks every 50 ms, pumping messages first so the form's timers and handlers run. One
		// last check after the deadline gives the result.
		for (DateTime end = DateTime.Now.AddMilliseconds(ms); DateTime.Now < end; Thread.Sleep(50))
		{
			Application.DoEvents();
			if (condition())
				return true;
		}
		return condition();
	}

	public string State(string device)
	{
		string path = Path.Combine(DirectOutputDir, device + ".txt");
		// A missing file reads as empty, so Contains fails and DoesNotContain passes before the
		// device is first written.
		try { return File.ReadAllText(path); } catch (IOException) { return ""; }
	}

	public void WriteFlight(FlightData fd)
	{
		File.WriteAllBytes(Path.Combine(SharedDir, "FalconSharedMemoryArea"), fd.ToBytes());
	}

	/// <summary>
	/// Runs the action, pressing the button of the message box it shows; returns the box's text.
	/// </summary>
	public static string Answer(string button, Action action)
	{
		// The message box is modal, so action blocks inside the box's message loop. The Timer
		// ticks every 100 ms on that loop, finds the box by its type name, joins its private
		// string fields as the text, and clicks the button whose label matches once '&' is
		// removed. If no box appears, text stays null.
		string text = null;
		System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
		timer.Interval = 100;
		timer.Tick += delegate
		{
			Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name.Contains("MessageBox"));
			if (box == null)
				return;
			timer.Stop();
			text = string.Join("\n", box.GetType().GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
				.Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(box)).Where(s => s != null));
			box.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick();
		};
		timer.Start();
		action();
		timer.Stop();
		return text;
	}

	public void Dispose()
	{
		foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
			form.Close();
		Application.DoEvents();
		// The process moves out of Dir first, so the folder it deletes is not its own working
		// directory.
		Environment.CurrentDirectory = Path.GetTempPath();
		Directory.Delete(Dir, true);
	}
}
