/*
 * Shows a vertical slider for a filter wheel's slot position, with a percentage label above it and
 * a label below it, and keeps the slider in step with the hardware server state. The constructor
 * looks up the laser node for the wheel's light source and, when a shutter exists, its
 * shutter-active node. It registers these and the wheel's current slot with an observer.
 * OnUpdateObserver moves the slider when the slot changes, tracks LaserOn and enables the control
 * from the laser power state, while dragging the slider writes the slot back to the wheel.
 */
#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

using System.Resources;

using VelmeTro.GUI;
using VelmeTro.Drawing;

using Helper = GUISubject.Helper;
using HWServerConnection;


using SoftwarePatterns;

using BRABETIX;

#endregion

namespace LASLife.Modules
{
	public class ModuleFilterWheelSlider : System.Windows.Forms.Control
	{

		private IObserver m_Observer;
		private VelmeTro.GUI.RALVONOTrackBar m_Slider_FW;
		private VelmeTro.GUI.LMSLabel    m_LabelWavelength;
		private VelmeTro.GUI.LMSLabel    m_LabelIntensity;

		
		private System.Drawing.Color        m_Color;

		/// <summary>
		/// Percentage shown for each slot index, filled by InitSlotExitationFW; slot index n reads
		/// element n.
		/// </summary>
		private ArrayList m_dSlotValueFW = new ArrayList();


		private ServerStateNode_FilterWheel m_FilterWheel;
		private ServerStateNode_Laser LaserNode;
		/// <summary>
		/// Mirrors the shutter-active value when the light source has a shutter; it stays false
		/// otherwise.
		/// </summary>
		public bool LaserOn;


		public event System.EventHandler ValueChanged;

		public ModuleFilterWheelSlider( ServerStateNode_FilterWheel FilterWheel, string Observer )
		{

			// LaserNode may be null; each later use checks for that, and the control then stays
			// enabled.
			LaserNode = GUISubject.Helper.LaserNodeHelper.GetSingleLaserNode((BRABETIX.ELightSourceQualifier)FilterWheel.LightSourceQualifier.Value);

			m_FilterWheel = FilterWheel;
			m_Observer = SubjectManager.CreateObserver( Observer );
			m_Observer.UpdateEvent += new ObserverUpdateHandler( OnUpdateObserver );
		
            m_Observer.Register(FilterWheel.CurrentSlotPosition);
			LaserOn =false;

			// The shutter-active node is only registered and read when the shutter helper returns
			// a can-do node for this light source.
			if (GUISubject.Helper.ShutterHelper.GetShutterCanDo((BRABETIX.ELightSourceQualifier)FilterWheel.LightSourceQualifier.Value)!=null)
				{
					m_Observer.Register(GUISubject.Helper.ShutterHelper.GetShutterActive((BRABETIX.ELightSourceQualifier)FilterWheel.LightSourceQualifier.Value));
					LaserOn= (bool)GUISubject.Helper.ShutterHelper.GetShutterActive((BRABETIX.ELightSourceQualifier)FilterWheel.LightSourceQualifier.Value).Get();
				}

			if (LaserNode != null)
			//wo nicht vorhanden ist keine Veränderung möglich
				{
					m_Observer.Register( LaserNode.PowerState );
				}


			SetStyle( ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true );
			SetStyle( ControlStyles.SupportsTransparentBackColor, true );
			BackColor = Color.Transparent;

			// Order matters: CreateControls builds the slider that LaserColor and InitControls
			// touch, and InitSlotExitationFW fills the table that InitControls indexes.
			CreateControls();

			InitSlotExitationFW();
			InitControls();
		}

		private void OnUpdateObserver( object sender, System.EventArgs e )
		{
			// Only changes to registered entries are seen here, so each branch matches a Register
			// call in the constructor.
			if ( m_Observer.HasEntryChanged( m_FilterWheel.CurrentSlotPosition ) )
			{
				UpdateMPsliderFW();
			}

			if (GUISubject.Helper.ShutterHelper.GetShutterCanDo((BRABETIX.ELightSourceQualifier)m_FilterWheel.LightSourceQualifier.Value)!=null)
					if ( m_Observer.HasEntryChanged( GUISubject.Helper.ShutterHelper.GetShutterActive((BRABETIX.ELightSourceQualifier)m_FilterWheel.LightSourceQualifier.Value) ) )
					{
						LaserOn = (bool)GUISubject.Helper.ShutterHelper.GetShutterActive((BRABETIX.ELightSourceQualifier)m_FilterWheel.LightSourceQualifier.Value).Get();
					}

			if (LaserNode != null)
			//wo nicht vorhanden ist keine Veränderung möglich
			{
				if ( m_Observer.HasEntryChanged( LaserNode.PowerState ) )
				{
					this.Enabled = this.AssociatedLaserPowerState();
				}

			}
		}


