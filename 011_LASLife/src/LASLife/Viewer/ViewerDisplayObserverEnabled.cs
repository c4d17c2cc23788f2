/*
 * Ties an image display to a subject node so that it redraws when the node's entries change. An
 * observer registered on the node's channel, scatterplot, frame, image and LUT entries calls
 * OnUpdateObserver, which applies each changed entry according to the display flags and then
 * repaints once. The input image is fetched from the data manager by the node's image ID and cut
 * to the node's frame index by a frame filter. A data-container change message naming that ID
 * reloads the image, and each new output image's ID is written back to the node.
 */
using System;
using System.Linq;
using CommonDataStructures;
using CommonDataStructures.LUTs;
using ImageProcessing;
using TaldeVel;
using SoftwarePatterns;
using GUISubject;

namespace LASLife.Viewer
{
    public class ViewerDisplayObserverEnabled : ViewerDisplayImage
    {
        protected SubjectNode m_DisplaySubject;
        protected IObserver m_Observer;
        /// <summary>
        /// Holds the whole retrieved image, so a frame-index change can select another frame
        /// without fetching the image again.
        /// </summary>
        protected FrameFilter m_FrameFilter = new FrameFilter();

        public ViewerDisplayObserverEnabled(SubjectNode displaySubject, EDisplayFlags displayFlags)
            : base(displayFlags)
        {
            m_DisplaySubject = displaySubject;

            m_Observer = SubjectManager.CreateObserver("ViewerDisplayObserverEnabled");
            m_Observer.UpdateEvent += OnUpdateObserver;

            //default observer entries
            m_Observer.Register(m_DisplaySubject.ActiveChannels);
            m_Observer.Register(m_DisplaySubject.ScatterplotMatrix);
            m_Observer.Register(m_DisplaySubject.ColocDisplayMode);
            m_Observer.Register(m_DisplaySubject.FrameIndex);
            m_Observer.Register(m_DisplaySubject.InputImageID);
            m_Observer.Register(m_DisplaySubject.InputImageStatus);
            m_Observer.Register(m_DisplaySubject.LUTSettingsStatus);
            // The QLUT entry is watched only when the flags allow it, matching the flag check in
            // OnUpdateObserver.
            if ((m_DisplayFlags & EDisplayFlags.eAllowQLUT) != 0)
                m_Observer.Register(m_DisplaySubject.QLUT);

            // copy Active channel to bitmap filter
            ChannelBitMask = m_DisplaySubject.ActiveChannels.Get();
            if ((m_DisplayFlags & EDisplayFlags.eAllowScatterplotLookup) != 0)
            {
                ScatterplotChannelBitMask = ChannelBitMask;
                ScatterplotMatrix = m_DisplaySubject.ScatterplotMatrix.Get();
                ColocDisplayMode = m_DisplaySubject.ColocDisplayMode.Get();
            }

            PostMessage_DataContainerChange.GetHandler().Event += OnDataManager_Change;

            // The first image is loaded only after all settings and subscriptions are in place.
            UpdateInputImage();
        }

        protected override void Dispose(bool disposing)
        {
            // The post-message handler is removed only on explicit disposal. The observer is
            // detached and disposed on both paths and then nulled, so a second Dispose skips it.
            if (disposing)
            {
                //downstream
                PostMessage_DataContainerChange.GetHandler().Event -= OnDataManager_Change;
            }

            if (m_Observer != null)
            {
                m_Observer.UpdateEvent -= OnUpdateObserver;
                m_Observer.Dispose();
                m_Observer = null;
            }

            base.Dispose(disposing);
        }

        protected void UpdateInputImage()
        {
            try
            {
                int inputID = m_DisplaySubject.InputImageID.Get();
                // The ID is resolved on every call, so a reload also picks up a replaced image
                // under the same ID; the current frame index selects the frame passed to
                // InputImage, which refilters.
                DMImage image = DataManager.RetrieveImage(inputID);
                if (image != null)
                {
                    m_FrameFilter.InputImage = image;
                    this.InputImage = m_FrameFilter.GetFrame(m_DisplaySubject.FrameIndex.Get());
                }
                else
                {
                    // An unknown ID, or any exception below, leaves the display with no input, so
                    // it paints an empty buffer.
                    this.InputImage = null;
                    m_FrameFilter.InputImage = null;
                }
            }
            catch (Exception Ex)
            {
                DebugTracer dt = new DebugTracer();
                dt.Write(Ex);
                dt.Trace();
                this.InputImage = null;
            }
        }

