/*
 * Connects one white-laser line row of the UI to the server state tree. A SpectrumSlider control,
 * with its intensity and wavelength labels and its check box, is wired both to an observer and to
 * a validator. The validator callback copies intensity, wavelength and checked state from the
 * nodes into the control. User edits through the slider, the check box or the label dialogs go the
 * other way: they write to the nodes or send a wavelength command. Each intensity read or write
 * chooses LowIntensity or Intensity from the global ConfocalShowBackgroundAOTFValues flag.
 * RegisterObserver(LaserLineNode) should run before the user interacts, because several handlers
 * use the nodes without a null check.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


using HWServerConnection;
using LASLife.Controls;
using LASLife.Forms;
using BRABETIX;
using VelmeTro;
using VelmeTro.GUI;
using VelmeTro.Drawing;
using CommonDataStructures;
using SoftwarePatterns;

namespace LASLife.Modules
{
	[ToolboxItem(true)]
	public class ModuleWhiteLaserSlider
	{
        protected LASLife.Controls.SpectrumSlider    m_SpectrumSlider;
        /// <summary>
        /// Affects only IsAOTFActive, and so LaserOn; set through Qualifier.
        /// </summary>
        protected EAotfQualifier                     m_eQualifier;
		protected SoftwarePatterns.IObserver         m_Observer;
		protected SoftwarePatterns.IValidator        m_Validator;
        /// <summary>
        /// Set only by RegisterObserver(LaserLineNode); stays null if only the value node is
        /// registered.
        /// </summary>
        protected ServerStateNode_AOTFLaserLine      m_LaserLineNode;
        /// <summary>
        /// Either passed in directly or taken as child 0 of the line node; every intensity read
        /// depends on it.
        /// </summary>
        protected ServerStateNode_AOTFLaserLineValue m_LaserLineValueNode;
        protected ScaleTransform                     m_Transform;
     
        /// <summary>
        /// Clamp range for wavelengths typed into the wavelength dialog, 400 to 800 unless changed
        /// through MinWavelength and MaxWavelength.
        /// </summary>
        protected int m_nMinimumWavelength = 400;
        protected int m_nMaximumWavelength = 800;
        
        /// <summary>
        /// This path wires only the slider value and the check box, so clicking a label here opens
        /// no input dialog and hovering does not change the cursor.
        /// </summary>
        public ModuleWhiteLaserSlider(ScaleTransform _Transform, int ID)
        {
            m_Observer = SubjectManager.CreateObserver("ModuleWhiteLaserSlider");
           	m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            
			m_Validator = SubjectManager.CreateValidator("ModuleWhiteLaserSliderValidator");
           	m_Validator.UpdateEvent += new ObserverUpdateHandler(m_Validator_UpdateEvent);
            
            m_SpectrumSlider = new LASLife.Controls.SpectrumSlider(_Transform, ID);
           	m_SpectrumSlider.ValueChanged += new System.EventHandler(OnIntensityValueChanged);
           	m_SpectrumSlider.Checker.CheckStateChanged += new System.EventHandler(OnCheckStateChanged);
		}
        
        /// <summary>
        /// Unlike the other constructor, this one calls CreateTracker itself and also wires label
        /// clicks and hand cursors, so both labels act as buttons that open input dialogs.
        /// </summary>
        public ModuleWhiteLaserSlider()
        {
            m_Observer = SubjectManager.CreateObserver("ModuleWhiteLaserSlider");
           	m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            
			m_Validator = SubjectManager.CreateValidator("ModuleWhiteLaserSliderValidator");
           	m_Validator.UpdateEvent += new ObserverUpdateHandler(m_Validator_UpdateEvent);
            
            m_SpectrumSlider = new LASLife.Controls.SpectrumSlider();
            m_SpectrumSlider.CreateTracker();
           	m_SpectrumSlider.ValueChanged += new System.EventHandler(OnIntensityValueChanged);
           	m_SpectrumSlider.LabelIntensity.Click += new System.EventHandler(OnLabelIntensity_Click);
            m_SpectrumSlider.LabelIntensity.MouseMove +=new MouseEventHandler(LabelIntensity_MouseMove);
           	m_SpectrumSlider.LabelWaveLength.Click += new System.EventHandler(OnLabelWaveLength_Click);
            m_SpectrumSlider.LabelWaveLength.MouseMove +=new MouseEventHandler(LabelWaveLength_MouseMove);
            m_SpectrumSlider.Checker.CheckStateChanged += new System.EventHandler(OnCheckStateChanged);
        }

        private void LabelWaveLength_MouseMove(object sender, MouseEventArgs e)
        {
            m_SpectrumSlider.LabelWaveLength.Cursor = Cursors.Hand;
        }

        private void LabelIntensity_MouseMove(object sender, MouseEventArgs e)
        {
            m_SpectrumSlider.LabelIntensity.Cursor = Cursors.Hand;
        }
        
        /// <summary>
        /// Releases only the observer and the validator, not the slider control; because the fields
        /// are nulled, a second call does nothing.
        /// </summary>
        public void Dispose()
        {
            if (m_Observer != null)
            {
                m_Observer.Dispose();
                m_Observer = null;
            }
            if (m_Validator != null)
            {
                m_Validator.Dispose();
                m_Validator = null;
            }
        }
        
		private void Init()
		{
		}
        
		/// <summary>
		/// Refreshes the intensity on every notification. Wavelength and checked state are
		/// reapplied only when the observer reports that their entries changed.
		/// </summary>
		private void m_Validator_UpdateEvent(object source, EventArgs e)
		{
            bool bShowBackgroundAOTFValue = (bool)GUISubject.GUISubjectNode.Instance.ConfocalShowBackgroundAOTFValues.Get();
            double Intensity = 0;
            if (bShowBackgroundAOTFValue)
            	Intensity = (double)m_LaserLineValueNode.LowIntensity.Get();
            else
            	Intensity = (double)m_LaserLineValueNode.Intensity.Get();
            // A value strictly between 0 and 1 is shown as 1, so a small nonzero intensity does
            // not look off on the integer slider. For example, 0.3 becomes 1, 0 stays 0, and 1.6
            // rounds to 2.
            this.Slider.ValueWithoutEvent = Intensity > 0 && Intensity < 1 ? 1 : Convert.ToInt32(Intensity);
            SetIntensityText();
            
			// The null check covers a row that registered only a value node.
			if (m_LaserLineNode != null && m_Observer.HasEntryChanged(m_LaserLineNode.WaveLength))
            {
                this.Wavelength = (int)m_LaserLineNode.WaveLength.Get();
                // The tracker and the color are kept in step with the new wavelength, and the
                // color is derived from it.
                this.Slider.Tracker.Wavelength = Wavelength;
				this.LaserColor = Draw.GetColorFromWaveLength(Wavelength);
            }
			if (m_LaserLineNode != null && m_Observer.HasEntryChanged(m_LaserLineNode.IsLineChecked))
            {
               	// An unchecked line hides its slider while keeping the check box in sync.
               	this.Slider.Visible = (bool)m_LaserLineNode.IsLineChecked.Get();
               	this.Slider.Checker.Checked = (bool)m_LaserLineNode.IsLineChecked.Get();
            }
		}
        
        private void OnUpdateObserver(object sender, EventArgs e)
        {
        }
        
		/// <summary>
		/// The validator also watches the global background flag, so toggling it triggers
		/// m_Validator_UpdateEvent. That handler then switches the displayed intensity between
		/// LowIntensity and Intensity.
		/// </summary>
		public void RegisterObserver(ServerStateNode_AOTFLaserLineValue LaserLineValueNode)
		{
            m_LaserLineValueNode = LaserLineValueNode;
            
            m_Observer.Register(m_LaserLineValueNode);
            m_Validator.Register(m_LaserLineValueNode);
            m_Validator.Register(GUISubject.GUISubjectNode.Instance.ConfocalShowBackgroundAOTFValues);
            
            bool bShowBackgroundAOTFValue = (bool)GUISubject.GUISubjectNode.Instance.ConfocalShowBackgroundAOTFValues.Get();
            double Intensity = 0;
            if (bShowBackgroundAOTFValue)
            	Intensity = (double)m_LaserLineValueNode.LowIntensity.Get();
            else
            	Intensity = (double)m_LaserLineValueNode.Intensity.Get();
            // Unlike the validator path, there is no lift to 1 here: an initial 0.3 puts the
            // slider at 0.
            this.Slider.ValueWithoutEvent = Convert.ToInt32(Intensity);

			SetIntensityText();
		}

		/// <summary>
		/// Registers the line node and its first child as the value node, then syncs wavelength,
		/// color, check box and visibility once. Calling this overload alone is enough to bind the
		/// whole row.
		/// </summary>
		public void RegisterObserver(ServerStateNode_AOTFLaserLine LaserLineNode)
		{
            m_LaserLineNode = LaserLineNode;
            
            m_Observer.Register(m_LaserLineNode);
            m_Validator.Register(m_LaserLineNode);

			ServerStateNode_AOTFLaserLineValue Node = (ServerStateNode_AOTFLaserLineValue)m_LaserLineNode[0];
			RegisterObserver(Node);
            
            Wavelength = (int)m_LaserLineNode.WaveLength.Get();
            LaserColor = Draw.GetColorFromWaveLength(Wavelength);
            // Setting Checked raises CheckStateChanged only if the state differs, and
            // OnCheckStateChanged then writes the same value back to IsLineChecked.
            Checker.Checked  = (bool)m_LaserLineNode.IsLineChecked.Get();
            Slider.Visible   = (bool)m_LaserLineNode.IsLineChecked.Get();
		}
        
        /// <summary>
        /// Rounds the label by magnitude: below 0.5 to two decimals, below 10 to one decimal,
        /// otherwise to whole numbers. For example, 0.456 shows as 0.46, 3.14 as 3.1 and 42.7 as
        /// 43.
        /// </summary>
        protected virtual void SetIntensityText()
        {
            bool bShowBackgroundAOTFValue = (bool)GUISubject.GUISubjectNode.Instance.ConfocalShowBackgroundAOTFValues.Get();
            double Intensity = 0;
            if (bShowBackgroundAOTFValue)
            	Intensity = (double)m_LaserLineValueNode.LowIntensity.Get();
            else
            	Intensity = (double)m_LaserLineValueNode.Intensity.Get();
            
            if (Intensity < 10)
            {
                if (Intensity < 0.5)
                    Intensity = Math.Round(Intensity, 2);
                else
                    Intensity = Math.Round(Intensity, 1);
			}
			else
                    Intensity = Math.Round(Intensity, 0);

            m_SpectrumSlider.LabelIntensity.Text = Intensity.ToString();
            // Update repaints the label immediately instead of waiting for the next paint message.
            m_SpectrumSlider.LabelIntensity.Update();
        }
        
        public LASLife.Controls.SpectrumSlider Slider
		{
			get {return m_SpectrumSlider;}
		}
		
		public LASLife.Controls.WhiteLaserTracker Tracker
		{
			get {return m_SpectrumSlider.Tracker;}
		}
		
        /// <summary>
        /// Returns true only for the switch-scanner qualifier and only while the server's
        /// supercontinuum visible-shutter flag is set; any other qualifier yields false.
        /// </summary>
        private bool IsAOTFActive()
        {
            bool isCamera = false;
            if (this.m_eQualifier == EAotfQualifier.TL_AOTF_QUALIFIER_FROM_SWITCH_SCANNER_CH)
            {
                isCamera = isCamera || (bool)HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.IsSupercontinuumVisibleShutterActive.Get();
            }
            return isCamera;
        }

        public EAotfQualifier Qualifier
        {
            get { return m_eQualifier; }
            set { m_eQualifier = value; }
        }

		/// <summary>
		/// True only when the selected intensity is above 0, IsAOTFActive holds and the line is
		/// checked. Both nodes must be registered.
		/// </summary>
		public bool LaserOn
		{
			get 
            {
                bool bShowBackgroundAOTFValue = (bool)GUISubject.GUISubjectNode.Instance.ConfocalShowBackgroundAOTFValues.Get();
                double Intensity = 0;
                if (bShowBackgroundAOTFValue)
                	Intensity = (double)m_LaserLineValueNode.LowIntensity.Get();
                else
                	Intensity = (double)m_LaserLineValueNode.Intensity.Get();
                return (Intensity > 0 && IsAOTFActive() && m_LaserLineNode.IsLineChecked.Value);
            }
		}
        
 		public ScaleTransform Transform
		{
			get {return Slider.Transform;}
			set {Slider.Transform = value;}
		}

		public CheckBox Checker
		{
			get {return m_SpectrumSlider.Checker;}
		}
		
		public LMSLabel LabelIntensity
		{
			get {return m_SpectrumSlider.LabelIntensity;}
		}

		public LMSLabel LabelWaveLength
		{
			get {return m_SpectrumSlider.LabelWaveLength;}
		}

		public LMSLabel LabelIndex
		{
			get {return m_SpectrumSlider.LabelIndex;}
		}
        
        public int Index
		{
			get {return m_SpectrumSlider.Index;}
			set {m_SpectrumSlider.Index = value;}
		}

        public int Wavelength
		{
			get {return m_SpectrumSlider.Wavelength;}
			set {m_SpectrumSlider.Wavelength = value;}
		}

        public Color LaserColor
		{
			get {return m_SpectrumSlider.LaserColor;}
			set {m_SpectrumSlider.LaserColor = value;}
		}

		public Point ScreenPos
		{
			get {return m_SpectrumSlider.ScreenPos;}
		}
        
        /// <summary>
        /// Used only to clamp input in OnLabelWaveLength_Click; the slider's own range is
        /// unaffected.
        /// </summary>
        public int MinWavelength
		{
			get {return m_nMinimumWavelength;}
			set {m_nMinimumWavelength = value;}
		}

        public int MaxWavelength
		{
			get {return m_nMaximumWavelength;}
			set {m_nMaximumWavelength = value;}
		}

        /// <summary>
        /// Runs on slider moves, so the stored intensity is always a whole number from
        /// Slider.Value. The null guard makes moves before registration change nothing.
        /// </summary>
        private void OnIntensityValueChanged(object sender, EventArgs e)
        {
            if (m_LaserLineValueNode != null)
            {
                bool bShowBackgroundAOTFValue = (bool)GUISubject.GUISubjectNode.Instance.ConfocalShowBackgroundAOTFValues.Get();
                if (bShowBackgroundAOTFValue)
                	m_LaserLineValueNode.LowIntensity.Set((double)this.Slider.Value);
                else
                	m_LaserLineValueNode.Intensity.Set((double)this.Slider.Value);
                m_Observer.Update();
                SetIntensityText();
            }
        }

        /// <summary>
        /// m_LaserLineNode is dereferenced unguarded here, so RegisterObserver(LaserLineNode) must
        /// have run first.
        /// </summary>
        private void OnCheckStateChanged(object sender, EventArgs e)
        {
            m_LaserLineNode.IsLineChecked.Set(this.Checker.Checked);
            this.Slider.Visible = this.Checker.Checked;
            m_Observer.Update();
        }
        
        /// <summary>
        /// Lets the user type an exact intensity, with two decimals shown. On OK the input is
        /// parsed and clamped to the slider's Minimum..Maximum. Text that does not parse is
        /// reported through the message box.
        /// </summary>
        private void OnLabelIntensity_Click(object sender, EventArgs e)
        {
            FormValueInput form = new FormValueInput();

            bool bShowBackgroundAOTFValue = (bool)GUISubject.GUISubjectNode.Instance.ConfocalShowBackgroundAOTFValues.Get();
            double Intensity = 0;
            if (bShowBackgroundAOTFValue)
            	Intensity = (double)m_LaserLineValueNode.LowIntensity.Get();
            else
            	Intensity = (double)m_LaserLineValueNode.Intensity.Get();
            
            Intensity = Math.Round(Intensity, 2);
            form.Value = Intensity.ToString();
            form.Unit = " %";
            form.Text = "Intensity of Laser: " + LabelWaveLength.Text;
            // Centers the dialog horizontally over the slider's screen position and places it just
            // above.
            form.Location = new Point(this.ScreenPos.X - form.Size.Width/2, this.ScreenPos.Y - form.Size.Height);

            if (form.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    double fNewIntensity = Convert.ToDouble(form.Value);
                    fNewIntensity = Math.Min((double)m_SpectrumSlider.Maximum, fNewIntensity);
                    fNewIntensity = Math.Max((double)m_SpectrumSlider.Minimum, fNewIntensity);
                   	// ValueWithoutEvent keeps OnIntensityValueChanged from overwriting the node
                   	// with the integer value. The node gets the fractional value: typing 0.25 puts
                   	// the slider at 0 but stores 0.25, and with a Maximum of 100, typing 150
                   	// stores 100.
                   	m_SpectrumSlider.ValueWithoutEvent = Convert.ToInt32(fNewIntensity);
                    if (bShowBackgroundAOTFValue)
						m_LaserLineValueNode.LowIntensity.Set(fNewIntensity);
                    else
						m_LaserLineValueNode.Intensity.Set(fNewIntensity);
                    // The global SubjectManager.Update is used here, instead of m_Observer.Update
                    // as in the slider handler.
                    SubjectManager.Update();
                }
				catch(Exception exc)
				{
                    DebugSystem.Trace(exc.ToString());
					Console.WriteLine("Exception :"+exc.Message);
					RALVONOMessageBox.Show("Sorry, this is not a valid number.");
				}            
            }
        }

        /// <summary>
        /// The new wavelength is not written to the node here. It is sent as a supercontinuum
        /// command for this line, with the line index passed as Index minus one.
        /// </summary>
        private void OnLabelWaveLength_Click(object sender, EventArgs e)
        {
            FormValueInput form = new FormValueInput();

            int nWaveLength = 0;
            nWaveLength = (int)m_LaserLineNode.WaveLength.Get();
            
            form.Value = nWaveLength.ToString();
            form.Unit = " nm";
            form.Text = "Laser Wavelength: " + LabelWaveLength.Text + form.Unit;
            form.Location = new Point(this.ScreenPos.X - form.Size.Width/2, this.ScreenPos.Y - form.Size.Height);

            if (form.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    int nValue = Convert.ToInt32(form.Value);
                    // Clamps into MinWavelength..MaxWavelength: with the defaults, 900 becomes 800
                    // and 350 becomes 400.
                    nValue = Math.Max(Math.Min(nValue, MaxWavelength), MinWavelength);

                    CommandScanner_SetSupercontinuumWavelength commandScanner_SetSupercontinuumWavelength = new CommandScanner_SetSupercontinuumWavelength();
                    commandScanner_SetSupercontinuumWavelength.nLineIndex = Index - 1;
                    commandScanner_SetSupercontinuumWavelength.nWaveLength = nValue;
                    commandScanner_SetSupercontinuumWavelength.bCheckValid = true;
                    commandScanner_SetSupercontinuumWavelength.Do();
                }
                catch (Exception exc)
                {
                    DebugSystem.Trace(exc.ToString());
                    Console.WriteLine("Exception :" + exc.Message);
                    RALVONOMessageBox.Show("Sorry, this is not a valid number.");
                }
            }
        }

    }
}
