/*
 * Builds the viewer's ROI toolbar and links it to shared subject entries. UpdateButtons picks the
 * buttons to show from the current ROI set and image. Click handlers either write a ROI mode or
 * increment a command counter on the RoiButtons node, then call SubjectManager.Update.
 * OnUpdateObserver reacts when the image, the current or background set ID, the active sets or the
 * tracked set change: it checks the matching button or rebuilds the toolbar. The nested
 * SubjectNode class creates the entries that hold the mode and the counters.
 */
using System.Collections;
using System.Windows.Forms;
using System;
using CommonDataStructures.Attachments;
using CommonDataStructures;
using SoftwarePatterns;
using CommonDataStructures.ROIs;
using PeldaRa;
using VelmeTro.GUI;
using ChartControl;
using GUISubject;

namespace LASLife.Viewer
{
    /// <summary>
    /// Toolbar control built on LMSROIButtons, which supplies the button events, the Btn* buttons,
    /// the Add*Button helpers, m_ToolBar and the show/hide and sizing calls used here.
    /// </summary>
    public class ViewerButtonsROI : LMSROIButtons
    {
        #region "member variables"
        /// <summary>
        /// The RoiButtons child of the viewer node; it holds the ROI mode and the erase, group,
        /// ungroup and select-all counters.
        /// </summary>
        protected SubjectNode m_RoiButtonsSubjectNode;
        /// <summary>
        /// The viewer node whose current image, ROI set ID, background ROI set ID and active sets
        /// drive which buttons are shown.
        /// </summary>
        protected ViewerControl.SubjectNode m_ViewerSubject;
        /// <summary>
        /// ROI type of the set the toolbar was last built for. OnUpdateObserver compares against it
        /// to decide whether a change needs a rebuild; it starts as eNone.
        /// </summary>
        protected TaldeVel.EROIType m_LastROISetROIType = TaldeVel.EROIType.eNone;
        /// <summary>
        /// The ROI set whose SubjectEntry is registered with the observer. It is replaced only when
        /// CurrentROISetID changes, so it stays null until the first such change after
        /// construction.
        /// </summary>
        private ROISet m_CurrentROISet;

        /// <summary>
        /// Observer on the "ViewerButtonsChannel" channel; it is created last in the constructor
        /// and disposed in Dispose.
        /// </summary>
        private IObserver m_Observer;

        #endregion "member variables"

        #region "constructors, dispose"

        /// <summary>
        /// The order of steps matters. The subject fields must be set before the first
        /// UpdateButtons, which reads them. That first build runs before CreateObserver, so
        /// m_Observer is still null then, and m_CurrentROISet is null, so the ROI mode is not
        /// forced to edit or crosshair.
        /// </summary>
        public ViewerButtonsROI(ViewerControl.SubjectNode subjectNode)
        {

            m_RoiButtonsSubjectNode = subjectNode.RoiButtons;
            m_ViewerSubject = subjectNode;
            InstallROIButtonEvents();
            UpdateButtons();
            CreateObserver();
        }

		/// <summary>
		/// Disposes the observer before the base control, so no update can reach OnUpdateObserver
		/// while the toolbar is being torn down.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( m_Observer != null )
                m_Observer.Dispose();
 
            base.Dispose(disposing);
		}

        

        #endregion "constructors, dispose"

        #region "creator methods"

        /// <summary>
        /// Wires every base-class button event to its handler here. Each handler reads the button's
        /// CheckState or increments a counter, so these subscriptions must exist before the user
        /// can click anything.
        /// </summary>
        private void InstallROIButtonEvents()
        {
            EditBtnEvent += new BtnEventhandler(m_RoiButtons_EditBtnEvent);
            SelectAllBtnEvent += new BtnEventhandler(m_RoiButtons_SelectAllBtnEvent);
            EraseBtnEvent += new BtnEventhandler(m_RoiButtons_EraseBtnEvent);
            GroupBtnEvent += new BtnEventhandler(m_RoiButtons_GroupBtnEvent);
            UngroupBtnEvent += new BtnEventhandler(m_RoiButtons_UngroupBtnEvent);
            EllipsisBtnEvent += new BtnEventhandler(m_RoiButtons_EllipsisBtnEvent);
            RectBtnEvent += new BtnEventhandler(m_RoiButtons_RectBtnEvent);
            PointBtnEvent += new BtnEventhandler(m_RoiButtons_PointBtnEvent);
            LineBtnEvent += new BtnEventhandler(m_RoiButtons_LineBtnEvent);
            ScalebarBtnEvent += new BtnEventhandler(m_RoiButtons_ScalebarBtnEvent);
            RangeBtnEvent += new BtnEventhandler(m_RoiButtons_RangeBtnEvent);
            PolygonBtnEvent += new BtnEventhandler(m_RoiButtons_PolygonBtnEvent);
            PolylineBtnEvent += new BtnEventhandler(m_RoiButtons_PolylineBtnEvent);
            CrossHairBtnEvent += new BtnEventhandler(m_RoiButtons_CrossHairBtnEvent);
            
            ArrowBtnEvent += new BtnEventhandler(m_RoiButtons_ArrowBtnEvent);
            TextBtnEvent += new BtnEventhandler(m_RoiButtons_TextBtnEvent);
            AcceptBtnEvent += new BtnEventhandler(m_RoiButtons_AcceptBtnEvent);
            DateBtnEvent += new BtnEventhandler(m_RoiButtons_DateBtnEvent);
            DistanceBtnEvent += new BtnEventhandler(m_RoiButtons_DistanceBtnEvent);
            RestoreBtnEvent += new BtnEventhandler(m_RoiButtons_RestoreBtnEvent);
            // The counter button's event is routed to m_RoiButtons_CountBtnEvent, whose name
            // differs from the event's.
            CounterBtnEvent += new BtnEventhandler(m_RoiButtons_CountBtnEvent);
            
            
        }

