/*
 * Keeps the window's controls and a shared settings object, Module1.Config, in step: Load fills
 * the object from Module1.LoadSettings, and each later handler writes its control's value straight
 * back into it. The device list, the config list and the Falcon fields are each filled from
 * Module1 and refreshed again when the mouse enters a list. Two arrays run in step with on-screen
 * lists, so an item's position in the list is its index into the array: Devices for
 * InstanceListBox and FalconFormats for FalconType.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Timers;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Diagnostics;
using F4SharedMem;

namespace TormeLix
{
	/// <summary>
	/// The main controller class of the whole program.
	/// </summary>
	public partial class MainForm : Form
	{
		/// <summary>
		/// If building the controls throws, the partly built form is disposed before the exception
		/// is rethrown.
		/// </summary>
		public MainForm()
		{
			try
			{
				InitializeComponent();
			}
			catch
			{
				base.Dispose(true);
				throw;
			}
		}
		
		/// <summary>
		/// After the service restarts, Start is enabled again, because a successful start will have
		/// disabled it.
		/// </summary>
		private void RestartServiceButton_Click(object sender, EventArgs e)
		{
			Module1.RestartDirectOutputService();
			StartButton.Enabled = true;
		}
		// FalconType's entries, in order.
		static readonly FalconDataFormats[] FalconFormats = { FalconDataFormats.AlliedForce, FalconDataFormats.BMS2, FalconDataFormats.BMS3, FalconDataFormats.BMS4, FalconDataFormats.FreeFalcon5 };
		/// <summary>
		/// Filled by InstanceListBox_Update in the same order as InstanceListBox's items.
		/// InstanceListBox_SelectedIndexChanged reads it by list position, so the array and the
		/// list must be refilled together.
		/// </summary>
		List<KeyValuePair<IntPtr, Guid>> Devices = new List<KeyValuePair<IntPtr, Guid>>();

		private void MainForm_Load(object sender, EventArgs e)
		{
			// This must run first, because every later step and handler reads or writes
			// Module1.Config.
			Module1.Config = Module1.LoadSettings();
			Module1.InitDirectOutput(this);
			InstanceListBox_Update(sender, e);
			ConfigListBox_Update(sender, e);
			WaitForFalcon.Checked = Module1.Config.WaitForFalcon;
			AutoLaunch.Checked = Module1.Config.AutoLaunch;
			// Called directly so the Falcon path controls match the setting even if assigning
			// Checked raised no event.
			AutoLaunch_CheckedChanged(sender, e);
			// Setting the index raises FalconType_SelectedIndexChanged, which fills the path and
			// parameter boxes. A stored type missing from FalconFormats makes IndexOf return -1.
			FalconType.SelectedIndex = Array.IndexOf(FalconFormats, Module1.Config.FalconType);
		}

		internal void InstanceListBox_Update(object sender, EventArgs e)
		{
			// The old selection is restored only if the same text (type name plus Guid) is still
			// listed after the devices are read again.
			object selected = InstanceListBox.SelectedItem;
			Devices = Module1.Devices();
			InstanceListBox.Items.Clear();
			foreach (KeyValuePair<IntPtr, Guid> device in Devices)
				InstanceListBox.Items.Add(Module1.DeviceTypeName(device.Key) + " " + device.Value);
			if (selected != null && InstanceListBox.Items.Contains(selected))
				InstanceListBox.SelectedItem = selected;
		}

		private void InstanceListBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			int index = InstanceListBox.SelectedIndex;
			SelectedConfig.Items.Clear();
			SelectedConfig.Enabled = index >= 0;
			if (index < 0)
			{
				DeviceText.Text = GuidText.Text = "";
				return;
			}
			DeviceText.Text = Module1.DeviceTypeName(Devices[index].Key);
			GuidText.Text = Devices[index].Value.ToString();
			foreach (string name in Module1.ConfigNames())
				if (Module1.ConfigTypeName(name) == DeviceText.Text)
					SelectedConfig.Items.Add(name);
			// Only the first saved config for this Guid is preselected. The assignment raises
			// SelectedConfig_SelectedIndexChanged, which saves that name back as a one-item list.
			List<string> startup;
			if (Module1.Config.StartupConfigs.TryGetValue(GuidText.Text, out startup) && startup.Count != 0)
				SelectedConfig.SelectedItem = startup[0];
		}

		private void SelectedConfig_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Replaces the device's whole startup list with the single chosen name. The key is
			// GuidText's text, the same key the lookup above uses.
			if (SelectedConfig.SelectedItem != null)
				Module1.Config.StartupConfigs[GuidText.Text] = new List<string>(new string[] { (string)SelectedConfig.SelectedItem });
		}

		internal void ConfigListBox_Update(object sender, EventArgs e)
		{
			object selected = ConfigListBox.SelectedItem;
			ConfigListBox.Items.Clear();
			ConfigListBox.Items.AddRange(Module1.ConfigNames());
			if (selected != null && ConfigListBox.Items.Contains(selected))
				ConfigListBox.SelectedItem = selected;
			// Called directly so the labels and the Edit and Delete buttons match the new list
			// even when no selection event fires.
			ConfigListBox_SelectedIndexChanged(sender, e);
		}

		private void ConfigListBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			string name = (string)ConfigListBox.SelectedItem;
			ConfigName.Text = name ?? "";
			ConfigType.Text = name == null ? "" : Module1.ConfigTypeName(name);
			EditConfigButton.Enabled = DeleteConfigButton.Enabled = name != null;
		}

		private void EditConfigButton_Click(object sender, EventArgs e)
		{
			EditConfigForm EditConfigForm = new EditConfigForm();
			// The editor opens without blocking, so this method returns at once.
			EditConfigForm.ConfigPath = Module1.ConfigPath((string)ConfigListBox.SelectedItem);
			EditConfigForm.ConfigText.Text = File.ReadAllText(EditConfigForm.ConfigPath);
			EditConfigForm.ApplyButton.Enabled = false;
			EditConfigForm.Text = "Edit Config: " + ConfigListBox.SelectedItem;
			EditConfigForm.Show();
		}

		private void DeleteConfigButton_Click(object sender, EventArgs e)
		{
			string name = (string)ConfigListBox.SelectedItem;
			if (MessageBox.Show("Delete the config \"" + name + "\"?", "Delete Config", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			File.Delete(Module1.ConfigPath(name));
			// Removes the deleted name from every device's startup list. The refresh calls below
			// then drop it from both lists and from the device's config choice.
			foreach (List<string> startup in Module1.Config.StartupConfigs.Values)
				startup.Remove(name);
			ConfigListBox_Update(sender, e);
			InstanceListBox_SelectedIndexChanged(sender, e);
		}

		private void FalconType_SelectedIndexChanged(object sender, EventArgs e)
		{
			string path, parameters;
			Module1.Config.FalconType = FalconFormats[FalconType.SelectedIndex];
			// A type with nothing stored leaves path or parameters null, which shows as an empty
			// box.
			Module1.Config.FalconPaths.TryGetValue(Module1.Config.FalconType, out path);
			Module1.Config.FalconParameters.TryGetValue(Module1.Config.FalconType, out parameters);
			FalconPath.Text = path ?? "";
			FalconParameters.Text = parameters ?? "";
		}

		private void WaitForFalcon_CheckedChanged(object sender, EventArgs e)
		{
			Module1.Config.WaitForFalcon = WaitForFalcon.Checked;
		}

		private void AutoLaunch_CheckedChanged(object sender, EventArgs e)
		{
			Module1.Config.AutoLaunch = AutoLaunch.Checked;
			FalconPath.Enabled = FalconParameters.Enabled = FalconParametersLabel.Enabled = FalconBrowseButton.Enabled = AutoLaunch.Checked;
		}

		private void FalconPath_TextChanged(object sender, EventArgs e)
		{
			// Paths are kept per Falcon type. Switching type sets this box's text, which raises
			// this handler again and writes the loaded value under the new type.
			Module1.Config.FalconPaths[Module1.Config.FalconType] = FalconPath.Text;
		}

		private void FalconParameters_TextChanged(object sender, EventArgs e)
		{
			Module1.Config.FalconParameters[Module1.Config.FalconType] = FalconParameters.Text;
		}

		private void StartButton_Click(object sender, EventArgs e)
		{
			// Start stays disabled once StartDevices returns true; on false it stays enabled so
			// the user can try again.
			StartButton.Enabled = !Module1.StartDevices();
		}
		private void ForumLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start("http://www.flightutility.example/falcon-4-to-saitek/");
		}
		private void FalconBrowseButton_Click(object sender, EventArgs e)
		{
			string DirBefore = null;
			// The working directory is saved and then restored, because the file dialog can change
			// it.
			DirBefore = Environment.CurrentDirectory;
			using (OpenFileDialog OFD = new OpenFileDialog())
			{
				OFD.Filter = "Falcon 4 Executable (*.exe)|*.exe|All Files (*.*)|*.*";
				OFD.ShowDialog();
				// A cancelled dialog leaves FileName empty, so the current path is kept.
				if (OFD.FileName.Length != 0)
				{
					FalconPath.Text = OFD.FileName;
				}
			}
			Environment.CurrentDirectory = DirBefore;
		}
		private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			Module1.CloseProgram();
		}
		
		// Triggering the NewConfig form:
		private void NewConfigButton_Click(object sender, EventArgs e)
		{
			NewConfigForm NewConfigForm = null;
			NewConfigForm = new NewConfigForm();
			NewConfigForm.Show();
		}
		private void EmailLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start("mailto:support@flightutility.example");
		}
	}
}
