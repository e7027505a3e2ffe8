/*
 * Runs the program against files in the harness folder and checks what reaches the devices. Falcon
 * data goes in as files in the shared-memory folder. The tests read back what lands in the
 * DirectOutput folder: a "<guid>.txt" state text for each device and "<guid>-<page>.png" images
 * for the FIP. Writing "page 1" to a "<guid>.in" file is expected to change the page shown. Most
 * tests go through the main window; two call Module1 directly to reach config reading and page
 * setting.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using F4SharedMem;
using TormeLix;
using Xunit;

public class DeviceTests : Harness
{
	/// <summary>
	/// Device 0 is the X52 Pro and 1 the FIP, in the order of the shipped devices.txt. The config
	/// is chosen by name, and the method presses Start last, once all three choices are set.
	/// </summary>
	MainForm StartWith(int device, string config, bool waitForFalcon = false)
	{
		MainForm form = Start();
		Find<ListBox>(form, "InstanceListBox").SelectedIndex = device;
		Find<ComboBox>(form, "SelectedConfig").SelectedItem = config;
		Find<CheckBox>(form, "WaitForFalcon").Checked = waitForFalcon;
		Find<Button>(form, "StartButton").PerformClick();
		return form;
	}

	void WriteTexture(Color left, Color right)
	{
		// The top-left 600-pixel square gets the left colour and the square beside it the right
		// colour; the lower half stays transparent.
		using (Bitmap tex = new Bitmap(1200, 1200))
		using (Graphics g = Graphics.FromImage(tex))
		{
			g.FillRectangle(new SolidBrush(left), 0, 0, 600, 600);
			g.FillRectangle(new SolidBrush(right), 600, 0, 600, 600);
			tex.Save(Path.Combine(SharedDir, "FalconTexturesSharedMemoryArea"), ImageFormat.Png);
		}
	}

	Color Pixel(int page, int x, int y)
	{
		try
		{
			// The bytes are read first and the Bitmap is built over a MemoryStream, so the page
			// file is not kept open while the program rewrites it. A missing or half-written file
			// gives Color.Empty, whose ARGB of 0 matches none of the colours polled for.
			using (Bitmap image = new Bitmap(new MemoryStream(File.ReadAllBytes(Path.Combine(DirectOutputDir, Fip + "-" + page + ".png")))))
				return image.GetPixel(x, y);
		}
		catch (IOException) { return Color.Empty; }
		catch (System.ArgumentException) { return Color.Empty; }
	}

	[Fact]
	public void X52ProShowsFlightValuesAndLeds()
	{
		WriteFlight(new FlightData { kias = 123, z = -4500, currentHeading = 270, gearPos = 1 });
		MainForm form = StartWith(0, "Sample X52 Pro");
		Assert.False(Find<Button>(form, "StartButton").Enabled);
		Assert.True(WaitFor(() => State(X52Pro).Contains("line 0 = SPD 123 kt") && State(X52Pro).Contains("led 18 =")));
		Assert.Contains("line 1 = ALT -4500", State(X52Pro));
		Assert.Contains("line 2 = HDG 270", State(X52Pro));
		Assert.Contains("led 1 = 0", State(X52Pro));
		Assert.Contains("led 2 = 1", State(X52Pro));
		WriteFlight(new FlightData { kias = 350, gearPos = 0 });
		Assert.True(WaitFor(() => State(X52Pro).Contains("led 2 = 0") && State(X52Pro).Contains("led 17 = 1") && State(X52Pro).Contains("led 18 = 1")));
		File.WriteAllText(Path.Combine(DirectOutputDir, X52Pro + ".in"), "page 1\n");
		Assert.True(WaitFor(() => State(X52Pro).Contains("line 0 = FUEL 0")));
		form.Close();
		// Closing the form is expected to clear every line from the device.
		Assert.DoesNotContain("line 0", State(X52Pro));
	}

	[Fact]
	public void WaitForFalconLeavesTheDeviceAloneUntilFalconRuns()
	{
		StartWith(0, "Sample X52 Pro", true);
		// Sleeping a second and then pumping messages gives the program time to act. With no
		// flight data yet, "page 0" must still be absent.
		Thread.Sleep(1000);
		Application.DoEvents();
		Assert.DoesNotContain("page 0", State(X52Pro));
		WriteFlight(new FlightData { kias = 200 });
		Assert.True(WaitFor(() => State(X52Pro).Contains("line 0 = SPD 200 kt")));
	}

	[Fact]
	public void ConfigWithAnUnreadableLineIsRefusedWithItsText()
	{
		File.WriteAllText("Configs/Broken", "Type = X52Pro\nPage = {kias}\nLED = 1 2 purple kias > 3\n");
		MainForm form = Start();
		Find<ListBox>(form, "InstanceListBox").SelectedIndex = 0;
		Find<ComboBox>(form, "SelectedConfig").SelectedItem = "Broken";
		// Start is expected to show a message box, which Answer closes with OK. The box must name
		// the line number and quote the unreadable line, and Start must be usable again.
		string message = Answer("OK", () => Find<Button>(form, "StartButton").PerformClick());
		Assert.Contains("line 3", message);
		Assert.Contains("LED = 1 2 purple kias > 3", message);
		Assert.True(Find<Button>(form, "StartButton").Enabled);
		Assert.DoesNotContain("page 0", State(X52Pro));
	}

	[Fact]
	public void FipShowsTheTextureOnItsPages()
	{
		WriteFlight(new FlightData());
		WriteTexture(Color.Red, Color.Blue);
		StartWith(1, "Sample FIP");
		// With the Sample FIP config, (160,120) on page 0 is expected to show the texture's left
		// colour and (20,120) black. Page 1 is expected to show the right colour there.
		Assert.True(WaitFor(() => Pixel(0, 160, 120).ToArgb() == Color.Red.ToArgb()));
		Assert.Equal(Color.Black.ToArgb(), Pixel(0, 20, 120).ToArgb());
		WriteTexture(Color.Lime, Color.Blue);
		Assert.True(WaitFor(() => Pixel(0, 160, 120).ToArgb() == Color.Lime.ToArgb()));
		File.WriteAllText(Path.Combine(DirectOutputDir, Fip + ".in"), "page 1\n");
		Assert.True(WaitFor(() => Pixel(1, 160, 120).ToArgb() == Color.Blue.ToArgb()));
	}

	[Fact]
	public unsafe void FipPageOutOfRangeIsIgnored()
	{
		Start();
		string error;
		// The instance returned is used as an FIPInstance, and its Base is what DeleteInstance
		// takes back.
		FIPInstance* fip = (FIPInstance*)Module1.CreateInstance(Module1.Devices()[1].Key, "Sample FIP", out error);
		Module1.SetPage(fip, 1);
		Assert.Equal(1, fip->Page);
		// Page 1 is accepted, but page 2 is out of range for the sample config and leaves Page at
		// 1.
		Module1.SetPage(fip, 2);
		Assert.Equal(1, fip->Page);
		Module1.DeleteInstance(&fip->Base);
	}

	/// <summary>
	/// Each case pairs config text with a piece the error message must contain, either the
	/// offending text or its line number. ReadConfig returns null when it refuses a config.
	/// </summary>
	[Theory]
	[InlineData("# nothing but a comment\n", "no Type line")]
	[InlineData("Type = FIP\nLayer = 0 0 1 1 0 0 1 1\n", "Layer = 0 0 1 1 0 0 1 1")]
	[InlineData("Type = FIP\nPage = A\nLayer = 0 0 1 1\n", "line 3")]
	[InlineData("Type = X52Pro\nPage = {nosuchfield}\n", "{nosuchfield}")]
	[InlineData("Type = X52Pro\nPage = a|b|c|d\n", "a|b|c|d")]
	[InlineData("Type = X52Pro\nLED = 1 2 red kias = 3\n", "kias = 3")]
	public unsafe void UnreadableConfigsAreRefused(string text, string quoted)
	{
		File.WriteAllText("Configs/Bad", text);
		string error;
		Assert.True(Module1.ReadConfig("Bad", out error) == null);
		Assert.Contains(quoted, error);
	}
}
