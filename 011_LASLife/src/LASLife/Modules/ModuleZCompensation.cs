/*
 * Shows the server's confocal stack intensity compensation state as a list of Z points and a list
 * of modes, and sends scanner commands when the panel's buttons are pressed. One observer watches
 * the compensation node and its mode, availability and mode-list entries. Each notification
 * rebuilds both lists, and the panel closes once availability turns false. The name and Z-position
 * entries of each point are also registered, and m_PointEntryList remembers them so they can be
 * unregistered before the next rebuild and on dispose. The point buttons turn the selected row's
 * name back into a Z position, and choosing a combo row writes that mode back to the server.
 */
using System;
using System.Collections;
using SoftwarePatterns;
using HWServerConnection;
using VelmeTro.GUI;
namespace LASLife.Modules
{
	/// <summary>
	/// Control panel for the Z-compensation of the stack intensity.
	/// </summary>
	public class ModuleZCompensation : LMSControlPanel
	{
		private IObserver			m_Observer;
		private ZCompensationControl m_Control;
		/// <summary>
		/// Point nodes whose PosName and ZPosition entries are currently registered on m_Observer;
		/// RegisterPointEntries refills it and Dispose unregisters from it.
		/// </summary>
		private ArrayList			m_PointEntryList = new ArrayList();

