/*
 * Hosts three GIST module panels on one tab, styles them as cards, hides the widefield module, and
 * exposes the newest instance through a static property. GetSizeOfModule measures visible children
 * and shifts every child right when a visible one sits left of x=5.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.GUI;

namespace LASAF.GISTWizard
{
	public class GISTProcessingTabDisplay : UserControl
	{
		private IContainer components;

		private ModuleGISTDisplay moduleGISTDisplay1;
		private ModuleGISTEventlistMerging moduleGISTEventlistMerging1;
		private ModuleGISTWidefieldReconstruction moduleGISTWidefieldReconstruction1;

		// instance is available to all forms

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.moduleGISTDisplay1 = new LASAF.GISTWizard.ModuleGISTDisplay();
			this.moduleGISTEventlistMerging1 = new LASAF.GISTWizard.ModuleGISTEventlistMerging();
			this.moduleGISTWidefieldReconstruction1 = new LASAF.GISTWizard.ModuleGISTWidefieldReconstruction();
			this.SuspendLayout();
			//
			// moduleGISTDisplay1
			//
			this.moduleGISTDisplay1.BackColor = System.Drawing.Color.Transparent;
			this.moduleGISTDisplay1.Location = new System.Drawing.Point(16, 16);
			this.moduleGISTDisplay1.Name = "moduleGISTDisplay1";
			this.moduleGISTDisplay1.Size = new System.Drawing.Size(297, 202);
			this.moduleGISTDisplay1.TabIndex = 7;
			//
			// moduleGISTEventlistMerging1
			//
			this.moduleGISTEventlistMerging1.BackColor = System.Drawing.Color.Transparent;
			this.moduleGISTEventlistMerging1.Location = new System.Drawing.Point(16, 252);
			this.moduleGISTEventlistMerging1.Name = "moduleGISTEventlistMerging1";
			this.moduleGISTEventlistMerging1.Size = new System.Drawing.Size(297, 266);
			this.moduleGISTEventlistMerging1.TabIndex = 8;
			//
			// moduleGISTWidefieldReconstruction1
			//
			this.moduleGISTWidefieldReconstruction1.BackColor = System.Drawing.Color.Transparent;
			this.moduleGISTWidefieldReconstruction1.Location = new System.Drawing.Point(356, 16);
			this.moduleGISTWidefieldReconstruction1.Name = "moduleGISTWidefieldReconstruction1";
			this.moduleGISTWidefieldReconstruction1.Size = new System.Drawing.Size(299, 168);
			this.moduleGISTWidefieldReconstruction1.TabIndex = 6;
			//
			// GISTProcessingTabDisplay
			//
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.moduleGISTEventlistMerging1);
			this.Controls.Add(this.moduleGISTDisplay1);
			this.Controls.Add(this.moduleGISTWidefieldReconstruction1);
			this.Name = "GISTProcessingTabDisplay";
			this.Size = new System.Drawing.Size(882, 675);
			this.ResumeLayout(false);

		}
		#endregion

		public GISTProcessingTabDisplay()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.moduleGISTDisplay1.Panel.PanelStyle = ControlPanelStyle.CardStyle;
			this.moduleGISTEventlistMerging1.Panel.PanelStyle = ControlPanelStyle.CardStyle;
			this.moduleGISTWidefieldReconstruction1.Visible = false;
			this.moduleGISTWidefieldReconstruction1.Panel.PanelStyle = ControlPanelStyle.CardStyle;

			// Each construction overwrites this, so Instance returns the newest tab, or null
			// before one exists.
			_Instance = this;
		}

		public static GISTProcessingTabDisplay Instance
		{
			get
			{
				return _Instance;
			}
		}

		/// <summary>
		/// To cover the empty space of modules if they are not displayed, so that the panel's height will be 0.
		/// </summary>
		public System.Drawing.Size GetSizeOfModule()
		{
			int nMinLeft = Int32.MaxValue;
			// An empty rectangle at the origin makes the union always span from (0,0); the two
			// visible modules give 313 by 518.
			Rectangle rect = new Rectangle();
			foreach (Control ctrl in this.Controls)
			{
				if (ctrl.Visible)
				{
					nMinLeft = Math.Min(nMinLeft, ctrl.Left);
					rect = Rectangle.Union(rect, ctrl.Bounds);
				}
			}
			// Hidden controls move too. With no visible control nMinLeft stays Int32.MaxValue, so
			// nothing moves.
			if (nMinLeft < 5)
			{
				foreach (Control ctrl in this.Controls)
				{
					ctrl.Location = new Point(ctrl.Location.X + (5 - nMinLeft), ctrl.Location.Y);
				}
			}
			return new Size(rect.Width, rect.Height);
		}

		private static GISTProcessingTabDisplay _Instance = null;
	}
}
