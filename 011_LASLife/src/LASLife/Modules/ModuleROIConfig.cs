/*
 * A floating panel that shows one row of laser-line checkboxes for each ROI in the server's
 * current ROI set and writes the checked states back into each ROI's AOTF and AOBS attachments.
 * ModuleROIConfig watches the current ROI set ID through an observer. On each change,
 * SwitchToROISet writes the old rows' states back, disposes those rows, and builds new rows from
 * the set's children. A ROIConfigLinePanel built with null becomes the header of laser-line
 * labels. Built with an ROI, it becomes a row of checkboxes whose columns follow the same AOTF and
 * line order, so the columns line up.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.GUI;
using VelmeTro.General;


using SoftwarePatterns;
using GUISubject;

using TaldeVel;
using HWServerConnection;
using CommonDataStructures.Attachments;
using BRABETIX;

namespace LASLife.Modules
{
	// MODULE AS EMPTY CONTROL IN PANEL
	public class ModuleROIConfig : LMSControlPanel
	{
		/// <summary>
		/// Watches CurrentDCROISetID; unhooked and disposed in Dispose.
		/// </summary>
		private IObserver m_Observer;

		private LMSLabel m_NoROIsLabel;
		private ROIConfigLinePanel m_HeaderPanel;
		private ArrayList m_ROIConfigLinePanelList = new ArrayList();
		
		public ModuleROIConfig()
		{
			m_Observer = SubjectManager.CreateObserver( "DecoratorROI" );
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			// Registered before the first SwitchToROISet, so later changes of the set ID reach
			// OnUpdateObserver.
			m_Observer.Register( ServerStateNode_Root.Instance.Confocal.ROIScan.CurrentDCROISetID );
			
			LinkHelp("DLG_acquire_roi_configuration.html");

			InitControl();
			SwitchToROISet( (int)((UInt32)ServerStateNode_Root.Instance.Confocal.ROIScan.CurrentDCROISetID.Get()) );
		}
		
		// Dispose all panel's objects
		protected override void Dispose( bool disposing )
		{
			// Row states are written back before the rows are disposed, so checkbox edits survive
			// closing the window.
			if ( disposing )
			{
				foreach ( ROIConfigLinePanel roiConfigLinePanel in m_ROIConfigLinePanelList )
				{
					roiConfigLinePanel.ApplyCheckBoxStatesToAttachment();
					roiConfigLinePanel.Dispose();
				}
				m_ROIConfigLinePanelList.Clear();

				if ( m_Observer != null )
				{
					// Removing a fresh delegate works because delegates compare equal by target
					// and method.
					m_Observer.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);
					m_Observer.Dispose();
					m_Observer = null;
				}
			}
			base.Dispose( disposing );
		}

		public void ApplyChangesToROIs()
		{
			foreach ( ROIConfigLinePanel roiConfigLinePanel in m_ROIConfigLinePanelList )
			{
				roiConfigLinePanel.ApplyCheckBoxStatesToAttachment();
			}
		}

		// Initialize the Window content
		protected void InitControl()
		{
			this.Name = "ModuleROIConfig";
			this.Text = "ROI Configuration";
			this.Floating = true;

			// Create and Add header
			m_HeaderPanel = new ROIConfigLinePanel( null );
			// The header and the "No ROIs." label share this spot; SwitchToROISet shows only one
			// of them.
			m_HeaderPanel.Location = new Point( 10, 25);
			this.Controls.Add( m_HeaderPanel );

			m_NoROIsLabel = new LMSLabel();
			m_NoROIsLabel.Text = "No ROIs.";
			m_NoROIsLabel.Location = new Point(10, 25);
			this.Controls.Add( m_NoROIsLabel );
		}

		/// <summary>
		/// A set ID of 0, a failed lookup or a node that is not a DMROISet leaves no rows, but the
		/// header, label and window size keep their previous state.
		/// </summary>
		private void SwitchToROISet(int DCROISetID)
		{
			foreach ( ROIConfigLinePanel roiConfigLinePanel in m_ROIConfigLinePanelList )
			{
				roiConfigLinePanel.ApplyCheckBoxStatesToAttachment();
				roiConfigLinePanel.Dispose();
				this.Controls.Remove( roiConfigLinePanel );
			}
			m_ROIConfigLinePanelList.Clear();
			
			if ( DCROISetID != 0 )
			{
				DMObject node = null;
				// A lookup that throws is handled the same as a missing node.
				try 
				{
					node = DataManager.Instance.Factory.GetElement(DCROISetID);
				}
				catch
				{
					// do not bother
				}
				if ( node != null &&
					 node is DMROISet )
				{
					foreach ( DMObject roi in node.GetChildren() )
					{
						ROIConfigLinePanel panel = new ROIConfigLinePanel( roi );
						m_ROIConfigLinePanelList.Add( panel );
						// Count already includes this panel, so with height 30 the first row sits
						// at 55, directly under the header at 25, and the second at 85.
						panel.Location = new Point( 10, 25 + m_ROIConfigLinePanelList.Count * panel.Height);
						this.Controls.Add( panel );
					}
					
					// An empty set shows the "No ROIs." label in place of the header.
					if ( m_ROIConfigLinePanelList.Count == 0 )
					{
						foreach ( ROIConfigLinePanel roiConfigLinePanel in m_ROIConfigLinePanelList )
						{
							roiConfigLinePanel.Hide();
						}
						m_HeaderPanel.Hide();
						m_NoROIsLabel.Show();
					}
					else
					{
						m_NoROIsLabel.Hide();
						m_HeaderPanel.Show();
						foreach ( ROIConfigLinePanel roiConfigLinePanel in m_ROIConfigLinePanelList )
						{
							roiConfigLinePanel.Show();
						}
					}

				}
				
				if (m_ROIConfigLinePanelList.Count > 0)
				{
					// adjust window size
					System.Drawing.Size size = ((ROIConfigLinePanel) m_ROIConfigLinePanelList[0]).Size;
					// 10px margin on each side of a row.
					this.Width = 20 + size.Width;
					// The +1 leaves room for the header row, e.g. 3 rows of height 30 give 50 +
					// 4*30 = 170.
					this.Height = 50 + (m_ROIConfigLinePanelList.Count + 1) * size.Height;
				}
			}
		}
		
		private void OnUpdateObserver(object sender, EventArgs e)
		{
			// Other observed changes are ignored; only a new set ID rebuilds the rows.
			if ( m_Observer.HasEntryChanged( ServerStateNode_Root.Instance.Confocal.ROIScan.CurrentDCROISetID ) )
			{
				SwitchToROISet( (int)((UInt32)ServerStateNode_Root.Instance.Confocal.ROIScan.CurrentDCROISetID.Get()) );				
			}
		}
	}

	public class ROIConfigLinePanel : RALVONOPanel
	{
		/// <summary>
		/// Null marks the header row, which has no checkboxes and writes nothing back.
		/// </summary>
		private DMObject m_ROI = null;
		/// <summary>
		/// Filled from the ROI in the constructor and written back in
		/// ApplyCheckBoxStatesToAttachment.
		/// </summary>
		private AOTFAttachment m_AOTFAttachment = new AOTFAttachment();
		private AOBSAttachment m_AOBSAttachment = new AOBSAttachment();
		private ChaserAOTFAttachment m_ChaserAOTFAttachment = new ChaserAOTFAttachment();
		private SuperContinuumAOTFAttachment m_SuperContinuumAOTFAttachment = new SuperContinuumAOTFAttachment();

		/// <summary>
		/// Maps the running line index (a boxed UInt16) to its checkbox, so it also serves as the
		/// attachment index.
		/// </summary>
		private Hashtable m_AOTFCheckboxMap = new Hashtable();
		private Hashtable m_ChaserAOTFCheckboxMap = new Hashtable();
		private Hashtable m_SuperContinuumAOTFCheckboxMap = new Hashtable();
		
		public ROIConfigLinePanel( DMObject roi )
		{
			m_ROI = roi;
			
			if ( m_ROI == null )
			{
				CreateHeader();
			}
			else
			{
				bool recievedAOTFAtt = false;
				// Non-short-circuit |= makes both GetAttachment calls run even when the first
				// succeeds.
				recievedAOTFAtt |= m_ROI.GetAttachment( m_AOTFAttachment );
				recievedAOTFAtt |= m_ROI.GetAttachment( m_AOBSAttachment );
				
				// If the ROI has neither attachment, the checkboxes are suggested from current
				// laser intensities instead.
				CreateROIConfigLineControls( m_ROI.GetName(), !recievedAOTFAtt );
			}
		}
		
		// Dispose all panel's objects
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				m_AOTFCheckboxMap.Clear();
				m_ChaserAOTFCheckboxMap.Clear();
				m_SuperContinuumAOTFCheckboxMap.Clear();
			}
			base.Dispose (disposing);
		}

		public void ApplyCheckBoxStatesToAttachment()
		{
			LMSCheckBox box;
			// Each key is the running line index, not a wavelength; AOTF and AOBS attachments get
			// identical states.
			foreach ( UInt16 waveLength in m_AOTFCheckboxMap.Keys )
			{
				box = (LMSCheckBox) m_AOTFCheckboxMap[waveLength];
				m_AOTFAttachment[waveLength] = box.Checked;
				// additionally apply to AOBS attachment:
				m_AOBSAttachment[waveLength] = box.Checked;
			}
			// Skipped for the header row, whose map is also empty.
			if (m_ROI != null)
			{
				// apply to attachment
				m_ROI.SetAttachment( m_AOTFAttachment, true );
				m_ROI.SetAttachment( m_AOBSAttachment, true );
			}		
		}

		private void CreateHeader()
		{
			// separator for laser name and value 
			string postFixRegular = " ";

			// 60px for label plus 59px fine tuning to align with highly selective detectors
			int nextPanelLeft = 119;
			// Ends as the last cell's right edge plus 8, e.g. three cells from 119 end at 269,
			// giving width 277; with no lines it stays 0.
			int nextWindowRight = 0;

			foreach ( ServerStateNode_AOTF aotf in ServerStateNode_Root.Instance.Confocal.AOTFList )
			{
				string aotfType = (string)aotf.AOTFType.Get();
				EAotfQualifier aotfQualifier = (EAotfQualifier) (int)aotf.AOTFeType.Get();
				foreach ( ServerStateNode_AOTFLaserLine aotfLaserLine in aotf )
				{
					UInt16 waveLength = (UInt16) (int)aotfLaserLine.WaveLength.Get();

					// Create the panel for one laser line
					Panel panel = new Panel();
					panel.BackColor = LMSColor.GrayWhite;
					panel.Location = new Point( nextPanelLeft, 0 );
					panel.Size = new Size( 50, 30 );
					
					// Add paint event handler
					panel.Paint += new PaintEventHandler (panel_Paint);

					// Create the label for one laser line and add it to panel
					LMSLabel label = new LMSLabel();
					label.Anchor = AnchorStyles.Top | AnchorStyles.Left;
					label.TextAlign = ContentAlignment.MiddleCenter;
					label.Size = new Size( 48, 28 );
					label.Location = new Point( 0, 1 );
					// For these beamsplitter qualifiers, line values 0 and 1 label gain and offset
					// columns, and any larger value labels the beamsplitter itself.
					if (aotfQualifier == EAotfQualifier.BEAMSPLITTER_MP1)
					{
						if(waveLength > 1)
							label.Text = "MP1";
						if(waveLength == 0)
							label.Text = "Gain";
						if(waveLength == 1)
							label.Text = "Offset";
					}
					else if (aotfQualifier == EAotfQualifier.BEAMSPLITTER_MP2)
					{
						if(waveLength > 1)
							label.Text = "MP2";
						if(waveLength == 0)
							label.Text = "Gain";
						if(waveLength == 1)
							label.Text = "Offset";
					}
 					else if (aotfQualifier == EAotfQualifier.LASER_LINE_AND_FREQUENCY ||
						aotfQualifier == EAotfQualifier.WLL_CHANNEL_AND_FREQUENCY)
					{
						// value 0 is 405 pulse
						if(waveLength == 0 && aotfQualifier == EAotfQualifier.LASER_LINE_AND_FREQUENCY)
						{
							label.Text = "405 pulse";
						}
						else
						{
							// For example, 488 gives "LA 488 ".
							label.Text = "LA " + waveLength.ToString() + postFixRegular;
						}
					}
					else  if ( aotfQualifier == EAotfQualifier.eSupercontinuumVisible)
					{
						label.Text = "WLL " + waveLength.ToString() + postFixRegular;
					}
					else
					{
						// Other qualifiers show the bare line value.
						label.Text = (waveLength).ToString() + postFixRegular;
					}

					// Keeps the line value on the label.
					label.Tag = waveLength;
					nextPanelLeft += 50;
					nextWindowRight = panel.Right + 8;
					panel.Controls.Add( label );
					this.Controls.Add( panel );
				}
			}
			// 30 high, matching the row height that ModuleROIConfig uses for spacing.
			this.Size = new System.Drawing.Size (nextWindowRight, 30);
		}
		
		private void CreateROIConfigLineControls( string roiName, bool bSuggestLineSettings)
		{
			// 60px for label plus 59px fine tuning to align with highly selective detectors
			int nextPanelLeft = 119;
			int nextWindowRight = 0;

			LMSLabel label = new LMSLabel();
			label.Name = "labelROIName";
			label.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			label.TextAlign = ContentAlignment.MiddleCenter;
			label.Size = new Size( 108, 28 );
			label.Location = new Point( 10, 0 );
			label.Text = roiName;
			label.Paint += new PaintEventHandler (panel_Paint);
			this.Controls.Add( label );

			// Not reset per AOTF, so indices run on across all AOTFs, e.g. two AOTFs of 3 lines
			// give 0 to 5.
			UInt16 counter = 0;
			foreach ( ServerStateNode_AOTF aotf in ServerStateNode_Root.Instance.Confocal.AOTFList )
			{
				string aotfType = (string)aotf.AOTFType.Get();
				int aotfQualifier = (int)aotf.AOTFeType.Get();
				foreach ( ServerStateNode_AOTFLaserLine aotfLaserLine in aotf )
				{
					// Create the panel for one laser line
					Panel panel = new Panel();
					panel.BackColor = LMSColor.GrayWhite;
					panel.Location = new Point( nextPanelLeft, 0 );
					panel.Size = new Size( 50, 30 );
					
					// Add paint event handler
					panel.Paint += new PaintEventHandler (panel_Paint);

					// Create the checkbox for one laser line and add it to panel
					LMSCheckBox checkBox = new LMSCheckBox();
					checkBox.BackColor = System.Drawing.Color.White;
					checkBox.Anchor = AnchorStyles.Top | AnchorStyles.Left;
					checkBox.Size = new Size( 24, 23 );
					checkBox.Location = new Point( 13, 5 );
					checkBox.Text = "";
					checkBox.Tag = counter;
					nextPanelLeft += 50;
					nextWindowRight = panel.Right + 8;

					if (bSuggestLineSettings)
					{
						// Suggested state: checked when the line's first value entry has intensity
						// above zero.
						checkBox.Checked = ( 0.0 < (double) (((ServerStateNode_AOTFLaserLineValue) aotfLaserLine[0]).Intensity.Get()) );
					}
					else
					{
						// Otherwise the stored AOTF attachment state at the same index is used.
						checkBox.Checked = m_AOTFAttachment[counter];
					}

					m_AOTFCheckboxMap[counter] = checkBox;
					panel.Controls.Add( checkBox );
					this.Controls.Add( panel );

					counter++;
				}
				// Set once per AOTF; the last AOTF's pass fixes the final width, and with no AOTFs
				// the size is left unchanged.
				this.Size = new System.Drawing.Size (nextWindowRight, 30);
			}
		}
		
		/// <summary>
		/// Shared by header cells, checkbox cells and the ROI name label. Only top, bottom and
		/// right edges are drawn, so adjacent cells share a single dividing line.
		/// </summary>
		private void panel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Control panel = (Control) sender;
			Graphics graphics = e.Graphics;
			Pen pen = new Pen( LMSColor.AgateGray );
			// frame for header panel
			graphics.DrawLine( pen, 0, 0, panel.ClientRectangle.Width - 1, 0 );
			graphics.DrawLine( pen, 0, panel.ClientRectangle.Bottom - 1, panel.ClientRectangle.Width - 1, panel.ClientRectangle.Bottom - 1);
			graphics.DrawLine( pen, panel.ClientRectangle.Width - 1, 0, panel.ClientRectangle.Width - 1, panel.ClientRectangle.Bottom );

			// craete additional line for later use
			graphics.DrawLine( pen, 0, 30, panel.ClientRectangle.Width - 1, 30);

			// A new pen is made on each paint, so it is released here.
			pen.Dispose();
		}
	}
}
