/*
 * Hosts the parameter panel and the conversion panel in one window and swaps between them when a
 * conversion starts and finishes. A separate owned parameter form sits beside it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Zisui
{
	public class MainForm : Form
	{
		ParamForm paramform;
		ParamCtrl paramctrl;
		ConvCtrl convctrl;

		private IContainer components = null;

		public MainForm()
		{
			paramform = new ParamForm();
			paramform.BeginCreate += new ConvertParamHandler(OnBeginCreate);

			InitializeComponent();

			paramctrl = new ParamCtrl(paramform)
			{
				Dock = DockStyle.Fill
			};
			Controls.Add(paramctrl);

			convctrl = new ConvCtrl()
			{
				Dock = DockStyle.Fill
			};
			Controls.Add(convctrl);

			// センタリング
			int x1 = Width / 4;
			int y1 = Height / 2;
			// w and h span both windows, with the form overlapping the main window's bottom-right
			// corner by a quarter of its width and half its height. Location centres that span in
			// the working area.
			int w = Width + paramform.Width - x1;
			int h = Height + paramform.Height - y1;

			Location = new Point((SystemInformation.WorkingArea.Width - w) / 2, (SystemInformation.WorkingArea.Height - h) / 2);
			paramform.Location = new Point(Right - x1, Bottom - y1);
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);

			// Shown here, once the main window exists, so the main window can be passed as its
			// owner.
			paramform.Show(this);
		}

		public void OnBeginCreate(ConvertParam pm)
		{
			convctrl.Visible = true;
			paramform.Visible = false;
			paramctrl.Visible = false;

			convctrl.BeginZisui(pm, paramform.OrgFolder, paramform.DestFolder);
		}

		public void FinishConvert()
		{
			convctrl.Visible = false;
			paramform.Visible = true;
			paramctrl.Visible = true;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
			SuspendLayout();
			AllowDrop = true;
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			Name = "MainForm";
			ResumeLayout(false);
		}
	}
}