		private void OnValueChanged( object sender, System.EventArgs e )
		{
		}

		#region Properties

		private void OnScroll( object sender, System.EventArgs e )
		{
 		}

		public System.Drawing.Point ScreenPos
		{
			get
			{
				// Left and Bottom are in the parent's client coordinates, so the parent converts
				// them; the result is the bottom-center point on screen.
				if ( Parent != null )
				{
					// Bottom = Higher Top Value !!
					return( Parent.PointToScreen( new System.Drawing.Point( Left + Width / 2 , Bottom )));
				}
				return( new System.Drawing.Point( 0, 0 ) );
			}
		}

		#endregion

		#region Base Overrides

		protected override void OnResize( System.EventArgs e )
		{
			base.OnResize( e );
            
			// Labels take 11 pixels at top and bottom; for Height 200 the slider sits at y 13 with
			// height 174, ending at 187, just above the wavelength label at 189.
			m_LabelIntensity.Location = new System.Drawing.Point( 0, 0 );
			m_LabelIntensity.Size = new System.Drawing.Size( Width, 11 );

			m_LabelWavelength.Location = new System.Drawing.Point( 0, Height - 11 );
			m_LabelWavelength.Size = new System.Drawing.Size( Width, 11 );

			m_Slider_FW.Location = new System.Drawing.Point( 8, 13 );
			m_Slider_FW.Size = new System.Drawing.Size( 32, Height - 26 );
		}

		#endregion

		#region Control Creation

		protected virtual void CreateControls()
		{
			m_Slider_FW = new VelmeTro.GUI.RALVONOTrackBar();
			m_LabelWavelength = new VelmeTro.GUI.LMSLabel();
			m_LabelIntensity = new VelmeTro.GUI.LMSLabel();

			Text = "FW Slider";

			Controls.Add( m_LabelIntensity );
			Controls.Add( m_LabelWavelength);
			Controls.Add( m_Slider_FW );
			

			m_LabelIntensity.Location = new System.Drawing.Point( 0, 0 );
			m_LabelIntensity.Size = new System.Drawing.Size( this.Width, 18 );
			m_LabelIntensity.Text = "0 %";
			m_LabelIntensity.TextAlign = ContentAlignment.MiddleCenter;

			m_LabelWavelength.Location = new System.Drawing.Point( 0, this.Height - 18 );
			m_LabelWavelength.Size = new System.Drawing.Size( this.Width, 18 );
			m_LabelWavelength.Text = "Fw";
			m_LabelWavelength.TextAlign = ContentAlignment.MiddleCenter;


			m_Slider_FW.AutoSize = false;
			m_Slider_FW.Location = new System.Drawing.Point( 5, 20 );
			// Range 0 to 7 fits the eight entries of the slot table until InitControls loads the
			// wheel's own limits.
			m_Slider_FW.Maximum = 7;
			m_Slider_FW.Minimum = 0;
			m_Slider_FW.Value = 0;
			m_Slider_FW.Tag = 0;
			m_Slider_FW.Orientation = System.Windows.Forms.Orientation.Vertical;
			m_Slider_FW.Size = new System.Drawing.Size( 32, this.Height - 40 );
			m_Slider_FW.TickFrequency = 1;

			m_Slider_FW.ValueChanged += new System.EventHandler( m_Slider_FW_ValueChanged );
			m_Slider_FW.Scroll +=	new System.EventHandler( OnScroll );


			// LaserNode is already set by the constructor, so the initial enabled state follows
			// the laser power.
			this.Enabled = this.AssociatedLaserPowerState();
			this.LaserColor = VelmeTro.Drawing.Draw.GetColorFromWaveLength( 0 );  
  
		}


