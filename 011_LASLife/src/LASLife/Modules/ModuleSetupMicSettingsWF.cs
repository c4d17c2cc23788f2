/*
 * Shows and changes the microscope's objective, tube-lens magnification and port magnification
 * through up to three labelled combo boxes, kept in step with the server state tree in both
 * directions. The constructor registers the relevant server nodes with an observer, builds the
 * rows and fills them from server lists. OnUpdateObserver then refreshes whichever row's nodes
 * changed. User selections are written back to those nodes, with prompts for manual turrets,
 * immersion mismatches and the GSD slider. SetCaptionText rebuilds the panel caption from the
 * selected objective's magnification times the current tube and port factors after each change,
 * and GIST acquisition mode disables all three combos.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;

using GUISubject;
using VelmeTro.GUI;
using SoftwarePatterns;
using HWServerConnection;
using CommonDataStructures;
using ResLibrary;
using MacroInterface;


namespace LASLife.Modules
{
	/// <summary>
	/// The magnification and port-magnification rows exist only when the server reported the
	/// matching capability while the panel was being built, so code that touches them must allow
	/// for null fields.
	/// </summary>
	public class ModuleSetupMicSettingsWF : VelmeTro.GUI.LMSControlPanel
	{
		private IObserver			m_Observer					= null;

		/// <summary>
		/// Running y-coordinate of the bottom of the last row placed during creation;
		/// CreateControls derives the panel height from it.
		/// </summary>
		private int					nPosNextControl				= 0;

		/// <summary>
		/// One enabler per combo. Each stays null when its combo is never created, and
		/// UpdateMicComboBoxesGIST checks for that.
		/// </summary>
		private ScanDependentEnabler m_ObjScanDepEnabler		= null;
		private ScanDependentEnabler m_MagScanDepEnabler		= null;
		private ScanDependentEnabler m_PortMagScanDepEnabler	= null;

		protected VelmeTro.GUI.LMSLabel			m_LabelObjectives;
		protected VelmeTro.GUI.LMSComboBox			m_ComboObjectives;
		protected VelmeTro.GUI.LMSLabel			m_LabelMagnification;
		protected VelmeTro.GUI.LMSComboBox			m_ComboMagnification;
		protected VelmeTro.GUI.LMSLabel			m_LabelPortMagnification;
		protected VelmeTro.GUI.LMSComboBox			m_ComboPortMagnification;

        /// <summary>
        /// Filled with the values of TurretObjectiveMagnific, in the same order as the objective
        /// combo items, so an objective's combo index also indexes its value here.
        /// </summary>
        protected	System.Collections.ArrayList			m_ObjectiveList			= null;	// Store objective magnification list in this array list.
		protected	System.Collections.ArrayList			m_MagList				= null;	// Store magnification list in this array list.
		/// <summary>
		/// Only created here; the port-magnification positions actually used for selection live in
		/// the combo's Tag.
		/// </summary>
		protected	System.Collections.ArrayList			m_PortMagList			= null;	// Store port magnification list in this array list.

		public ModuleSetupMicSettingsWF()
		{
			this.LinkHelp("DLG_acquire_optical_zoom.html");
			// Every server node used below must be registered before OnUpdateObserver can see its
			// changes through HasEntryChanged.
			m_Observer		= SubjectManager.CreateObserver("ModuleSetupMicSettingsWF");
			m_Observer.UpdateEvent+=new ObserverUpdateHandler(OnUpdateObserver);

			m_Observer.Register(ServerStateNode_Root.Instance.Microscope.TubeOpticList.CanDoTubeOptic);
			m_Observer.Register(ServerStateNode_Root.Instance.Microscope.TubeOpticList.CurrentPosition);
			m_Observer.Register(ServerStateNode_Root.Instance.Microscope.TubeOpticList.CanDoTubeOpticReadOnly);
			m_Observer.Register(ServerStateNode_Root.Instance.Microscope.TubeOpticListPortMag.CanDoPortMag);
			m_Observer.Register(ServerStateNode_Root.Instance.Microscope.TubeOpticListPortMag.CurrentPositionPortMag);

			
			m_Observer.Register(ServerStateNode_Root.Instance.Microscope.SlotPosition);
			m_Observer.Register(ServerStateNode_Root.Instance.Microscope.TurretObjectiveList);
			m_Observer.Register(ServerStateNode_Root.Instance.Microscope.DoTurnManual );
			m_Observer.Register(ServerStateNode_Root.Instance.Microscope.IsManual);

			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.ATLMode);

			// The order matters. InitControl creates the lists that the Init methods fill,
			// CreateControls must run before SetCaptionText reads the combos, and the GIST enable
			// state is applied last so it reaches combos that already exist.
			InitControl();

			CreateControls();

			SetCaptionText();

			UpdateMicComboBoxesGIST();
		}

		protected override void Dispose( bool disposing )
		{
			// The observer is disposed before the base control so no further update events reach
			// this panel's handlers.
			if (m_Observer != null)
				((IDisposable) m_Observer).Dispose();

			base.Dispose( disposing );
		}

		/// <summary>
		/// Reacts only to the registered nodes that changed. Each group of changes rebuilds just
		/// its own row and, where the displayed factors may differ, the caption.
		/// </summary>
		private void OnUpdateObserver(object sender, EventArgs e)
		{
			if (	m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.TubeOpticList.CanDoTubeOptic)
				||	m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.TubeOpticList.CurrentPosition)
				||	m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.TubeOpticList.CanDoTubeOpticReadOnly))
			{
				InitMagnificationControls();
				SetCaptionText();
			}
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.SlotPosition))
			{
				// Server-side slot changes, such as a turret turned at the microscope, are
				// mirrored into the combo and into CurrSelObjectiveID. Nothing is written when the
				// slot already matches the current selection.
				uint cur_slot = (uint)m_ComboObjectives.SelectedIndex;
				uint new_slot = (uint)(ServerStateNode_Root.Instance.Microscope.SlotPosition.Get());
				if (new_slot != cur_slot)
				{
					m_ComboObjectives.SelectedIndex = (int)new_slot;
					GUISubjectNode.Instance.CurrSelObjectiveID.Set(m_ComboObjectives.SelectedIndex);
					SetCaptionText();	
					m_Observer.Update();
				}
			}
			// A new objective list rebuilds the combo items, which also reselects the server's
			// slot.
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.TurretObjectiveList))
			{
				InitObjectiveControls();
			}
			if (	(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.TubeOpticListPortMag.CanDoPortMag) )
				||  (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.TubeOpticListPortMag.CurrentPositionPortMag) )  )
			{
				InitPortMagnificationControls();
				SetCaptionText();
			}

			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ATL.ATLMode))
			{
				UpdateMicComboBoxesGIST();
			}
		}

		/// <summary>
		/// Tag holds the turret positions in the same order as the items, so the selected index
		/// maps to a position. For example, if the items list lenses at positions 3 and 5, picking
		/// index 1 writes 5 to CurrentPosition. Tag stays null until InitMagnificationControls has
		/// seen at least one lens, and then the handler does nothing.
		/// </summary>
		private void m_ComboMagnification_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (m_ComboMagnification.Tag != null)
				{
					ArrayList PosList = (ArrayList)m_ComboMagnification.Tag;

					//		Turn turret manually
					bool current_manual = (bool) ServerStateNode_Root.Instance.Microscope.IsManualTubeOptic.Get();
					
					// On a manual tube optic the user is only told to turn it; the position is
					// still written to the server afterwards.
					if (current_manual == true)
					{
						RALVONOMessageBox.Show("Please turn turret manually to selected position !","Magnification Changer");
					}

					int position = (int)PosList[m_ComboMagnification.SelectedIndex];
					ServerStateNode_Root.Instance.Microscope.TubeOpticList.CurrentPosition.Set(position);
					m_Observer.Update();
					SetCaptionText();
				}
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
			}
		}

		/// <summary>
		/// Same index-to-position mapping as the magnification handler, using the
		/// port-magnification positions stored in this combo's Tag.
		/// </summary>
		private void m_ComboPortMagnification_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (m_ComboPortMagnification.Tag != null)
				{
					ArrayList PosList = (ArrayList)m_ComboPortMagnification.Tag;
					int position = (int)PosList[m_ComboPortMagnification.SelectedIndex];
					ServerStateNode_Root.Instance.Microscope.TubeOpticListPortMag.CurrentPositionPortMag.Set(position);
					m_Observer.Update();
					SetCaptionText();
				}
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
			}
		}

		/// <summary>
		/// Not attached to any control in this file.
		/// </summary>
		private void m_ComboDiaphragms_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			base.OnPaint(e);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);

			// This re-layout repeats the creation layout but with 180-px combos. The optional rows
			// follow the current capability flags, and the magnification rows also need their controls.
			if (m_bDoAnimation == false)
			{
				m_LabelObjectives.Location	= new Point(8, 25);
				m_LabelObjectives.Size		= new Size(75, 23);
				m_ComboObjectives.Location	= new Point(m_LabelObjectives.Right + 5, m_LabelObjectives.Top);
				m_ComboObjectives.Size		= new Size(180, 23);

				// Tracks the bottom of the last row placed, so each optional row sits 2 px below
				// whichever row precedes it.
				int nBottom = m_ComboObjectives.Bottom;

				bool hasMagnification = (bool) ServerStateNode_Root.Instance.Microscope.TubeOpticList.CanDoTubeOptic.Get();
				if (hasMagnification == true && m_LabelMagnification != null && m_ComboMagnification != null)
				{
					m_LabelMagnification.Location	= new Point(8, nBottom + 2);
					m_LabelMagnification.Size		= new Size(75, 23);
					m_ComboMagnification.Location	= new Point(m_LabelMagnification.Right + 5, nBottom + 2);
					m_ComboMagnification.Size		= new Size(180, 23);
					nBottom = m_ComboMagnification.Bottom;
				}

				bool hasPortMag = (bool) ServerStateNode_Root.Instance.Microscope.TubeOpticListPortMag.CanDoPortMag.Get();
				if (hasPortMag == true && m_LabelPortMagnification != null && m_ComboPortMagnification != null)
				{
					m_LabelPortMagnification.Location	= new Point(8, nBottom + 2);
					m_LabelPortMagnification.Size		= new Size(75, 23);
					m_ComboPortMagnification.Location	= new Point(m_LabelPortMagnification.Right + 5, nBottom + 2);
					m_ComboPortMagnification.Size		= new Size(180, 23);
					nBottom = m_ComboPortMagnification.Bottom;
				}
			}
		}

		/// <summary>
		/// Sets the plain caption and creates the three lists. It must run before CreateControls
		/// because InitObjectiveControls clears and fills m_ObjectiveList.
		/// </summary>
		protected void InitControl()
		{
			Text = ResObj.Instance.GetString("ID_ModuleSetupMicSettingsWF_Caption");
			Name = "ModuleSetupMicSettingsWF";

			m_ObjectiveList  = new ArrayList();
			m_MagList		 = new ArrayList();
			m_PortMagList	 = new ArrayList();
		}

		/// <summary>
		/// Rows are created top to bottom, because each Create method places its row below
		/// nPosNextControl. If each control keeps its 23-px height, the objective row ends at 48, a
		/// magnification row at 73 and a port row at 98, giving Height 108. Without the optional
		/// rows, Height is 58.
		/// </summary>
		protected void CreateControls()
		{
			CreateObjectiveControls();
			CreateMagnificationControls();
			CreatePortMagnificationControls();
			
			InitObjectiveControls();
			InitMagnificationControls();
			InitPortMagnificationControls();
			
			Height = nPosNextControl + 10;
			SendSizeChangedEvent();
		}

		protected void CreateObjectiveControls()
		{
			m_LabelObjectives = new VelmeTro.GUI.LMSLabel();
			m_LabelObjectives.Name = "m_LabelObjectives";
			m_LabelObjectives.Anchor = AnchorStyles.Top|AnchorStyles.Left;
			m_LabelObjectives.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelObjectives.Text = ResObj.Instance.GetString("ID_ModuleSetupMicSettings_Objectives");

			m_ComboObjectives = new VelmeTro.GUI.LMSComboBox();
			m_ComboObjectives.Name = "m_ComboObjectives";
			m_ComboObjectives.ReadOnly = true;
			// Enabler for scan.
			m_ObjScanDepEnabler = new ScanDependentEnabler(m_ComboObjectives);
			m_ComboObjectives.SelectionChangeComitted += new EventHandler(m_ComboObjectives_SelectionChangeComitted);

			m_LabelObjectives.Location	= new Point(8, 25);
			m_LabelObjectives.Size		= new Size(75, 23);
			m_ComboObjectives.Location	= new Point(m_LabelObjectives.Right + 5, m_LabelObjectives.Top);
			m_ComboObjectives.Size		= new Size(120, 23);

			Controls.Add(m_LabelObjectives);
			Controls.Add(m_ComboObjectives);
		}

		protected void CreateMagnificationControls()
		{
			// Reset here, so the objective row must already exist. The port row reads this value
			// without resetting it, so it must come after this method.
			nPosNextControl = m_ComboObjectives.Bottom;

			// The capability is read once, at creation. If it becomes true later, this row is not
			// created by this method.
			bool hasMagnification = (bool) ServerStateNode_Root.Instance.Microscope.TubeOpticList.CanDoTubeOptic.Get();
			if (hasMagnification == true)
			{
				m_LabelMagnification = new VelmeTro.GUI.LMSLabel();
				m_LabelMagnification.Name = "m_LabelMagnification";
				m_LabelMagnification.Anchor = AnchorStyles.Top|AnchorStyles.Left;
				m_LabelMagnification.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				m_LabelMagnification.Text = ResObj.Instance.GetString("ID_ModuleSetupMicSettings_Magnification");

				m_ComboMagnification = new VelmeTro.GUI.LMSComboBox();
				m_ComboMagnification.Name = "m_ComboMagnification";
				m_ComboMagnification.ReadOnly = true;
				m_ComboMagnification.SelectedIndexChanged += new System.EventHandler(this.m_ComboMagnification_SelectedIndexChanged);
				// Enabler for scan.
				m_MagScanDepEnabler = new ScanDependentEnabler(m_ComboMagnification);

				m_LabelMagnification.Location	= new Point(8, nPosNextControl + 2);
				m_LabelMagnification.Size		= new Size(75, 23);
				m_ComboMagnification.Location	= new Point(m_LabelMagnification.Right + 5, nPosNextControl + 2);
				m_ComboMagnification.Size		= new Size(120, 23);

				Controls.Add(m_LabelMagnification);
				Controls.Add(m_ComboMagnification);

				nPosNextControl = m_ComboMagnification.Bottom ;
			}
		}

		protected void CreatePortMagnificationControls()
		{
			// When present, the port row stacks under the magnification row if that exists, and
			// otherwise under the objectives.
			bool hasPortMag = (bool) ServerStateNode_Root.Instance.Microscope.TubeOpticListPortMag.CanDoPortMag.Get();
			if (hasPortMag == true)
			{
				m_LabelPortMagnification = new VelmeTro.GUI.LMSLabel();
				m_LabelPortMagnification.Name = "m_LabelPortMagnification";
				m_LabelPortMagnification.Anchor = AnchorStyles.Top|AnchorStyles.Left;
				m_LabelPortMagnification.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				m_LabelPortMagnification.Text = ResObj.Instance.GetString("ID_ModuleSetupMicSettings_PortMagnification");

				m_ComboPortMagnification = new VelmeTro.GUI.LMSComboBox();
				m_ComboPortMagnification.Name = "m_ComboPortMagnification";
				m_ComboPortMagnification.ReadOnly = true;
				m_ComboPortMagnification.SelectedIndexChanged += new System.EventHandler(this.m_ComboPortMagnification_SelectedIndexChanged);
				// Enabler for scan.
				m_PortMagScanDepEnabler = new ScanDependentEnabler(m_ComboPortMagnification);

				m_LabelPortMagnification.Location	= new Point(8, nPosNextControl + 2);
				m_LabelPortMagnification.Size		= new Size(75, 23);
				m_ComboPortMagnification.Location	= new Point(m_LabelPortMagnification.Right + 5, nPosNextControl + 2);
				m_ComboPortMagnification.Size		= new Size(120, 23);

				Controls.Add(m_LabelPortMagnification);
				Controls.Add(m_ComboPortMagnification);

				nPosNextControl = m_ComboPortMagnification.Bottom;
			}
		}

		/// <summary>
		/// TurretObjectiveList is a flat array with ObjectiveProperties fields per objective, so
		/// the objective count is its length divided by that field count. With 5 fields and 20
		/// entries there are 4 objectives, and objective 2 occupies indices 10 to 14. When either
		/// count is 0, the combo is left untouched.
		/// </summary>
		protected void InitObjectiveControls()
		{
			try
			{
				bool isStereo = (bool)ServerStateNode_Root.Instance.Microscope.IsStereo.Value;
                System.Array objectivelist = (System.Array)ServerStateNode_Root.Instance.Microscope.TurretObjectiveList.Get();
				int nitems = (int)ServerStateNode_Root.Instance.Microscope.ObjectiveProperties.Get();
				if (objectivelist.Length > 0 && nitems > 0)
				{
					System.Array OApertures = (System.Array)ServerStateNode_Root.Instance.Microscope.TurretObjectiveMagnific.Get();
					m_ObjectiveList.Clear();
					for (int i=0 ; i<OApertures.Length;i++)
					{
						float fOAperture = (float)OApertures.GetValue(i);
						m_ObjectiveList.Add(fOAperture);
					}

					int nObjectives = 0;
					if (nitems>0)
						nObjectives = objectivelist.Length/nitems;
					m_ComboObjectives.Items.Clear();
					for (int i=0; i<nObjectives; i++)
					{
						string strObjectiveString = "";
						// Joins up to the first four fields of each record with spaces, stopping
						// right after a field that reads "Empty". An empty slot therefore displays
						// as just "Empty" when its first field is "Empty".
						for (int j=0; j<=3; ++j)
						{
							string strItemString = (string)objectivelist.GetValue(i*nitems+j);
							if (0 == strItemString.CompareTo("Empty"))
							{
								strObjectiveString += strItemString;
								break;
							}
							else
								strObjectiveString += strItemString + " ";
						}
						// Stereo microscopes append the record's last field as an article number.
						// The item then no longer equals "Empty", even for an empty slot.
						if (isStereo == true)
						{
							string strArticleNo = (string)objectivelist.GetValue(i*nitems + nitems-1);
							strObjectiveString = strObjectiveString + "(ArticleNo. " + strArticleNo + ")";
						}
						m_ComboObjectives.Items.Add(strObjectiveString);
					}
					// The extra trailing entry opens the floating objective configuration when
					// chosen, and MaxDropDownItem counts it along with the objectives.
					m_ComboObjectives.Items.Add("More ... ");
					m_ComboObjectives.MaxDropDownItem = nObjectives+1;

					uint nSlotPos = (uint)(ServerStateNode_Root.Instance.Microscope.SlotPosition.Get());

					// Slot positions outside the listed objectives fall back to the first item.
					if (nSlotPos >= 0 && nSlotPos < (uint)nObjectives )
					{
						m_ComboObjectives.SelectedIndexWithoutEvent = (int)nSlotPos;
					}
					else
					{
						m_ComboObjectives.SelectedIndexWithoutEvent = 0;
					}
				}
			}
			catch (Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
				// Any failure while reading or casting the server arrays leaves the combo as far
				// as it got and reports this message.
				RALVONOMessageBox.Show("Can't initialize objectives.");
			}
		}

		protected void InitMagnificationControls()
		{
			try
			{
				bool hasMagnification = (bool) ServerStateNode_Root.Instance.Microscope.TubeOpticList.CanDoTubeOptic.Get();
				if (hasMagnification == true)
				{
					int CurrentLensPosition = (int) ServerStateNode_Root.Instance.Microscope.TubeOpticList.CurrentPosition.Get();

					int nCounter = 0;
					ArrayList PosList = new ArrayList();
					m_ComboMagnification.Items.Clear();
                    // Rebuilds the items and a parallel list of turret positions from the lens
                    // nodes, selecting the item whose position equals the server's current
                    // position.
                    foreach (ServerStateNode_TubeOpticLens tubeOpticLens in ServerStateNode_Root.Instance.Microscope.TubeOpticList)
					{
						m_ComboMagnification.Items.Add((string) tubeOpticLens.sName.Get());
						PosList.Add((int)tubeOpticLens.Position.Get());
						// After the loop, Tag refers to the complete position list. An empty lens
						// list leaves Tag unchanged.
						m_ComboMagnification.Tag = PosList;

						// If no lens has the current position, no item is selected here.
						if (CurrentLensPosition == ((int)tubeOpticLens.Position.Get()))
						{
							m_ComboMagnification.SelectedIndexWithoutEvent = nCounter;
						}
						++nCounter;
					}
				}
			}
			catch (Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
				RALVONOMessageBox.Show("Can't initialize magnification.");
			}
		}

		protected void InitPortMagnificationControls()
		{
			try
			{
				bool hasPortMag = (bool) ServerStateNode_Root.Instance.Microscope.TubeOpticListPortMag.CanDoPortMag.Get();
				if (hasPortMag == true)
				{
					int CurrentLensPortMagPosition = (int) ServerStateNode_Root.Instance.Microscope.TubeOpticListPortMag.CurrentPositionPortMag.Get();

					int nCounter = 0;
					ArrayList PosList = new ArrayList();
					m_ComboPortMagnification.Items.Clear();
                    // Same rebuild as InitMagnificationControls, using the port-magnification lens
                    // nodes and current position.
                    foreach (ServerStateNode_TubeOpticLensPortMag tubeOpticLensPortMag in ServerStateNode_Root.Instance.Microscope.TubeOpticListPortMag)
					{
						m_ComboPortMagnification.Items.Add((string) tubeOpticLensPortMag.sName.Get());
						PosList.Add((int)tubeOpticLensPortMag.Position.Get());
						m_ComboPortMagnification.Tag = PosList;

						if (CurrentLensPortMagPosition == (int)tubeOpticLensPortMag.Position.Get())
						{
							m_ComboPortMagnification.SelectedIndexWithoutEvent = nCounter;
						}
						++nCounter;
					}
				}
			}
			catch (Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
				RALVONOMessageBox.Show("Can't initialize port magnification.");
			}
		}

		/// <summary>
		/// Multiplies the magnification of the lens at the current tube position by that of the
		/// lens at the current port position. A factor with no matching lens stays at 1.0, and the
		/// last match wins if positions repeat. Tube 1.25 and port 0.5 return 0.625, and sName
		/// receives "0.625".
		/// </summary>
		private float GetMagnification(ref string sName)
		{
            double mag = 1.0;
			double mag_pm = 1.0;
            
            int CurrentLensPosition = (int)ServerStateNode_Root.Instance.Microscope.TubeOpticList.CurrentPosition.Get();
			int CurrentLensPortMagPosition = (int)ServerStateNode_Root.Instance.Microscope.TubeOpticListPortMag.CurrentPositionPortMag.Get();

			foreach (ServerStateNode_TubeOpticLens tubeOpticLens in ServerStateNode_Root.Instance.Microscope.TubeOpticList)
			{
				if (CurrentLensPosition == ((int)tubeOpticLens.Position.Get()))
				{
					mag = (double) tubeOpticLens.Magnification.Get();
				}
			}

			foreach (ServerStateNode_TubeOpticLensPortMag tubeOpticLensPortMag in ServerStateNode_Root.Instance.Microscope.TubeOpticListPortMag)
			{
				if (CurrentLensPortMagPosition == (int)tubeOpticLensPortMag.Position.Get())
				{
					mag_pm = (double) tubeOpticLensPortMag.Magnification.Get();
				}
			}

			// Tubelens Magnification
			sName = (mag * mag_pm).ToString();
			return (float)mag * (float)mag_pm;
		}

		protected void SetCaptionText()
		{
			try
			{
				this.Text = ResObj.Instance.GetString("ID_ModuleSetupMicSettingsWF_Caption");

				// Before the objective's magnification value is read, the selected index must be
				// set and must lie within the list. The trailing "More ... " item normally has no
				// matching entry.
				if (m_ComboObjectives.SelectedIndex >= 0) 
				{
					if (m_ObjectiveList.Count > m_ComboObjectives.SelectedIndex) 
					{
						float fOAperture = (float) m_ObjectiveList[m_ComboObjectives.SelectedIndex];
						float Magnification = fOAperture;
						string sMagnification = "";

						// Tube and port factors enter the caption only when at least one of the
						// two capabilities is present; otherwise the total equals the objective
						// value.
						if ((bool) ServerStateNode_Root.Instance.Microscope.TubeOpticList.CanDoTubeOptic.Get()
							|| (bool) ServerStateNode_Root.Instance.Microscope.TubeOpticListPortMag.CanDoPortMag.Get() )
						{
							sMagnification = "-";
							float fMagnification = GetMagnification(ref sMagnification);
							Magnification = fOAperture * fMagnification;
							sMagnification = " * " + sMagnification;
						}

						string strMagnification  = string.Format(CultureInfo.CurrentUICulture, "{0:0.##}", Magnification);
						string strOAperture = string.Format(CultureInfo.CurrentUICulture, "{0:0.##}", fOAperture) + "x";
					
						// With objective 63, tube 1.25 and port 1, the caption becomes the
						// resource text followed by "63x * 1.25 = 78.75".
						this.Text += "     " + strOAperture + sMagnification + " = " + strMagnification;	
					}
				}

			}
			catch (Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);

				// After any failure, the caption falls back to the plain resource text.
				this.Text = ResObj.Instance.GetString("ID_ModuleSetupMicSettingsWF_Caption");
			}
		}

		/// <summary>
		/// Handles a user-committed objective choice. "Empty" and "More ... " only restore the
		/// selection. For a real objective, the code decides whether the turret may turn, clears
		/// the GSD slider, writes the new slot and refreshes the caption.
		/// </summary>
		private void m_ComboObjectives_SelectionChangeComitted(object sender, EventArgs e)
		{
			bool bSlideTurret = false;
			string objective = (string)m_ComboObjectives.Items[m_ComboObjectives.SelectedIndex];
			// Compares three characters starting at index 1 of each string, so the "More ... "
			// item gives 0.
			int result = String.CompareOrdinal(objective, 1, "More ... ", 1, 3);
			if (objective == "Empty")
			{
				// An empty slot cannot be chosen, so the combo goes back to the server's slot.
				// This early return skips the caption refresh.
				m_ComboObjectives.SelectedIndex = (int)ServerStateNode_Root.Instance.Microscope.SlotPosition.Value;
				return;
			}
			else if (result == 0)
			{
				// Requests the floating objective configuration, then restores the previous
				// selection so "More ... " never stays selected.
				GUISubjectNode.Instance.ConfigID.Set("Objective-Floating");
				m_ComboObjectives.SelectedIndex = (int)GUISubjectNode.Instance.CurrSelObjectiveID.Get();
				m_Observer.Update();
				return;
			}
			else
			{
				uint nNewSlot = (uint)m_ComboObjectives.SelectedIndex;
				uint nActiveSlot = (uint)(ServerStateNode_Root.Instance.Microscope.SlotPosition.Get());

				// Three cases decide bSlideTurret. DoTurnManual only prompts the user. A motorized
				// turret checks immersion compatibility first. A manual turret may show an
				// optional reminder that the user can switch off.
				bool doTurnManual = (bool) ServerStateNode_Root.Instance.Microscope.DoTurnManual.Get();
				if (doTurnManual == true)
				{
					RALVONOMessageBox.Show("Please turn turret manually to selected objective.");
					bSlideTurret = true ;
				}
				else
				{
					bool current_manual = (bool) ServerStateNode_Root.Instance.Microscope.IsManual.Get();
					if (current_manual == false)
					{
						//Check the immersion
						string strReason= "";
						bool ok = ReasonableTurnCheck(nNewSlot, nActiveSlot, ref strReason);
						if (ok == false)
						{
							// Yes lets the turn go ahead despite differing immersions. No puts the
							// combo back on the active slot, and because bSlideTurret stays false
							// the server slot is not changed.
							DialogResult _msgBoxResult = RALVONOMessageBox.Show(strReason + "\n\nDo you want to turn turret automatically ?", "Objectives"
								, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
							if (_msgBoxResult == DialogResult.Yes)
							{
								bSlideTurret = true;
							}
							else
							{
								bSlideTurret = false;
								m_ComboObjectives.SelectedIndex = (int)nActiveSlot;
							}
						}
						else
						{
							bSlideTurret = true;
						}
					}
					else
					{
						// The option node is read as text and parsed, so it must hold "True" or
						// "False". The optional message box receives the same node, where the user
						// can turn the reminder off.
						if (bool.Parse(GUISubjectNode.Instance.ManualMicOptionShowMessageBox.Get().ToString()))
							LASLife.Controls.RALVONOOptionalMessageBox.Show(
								GUISubjectNode.Instance.ManualMicOptionShowMessageBox,
								"Please turn turret manually to selected objective.", "Objective Turret");

						bSlideTurret = true ;
					}
				}

				// Nothing is written when the chosen slot is already active.
				if (nActiveSlot != nNewSlot)
				{
					if (bSlideTurret)
					{
						DialogResult result2;
						// Keeps asking while the server still reports the GSD slider as in. Cancel
						// abandons the change and restores the combo to the server slot, and OK
						// checks again.
						while ((bool)ServerStateNode_Root.Instance.Microscope.IsGISTSliderPosIn.Value)
						{
							result2 = RALVONOMessageBox.Show("Please remove the GSD-Objective manually", Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
							if (result2 == DialogResult.Cancel)
							{
								m_ComboObjectives.SelectedIndex = (int)ServerStateNode_Root.Instance.Microscope.SlotPosition.Value;
								return;
							}
						}
						// The slot is written before ObjectiveList is read for the new slot. That
						// entry's GISTApplicable flag decides whether the user also gets
						// instructions for the GSD objective.
						ServerStateNode_Root.Instance.Microscope.SlotPosition.Set(nNewSlot);
						GUISubjectNode.Instance.CurrSelObjectiveID.Set(m_ComboObjectives.SelectedIndex);
						ServerStateNode_ObjectiveInfo obji = ServerStateNode_Root.Instance.Microscope.ObjectiveList[(int)nNewSlot] as ServerStateNode_ObjectiveInfo;
						if (obji.GISTApplicable.Value)
						{
							RALVONOMessageBox.Show("Please wait until the turret has stopped turning, then move in the GSD-Objective manually\nBe aware, that only manual Z-Movement is possible with this objective", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
						m_Observer.Update();
					}
				}
			}

			SetCaptionText();
		}

		/// <summary>
		/// Field 3 of each objective record holds the immersion token; with 6 fields per record,
		/// slot 2's token is at index 15. Matching tokens pass. Otherwise psReason explains the
		/// mismatch, with an empty token shown as "air". The result is true whenever the list is
		/// empty or either slot lies outside it.
		/// </summary>
		private bool ReasonableTurnCheck(uint nSlot, uint nActiveSlot, ref string psReason )
		{
			bool bReasonable = true;

			int nitems				 = (int) ServerStateNode_Root.Instance.Microscope.ObjectiveProperties.Get();
			Array objectivelist		 = (Array) ServerStateNode_Root.Instance.Microscope.TurretObjectiveList.Get();

			int nObjectives = 0;
			if (nitems > 0)
			{
				nObjectives = objectivelist.Length/nitems;
			}

			if (objectivelist.Length > 0 && nitems > 0 && nObjectives > nSlot && nObjectives > nActiveSlot)
			{
				string strToken			 = (string)objectivelist.GetValue(nSlot*nitems+3);
				string strTokenOld		 = (string)objectivelist.GetValue(nActiveSlot*nitems+3);

				if (0 == strToken.CompareTo(strTokenOld))
				{
					//EVerything is fine
					bReasonable = true;
				}
				else
				{
					string tmp = "";
					if (0 == strTokenOld.CompareTo(tmp))
						strTokenOld = "air";

					if (0 == strToken.CompareTo(tmp))
						strToken = "air";

					psReason = "Immersion of current objective (" + strTokenOld + ") is different from selected objective (" + strToken + ")!";

					bReasonable = false;

					//Fix that water objective switches to THK 20230 index fluid
					if (0 == strToken.CompareTo("-") || 0 == strTokenOld.CompareTo("-"))
					{
						bReasonable = true;
					}
				}
			}
			
			return bReasonable;
		}

		/// <summary>
		/// In GIST acquisition mode, every existing mic combo is disabled. The same flag is passed
		/// to each ScanDependentEnabler as its additional enable state. Rows that were never
		/// created are skipped.
		/// </summary>
		private void UpdateMicComboBoxesGIST()
		{
			bool bEnabled = true;

			//Disable micsettings if GIST is active
			if (BRABETIX.EATLUIMode.GIST == (BRABETIX.EATLUIMode)ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Value )
			{
					bEnabled = false;
			}

			//refresh window
			if (m_ComboObjectives != null )
			{
				m_ComboObjectives.Enabled = bEnabled;
			}
			if (m_ComboMagnification != null )
			{
				m_ComboMagnification.Enabled = bEnabled;
			}
			if (m_ComboPortMagnification != null )
			{
				m_ComboPortMagnification.Enabled = bEnabled;
			}
			if (m_ObjScanDepEnabler != null)
			{
				m_ObjScanDepEnabler.SetAdditionalEnableState(bEnabled);
			}
			if (m_MagScanDepEnabler != null)
			{
				m_MagScanDepEnabler.SetAdditionalEnableState(bEnabled);
			}
			if (m_PortMagScanDepEnabler != null)
			{
				m_PortMagScanDepEnabler.SetAdditionalEnableState(bEnabled);
			}
		}
	}
}
