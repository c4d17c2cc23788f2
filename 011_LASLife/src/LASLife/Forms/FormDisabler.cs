/*
 * Shows a borderless overlay that covers a parent form with a darkened snapshot of it, captured
 * when the overlay loads and drawn into a docked picture box. An observer watches three GUI
 * subject entries and closes the overlay when a changed entry reads false. When the parent is
 * MainFrame.Instance, the overlay stores itself in a static field read through Instance. In that
 * case it also sets DisableFormCreated to true on load and to false on dispose, notifying
 * observers each time. A 50 ms timer handler can lower the snapshot's brightness further in steps.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using LASLife.GUI;
using SoftwarePatterns;

namespace LASLife.Forms
{
	/// <summary>
	/// Overlay form showing a darkened snapshot of a disabled form.
	/// </summary>
	public class FormDisabler : System.Windows.Forms.Form
	{

		#region variable members

		private System.Windows.Forms.PictureBox pictureBox;
		private IObserver							m_Observer;
		private GUISubjectNode				m_GUISubject;
		private Form									m_ParentForm;

		private Bitmap								m_Bitmap;
		private Timer									m_Timer;
		/// <summary>
		/// Brightness multiplier for the snapshot's red, green and blue channels. It starts at 1,
		/// which leaves the colours unchanged, and SetBitmap subtracts 0.5, so the first capture is
		/// shown at half brightness.
		/// </summary>
		private	float									m_dColorVal = 1F;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion

		#region construction and destruction
		public FormDisabler(Form ParentForm)
		{
			m_GUISubject = GUISubjectNode.Instance;

			m_Observer = SubjectManager.CreateObserver("FormDisabler");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(this.OnUpdateObserver);

			// A change to any of these three entries raises OnUpdateObserver, which decides
			// whether the overlay closes.
			m_Observer.Register(m_GUISubject.DisableAllFrames);
			m_Observer.Register(m_GUISubject.DisableImageWindow);
			m_Observer.Register(m_GUISubject.DisableMainFrame);

			m_Timer = new Timer();
			m_Timer.Enabled = false;
			m_Timer.Interval = 50;
			m_Timer.Tick += new EventHandler(OnTick);

			m_ParentForm = ParentForm;

			// Forces the parent to repaint now, ahead of the capture taken in OnLoad.
			m_ParentForm.Refresh();

			InitializeComponent();

			// Only the size is copied here; OnLoad and OnResize also align the location with the
			// parent.
			this.Size = m_ParentForm.Size;

			TopMost = false;
			// Only an overlay over the main frame becomes the static Instance; overlays over other
			// forms leave it untouched.
			if (m_ParentForm == MainFrame.Instance)
				m_TheFormDisabler = this;
		}
		#endregion

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( 
			bool disposing )
		{
			// Cleanup is wrapped so that an exception is traced and base.Dispose still runs
			// afterwards.
			try
			{
				// Undoes what OnLoad published for the main frame: clears the static instance and
				// notifies observers that DisableFormCreated is false.
				if (m_ParentForm == MainFrame.Instance )
				{
					m_TheFormDisabler = null;
					m_GUISubject.DisableFormCreated.Set(false);
					m_Observer.Update();
				}

				if (m_Observer != null)
					m_Observer.Dispose();

				if( disposing )
				{
					// The parent is made visible again only on an explicit dispose.
					m_ParentForm.Visible = true;
					if(components != null)
					{
						components.Dispose();
					}
				}
			}
			catch(Exception exception)
			{
				DebugTracer DbgTrace = new DebugTracer();
				DbgTrace.Write(exception);
				DbgTrace.Trace();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Management Functions
		// singleton access
		static FormDisabler m_TheFormDisabler;
		/// <summary>
		/// Returns the overlay currently covering MainFrame, or null when none has been created or
		/// after it has been disposed.
		/// </summary>
		public static FormDisabler Instance
		{
			get{return m_TheFormDisabler;}

		}

		#endregion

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

		#region Event handler
		
		/// <summary>
		/// Starts as true, so a notification in which none of the three entries changed keeps the
		/// form open. Changed entries are read in order and the last one wins. For example, if
		/// DisableAllFrames changed to false and DisableMainFrame changed to true, the result is
		/// true and the overlay stays.
		/// </summary>
		private void OnUpdateObserver(object sender, EventArgs e)
		{
			bool	bValueChanged = true;
			if ( m_Observer.HasEntryChanged(m_GUISubject.DisableAllFrames) )
			{
				bValueChanged = (bool)m_GUISubject.DisableAllFrames.Get();
			}
			if ( m_Observer.HasEntryChanged(m_GUISubject.DisableImageWindow) )
			{
				bValueChanged = (bool)m_GUISubject.DisableImageWindow.Get();
			}
			if ( m_Observer.HasEntryChanged(m_GUISubject.DisableMainFrame) )
			{
				bValueChanged = (bool)m_GUISubject.DisableMainFrame.Get();
			}
		
			if (!bValueChanged)
				Close();
		}

		private void OnTick(object sender, EventArgs e)
		{
			// Each tick lowers the brightness by 0.2 and redraws. Starting from 1, ticks give 0.8,
			// 0.6 and then about 0.4, after which the next tick stops the timer. Starting from
			// 0.5, the first tick stops it.
			if ( m_dColorVal > 0.5f )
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

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);

			// Keeps the overlay pinned over the parent. A size change made here raises OnResize
			// again, but that second pass finds both values equal and changes nothing.
			if ( m_ParentForm != null )
			{
				if ( this.Location != m_ParentForm.Location)
					this.Location	= m_ParentForm.Location;
				if ( this.Size != m_ParentForm.Size)
					this.Size			= m_ParentForm.Size;
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			if ( m_ParentForm != null )
			{
				if ( this.Location != m_ParentForm.Location)
					this.Location	= m_ParentForm.Location;
				if ( this.Size != m_ParentForm.Size)
					this.Size			= m_ParentForm.Size;
				if ( pictureBox != null )
					this.SetBitmap();
			}

			// DisableFormCreated is published only after the snapshot has been placed in the
			// picture box.
			if ( m_ParentForm == MainFrame.Instance )
			{
				m_GUISubject.DisableFormCreated.Set(true);
				m_Observer.Update();
			}
		}
		#endregion

		#region Setting Bitmap to form
		private void SetBitmap()
		{
			if ( m_ParentForm != null )
			{
				// Recaptures only when there is no bitmap yet or the parent's size has changed.
				// Each recapture subtracts another 0.5, so a second one would take the brightness
				// from 0.5 to 0.
				if ( m_Bitmap == null || m_Bitmap.Size != m_ParentForm.Size )
				{
					m_Bitmap = new Bitmap(m_ParentForm.Width, m_ParentForm.Height);
					VelmeTro.Win32.Tools.CaptureForm(m_ParentForm, ref m_Bitmap);
					
					m_dColorVal -= 0.5f;
					TransformColor(m_dColorVal);
				
					pictureBox.Visible = true;
				}
			}
		}

		/// <summary>
		/// Scales each colour channel by fCol through a diagonal colour matrix while leaving alpha
		/// alone; for example, 0.5 turns (200, 100, 50) into (100, 50, 25). It always draws from
		/// the untouched capture, so repeated calls do not compound the darkening.
		/// </summary>
		private void TransformColor(float fCol)
		{
			if ( m_Bitmap != null )
			{
				Rectangle rect = new Rectangle(0, 0, m_Bitmap.Width, 
					 m_Bitmap.Height);

				System.Drawing.Imaging.ImageAttributes imgattr = new System.Drawing.Imaging.ImageAttributes();

				Bitmap	bmp = new Bitmap(m_Bitmap.Width, m_Bitmap.Height);
				Graphics g = Graphics.FromImage(bmp);

				System.Drawing.Imaging.ColorMatrix matrix = new System.Drawing.Imaging.ColorMatrix(new float[][]{
																																																				new float[]{fCol, 0, 0, 0, 0},
																																																				new float[]{0, fCol, 0, 0, 0},
																																																				new float[]{0, 0, fCol, 0, 0},
																																																				new float[]{0, 0, 0, 1, 0},
																																																				new float[]{0, 0, 0, 0, 1},});
				imgattr.SetColorMatrix(matrix);
				g.DrawImage(m_Bitmap, rect, 0, 0, m_Bitmap.Width, m_Bitmap.Height, GraphicsUnit.Pixel, imgattr);
				g.Dispose();
				pictureBox.Image = bmp;
			}
		}
		#endregion
	}
}