        public override IImage OutputImage
        {
            set
            {
                base.OutputImage = value;
                // Because the base setter unwraps sub-images, the published ID belongs to the
                // parent DMImage; a null or non-DMImage output publishes nothing.
                if (OutputImage is DMImage)
                {
                    m_DisplaySubject.OutputImageID.Set((OutputImage as DMImage).GetElementID());
                    SubjectManager.Update();
                }
            }
            get
            {
                return base.OutputImage;
            }
        }

        public override uint ChannelBitMask
        {
            get
            {
                return base.ChannelBitMask;
            }
            set
            {
                base.ChannelBitMask = value;
            }
        }

        protected virtual void OnUpdateObserver(object sender, EventArgs e)
        {
            // Notifications that reach a disposed control are ignored.
            if (this.IsDisposed)
                return;

            try
            {
                bool bValid = false;

                // A channel change always repaints. With active-channel updates allowed, both
                // masks follow it; otherwise only the scatterplot mask does, and only when
                // scatterplot lookup is allowed.
                if (m_Observer.HasEntryChanged(m_DisplaySubject.ActiveChannels))
                {
                    bValid = true;

                    if ((m_DisplayFlags & EDisplayFlags.eAllowActiveChannelUpdates) != 0)
                    {
                        ChannelBitMask = m_DisplaySubject.ActiveChannels.Get();
                        ScatterplotChannelBitMask = ChannelBitMask;
                    }
                    else if ((m_DisplayFlags & EDisplayFlags.eAllowScatterplotLookup) != 0)
                        ScatterplotChannelBitMask = m_DisplaySubject.ActiveChannels.Get();
                }
                // Scatterplot and colocalization changes apply only when scatterplot lookup is
                // allowed, and their setters also repaint at once.
                if (m_Observer.HasEntryChanged(m_DisplaySubject.ScatterplotMatrix))
                {
                    if ((m_DisplayFlags & EDisplayFlags.eAllowScatterplotLookup) != 0)
                    {
                        ScatterplotMatrix = m_DisplaySubject.ScatterplotMatrix.Get();
                        bValid = true;
                    }
                }

                if (m_Observer.HasEntryChanged(m_DisplaySubject.ColocDisplayMode))
                {
                    if ((m_DisplayFlags & EDisplayFlags.eAllowScatterplotLookup) != 0)
                    {
                        ColocDisplayMode = m_DisplaySubject.ColocDisplayMode.Get();
                        bValid = true;
                    }
                }

                // A new image ID reloads the image at the current frame, which already covers a
                // frame or status change in the same notification; otherwise such a change
                // re-extracts the frame from the held image.
                if (m_Observer.HasEntryChanged(m_DisplaySubject.InputImageID))
                {
                    bValid = true;
                    UpdateInputImage();
                }
                else if (m_Observer.HasEntryChanged(m_DisplaySubject.FrameIndex)
                    || m_Observer.HasEntryChanged(m_DisplaySubject.InputImageStatus))
                {
                    bValid = true;
                    if (m_FrameFilter.InputImage != null)
                        this.InputImage = m_FrameFilter.GetFrame(m_DisplaySubject.FrameIndex.Get());
                    else
                        this.InputImage = null;
                }

                if ((m_DisplayFlags & EDisplayFlags.eAllowQLUT) != 0)
                {
                    if (m_Observer.HasEntryChanged(m_DisplaySubject.QLUT))
                    {
                        bValid = true;
                        // The QLUT entry is used as a LUT name in the repository; ExternalLUT
                        // ignores a LUT equal to the current one.
                        ExternalLUT = LUTRepository.Instance.GetLUT(m_DisplaySubject.QLUT.Get());
                    }
                }

                if (m_Observer.HasEntryChanged(m_DisplaySubject.LUTSettingsStatus))
                {
                    // A LUT settings change only triggers a repaint.
                    bValid = true;
                }

                if (bValid)
                {
                    // One repaint covers all changed entries; passing false leaves child controls
                    // uninvalidated.
                    Invalidate(false);
                    Update();
                }
            }
            catch (Exception Ex)
            {
                DebugTracer dt = new DebugTracer();
                dt.Write(Ex);
                dt.Trace();
            }
        }

        private void OnDataManager_Change(object source, PostMessageArgs Args)
        {
            if (this.IsDisposed)
                return;

            PostMessage_DataContainerChange data_change = (PostMessage_DataContainerChange)Args.Information;

            // Reacts only when the changed IDs include the displayed input ID, then reloads the
            // image and repaints immediately.
            if (data_change.IDTable.Contains(m_DisplaySubject.InputImageID.Get()))
            {
                UpdateInputImage();
                SubjectManager.Update();
                Invalidate(false);
                Update();
            }
        }
    }
}
