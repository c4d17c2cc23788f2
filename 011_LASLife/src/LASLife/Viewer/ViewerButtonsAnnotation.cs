using System;
using System.Drawing;
using System.Windows.Forms;

using SubjectNode = LASLife.Viewer.ViewerControlMultiple.SubjectNode;
using SoftwarePatterns;
using CommonDataStructures.ROIs;

namespace LASLife.Viewer
{
	/// <summary>
	/// Toolbar panel with a toggle button that switches the viewer to the annotation ROI set.
	/// </summary>
	public class ViewerButtonsAnnotation : VelmeTro.Drawing.LMSBufferedPanel
	{
		protected VelmeTro.GUI.LMSToolBar m_ToolBar;		/// Toolbar
		protected VelmeTro.SubControls.ToolBarBtn BtnAnn;	/// Toolbarbutton
		
        #region state and observer variables
        protected IObserver m_Observer;                             /// Observer
        protected SubjectNode m_AnnSubject;                         /// Subject that is observed
        private ulong m_OldROISetID;                                // ROI set that was active before switching to the annotation set
        #endregion state and observer variables
        protected ToolTip m_ToolTip;
        protected string m_HoverMessage;

		public ViewerButtonsAnnotation(SubjectNode subjectNode)
		{
			m_HoverMessage = ResLibrary.ResObj.Instance.GetString("ID_Viewer_AnnButton_MouseOver");
			
			m_AnnSubject = subjectNode;
			ulong startSetID = m_AnnSubject.CurrentROISetID.Get();
			if (startSetID != ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_Annotation).ID)
			{
				m_OldROISetID = startSetID;
			}

            m_ToolBar = new VelmeTro.GUI.LMSToolBar();
			// OnToolBarClicked is hooked both to the toolbar's ButtonClick and to the button's
			// Click. A single press may therefore run it twice, which the saved-set check at
			// switch-on keeps harmless.
			m_ToolBar.ButtonClick += new EventHandler(OnToolBarClicked);
			this.Controls.Add(m_ToolBar);

            CreateObserver();
			CreateToolBarButtons();
			
			// Set panel width
			this.Width = 40;
			
		}

        /// <summary>
        /// Create observer (from SubjectManager), create link to observer
        /// </summary>
        private void CreateObserver()
        {
            m_Observer = SubjectManager.CreateObserver("ViewerButtonsAnnotation");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            // Registers only the current ROI set entry, so OnUpdateObserver reacts to changes of
            // that entry alone.
            m_Observer.Register(m_AnnSubject.CurrentROISetID);
        }
		
		#region Dispose
		
