/*
 * A fresh main window shows with the expected title and an enabled Start button, whose '&' marks S
 * as its access key.
 */
using System.Windows.Forms;
using TormeLix;
using Xunit;

public class StartTests : Harness
{
	[Fact]
	public void MainWindowShowsTitleAndStartButton()
	{
		MainForm form = Start();
		Assert.True(form.Visible);
		Assert.Equal("Belrivex's Falcon 4 to Saitek Utility 2.2", form.Text);
		Button start = Find<Button>(form, "StartButton");
		Assert.True(start.Visible && start.Enabled);
		Assert.Equal("&Start", start.Text);
	}
}
