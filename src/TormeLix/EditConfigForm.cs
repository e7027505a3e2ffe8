/*
 * Lets the user edit the file at ConfigPath as plain text. Any edit enables Apply, which writes
 * the whole box to ConfigPath and disables itself again. Save & Close runs Apply and then closes.
 * The caller must set ConfigPath and fill ConfigText, because this form sets neither.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace TormeLix
{
	public partial class EditConfigForm : Form
	{
		private Button SaveButton;
		public TextBox ConfigText;
		private Button CancelButton;
		public Button ApplyButton;
		private Container components;
		public string ConfigPath;

		public EditConfigForm()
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
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(EditConfigForm));
			this.SaveButton = new Button();
			this.ConfigText = new TextBox();
			this.CancelButton = new Button();
			this.ApplyButton = new Button();
			base.SuspendLayout();
			this.SaveButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			this.SaveButton.Location = new Point(282, 377);
			this.SaveButton.Name = "SaveButton";
			this.SaveButton.Size = new Size(90, 23);
			this.SaveButton.TabIndex = 0;
			this.SaveButton.Text = "&Save && Close";
			this.SaveButton.UseVisualStyleBackColor = true;
			this.SaveButton.Click += new EventHandler(this.SaveButton_Click);
			this.ConfigText.AcceptsReturn = true;
			this.ConfigText.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.ConfigText.Font = new System.Drawing.Font("Lucida Console", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.ConfigText.Location = new Point(13, 13);
			this.ConfigText.Multiline = true;
			this.ConfigText.Name = "ConfigText";
			this.ConfigText.ScrollBars = ScrollBars.Both;
			this.ConfigText.Size = new Size(359, 358);
			this.ConfigText.TabIndex = 1;
			this.ConfigText.TextChanged += new EventHandler(this.ConfigText_TextChanged);
			this.ConfigText.KeyUp += new KeyEventHandler(this.ConfigText_KeyUp);
			this.CancelButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			this.CancelButton.Location = new Point(158, 377);
			this.CancelButton.Name = "CancelButton";
			this.CancelButton.Size = new Size(56, 23);
			this.CancelButton.TabIndex = 2;
			this.CancelButton.Text = "&Close";
			this.CancelButton.UseVisualStyleBackColor = true;
			this.CancelButton.Click += new EventHandler(this.CancelButton_Click);
			this.ApplyButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			this.ApplyButton.Enabled = false;
			this.ApplyButton.Location = new Point(220, 377);
			this.ApplyButton.Name = "ApplyButton";
			this.ApplyButton.Size = new Size(56, 23);
			this.ApplyButton.TabIndex = 3;
			this.ApplyButton.Text = "&Apply";
			this.ApplyButton.UseVisualStyleBackColor = true;
			this.ApplyButton.Click += new EventHandler(this.ApplyButton_Click);
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(384, 412);
			base.Controls.Add(this.ApplyButton);
			base.Controls.Add(this.CancelButton);
			base.Controls.Add(this.ConfigText);
			base.Controls.Add(this.SaveButton);
			base.Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
			base.Name = "EditConfigForm";
			this.Text = "Edit Config";
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		private void SaveButton_Click(object sender, EventArgs e)
		{
			this.ApplyButton_Click(sender, e);
			// ApplyButton_Click clears Enabled only after File.WriteAllText returns, so the form
			// closes only once the text has been written.
			if (!this.ApplyButton.Enabled)
			{
				base.Close();
			}
		}

		private void ApplyButton_Click(object sender, EventArgs e)
		{
			File.WriteAllText(this.ConfigPath, this.ConfigText.Text);
			this.ApplyButton.Enabled = false;
		}

		private void CancelButton_Click(object sender, EventArgs e)
		{
			base.Close();
		}

		private void ConfigText_TextChanged(object sender, EventArgs e)
		{
			this.ApplyButton.Enabled = true;
		}

		private void ConfigText_KeyUp(object sender, KeyEventArgs e)
		{
			// Ctrl+A selects the whole text when the key is released.
			if (e.Control && e.KeyCode == Keys.A)
			{
				this.ConfigText.SelectAll();
			}
		}
	}
}
