/*
 * Shows a vertical slider for a filter wheel's slot position, with a percentage label above it and
 * a wavelength label below it. The constructor observes the wheel's CurrentSlotPosition, builds
 * the controls, fills an eight-entry percentage table and then loads the wheel's limits and
 * position. Server changes move the slider through UpdateMPsliderFW, and user moves write the slot
 * back to the wheel and update the label from the same table.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;


namespace LASLife.Modules
{

	/// <summary>
	/// Summary description for ModuleMPSlider.
	/// </summary>
	public class ModuleMPSlider : Control
	{
		private SoftwarePatterns.IObserver m_Observer;
		private VelmeTro.GUI.RALVONOTrackBar m_SliderMP_FW;
		private VelmeTro.GUI.LMSLabel m_LabelWavelength;
		private VelmeTro.GUI.LMSLabel m_LabelIntensity;

		private Color m_Color;

		private HWServerConnection.ServerStateNode_FilterWheel m_FilterWheel;
		/// <summary>
		/// Percentage per slot, indexed directly by slider value: index 0 is 3, index 3 is 25 and
		/// index 7 is 100.
		/// </summary>
		private ArrayList m_dSlotValueFW = new ArrayList();
		
		public ModuleMPSlider(HWServerConnection.ServerStateNode_FilterWheel FilterWheel)
			
		{	

			m_FilterWheel=FilterWheel;
			m_Observer=SoftwarePatterns.SubjectManager.CreateObserver("MPSliderObserver");
			m_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(m_FilterWheel.CurrentSlotPosition);
		
			// The order matters: InitControls indexes m_dSlotValueFW and uses the slider, so the
			// slider must exist and the table must be filled first.
			CreateControls();
			InitSlotExitationFW();
			InitControls();

		}
		private void OnUpdateObserver(Object sender, EventArgs e)
		{
		
			if(m_Observer.HasEntryChanged(m_FilterWheel.CurrentSlotPosition))	
			{
			UpdateMPsliderFW();
			}
		}

		private void OnValueChanged(object sender, EventArgs e)
		{
			
		}


		private void OnScroll(object sender, EventArgs e)
		{
			
		}
		

		/// <summary>
		/// Overrides the layout from CreateControls with 11-pixel labels. The slider fills the rest
		/// of the height, so for Height 200 it spans y=13 to 187 and the wavelength label starts at
		/// 189.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			m_LabelIntensity.Location = new Point(0, 0);
			m_LabelIntensity.Size = new Size(this.Width, 11);

			m_LabelWavelength.Location = new Point(0, this.Height - 11);
			m_LabelWavelength.Size = new Size(this.Width, 11);

			m_SliderMP_FW.Location = new Point(8, 13);
			m_SliderMP_FW.Size = new Size(32, this.Height - 26);
		}

		protected virtual void CreateControls()
		{
			m_SliderMP_FW = new VelmeTro.GUI.RALVONOTrackBar();
			m_LabelWavelength = new VelmeTro.GUI.LMSLabel();
			m_LabelIntensity = new VelmeTro.GUI.LMSLabel();

			Text="MP FW Slider";

			this.Controls.Add(m_LabelIntensity);
			this.Controls.Add(m_LabelWavelength);
			this.Controls.Add(m_SliderMP_FW);

			m_LabelIntensity.Location = new Point(0, 0);
			m_LabelIntensity.Size = new Size(this.Width, 18);
			m_LabelIntensity.Text = "0 %";
			m_LabelIntensity.TextAlign = ContentAlignment.MiddleCenter;

			m_LabelWavelength.Location = new Point(0, this.Height - 18);
			m_LabelWavelength.Size = new Size(this.Width, 18);
			m_LabelWavelength.Text = "Fw";
			m_LabelWavelength.TextAlign = ContentAlignment.MiddleCenter;

			m_SliderMP_FW.AutoSize=false;
			m_SliderMP_FW.Location = new Point(5, 20);
			m_SliderMP_FW.Maximum=7;
			m_SliderMP_FW.Minimum=0;
			m_SliderMP_FW.Value=0;
			m_SliderMP_FW.Tag=0;
			m_SliderMP_FW.Orientation = Orientation.Vertical;
			m_SliderMP_FW.Size = new Size(32, this.Height - 40);
			m_SliderMP_FW.TickFrequency = 1;
			m_SliderMP_FW.ValueChanged+=new EventHandler(m_SliderMP_FW_ValueChanged);
			m_SliderMP_FW.Scroll+=new EventHandler(OnScroll);

			// LaserColor's setter writes to the slider, so it can only run after the slider is
			// created.
			LaserColor = VelmeTro.Drawing.Draw.GetColorFromWaveLength(0);
		}
		
		protected void InitControls()
		{
			int m;
			// The slider range is taken from the wheel's slot limits, replacing the fixed 0 to 7
			// set in CreateControls. The percentage lookup below assumes positions fall within the
			// table's eight entries.
			m_SliderMP_FW.Maximum=(int)m_FilterWheel.SlotIndexMax.Get();
			m_SliderMP_FW.Minimum=(int)m_FilterWheel.SlotIndexMin.Get();
			m_SliderMP_FW.Value=(int)m_FilterWheel.CurrentSlotPosition.Get();
			m=m_SliderMP_FW.Value;
			double dIntensity=(double)m_dSlotValueFW[m];
			m_LabelIntensity.Text = dIntensity.ToString()+" %";

		}

		protected void UpdateMPsliderFW()
		{
			int m;
			
			// Unlike the ValueChanged handler, this lookup has no range check; a position of 8 or
			// more would make the ArrayList index throw.
			m_SliderMP_FW.Value=(int)m_FilterWheel.CurrentSlotPosition.Get();
			m=m_SliderMP_FW.Value;
			double dIntensity=(double)m_dSlotValueFW[m];
			m_LabelIntensity.Text = dIntensity.ToString()+" %";

		}

		#region event

		protected void SendValueChangedEvent()
		{
			if (ValueChanged != null)
			{
				ValueChanged(this, new EventArgs());
			}
		}

		public event EventHandler ValueChanged;

		#endregion

		public Color LaserColor
		{
			get { return m_Color; }
			set {			
						m_Color = value;
						m_SliderMP_FW.GradientFillColor_1 = m_Color;
						// The second gradient colour is a darker shade of the chosen colour,
						// derived with the amount 120.
						m_SliderMP_FW.GradientFillColor_2 = VelmeTro.Drawing.Draw.getDarkColor(m_Color, 120);
						m_SliderMP_FW.ColorFiller = true;
						m_SliderMP_FW.UseGradientFillColoring = true;
				}
		}

		//The Wavelength MPmodule
		public int Wavelength
		{
			// Reading requires the label to hold integer text, which it does only after a set; the
			// initial "Fw" would make Convert.ToInt32 throw FormatException.
			get { return Convert.ToInt32(m_LabelWavelength.Text); }
			set { m_LabelWavelength.Text = value.ToString(); }
		}
		
		public void InitSlotExitationFW()
		{
			double dExcit=3;
			m_dSlotValueFW.Add(dExcit);
			dExcit=6;
			m_dSlotValueFW.Add(dExcit);
			dExcit=12.5;
			m_dSlotValueFW.Add(dExcit);
			dExcit=25;
			m_dSlotValueFW.Add(dExcit);
			dExcit=40;
			m_dSlotValueFW.Add(dExcit);
			dExcit=50;
			m_dSlotValueFW.Add(dExcit);
			dExcit=80;
			m_dSlotValueFW.Add(dExcit);
			dExcit=100;
			m_dSlotValueFW.Add(dExcit);
			
					
		
		}

		#region Event-handling

		private void m_SliderMP_FW_ValueChanged(object sender, EventArgs e)
		{
			// A slider move, whether by the user or by a programmatic Value change, is written
			// back to the wheel and pushed through the observer.
			m_FilterWheel.CurrentSlotPosition.Set(m_SliderMP_FW.Value);
			m_Observer.Update();
			
			if(m_SliderMP_FW!=null)
			{
				// The percentage label is only updated for values that index the table, so 0 to 7.
				if(m_SliderMP_FW.Value>=0 && m_SliderMP_FW.Value<m_dSlotValueFW.Count)
				{
					double dIntensity=(double)m_dSlotValueFW[m_SliderMP_FW.Value];
					m_LabelIntensity.Text = dIntensity.ToString()+" %";
				}
			}
		}
		
		#endregion event-handling
		#region IDisposable Members

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(m_Observer!=null)
				{
					m_Observer.Dispose();
					m_Observer=null;
				}
			}
			base.Dispose (disposing);
		}
		
		#endregion
	}
}
