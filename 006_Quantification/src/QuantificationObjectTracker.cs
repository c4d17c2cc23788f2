/*
 * Tracks one selected object through the time dimension of a non-RGB image and records its
 * positions, motion vectors and a speed graph as result objects. The constructor creates the
 * result objects and an observer on the selection entry and the viewer element. A selection change
 * queues a one-shot handler on the object-track post message, and that handler runs
 * CalculateTrajectory. CalculateTrajectory labels connected foreground regions in each frame and
 * follows the nearest region centre from frame to frame, starting from the centre nearest the
 * clicked point. MakeGraph then turns the vectors into speeds: m/s when the time axis covers every
 * frame, pixel/frame otherwise.
 */
using System;
using System.Collections.Generic;
using CommonDataStructures;
using TaldeVel;
using System.Collections;
using System.Diagnostics;
using VelmeTro.GUI;

using SoftwarePatterns;
using System.Drawing;
using HWServerConnection;

namespace Quantification
{
    class QuantificationObjectTracker
    {
        public QuantificationResults mTrackingResults;
        public QuantificationResultsCollection mTrackingResultsCollection;

        /// <summary>
        /// All five result objects use one selection (Channels = Channel 1, ROIs = Frame) and are
        /// created in the constructor.
        /// </summary>
        ResultObject mBlobPos;
        ResultObject mBlobVec;
        ResultObject mBlobSelection;
        ResultObject mBlobGraph;
        ResultObject mBlobImage;

        // observers
        private IObserver mObserver;

        // internals
        private Point mSelectPoint;
        /// <summary>
        /// Progress reported during CalculateTrajectory, running from 0.0 to 1.0.
        /// </summary>
        private ITSubjectEntry<double> m_ProgressEntry;

        /// <summary>
        /// Union-find table rebuilt on every CalcBlobPositions call. FindRoot and Union index it by
        /// label minus one, because labels start at 1.
        /// </summary>
        private List<BinaryObject> m_binObjects;
        /// <summary>
        /// Frame where the current track began; MakeGraph adds it to each vector's index to get the
        /// absolute frame number.
        /// </summary>
        private int mStartFrame;

        public QuantificationObjectTracker(QuantifySourceData ResourceInfo)
        {
            ArrayList aResultList = new ArrayList();
            aResultList.Add("Channels");
            aResultList.Add("ROIs");
            mTrackingResultsCollection = new QuantificationResultsCollection();
            mTrackingResults = mTrackingResultsCollection.CreateQuantificationResults(aResultList);

            Hashtable ht = new Hashtable();
            ht.Add("Channels", "Channel 1");
            ht.Add("ROIs", "Frame");

            // In a new instance these fields are still null, so all five checks create their
            // objects.
            if (mBlobPos == null) mBlobPos = mTrackingResults.CreateResultObject(ht, "BlobPos");
            if (mBlobVec == null) mBlobVec = mTrackingResults.CreateResultObject(ht, "BlobVec");
            if (mBlobSelection == null) mBlobSelection = mTrackingResults.CreateResultObject(ht, "mBlobSelection");
            if (mBlobGraph == null) mBlobGraph = mTrackingResults.CreateResultObject(ht, "mBlobGraph");
            if (mBlobImage == null) mBlobImage = mTrackingResults.CreateResultObject(ht, "mBlobImage");

            // The graph result holds an empty graph until the first track is computed.
            mBlobGraph.Object = new Graph(new Axis());

            mObserver = SubjectManager.CreateObserver("QuantificationObjectTracker");
            mObserver.Register(mBlobSelection.SubjectEntry);
            mObserver.Register(ResourceInfo.ViewerInputElementID);
            m_ProgressEntry = ResourceInfo.Progress;
            mObserver.UpdateEvent += new ObserverUpdateHandler(ObserverUpdateEvent);
        }