        /// <summary>
        /// Registers the entries whose changes must reach OnUpdateObserver. These are the mode,
        /// three of the command counters, the set IDs, the active sets and the current image. The
        /// set's own SubjectEntry is registered later, in OnUpdateObserver.
        /// </summary>
        public void CreateObserver()
        {
            m_Observer = SubjectManager.CreateObserver("ViewerButtonsChannel");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

            m_Observer.Register(m_RoiButtonsSubjectNode.CurrentRoiAction);
            m_Observer.Register(m_RoiButtonsSubjectNode.EraseRoiCommand);
            m_Observer.Register(m_RoiButtonsSubjectNode.GroupRoiCommand);
            m_Observer.Register(m_RoiButtonsSubjectNode.UngroupRoiCommand);
            m_Observer.Register(m_ViewerSubject.CurrentROISetID);
            m_Observer.Register(m_ViewerSubject.CurrentBGROISetID);
            m_Observer.Register(m_ViewerSubject.ActiveROISets);

            m_Observer.Register(m_ViewerSubject.CurrentImageID);
        }

        #endregion "creator methods"

        #region "eventhandlers"

        /// <summary>
        /// Handles in order: an image change rebuilds the toolbar; otherwise a mode change checks
        /// the matching button. Next, a changed current set ID swaps which set entry is registered.
        /// Last, it decides whether the set changes need a rebuild. An image change can lead to a
        /// second rebuild in the reset step below.
        /// </summary>
        private void OnUpdateObserver(object sender, EventArgs e)
        {
            // select image --> reset buttons
            if (m_Observer.HasEntryChanged(m_ViewerSubject.CurrentImageID))
            {
                UpdateButtons();
            }

            else if (m_Observer.HasEntryChanged(m_RoiButtonsSubjectNode.CurrentRoiAction))
            {
                // Keeps the checked button in line with a mode set from elsewhere. Modes not
                // listed here, such as eCreateCrossHair, eCreateRange and eNone, fall to default
                // and leave the checked button unchanged.
                switch (m_RoiButtonsSubjectNode.CurrentRoiAction.Get())
                {
                    case LASLife.Viewer.Decorator.EViewerROIMode.eEdit:
                        SetButtonChecked(BtnRoiEdit);
                        break;

                    case LASLife.Viewer.Decorator.EViewerROIMode.eCreatePoint:
                        SetButtonChecked(BtnRoiPoint);
                        break;

                    case LASLife.Viewer.Decorator.EViewerROIMode.eCreateLine:
                        SetButtonChecked(BtnRoiLine);
                        break;

                    case LASLife.Viewer.Decorator.EViewerROIMode.eCreateScaleBar:
                        SetButtonChecked(BtnRoiScalebar);
                        break;

                    case LASLife.Viewer.Decorator.EViewerROIMode.eCreatePolyline:
                        SetButtonChecked(BtnRoiPolyline);
                        break;

                    case LASLife.Viewer.Decorator.EViewerROIMode.eCreatePolygon:
                        SetButtonChecked(BtnRoiPolygon);
                        break;

                    case LASLife.Viewer.Decorator.EViewerROIMode.eCreateEllipse:
                        SetButtonChecked(BtnRoiEllipsis);
                        break;

                    case LASLife.Viewer.Decorator.EViewerROIMode.eCreateRectangle:
                        SetButtonChecked(BtnRoiRect);
                        break;

                    case LASLife.Viewer.Decorator.EViewerROIMode.eCreateArrow:
                        SetButtonChecked(BtnAnnArrow);
                        break;

                    case LASLife.Viewer.Decorator.EViewerROIMode.eCreateText:
                        SetButtonChecked(BtnAnnText);
                        break;

                    case LASLife.Viewer.Decorator.EViewerROIMode.eCreateDate:
                        SetButtonChecked(BtnAnnDate);
                        break;

                    case LASLife.Viewer.Decorator.EViewerROIMode.eCreateDistanceLine:
                        SetButtonChecked(BtnAnnDistance);
                        break;

                    case LASLife.Viewer.Decorator.EViewerROIMode.eCreateCount:
                        SetButtonChecked(BtnAnnCounter);
                        break;

                    default:
                        break;
                }
            }


            bool reset = false;
   
            // change active roi set
            if(m_Observer.HasEntryChanged( m_ViewerSubject.CurrentROISetID ))            
            {
                // Unregisters the old set's entry before the lookup, so edits to a set that is no
                // longer current do not trigger a rebuild.
                if (m_CurrentROISet != null)
                    m_Observer.UnRegister(m_CurrentROISet.SubjectEntry);
                
                m_CurrentROISet = null;
                // An ID of 0 is treated as no current set and is never looked up; m_CurrentROISet
                // then stays null and no set entry is registered.
                ulong currentID = m_ViewerSubject.CurrentROISetID.Get();

                
                if (currentID != 0)
                    m_CurrentROISet = ROIRepository.Instance.GetROISet(currentID);
                
                // The repository may return null for an unknown ID; in that case no set entry is
                // registered.
                if(m_CurrentROISet != null)
                    m_Observer.Register(m_CurrentROISet.SubjectEntry);
            }


            // determine reset
            reset = false;
            // With no current set the type stays eNone. A rebuild for a changed background set or
            // active sets then happens only if the last built type was not eNone, or if the set ID
            // changed too.
            TaldeVel.EROIType type = TaldeVel.EROIType.eNone;

            if (m_CurrentROISet != null)
            {
                // Any change inside the tracked set counts as a relevant change, such as ROIs
                // added or removed.
                reset |= m_Observer.HasEntryChanged(m_CurrentROISet.SubjectEntry);
                type = m_CurrentROISet.ROIType;
            }
            // Relevant changes are combined with OR here. The AND below then narrows them to
            // changes that alter the toolbar layout.
            reset |= m_Observer.HasEntryChanged(m_ViewerSubject.CurrentROISetID);
            reset |= m_Observer.HasEntryChanged(m_ViewerSubject.ActiveROISets);
            reset |= m_Observer.HasEntryChanged(m_ViewerSubject.CurrentBGROISetID);

            // A reset needs a relevant change and either a different ROI type than the one the
            // toolbar was last built for or a switch to another set; other changes to a set of the
            // same type keep the current buttons and checked tool.
            reset &= type != m_LastROISetROIType || m_Observer.HasEntryChanged(m_ViewerSubject.CurrentROISetID);
            
            // reset buttons
            if(reset)
            {
                // Rebuilds the buttons, records the new set type in m_LastROISetROIType and resets
                // the checked tool.
                UpdateButtons();
            }
        }


