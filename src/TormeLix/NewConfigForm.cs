/*
 * Shows a dialog for a new config's name and device type. OK trims the name, refuses an empty or
 * existing one, creates the Configs folder, writes a single Type line and asks the main form to
 * refresh its config list before closing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace TormeLix
{
	/// <summary>
	/// Asks for a new config's name and device type, then creates its file with its Type line.
	/// </summary>
	public class NewConfigForm : Form
	{
		public TextBox ConfigName;
		public ComboBox ConfigType;
		public Button OKButton;
		private Button CancelButton;
		private Label NameLabel;
		private Container components;

		public NewConfigForm()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.NameLabel = new Label();
			this.ConfigName = new TextBox();
			this.ConfigType = new ComboBox();
			this.OKButton = new Button();
			this.CancelButton = new Button();
			base.SuspendLayout();
			this.NameLabel.Location = new Point(12, 15);
			this.NameLabel.Size = new Size(40, 13);
			this.NameLabel.Text = "&Name:";
			this.ConfigName.Location = new Point(58, 12);
			this.ConfigName.Name = "ConfigName";
			this.ConfigName.Size = new Size(214, 20);
			this.ConfigName.TabIndex = 0;
			this.ConfigType.DropDownStyle = ComboBoxStyle.DropDownList;
			this.ConfigType.Items.AddRange(new object[] { "X52 Pro", "FIP" });
			this.ConfigType.Location = new Point(58, 38);
			this.ConfigType.Name = "ConfigType";
			this.ConfigType.SelectedIndex = 0;
			this.ConfigType.Size = new Size(214, 21);
			this.ConfigType.TabIndex = 1;
			this.OKButton.Location = new Point(116, 70);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new Size(75, 23);
			this.OKButton.TabIndex = 2;
			this.OKButton.Text = "&OK";
			this.OKButton.Click += new EventHandler(this.OKButton_Click);
			this.CancelButton.Location = new Point(197, 70);
			this.CancelButton.Name = "CancelButton";
			this.CancelButton.Size = new Size(75, 23);
			this.CancelButton.TabIndex = 3;
			this.CancelButton.Text = "&Cancel";
			this.CancelButton.Click += new EventHandler(this.CancelButton_Click);
			base.AcceptButton = this.OKButton;
			base.ClientSize = new Size(284, 105);
			base.Controls.Add(this.NameLabel);
			base.Controls.Add(this.ConfigName);
			base.Controls.Add(this.ConfigType);
			base.Controls.Add(this.OKButton);
			base.Controls.Add(this.CancelButton);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.Name = "NewConfigForm";
			this.Text = "New Config";
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		private void OKButton_Click(object sender, EventArgs e)
		{
			string name = this.ConfigName.Text.Trim();
			if (name.Length == 0)
			{
				MessageBox.Show("Please enter a name for the config.", "New Config");
				return;
			}
			// The name is used as the file name under Configs.
			if (File.Exists(Module1.ConfigPath(name)))
			{
				MessageBox.Show("A config named \"" + name + "\" already exists.", "New Config");
				return;
			}
			Directory.CreateDirectory(Module1.ConfigFolder);
			// The first choice writes X52Pro and the second FIP, the two values ReadConfig
			// accepts.
			File.WriteAllText(Module1.ConfigPath(name), "Type = " + (this.ConfigType.SelectedIndex == 0 ? "X52Pro" : "FIP") + Environment.NewLine);
			if (Module1.Form != null)
				Module1.Form.ConfigListBox_Update(this, e);
			base.Close();
		}

		private void CancelButton_Click(object sender, EventArgs e)
		{
			base.Close();
		}
	}
}
