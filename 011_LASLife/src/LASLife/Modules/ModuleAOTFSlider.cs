/*
 * A vertical slider control with an intensity label above it and a wavelength label below it, used
 * to edit one bound value. The value is a laser line's normal or low (background) intensity, an
 * AOTF gain entry, or an AOTF offset entry; the GUISubjectNode flag
 * ConfocalShowBackgroundAOTFValues picks between normal and low. Callers bind it through the two
 * RegisterObserver overloads, RegisterGainValue or RegisterOffsetValue, and a bound laser line
 * value node takes precedence over gain and offset everywhere. Slider moves reach the entries
 * through OnValueChanged, and entry changes come back through the observer's OnUpdateObserver,
 * which sets the slider with ValueWithoutEvent rather than Value. Clicking the intensity label
 * opens a numeric input dialog as a third way to write the value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using HWServerConnection;
using TaldeVel;
using GUISubject;
using GUISubject.Helper;
using SoftwarePatterns;
using VelmeTro.GUI;
using VelmeTro.Drawing;
using LASLife.Forms;

namespace LASLife.Modules
{
	/// <summary>
	/// 	Funktion module for aotf laser line slider menu
	/// </summary>
	public class ModuleAOTFSlider : System.Windows.Forms.Control
	{
		/// <summary>
		/// Created in the constructor and registered there with the background-values flag; the
		/// Register methods add the bound entries, and Dispose releases it.
		/// </summary>
		protected IObserver m_Observer;

		/// <summary>
		/// When non-null this node wins over the gain and offset entries in every read and write
		/// path of this class.
		/// </summary>
		protected ServerStateNode_AOTFLaserLineValue m_LaserLineValueNode;
		/// <summary>
		/// Set only by the RegisterObserver overload taking a laser line; it supplies the
		/// wavelength, the slider color and the deactivation state.
		/// </summary>
		protected ServerStateNode_AOTFLaserLine      m_LaserLineNode;

		protected RALVONOTrackBar			m_SliderAOTF;
		protected LMSLabel				m_LabelWavelength;
		protected LMSLabel				m_LabelIntensity;
		protected Color					m_Color;
		protected BRABETIX.EAotfQualifier		m_eQualifier;
		protected ITSubjectEntry<double>	m_OffsetEntry;
		protected ITSubjectEntry<double>	m_GainEntry;
		/// <summary>
		/// When true, the control is disabled whenever background (low) values are shown, so only
		/// the normal intensity can be edited here.
		/// </summary>
		protected	bool					m_NoBackgroundIntensity = false;

		public event EventHandler ValueChanged;

		public bool NoBackgroundIntensity
		{
			get { return m_NoBackgroundIntensity; }
			set { m_NoBackgroundIntensity = value; }
		}

		protected int m_nIndex = -1;

		public ModuleAOTFSlider()
		{
			m_LaserLineValueNode = null;
			SetStyle( System.Windows.Forms.ControlStyles.UserPaint |
					  System.Windows.Forms.ControlStyles.AllPaintingInWmPaint |
					  System.Windows.Forms.ControlStyles.DoubleBuffer , true );
			SetStyle( System.Windows.Forms.ControlStyles.SupportsTransparentBackColor, true );
			BackColor			= System.Drawing.Color.Transparent;

			CreateControls();

			m_Observer = SubjectManager.CreateObserver("AOTFSliderObserver");
			m_Observer.UpdateEvent +=new ObserverUpdateHandler(OnUpdateObserver);

			// Registering the flag makes a switch between normal and background values refresh the
			// slider and label.
			m_Observer.Register(GUISubjectNode.Instance.ConfocalShowBackgroundAOTFValues);

		}

		protected override void Dispose( bool disposing )
		{
			if(m_Observer != null)
			{
				m_Observer.Dispose();
			}

			base.Dispose( disposing );
		}
		
		protected void OnUpdateObserver(object sender, EventArgs e)
		{
			if( m_LaserLineValueNode != null )
			{
				bool useBackgroundValue = (bool)GUISubjectNode.Instance.ConfocalShowBackgroundAOTFValues.Get();

				double intensity = 0.0;
				if( m_NoBackgroundIntensity )
				{
					this.Enabled = !useBackgroundValue;
				}

				if( useBackgroundValue )
					intensity = (double)m_LaserLineValueNode.LowIntensity.Get();
				else
					intensity = (double)m_LaserLineValueNode.Intensity.Get();

				// Values strictly between 0 and 1 are shown as 1, so a small non-zero intensity
				// still moves the slider; for example 0.3 becomes 1, where Convert.ToInt32 would
				// give 0.
				m_SliderAOTF.ValueWithoutEvent = ( intensity>0 && intensity < 1.0 ) ? 1 : Convert.ToInt32(intensity);
				SetIntensityText();

				// Wavelength and color are only refreshed when the wavelength entry changed in
				// this update, not on every intensity change.
				if(m_LaserLineNode != null && m_Observer.HasEntryChanged(m_LaserLineNode.WaveLength))
				{
					Wavelength    = (int)m_LaserLineNode.WaveLength.Get();
					LaserColor    = Draw.GetColorFromWaveLength( Wavelength );
				}
				if(m_LaserLineNode != null && m_Observer.HasEntryChanged(m_LaserLineNode.IsLineDeactivated))
				{
					this.Enabled  = !(bool)m_LaserLineNode.IsLineDeactivated.Get();
				}
			}
			else if( m_OffsetEntry != null )
			{
				// Reached only without a laser line value node; offset is tested before gain here,
				// the reverse of the order in OnValueChanged and SetIntensityText.
				if(m_Observer.HasEntryChanged(m_OffsetEntry))
				{
					m_SliderAOTF.ValueWithoutEvent = Convert.ToInt32( (double)m_OffsetEntry.Get() );
					SetIntensityText();
				}
			} 
			else if( m_GainEntry != null )
			{
				if(m_Observer.HasEntryChanged(m_GainEntry))
				{
					m_SliderAOTF.ValueWithoutEvent = Convert.ToInt32( (double)m_GainEntry.Get() );
					SetIntensityText();
				}
			}
		}

		/// <summary>
		/// Writes the slider's integer position into the bound entry; in the laser line case the
		/// target is LowIntensity or Intensity according to the flag at the moment of the move.
		/// </summary>
		protected virtual void OnValueChanged(object sender, EventArgs e)
		{
			if( m_LaserLineValueNode != null )
			{
				bool useBackgroundValue = (bool)GUISubjectNode.Instance.ConfocalShowBackgroundAOTFValues.Get();

				if( useBackgroundValue )
					m_LaserLineValueNode.LowIntensity.Set( (double)(m_SliderAOTF.Value) ); 
				else
					m_LaserLineValueNode.Intensity.Set( (double)(m_SliderAOTF.Value) ); 

				// Runs the observer update after the write, so SetIntensityText below reads the
				// value just set.
				m_Observer.Update();
				SetIntensityText();
				// Only the laser line path raises the public ValueChanged event; gain and offset
				// edits do not.
				SendValueChangedEvent();
			}
			else if( m_GainEntry != null )
			{
			
				m_GainEntry.Set( (double)(m_SliderAOTF.Value)  );
				
				m_Observer.Update();
				SetIntensityText();
			}
			else if( m_OffsetEntry != null )
			{
				m_OffsetEntry.Set( (double)(m_SliderAOTF.Value)  );
				
				m_Observer.Update();
				SetIntensityText();
			}
		}

		private void OnScroll(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Shows the current value, rounded to two decimals, in an input dialog. On OK it parses
		/// the text, clamps it to the slider range and writes the unrounded, clamped double to the
		/// same entry the shown value came from.
		/// </summary>
		protected virtual void m_LabelIntensity_Click(object sender, System.EventArgs e)
		{
			double dVal = 0.0;
			FormValueInput dlg = new FormValueInput(); 

			// Read once before the dialog opens, so the write goes to the entry that was displayed
			// even if the flag changes meanwhile.
			bool useBackgroundValue = false;

			// get the value
			if( m_LaserLineValueNode != null )
			{
				useBackgroundValue = (bool)GUISubjectNode.Instance.ConfocalShowBackgroundAOTFValues.Get();

				if( useBackgroundValue )
					dVal = (double)m_LaserLineValueNode.LowIntensity.Get();
				else
					dVal = (double)m_LaserLineValueNode.Intensity.Get();
			}
			else if( m_GainEntry != null )
				dVal = (double)m_GainEntry.Get();
			else if( m_OffsetEntry != null )
				dVal = (double)m_OffsetEntry.Get();

			dVal = Math.Round( dVal, 2 );

			dlg.Value			= dVal.ToString();
			// A Maximum of 1 or less means a fraction scale, so no percent unit is shown.
			dlg.Unit			= m_SliderAOTF.Maximum<=1? "": "%";
			dlg.Text			= "Intensity of Laser: "+ m_LabelWavelength.Text;
			// Centers the dialog horizontally on ScreenPos with its bottom edge there; without a
			// parent ScreenPos is (0,0).
			dlg.Location		= new Point( ScreenPos.X - dlg.Size.Width/2, ScreenPos.Y - dlg.Size.Height );
			
			if( dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK  )
			{
				double d;
				try
				{
					d = Convert.ToDouble(dlg.Value);
					// Clamps to the slider range, e.g. with 0..100 an input of 150 becomes 100 and
					// -5 becomes 0; the entry gets a value such as 12.75 while the slider shows
					// 13.
					d = Math.Min((double)(m_SliderAOTF.Maximum), d);
					d = Math.Max((double)(m_SliderAOTF.Minimum), d);
					m_SliderAOTF.ValueWithoutEvent	= Convert.ToInt32(d);

					if( m_LaserLineValueNode != null )
					{
						if( useBackgroundValue )
							m_LaserLineValueNode.LowIntensity.Set( d );
						else
							m_LaserLineValueNode.Intensity.Set( d );
					}
					else if( m_GainEntry != null )
					{
						m_GainEntry.Set( d );
					}
					else if( m_OffsetEntry != null )
					{
						m_OffsetEntry.Set( d );
					}

					SubjectManager.Update();
				}
				catch(Exception ex)
				{
					DebugSystem.Trace(ex.ToString());
					Console.WriteLine( "Exception :"+ ex.Message );
					RALVONOMessageBox.Show("Sorry, this is not a valid number.");
				}
			}
		}

		/// <summary>
		/// Lays out two 11-pixel labels at top and bottom with the slider between; e.g. Height 200
		/// gives slider top 13, slider height 200-13-11-2 = 174 and the wavelength label at y 189.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			m_LabelIntensity.Location	= new Point(0,0);
			m_LabelIntensity.Size		= new Size(Width, 11);
			m_LabelWavelength.Location	= new Point(0,Height - 11);
			m_LabelWavelength.Size		= new Size(Width, 11);

			m_SliderAOTF.Location		= new Point(8,m_LabelIntensity.Bottom+2);
			m_SliderAOTF.Size			= new Size(32,Height - m_SliderAOTF.Top - m_LabelWavelength.Height - 2);
		}

		/// <summary>
		/// Called from the constructor before m_Observer exists, so overrides must not use the
		/// observer; sizes here use the size at construction and OnResize lays them out again.
		/// </summary>
		protected virtual void CreateControls()
		{
			m_SliderAOTF						= new RALVONOTrackBar();
			m_LabelWavelength					= new LMSLabel();
			m_LabelIntensity					= new LMSLabel();
			
			this.Text							= "AOTF Slider";
			
			this.Controls.Add(m_LabelIntensity);
			this.Controls.Add(m_LabelWavelength);
			this.Controls.Add(m_SliderAOTF);
			
			m_LabelIntensity.Location			= new Point(0,0);
			m_LabelIntensity.Size				= new Size(Width, 11);
			m_LabelIntensity.Text 				= "0%";
			m_LabelIntensity.TextAlign			= ContentAlignment.MiddleCenter;
			m_LabelIntensity.Cursor				= System.Windows.Forms.Cursors.Hand;
			m_LabelIntensity.Click				+= new EventHandler(this.m_LabelIntensity_Click);
			m_LabelWavelength.Size				= new Size(Width,11);
			m_LabelWavelength.Location			= new Point(0,Height - m_LabelWavelength.Height);
			m_LabelWavelength.Text				= "1";
			m_LabelWavelength.TextAlign			= ContentAlignment.MiddleCenter;
			
			m_SliderAOTF.AutoSize				= false;
			m_SliderAOTF.Location				= new Point(5,m_LabelIntensity.Bottom+2);
			// Default 0..100 percent range; Minimum and Maximum can replace it, and Maximum at or
			// below 1 drops the percent unit.
			m_SliderAOTF.Maximum				= 100;
			m_SliderAOTF.Minimum				= 0;
			m_SliderAOTF.Value					= 0;
			m_SliderAOTF.Tag 					= 0;
			m_SliderAOTF.Orientation			= Orientation.Vertical;
			m_SliderAOTF.Size					= new Size(32,Height - m_SliderAOTF.Top - m_LabelWavelength.Height -2);
			m_SliderAOTF.TickFrequency			= 10;
			m_SliderAOTF.ValueChanged			+=new EventHandler(this.OnValueChanged);
			m_SliderAOTF.Scroll					+= new EventHandler(this.OnScroll);
		}

		/// <summary>
		/// Binds a laser line value node, applies the NoBackgroundIntensity enable rule and loads
		/// the current normal or low intensity into the slider; unlike OnUpdateObserver it applies
		/// no 0..1 mapping.
		/// </summary>
		public void RegisterObserver(ServerStateNode_AOTFLaserLineValue LaserLineValueNode)
		{
			m_LaserLineValueNode = LaserLineValueNode;
			m_Observer.Register(m_LaserLineValueNode);
            bool useBackgroundValue = (bool)GUISubjectNode.Instance.ConfocalShowBackgroundAOTFValues.Get();

			double intensity = 0.0;
			if( m_NoBackgroundIntensity )
			{
				this.Enabled = !useBackgroundValue;
			}

			if( useBackgroundValue )
				intensity = (double)m_LaserLineValueNode.LowIntensity.Get();
			else
				intensity = (double)m_LaserLineValueNode.Intensity.Get();

			m_SliderAOTF.ValueWithoutEvent = Convert.ToInt32(intensity);
			SetIntensityText();
		}

		public void RegisterObserver(ServerStateNode_AOTFLaserLine LaserLineNode)
		{
			// Set before the value overload is called, so the bound line is in place when that
			// overload loads the slider.
			m_LaserLineNode = LaserLineNode;
			m_Observer.Register(m_LaserLineNode);
			
			// Element 0 of the line node is taken as its value node; the cast throws if that
			// element has another type.
			ServerStateNode_AOTFLaserLineValue laserLineValueNode =(ServerStateNode_AOTFLaserLineValue)(m_LaserLineNode[0]);
			
			RegisterObserver( laserLineValueNode );
			
			Wavelength    = (int)m_LaserLineNode.WaveLength.Get();
			LaserColor    = Draw.GetColorFromWaveLength( Wavelength );
		}

		/// <summary>
		/// Effective only when no laser line value node is bound, since that node takes precedence
		/// in every path.
		/// </summary>
		public void RegisterOffsetValue( ServerStateNode_AOTF AOTF )
		{
			if( m_Observer != null )
			{
				m_OffsetEntry = AOTF.Offset;
				m_Observer.Register(m_OffsetEntry);
				m_SliderAOTF.ValueWithoutEvent = Convert.ToInt32( (double)m_OffsetEntry.Get() );
				SetIntensityText();
			}
		}

		public void RegisterGainValue( ServerStateNode_AOTF AOTF )
		{
			if( m_Observer != null )
			{
				m_GainEntry = AOTF.Gain;
				m_Observer.Register(m_GainEntry);
				m_SliderAOTF.ValueWithoutEvent = Convert.ToInt32( (double)m_GainEntry.Get() );
				SetIntensityText();
			}
		}

		protected void SendValueChangedEvent()
		{			
			if(ValueChanged != null) ValueChanged(this, new EventArgs());			
		}		


		/// <summary>
		/// Shows the intensity, rounded according to its magnitude
		/// </summary>
		protected virtual void SetIntensityText()
		{
			// Reads the bound entry, not the slider, and shows 0 when nothing is bound; e.g. 0.257
			// shows 0.26, 3.14 shows 3.1 and 42.6 shows 43.
			bool useBackgroundValue = (bool)GUISubjectNode.Instance.ConfocalShowBackgroundAOTFValues.Get();

			double val = 0.0;
			if( m_LaserLineValueNode != null )
			{
				if( useBackgroundValue )
					val = (double)m_LaserLineValueNode.LowIntensity.Get();
				else
					val = (double)m_LaserLineValueNode.Intensity.Get();
			}
			else if( m_GainEntry != null )
				val = (double)m_GainEntry.Get();
			else if( m_OffsetEntry != null )
				val = (double)m_OffsetEntry.Get();

			if( val < 10.0 )
			{
				if( val < 0.5 )
					val = Math.Round( val, 2 );
				else
				val = Math.Round( val, 1 );
			}
			else
			{
				val = Math.Round( val, 0 );
			}

			m_LabelIntensity.Text = val.ToString()+(m_SliderAOTF.Maximum<=1? "": "%");
			m_LabelIntensity.Update();
		}

		/// <summary>
		/// Casts the AOTF qualifier to a light-source qualifier to find the shutter entry; with no
		/// such entry the result is false.
		/// </summary>
		private bool IsAOTFActive()
		{
			bool boolResult = false;
			if(ShutterHelper.GetShutterCanDo((BRABETIX.ELightSourceQualifier)m_eQualifier)!= null  ) 
			{        
				boolResult =  (bool)(ShutterHelper.GetShutterCanDo((BRABETIX.ELightSourceQualifier)m_eQualifier).Get());
			}
			return boolResult; 
		}


		#region Properties
		/// <summary>
		/// Gets or sets the intensity.
		/// </summary>
		/// <value>The intensity.</value>
		public int Intensity
		{
			get{return m_SliderAOTF.Value; }
			set{m_SliderAOTF.Value=value;}
		}
		/// <summary>
		/// Gets or sets the color of the laser.
		/// </summary>
		/// <value>The color of the laser.</value>
		public Color LaserColor
		{
			get { return m_Color; }
			set
			{
				m_Color = value;
				m_SliderAOTF.GradientFillColor_1 = m_Color;
				// The second gradient color is a darkened shade of the laser color.
				m_SliderAOTF.GradientFillColor_2 = Draw.getDarkColor(m_Color,120);
				m_SliderAOTF.ColorFiller = true;
				m_SliderAOTF.UseGradientFillColoring = true;
			}
		}
		/// <summary>
		/// Gets or sets the wavelength.
		/// </summary>
		/// <value>The wavelength.</value>
		public int Wavelength
		{
			// Reads the wavelength from the bound line, not the label; -1 without a line and 0 if
			// reading throws.
			get
			{
				try
				{
					if(m_LaserLineNode != null)
					{
						return (int)m_LaserLineNode.WaveLength.Value;
					}
					else
					{
						return -1;
					}
				}
				catch (Exception ex)
				{
					DebugTracer dt = new DebugTracer();
					dt.Write(ex);
					dt.Trace();
					return 0;
				}
			}
			set
			{
				// Only changes the label text; the getter never reads it back.
				m_LabelWavelength.Text = value.ToString();
			}
		}
		/// <summary>
		/// Gets or sets the wavelength as string
		/// !! this is only necessary for the MP
		/// </summary>
		/// <value>The wavelength mp.</value>
		public string WavelengthMP
		{
			get
			{
				return m_LabelWavelength.Text;
			}
			set
			{
				m_LabelWavelength.Text = value;
			}
		}
		/// <summary>
		/// Determines whether [is laser on].
		/// </summary>
		/// <returns>
		/// 	<c>true</c> if [is laser on]; otherwise, <c>false</c>.
		/// </returns>
		public bool LaserOn
		{
			get
			{
				if( m_LaserLineValueNode != null )
				{
					bool useBackgroundValue = (bool)GUISubjectNode.Instance.ConfocalShowBackgroundAOTFValues.Get();

					double intensity = 0.0;

					if( useBackgroundValue )
						intensity = (double)m_LaserLineValueNode.LowIntensity.Get();
					else
						intensity = (double)m_LaserLineValueNode.Intensity.Get();

					// True only when the currently shown (normal or background) intensity is above
					// zero and the shutter entry reports the AOTF active.
					return ((intensity >0)&& IsAOTFActive())?true:false;
				}
				else
				{
					return false;
				}
			}
		}
		/// <summary>
		/// Gets or sets the AOTF index.
		/// </summary>
		/// <value>The AOTF index.</value>
		public int AOTFIndex
		{
			get{return m_nIndex;}
			set{m_nIndex = value;}
		}
		/// <summary>
		/// Gets or sets the qualifier.
		/// </summary>
		/// <value>The qualifier.</value>
		public BRABETIX.EAotfQualifier Qualifier
		{
			get{return m_eQualifier;}
			set{m_eQualifier = value;}
		}
		/// <summary>
		/// Gets the screen pos.
		/// </summary>
		/// <value>The screen pos.</value>
		public Point ScreenPos
		{
			get
			{
				if(this.Parent != null)
				{
					// Left and Bottom are in parent client coordinates, so the parent converts the
					// control's bottom-center point to screen coordinates.
					return this.Parent.PointToScreen( new Point( Left+Width/2, Bottom ) );
				}
				else 
				{
					return new Point( 0, 0 );
				}
			}
		}

		/// <summary>
		/// 	Minimum Intensity property
		/// </summary>
		virtual public int	Minimum
		{
			get { return m_SliderAOTF.Minimum;  }
			set { m_SliderAOTF.Minimum=value; }
		}
		/// <summary>
		/// Maximum Intensity property
		/// </summary>
		virtual public int	Maximum
		{
			get { return m_SliderAOTF.Maximum;  }
			set { m_SliderAOTF.Maximum=value; }
		}


		#endregion Properties

	}
}