		protected override void Dispose(bool disposing) 
		{
			// The observer is detached after the base dispose. Its handler is removed before
			// disposing, so no update reaches a disposed panel.
			base.Dispose(disposing);
			
			if (m_Observer != null)
			{
                m_Observer.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);
                m_Observer.Dispose();
                m_Observer = null;
			}
		}
		#endregion Dispose
		
		#region EventHandlers

        private void OnUpdateObserver(object sender, System.EventArgs e)
        {
            // check whether the current ROI set for annotations has changed
            if (m_Observer.HasEntryChanged(m_AnnSubject.CurrentROISetID))
            {
                ROISet annoROISet = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_Annotation);
                // Runs only when the observed entry changed, so the button mirrors a set switch
                // made elsewhere as well as one made here. Checked only while the annotation set
                // is the current one.
                if (m_AnnSubject.CurrentROISetID.Get() == annoROISet.ID)
                {
                    // the annotation ROI set is active
                    this.BtnAnn.CheckState = true;
                }
                else
                {
                    // another ROI set is active
                    this.BtnAnn.CheckState = false;
                    m_OldROISetID = m_AnnSubject.CurrentROISetID.Get();
                }
            }
        }

		private void OnToolBarClicked(object sender, EventArgs e)
		{
            // set the ROI set state to the annotations and update, or back to the correct ROI set (whichever it was before)
            if (!BtnAnn.CheckState) // in this case the button was switched back
            {
                // Returns to the set that was active before the annotation set. SubjectManager.Update then
                // notifies the observers, this panel's OnUpdateObserver included.
                m_AnnSubject.CurrentROISetID.Set(m_OldROISetID);
                SubjectManager.Update();
            }
            else
            {
                ROISet annoSet = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_Annotation);
                ulong currentSetID = m_AnnSubject.CurrentROISetID.Get();
                if (currentSetID != annoSet.ID)
                {
                    // Remembers the previous set only when it is not the annotation set. A second
                    // switch-on while annotations are already active keeps the earlier set to
                    // return to.
                    m_OldROISetID = currentSetID;
                }

                m_AnnSubject.CurrentROISetID.Set(annoSet.ID);
                SubjectManager.Update();
            }
		}
		#endregion EventHandlers
		#region Helpers
	

		/// <summary>
		/// Set the size of the outer wrapper by the calculated toolbar dimensions.
		/// </summary>
		protected void SetToolBarSize()
		{
			m_ToolBar.Rows = m_ToolBar.Buttons.Count;
			m_ToolBar.Columns = 1;
            // Each button takes a 37 px square in a single column. For example, one button gives a
            // 37 x 37 toolbar and a panel of that height, 40 px wide.
            m_ToolBar.Size = new Size(37, m_ToolBar.Buttons.Count * 37);

            // set the width and height of controls that contain the toolbars
            this.Size = new Size(this.Width, m_ToolBar.Height);
		}
		
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// Every resize resets the height to the toolbar height, so only the width can be
			// changed from outside.
			SetToolBarSize();
		}
		
		#endregion Helpers
		
		#region Toolbar
		
		/// <summary>
		/// Create the toolbar on the left using the predefined icon and tooltip IDs.
		/// </summary>
		private void CreateToolBarButtons()
		{
			BtnAnn = new VelmeTro.SubControls.ToolBarBtn();
            BtnAnn.CheckState = false;
		    BtnAnn.Font = new Font(VelmeTro.General.FontHelper.FontName, 8);
			BtnAnn.ForeColor = Color.FromArgb(0xff,0xff,0xff);
			BtnAnn.Image = ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_ShowAnnotation");
			BtnAnn.DisabledImage = ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_ShowAnnotation_Disabled");
			BtnAnn.MouseHover += new EventHandler(BtnAnn_MouseHover);
			BtnAnn.Name = "BtnAnn"; 
            // A check button: it keeps its state (on while the annotation set is current), which
            // OnToolBarClicked reads.
            BtnAnn.Style = VelmeTro.SubControls.ToolBarBtnStyle.CheckBox;
			BtnAnn.Click += new EventHandler(OnToolBarClicked);
			
			m_ToolBar.Buttons.Add(BtnAnn);
            BtnAnn.CheckState = false;

			m_ToolTip = new ToolTip();
			m_ToolTip.AutoPopDelay = 5000;
			m_ToolTip.InitialDelay = 300;
			m_ToolTip.ReshowDelay = 500;
			// Force the ToolTip text to be displayed whether or not the form is active.
			m_ToolTip.ShowAlways = true;

			SetToolBarSize();
		}
		
		#endregion Toolbar
        						
		private void BtnAnn_MouseHover(object sender, EventArgs e)
		{
			if (m_ToolTip != null)
			{
				// An empty resource string turns the tooltip off instead of showing an empty tip.
				if (m_HoverMessage.Length > 0)
				{
					m_ToolTip.Active = true;
					// Buttons[0] is BtnAnn, the only button added.
					m_ToolTip.SetToolTip(m_ToolBar.Buttons[0], m_HoverMessage);
				}
				else
				{
					m_ToolTip.Active = false;
				}
			}
		}

	}
}
