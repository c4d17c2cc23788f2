/*
 * Dialog that lets the user pick a scan width (X) and height (Y) with paired sliders and text
 * boxes, bounded by the formats the hardware server reports. The constructor first reads the
 * server's format list and current format into private fields through InitControls. UpdateControls
 * then pushes those fields into the controls. After that, each slider or text box edit writes the
 * shared m_nXValue and m_nYValue fields and mirrors them into its partner control. Width edits are
 * snapped to the server's column alignment, then rebuild the height range through UpdateYValues.
 * Callers read the result from the FormatX and FormatY properties, which report the slider
 * positions.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using SoftwarePatterns;
using HWServerConnection;
using LASLife.Forms;
using VelmeTro.GUI;
using LASLife.GUI;

namespace LASLife.Forms
{
	/// <summary>
	/// Summary description for FreeFormats.
	/// </summary>
	public class FormFreeFormats : LMSForm
	{

   
        private RALVONOTrackBar TrackBarFormatX;
        private RALVONOTrackBar TrackBarFormatY;
        private LMSLabel LabelX;
        private LMSLabel LabelY;
        /// <summary>
        /// Cancel button; it only carries DialogResult.Cancel and has no click handler here.
        /// </summary>
        private LMSButton lmsButton2;
        /// <summary>
        /// OK button; it only carries DialogResult.OK and has no click handler here.
        /// </summary>
        private LMSButton lmsButton1;
        private RALVONOTextBox TextBoxFormatX;
        private RALVONOTextBox TextBoxFormatY;

        //**********************************************************************
		//   					PRIVATE VARIABLES 
		//**********************************************************************

        private int m_nXMax;
        /// <summary>
        /// Width and height limits collected from the server's format list in InitControls; m_nYMax
        /// is later replaced by UpdateYValues.
        /// </summary>
        private int m_nXMin;
        private int m_nYMax;
        private int m_nYMin;
        /// <summary>
        /// Current selection, seeded from the server's current format and shared by every slider
        /// and text box handler.
        /// </summary>
        private int m_nXValue;
        private int m_nYValue;
        // Required designer variable.
        private System.ComponentModel.Container components;

        //**********************************************************************
        //   					PUBLIC METHODS
        //**********************************************************************

        /// <summary>
        /// Constructore.
        /// </summary>
        public FormFreeFormats()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // called for initialize Controls
            InitControls();
            // Must follow InitControls, which fills the limit and value fields read here; if
            // InitControls fails part way, this still runs, and any field it did not reach stays
            // at zero.
            UpdateControls();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The components container is disposed only on an explicit Dispose, not from a
			// finalizer; base.Dispose runs in both cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormFreeFormats));
			this.TrackBarFormatX = new VelmeTro.GUI.RALVONOTrackBar();
			this.LabelX = new VelmeTro.GUI.LMSLabel();
			this.TextBoxFormatX = new VelmeTro.GUI.RALVONOTextBox();
			this.TextBoxFormatY = new VelmeTro.GUI.RALVONOTextBox();
			this.LabelY = new VelmeTro.GUI.LMSLabel();
			this.TrackBarFormatY = new VelmeTro.GUI.RALVONOTrackBar();
			this.lmsButton2 = new VelmeTro.GUI.LMSButton();
			this.lmsButton1 = new VelmeTro.GUI.LMSButton();
			((System.ComponentModel.ISupportInitialize)(this.TrackBarFormatX)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.TrackBarFormatY)).BeginInit();
			this.SuspendLayout();
			// 
			// MinimizeBtnBox
			// 
			this.MinimizeBtnBox.Location = new System.Drawing.Point(241, 5);
			this.MinimizeBtnBox.Name = "MinimizeBtnBox";
			// 
			// MaximizeBtnBox
			// 
			this.MaximizeBtnBox.Location = new System.Drawing.Point(258, 5);
			this.MaximizeBtnBox.Name = "MaximizeBtnBox";
			// 
			// CloseBtnBox
			// 
			this.CloseBtnBox.Location = new System.Drawing.Point(275, 5);
			this.CloseBtnBox.Name = "CloseBtnBox";
			// 
			// TrackBarFormatX
			// 
			this.TrackBarFormatX.AutoSize = false;
			this.TrackBarFormatX.FillColor = System.Drawing.Color.Empty;
			this.TrackBarFormatX.GradientFillColor_1 = System.Drawing.Color.Empty;
			this.TrackBarFormatX.GradientFillColor_2 = System.Drawing.Color.Empty;
			this.TrackBarFormatX.IsSizeable = false;
			this.TrackBarFormatX.LMSContextMenu = null;
			this.TrackBarFormatX.Location = new System.Drawing.Point(48, 40);
			this.TrackBarFormatX.Maximum = 10;
			this.TrackBarFormatX.Minimum = 0;
			this.TrackBarFormatX.Name = "TrackBarFormatX";
			this.TrackBarFormatX.Size = new System.Drawing.Size(168, 24);
			this.TrackBarFormatX.TabIndex = 7;
			this.TrackBarFormatX.TransparentBackround = true;
			this.TrackBarFormatX.ValueWithoutEvent = 0;
			this.TrackBarFormatX.ValueChanged += new System.EventHandler(this.TrackBarFormatX_ValueChanged);
			// 
			// LabelX
			// 
			this.LabelX.Font = new System.Drawing.Font("UniversCond", 8F);
			this.LabelX.LMSContextMenu = null;
			this.LabelX.Location = new System.Drawing.Point(16, 42);
			this.LabelX.Name = "LabelX";
			this.LabelX.Size = new System.Drawing.Size(32, 20);
			this.LabelX.TabIndex = 8;
			this.LabelX.Text = "X :";
			this.LabelX.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// TextBoxFormatX
			// 
			this.TextBoxFormatX.AutoSubmit = false;
			this.TextBoxFormatX.BackColor = System.Drawing.Color.White;
			this.TextBoxFormatX.Border = true;
			this.TextBoxFormatX.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.TextBoxFormatX.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			this.TextBoxFormatX.Font = new System.Drawing.Font("Arial", 8F);
			this.TextBoxFormatX.ForeColor = System.Drawing.Color.Black;
			this.TextBoxFormatX.LMSContextMenu = null;
			this.TextBoxFormatX.Location = new System.Drawing.Point(224, 42);
			this.TextBoxFormatX.Name = "TextBoxFormatX";
			this.TextBoxFormatX.Size = new System.Drawing.Size(56, 20);
			this.TextBoxFormatX.SubmitInterval = 2000;
			this.TextBoxFormatX.TabIndex = 9;
			this.TextBoxFormatX.Text = "";
			this.TextBoxFormatX.TextSubmitted += new System.EventHandler(this.TextBoxFormatX_TextSubmitted);
			// 
			// TextBoxFormatY
			// 
			this.TextBoxFormatY.AutoSubmit = false;
			this.TextBoxFormatY.BackColor = System.Drawing.Color.White;
			this.TextBoxFormatY.Border = true;
			this.TextBoxFormatY.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.TextBoxFormatY.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			this.TextBoxFormatY.Font = new System.Drawing.Font("Arial", 8F);
			this.TextBoxFormatY.ForeColor = System.Drawing.Color.Black;
			this.TextBoxFormatY.LMSContextMenu = null;
			this.TextBoxFormatY.Location = new System.Drawing.Point(224, 82);
			this.TextBoxFormatY.Name = "TextBoxFormatY";
			this.TextBoxFormatY.Size = new System.Drawing.Size(56, 20);
			this.TextBoxFormatY.SubmitInterval = 2000;
			this.TextBoxFormatY.TabIndex = 12;
			this.TextBoxFormatY.Text = "";
			this.TextBoxFormatY.TextSubmitted += new System.EventHandler(this.TextBoxFormatY_TextSubmitted);
			// 
			// LabelY
			// 
			this.LabelY.Font = new System.Drawing.Font("UniversCond", 8F);
			this.LabelY.LMSContextMenu = null;
			this.LabelY.Location = new System.Drawing.Point(16, 84);
			this.LabelY.Name = "LabelY";
			this.LabelY.Size = new System.Drawing.Size(32, 20);
			this.LabelY.TabIndex = 11;
			this.LabelY.Text = "Y :";
			this.LabelY.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// TrackBarFormatY
			// 
			this.TrackBarFormatY.AutoSize = false;
			this.TrackBarFormatY.FillColor = System.Drawing.Color.Empty;
			this.TrackBarFormatY.GradientFillColor_1 = System.Drawing.Color.Empty;
			this.TrackBarFormatY.GradientFillColor_2 = System.Drawing.Color.Empty;
			this.TrackBarFormatY.IsSizeable = false;
			this.TrackBarFormatY.LMSContextMenu = null;
			this.TrackBarFormatY.Location = new System.Drawing.Point(48, 80);
			this.TrackBarFormatY.Maximum = 10;
			this.TrackBarFormatY.Minimum = 0;
			this.TrackBarFormatY.Name = "TrackBarFormatY";
			this.TrackBarFormatY.Size = new System.Drawing.Size(168, 24);
			this.TrackBarFormatY.TabIndex = 10;
			this.TrackBarFormatY.TransparentBackround = true;
			this.TrackBarFormatY.ValueWithoutEvent = 0;
			this.TrackBarFormatY.ValueChanged += new System.EventHandler(this.TrackBarFormatY_ValueChanged);
			// 
			// lmsButton2
			// 
			this.lmsButton2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.lmsButton2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.lmsButton2.FixAlignment = true;
			this.lmsButton2.FixButtonSize = VelmeTro.GUI.ButtonSize.Double;
			this.lmsButton2.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsButton2.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.lmsButton2.LMSContextMenu = null;
			this.lmsButton2.Location = new System.Drawing.Point(192, 136);
			this.lmsButton2.Name = "lmsButton2";
			this.lmsButton2.SecondTextLine = "";
			this.lmsButton2.Size = new System.Drawing.Size(88, 25);
			this.lmsButton2.TabIndex = 14;
			this.lmsButton2.Text = "Cancel";
			this.lmsButton2.Valid = false;
			// 
			// lmsButton1
			// 
			this.lmsButton1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.lmsButton1.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.lmsButton1.FixAlignment = true;
			this.lmsButton1.FixButtonSize = VelmeTro.GUI.ButtonSize.Double;
			this.lmsButton1.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsButton1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.lmsButton1.LMSContextMenu = null;
			this.lmsButton1.Location = new System.Drawing.Point(96, 136);
			this.lmsButton1.Name = "lmsButton1";
			this.lmsButton1.SecondTextLine = "";
			this.lmsButton1.Size = new System.Drawing.Size(88, 25);
			this.lmsButton1.TabIndex = 13;
			this.lmsButton1.Text = "OK";
			this.lmsButton1.Valid = false;
			// 
			// FormFreeFormats
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(296, 168);
			this.Controls.Add(this.lmsButton2);
			this.Controls.Add(this.lmsButton1);
			this.Controls.Add(this.TextBoxFormatY);
			this.Controls.Add(this.LabelY);
			this.Controls.Add(this.TrackBarFormatY);
			this.Controls.Add(this.TextBoxFormatX);
			this.Controls.Add(this.LabelX);
			this.Controls.Add(this.TrackBarFormatX);
			this.FontCaption = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeButton = false;
			this.MinimizeButton = false;
			this.Name = "FormFreeFormats";
			this.Resizeable = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Set scan format";
			this.Controls.SetChildIndex(this.TrackBarFormatX, 0);
			this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
			this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
			this.Controls.SetChildIndex(this.LabelX, 0);
			this.Controls.SetChildIndex(this.TextBoxFormatX, 0);
			this.Controls.SetChildIndex(this.CloseBtnBox, 0);
			this.Controls.SetChildIndex(this.TrackBarFormatY, 0);
			this.Controls.SetChildIndex(this.LabelY, 0);
			this.Controls.SetChildIndex(this.TextBoxFormatY, 0);
			this.Controls.SetChildIndex(this.lmsButton1, 0);
			this.Controls.SetChildIndex(this.lmsButton2, 0);
			((System.ComponentModel.ISupportInitialize)(this.TrackBarFormatX)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.TrackBarFormatY)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		//**********************************************************************
		//   					PROTECTED METHODS
		//**********************************************************************

		#region Event-Handling

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
            // Runs after the base load handling has completed.
            GUIManager.Instance().DisableFrames( LASLife.GUI.GUIDisableMode.eAll, true );
		}
      



		#endregion

		#region Control initialization

		private void InitControls()
		{		

            int i,j;
            try
            {
                // Each entry is expected as a "WxH" string that GetFormat splits; the list order
                // matters only because the last entry seeds all four limits.
                Array AvailableScanFormats = HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatList.Get();
                int nValue_X = (int)HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatX.Get();
                int nValue_Y = (int)HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatY.Get();
                
                m_nXValue = nValue_X;
                m_nYValue = nValue_Y;
                // With an empty list the limits are never seeded and the loop below does nothing,
                // so all four stay at their default of zero.
                if (AvailableScanFormats.Length > 0)
                {
                    // max format is the last in list
                    GetFormat((string)AvailableScanFormats.GetValue(AvailableScanFormats.Length - 1),
                                out i, out j);

                    // start all limits with the x of the last format
                    m_nXMin = m_nXMax = m_nYMax = m_nYMin = i;
                }
       
                // iterate through all formats and check minimum and maximum
                foreach (string s in AvailableScanFormats)
                {
                    // Example: the formats 512x512, 1024x1024 and 2048x2048 give X and Y limits of
                    // 512 to 2048. A malformed entry throws out of GetFormat and leaves the limits
                    // as far as the loop got.
                    i = j = 0;

                    // get the x and y of the actual format
                    GetFormat(s, out i, out j);

                    // do a comparison with actual format
                    if (m_nYMin > j)
                        m_nYMin = j;
                    if (m_nYMax < j)
                        m_nYMax = j;
                    if (m_nXMin > i)
                        m_nXMin = i;
                    if (m_nXMax < i)
                        m_nXMax = i;
                }
                // Free columns enable the width slider and free lines enable the height slider.
                // The text boxes stay enabled in either case.
                this.TrackBarFormatX.Enabled = HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoFreeColumns.Get();
                this.TrackBarFormatY.Enabled = HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoFreeLines.Get();			
            }
            catch( Exception e)
            {
                // Any failure, whether from a server read or a malformed format, is traced and
                // printed, and the form still opens with partly filled fields.
                SoftwarePatterns.DebugSystem.Trace( e.ToString() );
                Console.WriteLine( "Exception :" + e.Message );
            }
		}

        protected void UpdateControls()
        {
            double dRatio, dMax;
            // When vertical formats are not allowed, the height may not exceed the width, so a
            // taller current format is cut down to a square.
            bool bVertical = HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoVerticalFormats.Get();
            
            if (!bVertical)
            {
                if (m_nYValue > m_nXValue)
                    m_nYValue = m_nXValue;

            }

            this.TextBoxFormatX.Text = m_nXValue.ToString();
            this.TextBoxFormatY.Text = m_nYValue.ToString();
            // The height slider can go no higher than the current width, or the current height if
            // that is larger. When m_nYMax is less than the width, the slider range can reach
            // heights the format list does not contain.
            this.TrackBarFormatY.Maximum = System.Math.Max(m_nXValue, m_nYValue);
            this.TrackBarFormatY.Minimum = m_nYMin;
            this.TrackBarFormatX.Maximum = m_nXMax;
            this.TrackBarFormatX.Minimum = m_nXMin;
            
            // Height tick spacing is a tenth of the list's height span, rounded half up. Example:
            // min 16 and max 2048 give 2032 / 10 = 203.2, and floor(203.7) = 203. The else branch
            // takes the absolute span when the max lies below the min.
            if (m_nYMax >=  m_nYMin)
            {
                dMax = (double) (m_nYMax - m_nYMin);
                dRatio = (dMax / 10.0);
                dRatio = System.Math.Floor(dRatio + 0.5);
            }
            else
            {
                dMax = (double)(m_nYMin - m_nYMax );
                dRatio = (dMax / 10.0);
                dRatio = System.Math.Floor(dRatio + 0.5);
            }

            this.TrackBarFormatY.TickFrequency = (int) dRatio;
            this.TrackBarFormatY.LargeChange =  (int) dRatio;
            // Value is assigned only after Minimum, Maximum and spacing are in place.
            this.TrackBarFormatY.Value = m_nYValue;

            int nColumnAlignment;
            
            nColumnAlignment = HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.ColumnAlignment.Get();
            // Clamping to at least 1 keeps the division and modulo below from dividing by zero
            // when the server reports no alignment.
            nColumnAlignment = System.Math.Max(1, nColumnAlignment);
            
            // Width tick spacing is the number of whole alignment steps in the width span, plus
            // one when the leftover is at least 5. Example: a span of 2032 with alignment 16 gives
            // 127 steps and remainder 0, so 127.
            if (m_nXMax >=  m_nXMin)
            {
                dMax = (double) (m_nXMax - m_nXMin);
                dRatio = System.Math.Floor(dMax / (double)nColumnAlignment);
                if ((m_nXMax - m_nXMin) % nColumnAlignment >= 5)
                    dRatio += 1;
            }
            else
            {
                dMax = (double)(m_nXMin - m_nXMax );
                dRatio = System.Math.Floor(dMax / (double)nColumnAlignment);
                if ((m_nXMin - m_nXMax) % nColumnAlignment >= 5)
                    dRatio += 1;
            }
            
            this.TrackBarFormatX.TickFrequency  = (int) dRatio;
            // One arrow step moves the width by exactly one alignment unit.
            this.TrackBarFormatX.SmallChange    = nColumnAlignment;
            this.TrackBarFormatX.LargeChange    = (int) dRatio;
            this.TrackBarFormatX.Value          = m_nXValue;
        }

        /// <summary>
        /// Rebuilds the height slider after a width change. It reapplies the no-vertical clamp,
        /// moves the height ceiling to the new width and recomputes tick spacing as UpdateControls
        /// does, leaving the minimum untouched.
        /// </summary>
        private void UpdateYValues()
        {
            double dRatio, dMax;
            
            bool bVertical = HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoVerticalFormats.Get();
            
            if (!bVertical)
            {
                if (m_nYValue > m_nXValue)
                    m_nYValue = m_nXValue;

            }

        
            this.TextBoxFormatY.Text = m_nYValue.ToString();
            // The height ceiling follows the current width, or the current height if that is larger.
            // This overwrites the maximum height collected from the format list, which the Y text
            // box uses as its limit when vertical formats are allowed.
            this.TrackBarFormatY.Maximum = m_nYMax = System.Math.Max(m_nXValue, m_nYValue);
            
            if (m_nYMax >=  m_nYMin)
            {
                dMax = (double) (m_nYMax - m_nYMin);
                dRatio = (dMax / 10.0);
                dRatio = System.Math.Floor(dRatio + 0.5);
            }
            else
            {
                dMax = (double)(m_nYMin - m_nYMax );
                dRatio = (dMax / 10.0);
                dRatio = System.Math.Floor(dRatio + 0.5);
            }

            this.TrackBarFormatY.TickFrequency = (int) dRatio;
            this.TrackBarFormatY.LargeChange =  (int) dRatio;
            // Assigned through Value, so TrackBarFormatY_ValueChanged may run and write the same
            // height back into m_nYValue and the text box.
            this.TrackBarFormatY.Value = m_nYValue;

        }

        #endregion

        /// <summary>
        /// Get format.
        /// </summary>
        /// <param name="s">Format string e.g. 512x512.</param>
        /// <param name="FormatX">OUT: X Format.</param>
        /// <param name="FormatY">OUT: Y Format.</param>
        private void GetFormat( string s, out int FormatX, out int FormatY )
        {
        
            s.Trim();
            // Splits at the first lowercase "x": "512x256" gives 512 and 256. With no "x", IndexOf
            // returns -1 and Substring throws; a non-numeric part makes Convert.ToInt32 throw.
            // Both reach the caller's catch.
            int i = s.IndexOf("x");
            string strFX = s.Substring(0, i );
            string strFY = s.Substring( i + 1 );
            
            FormatX = Convert.ToInt32( strFX );
            FormatY = Convert.ToInt32( strFY );
        }


        #region Event-handling ------------------------------------------------


        private void TrackBarFormatY_ValueChanged(object sender, System.EventArgs e)
        {
            // Update the TextBox to show the value of the TrackBar.
            m_nYValue = TrackBarFormatY.Value;
            // Unlike the width slider, no alignment or clamping is applied here; the slider's own
            // range is the only limit.
            TextBoxFormatY.Text = TrackBarFormatY.Value.ToString();
        }


        /// <summary>
        /// Snaps the dragged width to a multiple of the column alignment in the direction of
        /// travel. Example: with alignment 16 and previous width 512, dragging to 520 gives 528,
        /// and dragging to 500 gives 496.
        /// </summary>
        private void TrackBarFormatX_ValueChanged(object sender, System.EventArgs e)
        {
            int nAlignment;
            int nValue;
            int nMod;
            
            nValue  = TrackBarFormatX.Value;
            nAlignment = HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.ColumnAlignment.Get();
            
            // Zero alignment is treated as 1, so every value already counts as aligned.
            if( nAlignment == 0)
                nAlignment = 1;

            nMod = nValue % nAlignment;

            if( nMod != 0)
            {
                if (nValue > m_nXValue)	
                    m_nXValue = nValue + (nAlignment - nMod);
                else
                    m_nXValue = nValue - nMod;
                
                // Written back through Value; if this raises ValueChanged again, the re-entry
                // finds a zero remainder and simply stores the aligned width.
                TrackBarFormatX.Value = m_nXValue;
            }
            else
                m_nXValue = nValue;
            
            TextBoxFormatX.Text = m_nXValue.ToString();

            // The height ceiling depends on the width, so the height slider is rebuilt after every
            // width change.
            UpdateYValues();

        }



        private void TextBoxFormatY_TextSubmitted(object sender, System.EventArgs e)
        {
            int nValue;
            
            try
            {
                
                bool bVertical = HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoVerticalFormats.Get();
                
                // Non-numeric text, or a number outside the int range, throws here and is handled
                // in the catch below, leaving the height unchanged.
                nValue = Convert.ToInt32( TextBoxFormatY.Text );
                
                // The upper bound is the width when vertical formats are off, and the stored
                // height ceiling otherwise. The lower bound applied next wins if the two conflict.
                if (!bVertical)
                    nValue = System.Math.Min( m_nXValue , nValue );
                else
                    nValue = System.Math.Min( m_nYMax , nValue );

                nValue = System.Math.Max( m_nYMin, nValue );
                m_nYValue = nValue;
                TextBoxFormatY.Text = m_nYValue.ToString();
                // Uses ValueWithoutEvent; the field and text box have already been set above.
                TrackBarFormatY.ValueWithoutEvent = m_nYValue;
            }
            catch( Exception ex )
            {
                SoftwarePatterns.DebugSystem.Trace( ex.ToString() );

                TextBoxFormatY.ShowValidationMessage( "Sorry, this is not a valid number." );
            }

        }


        private void TextBoxFormatX_TextSubmitted(object sender, System.EventArgs e)
        {
            
            try
            {
                int nValue, nAlignment, nMod;
                nValue = Convert.ToInt32( TextBoxFormatX.Text );
                nAlignment = HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.ColumnAlignment.Get();
                
                // never greater than X max
                nValue = System.Math.Min( m_nXMax, nValue );
                
                // never smaller than Xmin
                nValue = System.Math.Max( m_nXMin, nValue );
            
                if( nAlignment == 0)
                    nAlignment = 1;

                // The rounding direction follows the previous width. Example: with alignment 16
                // and previous width 512, typing 600 gives 608 and typing 300 gives 288.
                nMod = nValue % nAlignment;
                if( nMod != 0)
                {
                    if (nValue > m_nXValue)	
                        m_nXValue = nValue + ( nAlignment - nMod );
                    else
                        m_nXValue = nValue - nMod;
                }
                else
                    m_nXValue = nValue;
            
                TextBoxFormatX.Text = m_nXValue.ToString();
                // The slider is updated after the text, and UpdateYValues then recomputes the
                // height ceiling from the new width.
                TrackBarFormatX.ValueWithoutEvent = m_nXValue;
                UpdateYValues();
            }
            catch( Exception ex )
            {
                SoftwarePatterns.DebugSystem.Trace( ex.ToString() );
                TextBoxFormatX.ShowValidationMessage( "Sorry, this is not a valid number." );
            }
        }

        /// <summary>
        /// Read-only property that exposes the selected X format.
        /// </summary>
        public  int FormatX
        {
            get
            {
                // Reads the slider position, not m_nXValue.
                return TrackBarFormatX.Value;
            }

        }
        /// <summary>
        /// Read-only property that exposes the selected Y format.
        /// </summary>
        public  int FormatY
        {
            get
            {
                // Reads the slider position, not m_nYValue.
                return TrackBarFormatY.Value;
            }
        }
        #endregion


	}
}
