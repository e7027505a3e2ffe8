/*
 * Drives the main window's settings and config handling through its controls in a fresh harness
 * folder. Settings are expected back after a Close and a new Start. Configs are files under
 * Configs, named after the config, and the device list follows devices.txt.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TormeLix;
using Xunit;

public class MainWindowTests : Harness
{
	[Fact]
	public void FalconSettingsAreKeptAcrossAClose()
	{
		MainForm form = Start();
		ComboBox type = Find<ComboBox>(form, "FalconType");
		// In a fresh folder the type is BMS4 and auto-launch is off, so the path box is disabled.
		Assert.Equal("BMS4", type.Text);
		Assert.False(Find<CheckBox>(form, "AutoLaunch").Checked || Find<TextBox>(form, "FalconPath").Enabled);
		type.SelectedIndex = 2;
		// Type 2 fills in "-g5" as its parameters.
		Assert.Equal("-g5", Find<TextBox>(form, "FalconParameters").Text);
		Find<CheckBox>(form, "AutoLaunch").Checked = true;
		Assert.True(Find<TextBox>(form, "FalconPath").Enabled && Find<Button>(form, "FalconBrowseButton").Enabled);
		Find<TextBox>(form, "FalconPath").Text = "/opt/falcon/Falcon.exe";
		Find<CheckBox>(form, "WaitForFalcon").Checked = true;
		// Type 3 shows an empty path, so the path is kept for each type. Switching back to type 2
		// before closing is what brings the saved path back after the restart.
		type.SelectedIndex = 3;
		Assert.Equal("", Find<TextBox>(form, "FalconPath").Text);
		type.SelectedIndex = 2;
		form.Close();

		form = Start();
		Assert.Equal("BMS3 / OpenFalcon", Find<ComboBox>(form, "FalconType").Text);
		Assert.Equal("/opt/falcon/Falcon.exe", Find<TextBox>(form, "FalconPath").Text);
		Assert.Equal("-g5", Find<TextBox>(form, "FalconParameters").Text);
		Assert.True(Find<CheckBox>(form, "AutoLaunch").Checked && Find<TextBox>(form, "FalconPath").Enabled);
		Assert.True(Find<CheckBox>(form, "WaitForFalcon").Checked);
	}

	[Fact]
	public void ConfigIsMadeEditedAndDeleted()
	{
		MainForm form = Start();
		Find<Button>(form, "NewConfigButton").PerformClick();
		NewConfigForm create = Application.OpenForms.OfType<NewConfigForm>().Single();
		create.ConfigName.Text = "Mine";
		// Type index 1 is FIP, and the new file holds only its Type line.
		create.ConfigType.SelectedIndex = 1;
		create.OKButton.PerformClick();
		Assert.Equal("Type = FIP", File.ReadAllText("Configs/Mine").Trim());
		ListBox configs = Find<ListBox>(form, "ConfigListBox");
		configs.SelectedItem = "Mine";
		Assert.Equal("FIP", Find<Label>(form, "ConfigType").Text);
		Assert.True(Find<Button>(form, "EditConfigButton").Enabled);

		Find<Button>(form, "EditConfigButton").PerformClick();
		EditConfigForm edit = Application.OpenForms.OfType<EditConfigForm>().Single();
		// Apply is enabled by an edit and disabled again once the edit is applied. Closing with an
		// unapplied edit leaves the file as last applied.
		Assert.False(edit.ApplyButton.Enabled);
		edit.ConfigText.Text = "Type = FIP\nPage = One\n";
		Assert.True(edit.ApplyButton.Enabled);
		edit.ApplyButton.PerformClick();
		Assert.False(edit.ApplyButton.Enabled);
		Assert.Contains("Page = One", File.ReadAllText("Configs/Mine"));
		edit.ConfigText.Text = "Type = X52Pro\n";
		edit.Close();
		Assert.Contains("Page = One", File.ReadAllText("Configs/Mine"));

		// Delete asks for confirmation, and Answer presses Yes. The file and the list item must be
		// gone afterwards, and Edit disabled.
		Harness.Answer("Yes", () => Find<Button>(form, "DeleteConfigButton").PerformClick());
		Assert.False(File.Exists("Configs/Mine"));
		Assert.DoesNotContain("Mine", configs.Items.Cast<string>());
		Assert.False(Find<Button>(form, "EditConfigButton").Enabled);
	}

	[Fact]
	public void NewConfigRefusesAnEmptyOrExistingName()
	{
		MainForm form = Start();
		Find<Button>(form, "NewConfigButton").PerformClick();
		NewConfigForm create = Application.OpenForms.OfType<NewConfigForm>().Single();
		// Both refusals show a message box and keep the dialog open. The sample's file still reads
		// FIP, so choosing type 0 did not overwrite it.
		Assert.Contains("enter a name", Harness.Answer("OK", () => create.OKButton.PerformClick()));
		create.ConfigName.Text = "Sample FIP";
		create.ConfigType.SelectedIndex = 0;
		Assert.Contains("already exists", Harness.Answer("OK", () => create.OKButton.PerformClick()));
		Assert.Contains("Type = FIP", File.ReadAllText("Configs/Sample FIP"));
		Assert.True(create.Visible);
	}

	[Fact]
	public void StartupConfigChosenForADeviceIsKept()
	{
		MainForm form = Start();
		ListBox devices = Find<ListBox>(form, "InstanceListBox");
		// Items are the device name and its GUID in devices.txt order. The config box offers only
		// configs of the selected device's type.
		Assert.Equal(new[] { "X52 Pro " + X52Pro, "FIP " + Fip }, devices.Items.Cast<string>());
		devices.SelectedIndex = 0;
		ComboBox selected = Find<ComboBox>(form, "SelectedConfig");
		Assert.Equal("X52 Pro", Find<Label>(form, "DeviceText").Text);
		Assert.Equal(X52Pro, Find<TextBox>(form, "GuidText").Text);
		Assert.Equal(new[] { "Sample X52 Pro" }, selected.Items.Cast<string>());
		Assert.True(selected.Enabled);
		selected.SelectedIndex = 0;
		form.Close();

		form = Start();
		Find<ListBox>(form, "InstanceListBox").SelectedIndex = 0;
		// The chosen config is remembered for each device: the X52 Pro has it again, and the FIP,
		// never given one, has none selected.
		Assert.Equal("Sample X52 Pro", Find<ComboBox>(form, "SelectedConfig").SelectedItem);
		Find<ListBox>(form, "InstanceListBox").SelectedIndex = 1;
		Assert.Equal(new[] { "Sample FIP" }, Find<ComboBox>(form, "SelectedConfig").Items.Cast<string>());
		Assert.Null(Find<ComboBox>(form, "SelectedConfig").SelectedItem);
	}

	[Fact]
	public void RestartDirectOutputListsWhatItReports()
	{
		MainForm form = Start();
		// After devices.txt is rewritten, Restart is expected to list only what DirectOutput now
		// reports.
		File.WriteAllText(Path.Combine(DirectOutputDir, "devices.txt"), "FIP " + Fip + "\n");
		Find<Button>(form, "RestartServiceButton").PerformClick();
		Assert.Equal(new[] { "FIP " + Fip }, Find<ListBox>(form, "InstanceListBox").Items.Cast<string>());
	}
}
