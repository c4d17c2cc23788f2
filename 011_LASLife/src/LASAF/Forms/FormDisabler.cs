/*
 * Covers a parent form with a borderless window that shows a darkened snapshot of it, and closes
 * when the disable flags it watches are cleared. On load it matches the parent's position and size
 * and captures the parent into m_Bitmap. It then draws that capture through a color matrix that
 * scales red, green and blue by m_dColorVal. An observer on three disable flags closes the window
 * as soon as a changed flag reads false. When the parent is the main window's form, the window
 * also becomes the static Instance and sets the DisableFormCreated flag true on load and false on
 * dispose, notifying observers each time.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Diagnostics;


using VelmeTro.Win32;

using SoftwarePatterns;
using GUISubject;
using LASLife.Viewer;


namespace LASAF.Forms
{
	public class FormDisabler : System.Windows.Forms.Form
	{
		/// <summary>
		/// Watches the three disable flags for OnUpdateObserver and is also used to push
		/// DisableFormCreated changes out.
		/// </summary>
		private SoftwarePatterns.IObserver m_Observer = null;
		
		private System.Windows.Forms.PictureBox pictureBox;
		private System.Windows.Forms.Form m_ParentForm = null;
		private Bitmap m_Bitmap = null;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Brightness factor applied to each color channel; SetBitmap lowers it from 1.0 to 0.5,
		/// and OnTick lowers it in 0.2 steps only while it is above 0.5.
		/// </summary>
		private float m_dColorVal = 1.0f;
		private System.Windows.Forms.Timer m_Timer = null;

		/// <summary>
		/// Holds only the window covering the main window's form and is cleared again in Dispose,
		/// so Instance is null when no such cover exists.
		/// </summary>
		static private FormDisabler m_TheFormDisabler = null;
		
		public FormDisabler(System.Windows.Forms.Form ParentForm)
		{
			m_Observer			= SubjectManager.CreateObserver("FormDisabler");
			m_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(OnUpdateObserver);

			// Registering all three flags means a change to any one of them raises
			// OnUpdateObserver.
			m_Observer.Register(GUISubjectNode.Instance.DisableAllFrames);
			m_Observer.Register(GUISubjectNode.Instance.DisableImageWindow);
			m_Observer.Register(GUISubjectNode.Instance.DisableMainFrame);


			m_Timer				= new System.Windows.Forms.Timer();
			m_Timer.Enabled		= false;
			m_Timer.Interval	= 50;
			m_Timer.Tick		+= new EventHandler(OnTick);

			m_ParentForm		= ParentForm;
			// Repaints the parent synchronously so its current look is what OnLoad later captures.
			m_ParentForm.Refresh();

			InitializeComponent();

			// Set after InitializeComponent, which would otherwise leave the designer's 292 x 266
			// client size in place.
			this.Size		= m_ParentForm.Size;

			this.TopMost 		= false;
			
			if(m_ParentForm == MainWindow.Instance.MainForm)
			{
				m_TheFormDisabler = this;
			}
		}

		/// <summary>
		/// Dispose
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			try
			{
				// Mirrors OnLoad by clearing the static instance and publishing DisableFormCreated
				// false, and does so before the observer is disposed so that Update still runs on
				// a live observer.
				if(m_ParentForm == MainWindow.Instance.MainForm)
				{
					m_TheFormDisabler = null;
					GUISubjectNode.Instance.DisableFormCreated.Set(false);
					m_Observer.Update();
				}

				if(m_Observer != null)
					m_Observer.Dispose();

			
				if(disposing)
				{
					// Makes the parent visible again when this cover goes away.
					m_ParentForm.Visible = true;

					if (components != null)
					{
						components.Dispose();
					}
				}
			}
			catch(Exception E)
			{
				// Errors during teardown are only traced, so base.Dispose still runs.
				SoftwarePatterns.DebugTracer tracer = new SoftwarePatterns.DebugTracer();
				tracer.Write(E);
				tracer.Trace();
			}

			base.Dispose( disposing );
		}

		static public FormDisabler Instance
		{
			get
			{
				return m_TheFormDisabler;
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormDisabler));
			this.pictureBox = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// pictureBox
			// 
			this.pictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBox.Location = new System.Drawing.Point(0, 0);
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.Size = new System.Drawing.Size(292, 266);
			this.pictureBox.TabIndex = 0;
			this.pictureBox.TabStop = false;
			// 
			// FormDisabler
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Controls.Add(this.pictureBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormDisabler";
			this.Text = "FormDisabler";
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Starts as true so that the window stays open unless a changed flag reads false; if
		/// several changed at once, the last one checked wins, e.g. DisableAllFrames changed to
		/// false and DisableMainFrame changed to true leaves it open.
		/// </summary>
		private void OnUpdateObserver(object sender, EventArgs e)
		{
			bool bVal	= true;

			if(m_Observer.HasEntryChanged(GUISubjectNode.Instance.DisableAllFrames))
			{
				bVal	= GUISubjectNode.Instance.DisableAllFrames.Get();
			}

			if(m_Observer.HasEntryChanged(GUISubjectNode.Instance.DisableImageWindow))
			{
				bVal	= GUISubjectNode.Instance.DisableImageWindow.Get();
			}

			if(m_Observer.HasEntryChanged(GUISubjectNode.Instance.DisableMainFrame))
			{
				bVal	= GUISubjectNode.Instance.DisableMainFrame.Get();
			}

			if(!bVal)
			{
				Close();
			}
		}

		/// <summary>
		/// OnTick
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnTick(object sender, EventArgs e)
		{
			// Starting from 1.0 this steps through 0.8, 0.6 and 0.4 and then stops; after
			// SetBitmap has set 0.5, the test fails at once and the timer stops.
			if(m_dColorVal > 0.5f)
			{
				m_dColorVal -= 0.2f;
				TransformColor(m_dColorVal);
			}
			else
			{
				m_Timer.Stop();
				m_Timer.Enabled = false;
			}
		}

		/// <summary>
		/// OnResize
		/// </summary>
		/// <param name="e"></param>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);

			// Any move or resize of the cover snaps it back to the parent's bounds.
			if(m_ParentForm != null)
			{
				if(this.Location != m_ParentForm.Location)
				{
					this.Location	= m_ParentForm.Location;
				}
				if(this.Size != m_ParentForm.Size)
				{
					this.Size = m_ParentForm.Size;
				}
			}
		}

		/// <summary>
		/// OnLoad
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			
			// Aligns the cover with the parent before capturing, so the picture box shows the
			// snapshot at the parent's size.
			if(m_ParentForm != null)
			{
				if(this.Location != m_ParentForm.Location)
				{
					this.Location = m_ParentForm.Location;
				}

				if(this.Size != m_ParentForm.Size)
				{
					this.Size = m_ParentForm.Size;
				}

				if(pictureBox != null)
				{
					SetBitmap();
				}
			}

			if(m_ParentForm == MainWindow.Instance.MainForm)
			{
				GUISubjectNode.Instance.DisableFormCreated.Set(true);
				m_Observer.Update();
			}
		}

		private void SetBitmap()
		{
			if(m_ParentForm != null)
			{
				// Recaptures only when there is no bitmap yet or the parent's size has changed;
				// otherwise the earlier snapshot and brightness are kept.
				if(m_Bitmap == null || m_Bitmap.Size != m_ParentForm.Size)
				{
					m_Bitmap = new Bitmap(m_ParentForm.Width, m_ParentForm.Height);
					Tools.CaptureForm(m_ParentForm, ref m_Bitmap);
					
					// Each capture lowers brightness by 0.5, so the first one goes from 1.0 to
					// 0.5, i.e. half brightness.
					m_dColorVal -= 0.5f;
					TransformColor(m_dColorVal);

					pictureBox.Visible	= true;
				}
			}
		}
		
		/// <summary>
		/// Builds a fresh bitmap from the untouched m_Bitmap on every call, so the factor is always
		/// applied to the original capture: fCol 0.5 turns pixel (200, 100, 40) into (100, 50, 20)
		/// and leaves alpha unchanged.
		/// </summary>
		private void TransformColor(float fCol)
		{
			if(m_Bitmap != null)
			{
				Rectangle rect = new Rectangle(0,0,m_Bitmap.Width, m_Bitmap.Height);
  
				ImageAttributes ia = new ImageAttributes();
  
				Bitmap dest = new Bitmap(m_Bitmap.Width, m_Bitmap.Height);
				System.Drawing.Graphics gp = Graphics.FromImage(dest);
				
				// The diagonal 5 x 5 matrix scales the three color channels, keeps alpha at 1, and
				// its last row and column are the homogeneous term with no offset.
				float [][] colorMatrixElements = 
					{ new float[] {fCol, 0, 0,  0, 0},
					  new float[] {0,	fCol, 0,  0, 0},
					  new float[] {0,  0,		fCol, 0, 0},
					  new float[] {0,  0,		0, 1, 0},
					  new float[] {0,  0,		0, 0, 1}};

				ColorMatrix clrMatrix = new ColorMatrix(colorMatrixElements);
				ia.SetColorMatrix(clrMatrix);
				gp.DrawImage(m_Bitmap, rect, 0, 0, m_Bitmap.Width, m_Bitmap.Height, GraphicsUnit.Pixel , ia);
				gp.Dispose();

				pictureBox.Image = dest;
			}
		}
		
	}
}
