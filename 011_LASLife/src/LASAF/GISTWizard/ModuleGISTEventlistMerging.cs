/*
 * Shows which of the currently selected experiment tree elements are GIST event lists and merges
 * them into one new event list. The constructor registers an observer on the current GIST step and
 * on both tree-selection entries. Whenever one of them changes while the step is event list
 * detection, UpdateEventListSelection rebuilds the list view and m_aMergingIDs. The merge button
 * reads that ID list, creates a new event list modelled on the first entry, and merges every entry
 * into it, the first one included. On any failure the half-built list is deleted and the error is
 * shown in a message box.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;


using VelmeTro.GUI;

using CommonDataStructures;

using SoftwarePatterns;
using GUISubject;
using HWServerConnection;
using TaldeVel;
using ResLibrary;

#pragma warning disable 1591

namespace LASAF.GISTWizard
{
	public class ModuleGISTEventlistMerging : GISTEventlistMerging
	{
		#region Properties

		public LMSControlPanel Panel
		{
			get
			{
				return this.PanelEventlistMerging;
			}
		}
		#endregion

		#region Fields

		private IObserver observer;

		private bool disposed;
		/// <summary>
		/// Default base name. It fills the text box at construction and again when the box is empty
		/// at merge time.
		/// </summary>
		private string m_sEventName = "merged_eventlist";

		/// <summary>
		/// Element IDs of the selected event lists, kept index-aligned with the list view items.
		/// UpdateEventListSelection rebuilds it and ButtonMerging_Click reads it.
		/// </summary>
		private ArrayList m_aMergingIDs;
		#endregion

		#region Construction and destruction
		
		public ModuleGISTEventlistMerging()
		{
			this.PanelEventlistMerging.LinkHelp("ModuleGISTEventlistMerging.html");
			this.ListViewEventlist.Items.Clear();
			this.ListViewEventlist.Columns[0].Text = ResObj.Instance.GetString("ID_GIST_SelectedEventlists");
			this.m_aMergingIDs = new ArrayList();
			
			this.TextBoxEventlistName.Text = this.m_sEventName;

			this.observer = SubjectManager.CreateObserver("ModuleGISTEventlistMerging");
			this.observer.UpdateEvent += new ObserverUpdateHandler(this.OnUpdateObserver);
			this.observer.Register(ServerStateNode_Root.Instance.Acquire.GIST.CurrentGISTStep);
			this.observer.Register(ExpTreeSubjectNode.Instance.SelectedElementID);
			this.observer.Register(ExpTreeSubjectNode.Instance.SelectedElementIDs);

			this.RegisterEvents();
			// Initial fill, so the panel matches the selection before the first observer
			// notification arrives.
			this.UpdateEventListSelection();

			this.SetControlNamesFromResLibrary();
		}
		protected override void Dispose( bool disposing )
		{
			// The disposed flag makes sure the observer is disposed at most once, while
			// base.Dispose is still called every time.
			if (!this.disposed)
			{
				if (disposing)
				{
					if (this.observer != null)
					{
						this.observer.Dispose();
					}
				}
				this.disposed = true;
			}

			base.Dispose( disposing );
		}

		#endregion

		private void OnUpdateObserver(object sender, EventArgs e)
		{
			if (this.observer.HasEntryChanged(ExpTreeSubjectNode.Instance.SelectedElementID) || 
				this.observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.GIST.CurrentGISTStep) || 
				this.observer.HasEntryChanged(ExpTreeSubjectNode.Instance.SelectedElementIDs))
			{
				// Changes in other GIST steps are ignored, so the list keeps its last contents
				// until the step is event list detection again.
				if (ServerStateNode_Root.Instance.Acquire.GIST.CurrentGISTStep.Value == (int)BRABETIX.EGIST_Step.GISTEventListDetection)
				{
					this.UpdateEventListSelection();
				}
			}
		}

		#region Implementation

		protected void RegisterEvents() 
		{
			TextBoxEventlistName.TextSubmitted += new EventHandler(this.TextBoxEventlistName_TextSubmitted);
			this.ButtonMerging.Click += new EventHandler(this.ButtonMerging_Click);
		}

		private void TextBoxEventlistName_TextSubmitted(object sender, EventArgs e)
		{
			
		}

		private void ButtonMerging_Click(object sender, EventArgs e)
		{
			TaldeVel.DMGISTEventList new_event_list = null;
			try
			{
				this.Cursor = Cursors.WaitCursor;
				if (this.TextBoxEventlistName.Text.Length == 0)
				{
					this.TextBoxEventlistName.Text = this.m_sEventName;
				}

				TaldeVel.DMGISTEventList firstEventList = null;
				foreach (int elementID in this.m_aMergingIDs)
				{
					// An ID that does not resolve to a DMGISTEventList aborts the whole merge
					// through the catch block.
					TaldeVel.DMGISTEventList gsdEventList = GUISubject.DataManager.Instance.Factory.GetElement(elementID) as TaldeVel.DMGISTEventList;
					if (gsdEventList == null)
					{
						throw (new System.Exception("DMGISTEventList is null for " + elementID));
					}

					// Only the first list is used as the template for the new list: its parent,
					// its reset description and its memory size. For example, with selected IDs 5,
					// 8 and 9, the new list is built from 5, and then 5, 8 and 9 are merged into
					// it in that order.
					if (firstEventList == null)
					{
						firstEventList = gsdEventList;
						string sBaseName = TaldeVel.DMGISTEventList.getNewEventListBaseName(firstEventList.GetParentElement(), this.TextBoxEventlistName.Text);
						TaldeVel.DMGISTEventListDescription oGSDEventListDescription = firstEventList.GetGISTEventListDescription();
						oGSDEventListDescription.resetForMerging();

						new_event_list = TaldeVel.DMGISTEventList.CreateNewGISTEventList(sBaseName, 
							"",
							oGSDEventListDescription,
							firstEventList.GetMemorySize(),
							firstEventList.GetParentElement().GetElementID());
					}

					if (new_event_list == null)
					{
						throw (new System.Exception("New merged GSD Event List creation failed!"));
					}

					// Every source is checked against the new list before it is merged. A mismatch
					// throws, and the catch deletes the partly merged list so that no partial
					// result is left behind.
					if (new_event_list.isMergeable(gsdEventList) == false)
					{
						throw (new System.Exception("GSD EventList are different! \nMergeing is not possible."));
					}

					new_event_list.Merge(gsdEventList);
				}
			}
			catch (System.Exception e1)
			{
				// Stays null when the failure happened before or during creation, so there is
				// nothing to delete.
				if (new_event_list != null)
				{
					new_event_list.Delete();
					new_event_list = null;
				}
				SoftwarePatterns.DebugSystem.Trace(e1.ToString());
				System.Console.WriteLine("Exception :" + e1.Message);
				RALVONOMessageBox.Show(e1.Message, ResObj.Instance.GetString("ID_GIST_GSD") + " " + ResObj.Instance.GetString("ID_GIST_EventlistMerging"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				// Runs on success and on failure, so the wait cursor never stays on.
				this.Cursor = Cursors.Default;
			}
		}

		protected void UpdateEventListSelection() 
		{
			TaldeVel.DMObject element = null;
			this.ListViewEventlist.Items.Clear();
			this.m_aMergingIDs.Clear();
			// Both controls are disabled first. If a DMException interrupts the loop, the enabling
			// lines are skipped and both stay disabled.
			this.PanelEventlistMerging.Enabled = false;
			this.ButtonMerging.Enabled = false;

			try
			{
				int[] elementIds = ExpTreeSubjectNode.Instance.SelectedElementIDs.Get();
				for (int i = 0; i < elementIds.Length; i++)
				{
					element = GUISubject.DataManager.Instance.Factory.GetElement(elementIds[i]);
					// Elements that are not event lists are skipped without an entry, which keeps
					// item index and m_aMergingIDs index in step.
					if (element != null && element is TaldeVel.DMGISTEventList)
					{
						TaldeVel.DMGISTEventList oEventList = null;

						oEventList = element as TaldeVel.DMGISTEventList;			

						this.ListViewEventlist.Items.Add(oEventList.Name);
						this.m_aMergingIDs.Add(elementIds[i]);
					}
				}

				this.ListViewEventlist.Invalidate();
				this.ListViewEventlist.Update();

				// With one event list selected, the panel is enabled but the button is not. With
				// none selected, both are disabled.
				this.PanelEventlistMerging.Enabled = this.m_aMergingIDs.Count > 0;
				this.ButtonMerging.Enabled = this.m_aMergingIDs.Count >= 2;


			}
			catch(TaldeVel.DMException	dmException)
			{
				SoftwarePatterns.DebugTracer dmTracer = new SoftwarePatterns.DebugTracer();
				dmTracer.Write(dmException);
				dmTracer.Trace();
			}
			
		}

		protected void SetControlNamesFromResLibrary() 
		{
			PanelEventlistMerging.Text		= ResObj.Instance.GetString("ID_GIST_EventlistMerging");
			ListViewEventlist.Text			= ResObj.Instance.GetString("ID_GIST_SelectedEventlists");
			LabelEventlistName.Text			= ResObj.Instance.GetString("ID_GIST_EventlistBaseName");
			ButtonMerging.Text				= ResObj.Instance.GetString("ID_GIST_Merge");
		}

		#endregion
	}
}

#pragma warning restore
