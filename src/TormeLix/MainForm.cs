using System;
using System.Windows.Forms;
using System.Timers;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Diagnostics;

namespace TormeLix
{
	/// <summary>
	/// The main controller class of the whole program.
	/// </summary>
	public partial class MainForm : Form
	{
		public MainForm()
		{
			try
			{
				InitializeComponent();
			}
			catch
			{
				// If building the controls throws, free what was already created before passing
				// the exception on.
				base.Dispose(true);
				throw;
			}
		}
		
		private void RestartServiceButton_Click(object sender, EventArgs e)
		{
			Module1.RestartDirectOutputService();
		}
		private void ForumLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start("http://www.flightutility.example/falcon-4-to-saitek/");
		}
		private void FalconBrowseButton_Click(object sender, EventArgs e)
		{
			string DirBefore = null;
			DirBefore = Environment.CurrentDirectory;
			using (OpenFileDialog OFD = new OpenFileDialog())
			{
				OFD.Filter = "Falcon 4 Executable (*.exe)|*.exe|All Files (*.*)|*.*";
				OFD.ShowDialog();
				// A cancelled dialog leaves FileName empty, so the path box keeps its old value.
				if (OFD.FileName.Length != 0)
				{
					FalconPath.Text = OFD.FileName;
				}
			}
			// Put the working directory back after the dialog, because a file dialog can change
			// the process's current directory, and later relative paths would then resolve against
			// the browsed folder.
			Environment.CurrentDirectory = DirBefore;
		}
		private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Closing the form hands shutdown to Module1.CloseProgram.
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
			System.Diagnostics.Process.Start("mailto://support@flightutility.example");
		}
	}
}
