/*
 * Builds the illumination panel: one row for each microscope shutter and each microscope light
 * source, plus a stereo scenes row when a stereo fine-tuning base is present. The rows are stacked
 * vertically and filled with data from the active camera channel. The constructor order matters:
 * controls are created first, then the module name and help are set, then the observer registers
 * on the active channel index and on every channel's shutter, light-source and stereo nodes, and
 * finally the initial data is loaded. On each notification, a channel switch refreshes every row.
 * A change to a shutter, light source or stereo node refreshes only the matching row, and only for
 * the active channel. Rows are matched to channel entries by the Index value stored in each row.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.GUI;
using VelmeTro.General;

using HWServerConnection;
using SoftwarePatterns;

using LASAF.Controls.IlluminationWFControls;

namespace LASLife.Modules
{
	public class ModuleIlluminationWF : VelmeTro.GUI.LMSControlPanel
	{
		protected SoftwarePatterns.IObserver							m_Observer = null;

		protected bool											m_bCanDoAdvancedIllumination = true;

		private ScanDependentEnabler							m_myEnabler = null;
		
		/// <summary>
		/// Stays null unless the stereo fine-tuning base was reported at construction;
		/// UpdateStereoScenes checks for this.
		/// </summary>
		private LASAF.Controls.IlluminationWFControls.IlluminationWFStereoScenesControl	m_StereoScenesControl = null;

		public ModuleIlluminationWF()
		{
			m_Observer = SubjectManager.CreateObserver("ModuleIlluminationWF");
			m_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(OnUpdateObserver);

			// Init comes before Register and UpdateChannelData so that the rows exist when they
			// are first filled.
			Init();
			InitModule();
			Register();
			UpdateChannelData();
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(m_Observer != null)
				{
					m_Observer.Dispose();
					m_Observer = null;
				}
			}

			base.Dispose (disposing);
		}

		private void Register()
		{
			// Only the channels, shutters and light sources present at construction are
			// registered, because the lists are walked once here.
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex);

			foreach(HWServerConnection.ServerStateNode_CameraChannel channel in HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList)
			{
				m_Observer.Register(channel.StereoTLContrastMode);
				m_Observer.Register(channel.StereoTLBaseAperture);
				m_Observer.Register(channel.StereoTLBaseBalance);
				m_Observer.Register(channel.StereoTLZoomApertureControlMode);

				foreach(HWServerConnection.ServerStateNode_WFShutter shutter in channel.ShutterList)
				{
					m_Observer.Register(shutter.Open);
				}
				foreach(HWServerConnection.ServerStateNode_WFLightSource lightSource in channel.LightSourceList)
				{
					m_Observer.Register(lightSource.Intensity);
				}
			}
		}

		private void InitModule()
		{
			this.Text = "Illumination";
			this.Name = "ModuleIlluminationWF";
			this.HelpIcon = true;
			this.HelpClicked += new EventHandler(OnHelpClicked);
		}

		private void Init()
		{
			CreateControls();
		}

		private void CreateControls()
		{
			// nTop is where the next row goes and nHeight sums the same heights, so two shutter
			// rows of 40 and one light row of 50 sit at y 25, 65 and 105, and the panel height
			// becomes 25 + 130 + 10 = 165.
			int nTop = 25;
			int nHeight = nTop;

			int nCount = 0;

			// The number of rows comes from the microscope's lists, while the data they show comes
			// from the camera channel's lists.
			int nLightSourceCount = HWServerConnection.ServerStateNode_Root.Instance.Microscope.LightControl.MicroscopeShutterList.Count;
			int nMicroscopeLight = HWServerConnection.ServerStateNode_Root.Instance.Microscope.LightControl.MicroscopeLightSourceList.Count;
			bool IsStereoFineTune = HWServerConnection.ServerStateNode_Root.Instance.Microscope.StereoTLBase.IsStereoTLFinetuningBase.Value;

			m_myEnabler = new LASLife.Modules.ScanDependentEnabler();
			for(nCount = 0; nCount < nLightSourceCount; nCount++)
			{
				HWServerConnection.ServerStateNode_MicroscopeShutter light = (HWServerConnection.ServerStateNode_MicroscopeShutter)HWServerConnection.ServerStateNode_Root.Instance.Microscope.LightControl.MicroscopeShutterList[nCount];

				IlluminationWFShutterControl illuminationWFShutterControl = new IlluminationWFShutterControl(light.Name.Value);
				illuminationWFShutterControl.EnabledDividerDrawing(true);
  
				// Stores the node's own Index value, not the loop position; the update methods
				// look rows up by it.
				illuminationWFShutterControl.SetIndex((int)light.Index.Value);

				illuminationWFShutterControl.Location	= new Point(10,nTop);
				
				nTop = nTop + illuminationWFShutterControl.Height; 

				Controls.Add(illuminationWFShutterControl);

				m_myEnabler.Add(illuminationWFShutterControl);

				nHeight = nHeight + illuminationWFShutterControl.Height;
			}

            for (nCount = 0; nCount < nMicroscopeLight; nCount++)
            {
                HWServerConnection.ServerStateNode_MicroscopeLightSource light = (HWServerConnection.ServerStateNode_MicroscopeLightSource)HWServerConnection.ServerStateNode_Root.Instance.Microscope.LightControl.MicroscopeLightSourceList[nCount];

                IlluminationWFLightSourceControl illuminationWFLightSourceControl = new IlluminationWFLightSourceControl(light.Name.Value, light.RangeMin.Value, light.RangeMax.Value);
                illuminationWFLightSourceControl.EnabledDividerDrawing(true);

                illuminationWFLightSourceControl.SetIndex((int)light.Index.Value);

                illuminationWFLightSourceControl.Location = new Point(10, nTop);
 
                nTop = nTop + illuminationWFLightSourceControl.Height;

                Controls.Add(illuminationWFLightSourceControl);

                m_myEnabler.Add(illuminationWFLightSourceControl); 

                nHeight = nHeight + illuminationWFLightSourceControl.Height;
            }

			// The stereo flag is read only here, so a later change adds no row and
			// UpdateStereoScenes stays inactive.
			if(IsStereoFineTune)
			{
				m_StereoScenesControl				= new IlluminationWFStereoScenesControl();
				m_StereoScenesControl.EnabledDividerDrawing(true);
				m_StereoScenesControl.Location	= new System.Drawing.Point(10,nTop);
				nTop							+= m_StereoScenesControl.Height;
				Controls.Add(m_StereoScenesControl);
				m_myEnabler.Add(m_StereoScenesControl);
				nHeight							= nHeight + m_StereoScenesControl.Height;
			}

			this.Height = nHeight +10;
			// All rows are handed to the enabler, with Continuous turned off after every row has
			// been added.
			m_myEnabler.Continuous = false;
		}

		private void UpdateChannelData()
		{
			int nActiveIndex	= (int)(HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Value);
			HWServerConnection.ServerStateNode_CameraChannel channel	= GetChannelFromIndex(nActiveIndex);

			if(channel != null)
			{
				foreach(Control control in Controls)
				{
					// Controls that do not implement the interface are skipped.
					if(control is IlluminationWFControlInterface)
					{
						int nIndex	= ((IlluminationWFControlInterface)control).GetIndex();

						if(control is IlluminationWFShutterControl)
						{
							// An index outside the channel's list leaves the row untouched; for
							// example, a shutter row with index 3 is not updated when the list has
							// two entries.
							if(nIndex >= 0 && nIndex < channel.ShutterList.Count)
							{
								HWServerConnection.ServerStateNode_WFShutter shutter = (HWServerConnection.ServerStateNode_WFShutter)channel.ShutterList[nIndex];
								((IlluminationWFShutterControl)control).UpdateData(shutter);
							}
						}
                        else if (control is IlluminationWFLightSourceControl)
                        {
                            if (nIndex >= 0 && nIndex < channel.LightSourceList.Count)
                            {
                                HWServerConnection.ServerStateNode_WFLightSource lightSource = (HWServerConnection.ServerStateNode_WFLightSource)channel.LightSourceList[nIndex];
                                ((IlluminationWFLightSourceControl)control).UpdateData(lightSource);
                            }
                        }
						else
							((IlluminationWFControlInterface)control).UpdateChannelData(channel);
					}
				}
			}
		}

		/// <summary>
		/// Returns the list entry for an index from 0 to Count - 1 and null for a negative index;
		/// for an index at or beyond Count it returns the autofocus channel's WF channel only when
		/// that channel is active, e.g. Count 2, index 2 and autofocus active gives the autofocus
		/// WF channel.
		/// </summary>
		HWServerConnection.ServerStateNode_CameraChannel GetChannelFromIndex(int nActiveIndex)
		{
			bool bIsActive = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.IsActive.Get();
			HWServerConnection.ServerStateNode_CameraChannel channel	= null;

			if(nActiveIndex < HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.Count)
			{
				if(nActiveIndex >= 0)
				{
					channel = (HWServerConnection.ServerStateNode_CameraChannel)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList[nActiveIndex];
				}
			}
			else if(bIsActive)
			{
				channel	= HWServerConnection.ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel;
			}

			return channel;
		}

		private void UpdateShutterData(HWServerConnection.ServerStateNode_WFShutter shutter)
		{
			// Updates the first row whose stored index equals the shutter's index, then stops
			// searching.
			int nIndex	= shutter.Index.Value;

			foreach(Control control in Controls)
			{
				if(control is IlluminationWFShutterControl)
				{
					int nControlIndex	= ((IlluminationWFControlInterface)control).GetIndex();

					if(nControlIndex == nIndex)
					{
						((IlluminationWFShutterControl)control).UpdateData(shutter);
						break;
					}
				}
			}
		}

        private void UpdateLightSourceData(HWServerConnection.ServerStateNode_WFLightSource lightsource)
        {
            // Matches by index in the same way as UpdateShutterData, but for light-source rows.
            int nIndex = lightsource.Index.Value;

            foreach (Control control in Controls)
            {
                if (control is IlluminationWFLightSourceControl)
                {
                    int nControlIndex = ((IlluminationWFControlInterface)control).GetIndex();

                    if (nControlIndex == nIndex)
                    {
                        ((IlluminationWFLightSourceControl)control).UpdateData(lightsource);
                        break;
                    }
                }
            }
        }

		private void UpdateStereoScenes(HWServerConnection.ServerStateNode_CameraChannel channel)
		{
			if(m_StereoScenesControl != null)
			{
				m_StereoScenesControl.UpdateChannelData(channel);
			}
		}

		private void OnUpdateObserver(object source, EventArgs e)
		{
			bool IsStereoFineTune = HWServerConnection.ServerStateNode_Root.Instance.Microscope.StereoTLBase.IsStereoTLFinetuningBase.Value;

			// A channel switch reloads every row; the loop below may then refresh some rows a
			// second time.
			if(m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex))
			{
				UpdateChannelData();
			}

			HWServerConnection.ServerStateNode_CameraChannel activeChannel = GetChannelFromIndex((int)(HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Value));

			foreach(HWServerConnection.ServerStateNode_CameraChannel channel in HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList)
			{
				// Changes on channels other than the active one are ignored.
				if(channel != activeChannel)
					continue;

				// The flag is read fresh on each notification, and stereo node changes are applied
				// only while it is true.
				if(IsStereoFineTune)
				{
					if( m_Observer.HasEntryChanged(channel.StereoTLContrastMode)	||
						m_Observer.HasEntryChanged(channel.StereoTLBaseAperture)	||
						m_Observer.HasEntryChanged(channel.StereoTLBaseBalance)		||
						m_Observer.HasEntryChanged(channel.StereoTLZoomApertureControlMode)
						)
					{
						UpdateStereoScenes(channel);
					}
				}
			
			
				foreach(HWServerConnection.ServerStateNode_WFShutter shutter in channel.ShutterList)
				{
					if(m_Observer.HasEntryChanged(shutter.Open))
					{
						UpdateShutterData(shutter);
					}
				}
                foreach (HWServerConnection.ServerStateNode_WFLightSource lighsource in channel.LightSourceList)
                {
                    if (m_Observer.HasEntryChanged(lighsource.Intensity))
                    {
                        UpdateLightSourceData(lighsource);
                    }
                }

            }
		}
		
		private void OnHelpClicked(object sender, EventArgs e)
		{
			// Publishes this module's name as the help topic, and the following Update pushes the
			// change to other observers.
			GUISubject.GUISubjectNode.Instance.HelpID.Set(this.Name);

			m_Observer.Update();
		}
	}
}