        #region "toolbar"

        /// <summary>
        /// Each create/edit handler follows one pattern. A checked button publishes its mode;
        /// unchecking it publishes eNone. SubjectManager.Update is called right away so the change
        /// goes out at once, and OnUpdateObserver then sees CurrentRoiAction change.
        /// </summary>
        private void m_RoiButtons_EditBtnEvent(object sender, ROIButtonEventArgs e)
        {
            if (BtnRoiEdit.CheckState)
            {
                m_RoiButtonsSubjectNode.CurrentRoiAction.Set(LASLife.Viewer.Decorator.EViewerROIMode.eEdit);
                
            }

            else
            {
                m_RoiButtonsSubjectNode.CurrentRoiAction.Set(LASLife.Viewer.Decorator.EViewerROIMode.eNone);
            }
            SubjectManager.Update(m_Observer);
        }
        private void m_RoiButtons_EraseBtnEvent(object sender, ROIButtonEventArgs e)
        {
            
                        
            // Commands are sent as counters, not flags: each click writes a value different from
            // the last one, so every click registers as a change even when clicks repeat. In C#'s
            // default unchecked context, an increment past int.MaxValue wraps to int.MinValue,
            // which still differs.
            int eraseCommand = m_RoiButtonsSubjectNode.EraseRoiCommand.Get();
            eraseCommand++;
            m_RoiButtonsSubjectNode.EraseRoiCommand.Set(eraseCommand);

            SubjectManager.Update(m_Observer);
        }
        
