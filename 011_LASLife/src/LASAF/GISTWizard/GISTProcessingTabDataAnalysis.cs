/*
 * A user control that lays out a particle intensity histogram, an events frame-time diagram and a
 * settings panel, and runs filtering when its Start Filtering button is clicked. The click handler
 * reads the thresholds from the settings panel and the range selections from the histogram and
 * diagram, flattening each into a min/max list. It then builds a filtered copy of the event list
 * that the statistics buffer reports as current, and selects the copy in the experiment tree. The
 * most recently constructed instance is kept in a static field for access through Instance.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.GUI;
using System.Collections;

namespace LASAF.GISTWizard
{
	/// <summary>
	/// Summary description for GISTProcessingTab_DataAnalysis.
	/// </summary>
	public class GISTProcessingTabDataAnalysis : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;

		private ModuleGISTParticleIntensityHistogram moduleGISTParticleIntensityHistogram1;
		private ModuleGISTEventsFrameTimeDiagram moduleGISTEventsFrameTimeDiagram1;
		private ModuleGISTDataAnalysisSettings moduleGISTDataAnalysisSettings1;
		
		/// <summary>
		/// Stays null until a control is constructed; each new instance replaces it.
		/// </summary>
		static GISTProcessingTabDataAnalysis _Instance;

		protected VelmeTro.GUI.LMSButton ButtonApply;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ButtonApply = new VelmeTro.GUI.LMSButton();
			this.moduleGISTDataAnalysisSettings1 = new LASAF.GISTWizard.ModuleGISTDataAnalysisSettings();
			this.moduleGISTEventsFrameTimeDiagram1 = new LASAF.GISTWizard.ModuleGISTEventsFrameTimeDiagram();
			this.moduleGISTParticleIntensityHistogram1 = new LASAF.GISTWizard.ModuleGISTParticleIntensityHistogram();
			this.SuspendLayout();
			// 
			// ButtonApply
			// 
			this.ButtonApply.BackColor = System.Drawing.Color.Transparent;
			this.ButtonApply.CornerType = VelmeTro.GUI.RoundedCorner.RightBottom;
			this.ButtonApply.FixAlignment = true;
			this.ButtonApply.FixButtonSize = VelmeTro.GUI.ButtonSize.Large;
			this.ButtonApply.Font = new System.Drawing.Font("UniversCond", 10F);
			this.ButtonApply.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.ButtonApply.LMSContextMenu = null;
			this.ButtonApply.Location = new System.Drawing.Point(708, 637);
			this.ButtonApply.Name = "ButtonApply";
			this.ButtonApply.SecondTextLine = "";
			this.ButtonApply.Size = new System.Drawing.Size(135, 35);
			this.ButtonApply.TabIndex = 4;
			this.ButtonApply.Text = "Start Filtering";
			this.ButtonApply.UseVisualStyleBackColor = true;
			this.ButtonApply.Valid = false;
			this.ButtonApply.Click += new System.EventHandler(this.ButtonApply_Click);
			// 
			// moduleGISTDataAnalysisSettings1
			// 
			this.moduleGISTDataAnalysisSettings1.BackColor = System.Drawing.Color.Transparent;
			this.moduleGISTDataAnalysisSettings1.Location = new System.Drawing.Point(542, 352);
			this.moduleGISTDataAnalysisSettings1.Name = "moduleGISTDataAnalysisSettings1";
			this.moduleGISTDataAnalysisSettings1.Size = new System.Drawing.Size(301, 242);
			this.moduleGISTDataAnalysisSettings1.TabIndex = 3;
			// 
			// moduleGISTEventsFrameTimeDiagram1
			// 
			this.moduleGISTEventsFrameTimeDiagram1.BackColor = System.Drawing.Color.Transparent;
			this.moduleGISTEventsFrameTimeDiagram1.Location = new System.Drawing.Point(0, 352);
			this.moduleGISTEventsFrameTimeDiagram1.Name = "moduleGISTEventsFrameTimeDiagram1";
			this.moduleGISTEventsFrameTimeDiagram1.Size = new System.Drawing.Size(530, 320);
			this.moduleGISTEventsFrameTimeDiagram1.TabIndex = 2;
			// 
			// moduleGISTParticleIntensityHistogram1
			// 
			this.moduleGISTParticleIntensityHistogram1.BackColor = System.Drawing.Color.Transparent;
			this.moduleGISTParticleIntensityHistogram1.Location = new System.Drawing.Point(3, 3);
			this.moduleGISTParticleIntensityHistogram1.Name = "moduleGISTParticleIntensityHistogram1";
			this.moduleGISTParticleIntensityHistogram1.Size = new System.Drawing.Size(840, 340);
			this.moduleGISTParticleIntensityHistogram1.TabIndex = 1;
			// 
			// GISTProcessingTabDataAnalysis
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.ButtonApply);
			this.Controls.Add(this.moduleGISTDataAnalysisSettings1);
			this.Controls.Add(this.moduleGISTEventsFrameTimeDiagram1);
			this.Controls.Add(this.moduleGISTParticleIntensityHistogram1);
			this.Name = "GISTProcessingTabDataAnalysis";
			this.Size = new System.Drawing.Size(881, 681);
			this.ResumeLayout(false);

		}

		public GISTProcessingTabDataAnalysis()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			_Instance = this;
		}

		public static GISTProcessingTabDataAnalysis Instance
		{
			get { return _Instance; }
		}

		/// <summary>
		/// Bounds start as an empty rectangle at the origin, so the union always reaches back to
		/// (0,0). With the designer layout, the visible children's right edges end at 843 and their
		/// bottom edges at 672, so the result is 843x672.
		/// </summary>
		public System.Drawing.Size GetSizeOfModule()
		{
			int smallestLeftPoint = int.MaxValue;
			Rectangle lFullBounds = new Rectangle();
			foreach (Control lControl in Controls)
			{
				if (lControl.Visible)
				{
					smallestLeftPoint = Math.Min(smallestLeftPoint, lControl.Left);
					lFullBounds = Rectangle.Union(lFullBounds, lControl.Bounds);
				}
			}

			// The shift uses the leftmost visible child but moves every child, visible or not. The
			// size is measured before the shift. With the diagram at X=0, all children move right
			// by 5, so a second call finds 5 and shifts nothing. With no visible children, nothing
			// moves and the result is 0x0.
			if (smallestLeftPoint < 5)
			{
				foreach (Control lControl in Controls)
				{
					lControl.Location = new Point(lControl.Location.X + (5 - smallestLeftPoint), lControl.Location.Y);
				}
			}
			return new Size(lFullBounds.Width, lFullBounds.Height);
		}

		private void ButtonApply_Click(object sender, EventArgs e)
		{
			double dMaxEventToParticleDistance = moduleGISTDataAnalysisSettings1.MaxDistanceFromFirst;
			int iMaxNumberOfAppearances = moduleGISTDataAnalysisSettings1.MaxNoOfAppearance;
			int iMaxDarkFrames = moduleGISTDataAnalysisSettings1.MaxNoOfDarkEvents;
			bool bMergeSubEvents = moduleGISTDataAnalysisSettings1.MergeSubEvents;
			bool bDiscardEvents = moduleGISTDataAnalysisSettings1.DiscardEvents;

			// get min/max particle intensities from particle histogram
			ArrayList lIntensityRanges = new ArrayList();
			ArrayList lTempRanges = moduleGISTParticleIntensityHistogram1.HistogramRangeSelection;
			if (lTempRanges != null && lTempRanges.Count>0)
			{
				lIntensityRanges.Clear();
				for (int i = 0; i < lTempRanges.Count; i++)				
				{
					// Each selected range adds val1 then val2, so the list holds consecutive
					// pairs: min0, max0, min1, max1, and so on.
					Quantification.TwoValues lTwoValues = (Quantification.TwoValues)lTempRanges[i];
					lIntensityRanges.Add(lTwoValues.val1);
					lIntensityRanges.Add(lTwoValues.val2);
				}
			}

			// With no usable selection, the fallback pair 0 to Double.MaxValue stands for the full
			// intensity range.
			if (lIntensityRanges.Count < 2)
			{
				// not set, take all
				lIntensityRanges.Add((double)0);
				lIntensityRanges.Add((double)Double.MaxValue);
			}

			// get frame positions from event frame diagram
			ArrayList frameRanges = new ArrayList();
			ArrayList lDiagramRanges = moduleGISTEventsFrameTimeDiagram1.DiagramRangeSelection;
			if (lDiagramRanges != null && lDiagramRanges.Count>0)
			{
				frameRanges.Clear();
				for (int i = 0; i < lDiagramRanges.Count; i++)
				{
					Quantification.TwoValues lTwoValues = (Quantification.TwoValues)lDiagramRanges[i];
					frameRanges.Add(lTwoValues.val1);
					frameRanges.Add(lTwoValues.val2);
				}
			}

			// The frame ranges follow the same pair layout and use the same full-range fallback.
			if (frameRanges.Count < 2)
			{
				// not set, take all
				frameRanges.Add((double)0);
				frameRanges.Add((double)Double.MaxValue);
			}

			// Only DMException is caught and traced; any other exception propagates, and the
			// finally block still restores the cursor.
			try
			{
				this.Cursor = Cursors.WaitCursor;

				// get currently running eventlist from statistic buffer
				int liCurrentEventlist = GUILogic.Wizard.GIST.GISTStatisticsBuffer.Instance.GetCurrentEventlistId();
				TaldeVel.DMObject lEventListObj = null;
				lEventListObj = GUISubject.DataManager.Instance.Factory.GetElement(liCurrentEventlist);
				// If the current id does not resolve to a GIST event list, the click does nothing
				// and reports nothing.
				if (null != lEventListObj && lEventListObj is TaldeVel.DMGISTEventList)
				{
					TaldeVel.DMGISTEventList lSrcEventList = null;
					lSrcEventList = lEventListObj as TaldeVel.DMGISTEventList;

					// The new list is named after the source list with "_Filtered" appended, with
					// the final base name coming from getNewEventListBaseName for the same parent.
					string stdBaseName = TaldeVel.DMGISTEventList.getNewEventListBaseName(lSrcEventList.GetParentElement(), lSrcEventList.GetName() + "_" + "Filtered");
					
					TaldeVel.DMGISTEventList lNewEventList = 
						TaldeVel.DMGISTEventList.CreateNewFilteredGISTEventListFromGISTEventList(stdBaseName, lSrcEventList, 
						frameRanges, lIntensityRanges, dMaxEventToParticleDistance, iMaxNumberOfAppearances, iMaxDarkFrames, bMergeSubEvents, bDiscardEvents);
					if (null != lNewEventList)
					{
						// Selecting the new list's element id moves the experiment tree's
						// selection to the filtered result.
						GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Set(lNewEventList.GetElementID());
					}
				}
			}
			catch (TaldeVel.DMException exc)
			{
				SoftwarePatterns.DebugTracer lTracer = new SoftwarePatterns.DebugTracer();
				lTracer.Write(exc);
				lTracer.Trace();
			}
			finally{ this.Cursor = Cursors.Default; }
		}

	}
}
