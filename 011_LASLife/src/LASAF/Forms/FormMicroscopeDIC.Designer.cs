using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using VelmeTro.GUI;
using HWServerConnection;


namespace LASAF.Forms
{
	/// <summary>
	/// Summary description for FormMicroscopeDIC.
	/// </summary>
	public class FormMicroscopeDIC : LMSForm
    {

        #region Data

        /// <summary>
        /// The internal Control Panel for this form
        /// </summary>
        private LMSControlPanel m_theInternalControlPanel = new LMSControlPanel();

        #region Controls 

        /// <summary>
        /// LMS controls 
        /// </summary>
        private LMSLabel m_lblDICPrism;
        private LMSComboBox m_cbDICPrism;

        private LMSLabel m_lblDICBias;
        private LMSLabel m_lblDICBiasPlus;
        private LMSLabel m_lblDICBiasMinus;
        private RALVONOTrackBar m_sliderDICBias;
        private RALVONOTextBox m_tbDICBiasValue;

        #endregion

        private SoftwarePatterns.IObserver m_Observer = null;

        // Flag to indicate if the method has a Bias
        private bool m_bCanDoBias = false;

        // The bias range for this method
        private int m_nBiasRangeMin = 0;
        private int m_nBiasRangeMax = 100;  // default
        private int m_nBiasTotalRange = 100;   // default
        private int m_nBiasStepsize = 10;   // default

        // The range of the trackbar
        private int m_nSliderTotalRange = 100;   // default

        #endregion

        #region Construction/Destruction

        public FormMicroscopeDIC() 	:
						    		base()
		{
            TopLevel = false; ;
			InitializeComponent();

            InitControls();

            InitBiasRanges();

			////////////////////
			// Init the base form behaviour:
			MaximizeButton = false;
			MinimizeButton = false;
			CloseButton = false;

            //////////////////////
            //Observer
            CreateObserver();

            //Update GUI
            UpdateDICValues();

		}

		#endregion Construction/Destruction

		#region LMSForm overrides

        #region Form Disposal
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
    	protected override void Dispose( bool disposing )
		{
            if (m_Observer != null)
            {
                m_Observer.UpdateEvent -= new SoftwarePatterns.ObserverUpdateHandler(OnUpdateObserver);
                m_Observer.Dispose();
                m_Observer = null;
            }

			base.Dispose( disposing );
		}
		#endregion Form Disposal


        #region Form Components