        private void ObserverUpdateEvent(object sender, EventArgs e)
        {
            // Acts only while the object motion tool is active, the quantification type is motion
            // and calculation is enabled; any other update is ignored.
            if (QuanificationLogic.Instance.QuantifyEntries.CurrentMotionTool.Value == EQuantifyMotionToolType.eObject && QuanificationLogic.Instance.QuantifyEntries.QuantificationType.Value == EQuantification.eMotion && QuanificationLogic.Instance.CalculationEnabledEntry.Value)
            {
                if (mObserver.HasEntryChanged(mBlobSelection.SubjectEntry))
                {
                    // The work is deferred: the handler is attached to the object-track post
                    // message and detaches itself after one run.
                    PostMessage_ObjectTrackChange.GetHandler().Event += new PostMessageChangeHandler(QuantificationObjectTracker_TriggerCalculation);
                }
                else if (mObserver.HasEntryChanged(QuanificationLogic.Instance.SourceData.ViewerInputElementID))
                {
                    // A change of viewer element invalidates the old track, so positions, vectors
                    // and graph are reset to empty.
                    List<PointF> vectors = new List<PointF>();
                    List<PointF> positions = new List<PointF>();
                    mBlobPos.Object = positions;
                    mBlobVec.Object = vectors;
                    mBlobGraph.Object = new Graph(new Axis());
                }
            }
        }

        void QuantificationObjectTracker_TriggerCalculation(object source, PostMessageArgs Args)
        {
            CalculateTrajectory();
            // Removing a newly created delegate works because delegate equality compares target
            // and method, so this detaches the handler added in ObserverUpdateEvent.
            PostMessage_ObjectTrackChange.GetHandler().Event -= new PostMessageChangeHandler(QuantificationObjectTracker_TriggerCalculation);
            PostMessage_ObjectTrackChange.SwitchTimerOff();
        }

        private void CalculateTrajectory()
        {
            // Returns without changes in any of these cases: element ID 0, an element that is not
            // a DMImage, an RGB image, a selection that is not a Point, an image with no time
            // dimension, or a selection equal to the last one tracked.
            ITSubjectEntry<int> eleIDEntry = QuanificationLogic.Instance.SourceData.ViewerInputElementID;
            int elementid = eleIDEntry.Value;
            if (elementid == 0)
                return;

            DMObject element = DataContainerClient.Instance().GetFactory().GetElement(elementid);
            if (!(element is DMImage) || ((DMImage)element).GetImageDescription().IsRGBImage())
                return;
            DMImage image = (DMImage)element;

            int[] viewerDimPos = (int[])QuanificationLogic.Instance.SourceData.ViewerDimPositions.Get();
            if (!(mBlobSelection.Object is System.Drawing.Point) ||
                !image.GetImageDescription().HasDimension(EDimIdentifier.DimTime))
                return;

            Point p = (Point)mBlobSelection.Object;
            // mSelectPoint starts at (0,0), so a first selection at exactly (0,0) also returns
            // here.
            if ((p.X == mSelectPoint.X) && (p.Y == mSelectPoint.Y))
                return;
            mSelectPoint = (Point)mBlobSelection.Object;

            // The start position is the blob centre in the displayed frame that is nearest the
            // clicked point; if there are no blobs it is (0,0).
            List<PointF> blobPos1 = CalcBlobPositions(GetSubImage(image, viewerDimPos));
            List<PointF> blobVec = new List<PointF>();
            List<PointF> blobPos = new List<PointF>();
            PointF lastPos = GetNearestNeighbor(blobPos1, new PointF(mSelectPoint.X, mSelectPoint.Y));

            m_ProgressEntry.Set(0.0);
            // viewerDimPos[0] is the position that gets advanced; GetSubImage applies it to
            // dimension 2.
            mStartFrame = viewerDimPos[0];
            try
            {
                // Runs from the frame after the start up to the last frame. Example: with 10
                // frames and start 3, frames 4 to 9 are processed, giving 6 positions (frames 3 to
                // 8) and 6 vectors. The cast allows the comparison with the unsigned element
                // count.
                while ((ulong)(long)(viewerDimPos[0] + 1) < image.GetImageDescription().GetDimDescription(EDimIdentifier.DimTime).NumberOfElements)
                {
                    viewerDimPos[0]++;
                    blobPos.Add(lastPos);
                    List<PointF> blobPos2 = CalcBlobPositions(GetSubImage(image, viewerDimPos));
                    // Each step links to the centre in the new frame that is nearest the previous
                    // position; no distance limit applies.
                    PointF curPos = GetNearestNeighbor(blobPos2, lastPos);
                    blobVec.Add(new PointF(curPos.X - lastPos.X, curPos.Y - lastPos.Y));
                    lastPos = curPos;
                    // Progress is pushed only when it has grown by more than 0.1 since the last
                    // push; with 100 frames, the first push is at frame 11.
                    if (((double)viewerDimPos[0] / (double)image.GetImageDescription().GetDimDescription(EDimIdentifier.DimTime).NumberOfElements) - ((double)m_ProgressEntry.Get()) > 0.1)
                    {
                        m_ProgressEntry.Set((double)viewerDimPos[0] / (double)image.GetImageDescription().GetDimDescription(EDimIdentifier.DimTime).NumberOfElements);
                        SubjectManager.Update(mObserver);
                    }
                };
            }
            catch (Exception ex)
            {
                // The user is notified, but execution then continues below, so the positions and
                // vectors gathered before the failure are still stored and graphed.
                DebugSystem.Trace(ex.ToString());
                RALVONOMessageBox.Show("Object tracking failed.");
                m_ProgressEntry.Set(1.0);
                SubjectManager.Update(mObserver);
            }

            m_ProgressEntry.Set(1.0);
            mBlobPos.Object = blobPos;
            mBlobVec.Object = blobVec;
            MakeGraph(blobVec, image);
            SubjectManager.Update(mObserver);
        }

