/*
 * Edits the lambda scan settings kept in the shared server state tree: the begin and end of the
 * scanned range, bandwidth, step count, step size, band-width mode and which SP detector channel
 * is used. The constructor registers an observer on seven Lambda nodes, builds the controls, fills
 * them from the state and then writes a bandwidth of 10. User edits go through the TextSubmitted,
 * combo and toolbar handlers, which write one node and then re-read the state into the boxes.
 * Changes reported by the observer arrive in OnUpdateObserver, which refreshes only the affected
 * parts. ResizeControls stacks the rows from the top and resizes the panel to fit, and OnPaint
 * draws separators plus a bracket and chain image that link the step rows.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

using VelmeTro.GUI;
using HWServerConnection;
using SoftwarePatterns;
using ResLibrary;
using BRABETIX;
using VelmeTro.SubControls;
using VelmeTro.General;

using MacroInterface;

namespace LASLife.Modules
{
	/// <summary>
	/// Panel whose numeric values live in ServerStateNode_Root.Instance.Confocal.Lambda and
	/// DetectorList. After each write, the controls re-read those nodes rather than keeping the
	/// values in fields.
	/// </summary>
	public class ModuleLambdaScan : LMSControlPanel
	{
		/// <summary>
		/// Receives change notifications for the Lambda nodes registered in the constructor.
		/// OnUpdateObserver asks it which entries changed, and Dispose releases it.
		/// </summary>
		SoftwarePatterns.IObserver m_Observer;

		private VelmeTro.GUI.LMSLabel m_LabelBandWidthMode;
		private VelmeTro.GUI.LMSComboBox m_ComboBoxBandWidthMode;

		private VelmeTro.GUI.LMSLabel m_LabelBegin;
		private VelmeTro.GUI.LMSLabel m_LabelBeginUnit;
		private VelmeTro.GUI.LMSLabel m_LabelEnd;
		private VelmeTro.GUI.LMSLabel m_LabelEndUnit;
		private VelmeTro.GUI.LMSLabel m_LabelTotalRange;
		private VelmeTro.GUI.LMSLabel m_LabelTotalRangeUnit;
		private VelmeTro.GUI.LMSLabel m_LabelSteps;
        private VelmeTro.GUI.LMSLabel m_LabelPMTRange;
		private VelmeTro.GUI.LMSLabel m_LabelTotalRangeValue;
		private VelmeTro.GUI.LMSLabel m_LabelIncrement;
		private VelmeTro.GUI.LMSLabel m_LabelLambdaSteps;
		private VelmeTro.GUI.LMSLabel m_LabelLambdaStepsUnit;

		/// <summary>
		/// Value boxes. UpdateRangeProperties and UpdateLambdaStepSize overwrite their text from
		/// the state, so typed text only lasts if its handler stores it.
		/// </summary>
		private VelmeTro.GUI.RALVONOTextBox m_TextBoxBegin;
		private VelmeTro.GUI.RALVONOTextBox m_TextBoxEnd;
		private VelmeTro.GUI.RALVONOTextBox m_TextBoxSteps;
        private VelmeTro.GUI.RALVONOTextBox m_TextBoxPMTRange;
		private VelmeTro.GUI.LMSLabel m_LabelPMTRangeUnit;
		private VelmeTro.GUI.RALVONOTextBox m_TextBoxIncrement;
		private VelmeTro.GUI.RALVONOTextBox m_TextBoxLambdaSteps;
		
		private VelmeTro.GUI.LMSLabel m_LabelPMTSelection;
		/// <summary>
		/// Toggle buttons, one per SP detector, rebuilt by InitPMTSelectionToolBar whenever
		/// SPChannel changes. Each button's Tag holds its EChannel.
		/// </summary>
		protected VelmeTro.GUI.LMSToolBar m_ToolBarPMTSelection;
		/// <summary>
		/// Image drawn beside the linked step rows in OnPaint, which skips it when it is null.
		/// </summary>
		protected Bitmap m_Bitmap_Chain;

		/// <summary>
		/// ScanDependentEnabler instances bound to the mode combo and the PMT toolbar when those
		/// controls are created.
		/// </summary>
		private ScanDependentEnabler enablerBandWidthMode;
		private ScanDependentEnabler enablerPMTSelection;
	    
	    /// <summary>
	    /// Order matters here. The observer is registered before any control exists, InitControl
	    /// loads the caption and bitmap, and CreateControls builds and fills every control. Only
	    /// then is BandWidth written, so any notification handled after that write finds all
	    /// controls already created.
	    /// </summary>
	    public ModuleLambdaScan()
		{
			LinkHelp("DLG_acquire_lambda_scan_range_properties.html");

			// Register
			m_Observer = SoftwarePatterns.SubjectManager.CreateObserver("ModuleLambdaScan");
			m_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(OnUpdateObserver);
			// Only these seven nodes are watched. LambdaUnit and the detector spectrum bounds are
			// read on demand, and their changes do not refresh the panel.
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.Lambda.BandWidth);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.Lambda.BandWidthMode);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.Lambda.LeftBegin);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.Lambda.RightEnd);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.Lambda.SPChannel);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.Lambda.StepCount);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.Lambda.LambdaStepSize);

            InitControl();
		    CreateControls();
		    UpdateRangeProperties();
		    UpdateLambdaStepSize();
			// set band width to default setting
			ServerStateNode_Root.Instance.Confocal.Lambda.BandWidth.Set((double)10.0);
		}

		/// <summary>
		/// Disposes the observer whatever the value of disposing, then lets the base control
		/// dispose itself and its child controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (m_Observer != null)
			{
				m_Observer.Dispose();
			}

			base.Dispose(disposing);
		}

		#region Event Handler

		/// <summary>
		/// Each registered node is tested separately, so one notification carrying several changes
		/// can run UpdateRangeProperties up to five times. BandWidth, LeftBegin, RightEnd and
		/// StepCount only refresh text; SPChannel also rebuilds the channel buttons, BandWidthMode
		/// changes the layout, and LambdaStepSize refreshes only its own box.
		/// </summary>
		private void OnUpdateObserver(object sender, System.EventArgs e)
		{
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.Lambda.BandWidth))
			{
				UpdateRangeProperties();
			}
			if (m_Observer.HasEntryChanged( ServerStateNode_Root.Instance.Confocal.Lambda.BandWidthMode))
			{
				ELambdaBandWidthMode mode = (ELambdaBandWidthMode) ServerStateNode_Root.Instance.Confocal.Lambda.BandWidthMode.Get();
				// The increment row shows for every mode except Variable. Hiding it moves the PMT
				// selection row up in ResizeControls and moves the lower separator in OnPaint.
				bool bIsBandMode = (mode != ELambdaBandWidthMode.eLambdaBandWidthModeVariable);
				m_LabelIncrement.Visible = bIsBandMode;
				m_TextBoxIncrement.Visible = bIsBandMode;
				// Invalidate followed by Update forces an immediate repaint, so the separator and
				// bracket drawn in OnPaint follow the new layout.
				ResizeControls();
				this.Invalidate();
				this.Update();
			}
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.Lambda.LeftBegin))
			{
				UpdateRangeProperties();
			}
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.Lambda.RightEnd))
			{
				UpdateRangeProperties();
			}
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.Lambda.SPChannel))
			{
				InitPMTSelectionToolBar();
				UpdateRangeProperties();
			}
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.Lambda.StepCount))
			{
				UpdateRangeProperties();
			}
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.Lambda.LambdaStepSize))
			{
				UpdateLambdaStepSize();
			}
		}

		/// <summary>
		/// The combo's Tag is the ArrayList built in InitModeControls, whose entries line up with
		/// Items, so the selected index maps straight to an enum value. With nothing selected the
		/// index is -1, the ArrayList lookup throws, and the catch only traces it.
		/// </summary>
		private void m_ComboBoxBandWidthMode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				ArrayList elementList = (ArrayList)m_ComboBoxBandWidthMode.Tag;
				ELambdaBandWidthMode mode = (ELambdaBandWidthMode)elementList[m_ComboBoxBandWidthMode.SelectedIndex];
				ServerStateNode_Root.Instance.Confocal.Lambda.BandWidthMode.Set((int)mode);
				m_Observer.Update();
				// Once the mode is stored, the same visibility, relayout and repaint steps as in
				// OnUpdateObserver run here as well.
				bool bIsBandMode = (mode != ELambdaBandWidthMode.eLambdaBandWidthModeVariable);
				m_LabelIncrement.Visible = bIsBandMode;
				m_TextBoxIncrement.Visible = bIsBandMode;
				ResizeControls();
				this.Invalidate();
				this.Update();
			}
			catch (System.Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
			}
		}

		/// <summary>
		/// Accepts the typed begin only when it lies inside the detector spectrum, bounds included,
		/// and stays strictly below the stored end; otherwise the box is put back to the stored
		/// begin. Example: with a spectrum of 400 to 800 and an end of 600, 550 is stored, 600 and
		/// 650 are refused as not lower than the end, and 390 is refused as out of range.
		/// </summary>
		private void m_TextBoxBegin_TextSubmitted(object sender, System.EventArgs e)
		{
			try
			{
				// read value from TextBox
				double newBegin = System.Convert.ToDouble(m_TextBoxBegin.Text);
				// get current end value
				double dCurrentEnd = (double)ServerStateNode_Root.Instance.Confocal.Lambda.RightEnd.Get();

				// get min/max spectrum value
				double spectrumMin = (double) ServerStateNode_Root.Instance.Confocal.DetectorList.DetectionSpectrumBegin.Get();
				double spectrumMax = (double) ServerStateNode_Root.Instance.Confocal.DetectorList.DetectionSpectrumEnd.Get();

				// validate begin value
				if (newBegin>=spectrumMin && newBegin<=spectrumMax)
				{
					// The comparison is strict, so a begin equal to the end is refused and the
					// range set through this panel keeps a width above zero.
					if(newBegin < dCurrentEnd)
					{
						// After the write the boxes are refilled from the state, so the shown
						// value is the stored one rounded to one decimal.
						ServerStateNode_Root.Instance.Confocal.Lambda.LeftBegin.Set(newBegin);
						m_Observer.Update();
						UpdateRangeProperties();
					}
					else
					{
						m_TextBoxBegin.ShowValidationMessage("Begin value must be lower than end value.");
						// Restores the stored begin, rounded the same way as in
						// UpdateRangeProperties, so the box does not keep a refused value.
						newBegin = (double) ServerStateNode_Root.Instance.Confocal.Lambda.LeftBegin.Get();
						m_TextBoxBegin.Text = Math.Round(newBegin, 1).ToString();
					}
				}
				else
				{
					m_TextBoxBegin.ShowValidationMessage("Sorry, this is not a valid number.");
					newBegin = (double) ServerStateNode_Root.Instance.Confocal.Lambda.LeftBegin.Get();
					m_TextBoxBegin.Text = Math.Round(newBegin, 1).ToString();
				}
			}
			catch (System.Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				System.Console.WriteLine("Exception :"+ex.Message);
				RALVONOMessageBox.Show("Sorry, this is not a valid number.");

			}
		}

		/// <summary>
		/// Mirror of the begin handler: the new end must lie within the spectrum bounds and
		/// strictly above the stored begin. Example: with a begin of 500 and a spectrum of 400 to
		/// 800, 700 is stored, while 500 and 820 are refused and the box goes back to the stored
		/// end.
		/// </summary>
		private void m_TextBoxEnd_TextSubmitted(object sender, System.EventArgs e)
		{
			try
			{
				// read value from TextBox
				double newEnd = System.Convert.ToDouble(m_TextBoxEnd.Text);
				// get current begin value
				double dCurrentBegin = (double)ServerStateNode_Root.Instance.Confocal.Lambda.LeftBegin.Get();

				// get min/max spectrum value
				double spectrumMin = (double) ServerStateNode_Root.Instance.Confocal.DetectorList.DetectionSpectrumBegin.Get();
				double spectrumMax = (double) ServerStateNode_Root.Instance.Confocal.DetectorList.DetectionSpectrumEnd.Get();

				// validate end value
				if (newEnd>=spectrumMin && newEnd<=spectrumMax)
				{
					if(dCurrentBegin < newEnd)
					{
						ServerStateNode_Root.Instance.Confocal.Lambda.RightEnd.Set(newEnd);
						m_Observer.Update();
						UpdateRangeProperties();
					}
					else
					{
						m_TextBoxEnd.ShowValidationMessage("End value must be higher than begin value.");
						newEnd = (double) ServerStateNode_Root.Instance.Confocal.Lambda.RightEnd.Get();
						m_TextBoxEnd.Text = Math.Round(newEnd, 1).ToString();
					}
				}
				else
				{
					m_TextBoxEnd.ShowValidationMessage("Sorry, this is not a valid number.");
					newEnd = (double) ServerStateNode_Root.Instance.Confocal.Lambda.RightEnd.Get();
					m_TextBoxEnd.Text = Math.Round(newEnd, 1).ToString();
				}
			}
			catch (System.Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				System.Console.WriteLine("Exception :"+ex.Message);
				// Parse failures here are shown next to the box rather than in a message box, and
				// the typed text stays in the box.
				m_TextBoxEnd.ShowValidationMessage("Sorry, this is not a valid number.");
			}
		}

		/// <summary>
		/// Any value Convert.ToInt32 can parse is written to StepCount with no range check. Text
		/// such as "2.5", or an empty box, throws and is reported through the validation message.
		/// </summary>
		private void m_TextBoxSteps_TextSubmitted(object sender, System.EventArgs e)
		{
			try
			{
				int stepCount = System.Convert.ToInt32(m_TextBoxSteps.Text);
				ServerStateNode_Root.Instance.Confocal.Lambda.StepCount.Set(stepCount);
				m_Observer.Update();
				UpdateRangeProperties();
			}
			catch (System.Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				System.Console.WriteLine("Exception :"+ex.Message);
				m_TextBoxSteps.ShowValidationMessage("Sorry, this is not a valid number.");
			}
		}

		/// <summary>
		/// The PMT range box edits the BandWidth node. The value is parsed as a double, stored with
		/// no range check, and then shown rounded to one decimal.
		/// </summary>
		private void m_TextBoxPMTRange_TextSubmitted(object sender, System.EventArgs e)
		{
			try
			{
				double pmtRange = System.Convert.ToDouble(m_TextBoxPMTRange.Text);
				ServerStateNode_Root.Instance.Confocal.Lambda.BandWidth.Set(pmtRange);
				m_Observer.Update();
				UpdateRangeProperties();
			}
			catch (System.Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				System.Console.WriteLine("Exception :"+ex.Message);
				m_TextBoxPMTRange.ShowValidationMessage("Sorry, this is not a valid number.");
			}
		}

		private void m_TextBoxIncrement_TextSubmitted(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Stores the step size as typed, then re-reads it, so the box shows the stored value
		/// rounded to two decimals: 3.14159 shows as 3.14.
		/// </summary>
		private void m_TextBoxLambdaSteps_TextSubmitted(object sender, System.EventArgs e)
		{
			try
			{
				double lambdaStepSize = System.Convert.ToDouble(m_TextBoxLambdaSteps.Text);
				ServerStateNode_Root.Instance.Confocal.Lambda.LambdaStepSize.Set(lambdaStepSize);
				m_Observer.Update();
				UpdateLambdaStepSize();
			}
			catch (System.Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				System.Console.WriteLine("Exception :"+ex.Message);
				m_TextBoxLambdaSteps.ShowValidationMessage("Sorry, this is not a valid number.");
			}
		}

		/// <summary>
		/// Only a button that ends up checked writes its Tag, the EChannel set by
		/// InitPMTSelectionToolBar, to SPChannel; unchecking the active button leaves the channel
		/// unchanged. When the observer reports the SPChannel change, OnUpdateObserver rebuilds the
		/// buttons from the stored channel.
		/// </summary>
		private void m_ToolBarPMTSelection_ButtonClick(object sender, System.EventArgs e)
		{
			try
			{
				// The cast throws if the toolbar raises plain EventArgs, and the catch only traces
				// it.
				LMSToolBar.ToolBarBtnClickEventArgs _e = (LMSToolBar.ToolBarBtnClickEventArgs)e;

				if (_e.Button.CheckState == true)
				{
					EChannel channel = (EChannel )_e.Button.Tag;
					ServerStateNode_Root.Instance.Confocal.Lambda.SPChannel.Set((int)channel);
					m_Observer.Update();
				}
			}
			catch (System.Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
			}
		}

		#endregion

		//---------------------------------------------------------------------------------------
		//   private methods
		//---------------------------------------------------------------------------------------
		#region Private Methods

		protected override void OnPaint(PaintEventArgs e)
		{
			// Draws separators and the step bracket on top of the base painting. Every position
			// comes from the child controls, so it relies on ResizeControls having placed them.
			base.OnPaint (e);
			Graphics g = e.Graphics;

			ELambdaBandWidthMode mode = (ELambdaBandWidthMode) ServerStateNode_Root.Instance.Confocal.Lambda.BandWidthMode.Get();

			// draw separator lines
			Pen pen = new Pen(LMSColor.DustyGray);
			// The upper separator sits 8 pixels under the combo and is drawn only while the mode
			// row is visible. It is skipped while both mode controls stay hidden, as
			// CreateModeControls leaves them.
			if (m_LabelBandWidthMode.Visible || (m_ComboBoxBandWidthMode.Visible))
			{
				g.DrawLine(pen, this.ClientRectangle.Left+10, m_ComboBoxBandWidthMode.Bottom+8, this.ClientRectangle.Right - 10, m_ComboBoxBandWidthMode.Bottom+8);
			}
			// The lower separator goes under the last row above the PMT selection: the step size
			// row in Variable mode, the increment row otherwise. This matches the layout
			// ResizeControls builds from the same mode node.
			if (mode == ELambdaBandWidthMode.eLambdaBandWidthModeVariable)
			{
				g.DrawLine(pen, this.ClientRectangle.Left+10, m_TextBoxLambdaSteps.Bottom+5, this.ClientRectangle.Right-10, m_TextBoxLambdaSteps.Bottom+5);
			}
			else
			{
				g.DrawLine(pen, this.ClientRectangle.Left+10, m_TextBoxIncrement.Bottom+5, this.ClientRectangle.Right-10, m_TextBoxIncrement.Bottom+5);
			}
			pen.Dispose();
			
			// draw link between parameters
			pen = new Pen(System.Drawing.Color.Black);
			// The bracket starts 3 pixels right of the step size unit label. With the layout from
			// ResizeControls that label ends at x 258, so the ticks span x 261 to 266 and the
			// chain image starts at x 269.
			int x1 = m_LabelLambdaStepsUnit.Right+3;
		    int y1, y2;
		    
		    // y2 is the vertical middle of the steps box. It is the fixed top end of the bracket
		    // and the centre line of the chain image.
		    y1 = y2 = m_TextBoxSteps.Bottom - m_TextBoxSteps.Height/2;
			g.DrawLine(pen, x1, y1, x1+5, y1);

		    int y0;
		    y1 = y0 = m_TextBoxLambdaSteps.Bottom - m_TextBoxLambdaSteps.Height/2;
			int y3;
			// Outside Variable mode y1 moves to the increment row, so the bracket links steps to
			// increment and no tick is drawn at the step size row. In Variable mode it links steps
			// to step size, using y0.
			if (mode != ELambdaBandWidthMode.eLambdaBandWidthModeVariable)
			{
				y1 = y3 = m_TextBoxIncrement.Bottom - m_TextBoxIncrement.Height/2;
				g.DrawLine(pen, x1, y1, x1+5, y1);
				g.DrawLine(pen, x1+5, y2, x1+5, y3);
			}
			else
			{
				g.DrawLine(pen, x1, y1, x1+5, y1);
				g.DrawLine(pen, x1+5, y2, x1+5, y0);
			}
			// A missing chain image just leaves the bracket without its icon.
			if (m_Bitmap_Chain!=null)
			{
				g.DrawImage (m_Bitmap_Chain, x1+8, y2 - m_Bitmap_Chain.Height/2);	
			}
			pen.Dispose();
		}

		/// <summary>
		/// Every resize runs the layout again, including the height change ResizeControls makes
		/// itself. The height check there keeps this from repeating.
		/// </summary>
		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize (e);
			ResizeControls();
		}

		/// <summary>
		/// Loads the caption and chain image from ResObj; nothing here depends on the child
		/// controls.
		/// </summary>
		protected void InitControl()
		{
			this.Text = ResObj.Instance.GetString("ID_ModuleLambdaScan_Caption");
			this.Name = "ModuleLambdaScan";
			m_Bitmap_Chain = ResObj.Instance.GetBitmap("ID_Bitmap_Chain");
		}

		/// <summary>
		/// All controls must exist before the Init and Update calls, because those calls write into
		/// them. InitModeControls also needs the increment controls made by
		/// CreateStateAndInputControls.
		/// </summary>
		protected void CreateControls()
		{
            // init all controls
            CreateModeControls();
            CreateStateAndInputControls();
            CreateChannelToolBar();

            // init all values
            InitModeControls();
            InitPMTSelectionToolBar();
		    UpdateRangeProperties();
            UpdateLambdaStepSize();
		}

        /// <summary>
        /// Both mode controls are created hidden, so ResizeControls and OnPaint leave out the mode
        /// row until one of them is made visible. The combo is read-only, so its value can only
        /// come from its own list.
        /// </summary>
        protected void CreateModeControls()
        {
			m_LabelBandWidthMode = new VelmeTro.GUI.LMSLabel();
			m_LabelBandWidthMode.Name = "m_LabelBandWidthMode";
			m_LabelBandWidthMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left))));
			m_LabelBandWidthMode.Location = new System.Drawing.Point(0, 0);
			m_LabelBandWidthMode.Size = new System.Drawing.Size(0, 0);
			m_LabelBandWidthMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelBandWidthMode.Text = ResObj.Instance.GetString("ID_ModuleLambdaScan_BandWidthMode");
			m_LabelBandWidthMode.Visible = false;

			this.m_ComboBoxBandWidthMode = new VelmeTro.GUI.LMSComboBox();
			this.m_ComboBoxBandWidthMode.Name = "m_ComboBoxBandWidthMode";
			this.m_ComboBoxBandWidthMode.ReadOnly = true;
			// ResizeControls overwrites this location when the row is shown but keeps the size.
			// The 23-pixel height then sets the gap before the begin row.
			this.m_ComboBoxBandWidthMode.Location = new System.Drawing.Point(8, 25);
			this.m_ComboBoxBandWidthMode.Size = new System.Drawing.Size(130, 23);
			this.m_ComboBoxBandWidthMode.SelectedIndexChanged += new System.EventHandler(this.m_ComboBoxBandWidthMode_SelectedIndexChanged);
			this.m_ComboBoxBandWidthMode.Visible = false;
			enablerBandWidthMode = new ScanDependentEnabler(m_ComboBoxBandWidthMode);

            // add
			this.Controls.Add(m_LabelBandWidthMode);
			this.Controls.Add(m_ComboBoxBandWidthMode);
        }

		/// <summary>
		/// Every control starts at 0,0 with zero size until ResizeControls places it. The unit
		/// labels read LambdaUnit once, here, and are not refreshed later.
		/// </summary>
		protected void CreateStateAndInputControls()
		{
			m_LabelBegin = new VelmeTro.GUI.LMSLabel();
			m_LabelBegin.Name = "m_LabelBegin";
			m_LabelBegin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left))));
			m_LabelBegin.Location = new System.Drawing.Point(0, 0);
			m_LabelBegin.Size = new System.Drawing.Size(0, 0);
			m_LabelBegin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelBegin.Text = ResObj.Instance.GetString("ID_ModuleLambdaScan_Begin");

			m_LabelBeginUnit = new VelmeTro.GUI.LMSLabel();
			m_LabelBeginUnit.Name = "m_LabelBeginUnit";
			m_LabelBeginUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left))));
			m_LabelBeginUnit.Location = new System.Drawing.Point(0, 0);
			m_LabelBeginUnit.Size = new System.Drawing.Size(0, 0);
			m_LabelBeginUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelBeginUnit.Text = ((string)(ServerStateNode_Root.Instance.Confocal.Lambda.LambdaUnit.Value));

			m_TextBoxBegin = new VelmeTro.GUI.RALVONOTextBox();
			m_TextBoxBegin.Name = "m_TextBoxBegin";
			m_TextBoxBegin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left))));
			m_TextBoxBegin.Location = new System.Drawing.Point(0, 0);
			m_TextBoxBegin.Size = new System.Drawing.Size(0, 0);
			m_TextBoxBegin.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			m_TextBoxBegin.TextSubmitted += new System.EventHandler(this.m_TextBoxBegin_TextSubmitted);

			m_LabelEnd = new VelmeTro.GUI.LMSLabel();
			m_LabelEnd.Name = "m_LabelEnd";
			m_LabelEnd.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left))));
			m_LabelEnd.Location = new System.Drawing.Point(0, 0);
			m_LabelEnd.Size = new System.Drawing.Size(0, 0);
			m_LabelEnd.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelEnd.Text = ResObj.Instance.GetString("ID_ModuleLambdaScan_End");

			m_LabelEndUnit = new VelmeTro.GUI.LMSLabel();
			m_LabelEndUnit.Name = "m_LabelEndUnit";
			m_LabelEndUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left))));
			m_LabelEndUnit.Location = new System.Drawing.Point(0, 0);
			m_LabelEndUnit.Size = new System.Drawing.Size(0, 0);
			m_LabelEndUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelEndUnit.Text = ((string)(ServerStateNode_Root.Instance.Confocal.Lambda.LambdaUnit.Value));

			m_TextBoxEnd = new VelmeTro.GUI.RALVONOTextBox();
			m_TextBoxEnd.Name = "m_TextBoxEnd";
			m_TextBoxEnd.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left))));
			m_TextBoxEnd.Location = new System.Drawing.Point(0, 0);
			m_TextBoxEnd.Size = new System.Drawing.Size(0, 0);
			m_TextBoxEnd.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			m_TextBoxEnd.TextSubmitted += new System.EventHandler(this.m_TextBoxEnd_TextSubmitted);

			m_LabelTotalRange = new VelmeTro.GUI.LMSLabel();
			m_LabelTotalRange.Name = "m_LabelTotalRange";
			m_LabelTotalRange.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left))));
			m_LabelTotalRange.Location = new System.Drawing.Point(0, 0);
			m_LabelTotalRange.Size = new System.Drawing.Size(0, 0);
			m_LabelTotalRange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelTotalRange.Text = ResObj.Instance.GetString("ID_ModuleLambdaScan_TotalRange");

			m_LabelTotalRangeValue = new VelmeTro.GUI.LMSLabel();
			m_LabelTotalRangeValue.Name = "m_LabelTotalRangeValue";
			m_LabelTotalRangeValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left))));
			m_LabelTotalRangeValue.Location = new System.Drawing.Point(0, 0);
			m_LabelTotalRangeValue.Size = new System.Drawing.Size(0, 0);
			m_LabelTotalRangeValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// Filled by UpdateRangeProperties with the absolute difference between end and begin.
			m_LabelTotalRangeValue.Text = "";

			m_LabelTotalRangeUnit = new VelmeTro.GUI.LMSLabel();
			m_LabelTotalRangeUnit.Name = "m_LabelEndUnit";
			m_LabelTotalRangeUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left))));
			m_LabelTotalRangeUnit.Location = new System.Drawing.Point(0, 0);
			m_LabelTotalRangeUnit.Size = new System.Drawing.Size(0, 0);
			m_LabelTotalRangeUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelTotalRangeUnit.Text = ((string)(ServerStateNode_Root.Instance.Confocal.Lambda.LambdaUnit.Value));

			m_LabelSteps = new VelmeTro.GUI.LMSLabel();
			m_LabelSteps.Name = "m_LabelSteps";
			m_LabelSteps.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left))));
			m_LabelSteps.Location = new System.Drawing.Point(0, 0);
			m_LabelSteps.Size = new System.Drawing.Size(0, 0);
			m_LabelSteps.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelSteps.Text = ResObj.Instance.GetString("ID_ModuleLambdaScan_Steps");

			m_TextBoxSteps = new VelmeTro.GUI.RALVONOTextBox();
			m_TextBoxSteps.Name = "m_TextBoxSteps";
			m_TextBoxSteps.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left))));
			m_TextBoxSteps.Location = new System.Drawing.Point(0, 0);
			m_TextBoxSteps.Size = new System.Drawing.Size(0, 0);
			m_TextBoxSteps.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			m_TextBoxSteps.TextSubmitted += new System.EventHandler(this.m_TextBoxSteps_TextSubmitted);

			m_LabelLambdaStepsUnit = new VelmeTro.GUI.LMSLabel();
			m_LabelLambdaStepsUnit.Name = "m_LabelLambdaStepsUnit";
			m_LabelLambdaStepsUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left))));
			m_LabelLambdaStepsUnit.Location = new System.Drawing.Point(0, 0);
			m_LabelLambdaStepsUnit.Size = new System.Drawing.Size(0, 0);
			m_LabelLambdaStepsUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelLambdaStepsUnit.Text = ((string)(ServerStateNode_Root.Instance.Confocal.Lambda.LambdaUnit.Value));

            m_LabelPMTRange = new VelmeTro.GUI.LMSLabel();
			m_LabelPMTRange.Name = "m_LabelPMTRange";
			m_LabelPMTRange.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left))));
			m_LabelPMTRange.Location = new System.Drawing.Point(0, 0);
			m_LabelPMTRange.Size = new System.Drawing.Size(0, 0);
			m_LabelPMTRange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelPMTRange.Text = ResObj.Instance.GetString("ID_ModuleLambdaScan_PMTRange");

            m_TextBoxPMTRange = new VelmeTro.GUI.RALVONOTextBox();
			m_TextBoxPMTRange.Name = "m_TextBoxPMTRange";
			m_TextBoxPMTRange.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left))));
			m_TextBoxPMTRange.Location = new System.Drawing.Point(0, 0);
			m_TextBoxPMTRange.Size = new System.Drawing.Size(0, 0);
			m_TextBoxPMTRange.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			m_TextBoxPMTRange.TextSubmitted += new System.EventHandler(this.m_TextBoxPMTRange_TextSubmitted);
			
            m_LabelPMTRangeUnit = new VelmeTro.GUI.LMSLabel();
			m_LabelPMTRangeUnit.Name = "m_LabelPMTRangeUnit";
			m_LabelPMTRangeUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left))));
			m_LabelPMTRangeUnit.Location = new System.Drawing.Point(0, 0);
			m_LabelPMTRangeUnit.Size = new System.Drawing.Size(0, 0);
			m_LabelPMTRangeUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelPMTRangeUnit.Text = ((string)(ServerStateNode_Root.Instance.Confocal.Lambda.LambdaUnit.Value));
			
			m_LabelLambdaSteps = new VelmeTro.GUI.LMSLabel();
			m_LabelLambdaSteps.Name = "m_LabelLambdaSteps";
			m_LabelLambdaSteps.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left))));
			m_LabelLambdaSteps.Location = new System.Drawing.Point(0, 0);
			m_LabelLambdaSteps.Size = new System.Drawing.Size(0, 0);
			m_LabelLambdaSteps.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelLambdaSteps.Text = ResObj.Instance.GetString("ID_ModuleLambdaScan_Stepsize");
			m_LabelLambdaSteps.Visible = true;
			
			m_TextBoxLambdaSteps = new VelmeTro.GUI.RALVONOTextBox();
			m_TextBoxLambdaSteps.Name = "m_TextBoxPMTRange";
			m_TextBoxLambdaSteps.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left))));
			m_TextBoxLambdaSteps.Location = new System.Drawing.Point(0, 0);
			m_TextBoxLambdaSteps.Size = new System.Drawing.Size(0, 0);
			m_TextBoxLambdaSteps.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			m_TextBoxLambdaSteps.TextSubmitted += new System.EventHandler(this.m_TextBoxLambdaSteps_TextSubmitted);

			m_LabelIncrement = new VelmeTro.GUI.LMSLabel();
			m_LabelIncrement.Name = "m_LabelIncrement";
			m_LabelIncrement.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left))));
			m_LabelIncrement.Location = new System.Drawing.Point(0, 0);
			m_LabelIncrement.Size = new System.Drawing.Size(0, 0);
			m_LabelIncrement.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelIncrement.Text = ResObj.Instance.GetString("ID_ModuleLambdaScan_Increment");
			
			m_TextBoxIncrement = new VelmeTro.GUI.RALVONOTextBox();
			m_TextBoxIncrement.Name = "m_TextBoxIncrement";
			m_TextBoxIncrement.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left))));
			m_TextBoxIncrement.Location = new System.Drawing.Point(0, 0);
			m_TextBoxIncrement.Size = new System.Drawing.Size(0, 0);
			m_TextBoxIncrement.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			m_TextBoxIncrement.TextSubmitted += new System.EventHandler(this.m_TextBoxIncrement_TextSubmitted);

			// add
			this.Controls.Add(m_LabelBegin);
			this.Controls.Add(m_LabelEnd);
			this.Controls.Add(m_LabelBeginUnit);
			this.Controls.Add(m_LabelEndUnit);
			this.Controls.Add(m_LabelTotalRange);
			this.Controls.Add(m_LabelTotalRangeUnit);
			this.Controls.Add(m_LabelSteps);
			this.Controls.Add(m_LabelPMTRange);
			this.Controls.Add(m_LabelTotalRangeValue);
			this.Controls.Add(m_TextBoxBegin);
			this.Controls.Add(m_TextBoxEnd);
			this.Controls.Add(m_TextBoxSteps);
			this.Controls.Add(m_TextBoxPMTRange);
			this.Controls.Add(m_LabelPMTRangeUnit);
			this.Controls.Add(m_LabelIncrement);
			this.Controls.Add(m_TextBoxIncrement);
			this.Controls.Add(m_TextBoxLambdaSteps);
			this.Controls.Add(m_LabelLambdaStepsUnit);
			this.Controls.Add(m_LabelLambdaSteps);
        }

        /// <summary>
        /// The toolbar gets no buttons here; InitPMTSelectionToolBar fills it and sets its size.
        /// </summary>
        protected void CreateChannelToolBar()
        {
			m_LabelPMTSelection = new VelmeTro.GUI.LMSLabel();
			m_LabelPMTSelection.Name = "m_LabelPMTSelection";
			m_LabelPMTSelection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left))));
			m_LabelPMTSelection.Location = new System.Drawing.Point(0, 0);
			m_LabelPMTSelection.Size = new System.Drawing.Size(0, 0);
			m_LabelPMTSelection.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelPMTSelection.Text = ResObj.Instance.GetString("ID_ModuleLambdaScan_PMTSelection");

			m_ToolBarPMTSelection = new VelmeTro.GUI.LMSToolBar();
			m_ToolBarPMTSelection.Name = "m_ToolBarPMTSelection";
			m_ToolBarPMTSelection.ButtonSize = VelmeTro.SubControls.ToolBarBtnSize._20;
			m_ToolBarPMTSelection.Font = VelmeTro.General.FontHelper.GetUnivers57Font (9 ,System.Drawing.FontStyle.Bold);
			m_ToolBarPMTSelection.ButtonClick += new System.EventHandler(m_ToolBarPMTSelection_ButtonClick);
			enablerPMTSelection = new ScanDependentEnabler(m_ToolBarPMTSelection);

			this.Controls.Add(m_LabelPMTSelection);
			this.Controls.Add(m_ToolBarPMTSelection);
        }

        /// <summary>
        /// Builds the combo items and the matching ArrayList kept in Tag, and selects the stored
        /// mode if it is listed. It also sets the increment row's visibility from the stored mode.
        /// </summary>
        protected void InitModeControls()
        {
			try
			{
				ELambdaBandWidthMode mode = (ELambdaBandWidthMode) ServerStateNode_Root.Instance.Confocal.Lambda.BandWidthMode.Get();
				System.Collections.ArrayList elementList = new System.Collections.ArrayList();
				m_ComboBoxBandWidthMode.Tag = elementList;
				int j = 0;

				// Only eLambdaBandWidthModeVariable is added to the combo box, so the list has at most one entry
				// and any other mode stored in the hardware state ends up with no selection.
				foreach (ELambdaBandWidthMode i in System.Enum.GetValues(typeof(ELambdaBandWidthMode)))
				{
					if (i == ELambdaBandWidthMode.eLambdaBandWidthModeVariable)
					{
						try
						{
							// Item text is the localized string keyed by the enum name. If that
							// lookup throws, the raw enum name is used instead.
							m_ComboBoxBandWidthMode.Items.Add(ResObj.Instance.GetString(i.ToString()));
						}
						catch (System.Exception ex)
						{
							DebugSystem.Trace(ex.ToString());
							System.Console.WriteLine("Exception :"+ex.Message);
							m_ComboBoxBandWidthMode.Items.Add(i.ToString());
						}
						// elementList grows together with Items, so index j means the same mode in
						// both; the combo handler relies on this.
						elementList.Add(i);
						if (mode == i)
						{
							m_ComboBoxBandWidthMode.SelectedIndex = j;
						}
						j++;
					}
				}
				// Visibility follows the stored mode, not the combo selection, so it stays correct
				// when the combo has nothing selected.
				bool bIsBandMode = (mode != ELambdaBandWidthMode.eLambdaBandWidthModeVariable);
				m_LabelIncrement.Visible = bIsBandMode;
				m_TextBoxIncrement.Visible = bIsBandMode;
			}
			catch (System.Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				System.Console.WriteLine("Exception :"+ex.Message);
				VelmeTro.GUI.RALVONOMessageBox.Show("Can't initialize lambda bandwidth mode controls.");
			}
        }

        /// <summary>
        /// Rebuilds the channel toggles from scratch: one button for each detector whose
        /// IsSPChannel is true, in detector-list order, labelled 1, 2, 3 and so on. Each button is
        /// tagged with its EChannel and checked when that channel equals the stored SPChannel.
        /// </summary>
        protected void InitPMTSelectionToolBar()
        {
			try
			{
				EChannel channel = (EChannel) ServerStateNode_Root.Instance.Confocal.Lambda.SPChannel.Get();
				// init channel selection toolbar
				int i = 1;
				// Clearing first keeps repeated calls from OnUpdateObserver from piling up
				// buttons.
				m_ToolBarPMTSelection.Buttons.Clear();
				// detector loop
				foreach (ServerStateNode_Detector curDetector in ServerStateNode_Root.Instance.Confocal.DetectorList)
				{
					// only SP channel are needed
					if ((bool)curDetector.IsSPChannel.Get())
					{	
						EChannel curChannel = (EChannel ) curDetector.Channel.Get();
						ToolBarBtn tb = new ToolBarBtn();
						tb.Style = ToolBarBtnStyle.Toggle;
						tb.Text = i.ToString();
						tb.Index = i-1;
						tb.Tag = curChannel;
						tb.CheckState = false;
						if (channel == curChannel)
						{
							tb.CheckState = true;
						}
						// Inserting at i-1 appends each button after the one before, so its text,
						// Index and position agree.
						m_ToolBarPMTSelection.Buttons.Insert(i-1, tb);
						i++;
					}
				}
				// The width is 22 pixels per button and the height 22, so three SP detectors give
				// a 66 by 22 toolbar and none give zero width. ResizeControls uses this height to
				// size the panel.
				m_ToolBarPMTSelection.Size = new System.Drawing.Size(m_ToolBarPMTSelection.Buttons.Count*22, 22);
			}
			catch (System.Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				System.Console.WriteLine("Exception :"+ex.Message);
				VelmeTro.GUI.RALVONOMessageBox.Show("Can't initialize toolbar for lambda PMT selection.");
			}
        }

        /// <summary>
        /// Copies begin, end, bandwidth and step count from the state into the boxes and recomputes
        /// the total range, writing nothing back. Values are rounded to one decimal with
        /// Math.Round's default round-half-to-even rule, so 0.25 shows as 0.2.
        /// </summary>
        protected void UpdateRangeProperties()
        {
			try
			{
				double begin = (double) ServerStateNode_Root.Instance.Confocal.Lambda.LeftBegin.Get();
				double end = (double) ServerStateNode_Root.Instance.Confocal.Lambda.RightEnd.Get();
				double pmtRange = (double) ServerStateNode_Root.Instance.Confocal.Lambda.BandWidth.Get();
				int stepCount = (int) ServerStateNode_Root.Instance.Confocal.Lambda.StepCount.Get();
				int channel = (int) ServerStateNode_Root.Instance.Confocal.Lambda.SPChannel.Get();
				string unit = (string) ServerStateNode_Root.Instance.Confocal.Lambda.LambdaUnit.Get();
				m_TextBoxBegin.Text = Math.Round(begin, 1).ToString();
				m_TextBoxEnd.Text = Math.Round(end, 1).ToString();
				m_TextBoxPMTRange.Text = Math.Round(pmtRange, 1).ToString();
				m_TextBoxSteps.Text = stepCount.ToString();
				// Abs keeps the total positive even if the stored end is below the begin. Example:
				// a begin of 500.04 and an end of 650 give 149.96, shown as 150.
				double total = (Math.Abs(end-begin));
				m_LabelTotalRangeValue.Text = Math.Round(total, 1).ToString();
			}
			catch (System.Exception ex)
			{
				// A node holding an unexpected type makes its cast throw, which stops the refresh
				// partway and shows a message box. Boxes already written keep their new text.
				DebugSystem.Trace(ex.ToString());
				System.Console.WriteLine("Exception :"+ex.Message);
				VelmeTro.GUI.RALVONOMessageBox.Show("Can't initialize lambda scan range properties.");
			}
       }

		/// <summary>
		/// Refreshes only the step size box, rounded to two decimals; the range boxes are left as
		/// they are.
		/// </summary>
		private void UpdateLambdaStepSize()
		{
			try
			{
				double lambdaStepSize = (double) ServerStateNode_Root.Instance.Confocal.Lambda.LambdaStepSize.Get();
				lambdaStepSize = System.Math.Round(lambdaStepSize, 2);
				m_TextBoxLambdaSteps.Text = lambdaStepSize.ToString();
			}
			catch (System.Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				System.Console.WriteLine("Exception :"+ex.Message);
				VelmeTro.GUI.RALVONOMessageBox.Show("Can't initialize lambda step size.");
			}
		}

		/// <summary>
		/// Counts detectors with the same IsSPChannel filter as InitPMTSelectionToolBar, so it
		/// matches the number of buttons built from the same detector list.
		/// </summary>
		private int GetCountOfSPChannels()
		{
			int iCount = 0;
			foreach (ServerStateNode_Detector curDetector in ServerStateNode_Root.Instance.Confocal.DetectorList)
			{
				if ((bool)curDetector.IsSPChannel.Get())  // only SP channel are needed
				{	
					iCount++;
				}
			}
			return iCount;
		}

		/// <summary>
		/// Lays out the rows from the top while m_bDoAnimation is false. Labels sit at x 30 and are
		/// 120 wide, value boxes at x 155 and 75 wide, unit labels at x 233 and 25 wide. Rows
		/// within a group are 22 pixels apart and groups are 30 apart.
		/// </summary>
		private void ResizeControls()
		{
			if (!(bool)(m_bDoAnimation))
			{
				int controlWidth = 120;
				int controlValueWidth = 75;
				int controlUnitWidth = 25;
				int controlHeight = 20;
				int labelStart = 30;
				int controlStart = 25;
				int spaceH = 5;
				int spaceHOne = 3;
				int spaceV = 10;
				int spaceVOne = 2;
				// mode
				if (m_LabelBandWidthMode.Visible || m_ComboBoxBandWidthMode.Visible)
				{
					// With the mode row hidden, the begin row starts at y 25. When it is shown,
					// the combo height plus 16 pixels is added first.
					m_LabelBandWidthMode.Location = new System.Drawing.Point(labelStart, controlStart+spaceVOne);
					m_LabelBandWidthMode.Size = new System.Drawing.Size(controlWidth, controlHeight);
					m_ComboBoxBandWidthMode.Location = new System.Drawing.Point(m_LabelBandWidthMode.Right + spaceH, controlStart);
					controlStart += m_ComboBoxBandWidthMode.Size.Height + 16;
				}
				// wavelength / frequencies
				m_LabelBegin.Location = new System.Drawing.Point(labelStart, controlStart);
				m_LabelBegin.Size = new System.Drawing.Size(controlWidth, controlHeight);
				m_TextBoxBegin.Location = new System.Drawing.Point(m_LabelBegin.Right + spaceH, controlStart);
				m_TextBoxBegin.Size = new System.Drawing.Size(controlValueWidth, controlHeight);
				m_LabelBeginUnit.Location = new System.Drawing.Point(m_TextBoxBegin.Right + spaceHOne, controlStart);
				m_LabelBeginUnit.Size = new System.Drawing.Size(controlUnitWidth, controlHeight);
				controlStart += controlHeight + spaceVOne;
				m_LabelEnd.Location = new System.Drawing.Point(labelStart, controlStart);
				m_LabelEnd.Size = new System.Drawing.Size(controlWidth, controlHeight);
				m_TextBoxEnd.Location = new System.Drawing.Point(m_LabelEnd.Right + spaceH, controlStart);
				m_TextBoxEnd.Size = new System.Drawing.Size(controlValueWidth, controlHeight);
				m_LabelEndUnit.Location = new System.Drawing.Point(m_TextBoxEnd.Right + spaceHOne, controlStart);
				m_LabelEndUnit.Size = new System.Drawing.Size(controlUnitWidth, controlHeight);
				controlStart += controlHeight + spaceVOne;
				m_LabelTotalRange.Location = new System.Drawing.Point(labelStart, controlStart);
				m_LabelTotalRange.Size = new System.Drawing.Size(controlWidth, controlHeight);
				m_LabelTotalRangeValue.Location = new System.Drawing.Point(m_LabelTotalRange.Right + spaceH, controlStart);
				m_LabelTotalRangeValue.Size = new System.Drawing.Size(controlValueWidth, controlHeight);
				m_LabelTotalRangeUnit.Location = new System.Drawing.Point( m_LabelTotalRangeValue.Right + spaceHOne , controlStart);
				m_LabelTotalRangeUnit.Size= new System.Drawing.Size(controlUnitWidth, controlHeight);
				// With the mode row hidden, the rows fall at y 25 (begin), 47 (end), 69 (total),
				// 99 (PMT range), 121 (steps) and 143 (step size), leaving controlStart at 173.
				controlStart += controlHeight + spaceV;
				m_LabelPMTRange.Location = new System.Drawing.Point(labelStart, controlStart);
				m_LabelPMTRange.Size = new System.Drawing.Size(controlWidth, controlHeight);
				m_TextBoxPMTRange.Location = new System.Drawing.Point(m_LabelPMTRange.Right + spaceH, controlStart);
				m_TextBoxPMTRange.Size = new System.Drawing.Size(controlValueWidth, controlHeight);
				m_LabelPMTRangeUnit.Location = new System.Drawing.Point(m_TextBoxPMTRange.Right + spaceHOne , controlStart);
				m_LabelPMTRangeUnit.Size = new System.Drawing.Size(controlUnitWidth, controlHeight);
				controlStart += controlHeight + spaceVOne;
				m_LabelSteps.Location = new System.Drawing.Point(labelStart, controlStart);
				m_LabelSteps.Size = new System.Drawing.Size(controlWidth, controlHeight);
				m_TextBoxSteps.Location = new System.Drawing.Point(m_LabelSteps.Right + spaceH, controlStart);
				m_TextBoxSteps.Size = new System.Drawing.Size(controlValueWidth, controlHeight);
				controlStart += controlHeight + spaceVOne;
				m_LabelLambdaSteps.Location = new System.Drawing.Point(labelStart, controlStart);
				m_LabelLambdaSteps.Size = new System.Drawing.Size(controlWidth, controlHeight);
				m_TextBoxLambdaSteps.Location = new System.Drawing.Point(m_LabelLambdaSteps.Right + spaceH, controlStart);
				m_TextBoxLambdaSteps.Size = new System.Drawing.Size(controlValueWidth, controlHeight);
				m_LabelLambdaStepsUnit.Location = new System.Drawing.Point(m_TextBoxLambdaSteps.Right + spaceHOne , controlStart);
				m_LabelLambdaStepsUnit.Size= new System.Drawing.Size(controlUnitWidth, controlHeight);
				controlStart += controlHeight + spaceV;
				// Reads the mode from the state, as OnPaint does. Outside Variable mode the
				// increment row takes y 173 and pushes the PMT selection down to 203.
				if (ServerStateNode_Root.Instance.Confocal.Lambda.BandWidthMode.Get().Equals( (int)ELambdaBandWidthMode.eLambdaBandWidthModeVariable) == false)
				{
					m_LabelIncrement.Location = new System.Drawing.Point(labelStart, controlStart);
					m_LabelIncrement.Size = new System.Drawing.Size(controlWidth, controlHeight);
					m_TextBoxIncrement.Location = new System.Drawing.Point(m_LabelIncrement.Right + spaceH, controlStart);
					m_TextBoxIncrement.Size = new System.Drawing.Size(controlValueWidth, controlHeight);
					controlStart += controlHeight + spaceV;
				}
				// pmt selection
				m_LabelPMTSelection.Location = new System.Drawing.Point(labelStart, controlStart);
				m_LabelPMTSelection.Size = new System.Drawing.Size(80, 20);
				// The toolbar lines up with the value boxes at x 155.
				m_ToolBarPMTSelection.Location = new System.Drawing.Point(labelStart+controlWidth+spaceH, controlStart);
				// resize parent
				if (this.Height != m_ToolBarPMTSelection.Bottom+10 && PanelState == ControlPanelState.Open)
				{
					// Setting Height fires OnResize, which calls this method again; the height
					// then matches, so that second pass changes nothing more. The panel is resized
					// only while open. In Variable mode, with the mode row hidden and a 22-pixel
					// toolbar, the height becomes 173 + 22 + 10 = 205.
					this.Height = m_ToolBarPMTSelection.Bottom+10;
					this.SendSizeChangedEvent();
				}
			}
		}

		#endregion
	}
}