        /// <summary>
        /// initialize all components needed on this subform
        /// </summary>
        public void InitControls()
        {
            //
            // Labels
            //
            m_lblDICPrism = new LMSLabel();
            m_cbDICPrism = new LMSComboBox();

            m_lblDICBias = new LMSLabel();
            m_lblDICBiasPlus = new LMSLabel();
            m_lblDICBiasMinus = new LMSLabel();
            m_sliderDICBias = new RALVONOTrackBar();
            m_tbDICBiasValue = new RALVONOTextBox();

            //
            // Control Panel
            //
            m_theInternalControlPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            m_theInternalControlPanel.CaptionLine = false;
            m_theInternalControlPanel.CornerType = RoundedCorner.All;
            m_theInternalControlPanel.Name = "theInternalControlPanel";
            m_theInternalControlPanel.PanelStyle = ControlPanelStyle.Small;
            m_theInternalControlPanel.Size = new System.Drawing.Size(220, 60);
            m_theInternalControlPanel.Dock = DockStyle.Fill;

            m_theInternalControlPanel.Visible = true;

            // Prism

            m_lblDICPrism.Size = new System.Drawing.Size(35, 20);
            m_lblDICPrism.Location = new Point(15, 10);
            m_lblDICPrism.Text = "Prism";

            m_cbDICPrism.Size = new System.Drawing.Size(90, 20);
            m_cbDICPrism.Location = new Point(55, 6);
            m_cbDICPrism.Items.Add("C1");
            m_cbDICPrism.Items.Add("D");
            m_cbDICPrism.ReadOnly = true;
            m_cbDICPrism.SelectedIndexChanged += new EventHandler(m_cbDICPrism_SelectedIndexChanged);

            // Set the index without sending the message to the server
            m_cbDICPrism.SelectedIndex = -1; // nothing selected


            // Bias Trackbar

            m_lblDICBias.Size = new System.Drawing.Size(35, 20);
            m_lblDICBias.Location = new Point(15, 35);
            m_lblDICBias.Text = "Bias";

            m_sliderDICBias.Minimum = 0;    // will be set under special circumstances only (Dx0)
            m_sliderDICBias.Maximum = 100;  // will be set under special circumstances only (Dx0)
            m_sliderDICBias.Value = 50;
            m_sliderDICBias.TickFrequency = 10;

            m_sliderDICBias.Size = new System.Drawing.Size(150, 20);
            m_sliderDICBias.Location = new Point(55, 32);
            m_sliderDICBias.ValueChanged += new EventHandler(m_sliderDICBias_ValueChanged);


            m_lblDICBiasPlus.Size = new System.Drawing.Size(10, 20);
            m_lblDICBiasPlus.Location = new Point(m_sliderDICBias.Right, 35);
            m_lblDICBiasPlus.Text = "+";

            m_lblDICBiasMinus.Size = new System.Drawing.Size(10, 20);
            m_lblDICBiasMinus.Location = new Point(m_sliderDICBias.Left - m_lblDICBiasMinus.Width, 35);
            m_lblDICBiasMinus.Text = "-";

            // Bias textbox

            m_tbDICBiasValue.Text = "0";
            m_tbDICBiasValue.Size = new System.Drawing.Size(50, 20);
            m_tbDICBiasValue.Location = new System.Drawing.Point(m_cbDICPrism.Right + 10, 8);
            m_tbDICBiasValue.ReadOnly = true;
            m_tbDICBiasValue.TextAlign = HorizontalAlignment.Center;

            // Set the bias textbox to the current value
            m_tbDICBiasValue.Text = m_sliderDICBias.Value.ToString();

            m_theInternalControlPanel.Controls.Add(m_lblDICBiasMinus);
            m_theInternalControlPanel.Controls.Add(m_lblDICBiasPlus);
            m_theInternalControlPanel.Controls.Add(m_tbDICBiasValue);
            m_theInternalControlPanel.Controls.Add(m_sliderDICBias);
            m_theInternalControlPanel.Controls.Add(m_cbDICPrism);
            m_theInternalControlPanel.Controls.Add(m_lblDICBias);
            m_theInternalControlPanel.Controls.Add(m_lblDICPrism);




            //
            // ContrastMethodExtensionPanel_DIC
            //
            this.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            this.Location = new System.Drawing.Point(24, 24);
            this.Name = "ContrastMethodExtensionPanel_DIC";
            this.Size = new System.Drawing.Size(220, 60);
            this.BackColor = VelmeTro.General.LMSColor.DustyGray;
            this.Visible = false;

            //
            // Add controls to subform.
            //
            this.Controls.Add(m_theInternalControlPanel);

            // This needs to be receiving focus, so Mouse wheel direction update works
            m_sliderDICBias.Focus();

        }

        #endregion



        #region Private functions

        /// <summary>
        /// Init all the values needed for the bias
        /// </summary>
        private void InitBiasRanges()
        {
            // Check if this method/microscope-configuration can even handle bias (Dx0)
            m_bCanDoBias = ServerStateNode_Root.Instance.Microscope.CanDoDICBias.Value;

            if (m_bCanDoBias)
            {
                // if yes, the Bias value ranges will be set to new values
                m_nBiasRangeMin = ServerStateNode_Root.Instance.Microscope.DIC.BiasRangeMin.Value;
                m_nBiasRangeMax = ServerStateNode_Root.Instance.Microscope.DIC.BiasRangeMax.Value;

                // determine the bias real range
                if (m_nBiasRangeMin < 0)
                    m_nBiasTotalRange = (-1 * m_nBiasRangeMin) + m_nBiasRangeMax;
                else
                    m_nBiasTotalRange = m_nBiasRangeMax - m_nBiasRangeMin;

                // setup bias trackbar
                if (m_nBiasTotalRange > 100)
                    m_nBiasStepsize = m_nBiasTotalRange / 100;

                // check for new slider ranges
                m_sliderDICBias.Minimum = 0;
                m_sliderDICBias.Maximum = 100;
                m_nSliderTotalRange = m_sliderDICBias.Maximum - m_sliderDICBias.Minimum;

            }

            //
            // Bias slider on/off
            //
            else
                m_sliderDICBias.Enabled = false;
        }

