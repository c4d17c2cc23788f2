/*
 * Provides a control panel with a single Report button that reports quantification results for the
 * FRET ROI set. A click builds a report command around the results collection given at
 * construction. It then tries to attach sibling images of the image currently shown, taken from
 * the data manager's element tree, and runs the command. Resizing keeps the button centred. While
 * the panel is maximized and not animating, resizing also fits the panel height to just below the
 * button.
 */
namespace LASLife.Modules
{
	using System;
	using System.Collections;
	using System.Collections.Specialized;//for StringCollection
	using System.Diagnostics;
	using System.Drawing;
	using System.Windows.Forms;

	using CommonDataStructures.ROIs;
	using GUISubject;
	using ImageProcessing;
	using LASLife;
	using LASLife.Commands;
	using LASLife.Modules;
	using LASLife.Viewer;
	using VelmeTro.GUI;
	using Quantification;
	using SoftwarePatterns;

	//===========================================================================
	public class ModuleFRETReport : LMSControlPanel
	{
		/// <summary>
		/// Supplied by the constructor and handed unchanged to every report command.
		/// </summary>
		QuantificationResultsCollection m_ResultsCollection;
		LMSButton m_ButtonReport;
		
		//-----------------------------------------------------------------------
		public ModuleFRETReport(QuantificationResultsCollection ResultsCollection)
			: base()
		{
			m_ResultsCollection = ResultsCollection;
			CreateControls();		
		}

		//-----------------------------------------------------------------------
		void CreateControls()
		{
			m_ButtonReport = new LMSButton();
			m_ButtonReport.Name = "m_ButtonReport";
			m_ButtonReport.Width = 80;
			m_ButtonReport.Text = "Report";
			// Centres the button horizontally: a panel 200 wide gives x = (200 - 80) / 2 = 60.
			m_ButtonReport.Location = new Point((this.Width - m_ButtonReport.Width)/2,35);
			m_ButtonReport.Click += new EventHandler(m_ButtonReport_Click); 
			this.Controls.Add(m_ButtonReport);
		}

		//-----------------------------------------------------------------------
		protected override void OnResize(EventArgs e) 
		{
			base.OnResize (e);

			m_ButtonReport.Location = new Point((this.Width - m_ButtonReport.Width)/2,35);

			// Setting Height raises another resize. On that second pass the height already
			// matches, so this check stops the loop and the size event is sent once.
			if ( !m_bAnimation && PanelState == ControlPanelState.Maximized && this.Height != m_ButtonReport.Bottom + 10)
			{
				// For example, a 23-pixel button at y 35 has bottom 58, so the panel height
				// becomes 68.
				this.Height = m_ButtonReport.Bottom + 10;
				SendSizeChangedEvent();
			}
		}

		//-----------------------------------------------------------------------
		private void m_ButtonReport_Click(object sender, EventArgs e)
		{
			CommandReportQuantification lCommand = new CommandReportQuantification();

			lCommand.ResultCollection = m_ResultsCollection;
			lCommand.ROISetID = ROIRepository.ROISetID_FRET_AB;

			try
			{
                // Resolves the element for the image currently shown. A collection is used
                // directly; otherwise its parent collection supplies the siblings.
                TaldeVel.DMObject lDMContainer = DataManager.Instance.Factory.GetElement((int)ViewerControlMultiple.SubjectNode.Instance.CurrentImageID.Get());
                TaldeVel.DMCollection lDMCollection = null;

                if (lDMContainer is TaldeVel.DMCollection)
                {
                    lDMCollection = (TaldeVel.DMCollection)lDMContainer;
                }
                else
                {
                    if (lDMContainer != null)
                        lDMCollection = lDMContainer.GetParentElement() as TaldeVel.DMCollection;
                }
                
                // No collection means no siblings to attach, so the report command is run without
                // extra images.
                ArrayList lChildren = new ArrayList();
                if (lDMCollection != null)
				{
					lChildren = lDMCollection.GetChildrenInfo();
				}
				// Only the first four children are examined, so at most four extra images are
				// attached, and fewer when the current image is among them.
				for (int i = 0; i < lChildren.Count && i<4; i++)
				{
                    TaldeVel.DMObjectChildInfo lChildInfo = (TaldeVel.DMObjectChildInfo)lChildren[i];
					if (lChildInfo.ElementID != lDMContainer.ElementID)
					{
						lCommand.AddExtraImage(lChildInfo.ElementID,0);
					}

				}
			}
			catch (Exception lException)
			{
				// A failure while gathering siblings is only traced. The command still runs with
				// whatever extra images were added before the failure.
				DebugTracer lTracer = new DebugTracer();
				lTracer.Write(lException);
				lTracer.Trace();
			}
			lCommand.Do();

		}

	}
}