        private void m_RoiButtons_GroupBtnEvent(object sender, ROIButtonEventArgs e)
        {
            

                       
            // Same counter pattern as erase: incrementing GroupRoiCommand turns each click into a
            // change to the entry.
            int groupCommand = m_RoiButtonsSubjectNode.GroupRoiCommand.Get();
            groupCommand++;
            m_RoiButtonsSubjectNode.GroupRoiCommand.Set(groupCommand);

            SubjectManager.Update(m_Observer);
        }

        private void m_RoiButtons_SelectAllBtnEvent(object sender, ROIButtonEventArgs e)
        {



            // Same counter pattern. Unlike the erase, group and ungroup counters, this entry is
            // not registered with this class's observer.
            int selectAllCommand = m_RoiButtonsSubjectNode.SelectAllRoiCommand.Get();
            selectAllCommand++;
            m_RoiButtonsSubjectNode.SelectAllRoiCommand.Set(selectAllCommand);

            SubjectManager.Update(m_Observer);
        }

        private void m_RoiButtons_UngroupBtnEvent(object sender, ROIButtonEventArgs e)
        {
            
            // Same counter pattern as erase, applied to UngroupRoiCommand.
            int ungroupCommand = m_RoiButtonsSubjectNode.UngroupRoiCommand.Get();
            ungroupCommand++;
            m_RoiButtonsSubjectNode.UngroupRoiCommand.Set(ungroupCommand);

            SubjectManager.Update(m_Observer);
        }

        private void m_RoiButtons_EllipsisBtnEvent(object sender, ROIButtonEventArgs e)
        {
            if (BtnRoiEllipsis.CheckState)
            {
                m_RoiButtonsSubjectNode.CurrentRoiAction.Set(LASLife.Viewer.Decorator.EViewerROIMode.eCreateEllipse);
            }

            else
            {
                m_RoiButtonsSubjectNode.CurrentRoiAction.Set(LASLife.Viewer.Decorator.EViewerROIMode.eNone);
            }
            SubjectManager.Update(m_Observer);
        }

        private void m_RoiButtons_CrossHairBtnEvent(object sender, ROIButtonEventArgs e)
        {
            if (BtnRoiCrossHair.CheckState)
            {
                // Also set by UpdateButtons when the current set is the crosshair set.
                m_RoiButtonsSubjectNode.CurrentRoiAction.Set(LASLife.Viewer.Decorator.EViewerROIMode.eCreateCrossHair);
            }

            else
            {
                m_RoiButtonsSubjectNode.CurrentRoiAction.Set(LASLife.Viewer.Decorator.EViewerROIMode.eNone);
            }
            SubjectManager.Update(m_Observer);
        }

        private void m_RoiButtons_RectBtnEvent(object sender, ROIButtonEventArgs e)
        {
            if (BtnRoiRect.CheckState)
            {
                m_RoiButtonsSubjectNode.CurrentRoiAction.Set(LASLife.Viewer.Decorator.EViewerROIMode.eCreateRectangle);
            }

            else
            {
                m_RoiButtonsSubjectNode.CurrentRoiAction.Set(LASLife.Viewer.Decorator.EViewerROIMode.eNone);
            }
            SubjectManager.Update(m_Observer);
        }

        private void m_RoiButtons_PointBtnEvent(object sender, ROIButtonEventArgs e)
        {
            if (BtnRoiPoint.CheckState)
            {
                m_RoiButtonsSubjectNode.CurrentRoiAction.Set(LASLife.Viewer.Decorator.EViewerROIMode.eCreatePoint);
            }

            else
            {
                m_RoiButtonsSubjectNode.CurrentRoiAction.Set(LASLife.Viewer.Decorator.EViewerROIMode.eNone);
            }
            SubjectManager.Update(m_Observer);
        }

        private void m_RoiButtons_LineBtnEvent(object sender, ROIButtonEventArgs e)
        {
            if (BtnRoiLine.CheckState)
            {
                m_RoiButtonsSubjectNode.CurrentRoiAction.Set(LASLife.Viewer.Decorator.EViewerROIMode.eCreateLine);
            }

            else
            {
                m_RoiButtonsSubjectNode.CurrentRoiAction.Set(LASLife.Viewer.Decorator.EViewerROIMode.eNone);
            }
            SubjectManager.Update(m_Observer);
        }

        private void m_RoiButtons_ArrowBtnEvent(object sender, ROIButtonEventArgs e)
        {
            if (BtnAnnArrow.CheckState)
            {
                m_RoiButtonsSubjectNode.CurrentRoiAction.Set(LASLife.Viewer.Decorator.EViewerROIMode.eCreateArrow);
            }

            else
            {
                m_RoiButtonsSubjectNode.CurrentRoiAction.Set(LASLife.Viewer.Decorator.EViewerROIMode.eNone);
            }
            SubjectManager.Update(m_Observer);
        }

