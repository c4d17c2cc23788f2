/*
 * Hosts the post-process settings panel: three check boxes for flipping X, flipping Y and swapping
 * axes, a progress bar, and Preview and Apply buttons. The panel observes two shared subject
 * entries. Progress changes move the bar, and selection changes in the experiment tree decide
 * whether the buttons are enabled. Either button turns the check box states and the collection
 * behind the current selection into a tile-scan merge command and runs it. The entry that receives
 * the command's result must be supplied through CurrentPreviewImageID, because Merge hands that
 * field to the command unchanged.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using SoftwarePatterns;
using GUISubject;

#region VelmeTro GUI
using VelmeTro.GUI;
#endregion  VelmeTro GUI



namespace LASLife.WPSWizard
{
	public class ModuleWPSPostProcess : LMSControlPanel
	{
		//Subject manager
		private IObserver m_Observer = null;

		/// <summary>
		/// Entry passed to the merge command as its ResultEntry, and set only through the
		/// write-only property below.
		/// </summary>
		public ITSubjectEntry<int> m_CurrentPreviewImageID;

		#region UIControls
		LMSButton BtnPreview = new LMSButton();
		LMSButton BtnApply = new LMSButton();
		
		LMSCheckBox CheckFlipX = new LMSCheckBox();
		LMSCheckBox CheckFlipY = new LMSCheckBox();
		LMSCheckBox CheckSwapAxis = new LMSCheckBox();

		RALVONOProgressBar ProgressBar = new RALVONOProgressBar();
		#endregion
		public ITSubjectEntry<int> CurrentPreviewImageID
		{
			set	{m_CurrentPreviewImageID = value;}
		}

		public ModuleWPSPostProcess()
		{
			LinkHelp(GUISubject.GUISubjectNode.Instance.HelpURL,"DLG_wpa_postprocess_post_process_settings.html");
			this.CaptionLine = true;
			this.Text = "Post process Settings";

			// One observer watches both entries, and OnUpdateObserver uses HasEntryChanged to tell
			// which one fired.
			m_Observer = SubjectManager.CreateObserver("ModuleWPSPostProcess");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(GUISubject.GUISubjectNode.Instance.Progress);	
			m_Observer.Register(ExpTreeSubjectNode.Instance.SelectedElementID);	

			// The controls must exist before EnableButtons runs, because it sets their Enabled
			// flags.
			this.CreateControls();
			this.EnableButtons();

		}
		// ctor


		private void OnUpdateObserver(object sender, System.EventArgs e)
		{
			// Updates that arrive while the panel is hidden are ignored.
			if(this.Visible && m_Observer.HasEntryChanged(GUISubject.GUISubjectNode.Instance.Progress) )
			{
				// Progress is scaled from a fraction to percent, so 0.42 becomes 42.
				ProgressBar.Value = (int)(100 * GUISubject.GUISubjectNode.Instance.Progress.Value );
				// A value of 99 or more counts as finished and resets the bar, so 0.995 gives 99
				// after the cast truncates 99.5, and the bar shows 0.
				if(ProgressBar.Value >= 99) 
					ProgressBar.Value = 0;				
			}

			if(this.Visible && m_Observer.HasEntryChanged(ExpTreeSubjectNode.Instance.SelectedElementID) )
			{
				EnableButtons();
			};
		
		}
		private void EnableButtons()
		{
			CommonDataStructures.DCNode node = CommonDataStructures.ExperimentManager.Instance.GetNode(ExpTreeSubjectNode.Instance.SelectedElementID.Value);

			
			// Both buttons are enabled only when the selected node exists and its data element is
			// a DMCollection, and they are disabled otherwise.
			if((node != null) && (node.GetDataContainerElement() is TaldeVel.DMCollection)	)		
			{
				this.BtnApply.Enabled = true;
				this.BtnPreview.Enabled = true;
			}

			else
			{
				this.BtnApply.Enabled = false;
				this.BtnPreview.Enabled = false;
			}
		}

		protected override void Dispose(bool disposing) 
		{
			// The observer is released and cleared before base disposal, so a second Dispose call
			// skips it.
			if (m_Observer != null)
			{
				m_Observer.Dispose();
				m_Observer = null;
			}
			base.Dispose(disposing); 
		}
		// Dispose

		void CreateControls()
		{
			// Layout: the check boxes sit in one row at y = 35, each 5 px right of the previous
			// one. The progress bar follows 10 px right, matching the row's top and height, and
			// the buttons go 10 px below the row.
			CheckFlipX.Location  = new Point(10,35);
			CheckFlipX.Width =60;
			CheckFlipX.Text = "FlipX";
			CheckFlipX.CheckedChanged += new System.EventHandler(this.CheckFlipX_CheckedChanged);

			CheckFlipY.Location =new Point(CheckFlipX.Right + 5,35);
			CheckFlipY.Width =60;
			CheckFlipY.Text = "FlipY";
			CheckFlipY.CheckedChanged += new System.EventHandler(this.CheckFlipY_CheckedChanged);

			CheckSwapAxis.Location =new Point(CheckFlipY.Right + 5,35);
			CheckSwapAxis.Width =80;
			CheckSwapAxis.Text = "Swap XY";
			CheckSwapAxis.CheckedChanged += new System.EventHandler(this.CheckSwapAxis_CheckedChanged);

			ProgressBar.Left = CheckSwapAxis.Right + 10   ;
			ProgressBar.Top = CheckSwapAxis.Top ;
			ProgressBar.Width = 240 ;
			ProgressBar.Height = CheckSwapAxis.Height;

			BtnPreview.Location = new Point(10,CheckFlipY.Bottom + 10);
			BtnPreview.FixButtonSize = ButtonSize.Wide; 
			BtnPreview.Text = "Preview";
			BtnPreview.Click +=new EventHandler(BtnPreview_Click);

			BtnApply.Location = new Point(BtnPreview.Right + 10, CheckFlipY.Bottom + 10);
			BtnApply.FixButtonSize = ButtonSize.Wide; 
			BtnApply.Text = "Apply";
			BtnApply.Click +=new EventHandler(BtnApply_Click);


			Controls.Add(this.CheckFlipX);
			Controls.Add(this.CheckFlipY);
			Controls.Add(this.CheckSwapAxis);
			Controls.Add(this.BtnPreview);
			Controls.Add(this.BtnApply);
			Controls.Add(this.ProgressBar);

			// The panel size is derived from the rightmost control, the progress bar, and the
			// lowest control, the Apply button.
			this.Size = new System.Drawing.Size(ProgressBar.Right + 1, BtnApply.Bottom + 10);
		}

		#region Siebscript
		private void CheckSwapAxis_CheckedChanged(object sender, System.EventArgs e)
		{
		}

		private void CheckFlipY_CheckedChanged(object sender, System.EventArgs e)
		{
		}

		private void CheckFlipX_CheckedChanged(object sender, System.EventArgs e)
		{
		}

		

		private void BtnPreview_Click(object sender, System.EventArgs e)
		{
			
			this.Merge(true);

		}

		private void BtnApply_Click(object sender, System.EventArgs e)
		{
			this.Merge(false);
		}

		/// <summary>
		/// The preview flag only selects the command's target.
		/// </summary>
		private void Merge(bool bPreview)
		{
			try
			{
				int selID = ExpTreeSubjectNode.Instance.SelectedElementID.Get();
				TaldeVel.DMObject obj = DataManager.Instance.Factory.GetElement(selID);

				//select collection
				TaldeVel.DMCollection collection = obj as TaldeVel.DMCollection;
				
				// If the selection is not a collection itself, its parent is tried. Otherwise an
				// exception is thrown, which the catch below turns into a message box.
				if(collection==null)
				{
					collection =  obj.GetParentElement() as TaldeVel.DMCollection;

					if(collection == null)
						throw new System.Exception("Please select a collection");
				}
		
				LASLife.Commands.Command_TileScanMerge cmdMerge = new LASLife.Commands.Command_TileScanMerge();
				cmdMerge.CollectionID = collection.ElementID;
				cmdMerge.FlipX = this.CheckFlipX.Checked;
				cmdMerge.FlipY = this.CheckFlipY.Checked;

				// Apply writes into the collection's parent element, while preview passes target
				// ID 0.
				cmdMerge.TargetID = (bPreview == false) ? collection.GetParentElement().ElementID : 0;

				cmdMerge.SwapXY = this.CheckSwapAxis.Checked;
				cmdMerge.ResultEntry = this.m_CurrentPreviewImageID;


				cmdMerge.Do();
			}


			catch (System.Exception eNext)
			{
				// Any failure is traced and shown to the user, and it is not rethrown.
				DebugTracer dbg = new DebugTracer();
				dbg.Write(eNext);
				dbg.Trace();

				RALVONOMessageBox.Show(eNext.Message);
			}
		}

		private void ResizeControls()
		{
		}
		#endregion

	}
	// ModuleWPSPostProcess
}
// namespace LASLife.WPSWizard