		public ModuleZCompensation()
		{
			
			m_Observer = SubjectManager.CreateObserver("ModuleZCompensation");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.StackIntensityCompensation);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.StackIntensityCompensation.CurrentMode);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.StackIntensityCompensation.CanDo);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.StackIntensityCompensation.ModeList);

			// CreateControls must come before the list updates and SetSize, since those fill and
			// measure m_Control.
			InitControl();
			CreateControls();
			UpdatePointList();
			UpdateModeList();
			//apply settings
			SetSize();
		}

		#region Init/Create/Resize
		
		protected void InitControl()
		{			
			this.Text = "Z-Compensation";
			this.Name = "ModuleZCompensation";
		}
		
		protected void CreateControls()
		{	
			m_Control								 = new ZCompensationControl();
			m_Control.Location = new System.Drawing.Point(10, 25);
			m_Control.ralvonoButtonAdd.Click			+= new System.EventHandler(this.lmsButtonAdd_Click);
			m_Control.ralvonoButtonMoveTo.Click			+= new System.EventHandler(this.lmsButtonMoveTo_Click);
			m_Control.ralvonoButtonRemove.Click			+= new System.EventHandler(this.lmsButtonRemove_Click);
			m_Control.ralvonoButtonRemoveAll.Click		+= new System.EventHandler(this.lmsButtonRemoveAll_Click);
			m_Control.ralvonoButtonRestore.Click		+= new System.EventHandler(this.lmsButtonRestore_Click);
			m_Control.ralvonoComboBox1.SelectedIndexChanged		+= new System.EventHandler(this.lmsComboBox1_SelectedIndexChanged);

			this.Controls.Add(m_Control);
		}


		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize (e);
		
			// While m_bDoAnimation is set, the base class's sizing is left alone; otherwise the
			// panel snaps back to fit m_Control.
			if (!m_bDoAnimation)
				SetSize();
		}

		private void SetSize()
		{
			m_Control.Location = new System.Drawing.Point(10, 25);

			// The 20 matches the 10-pixel left offset on both sides. The height is only forced
			// while the panel is open, so a collapsed panel keeps its size; e.g. a control 200
			// high at Y 25 gives Bottom 225 and height 233.
			this.Width = (int)m_Control.Width + 20;
			if ((this.Height != (int)m_Control.Bottom + 8) && (this.PanelState == ControlPanelState.Open))
				this.Height = (int)m_Control.Bottom + 8;
		}

		#endregion

		#region ObserverUpdates
		void OnUpdateObserver(object sender, System.EventArgs e)
		{
			// deactivate module, hardware is not available any longer
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.StackIntensityCompensation.CanDo) && !(bool)ServerStateNode_Root.Instance.Confocal.StackIntensityCompensation.CanDo.Get())
				this.SendCloseEvent();

			// After a close request these still run, but both return at once because CanDo is
			// false.
			UpdatePointList();
			UpdateModeList();
		}
		#endregion

		#region GetPointEntriesAndPointList

		private void RegisterPointEntries()
		{
			// Old registrations go first, so points deleted on the server are no longer observed.
			foreach(ServerStateNode_StackIntensityCompensationPoint pointNode in m_PointEntryList)
			{
				m_Observer.UnRegister(pointNode.PosName);
				m_Observer.UnRegister(pointNode.ZPosition);
			}
			m_PointEntryList.Clear();

			foreach(ServerStateNode_StackIntensityCompensationPoint pointNode in ServerStateNode_Root.Instance.Confocal.StackIntensityCompensation)
			{			
				m_Observer.Register(pointNode.PosName);
				m_Observer.Register(pointNode.ZPosition);

				m_PointEntryList.Add(pointNode);
			}
		}

		// Update the point list
		private void UpdatePointList()
		{
			// When CanDo is false, the list keeps its previous rows and registrations.
			bool bCanDo = (bool)ServerStateNode_Root.Instance.Confocal.StackIntensityCompensation.CanDo.Get();
			
			if(bCanDo)
			{
				RegisterPointEntries();

				// Rows hold only the names, in server order; GetZPosition maps a name back to its
				// node.
				m_Control.ralvonoCheckedListBoxPoints.Items.Clear();
				foreach(ServerStateNode_StackIntensityCompensationPoint pointNode in m_PointEntryList)
				{
					string strPosName = (string)pointNode.PosName.Get();
					m_Control.ralvonoCheckedListBoxPoints.Items.Add(strPosName);
				}
			}
		}

		// Update the mode list
		private void UpdateModeList()
		{
			bool bCanDo = (bool)ServerStateNode_Root.Instance.Confocal.StackIntensityCompensation.CanDo.Get();
			
			if(bCanDo)
			{
				m_Control.ralvonoComboBox1.Items.Clear();
				int nCurrentMode = (int)ServerStateNode_Root.Instance.Confocal.StackIntensityCompensation.CurrentMode.Get();
				int nList = 0;
				int nSelectedIndex = 0;
				// nSelectedIndex ends on the last row whose mode equals the current mode, or stays
				// 0 if none matches; e.g. modes 3, 5, 7 with current 5 select row 1.
				foreach(ServerStateNode_StackIntensityCompensationMode modeNode in ServerStateNode_Root.Instance.Confocal.StackIntensityCompensation.ModeList)
				{
					string strModeName	= (string)modeNode.ModeName.Get();
					m_Control.ralvonoComboBox1.Items.Add(strModeName);
					nCurrentMode = (int)ServerStateNode_Root.Instance.Confocal.StackIntensityCompensation.CurrentMode.Get();
					int nThisMode = (int)modeNode.Mode.Get();
					if(nThisMode == nCurrentMode)
						nSelectedIndex = nList;
					nList++;
				}

				// An empty mode list gets a placeholder row, so Items[nSelectedIndex] below always
				// exists.
				if(nList == 0)
				{
					m_Control.ralvonoComboBox1.Items.Add("No Compensation");
					nSelectedIndex = 0;
				}

				m_Control.ralvonoComboBox1.SelectedIndexWithoutEvent = nSelectedIndex;
				m_Control.ralvonoComboBox1.Text = (string)m_Control.ralvonoComboBox1.Items[nSelectedIndex];
			}
		}

		// Get the selected ZPosition
		private bool GetZPosition(out int pos)
		{
			// Returns false with pos 0 when no row is selected or no server point has the selected
			// name. With duplicate names, the first matching node wins.
			bool bReturn = false;
			pos = 0;
			if((m_Control.ralvonoCheckedListBoxPoints.SelectedIndex >= 0)
				&& (m_Control.ralvonoCheckedListBoxPoints.SelectedIndex < m_Control.ralvonoCheckedListBoxPoints.Items.Count))
			{
				string posName = (string)m_Control.ralvonoCheckedListBoxPoints.Items[m_Control.ralvonoCheckedListBoxPoints.SelectedIndex];
				foreach(ServerStateNode_StackIntensityCompensationPoint pointNode in ServerStateNode_Root.Instance.Confocal.StackIntensityCompensation)
				{			
					string strPosName = (string)pointNode.PosName.Get();
					if(posName.CompareTo(strPosName) == 0)
					{
						bReturn = true;
						pos = (int)pointNode.ZPosition.Get();
						break;
					}
				}
			}
			return bReturn;
		}

		#endregion

		#region Local.Widget.Event.Handlers

		private void lmsButtonAdd_Click(object sender, System.EventArgs e)
		{
			Add();
		}

		private void lmsButtonMoveTo_Click(object sender, System.EventArgs e)
		{
			MoveTo();		
		}

		private void lmsButtonRemove_Click(object sender, System.EventArgs e)
		{
			Remove();
		}

		private void lmsButtonRemoveAll_Click(object sender, System.EventArgs e)
		{
			RemoveAll();
		}

		private void lmsButtonRestore_Click(object sender, System.EventArgs e)
		{
			Restore();
		}

		#endregion

		#region WidgetActions

		private void Add()
		{
			CommandScanner_AddIntensityCompensationInterpolationPoint cmd = new CommandScanner_AddIntensityCompensationInterpolationPoint();
			// Every action here calls PostDo and then Do on a fresh command object.
			cmd.PostDo();
			cmd.Do();
		}

		private void MoveTo()
		{
			CommandScanner_ActivateIntensityCompensationPositions cmd = new CommandScanner_ActivateIntensityCompensationPositions();
			// MoveTo and Restore send the same command and differ only in this flag, 0 here and 1
			// in Restore.
			cmd.nWithAotfAndPMTSetting = 0;
			if(GetZPosition(out cmd.zPosition))
			{
				cmd.PostDo();
				cmd.Do();
			}
		}

		private void Remove()
		{	
			CommandScanner_RemoveIntensityCompensationInterpolationPointAt cmd = new CommandScanner_RemoveIntensityCompensationInterpolationPointAt();
			// Without a selected, known point, no command is sent.
			if(GetZPosition(out cmd.zPosition))
			{
				cmd.PostDo();
				cmd.Do();
			}
		}

		private void RemoveAll()
		{
			// Unlike Remove, this needs no selection.
			CommandScanner_RemoveAllIntensityCompensationInterpolationPoints cmd = new CommandScanner_RemoveAllIntensityCompensationInterpolationPoints();
			cmd.PostDo();
			cmd.Do();
		}

		private void Restore()
		{
			CommandScanner_ActivateIntensityCompensationPositions cmd = new CommandScanner_ActivateIntensityCompensationPositions();
			// Same command as MoveTo, with the flag set to 1.
			cmd.nWithAotfAndPMTSetting = 1;
			if(GetZPosition(out cmd.zPosition))
			{
				cmd.PostDo();
				cmd.Do();
			}
		}
		#endregion

		protected override void Dispose(bool disposing )
		{
			base.Dispose (disposing);
			// The point entries are unregistered before the observer itself is disposed.
			foreach(ServerStateNode_StackIntensityCompensationPoint pointNode in m_PointEntryList)
			{
				m_Observer.UnRegister(pointNode.PosName);
				m_Observer.UnRegister(pointNode.ZPosition);
			}
			if(m_Observer != null)
				m_Observer.Dispose();
		}
		#region eventhandler
		private void lmsComboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(m_Control.ralvonoComboBox1 != null)
			{
				// In each pass bFound is true only for the selected row, and only if its mode
				// differs from the current one. Reselecting the active mode writes nothing, and at
				// most one write happens before the break.
				bool bFound = true;
				int nList = 0;
				foreach(ServerStateNode_StackIntensityCompensationMode modeNode in ServerStateNode_Root.Instance.Confocal.StackIntensityCompensation.ModeList)
				{
					int nThisMode = (int)modeNode.Mode.Get();
					// The rows follow the mode list (UpdateModeList), so the mode of the selected
					// row is written when it differs from the current mode.
					bFound = (m_Control.ralvonoComboBox1.SelectedIndex == nList++);
					bFound &= (nThisMode != (int)ServerStateNode_Root.Instance.Confocal.StackIntensityCompensation.CurrentMode.Get());
					if(bFound)
					{
						ServerStateNode_Root.Instance.Confocal.StackIntensityCompensation.CurrentMode.Set(nThisMode);
						m_Observer.Update();
						break;
					}
				}
			}
		}
		#endregion

	}
}
