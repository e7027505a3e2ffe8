using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace TormeLix
{
	public partial class MainForm : Form
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components;
		
		/// <summary>
		/// Disposes resources used by the form.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.InstanceGroup = new System.Windows.Forms.GroupBox();
			this.SelectedConfig = new System.Windows.Forms.ComboBox();
			this.GuidText = new System.Windows.Forms.TextBox();
			this.DeviceImage = new System.Windows.Forms.PictureBox();
			this.DeviceText = new System.Windows.Forms.Label();
			this.InstanceListBox = new System.Windows.Forms.ListBox();
			this.ConfigGroup = new System.Windows.Forms.GroupBox();
			this.DeleteConfigButton = new System.Windows.Forms.Button();
			this.NewConfigButton = new System.Windows.Forms.Button();
			this.ConfigImage = new System.Windows.Forms.PictureBox();
			this.ConfigType = new System.Windows.Forms.Label();
			this.ConfigName = new System.Windows.Forms.Label();
			this.EditConfigButton = new System.Windows.Forms.Button();
			this.ConfigListBox = new System.Windows.Forms.ListBox();
			this.FalconGroup = new System.Windows.Forms.GroupBox();
			this.FalconBrowseButton = new System.Windows.Forms.Button();
			this.FalconParametersLabel = new System.Windows.Forms.Label();
			this.FalconParameters = new System.Windows.Forms.TextBox();
			this.FalconPath = new System.Windows.Forms.TextBox();
			this.AutoLaunch = new System.Windows.Forms.CheckBox();
			this.FalconType = new System.Windows.Forms.ComboBox();
			this.WaitForFalcon = new System.Windows.Forms.CheckBox();
			this.StartButton = new System.Windows.Forms.Button();
			this.RestartServiceButton = new System.Windows.Forms.Button();
			this.ForumLink = new System.Windows.Forms.LinkLabel();
			this.TrayIcon = new System.Windows.Forms.NotifyIcon(this.components);
			this.InstanceGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.DeviceImage)).BeginInit();
			this.ConfigGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ConfigImage)).BeginInit();
			this.FalconGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// InstanceGroup
			// 
			this.InstanceGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.InstanceGroup.Controls.Add(this.SelectedConfig);
			this.InstanceGroup.Controls.Add(this.GuidText);
			this.InstanceGroup.Controls.Add(this.DeviceImage);
			this.InstanceGroup.Controls.Add(this.DeviceText);
			this.InstanceGroup.Controls.Add(this.InstanceListBox);
			this.InstanceGroup.Location = new System.Drawing.Point(13, 13);
			this.InstanceGroup.Name = "InstanceGroup";
			this.InstanceGroup.Size = new System.Drawing.Size(301, 243);
			this.InstanceGroup.TabIndex = 0;
			this.InstanceGroup.TabStop = false;
			this.InstanceGroup.Text = "Detected Devices:";
			// 
			// SelectedConfig
			// 
			this.SelectedConfig.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.SelectedConfig.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.SelectedConfig.Enabled = false;
			this.SelectedConfig.FormattingEnabled = true;
			this.SelectedConfig.Location = new System.Drawing.Point(80, 216);
			this.SelectedConfig.Name = "SelectedConfig";
			this.SelectedConfig.Size = new System.Drawing.Size(215, 21);
			this.SelectedConfig.TabIndex = 5;
			this.SelectedConfig.SelectedIndexChanged += new System.EventHandler(this.SelectedConfig_SelectedIndexChanged);
			// 
			// GuidText
			// 
			this.GuidText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.GuidText.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.GuidText.Location = new System.Drawing.Point(77, 189);
			this.GuidText.Name = "GuidText";
			this.GuidText.ReadOnly = true;
			this.GuidText.Size = new System.Drawing.Size(218, 13);
			this.GuidText.TabIndex = 4;
			// 
			// DeviceImage
			// 
			this.DeviceImage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.DeviceImage.Location = new System.Drawing.Point(7, 173);
			this.DeviceImage.Name = "DeviceImage";
			this.DeviceImage.Size = new System.Drawing.Size(64, 64);
			this.DeviceImage.TabIndex = 1;
			this.DeviceImage.TabStop = false;
			// 
			// DeviceText
			// 
			this.DeviceText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.DeviceText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.DeviceText.Location = new System.Drawing.Point(77, 173);
			this.DeviceText.Name = "DeviceText";
			this.DeviceText.Size = new System.Drawing.Size(218, 13);
			this.DeviceText.TabIndex = 2;
			// 
			// InstanceListBox
			// 
			this.InstanceListBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.InstanceListBox.FormattingEnabled = true;
			this.InstanceListBox.Location = new System.Drawing.Point(7, 20);
			this.InstanceListBox.Name = "InstanceListBox";
			this.InstanceListBox.ScrollAlwaysVisible = true;
			this.InstanceListBox.Size = new System.Drawing.Size(288, 147);
			this.InstanceListBox.TabIndex = 0;
			this.InstanceListBox.MouseEnter += new System.EventHandler(this.InstanceListBox_Update);
			this.InstanceListBox.SelectedIndexChanged += new System.EventHandler(this.InstanceListBox_SelectedIndexChanged);
			// 
			// ConfigGroup
			// 
			this.ConfigGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.ConfigGroup.Controls.Add(this.DeleteConfigButton);
			this.ConfigGroup.Controls.Add(this.NewConfigButton);
			this.ConfigGroup.Controls.Add(this.ConfigImage);
			this.ConfigGroup.Controls.Add(this.ConfigType);
			this.ConfigGroup.Controls.Add(this.ConfigName);
			this.ConfigGroup.Controls.Add(this.EditConfigButton);
			this.ConfigGroup.Controls.Add(this.ConfigListBox);
			this.ConfigGroup.Location = new System.Drawing.Point(320, 13);
			this.ConfigGroup.Name = "ConfigGroup";
			this.ConfigGroup.Size = new System.Drawing.Size(292, 243);
			this.ConfigGroup.TabIndex = 1;
			this.ConfigGroup.TabStop = false;
			this.ConfigGroup.Text = "Configurations:";
			// 
			// DeleteConfigButton
			// 
			this.DeleteConfigButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.DeleteConfigButton.Enabled = false;
			this.DeleteConfigButton.Location = new System.Drawing.Point(235, 214);
			this.DeleteConfigButton.Name = "DeleteConfigButton";
			this.DeleteConfigButton.Size = new System.Drawing.Size(50, 23);
			this.DeleteConfigButton.TabIndex = 6;
			this.DeleteConfigButton.Text = "&Delete";
			this.DeleteConfigButton.UseVisualStyleBackColor = true;
			this.DeleteConfigButton.Click += new System.EventHandler(this.DeleteConfigButton_Click);
			// 
			// NewConfigButton
			// 
			this.NewConfigButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.NewConfigButton.Location = new System.Drawing.Point(123, 214);
			this.NewConfigButton.Name = "NewConfigButton";
			this.NewConfigButton.Size = new System.Drawing.Size(50, 23);
			this.NewConfigButton.TabIndex = 4;
			this.NewConfigButton.Text = "&New";
			this.NewConfigButton.UseVisualStyleBackColor = true;
			this.NewConfigButton.Click += new System.EventHandler(this.NewConfigButton_Click);
			// 
			// ConfigImage
			// 
			this.ConfigImage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.ConfigImage.Location = new System.Drawing.Point(7, 172);
			this.ConfigImage.Name = "ConfigImage";
			this.ConfigImage.Size = new System.Drawing.Size(64, 64);
			this.ConfigImage.TabIndex = 1;
			this.ConfigImage.TabStop = false;
			// 
			// ConfigType
			// 
			this.ConfigType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.ConfigType.Location = new System.Drawing.Point(77, 189);
			this.ConfigType.Name = "ConfigType";
			this.ConfigType.Size = new System.Drawing.Size(209, 13);
			this.ConfigType.TabIndex = 3;
			// 
			// ConfigName
			// 
			this.ConfigName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.ConfigName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ConfigName.Location = new System.Drawing.Point(77, 172);
			this.ConfigName.Name = "ConfigName";
			this.ConfigName.Size = new System.Drawing.Size(209, 13);
			this.ConfigName.TabIndex = 2;
			// 
			// EditConfigButton
			// 
			this.EditConfigButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.EditConfigButton.Enabled = false;
			this.EditConfigButton.Location = new System.Drawing.Point(179, 214);
			this.EditConfigButton.Name = "EditConfigButton";
			this.EditConfigButton.Size = new System.Drawing.Size(50, 23);
			this.EditConfigButton.TabIndex = 5;
			this.EditConfigButton.Text = "&Edit";
			this.EditConfigButton.UseVisualStyleBackColor = true;
			this.EditConfigButton.Click += new System.EventHandler(this.EditConfigButton_Click);
			// 
			// ConfigListBox
			// 
			this.ConfigListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.ConfigListBox.FormattingEnabled = true;
			this.ConfigListBox.Location = new System.Drawing.Point(7, 20);
			this.ConfigListBox.Name = "ConfigListBox";
			this.ConfigListBox.ScrollAlwaysVisible = true;
			this.ConfigListBox.Size = new System.Drawing.Size(279, 147);
			this.ConfigListBox.TabIndex = 0;
			this.ConfigListBox.MouseEnter += new System.EventHandler(this.ConfigListBox_Update);
			this.ConfigListBox.SelectedIndexChanged += new System.EventHandler(this.ConfigListBox_SelectedIndexChanged);
			// 
			// FalconGroup
			// 
			this.FalconGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.FalconGroup.Controls.Add(this.FalconBrowseButton);
			this.FalconGroup.Controls.Add(this.FalconParametersLabel);
			this.FalconGroup.Controls.Add(this.FalconParameters);
			this.FalconGroup.Controls.Add(this.FalconPath);
			this.FalconGroup.Controls.Add(this.AutoLaunch);
			this.FalconGroup.Controls.Add(this.FalconType);
			this.FalconGroup.Controls.Add(this.WaitForFalcon);
			this.FalconGroup.Location = new System.Drawing.Point(13, 262);
			this.FalconGroup.Name = "FalconGroup";
			this.FalconGroup.Size = new System.Drawing.Size(598, 139);
			this.FalconGroup.TabIndex = 2;
			this.FalconGroup.TabStop = false;
			this.FalconGroup.Text = "Falcon:";
			// 
			// FalconBrowseButton
			// 
			this.FalconBrowseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.FalconBrowseButton.Enabled = false;
			this.FalconBrowseButton.Location = new System.Drawing.Point(517, 105);
			this.FalconBrowseButton.Name = "FalconBrowseButton";
			this.FalconBrowseButton.Size = new System.Drawing.Size(75, 23);
			this.FalconBrowseButton.TabIndex = 6;
			this.FalconBrowseButton.Text = "&Browse...";
			this.FalconBrowseButton.UseVisualStyleBackColor = true;
			this.FalconBrowseButton.Click += new System.EventHandler(this.FalconBrowseButton_Click);
			// 
			// FalconParametersLabel
			// 
			this.FalconParametersLabel.AutoSize = true;
			this.FalconParametersLabel.Enabled = false;
			this.FalconParametersLabel.Location = new System.Drawing.Point(19, 110);
			this.FalconParametersLabel.Name = "FalconParametersLabel";
			this.FalconParametersLabel.Size = new System.Drawing.Size(136, 13);
			this.FalconParametersLabel.TabIndex = 4;
			this.FalconParametersLabel.Text = "Command-Line Parameters:";
			// 
			// FalconParameters
			// 
			this.FalconParameters.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.FalconParameters.Enabled = false;
			this.FalconParameters.Location = new System.Drawing.Point(155, 107);
			this.FalconParameters.Name = "FalconParameters";
			this.FalconParameters.Size = new System.Drawing.Size(356, 20);
			this.FalconParameters.TabIndex = 5;
			this.FalconParameters.TextChanged += new System.EventHandler(this.FalconParameters_TextChanged);
			// 
			// FalconPath
			// 
			this.FalconPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.FalconPath.Enabled = false;
			this.FalconPath.Location = new System.Drawing.Point(155, 81);
			this.FalconPath.Name = "FalconPath";
			this.FalconPath.Size = new System.Drawing.Size(437, 20);
			this.FalconPath.TabIndex = 3;
			this.FalconPath.TextChanged += new System.EventHandler(this.FalconPath_TextChanged);
			// 
			// AutoLaunch
			// 
			this.AutoLaunch.AutoSize = true;
			this.AutoLaunch.Location = new System.Drawing.Point(7, 83);
			this.AutoLaunch.Name = "AutoLaunch";
			this.AutoLaunch.Size = new System.Drawing.Size(151, 17);
			this.AutoLaunch.TabIndex = 2;
			this.AutoLaunch.Text = "&Automatically Start Falcon:";
			this.AutoLaunch.UseVisualStyleBackColor = true;
			this.AutoLaunch.CheckedChanged += new System.EventHandler(this.AutoLaunch_CheckedChanged);
			// 
			// FalconType
			// 
			this.FalconType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.FalconType.FormattingEnabled = true;
			this.FalconType.Items.AddRange(new object[] {
                                                                                        "Allied Force",
                                                                                        "BMS2 / FreeFalcon4 / RedViper",
                                                                                        "BMS3 / OpenFalcon",
                                                                                        "BMS4",
                                                                                        "FreeFalcon5"});
			this.FalconType.Location = new System.Drawing.Point(6, 19);
			this.FalconType.Name = "FalconType";
			this.FalconType.Size = new System.Drawing.Size(172, 21);
			this.FalconType.TabIndex = 0;
			this.FalconType.SelectedIndexChanged += new System.EventHandler(this.FalconType_SelectedIndexChanged);
			// 
			// WaitForFalcon
			// 
			this.WaitForFalcon.AutoSize = true;
			this.WaitForFalcon.Location = new System.Drawing.Point(7, 46);
			this.WaitForFalcon.Name = "WaitForFalcon";
			this.WaitForFalcon.Size = new System.Drawing.Size(461, 30);
			this.WaitForFalcon.TabIndex = 1;
			this.WaitForFalcon.Text = "&Wait for Falcon\r\nAfter clicking Start, nothing will happen on your Saitek device" +
				"s until after Falcon is launched.";
			this.WaitForFalcon.UseVisualStyleBackColor = true;
			this.WaitForFalcon.CheckedChanged += new System.EventHandler(this.WaitForFalcon_CheckedChanged);
			// 
			// StartButton
			// 
			this.StartButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.StartButton.Location = new System.Drawing.Point(536, 407);
			this.StartButton.Name = "StartButton";
			this.StartButton.Size = new System.Drawing.Size(75, 23);
			this.StartButton.TabIndex = 5;
			this.StartButton.Text = "&Start";
			this.StartButton.UseVisualStyleBackColor = true;
			this.StartButton.Click += new System.EventHandler(this.StartButton_Click);
			// 
			// RestartServiceButton
			// 
			this.RestartServiceButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.RestartServiceButton.Location = new System.Drawing.Point(13, 407);
			this.RestartServiceButton.Name = "RestartServiceButton";
			this.RestartServiceButton.Size = new System.Drawing.Size(129, 23);
			this.RestartServiceButton.TabIndex = 3;
			this.RestartServiceButton.Text = "&Restart DirectOutput";
			this.RestartServiceButton.UseVisualStyleBackColor = true;
			this.RestartServiceButton.Click += new System.EventHandler(this.RestartServiceButton_Click);
			// 
			// ForumLink
			// 
			this.ForumLink.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.ForumLink.Location = new System.Drawing.Point(148, 412);
			this.ForumLink.Name = "ForumLink";
			this.ForumLink.Size = new System.Drawing.Size(382, 13);
			this.ForumLink.TabIndex = 4;
			this.ForumLink.TabStop = true;
			this.ForumLink.Text = "Check for Updates at flightutility.example";
			this.ForumLink.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.ForumLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ForumLink_LinkClicked);
			// 
			// TrayIcon
			// 
			this.TrayIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("TrayIcon.Icon")));
			this.TrayIcon.Text = "Belrivex\'s Falcon 4 to Saitek Utility";
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(624, 442);
			this.Controls.Add(this.ForumLink);
			this.Controls.Add(this.RestartServiceButton);
			this.Controls.Add(this.StartButton);
			this.Controls.Add(this.FalconGroup);
			this.Controls.Add(this.ConfigGroup);
			this.Controls.Add(this.InstanceGroup);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "MainForm";
			this.Text = "Belrivex\'s Falcon 4 to Saitek Utility 2.2";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.InstanceGroup.ResumeLayout(false);
			this.InstanceGroup.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.DeviceImage)).EndInit();
			this.ConfigGroup.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ConfigImage)).EndInit();
			this.FalconGroup.ResumeLayout(false);
			this.FalconGroup.PerformLayout();
			this.ResumeLayout(false);

		}
		private System.Windows.Forms.GroupBox InstanceGroup;
		private System.Windows.Forms.GroupBox ConfigGroup;
		private System.Windows.Forms.GroupBox FalconGroup;
		private System.Windows.Forms.Button StartButton;
		private System.Windows.Forms.Button RestartServiceButton;
		private System.Windows.Forms.ListBox InstanceListBox;
		private System.Windows.Forms.ListBox ConfigListBox;
		private System.Windows.Forms.Label DeviceText;
		private System.Windows.Forms.PictureBox DeviceImage;
		private System.Windows.Forms.TextBox GuidText;
		private System.Windows.Forms.LinkLabel ForumLink;
		private System.Windows.Forms.CheckBox WaitForFalcon;
		private System.Windows.Forms.Button EditConfigButton;
		private System.Windows.Forms.ComboBox FalconType;
		private System.Windows.Forms.CheckBox AutoLaunch;
		private System.Windows.Forms.TextBox FalconPath;
		private System.Windows.Forms.ComboBox SelectedConfig;
		private System.Windows.Forms.Button FalconBrowseButton;
		private System.Windows.Forms.Label FalconParametersLabel;
		private System.Windows.Forms.TextBox FalconParameters;
		private System.Windows.Forms.Label ConfigName;
		private System.Windows.Forms.Label ConfigType;
		private System.Windows.Forms.PictureBox ConfigImage;
		private System.Windows.Forms.Button NewConfigButton;
		private System.Windows.Forms.Button DeleteConfigButton;
		private System.Windows.Forms.NotifyIcon TrayIcon;
	}
}
