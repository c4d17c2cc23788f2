/*
 * A maximised MDI container form whose fill-docked panel hosts the viewer. It observes the
 * DisableAllFrames and DisableImageWindow flags of the GUI subject node. When either flag becomes
 * true while the form is visible, it shows a FormDisabler built for this form and hides itself.
 * Closing is always cancelled; instead the user is asked whether to close LAS AF, and the main
 * frame is closed on Yes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using System.Resources;
using VelmeTro.SubControls;

using VelmeTro.GUI;
using VelmeTro.General;

using SoftwarePatterns;
using CommonDataStructures;
using TaldeVel;
using ImageProcessing;
using ImageConversion;


using LASLife.GUI;
using GUISubject;

namespace LASLife.Viewer
{
	public class ViewerSurroundingForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Singleton subject node; the observer watches its two disable flags.
		/// </summary>
		private GUISubject.GUISubjectNode		m_GUISubject;
		private IObserver							m_Observer = null;
		public System.Windows.Forms.Panel panelViewer;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ViewerSurroundingForm()
		{
			m_GUISubject = GUISubjectNode.Instance;

			m_Observer = SubjectManager.CreateObserver("ViewerSurroundingForm");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(m_GUISubject.DisableAllFrames);
			m_Observer.Register(m_GUISubject.DisableImageWindow);

			InitializeComponent();

			this.Closing +=new CancelEventHandler(ViewerSurroundingForm_Closing);

			this.panelViewer.BackColor = LMSColor.AgateGray;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}

				if(m_Observer != null)
				{
					m_Observer.Dispose();
					m_Observer = null;
				}
			}
			base.Dispose( disposing );
		}

		private void OnUpdateObserver(object sender, EventArgs e)
		{
			// Only a change to true acts here; a flag turning false leaves the form as it is.
			if(m_Observer.HasEntryChanged(m_GUISubject.DisableAllFrames))
			{
				bool bDisableAllFrames = m_GUISubject.DisableAllFrames.Get();
				// The Visible check keeps an already hidden form from getting another disabler.
				if(bDisableAllFrames && this.Visible)
				{
					LASAF.Forms.FormDisabler formDisabler = new LASAF.Forms.FormDisabler(this);
					formDisabler.ShowInTaskbar = false;
					formDisabler.Show();
					this.Hide();
				}
			}
			// If both flags turn true in one update, the first branch has already hidden the form,
			// so this branch finds Visible false and shows no second disabler.
			if(m_Observer.HasEntryChanged(m_GUISubject.DisableImageWindow))
			{
				bool bDisableImageWindow = m_GUISubject.DisableImageWindow.Get();
				if(bDisableImageWindow && this.Visible)
				{
					LASAF.Forms.FormDisabler formDisabler = new LASAF.Forms.FormDisabler(this);
					formDisabler.ShowInTaskbar = false;
					formDisabler.Show();
					this.Hide();
				}
			}

		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ViewerSurroundingForm));
			this.panelViewer = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// panelViewer
			// 
			this.panelViewer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelViewer.Location = new System.Drawing.Point(0, 0);
			this.panelViewer.Name = "panelViewer";
			this.panelViewer.Size = new System.Drawing.Size(536, 510);
			this.panelViewer.TabIndex = 3;
			// 
			// ViewerSurroundingForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(536, 510);
			this.Controls.Add(this.panelViewer);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.IsMdiContainer = true;
			this.Name = "ViewerSurroundingForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.ResumeLayout(false);

		}
		#endregion

		private void ViewerSurroundingForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Cancelling first means this form is never closed directly; only the main frame's
			// Close can end the application from here.
			e.Cancel = true;

			if(RALVONOMessageBox.Show("Do you want to close LAS AF?", "LAS AF", MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				MainFrame.Instance.Close();
			}
		}
	}
}