        /// <summary>
        /// Setup the observer and all needed configurations
        /// </summary>
        private void CreateObserver()
        {
            // Create observer with the name of this form
            m_Observer = SoftwarePatterns.SubjectManager.CreateObserver("FormMicroscopeDIC");

            m_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(OnUpdateObserver);

            // All DIC settings can change, so listen to all of them
            m_Observer.Register(ServerStateNode_Root.Instance.Microscope.SlotPosition);
            m_Observer.Register(ServerStateNode_Root.Instance.Microscope.MethodID);
            m_Observer.Register(ServerStateNode_Root.Instance.Microscope.DICShearingIndex);
            m_Observer.Register(ServerStateNode_Root.Instance.Microscope.DICShearingList);
            m_Observer.Register(ServerStateNode_Root.Instance.Microscope.DIC.BiasValue);

            m_Observer.Register(ServerStateNode_Root.Instance.Microscope.CS_SubMethodCurrIDForTLD);
            
        }

        /// <summary>
        /// Converts DIC bias value to the trackbar position
        /// </summary>
        private int ConvertBiasToSlider(int nBiasValue)
        {
            // if the bias is right the bias range min or max, we can place
            // the slider at min or max directly without any calculations
            if (nBiasValue == m_nBiasRangeMin)
            {
                return m_sliderDICBias.Minimum;
            }
            else if (nBiasValue == m_nBiasRangeMax)
            {
                return m_sliderDICBias.Maximum;
            }

            int nValue = 0;

            if (m_nBiasRangeMin < 0)
                nValue = (-1 * m_nBiasRangeMin) + (nBiasValue);
            else
                nValue = nBiasValue - m_nBiasRangeMin;

            int nSliderRange = (m_nSliderTotalRange * (nValue)) / m_nBiasTotalRange;

            return nSliderRange;
        }

        /// <summary>
        ///  Converts slider position into the corresponding bias valiue
        /// </summary>
        private int ConvertSliderToBias(int nSliderPos)
        {
            // if the slider is at min/max, we just take the corresponding bias  
            //  range values
            if (nSliderPos == m_sliderDICBias.Minimum)
            {
                return m_nBiasRangeMin;
            }
            else if (nSliderPos == m_sliderDICBias.Maximum)
            {
                return m_nBiasRangeMax;
            }

            int nOffset = (nSliderPos * m_nBiasTotalRange) / m_nSliderTotalRange;
            if (m_nBiasRangeMin < 0)
                return (m_nBiasRangeMin + nOffset);
            else
               return (m_nBiasRangeMin + nOffset);
        }


        public void UpdateDICValues()
        {
            int nMethodID = ServerStateNode_Root.Instance.Microscope.MethodID.Value;

            if (IsDICMethod(nMethodID))
            {
                // Init fill shearing list
                Array arrayList = (Array)ServerStateNode_Root.Instance.Microscope.DICShearingList.Get();
                int nShearingIndex = ServerStateNode_Root.Instance.Microscope.DICShearingIndex.Value;

                bool bEnableBias = true;


                m_cbDICPrism.SelectedIndex = -1; // need to set nothing selected in case lists are the same
                m_cbDICPrism.Items.Clear();
                m_cbDICPrism.Text = "";

                m_theInternalControlPanel.Enabled = true;

                //
                // Init Shearing/Prism list
                //
                if (arrayList.GetLength(0) > 0)
                {
                    for (int i = 0; i < arrayList.GetLength(0); i++)
                    {
                        string strShearing = (string)arrayList.GetValue(i);
                        m_cbDICPrism.Items.Add(strShearing);
                    }
                }
            
                // Special check for method with no DIC prisms available
                if ((m_cbDICPrism.Items.Count > 0)
                    && (nShearingIndex >= 0))
                {
                    // Set the index without sending the message to the server
                    m_cbDICPrism.SelectedIndexWithoutEvent = nShearingIndex;

                    // if there is only one in the list, disable the combo 
                    if (m_cbDICPrism.Items.Count > 1)
                        m_cbDICPrism.Enabled = true;
                    else
                        m_cbDICPrism.Enabled = false; 


                    // Bias
                    m_sliderDICBias.Enabled = m_bCanDoBias;
                    m_tbDICBiasValue.Enabled = true;
                }

                // method has no DIC shearing/prism
                else
                {
                    bEnableBias = false;
                    
                    m_cbDICPrism.SelectedIndex = -1;
                    m_cbDICPrism.Enabled = false;

                    // Bias
                    m_sliderDICBias.ValueWithoutEvent = m_sliderDICBias.Minimum;
                    m_sliderDICBias.Enabled = false;
                   
                    m_tbDICBiasValue.Text = "0";
                    m_tbDICBiasValue.Enabled = false;
                }

                if (m_bCanDoBias)
                {
                    if (bEnableBias)
                     {
                       int nBiasValue = ServerStateNode_Root.Instance.Microscope.DIC.BiasValue.Value;
                       m_sliderDICBias.ValueWithoutEvent = ConvertBiasToSlider(nBiasValue);
                       m_tbDICBiasValue.Text = nBiasValue.ToString();
                    }
                }
            }
            else
            {
                m_theInternalControlPanel.Enabled = false;  
            }
        }

