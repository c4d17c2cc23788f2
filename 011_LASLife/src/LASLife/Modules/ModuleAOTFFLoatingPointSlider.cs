/*
 * Shows one AOTF laser line as an integer slider with a wavelength label in tenths, kept in step
 * with server state through one observer. The constructor builds the controls and registers the
 * observer on the show-background flag. RegisterObserver with a laser-line node registers that
 * node, takes its first child as the value node and registers that too. Each observer callback
 * reloads the slider from the low or the normal intensity, chosen by that flag, and falls back to
 * an offset or gain entry when no value node is set.
 */
#region Usings

using System;

using BRABETIX;
using HWServerConnection;
using SoftwarePatterns;
using VelmeTro.GUI;
using GUISubject.Helper;
using GUISubject;
using MacroInterface;
using VelmeTro.Drawing;

#endregion

namespace LASLife.Modules
{
	public class ModuleAOTFFLoatingPointSlider : ModuleAOTFSlider
	{

		#region Constructors

		public ModuleAOTFFLoatingPointSlider()
		{
			m_LaserLineValueNode = null;

			CreateControls();
			m_Observer = SubjectManager.CreateObserver( "AOTFSliderObserver" );
			m_Observer.UpdateEvent += new ObserverUpdateHandler( this.OnUpdateObserver );

			m_Observer.Register( GUISubjectNode.Instance.ConfocalShowBackgroundAOTFValues );

		}

		#endregion

		#region Properties

		public int Wavelength
		{
			get
			{
				try
				{
                    if (m_LaserLineNode != null)
                    {
                        return m_LaserLineNode.WaveLength.Value;
                    }
                    else
                    {
                        // -1 means no laser-line node is registered yet, while 0 is returned when
                        // reading the node throws.
                        return -1;
                    }
				}
				catch( Exception ex )
				{
					DebugTracer ot = new DebugTracer();
					ot.Write( ex );
					ot.Trace();
					return 0;
				}
			}
			set
			{
				// The setter only writes the label and stores nothing, and the getter reads the
				// node instead. Example: 5325 is shown as "532.5".
				double dWave = (double)(value * 0.1);
				m_LabelWavelength.Text = dWave.ToString("0.0");
			}
		}

		#endregion

		#region Methods

		public void RegisterObserver( ServerStateNode_AOTFLaserLineValue LaserLineValueNode )
		{
			
			m_LaserLineValueNode = LaserLineValueNode;

			m_Observer.Register( m_LaserLineValueNode );

			bool displayLow = GUISubjectNode.Instance.ConfocalShowBackgroundAOTFValues.Get();
			double	nIntensityValue = 0;

			// With NoBackgroundIntensity set, the slider is disabled while background values are
			// displayed.
			if( m_NoBackgroundIntensity )
			{
				Enabled = !displayLow;
			}

			// The flag picks which intensity the slider shows: LowIntensity when background values
			// are displayed, otherwise Intensity.
			if( displayLow )
			{
				nIntensityValue = m_LaserLineValueNode.LowIntensity.Get();
			}
			else
			{
				nIntensityValue = m_LaserLineValueNode.Intensity.Get();
			}
			m_SliderAOTF.ValueWithoutEvent = Convert.ToInt32( nIntensityValue );
			SetIntensityText();
		}

		public void RegisterObserver( ServerStateNode_AOTFLaserLine LaserLineNode )
		{
			
			m_LaserLineNode = LaserLineNode;

			m_Observer.Register( m_LaserLineNode );
			ServerStateNode_AOTFLaserLineValue laserLineValueNode;
			// The first child of a laser-line node is taken as its value node, so the intensity is
			// loaded before the wavelength label is set.
			laserLineValueNode = (ServerStateNode_AOTFLaserLineValue)m_LaserLineNode[0];
			RegisterObserver(laserLineValueNode);

			Wavelength = m_LaserLineNode.WaveLength.Get();
			LaserColor = Draw.GetColorFromWaveLength( Wavelength );
		}

		protected void OnUpdateObserver( object sender, EventArgs e )
		{
			double nIntensityValue = 0;
			if( m_LaserLineValueNode != null )
			{
				bool displayLow = GUISubjectNode.Instance.ConfocalShowBackgroundAOTFValues.Get();
				if( m_NoBackgroundIntensity )
				{
					Enabled = !displayLow;
				}
				if( displayLow )
				{
					nIntensityValue = m_LaserLineValueNode.LowIntensity.Get();
				}
				else
				{
					nIntensityValue = m_LaserLineValueNode.Intensity.Get();
				}
				// check if any value is in the range of (0.0, 1.0)  -> convert to 1!
				m_SliderAOTF.ValueWithoutEvent = (nIntensityValue > 0 && nIntensityValue < 1) ? 1 : Convert.ToInt32( nIntensityValue );
				SetIntensityText();

				// The wavelength label and colour refresh only when the observer reports that the
				// wavelength entry itself changed.
				if( m_LaserLineNode != null && m_Observer.HasEntryChanged( m_LaserLineNode.WaveLength ) )
				{
					Wavelength = m_LaserLineNode.WaveLength.Get();
					LaserColor = Draw.GetColorFromWaveLength( Wavelength );
				}
			}
				
			else
				if( m_OffsetEntry != null )
			{
				
				// Offset is checked before gain, and each refreshes the slider only when its own
				// entry changed. Example: an offset of 12.6 becomes position 13.
				if( m_Observer.HasEntryChanged( m_OffsetEntry ) )
				{
					m_SliderAOTF.ValueWithoutEvent = Convert.ToInt32( m_OffsetEntry.Get() );
					SetIntensityText();
				}
			}
			else
				if( m_GainEntry != null )
			{
				if( m_Observer.HasEntryChanged( m_GainEntry ) )
				{
					m_SliderAOTF.ValueWithoutEvent = Convert.ToInt32( m_GainEntry.Get() );
					SetIntensityText();
				}
			}
		}

		#endregion

	}
}