        private void m_RoiButtons_TextBtnEvent(object sender, ROIButtonEventArgs e)
        {
            if (BtnAnnText.CheckState)
            {
                m_RoiButtonsSubjectNode.CurrentRoiAction.Set(LASLife.Viewer.Decorator.EViewerROIMode.eCreateText);
            }

            else
            {
                m_RoiButtonsSubjectNode.CurrentRoiAction.Set(LASLife.Viewer.Decorator.EViewerROIMode.eNone);
            }
            SubjectManager.Update(m_Observer);
        }

        private void m_RoiButtons_CountBtnEvent(object sender, ROIButtonEventArgs e)
        {
            if (BtnAnnCounter.CheckState)
            {
                // When counting is switched on, the shared AnnotationCountValue entry is set to 1
                // along with the mode. It is not changed when the tool is switched off.
                m_RoiButtonsSubjectNode.CurrentRoiAction.Set(LASLife.Viewer.Decorator.EViewerROIMode.eCreateCount);
                ViewerControlMultiple.SubjectNode.Instance.AnnotationCountValue.Set(1u);
            }

            else
            {
                m_RoiButtonsSubjectNode.CurrentRoiAction.Set(LASLife.Viewer.Decorator.EViewerROIMode.eNone);
            }
            SubjectManager.Update(m_Observer);
        }

        private void m_RoiButtons_DateBtnEvent(object sender, ROIButtonEventArgs e)
        {
            if (BtnAnnDate.CheckState)
            {
                m_RoiButtonsSubjectNode.CurrentRoiAction.Set(LASLife.Viewer.Decorator.EViewerROIMode.eCreateDate);
            }

            else
            {
                m_RoiButtonsSubjectNode.CurrentRoiAction.Set(LASLife.Viewer.Decorator.EViewerROIMode.eNone);
            }
            SubjectManager.Update(m_Observer);
        }


        private void m_RoiButtons_ScalebarBtnEvent(object sender, ROIButtonEventArgs e)
        {
            if (BtnRoiScalebar.CheckState)
            {
                m_RoiButtonsSubjectNode.CurrentRoiAction.Set(LASLife.Viewer.Decorator.EViewerROIMode.eCreateScaleBar);
            }

            else
            {
                m_RoiButtonsSubjectNode.CurrentRoiAction.Set(LASLife.Viewer.Decorator.EViewerROIMode.eNone);
            }
            SubjectManager.Update(m_Observer);
        }

        private void m_RoiButtons_RangeBtnEvent(object sender, ROIButtonEventArgs e)
        {
            if (BtnRoiRange.CheckState)
            {
                // The range button exists only when UpdateButtons found a range-capable set on an
                // XT image, or ShowRangeRoiOnXY was on.
                m_RoiButtonsSubjectNode.CurrentRoiAction.Set(LASLife.Viewer.Decorator.EViewerROIMode.eCreateRange);
            }

            else
            {
                m_RoiButtonsSubjectNode.CurrentRoiAction.Set(LASLife.Viewer.Decorator.EViewerROIMode.eNone);
            }
            SubjectManager.Update(m_Observer);
        }
        private void m_RoiButtons_DistanceBtnEvent(object sender, ROIButtonEventArgs e)
        {
            if (BtnAnnDistance.CheckState)
            {
                m_RoiButtonsSubjectNode.CurrentRoiAction.Set(LASLife.Viewer.Decorator.EViewerROIMode.eCreateDistanceLine);
            }

            else
            {
                m_RoiButtonsSubjectNode.CurrentRoiAction.Set(LASLife.Viewer.Decorator.EViewerROIMode.eNone);
            }
            SubjectManager.Update(m_Observer);
        }

        private void m_RoiButtons_PolygonBtnEvent(object sender, ROIButtonEventArgs e)
        {
            if (BtnRoiPolygon.CheckState)
            {
                m_RoiButtonsSubjectNode.CurrentRoiAction.Set(LASLife.Viewer.Decorator.EViewerROIMode.eCreatePolygon);
            }

            else
            {
                m_RoiButtonsSubjectNode.CurrentRoiAction.Set(LASLife.Viewer.Decorator.EViewerROIMode.eNone);
            }
            SubjectManager.Update(m_Observer);
        }

        private void m_RoiButtons_PolylineBtnEvent(object sender, ROIButtonEventArgs e)
        {
            if (BtnRoiPolyline.CheckState)
            {
                m_RoiButtonsSubjectNode.CurrentRoiAction.Set(LASLife.Viewer.Decorator.EViewerROIMode.eCreatePolyline);
            }

            else
            {
                m_RoiButtonsSubjectNode.CurrentRoiAction.Set(LASLife.Viewer.Decorator.EViewerROIMode.eNone);
            }
            SubjectManager.Update(m_Observer);
        }