        private void MakeGraph(List<PointF> vecList, DMImage image)
        {
            Axis aaxis = GetAxis(image);
            Graph resultGraph = new Graph(aaxis);

            uint resultType = 0;
            DMDimensionDescription xDim = image.GetImageDescription().GetDimDescription(EDimIdentifier.DimX);
            bool listLengthDismatch = false;
            // An axis shorter than the frame count switches the graph to frame units; GetAxis
            // returns an empty axis when time stamps are missing.
            if (aaxis.Count < image.GetImageDescription().GetDimDescription(EDimIdentifier.DimTime).NumberOfElements)
            {
                listLengthDismatch = true;
                aaxis.Unit = "frame";
            }
            else
                aaxis.Unit = "s";

            foreach (PointF drawingPointF in vecList)
            {
                double vector = Math.Sqrt(drawingPointF.X * drawingPointF.X + drawingPointF.Y * drawingPointF.Y);
                GraphValue gv;
                // The absolute frame where vector k starts, computed as mStartFrame + k.
                uint frame = (uint)mStartFrame + resultType;
                if (listLengthDismatch)
                {
                    // In frame mode the axis is built here, one frame number per vector, and each
                    // point indexes its new axis entry.
                    aaxis.Add((double)frame);
                    gv.AxisIndex = resultType;
                    gv.Value = vector;
                    resultGraph.Unit = "pixel/frame";
                }
                else
                {
                    gv.AxisIndex = frame;
                    // Converts pixels to physical length using the pixel size xDim.Length /
                    // NumberOfElements, then divides by the time between this frame and the next.
                    // Example: vector (3,4) is 5 px; a length of 1e-4 over 1000 px gives 5e-7;
                    // frames 0.5 s apart give 1e-6 m/s.
                    gv.Value = vector * xDim.Length / xDim.NumberOfElements / (aaxis[frame + 1] - aaxis[frame]);
                    resultGraph.Unit = "m/s";
                }
                resultGraph.Add(gv);
                resultType++;
            }
            mBlobGraph.Object = resultGraph;
        }

        private Axis GetAxis(DMImage image)
        {
            Axis axis = new Axis();
            ArrayList timestamplist = image.GetTimeStampList(0,
                new Hashtable(), EDimIdentifier.DimTime);
            DMDimensionDescription timedim = image.GetImageDescription().GetDimDescription(EDimIdentifier.DimTime);
            int NumImages = (int)timedim.NumberOfElements;
            // With no stamps, or fewer than the frame count minus one, an empty axis is returned,
            // and MakeGraph then uses frame mode.
            if (timestamplist.Count == 0 || timestamplist.Count < NumImages - 1)
                return axis;
            DateTime StartTime = (DateTime)timestamplist[0];
            uint i = 0;
            int Skipped_Start = -1;
            int Skipped_End = -1;

            DateTime LastTime = StartTime;

            // create an infinity series if the slider stack is longer than timestamp stack
            for (int k = 0; k < NumImages; k++)
            {
                // If the stamp list is one entry short, the last frame reuses the last stamp.
                if (k < timestamplist.Count)
                {
                    LastTime = (DateTime)timestamplist[k];
                }

                // With both skip bounds at -1, this test holds for every k >= 0, so every frame
                // gets an axis entry.
                if (k < Skipped_Start || k > Skipped_End)
                {
                    TimeSpan delta = LastTime.Subtract(StartTime);
                    // Values are seconds since the first stamp; for example, stamps at 0.0, 0.5
                    // and 1.0 s give 0, 0.5 and 1.
                    axis.Add(delta.TotalSeconds);
                    i++;
                }
            }

            return axis;
        }

