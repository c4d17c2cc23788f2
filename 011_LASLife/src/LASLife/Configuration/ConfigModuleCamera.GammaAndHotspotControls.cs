using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Diagnostics;

using ResLibrary;


using GUILogic;
using GUISubject;
using System.Web;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using SoftwarePatterns;
using MacroInterface;
using CommonDataStructures;
using HWServerConnection;
using VelmeTro.GUI;
#if PUSHPULLCLEANING
	using DLL_NanoZoom;
#endif


namespace LASLife.Configuration
{
	#region Class ConfigModuleCamera

	/// <summary>
	/// Implements the dialog for camera configuration.
	/// </summary>
	public partial class ConfigModuleCamera : ConfigBaseModule
	{
    protected void CreateGammaControls()
    {
        m_PanelHistogram = new LMSControlPanel();
        m_PanelHistogram.PanelStyle = ControlPanelStyle.FormsStyle;
        m_PanelHistogram.Floating = false;
        m_PanelHistogram.Text = ResObj.Instance.GetString("ID_ConfigModuleCamera_PanelHistogram");
        m_PanelHistogram.CaptionLine = true; //switch the caption line on or off!
        m_PanelHistogram.Width = m_PanelMountMag.Width;

        m_MultipleTrackBarGamma = new MultipleScaledTrackBar();
        m_MultipleTrackBarGamma.Name = "m_MultipleTrackBarGamma"; //for JavaScript
        m_MultipleTrackBarGamma.Anchor = AnchorStyles.Top | AnchorStyles.Left;
        m_MultipleTrackBarGamma.ColorFiller = true;
        m_MultipleTrackBarGamma.GradientFillColor_1 = Color.Black;
        m_MultipleTrackBarGamma.GradientFillColor_2 = Color.White;
        m_MultipleTrackBarGamma.UseGradientFillColoring = true;

        m_MultipleTrackBarGamma.EventValue1Changed += new EventHandler(this.m_MultipleTrackBarGamma_EventValue1Changed); 
        m_MultipleTrackBarGamma.EventValue2Changed += new EventHandler(this.m_MultipleTrackBarGamma_EventValue2Changed); 
        m_MultipleTrackBarGamma.EventValue3Changed += new EventHandler(this.m_MultipleTrackBarGamma_EventValue3Changed); 
        m_MultipleTrackBarGamma.StartScroll += new EventHandler(this.m_MultipleTrackBarGamma_StartScroll); 
        m_MultipleTrackBarGamma.EndScroll += new EventHandler(this.m_MultipleTrackBarGamma_EndScroll); 

        m_LabelBlack = new LMSLabel();
        m_LabelBlack.Name = "m_LabelBlack"; //for JavaScript
        m_LabelBlack.Anchor = AnchorStyles.Top | AnchorStyles.Left;
        m_LabelBlack.TextAlign = ContentAlignment.MiddleLeft;

        m_LabelGamma = new LMSLabel();
        m_LabelGamma.Name = "m_LabelGamma"; //for JavaScript
        m_LabelGamma.Anchor = AnchorStyles.Top | AnchorStyles.Left;
        m_LabelGamma.TextAlign = ContentAlignment.MiddleCenter;
        m_LabelWhite= new LMSLabel();
        m_LabelWhite.Name = "m_LabelWhite"; //for JavaScript
        m_LabelWhite.Anchor = AnchorStyles.Top | AnchorStyles.Left;
        m_LabelWhite.TextAlign = ContentAlignment.MiddleRight;

        m_ResetButton = new LMSButton();
        m_ResetButton.Text = ResObj.Instance.GetString("ID_ConfigModuleCamera_Reset");
        m_ResetButton.Width = 60;
        m_ResetButton.Click += new EventHandler(this.m_ResetButton_Click);

        m_Histogram = new LASLife.Modules.ModuleImageHistogram();
        m_Histogram.Location = new Point(GAIN_CALIBRATION_ROI,25);
        m_Histogram.Size = new Size(m_PanelHistogram.Width-40, 120);

        int Y = m_Histogram.Bottom +2;
        m_MultipleTrackBarGamma.Location = new Point(10, Y);
        m_MultipleTrackBarGamma.Size = new Size(m_PanelHistogram.Width - GAIN_CALIBRATION_ROI, 32);

        m_LabelBlack.Location = new Point(m_MultipleTrackBarGamma.Left + 5, m_MultipleTrackBarGamma.Bottom);
        m_LabelBlack.Size = new Size(45, 15);

        Y = (m_MultipleTrackBarGamma.Width - GAIN_CALIBRATION_EMSTEPSIZE) / 2 + m_MultipleTrackBarGamma.Left;
        m_LabelGamma.Location = new Point(Y, m_MultipleTrackBarGamma.Bottom);
        m_LabelGamma.Size = new Size(GAIN_CALIBRATION_EMSTEPSIZE, 15);

        m_LabelWhite.Location = new Point(m_MultipleTrackBarGamma.Right - GAIN_CALIBRATION_EMSTEPSIZE, m_MultipleTrackBarGamma.Bottom);
        m_LabelWhite.Size = new Size(45, 15);

        m_ResetButton.Location = new Point(m_MultipleTrackBarGamma.Right-60, m_LabelWhite.Bottom +5);

        m_PanelHistogram.Height = m_ResetButton.Bottom + 10;

        m_PanelHistogram.Controls.Add(m_Histogram);
        m_PanelHistogram.Controls.Add(m_MultipleTrackBarGamma);
        m_PanelHistogram.Controls.Add(m_LabelBlack);
        m_PanelHistogram.Controls.Add(m_LabelWhite);
        m_PanelHistogram.Controls.Add(m_LabelGamma);
        m_PanelHistogram.Controls.Add(m_ResetButton);

        m_TabPageBlank.Controls.Add(m_PanelHistogram);
    }