        /// <summary>
        /// Tests the current set's ROIType flags against the given type with a bitwise AND.
        /// Example: for a set whose type is ePoint|eLine, asking for eLine leaves a non-eNone
        /// result, so it returns true. It reads CurrentROISetID afresh rather than using
        /// m_CurrentROISet, and returns false when no set has that ID.
        /// </summary>
        bool IsROITypeActive(TaldeVel.EROIType type)
        {
            bool active = false;
            ulong currentID = m_ViewerSubject.CurrentROISetID.Get();
            ROISet currentSet = ROIRepository.Instance.GetROISet(currentID);
            if (currentSet != null)
            {
                if ((currentSet.ROIType & type) != TaldeVel.EROIType.eNone)
                {
                    active = true;
                }

            }
            return active;
        }

        

        /// <summary>
        /// Stores the annotation set's ROIs as an "Annotations" attachment on the element selected
        /// in the experiment tree. This happens only while the button is checked and the current
        /// set is the annotation set. Nothing is done if the element lookup throws a DMException or
        /// the element is not a DMImage.
        /// </summary>
        private void m_RoiButtons_AcceptBtnEvent(object sender, ROIButtonEventArgs e)
        {
            if (BtnAnnAccept.CheckState)
            {
                ulong id = m_ViewerSubject.CurrentROISetID.Get();
                AnnotationsAttachment annotations = new AnnotationsAttachment();

                if (id == ROIRepository.ROISetID_Annotation)
                {
                    ROISet set = ROIRepository.Instance.GetROISet(id);
                    if (set != null && set.Count > 0)
                    {
                        // Copies the ROIs by index into a new ArrayList, so the attachment holds
                        // its own list rather than the ROISet. For an empty set, AnnotationArray
                        // is left unset.
                        ArrayList roiList = new ArrayList();
                        for (int c = 0; c < set.Count; c++)
                        {
                            roiList.Add(set[c]);
                        }

                        annotations.AnnotationArray = roiList;
                    }

                    

                    TaldeVel.DMObject obj = null;

                    try
                    {
                        // A DMException from the lookup is only traced; obj stays null and the
                        // attachment step below is skipped.
                        obj = DataManager.Instance.Factory.GetElement(ExpTreeSubjectNode.Instance.SelectedElementID.Get());
                    }catch(TaldeVel.DMException ex)
                    {
                        DebugTracer trace = new DebugTracer();
                        trace.Write(ex);
                        trace.Trace();
                    }

                    if (obj != null && obj is TaldeVel.DMImage)
                    {
                        try
                        {
                            // The existing attachment is removed first, so accepting an empty or
                            // missing set clears the stored annotations instead of keeping the old
                            // ones.
                            obj.RemoveAttachment("Annotations", "LAS AF");

                            if (set != null && set.Count > 0)
                            {
                                obj.SetAttachment(annotations, true);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Attachment errors are reported to the user in a message box; the
                            // ROIs stay in the set.
                            RALVONOMessageBox.Show("Could not create annotation attachment:\n" + ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        
                    }

                    
                }
            }

            
        }


        /// <summary>
        /// Makes the annotation set the current set on the shared ViewerControlMultiple node. The
        /// resulting CurrentROISetID change is what rebuilds the toolbar for it.
        /// SubjectManager.Update is called here without an observer argument.
        /// </summary>
        private void m_RoiButtons_RestoreBtnEvent(object sender, ROIButtonEventArgs e)
        {
            if (BtnAnnRestore.CheckState)
            {
                ROISet set = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_Annotation);
                
                ViewerControlMultiple.SubjectNode.Instance.CurrentROISetID.Set(set.ID);
                SubjectManager.Update();
            }
        }
        
        /// <summary>
        /// Rebuilds the toolbar from scratch. It hides and clears the bar, collects buttons in
        /// display order, inserts and sizes them, then shows the bar. Afterwards it records the set
        /// type and picks the starting tool. Any exception is only traced and not rethrown, and the
        /// steps after the failing line, including Show, do not run.
        /// </summary>
        private void UpdateButtons()
        {
            try
            {
                ulong currentID = m_ViewerSubject.CurrentROISetID.Get();
                ulong bgCurrentID = m_ViewerSubject.CurrentBGROISetID.Get();

                Hide();
                ClearAll();

                ArrayList buttons = new ArrayList();

                ROISet currentSet = ROIRepository.Instance.GetROISet(currentID);
                ROISet bgCurrentSet = ROIRepository.Instance.GetROISet(bgCurrentID);

                // With no current set, the scale bar set stands in. This gives the ROIAction
                // checks below flags to read. IsROITypeActive does not use this fallback and
                // reports every type inactive.
                if (currentSet == null)
                {
                    currentSet = ROIRepository.Instance.GetROISet(ROIRepository.ROISetIDScaleBar);
                }


                // toolbar buttons  

                AddEditButton(ref buttons);




                // The select-all, group and ungroup buttons follow the ROIAction flags of the set;
                // the edit and erase buttons are always added.
                if (((currentSet.ROIAction & TaldeVel.EROIAction.eSelectable) != TaldeVel.EROIAction.eNone))
                {
                    AddSelectAllButton(ref buttons);
                }

                AddEraseButton(ref buttons);

                if (((currentSet.ROIAction & TaldeVel.EROIAction.eGroupable) != TaldeVel.EROIAction.eNone))
                {
                    AddGroupButton(ref buttons);
                }

                if (((currentSet.ROIAction & TaldeVel.EROIAction.eUngroupable) != TaldeVel.EROIAction.eNone))
                {
                    AddUngroupButton(ref buttons);
                }
                

                if (IsROITypeActive(TaldeVel.EROIType.ePoint)) // point
                {
                    AddPointButton(ref buttons);
                }

                if (IsROITypeActive(TaldeVel.EROIType.eLine)) // line
                {
                    AddLineButton(ref buttons);
                }

                // The scale bar and distance buttons exclude each other: the scale bar appears
                // only when distance lines are not active, the distance button only when they are.
                // Both need a loaded non-RGB image. With no current set, the scale bar button
                // still appears for such an image.
                if (!IsROITypeActive(TaldeVel.EROIType.eDistanceLine))
                {
                    // get current image
                    var image = DataManager.RetrieveImage(m_ViewerSubject.CurrentImageID.Get()); 

                    if (image != null && !image.GetImageDescription().IsRGBImage())
                    {
                        AddScalebarButton(ref buttons);
                    }
                }
                

                if (IsROITypeActive(TaldeVel.EROIType.ePolyline)) // polyline
                {
                    AddPolylineButton(ref buttons);
                }

                // Rectangle creation is left out for the ROI scaling set, even when its type
                // allows rectangles.
                if (IsROITypeActive(TaldeVel.EROIType.eRectangle) && currentID != ROIRepository.ROISetID_ROIScaling) 
                {
                    AddRectangleButton(ref buttons);
                }

                if (IsROITypeActive(TaldeVel.EROIType.eEllipsis))
                {
                    AddEllipsisButton(ref buttons);

                    // The crosshair button needs all three conditions: an ellipse-capable set, the
                    // eCrossHair set type, and the crosshair set ID.
                    if (currentSet.ROISetType.Equals(TaldeVel.EROISetType.eCrossHair) && currentID == ROIRepository.ROISetID_Crosshair)
                    {

                        AddCrossHairButton(ref buttons);

                    }
                }


                if (IsROITypeActive(TaldeVel.EROIType.ePolygon)) // polygon
                {
                    AddPolygonButton(ref buttons);
                }

                if (IsROITypeActive(TaldeVel.EROIType.eArrow)) // arrow
                {
                    AddArrowButton(ref buttons);
                }

                if (IsROITypeActive(TaldeVel.EROIType.eText)) // text
                {
                    AddAnnTextButton(ref buttons);
                }

                if (IsROITypeActive(TaldeVel.EROIType.eDate)) // date
                {
                    AddAnnDateButton(ref buttons);
                }
                
                if (IsROITypeActive(TaldeVel.EROIType.eDistanceLine))
                {
                    var image = DataManager.RetrieveImage(m_ViewerSubject.CurrentImageID.Get());

                    if (image != null && !image.GetImageDescription().IsRGBImage())
                    {
                        AddAnnDistanceButton(ref buttons);
                    }
                }


                if (IsROITypeActive(TaldeVel.EROIType.eCount))
                {
                    AddAnnCounterButton(ref buttons);
                }

                if (IsROITypeActive(TaldeVel.EROIType.eRange)) // range
                {
                    // Range ROIs are offered on XT images, or on any image while ShowRangeRoiOnXY
                    // is on.
                    if (IsImageXT() || ViewerControlMultiple.SubjectNode.Instance.ShowRangeRoiOnXY.Value)
                    {
                        AddRangeButton(ref buttons);
                    }
                }



                // inserting buttons into toolbar  
                var tempBtn = buttons.ToArray();
                // Copies the collected buttons into a typed ToolBarBtn array for AddRange. Each
                // element is cast, so the list must contain only ToolBarBtn objects; anything else
                // throws and ends the rebuild in the catch.
                VelmeTro.SubControls.ToolBarBtn[] toolbar = new VelmeTro.SubControls.ToolBarBtn[tempBtn.GetLength(0)];

                int i = 0;
                foreach (var btn in tempBtn)
                {                    
                    toolbar[i] = (VelmeTro.SubControls.ToolBarBtn)btn;
                    i++;
                }

                m_ToolBar.Buttons.AddRange(toolbar);
                buttons.Clear();


                // adjust toolbar size
                SetToolBarSize();
                
                Show();

                // Stores the type that OnUpdateObserver compares against, so later changes to a
                // set of the same type do not rebuild.
                if (currentSet != null)
                {
                    m_LastROISetROIType = currentSet.ROIType;
                }

                // The edit button is checked by default. When a current set is tracked, the mode
                // is then forced to match: crosshair for the crosshair set, otherwise edit. With
                // no tracked set, the mode entry is left as it was.
                SetButtonChecked(BtnRoiEdit);
                    
                

                if (m_CurrentROISet != null)
                {
                    if (m_CurrentROISet.ID == ROIRepository.ROISetID_Crosshair)
                    {
                        // Unlike the else branch, this writes the entry's Value property instead
                        // of calling Set.
                        m_RoiButtonsSubjectNode.CurrentRoiAction.Value = LASLife.Viewer.Decorator.EViewerROIMode.eCreateCrossHair;
                        SetButtonChecked(BtnRoiCrossHair);
                    }
                    else
                    {
                       m_RoiButtonsSubjectNode.CurrentRoiAction.Set(LASLife.Viewer.Decorator.EViewerROIMode.eEdit);
                       SetButtonChecked(BtnRoiEdit);
                    }
                }
                           
                                        
                // Sends the mode change made above; while the constructor's first build runs,
                // m_Observer is still null here.
                SubjectManager.Update(m_Observer);
            }
            catch (Exception ex)
            {
                DebugTracer t = new DebugTracer();
                t.Write(ex);
                t.Trace();
            }
        }

        /// <summary>
        /// True only when the current image's first dimension is tagged "x" and its second "t".
        /// Example: an image with dimensions x, t returns true, while x, y returns false. It
        /// returns false when the experiment has no node for the image ID.
        /// </summary>
        private bool IsImageXT()
        {
            DCNode node = ExperimentManager.Instance.GetNode(m_ViewerSubject.CurrentImageID.Value);
            if (node == null)
            {
                return false;
            }

            
            TaldeVel.DMImageDescription imageDesc = node.ImageDescription;

            // check image dimension description            
            if ((imageDesc.GetDimDescription(0).DimensionTag == "x")
                && (imageDesc.GetDimDescription(1).DimensionTag == "t"))
            {
                return true;
            }


            return false;
        }

        #endregion "toolbar"        

        #endregion "eventhandlers"

        #region "internal classes"

        /// <summary>
        /// Subject node named "Viewer" holding the toolbar's entries: the ROI mode, the command
        /// counters and the background crosshair flag.
        /// </summary>
        public class SubjectNode : SoftwarePatterns.SubjectNode
        {
            #region "entries"
            public SoftwarePatterns.ITSubjectEntry<int> EraseRoiCommand;
            public SoftwarePatterns.ITSubjectEntry<int> GroupRoiCommand;
            public SoftwarePatterns.ITSubjectEntry<int> UngroupRoiCommand;
            public SoftwarePatterns.ITSubjectEntry<int> SelectAllRoiCommand;

            public SoftwarePatterns.ITSubjectEntry<LASLife.Viewer.Decorator.EViewerROIMode> CurrentRoiAction;
            public SoftwarePatterns.ITSubjectEntry<bool> IsBGCrossHairActive;

            #endregion "entries"

            #region "constructors/destructors"
            public SubjectNode() : base("Viewer")
            {
                InitializeEntries();       
            }

           


            #endregion "constructors/destructors"
            
            #region "creator-methods"
            /// <summary>
            /// Every entry gets a start value, so readers see 0 for the counters, eNone for the
            /// mode and false for the crosshair flag before the first Set. The counters only need
            /// to differ from their last value, so the start of 0 matters only as a first value.
            /// </summary>
            private void InitializeEntries()
            {
                EraseRoiCommand = m_Subject.CreateEntry <int>("ROIEraseCommand", 0);
                GroupRoiCommand = m_Subject.CreateEntry<int>("ROIGroupCommand", 0);
                UngroupRoiCommand = m_Subject.CreateEntry<int>("ROIUngroupCommand", 0);
                SelectAllRoiCommand = m_Subject.CreateEntry<int>("ROISelectAllCommand", 0);
                CurrentRoiAction = m_Subject.CreateEntry<LASLife.Viewer.Decorator.EViewerROIMode>("CurrentRoiAction", LASLife.Viewer.Decorator.EViewerROIMode.eNone);
                IsBGCrossHairActive = m_Subject.CreateEntry<bool>("IsBGCrossHairActive", false);
            }

            
            #endregion "creator-methods"
        }
        #endregion "internal classes"
    }
}