        /// <summary>
        /// Two-pass connected-component labelling with 4-connectivity. The first pass labels each
        /// nonzero byte from its left and upper neighbours and merges clashing labels with Union.
        /// The second pass ties every object to its root. One centre per root is then returned.
        /// </summary>
        private unsafe List<PointF> CalcBlobPositions(IImage image)
        {
            List<PointF> blobPos = new List<PointF>();
            DMImageDescription imageDesc = image.GetImageDescription();
            DMChannelDescription chanDesc = imageDesc.GetChannelDescription(0);
            ushort numObjects = 0;

            // Indexed [column, row]; 0 marks background and labels start at 1.
            ushort[,] labelMatrix = new ushort[imageDesc.GetDimDescription(EDimIdentifier.DimX).NumberOfElements,
                imageDesc.GetDimDescription(EDimIdentifier.DimY).NumberOfElements];
            m_binObjects = new List<BinaryObject>();

            ulong offset = 0;
            MemoryAccess memAccess = image.GetMemory(false);
            // Points at channel 0's first byte; the pointer is valid only until memAccess is
            // disposed after the first pass.
            byte* buffer = (byte*)((IntPtr)memAccess.GetMemoryPtr() + (int)chanDesc.MemoryOffset.BytesInc);

            // Make a first run to identify the binary objects and label them
            for (ushort r = 0; r < (ushort)imageDesc.GetDimDescription(EDimIdentifier.DimY).NumberOfElements; ++r)
            {
                for (ushort c = 0; c < (ushort)imageDesc.GetDimDescription(EDimIdentifier.DimX).NumberOfElements; ++c)
                {
                    byte bin = buffer[offset];
                    // The offset advances only by the X increment, so rows are read back to back
                    // with no separate row step.
                    offset += imageDesc.GetDimDescription(EDimIdentifier.DimX).MemoryIncrement.BytesInc;
                    if (bin > 0)
                    {
                        if ((c > 0) && (labelMatrix[c - 1, r] != 0))
                        {
                            // Left neighbour labelled: take the upper label if there is one,
                            // otherwise the left label. When the two labels differ, their objects
                            // are merged.
                            if ((r == 0) || (labelMatrix[c, r - 1] == 0))
                            {
                                labelMatrix[c, r] = labelMatrix[c - 1, r];
                            }
                            else
                            {
                                labelMatrix[c, r] = labelMatrix[c, r - 1];
                                if (labelMatrix[c - 1, r] != labelMatrix[c, r - 1])
                                {
                                    BinaryObject a = m_binObjects[labelMatrix[c - 1, r] - 1];
                                    BinaryObject b = m_binObjects[labelMatrix[c, r] - 1];
                                    // a and b must have same root
                                    Union(a, b);
                                }
                            }
                            // Passes the pixel coordinates to the object that owns the label just
                            // assigned.
                            m_binObjects[labelMatrix[c, r] - 1].Update(c, r);
                        }
                        else if ((r > 0) && (labelMatrix[c, r - 1] != 0))
                        {
                            // Only the upper neighbour is labelled, so the pixel joins that
                            // object.
                            if ((c == 0) || (labelMatrix[c - 1, r] == 0))
                            {
                                labelMatrix[c, r] = labelMatrix[c, r - 1];
                            }
                            else
                            {
                                labelMatrix[c, r] = labelMatrix[c, r - 1];
                                if (labelMatrix[c - 1, r] != labelMatrix[c, r - 1])
                                {
                                    BinaryObject a = m_binObjects[labelMatrix[c - 1, r] - 1];
                                    BinaryObject b = m_binObjects[labelMatrix[c, r] - 1];
                                    // a and b must have same root
                                    Union(a, b);
                                }
                            }
                            m_binObjects[labelMatrix[c, r] - 1].Update(c, r);
                        }
                        else
                        {
                            // No labelled neighbour, so a new object starts here; its label equals
                            // its list position plus one.
                            ++numObjects;
                            labelMatrix[c, r] = numObjects;
                            m_binObjects.Add(new BinaryObject(numObjects, c, r));
                        }
                    }
                    else
                    {
                        labelMatrix[c, r] = 0;
                    }
                }
            }
            memAccess.Dispose();

            // Make a second run with the combining array to label all objects with their root
            foreach (BinaryObject b in m_binObjects)
            {
                // Each object is combined with the object of its root, and FindRoot also repoints
                // its parent directly at that root.
                BinaryObject root = m_binObjects[FindRoot(b) - 1];
                b.Combine(root);
            }

            // create a list of all binary objects with the corresponding center coordinates
            foreach (BinaryObject bin in m_binObjects)
            {
                // Only roots (label equals parent) add a centre, so each connected region yields
                // one point.
                if (bin.label == bin.parent)
                {
                    if (bin.Area() < 0)
                    {
                        continue;
                    }
                    float[] center = bin.Center();
                    blobPos.Add(new PointF(center[0], center[1]));
                    }
            }

            return blobPos;
        }