		protected bool AssociatedLaserPowerState()
		{
			// Defaults to true so a light source without a laser node keeps the slider usable.
			bool EnabledLaserPowerValue = true;
			if (LaserNode != null)
			{
				EnabledLaserPowerValue = LaserNode.PowerState.Value;
			}
			return(EnabledLaserPowerValue);

		}

		protected void InitControls()
		{
			// Loads the wheel's slot limits and current slot, then shows the matching percentage;
			// slot 2 shows "12.5 %".
			m_Slider_FW.Maximum = (int)m_FilterWheel.SlotIndexMax.Get();
			m_Slider_FW.Minimum = (int)m_FilterWheel.SlotIndexMin.Get();
			m_Slider_FW.Value = (int)m_FilterWheel.CurrentSlotPosition.Get();
			double rr = (double)m_dSlotValueFW[m_Slider_FW.Value];
			m_LabelIntensity.Text =  rr.ToString()+" %";
		}

		protected void UpdateMPsliderFW()
		{
			// Runs when the observer reports a new slot from the server, so slider and label
			// follow the node rather than user input.
			m_Slider_FW.Value = (int)m_FilterWheel.CurrentSlotPosition.Get();
			double rr = (double)m_dSlotValueFW[m_Slider_FW.Value];
			m_LabelIntensity.Text =  rr.ToString()+" %";

		}


		protected void SendValueChangedEvent()
		{
			// Raises ValueChanged with empty event data; nothing is raised when no handler is
			// attached.
			if ( ValueChanged != null )
					ValueChanged(this, new EventArgs() );

		}

		#endregion

		#region Properties

		public System.Drawing.Color LaserColor
		{
			get
			{
				return( m_Color );
			}
			set
			{
				m_Color = value;
				// The slider's fill runs from the chosen color to a darker shade of it made by
				// getDarkColor with 120.
				m_Slider_FW.GradientFillColor_1 = m_Color;
				m_Slider_FW.GradientFillColor_2 = VelmeTro.Drawing.Draw.getDarkColor( m_Color, 120 );
				m_Slider_FW.ColorFiller = true;
				m_Slider_FW.UseGradientFillColoring = true;

			}
		}
		
		public int Wavelength
		{
			get
			{
				// Parses the label text back to an integer, returning what the setter last wrote
				// as text.
				return(Convert.ToInt32(m_LabelWavelength.Text)); 
			}

			set 
			{ 
				m_LabelWavelength.Text = value.ToString();
			}

		}
		#endregion



		public void  InitSlotExitationFW()
		{
			// Eight entries, one per slot index 0 to 7; the element at index n is shown as the
			// percentage for slot n, so index 7 shows "100 %".
			double rr=3;
			m_dSlotValueFW.Add(rr);
			rr=6;
			m_dSlotValueFW.Add(rr);
			rr=12.5;
			m_dSlotValueFW.Add(rr);
			rr=25;
			m_dSlotValueFW.Add(rr);
			rr=40;
			m_dSlotValueFW.Add(rr);
			rr=50;
			m_dSlotValueFW.Add(rr);
			rr=80;
			m_dSlotValueFW.Add(rr);
			rr=100;
			m_dSlotValueFW.Add(rr);

		}


		#region ChangeValue


		private void m_Slider_FW_ValueChanged(object sender, System.EventArgs e)
		{
			// Writes the chosen slot to the wheel's node first, then asks the observer to update.
			this.m_FilterWheel.CurrentSlotPosition.Set(m_Slider_FW.Value);
			m_Observer.Update();
			
			if (m_Slider_FW != null)
			{
				// The index is checked against the table, so a slot outside its eight entries
				// leaves the label unchanged.
				if ((m_Slider_FW.Value >= 0) && (m_Slider_FW.Value < m_dSlotValueFW.Count))
				{
					double rr = (double)m_dSlotValueFW[m_Slider_FW.Value];
					m_LabelIntensity.Text =  rr.ToString()+" %";
				}
			}       

		}
		#endregion

		#region openMetod_resource
		protected override void Dispose( bool disposing )
		{
			// The observer is disposed once and then set to null, so a later Dispose call skips
			// it.
			if( disposing && m_Observer != null )
			{
				m_Observer.Dispose();
				m_Observer = null;
			}

			base.Dispose( disposing );
		}
		#endregion
	}
}