    /// <summary>
    /// Inits the gamma controls.
    /// </summary>
    protected void InitGammaControls()
    {
        try
        {
            float gammaMin = Convert.ToSingle(ServerStateNode_Root.Instance.Camera.GammaMin.Get());
            float gammaMax = Convert.ToSingle(ServerStateNode_Root.Instance.Camera.GammaMax.Get());
            float gamma = Convert.ToSingle(ServerStateNode_Root.Instance.Camera.Gamma.Get());

            float lowerGamma = Math.Min(gammaMin, gammaMax);
            if (gammaMax > gammaMin)
            {
                float scaledGammaMin = lowerGamma;
                if (scaledGammaMin >= 0)
                    m_fGammaFactor = 1;
                else
                    m_fGammaFactor = 0.1f;

                while (Math.Abs(scaledGammaMin) < 1 && scaledGammaMin != 0)
                {
                    m_fGammaFactor *= 10;
                    scaledGammaMin = lowerGamma * m_fGammaFactor;
                }

                //set gamma max and min, also trackbar value
                int sliderGammaMin = Convert.ToInt32(gammaMin * m_fGammaFactor);
                int sliderGammaMax = Convert.ToInt32(gammaMax * m_fGammaFactor);
                int sliderGamma = Convert.ToInt32(gamma * m_fGammaFactor);
                
                m_MultipleTrackBarGamma.InnerMax = sliderGammaMax;
                m_MultipleTrackBarGamma.InnerMin = sliderGammaMin;
                m_MultipleTrackBarGamma.Value2 = sliderGamma;
                m_MultipleTrackBarGamma.OuterMax1 = (int)(uint)ServerStateNode_Root.Instance.Camera.BlackValueMax.Get();
                m_MultipleTrackBarGamma.OuterMin1 = (int)(uint)ServerStateNode_Root.Instance.Camera.BlackValueMin.Get();
                m_MultipleTrackBarGamma.Value1 = (int)(uint)ServerStateNode_Root.Instance.Camera.BlackValue.Get();

                m_MultipleTrackBarGamma.OuterMax2 = (int)(uint)ServerStateNode_Root.Instance.Camera.WhiteValueMax.Get();
                m_MultipleTrackBarGamma.OuterMin2 = (int)(uint)ServerStateNode_Root.Instance.Camera.WhiteValueMin.Get();
                m_MultipleTrackBarGamma.Value3 = (int)(uint)ServerStateNode_Root.Instance.Camera.WhiteValue.Get();

                double blackPercent = 100.0 * m_MultipleTrackBarGamma.Value1 / (m_MultipleTrackBarGamma.OuterMax1-m_MultipleTrackBarGamma.OuterMin1) ;
                double whitePercent = 100.0 * m_MultipleTrackBarGamma.Value3 / (m_MultipleTrackBarGamma.OuterMax2-m_MultipleTrackBarGamma.OuterMin2) ;

                m_LabelBlack.Text = Math.Round(blackPercent,1).ToString() + " %";
                m_LabelWhite.Text = Math.Round(whitePercent,1).ToString() + " %";
                m_LabelGamma.Text = Convert.ToString(gamma);
            }
            else
            {
                m_MultipleTrackBarGamma.Visible = false;
                m_LabelBlack.Visible = false;
                m_LabelWhite.Visible = false;
                m_LabelGamma.Visible = false;
            }
        }
        catch(Exception ex)
        {
            DebugSystem.Trace(ex.ToString());
            Console.WriteLine("Exception :" + ex.Message);
            RALVONOMessageBox.Show(ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleCamera_MessageBox1"));
        }
    }

    protected void CreateFactoryButtonControls()
    {
        m_FactoryDefaultButton = new LMSButton();
        m_FactoryDefaultButton.Text = "Default";
        m_FactoryDefaultButton.Width = 60;
        m_FactoryDefaultButton.Click += new EventHandler(this.m_FactoryDefaultButton_Click);
        m_FactoryDefaultButton.Location = new Point(m_LabelExposureValue.Right+15, m_TabControl.Bottom + 33);

        this.Controls.Add(m_FactoryDefaultButton);
    }


    protected void CreateHotspotCorecctionControls()
    {
        m_LabelHotSpot = new LMSLabel();
        m_LabelHotSpot.Name = "m_LabelHotSpot"; //for JavaScript
        m_LabelHotSpot.Font = VelmeTro.General.FontHelper.GetUnivers57Font(9.0f, FontStyle.Bold);
        m_LabelHotSpot.AutoSize = true;
        m_LabelHotSpot.Anchor = AnchorStyles.Top | AnchorStyles.Left;
        m_LabelHotSpot.TextAlign = ContentAlignment.MiddleLeft;
        m_LabelHotSpot.Text = "Hot Spot Correction";

        m_PanelHotSpot = new LMSControlPanel();
        m_PanelHotSpot.PanelStyle = ControlPanelStyle.FormsStyle;
        m_PanelHotSpot.Floating = false;
        m_PanelHotSpot.Text = "Hot spot correction";
        m_PanelHotSpot.CaptionLine = true; //switch the caption line on or off!


        m_LabelThreshold = new LMSLabel();
        m_LabelThreshold.Name = "m_LabelThreshold";
        m_LabelThreshold.AutoSize = true;
        m_LabelThreshold.Anchor = AnchorStyles.Top | AnchorStyles.Left;
        m_LabelThreshold.TextAlign = ContentAlignment.MiddleLeft;
        m_LabelThreshold.Text = "Threshold";
        m_LabelThreshold.Size = new Size(80, 15);
        m_LabelThreshold.Location = new Point(GAIN_CALIBRATION_ROI,30);

        m_TrackbarThresholdHotspot = new RALVONOTrackBar();
        m_TrackbarThresholdHotspot.Name = "m_TrackbarThresholdHotspot";
        m_TrackbarThresholdHotspot.Anchor = AnchorStyles.Top | AnchorStyles.Left;
        m_TrackbarThresholdHotspot.ValueChanged += new EventHandler(this.m_TrackbarThresholdHotspot_ValueChanged);
        m_TrackbarThresholdHotspot.Location = new Point(GAIN_CALIBRATION_ROI, m_LabelThreshold.Bottom);
        m_TrackbarThresholdHotspot.Size = new Size(140, 32);

        m_TextBoxThreshold = new RALVONOTextBox();
        m_TextBoxThreshold.Name = "m_TextBoxThreshold";
        m_TextBoxThreshold.Anchor = AnchorStyles.Top | AnchorStyles.Left;
        m_TextBoxThreshold.TextAlign = HorizontalAlignment.Right;
        m_TextBoxThreshold.AutoSubmit = false;
        m_TextBoxThreshold.TextSubmitted += new EventHandler(this.m_TextBoxThreshold_TextSubmitted);
        m_TextBoxThreshold.Location = new Point(m_TrackbarThresholdHotspot.Right, m_TrackbarThresholdHotspot.Top + 2);
        m_TextBoxThreshold.Size = new Size(40, 23);

        m_LabelThresholdMin = new LMSLabel();
        m_LabelThresholdMin.Name = "m_LabelThresholdMin";
        m_LabelThresholdMin.Anchor = AnchorStyles.Top | AnchorStyles.Left;
        m_LabelThresholdMin.TextAlign = ContentAlignment.MiddleLeft;
        m_LabelThresholdMin.Text = "0 %";
        m_LabelThresholdMin.Location = new Point(m_TrackbarThresholdHotspot.Left + 5, m_TrackbarThresholdHotspot.Bottom);
        m_LabelThresholdMin.Size = new Size(45, 15);

        m_LabelThresholdMax = new LMSLabel();
        m_LabelThresholdMax.Name = "m_LabelThresholdMax";
        m_LabelThresholdMax.Anchor = AnchorStyles.Top | AnchorStyles.Left;
        m_LabelThresholdMax.TextAlign = ContentAlignment.MiddleLeft;
        m_LabelThresholdMax.Text = "100 %";
        m_LabelThresholdMax.Size = new Size(45, 15);
        int X = m_TrackbarThresholdHotspot.Right - m_LabelThresholdMax.Width / 2 - 5;
        m_LabelThresholdMax.Location = new Point(X, m_TrackbarThresholdHotspot.Bottom);

        m_LabelExposureStart = new LMSLabel();
        m_LabelExposureStart.Name = "m_LabelExposureStart";
        m_LabelExposureStart.AutoSize = true;
        m_LabelExposureStart.Anchor = AnchorStyles.Top | AnchorStyles.Left;
        m_LabelExposureStart.TextAlign = ContentAlignment.MiddleLeft;
        m_LabelExposureStart.Text = "Exposure start [s]";
        m_LabelExposureStart.Size = new Size(80, 15);
        m_LabelExposureStart.Location = new Point(GAIN_CALIBRATION_ROI, m_LabelThresholdMax.Bottom + 8);

        m_TrackbarExposureTimeStartHotspot = new RALVONOTrackBar();
        m_TrackbarExposureTimeStartHotspot.Name = "m_TrackbarExposureTimeStartHotspot";
        m_TrackbarExposureTimeStartHotspot.Anchor = AnchorStyles.Top | AnchorStyles.Left;
        m_TrackbarExposureTimeStartHotspot.ValueChanged += new EventHandler(this.m_TrackbarExposureTimeStartHotspot_ValueChanged);
        m_TrackbarExposureTimeStartHotspot.Location = new Point(GAIN_CALIBRATION_ROI, m_LabelExposureStart.Bottom);
        m_TrackbarExposureTimeStartHotspot.Size = new Size(140, 32);

        m_TextBoxExposure = new RALVONOTextBox();
        m_TextBoxExposure.Name = "m_TextBoxExposure";
        m_TextBoxExposure.Anchor = AnchorStyles.Top | AnchorStyles.Left;
        m_TextBoxExposure.TextAlign = HorizontalAlignment.Right;
        m_TextBoxExposure.AutoSubmit = false;
        m_TextBoxExposure.TextSubmitted += new EventHandler(this.m_TextBoxExposure_TextSubmitted);
        m_TextBoxExposure.Location = new Point(m_TrackbarExposureTimeStartHotspot.Right, m_TrackbarExposureTimeStartHotspot.Top + 2);
        m_TextBoxExposure.Size = new Size(40, 23);

        this.Controls.Add(m_TrackbarThresholdHotspot);
        this.Controls.Add(m_LabelThresholdMin);
        this.Controls.Add(m_LabelThresholdMax);
        this.Controls.Add(m_LabelThreshold);
        this.Controls.Add(m_LabelExposureStart);
        this.Controls.Add(m_TrackbarExposureTimeStartHotspot);
        this.Controls.Add(m_TextBoxExposure);
        this.Controls.Add(m_TextBoxThreshold);

        m_PanelHotSpot.Size = new Size(m_PanelColorMode.Size.Width, m_TrackbarExposureTimeStartHotspot.Bottom + 10);
        m_PanelHotSpot.Controls.Add(m_TrackbarThresholdHotspot);
        m_PanelHotSpot.Controls.Add(m_TrackbarExposureTimeStartHotspot);
        m_PanelHotSpot.Controls.Add(m_LabelThresholdMin);
        m_PanelHotSpot.Controls.Add(m_LabelThresholdMax);
        m_PanelHotSpot.Controls.Add(m_LabelThreshold);
        m_PanelHotSpot.Controls.Add(m_LabelExposureStart);
        m_PanelHotSpot.Controls.Add(m_TextBoxExposure);
        m_PanelHotSpot.Controls.Add(m_TextBoxThreshold);
        m_TabPageBlank.Controls.Add(m_PanelHotSpot);
    }

    private void m_TextBoxThreshold_TextSubmitted(object sender, EventArgs e)
    {
        try
        {
            int value;
            value = (int) Convert.ToDouble(m_TextBoxThreshold.Text);
            m_TrackbarThresholdHotspot.ValueWithoutEvent = value;
            ServerStateNode_Root.Instance.Camera.ThresholdHotspot.Set(value);
            m_Observer.Update();
        }
        catch(Exception ex)
        {
            DebugSystem.Trace(ex.ToString());
            Console.WriteLine("Exception :" + ex.Message);
            RALVONOMessageBox.Show("Sorry, this is not a valid number.");
        }
    }

    private void m_TextBoxExposure_TextSubmitted(object sender, EventArgs e)
    {
        try
        {
            float exposure;
            exposure = (float) Convert.ToDouble(m_TextBoxExposure.Text);
            exposure /= (float) m_ExposureTimeUnitFactor;

            float expMin, expMax;
            expMin = (float) ServerStateNode_Root.Instance.Camera.ExposureTimeMin.Get() ;
            expMax = (float) ServerStateNode_Root.Instance.Camera.ExposureTimeMax.Get() ;
            exposure = Math.Min(expMax, exposure);
            exposure = Math.Max(expMin, exposure);

            ServerStateNode_Root.Instance.Camera.ExposureStartTimeHotspot.Set((double) exposure);
            m_Observer.Update();
            m_bExposureValid = true;
        }
        catch(Exception ex)
        {
            if(m_bExposureValid)
            {
                m_bExposureValid = false;
                DebugSystem.Trace(ex.ToString());
                Console.WriteLine("Exception :" + ex.Message);
                RALVONOMessageBox.Show("Sorry, this is not a valid number.");                
            }
        }
    }

    private void m_TrackbarExposureTimeStartHotspot_ValueChanged(object sender, EventArgs e)
    {
        try
        {
            int value;
            value = m_TrackbarExposureTimeStartHotspot.Value;
            ServerStateNode_Root.Instance.Camera.ExposureStartTimeIndex.Set(value);
            m_Observer.Update();
            this.SetExposureText(value);
        }
        catch(Exception ex)
        {
            DebugSystem.Trace(ex.ToString());
            Console.WriteLine("Exception :" + ex.Message);
            RALVONOMessageBox.Show("Sorry, this is not a valid number.");
        }
    }

    private void m_TrackbarThresholdHotspot_ValueChanged(object sender, EventArgs e)
    {
        try
        {
            int value;
            value = m_TrackbarThresholdHotspot.Value;
            ServerStateNode_Root.Instance.Camera.ThresholdHotspot.Set(value);
            m_Observer.Update();
            m_TextBoxThreshold.Text = Convert.ToString(value);
        }
        catch(Exception ex)
        {
            DebugSystem.Trace(ex.ToString());
            Console.WriteLine("Exception :" + ex.Message);
            RALVONOMessageBox.Show("Sorry, this is not a valid number.");
        }
    }

    private void m_FactoryDefaultButton_Click(object sender, EventArgs e)
    {
        try
        {
            ServerStateNode_Root.Instance.Camera.FactorySettings.Set(true);
            m_Observer.Update();
        }
        catch(Exception ex)
        {
            DebugSystem.Trace(ex.ToString());
            Console.WriteLine("Exception :" + ex.Message);
            RALVONOMessageBox.Show(ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleCamera_MessageBox2"));
        }
    }

    /// <summary>
    /// Inits the dual light mode controls.
    /// </summary>
    protected void InitDualLightModeControls()
    {
        try
        {
            m_bCanDoDualLightMode = (bool)ServerStateNode_Root.Instance.Camera.CanDoDualLightMode.Get();

            m_PanelDualLightMode.Enabled = m_bCanDoDualLightMode;
            m_LabelDualLightMode.Enabled = m_bCanDoDualLightMode;
            m_RButtonHighLight.Enabled = m_bCanDoDualLightMode;
            new LASLife.Modules.ScanDependentEnabler(m_RButtonHighLight);
            m_RButtonLowLight.Enabled = m_bCanDoDualLightMode;
            new LASLife.Modules.ScanDependentEnabler(m_RButtonLowLight);

            if (m_bCanDoDualLightMode)
            {
                UpdateDualLightModeControls();
            }

            m_PanelDualLightMode.Visible = m_bCanDoDualLightMode;
        }
        catch(Exception ex)
        {
            DebugSystem.Trace(ex.ToString());
            Console.WriteLine("Exception :" + ex.Message);
            RALVONOMessageBox.Show(ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleCamera_MessageBox2"));
        }
    }
	}
	#endregion
}