        private ushort FindRoot(BinaryObject bin)
        {
            // Walks parent links until it reaches the object that is its own parent, then points
            // the starting object directly at that root; intermediate objects keep their links.
            BinaryObject curRoot = bin;
            while (curRoot.label != curRoot.parent)
            {
                curRoot = m_binObjects[curRoot.parent - 1];
            }
            bin.parent = curRoot.label;
            return curRoot.label;
        }

        /// <summary>
        /// Returns false when both are already in one set. Otherwise x's root is attached under
        /// y's root.
        /// </summary>
        private bool Union(BinaryObject x, BinaryObject y)
        {
            ushort xRoot = FindRoot(x);
            ushort yRoot = FindRoot(y);
            if (xRoot == yRoot)
                return false;
            // The root object, not x itself, is attached, so the whole of x's tree joins y's set.
            m_binObjects[xRoot - 1].parent = yRoot;

            return true;
        }

        /// <summary>
        /// Returns, for each point in pointsA, the vector to its nearest point in pointsB. If
        /// pointsB is empty, bestB stays (0,0) and the vector is (-pA.X, -pA.Y).
        /// </summary>
        private List<PointF> CalcVectors(List<PointF> pointsA, List<PointF> pointsB)
        {
            List<PointF> blobVec = new List<PointF>();

            int i = 0;
            foreach (PointF pA in pointsA)
            {
                double minDist = 1.0e21;
                PointF bestB = new PointF();
                foreach (PointF pB in pointsB)
                {
                    double a = pB.X - pA.X;
                    double b = pB.Y - pA.Y;
                    double dist = Math.Sqrt(a * a + b * b);
                    if (dist < minDist)
                    {
                        minDist = dist;
                        bestB.X = pB.X;
                        bestB.Y = pB.Y;
                    }
                }
                blobVec.Add(new PointF(bestB.X - pA.X, bestB.Y - pA.Y));
                i++;
            }

            return blobVec;
        }

        /// <summary>
        /// Euclidean nearest point. Ties keep the earlier point because only a strictly smaller
        /// distance replaces it, and an empty list returns (0,0).
        /// </summary>
        private PointF GetNearestNeighbor(List<PointF> pointsB, PointF pointA)
        {
            List<PointF> blobVec = new List<PointF>();

            double minDist = 1.0e21;
            PointF bestB = new PointF();
            foreach (PointF pB in pointsB)
            {
                double a = pB.X - pointA.X;
                double b = pB.Y - pointA.Y;
                double dist = Math.Sqrt(a * a + b * b);
                if (dist < minDist)
                {
                    minDist = dist;
                    bestB.X = pB.X;
                    bestB.Y = pB.Y;
                }
            }
            return bestB;
        }

        /// <summary>
        /// Returns one 2D plane: the first two dimensions are kept and every higher one is fixed at
        /// its position in nCurrent. nCurrent's length must equal the dimension count minus two,
        /// otherwise null is returned.
        /// </summary>
        private IImage GetSubImage(IImage CurrentImage, int[] nCurrent)
        {
            // get the subimage that is displayed currently
            DMImageDescription description = CurrentImage.GetImageDescription();
            int nDistance = description.NumberOfDimensions;

            if ((nDistance) != (nCurrent.Length + 2)) { return null; }

            DMImageDescription newDescription = (DMImageDescription)description.Clone();
            newDescription.RemoveAllDimDescriptions();

            ulong offsetInBytes = 0;
            // determine memory offset
            for (int i = 0; i < nDistance; i++)
            {
                DMDimensionDescription dim = description.GetDimDescription(i);
                if (i < 2) newDescription.AddDimDescription(dim, true);
                else
                {
                    // Example: a third dimension with a 1,048,576-byte step at position 5 adds
                    // 5,242,880 bytes to the offset.
                    offsetInBytes += (uint)(nCurrent[i - 2]) * dim.MemoryIncrement.BytesInc;
                    dim.NumberOfElements = 1;
                }
            }
            return CurrentImage.GetSubImage(offsetInBytes, newDescription);
        }
    }
}
