/*
 * Shows and sets the wavelength of the camera's active channel, using a track bar, a text box and
 * a spectrum strip that draws one laser line at the chosen value. The constructor registers an
 * observer on the active channel index and on each channel's wavelength node, then builds the
 * controls and loads them from the server state. Changes from the server arrive through the
 * observer and refresh the controls. A user edit in either control writes the active channel's
 * wavelength, syncs the other control, calls the observer's Update and redraws the spectrum.
 * Wavelength limits and unit come from the camera's channel list.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using VelmeTro.GUI;
using SoftwarePatterns;
using GUISubject;
using ResLibrary;
using HWServerConnection;
using LASLife.Controls;

namespace LASLife.Modules
{
	public class ModuleMonochromator : LMSControlPanel
	{
		private	IObserver m_Observer;
		private	LMSLabel m_LabelWavelength;
		private RALVONOTextBox m_TextBoxWavelength;
		private RALVONOTrackBar m_TrackBarWavelength;
		private SpectrumControl	m_SpectrumControl;
		/// <summary>
		/// Holds only the current wavelength, and is reused as the spectrum control's LaserLines
		/// list.
		/// </summary>
		private	ArrayList m_Wavelength = new ArrayList();
	
		public ModuleMonochromator()
		{
			m_Observer = SubjectManager.CreateObserver("ModuleMonochromator");
			m_Observer.UpdateEvent	+=	new ObserverUpdateHandler(OnUpdateObserver);
			// Registering the active index and every channel's wavelength present now means a
			// change to any of them raises OnUpdateObserver.
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex);
			foreach(ServerStateNode_CameraChannel channel in ServerStateNode_Root.Instance.Camera.ChannelList)
			{
				m_Observer.Register(channel.Wavelength);
			}
			InitControl();
			CreateControls();
		}

		protected override void Dispose(bool disposing)
		{
			if(m_Observer != null)
			{
				// Disposing the observer stops it from delivering updates to this panel after
				// disposal.
				m_Observer.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Refreshes the controls once for a changed active index and once more for each channel
		/// whose wavelength changed, so two changed wavelengths cause two refreshes.
		/// </summary>
		private	void OnUpdateObserver(object sender, EventArgs e)
		{
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex))
			{
				UpdateWavelengthControls();
			}
			foreach(ServerStateNode_CameraChannel channel in ServerStateNode_Root.Instance.Camera.ChannelList)
			{
				if(m_Observer.HasEntryChanged(channel.Wavelength))
				{
					UpdateWavelengthControls();
				}
			}
		}
		/// <summary>
		/// Writes the track bar value to the active channel and mirrors it in the text box. Any
		/// failure, including an out-of-range channel index, is traced and reported with the
		/// invalid-number message.
		/// </summary>
		private void m_TrackBarWavelength_ValueChanged(object sender, EventArgs e)
		{
			try
			{
				// The value is read as UInt32 and then narrowed to int before it is used as a list
				// index.
				int	index = (int)(UInt32)ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
				ServerStateNode_CameraChannel cameraChannel = (ServerStateNode_CameraChannel)ServerStateNode_Root.Instance.Camera.ChannelList[index];
				cameraChannel.Wavelength.Set(m_TrackBarWavelength.Value);
				m_TextBoxWavelength.Text = Convert.ToString(m_TrackBarWavelength.Value);
				// Repaints the text box at once so the number follows the track bar while it is
				// dragged.
				m_TextBoxWavelength.Update();
				m_Observer.Update();
				UpdateSpectrumControl();
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
				RALVONOMessageBox.Show("Sorry, this is not a valid number.");
			}
		}

		/// <summary>
		/// Parses the submitted text, clamps it to the channel list limits and writes it to the
		/// active channel. Non-numeric text makes Convert.ToInt32 throw, and the message appears on
		/// the text box itself.
		/// </summary>
		private void m_TextBoxWavelength_TextSubmitted(object sender, EventArgs e)
		{
			try
			{
				int	wavelength		= Convert.ToInt32(m_TextBoxWavelength.Text);
				int	minWavelength	= (int)ServerStateNode_Root.Instance.Camera.ChannelList.WaveLengthMin.Get();
				int	maxWavelength	= (int)ServerStateNode_Root.Instance.Camera.ChannelList.WaveLengthMax.Get();

				// With limits 400 and 700, an entry of 750 becomes 700 and 350 becomes 400. Max is
				// applied last, so if min exceeds max the result is min.
				wavelength		= Math.Min(maxWavelength, wavelength);
				wavelength		= Math.Max(minWavelength, wavelength);

				int	index = (int)(UInt32)ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
				ServerStateNode_CameraChannel cameraChannel = (ServerStateNode_CameraChannel)ServerStateNode_Root.Instance.Camera.ChannelList[index];
	
				cameraChannel.Wavelength.Set(wavelength);
				m_TrackBarWavelength.Value = wavelength;
				m_Observer.Update();
				UpdateSpectrumControl();
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
				m_TextBoxWavelength.ShowValidationMessage("Sorry, this is not a valid number.");
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// Layout is skipped while the base panel animates.
			if(!m_bDoAnimation)
			{
				m_LabelWavelength.Location			= new Point(5, 22);
				m_LabelWavelength.Size				= new Size(200,23);
				m_TrackBarWavelength.Location		= new Point(5, m_LabelWavelength.Bottom+2);
				// The track bar leaves 50 pixels on the right. For Width 300 it spans 5 to 255,
				// and the 40-pixel text box sits at 255 to 295.
				m_TrackBarWavelength.Size			= new Size(Width - 50, 32);
				m_TextBoxWavelength.Location		= new Point(m_TrackBarWavelength.Right, m_LabelWavelength.Bottom+2 );
				m_TextBoxWavelength.Size			= new Size(40, 23);
				m_SpectrumControl.Location			= new Point(m_TrackBarWavelength.Left+10, m_TrackBarWavelength.Bottom + 5);
				m_SpectrumControl.Size				= new Size(m_TrackBarWavelength.Width-20,22);
				// Setting Height raises OnResize again. The second pass finds the height already
				// fitted and stops, so the size-changed event is sent only once per real change.
				if(Height != m_SpectrumControl.Bottom + 8)
				{
					Height							= m_SpectrumControl.Bottom + 8;
					SendSizeChangedEvent();
				}	
			}
		}
		protected	void InitControl()
		{
			this.Text								= ResLibrary.ResObj.Instance.GetString("ID_ModuleMonochromator_Caption");
			Name									= "ModuleMonochromator";
			HelpIcon								= true ;
			HelpClicked								+= new EventHandler(ModuleMonochromator_HelpClicked);
		}
		protected	void CreateControls()
		{
			CreateWavelengthControls();
			CreateSpectrumControl();
			InitWavelengthControls();
		}
		protected void CreateWavelengthControls()
		{
			m_LabelWavelength						= new LMSLabel();
			m_LabelWavelength.Name					= "m_LabelWavelength";
			m_LabelWavelength.Anchor				= AnchorStyles.Left | AnchorStyles.Top;	
			m_LabelWavelength.TextAlign				= ContentAlignment.MiddleLeft;
			m_LabelWavelength.Text					= ResLibrary.ResObj.Instance.GetString("ID_ModuleMonochromator_Wavelength");

			m_TextBoxWavelength						= new RALVONOTextBox();
			m_TextBoxWavelength.Name				= "m_TextBoxWavelength";
			m_TextBoxWavelength.Anchor				= AnchorStyles.Left | AnchorStyles.Top;	
			m_TextBoxWavelength.TextAlign			= HorizontalAlignment.Right;
			m_TextBoxWavelength.AutoSubmit			= false;
			m_TextBoxWavelength.TextSubmitted	    += new EventHandler(m_TextBoxWavelength_TextSubmitted);
			
			m_TrackBarWavelength					= new RALVONOTrackBar();
			m_TrackBarWavelength.Name				= "m_TrackBarWavelength";
			m_TrackBarWavelength.Anchor				= AnchorStyles.Left | AnchorStyles.Top;	
			m_TrackBarWavelength.ValueChanged		+= new EventHandler(m_TrackBarWavelength_ValueChanged);

			m_LabelWavelength.Location				= new Point(5, 22);
			m_LabelWavelength.Size					= new Size(200,23);
			// This first placement puts the text box left of the track bar. OnResize later moves
			// it to the track bar's right.
			m_TextBoxWavelength.Location			= new Point(5, m_LabelWavelength.Bottom+2);
			m_TextBoxWavelength.Size				= new Size(30, 23);
			m_TrackBarWavelength.Location			= new Point(m_TextBoxWavelength.Right + 5, m_LabelWavelength.Bottom+2 );
			m_TrackBarWavelength.Size				= new Size(Width - (m_TextBoxWavelength.Right+10), 32);

			Controls.Add(m_LabelWavelength);
			Controls.Add(m_TextBoxWavelength);
			Controls.Add(m_TrackBarWavelength);
		}
		protected void CreateSpectrumControl()
		{
			m_SpectrumControl						= new SpectrumControl();
			m_SpectrumControl.Anchor				= AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;	
			m_SpectrumControl.Location				= new Point(0, 0);
			// The 90-pixel height is temporary. OnResize sets the strip to 22 pixels under the
			// track bar.
			m_SpectrumControl.Size					= new Size(Width, 90);
			// The spectrum range matches the wavelength limits, so the laser line lines up with
			// the track bar position.
			m_SpectrumControl.Minimum				= (int)ServerStateNode_Root.Instance.Camera.ChannelList.WaveLengthMin.Get();
			m_SpectrumControl.Maximum				= (int)ServerStateNode_Root.Instance.Camera.ChannelList.WaveLengthMax.Get();
			m_SpectrumControl.Ruler					= false;
			m_SpectrumControl.ShowLaserString		= false;
			m_SpectrumControl.LightColorFactor		= 100;
			m_SpectrumControl.DarkColorFactor		= 20;
			m_SpectrumControl.LaserLineWidth		= 3;
			Controls.Add(m_SpectrumControl);
		}
		/// <summary>
		/// Loads limits, current wavelength and unit from the server. If the active index is out of
		/// range, the controls keep their defaults. Failures are traced and shown in a message box.
		/// </summary>
		protected void InitWavelengthControls()
		{
			try
			{
				int	min						= (int)ServerStateNode_Root.Instance.Camera.ChannelList.WaveLengthMin.Get();
				int	max						= (int)ServerStateNode_Root.Instance.Camera.ChannelList.WaveLengthMax.Get();
				int	index					= (int)(UInt32)ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
				if(index < ServerStateNode_Root.Instance.Camera.ChannelList.Count)
				{
					ServerStateNode_CameraChannel cameraChannel = (ServerStateNode_CameraChannel)ServerStateNode_Root.Instance.Camera.ChannelList[index];
					int	wavelenth				= (int)cameraChannel.Wavelength.Get();
					string wavelengthUnit		= (string)ServerStateNode_Root.Instance.Camera.ChannelList.WaveLengthUnit.Get();
		
					m_TrackBarWavelength.Maximum			= max;	
					m_TrackBarWavelength.Minimum			= min;
					int	modulo							= 0;
					// The tick spacing is a tenth of the range, rounded half up. For 400 to 700 it
					// is 30. For 400 to 745, 345/10 is 34 with remainder 5, giving 35. The else
					// branch applies the same rule to reversed limits.
					if(max >= min)
					{
						modulo = (max - min)/10;
						long	rest = (max-min)%10;
						if(rest >= 5)
							modulo++;
					}
					else
					{
						modulo = (min - max)/10;
						long	rest = (min-max)%10;
						if(rest >= 5)
							modulo++;
					}
					m_TrackBarWavelength.TickFrequency		= modulo;
					m_TrackBarWavelength.ShowTicks			= false;
					m_TrackBarWavelength.Value				= wavelenth;
					m_TextBoxWavelength.Text				= Convert.ToString(wavelenth);
					// Adds the unit in square brackets after the caption set in
					// CreateWavelengthControls.
					m_LabelWavelength.Text					+= " [" + wavelengthUnit + "]";
				}
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
				RALVONOMessageBox.Show("Can't initialize monochromator wavelength.");
			}
		}
		/// <summary>
		/// Copies the server value into the controls without writing it back. ValueWithoutEvent
		/// keeps the track bar handler from sending the value to the server again. Errors are only
		/// traced.
		/// </summary>
		protected void UpdateWavelengthControls()
		{
			try
			{
				int	index					= (int)(UInt32)ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
				if(index < ServerStateNode_Root.Instance.Camera.ChannelList.Count)
				{
					ServerStateNode_CameraChannel cameraChannel = (ServerStateNode_CameraChannel)ServerStateNode_Root.Instance.Camera.ChannelList[index];
					int	wavelenth				= (int)cameraChannel.Wavelength.Get();
					m_TrackBarWavelength.ValueWithoutEvent	= wavelenth;
					m_TextBoxWavelength.Text				= Convert.ToString(wavelenth);
					UpdateSpectrumControl();
				}
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
			}
		}
		protected void UpdateSpectrumControl()
		{
			m_Wavelength.Clear();
			// Reads the track bar, so callers set the track bar value before calling this.
			m_Wavelength.Add(m_TrackBarWavelength.Value );
			m_SpectrumControl.LaserLines			= m_Wavelength;
		}
		private void ModuleMonochromator_HelpClicked(object sender, EventArgs e)
		{
			// Publishes this panel's Name as the help ID, then pushes it through the observer.
			GUISubjectNode.Instance.HelpID.Set(Name);
			m_Observer.Update();
		}
	}
}