        /// <summary>
        /// Check if the given method ID is one with DIC
        /// 
        /// (Main Method ID alone is not enough)
        /// </summary>
        private bool IsDICMethod(int nMethodID)
        {
            int nLastSubMethodUID = (int)ServerStateNode_Root.Instance.Microscope.CS_SubMethodCurrIDForTLD.Get();

            bool bIsDICMethod = false;

            switch (nMethodID)
            {
                case 103:         // DIC
                case 301:         // Specialized AF
                    bIsDICMethod = true;
                    break;

                case 303:         // FRAP
                    if (nLastSubMethodUID == 110)   // DIC Fast FRAP
                        bIsDICMethod = true;
                    if (nLastSubMethodUID == 115)   // DIC Slow FRAP
                        bIsDICMethod = true;
                    break;
                default:
                    break;
            }

            return bIsDICMethod;
        }


        #endregion Private functions






        #region Observer stuff

        /// <summary>
        /// Update the DIC controls on a change
        /// </summary>
        private void OnUpdateObserver(Object sender, EventArgs e)
        {
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.SlotPosition) ||
                m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.MethodID) ||
                m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.DICShearingIndex))
            {
                UpdateDICValues();
            }

            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.DICShearingList) ||
               m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.DIC.BiasValue))
            {
                UpdateDICValues();
            }
        }

        #endregion Observer stuff

        #region Events

        private void m_sliderDICBias_ValueChanged(object sender, EventArgs e)
        {
            int nSliderPosition = m_sliderDICBias.Value;

            int nBiasValue = ConvertSliderToBias(nSliderPosition);

            // Update the internal bias text field
            m_tbDICBiasValue.Text = nBiasValue.ToString();

             HWServerConnection.ServerStateNode_Root.Instance.Microscope.DIC.BiasValue.Value = nBiasValue;

             m_Observer.Update();
        }
		              
        private void m_cbDICPrism_SelectedIndexChanged(object sender, EventArgs e)
        {
            int nNewIndex = m_cbDICPrism.SelectedIndex;

            if (nNewIndex > -1)
            {
                HWServerConnection.ServerStateNode_Root.Instance.Microscope.DICShearingIndex.Value = nNewIndex;
                m_Observer.Update();
            }
        }

        #endregion

        #endregion LMSForm overrides

        #region Private Methods

        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).BeginInit();
            this.SuspendLayout();
            // 
            // MinimizeBtnBox
            // 
            this.MinimizeBtnBox.Location = new System.Drawing.Point(252, 5);
            // 
            // MaximizeBtnBox
            // 
            this.MaximizeBtnBox.Location = new System.Drawing.Point(269, 5);
            // 
            // CloseBtnBox
            // 
            this.CloseBtnBox.Location = new System.Drawing.Point(286, 5);
            // 
            // FormMicroscopeDIC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(307, 140);
            this.Name = "FormMicroscopeDIC";
            this.Shadow = false;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "FormMicroscopeDIC";
            ((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
