/*
 * Shows an empty 284×262 window titled "X52 Pro" with the icon from its resources. No controls are
 * added, and its Load handler is wired but does nothing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TormeLix
{
	public class X52ProConfigForm : Form
	{
		private Container components;

		public X52ProConfigForm()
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
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(X52ProConfigForm));
			base.SuspendLayout();
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(284, 262);
			base.Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
			base.Name = "X52ProConfigForm";
			this.Text = "X52 Pro";
			base.Load += new EventHandler(this.X52ProConfigForm_Load);
			base.ResumeLayout(false);
		}

		private void X52ProConfigForm_Load(object sender, EventArgs e)
		{
		}
	}
}
