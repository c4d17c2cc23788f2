/*
 * Keeps a queue of image-processing filters, each shown as a row in a two-column list (job
 * description and status), and runs them on a background thread, either at once or when the clock
 * reaches a chosen hour and minute. Position i in m_filterList belongs to row i of the list view,
 * so a row's index is used directly into the filter list. Moves, deletes, selection handling and
 * the worker's scans all take lock(this) while they touch both collections. The worker chooses its
 * next job by reading the status text of each row, sends every control change to the UI thread
 * through Invoke or BeginInvoke, and on exit resets the flag, the caption and the progress text
 * and re-enables the buttons. The two start buttons toggle m_running, and a running batch is
 * stopped by clearing that flag and setting StopExecution on the current filter.
 */
using VelmeTro.GUI;

namespace LASLife.Modules
{
	/// <summary>
	/// ControlPanel with Modules
	/// </summary>
	public class ModuleBatch : LMSControlPanel
	{
        #region Constants

        /// <summary>
        /// Captions for the two start buttons. Each button swaps between its start and stop wording
        /// as a batch is started and stopped, and the worker puts the start wording back when it
        /// ends.
        /// </summary>
        private const string mc_stringStartBatch = "Start Batch";
        private const string mc_stringStartBatchAt = "Start Batch at";
        private const string mc_stringStopBatch = "Stop Batch";
        private const string mc_stringStopBatchAt = "Stop Batch at";      
        /// <summary>
        /// The status texts also act as state. startBatch picks the next job by comparing a row's
        /// second cell with mc_stringPending and finds the running job by mc_stringProcessing. The
        /// delete button refuses rows marked mc_stringProcessing, so changing these strings changes
        /// that behaviour.
        /// </summary>
        private const string mc_stringPending = "Pending";
        private const string mc_stringDone = "Done";
        private const string mc_stringProcessing = "Processing";

        #endregion Constants

        #region Members

        /// <summary>
        /// Created in the constructor, then disposed and set to null in Dispose.
        /// </summary>
        private SoftwarePatterns.IObserver m_Observer;
        private LASLife.Process.ProcessSubjectNode m_ProcessSubject;

        protected System.Drawing.Bitmap m_Bitmap_Chain;

        // Some local controls elements
        private LMSListView m_ListView;
        private RALVONOTextBox m_TextBoxItemDesc;
        protected LMSLabel m_LabelName;

        // Buttons
        protected LMSButton m_startBatchButton = new LMSButton ();
        protected LMSButton m_startBatchAtTimeButton = new LMSButton ();
        protected LMSButton m_delJobButton = new LMSButton ();
        protected LMSButton m_ButtonMoveUp = new LMSButton ();
        protected LMSButton m_ButtonMoveDown = new LMSButton ();

        // Time to start at
        protected LMSNumericUpDown m_NumUpDownHours = new LMSNumericUpDown ();
        protected LMSNumericUpDown m_NumUpDownMinutes = new LMSNumericUpDown ();
        protected LMSLabel m_LabelHours = new LMSLabel ();
        protected LMSLabel m_LabelMinutes = new LMSLabel ();

        // Information about the progress
        protected LMSLabel m_LabelProgress = new LMSLabel ();

        /// <summary>
        /// Holds the panel most recently constructed. Each constructor stores itself here, so a
        /// second panel replaces the reference to the first.
        /// </summary>
        private static ModuleBatch m_Instance = null;

        /// <summary>
        /// Delegate shapes that let the Set... helpers call themselves again on the UI thread
        /// through Invoke when the worker thread calls them.
        /// </summary>
        private delegate void SetItemTextCallback (string text, int i);
        private delegate void SetTextCallback (string text);
        /// <summary>
        /// Worker thread running either startBatch or startBatchAt. While it is alive, neither
        /// start button launches another one.
        /// </summary>
        private System.Threading.Thread m_Thread;
        /// <summary>
        /// Run flag that both worker loops check on every pass, and clearing it ends the wait and
        /// stops new jobs from being picked. Because it is static, every instance shares the same
        /// flag.
        /// </summary>
        public static bool m_running = false;

        /// <summary>
        /// The filter the worker is running, kept so the stop buttons and Dispose can set its
        /// StopExecution.
        /// </summary>
        private ImageProcessing.Filter m_currentFilter = null;
        /// <summary>
        /// Clones of the queued filters, kept in the same order as the list rows. Every add, move
        /// and delete changes both collections together, so the shared index stays valid.
        /// </summary>
        private System.Collections.Generic.List<ImageProcessing.Filter> m_filterList 
            = new System.Collections.Generic.List<ImageProcessing.Filter> ();
        #endregion

        #region Nested classes

        /// <summary>
        /// Description of the current item
        /// </summary>
        internal class ItemInfo
        {
            public VelmeTro.Collections.GLSubItem CurrentSubItem;
            /// <summary>
            /// Set by the selection handler to the row last reported as selected. The move and
            /// delete buttons find its position with FindItemIndex, which gives -1 when no such row
            /// is in the list.
            /// </summary>
            public VelmeTro.Collections.GLItem CurrentItem;
            public VelmeTro.Collections.GLColumn CurrentColum;
            public int LastColumnIndex;
            public int LastRowIndex;
        }

        private ItemInfo m_ItemInfo = new ItemInfo();

        #endregion

        #region Constructor, Init and Dispose

        /// <summary>
        /// Loads the caption and bitmap from resources, builds and wires the controls, creates the
        /// observer, and registers itself as Instance last, once the controls exist.
        /// </summary>
        public ModuleBatch ()
        {
            m_ProcessSubject = LASLife.Process.ProcessSubjectNode.Instance;
            Text = ResLibrary.ResObj.Instance.GetString ("ID_ModuleBatch_Caption");
            Name = "ModuleBatch";

            m_Bitmap_Chain = ResLibrary.ResObj.Instance.GetBitmap ("ID_Bitmap_Chain");

            InitControl ();

            m_Observer = SoftwarePatterns.SubjectManager.CreateObserver ("ModuleBatch");
            LinkHelp ("DLG_process_batch_deconvolution.html");

            ModuleBatch.Instance = this;
        }

        /// <summary>
        /// Static access to the panel the constructor registered. It is null until a panel has been
        /// built.
        /// </summary>
        public static ModuleBatch Instance
        {
            get
            {
                return m_Instance;
            }
            set
            {
                m_Instance = value;
            }
        }

        /// <summary>
        /// Runs only on a disposing call. It disposes the observer, signals a live worker to stop
        /// through m_running and the current filter's StopExecution, and empties the job queue. It
        /// does not wait for the thread to end.
        /// </summary>
        protected override void Dispose (bool disposing)
        {
            if (disposing)
            {
                if (m_Observer != null)
                {
                    m_Observer.Dispose ();
                    m_Observer = null;
                }

                // A worker thread started by this panel is asked to stop, and the job list is cleared.
                if ((m_Thread != null) && m_Thread.IsAlive)
                {
                    m_running = false;
                    if (m_currentFilter != null)
                    {
                        m_currentFilter.StopExecution = true;
                    }
                }
                m_filterList.Clear ();
            }

            base.Dispose (disposing);
        }

        /// <summary>
        /// Sets Name again and builds the child controls. The constructor calls it before it
        /// creates the observer.
        /// </summary>
        private void InitControl ()
        {
            Name = "ModuleBatch";
            CreateModules ();
        }

        /// <summary>
        /// Column 0 holds the job description and column 1 the status, and all the status code
        /// reads SubItems[1]. The first column takes the panel's width at the moment the column is
        /// created.
        /// </summary>
        private void CreateColumnHeader ()
        {
            VelmeTro.Collections.GLColumn column1 = new VelmeTro.Collections.GLColumn ("Batch Job");
            column1.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            column1.ActivatedEmbeddedType = VelmeTro.GUI.GLActivatedEmbeddedTypes.TextBox;
            column1.Width = Width;
            m_ListView.Columns.Add (column1);

            VelmeTro.Collections.GLColumn column2 = new VelmeTro.Collections.GLColumn ("Status");
            column2.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            column2.ActivatedEmbeddedType = VelmeTro.GUI.GLActivatedEmbeddedTypes.TextBox;
            m_ListView.Columns.Add (column2);
        }

        /// <summary>
        /// Creates the list view, buttons, labels and spinners, hooks up the click handlers and
        /// adds every control to Controls. Sizes and positions are set later by ResizeModules.
        /// </summary>
        private void CreateModules ()
        {
            #region ListView creation
            m_ListView = new LMSListView ();

            m_ListView.Anchor = System.Windows.Forms.AnchorStyles.Top
                | System.Windows.Forms.AnchorStyles.Left
                | System.Windows.Forms.AnchorStyles.Right;

            m_ListView.ItemWordWrap = false;
            m_ListView.Selectable = true;
            m_ListView.FullRowSelect = true;
            m_ListView.AllowMultiselect = false;
            m_ListView.AutoHeight = false;

            CreateColumnHeader ();
            #endregion ListView creation

            #region Control creation
            m_delJobButton.Click += new System.EventHandler (this.m_delJobButton_Click);
            m_delJobButton.Text = "Delete Job";

            m_startBatchButton.Click += new System.EventHandler (this.m_startBatchButton_Click);
            m_startBatchButton.Text = mc_stringStartBatch;

            m_startBatchAtTimeButton.Click += new System.EventHandler (this.m_startBatchAtTimeButton_Click);
            m_startBatchAtTimeButton.Text = mc_stringStartBatchAt;

            m_ButtonMoveUp.Click += new System.EventHandler (this.m_ButtonMoveUp_Click);
            m_ButtonMoveUp.Text = "Move Up";

            m_ButtonMoveDown.Click += new System.EventHandler (this.m_ButtonMoveDown_Click);
            m_ButtonMoveDown.Text = "Move Down";

            m_LabelHours.Anchor = System.Windows.Forms.AnchorStyles.Top
                | System.Windows.Forms.AnchorStyles.Left
                | System.Windows.Forms.AnchorStyles.Right;
            // Separator shown between the hour and minute spinners.
            m_LabelHours.Text = " :";
            m_LabelHours.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            m_LabelHours.Font = new System.Drawing.Font ("Arial", 13.0f);

            m_LabelMinutes.Anchor = System.Windows.Forms.AnchorStyles.Top
                | System.Windows.Forms.AnchorStyles.Left
                | System.Windows.Forms.AnchorStyles.Right;
            m_LabelMinutes.Text = "";
            m_LabelMinutes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            m_LabelName = new LMSLabel ();
            m_LabelName.Anchor = System.Windows.Forms.AnchorStyles.Top
                | System.Windows.Forms.AnchorStyles.Left
                | System.Windows.Forms.AnchorStyles.Right;
            m_LabelName.Text = "Job Description: -";
            m_LabelName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            m_TextBoxItemDesc = new RALVONOTextBox ();
            m_TextBoxItemDesc.Multiline = true;
            m_TextBoxItemDesc.Anchor = System.Windows.Forms.AnchorStyles.Top
                | System.Windows.Forms.AnchorStyles.Bottom
                | System.Windows.Forms.AnchorStyles.Left
                | System.Windows.Forms.AnchorStyles.Right;
            m_TextBoxItemDesc.ReadOnly = true;

            m_LabelProgress.Anchor = System.Windows.Forms.AnchorStyles.Top
                | System.Windows.Forms.AnchorStyles.Left
                | System.Windows.Forms.AnchorStyles.Right;
            m_LabelProgress.Text = "";
            m_LabelProgress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            // The spinners cover a 24-hour clock, 0 to 23 and 0 to 59, and start at the time the
            // panel was built. startBatchAt waits for an exact match with DateTime.Now, so a time
            // that has already passed today is reached only the next day.
            m_NumUpDownHours.Maximum = 23;
            m_NumUpDownHours.Minimum = 0;
            m_NumUpDownHours.TotalDigits = 2;
            m_NumUpDownHours.Value = System.DateTime.Now.Hour;

            m_NumUpDownMinutes.Maximum = 59;
            m_NumUpDownMinutes.Minimum = 0;
            m_NumUpDownMinutes.TotalDigits = 2;
            m_NumUpDownMinutes.Value = System.DateTime.Now.Minute;


            #endregion Control creation

            #region Add Controls

            Controls.Add (m_ListView);
            Controls.Add (m_startBatchButton);
            Controls.Add (m_startBatchAtTimeButton);
            Controls.Add (m_ButtonMoveUp);
            Controls.Add (m_ButtonMoveDown);
            Controls.Add (m_NumUpDownHours);
            Controls.Add (m_NumUpDownMinutes);
            Controls.Add (m_LabelHours);
            Controls.Add (m_LabelMinutes);
            Controls.Add (m_LabelProgress);
            Controls.Add (m_delJobButton);
            Controls.Add (m_TextBoxItemDesc);
            Controls.Add (m_LabelName);

            #endregion

        }

        /// <summary>
        /// Lets the base class handle the event first, then lays the controls out again from the
        /// new Width and Height.
        /// </summary>
        protected override void OnResize (System.EventArgs e)
        {
            base.OnResize (e);
            ResizeModules ();
        }

        /// <summary>
        /// Stacks the controls from top to bottom with 8-pixel side margins. The list starts at
        /// y=30 and takes a third of the height, the buttons are 25 pixels high in two columns
        /// split at Width/2, and the time row sits beside the start-at button. Example: a 400 by
        /// 600 panel gives a 384 by 200 list and buttons 184 wide.
        /// </summary>
        private void ResizeModules ()
        {
            m_ListView.Location = new System.Drawing.Point (8, 30);
            m_ListView.Size = new System.Drawing.Size (Width - 16, Height / 3);

            m_ButtonMoveUp.Location = new System.Drawing.Point (8, m_ListView.Bottom + 5);
            m_ButtonMoveUp.Size = new System.Drawing.Size (Width / 2 - 16, 25);

            m_ButtonMoveDown.Location = new System.Drawing.Point (Width / 2, m_ListView.Bottom + 5);
            m_ButtonMoveDown.Size = new System.Drawing.Size (Width / 2 - 16, 25);

            m_startBatchButton.Location = new System.Drawing.Point (8, m_ButtonMoveUp.Bottom + 5);
            m_startBatchButton.Size = new System.Drawing.Size (Width / 2 - 16, 25);

            m_delJobButton.Location = new System.Drawing.Point (Width / 2, m_ButtonMoveDown.Bottom + 5);
            m_delJobButton.Size = new System.Drawing.Size (Width / 2 - 16, 25);

            m_startBatchAtTimeButton.Location = new System.Drawing.Point (8, m_startBatchButton.Bottom + 5);
            m_startBatchAtTimeButton.Size = new System.Drawing.Size (Width / 2 - 16, 25);

            m_NumUpDownHours.Width = 50;
            m_NumUpDownHours.Location = new System.Drawing.Point (m_startBatchAtTimeButton.Right + 8, m_startBatchButton.Bottom + 5);

            m_LabelHours.Width = 20;
            m_LabelHours.Location = new System.Drawing.Point (m_NumUpDownHours.Right, m_startBatchButton.Bottom + 5);

            m_NumUpDownMinutes.Width = 50;
            m_NumUpDownMinutes.Location = new System.Drawing.Point (m_LabelHours.Right, m_startBatchButton.Bottom + 5);

            m_LabelMinutes.Width = 20;
            m_LabelMinutes.Location = new System.Drawing.Point (m_NumUpDownMinutes.Right, m_startBatchButton.Bottom + 5);

            m_LabelName.Location = new System.Drawing.Point (8, m_startBatchAtTimeButton.Bottom + 5);
            m_LabelName.Size = new System.Drawing.Size (Width - 16, 25);

            m_TextBoxItemDesc.Location = new System.Drawing.Point (8, m_LabelName.Bottom + 3);
            // The text box fills the remaining height but leaves 100 pixels below it. That space
            // holds the 5-pixel gap and the 90-pixel progress label placed under it.
            m_TextBoxItemDesc.Size = new System.Drawing.Size (Width - 16, Height - m_LabelName.Bottom - 100);

            m_LabelProgress.Width = Width - 16;
            m_LabelProgress.Height = 90;
            m_LabelProgress.Location = new System.Drawing.Point (8, m_TextBoxItemDesc.Bottom + 5);
        }
        #endregion Constructor, Init & Dispose

        #region public methods
        /// <summary>
        /// Adds a clone of f to the queue and appends a row with the same index, showing f's batch
        /// description and the Pending status. The change handler is attached before the row is
        /// selected, so selection changes on this row go to m_Item_ChangedEvent, which shows the
        /// job's details.
        /// </summary>
        public void AddFilterToBatch (ImageProcessing.Filter f)
        {
            m_filterList.Add ((ImageProcessing.Filter)f.Clone ());
            VelmeTro.Collections.GLItem item = new VelmeTro.Collections.GLItem (m_ListView);

            VelmeTro.Collections.GLSubItem subitem1 = new VelmeTro.Collections.GLSubItem ();
            subitem1.Text = f.BatchJobDescription ();
            item.SubItems.Add (subitem1);

            VelmeTro.Collections.GLSubItem subitem2 = new VelmeTro.Collections.GLSubItem ();
            subitem2.Text = mc_stringPending;
            item.SubItems.Add (subitem2);

            m_ListView.Items.Add (item);
            item.ChangedEvent += new VelmeTro.SubControls.ChangedEventHandler (this.m_Item_ChangedEvent);
            item.Selected = true;
            m_ListView.Invalidate ();
            m_ListView.Update ();
        }
        #endregion public methods

        #region private methods

        /// <summary>
        /// Wait until the chosen start time occurs and start the batch.
        /// </summary>
        private void startBatchAt ()
        {
            // Checks the clock once a second on the worker thread. Both hour and minute must
            // match, so with 14 and 5 set the batch starts at any second of 14:05. Clearing
            // m_running ends the wait without starting anything.
            while (m_running == true)
            {
                System.DateTime currentTime = System.DateTime.Now;
                if (currentTime.Hour == m_NumUpDownHours.Value &&
                    currentTime.Minute == m_NumUpDownMinutes.Value)
                {
                    // The batch runs on this same thread. Its finally block clears m_running,
                    // restores the start caption and re-enables the buttons, and the start-at
                    // caption is restored just after it returns.
                    startBatch ();
                    SetBatchButtonAtText (mc_stringStartBatchAt);
                    break;
                }
                // A one-second sleep keeps the minute-level check cheap and cannot miss a whole
                // minute.
                System.Threading.Thread.Sleep (1000);
            }
        }

        /// <summary>
        /// Process the pending batch jobs one after another while the batch is running.
        /// </summary>
        private void startBatch ()
        {
            // The outer finally runs however the loop ends: no Pending row is left, m_running was
            // cleared, or an exception was traced. It resets the flag, the caption and the
            // progress text, then queues InvokeOnExitThread on the UI thread.
            try
            {
                int itemIndex;
                try
                {
                    while (m_running == true)
                    {
                        lock (this)
                        {
                            // Scans under the lock so the UI handlers cannot reorder the two lists
                            // during the scan. The first row with Pending status gives the filter
                            // at the same index. For example, rows Done, Pending, Pending give
                            // itemIndex 1. If no row matches, itemIndex ends equal to the count.
                            itemIndex = 0;
                            foreach (ImageProcessing.Filter f in m_filterList)
                            {
                                if (m_ListView.Items [itemIndex].SubItems [1].Text == mc_stringPending)
                                {
                                    m_currentFilter = f;
                                    break;
                                }
                                itemIndex++;
                            }
                        }

                        // Every row is Done or Processing, so the batch ends and the finally block
                        // resets the panel.
                        if (itemIndex == m_filterList.Count)
                        {
                            // No pending job found
                            break;
                        }

                        // Change list item substatus
                        SetItemStatusText (mc_stringProcessing, itemIndex);

                        // The create output data
                        if (m_currentFilter is ImageProcessing.ImageToImageFilter && m_running == true)
                        {
                            // This branch runs only for image-to-image filters, and only while the
                            // batch is still running. Any other filter type goes straight to the
                            // status update below and is marked Done.
                            ImageProcessing.ImageToImageFilter imageFilter
                                = (ImageProcessing.ImageToImageFilter)m_currentFilter;

                            // The filter's previous progress handler is disposed and replaced with
                            // a fresh one. ProgressInterface_Progress is attached for this run and
                            // detached once GenerateOutputData returns.
                            imageFilter.ProgressInterface.Dispose ();
                            imageFilter.ProgressInterface = new ImageProcessing.ProgressHandler ();
                            ImageProcessing.ProgressHandler.ProgressEventHandler eventHandler;
                            eventHandler = new ImageProcessing.ProgressHandler.ProgressEventHandler (ProgressInterface_Progress);
                            imageFilter.ProgressInterface.Progress += eventHandler;

                            // Runs the job synchronously on the worker thread. While it runs, the
                            // stop buttons can set StopExecution on this filter.
                            imageFilter.GenerateOutputData ();
                            TaldeVel.DMImage inputImage
                                = imageFilter.InputImage as TaldeVel.DMImage;
                            TaldeVel.DMImage result
                                = imageFilter.OutputImage as TaldeVel.DMImage;

                            imageFilter.ProgressInterface.Progress -= eventHandler;

                            // The requested name is the input image's name followed by "Batch" and
                            // the filter's suffix. GenerateNewName receives that name for the
                            // result.
                            string suffix = "Batch" + imageFilter.GetSuffixString ();

                            // The result is placed under the input image's parent element. If
                            // getting that parent throws, a new experiment named "Batch" is
                            // created and its ID is used instead.
                            int parentID = -1;
                            try
                            {
                                parentID = inputImage.GetParentElement ().GetElementID ();
                            }
                            catch
                            {
                                TaldeVel.DMExperiment newExp
                                    = TaldeVel.DMExperiment.CreateNewExperiment ("Batch");
                                parentID = newExp.GetElementID ();
                            }

                            // If the output is null or is not a DMImage, there is nothing to move
                            // or rename.
                            if (result != null)
                            {
                                GUISubject.DataManager.Instance.DataContainer.MoveElement (result.ElementID, parentID);
                                result.Name = GUISubject.Helper.ExperimentTreeHelper.GenerateNewName (result, inputImage.Name + suffix);
                            }
                        }

                        // Finds the row marked Processing by scanning again instead of reusing
                        // itemIndex, because the move buttons may have shifted that row while the
                        // job ran.
                        itemIndex = 0;
                        lock (this)
                        {
                            foreach (ImageProcessing.Filter f in m_filterList)
                            {
                                if (m_ListView.Items [itemIndex].SubItems [1].Text == mc_stringProcessing)
                                {
                                    break;
                                }
                                itemIndex++;
                            }
                        }
                        // A job that finishes while the batch is still running becomes Done. If
                        // stop was pressed during the job, the row goes back to Pending, so a
                        // later start picks it up again.
                        if (m_running == true)
                        {
                            SetItemStatusText (mc_stringDone, itemIndex);
                        }
                        else
                        {
                            SetItemStatusText (mc_stringPending, itemIndex);
                        }
                    }
                }
                catch (System.Exception exc)
                {
                    // Any exception ends the whole batch, not just the current job. It is traced
                    // here, and the finally block then resets the panel.
                    SoftwarePatterns.DebugTracer debugTracer = new SoftwarePatterns.DebugTracer ();
                    debugTracer.Write (exc);
                    debugTracer.Trace ();
                }

            }
            finally
            {
                m_running = false;
                SetBatchButtonText (mc_stringStartBatch);
                SetProgressText ("");
                // BeginInvoke queues the final refresh on the UI thread and does not wait for it,
                // so the worker thread can finish at once.
                BeginInvoke (new System.Windows.Forms.MethodInvoker (InvokeOnExitThread));
            }
        }
        
        void ProgressInterface_Progress (double progress, string message)
        {
            int cur = (int)(progress * 100 + 0.5);
            string temp = "Current Job Progress: " + cur + "%" + System.Environment.NewLine;
            for (int i = 0; i < message.Length; i++)
            {
                temp = temp + message[i];
                if ((i % 60 == 0) && (i > 0))
                    temp = temp + System.Environment.NewLine;
            }
            SetProgressText (temp);
        }

        /// <summary>
        /// All the Set... helpers follow this pattern. Called off the UI thread, the helper calls
        /// itself again through Invoke, which blocks the worker until the UI thread has made the
        /// change. On the UI thread it sets the control directly.
        /// </summary>
        private void SetProgressText (string text)
        {
            if (this.m_LabelProgress.InvokeRequired)
            {
                SetTextCallback d = new SetTextCallback (SetProgressText);
                this.Invoke (d, new object [] { text });
            }
            else
            {
                this.m_LabelProgress.Text = text;
            }
        }

        /// <summary>
        /// Runs on the UI thread after the worker ends. It repaints the list with the final
        /// statuses and re-enables both start buttons and the process-control buttons.
        /// </summary>
        private void InvokeOnExitThread ()
        {
            m_ListView.Invalidate ();
            m_ListView.Update ();
            m_startBatchButton.Enabled = true;
            m_startBatchAtTimeButton.Enabled = true;
            ChangeButtonsEnable (true);
        }

        /// <summary>
        /// index is the row position, the same one used in m_filterList, and column 1 is the status
        /// cell.
        /// </summary>
        private void SetItemStatusText (string text, int index)
        {
            if (this.m_ListView.InvokeRequired)
            {
                SetItemTextCallback d = new SetItemTextCallback (SetItemStatusText);
                this.Invoke (d, new object [] { text, index });
            }
            else
            {
                m_ListView.Items [index].SubItems [1].Text = text;
            }
        }

        /// <summary>
        /// Sets the caption of the plain start button, calling itself through Invoke when the
        /// caller is off the UI thread.
        /// </summary>
        private void SetBatchButtonText (string text)
        {
            if (this.m_startBatchButton.InvokeRequired)
            {
                SetTextCallback d = new SetTextCallback (SetBatchButtonText);
                this.Invoke (d, new object [] { text });
            }
            else
            {
                m_startBatchButton.Text = text;
            }
        }

        /// <summary>
        /// Sets the caption of the start-at button in the same way. startBatchAt calls it from the
        /// worker once the batch has returned.
        /// </summary>
        private void SetBatchButtonAtText (string text)
        {
            if (this.m_startBatchAtTimeButton.InvokeRequired)
            {
                SetTextCallback d = new SetTextCallback (SetBatchButtonAtText);
                this.Invoke (d, new object [] { text });
            }
            else
            {
                m_startBatchAtTimeButton.Text = text;
            }
        }

        /// <summary>
        /// Switches the Apply, Reset and Preview buttons of the shared process-control subject on
        /// or off, then calls SubjectManager.Update. Does nothing when that subject is null.
        /// </summary>
        private void ChangeButtonsEnable (bool enable)
        {
            if (LASLife.Process.ProcessControl.ProcessControlSubject != null)
            {
                LASLife.Process.ProcessControl.ProcessControlSubject.ChangeButtons.ApplyEnabled.Value
                    = enable;
                LASLife.Process.ProcessControl.ProcessControlSubject.ChangeButtons.ResetEnabled.Value
                    = enable;
                LASLife.Process.ProcessControl.ProcessControlSubject.ChangeButtons.PreviewEnabled.Value
                    = enable;
                SoftwarePatterns.SubjectManager.Update ();
            }
        }

        #endregion

        #region Events Buttons

        /// <summary>
        /// Toggles on m_running. Starting sets the flag before the thread starts, so startBatchAt's
        /// first check passes, puts the stop caption on this button and disables the plain start
        /// button. Stopping clears the flag, restores both buttons and asks the current filter to
        /// stop. A thread still alive from an earlier run blocks a new start.
        /// </summary>
        private void m_startBatchAtTimeButton_Click (object sender, System.EventArgs e)
        {
            try
            {
                if (m_running == false)
                {
                    if ((m_Thread != null) && m_Thread.IsAlive)
                    {
                        //already started 
                        return;
                    }

                    m_running = true;
                    m_startBatchAtTimeButton.Text = mc_stringStopBatchAt;
                    m_startBatchButton.Enabled = false;
                    m_Thread = new System.Threading.Thread (new System.Threading.ThreadStart (startBatchAt));
                    m_Thread.Start ();
                }
                else
                {
                    m_running = false;
                    m_startBatchAtTimeButton.Text = mc_stringStartBatchAt;
                    m_startBatchButton.Enabled = true;
                    if (m_currentFilter != null)
                    {
                        m_currentFilter.StopExecution = true;
                    }
                }
            }
            catch (System.Exception exc)
            {
                SoftwarePatterns.DebugTracer debugTracer = new SoftwarePatterns.DebugTracer ();
                debugTracer.Write (exc);
                debugTracer.Trace ();
            }
        }

        /// <summary>
        /// Same toggle for an immediate batch. It also disables the process-control buttons while
        /// the batch runs and enables them again when stopped. Stopping here only signals the
        /// worker and does not wait for the running job to return.
        /// </summary>
        private void m_startBatchButton_Click (object sender, System.EventArgs e)
        {
            try
            {
                if (m_running == false)
                {
                    if ((m_Thread != null) && m_Thread.IsAlive)
                    {
                        //already started 
                        return;
                    }

                    // The flag is set before the thread starts, so startBatch's loop condition
                    // holds on its first check.
                    m_running = true;
                    ChangeButtonsEnable (false);

                    m_startBatchButton.Text = mc_stringStopBatch;
                    m_startBatchAtTimeButton.Enabled = false;
                    m_Thread = new System.Threading.Thread (new System.Threading.ThreadStart (startBatch));
                    m_Thread.Start ();
                }
                else
                {
                    m_running = false;
                    ChangeButtonsEnable (true);
                    m_startBatchButton.Text = mc_stringStartBatch;
                    m_startBatchAtTimeButton.Enabled = true;
                    if (m_currentFilter != null)
                    {
                        m_currentFilter.StopExecution = true;
                    }
                }
            }
            catch (System.Exception exc)
            {
                SoftwarePatterns.DebugTracer debugTracer = new SoftwarePatterns.DebugTracer ();
                debugTracer.Write (exc);
                debugTracer.Trace ();
            }
        }

        /// <summary>
        /// Swaps the selected row with the row above it in both the filter list and the list view,
        /// under the lock, so the worker's scans see both in the same order. Example: at index 2,
        /// Reverse(1, 2) swaps filters 1 and 2 and the row is reinserted at 1 and selected. Row 0,
        /// or no selection (-1), does nothing.
        /// </summary>
        private void m_ButtonMoveUp_Click (object sender, System.EventArgs e)
        {
            lock (this)
            {
                int index = m_ListView.Items.FindItemIndex (m_ItemInfo.CurrentItem);
                if (index > 0)
                {
                    m_filterList.Reverse (index - 1, 2);

                    VelmeTro.Collections.GLItem itemToSwap = m_ListView.Items [index];
                    m_ListView.Items.RemoveAt (index);
                    m_ListView.Items.Insert (index - 1, itemToSwap);
                    m_ListView.Items [index - 1].Selected = true;

                    m_ListView.Invalidate ();
                    m_ListView.Update ();
                }
            }
        }

        /// <summary>
        /// Works like move up, but the selected row needs a row below it. Example: at index 0 of 3,
        /// Reverse(0, 2) swaps filters 0 and 1 and the row is reinserted at 1. Add is used instead
        /// of Insert when index + 1 is beyond m_ListView.Count.
        /// </summary>
        private void m_ButtonMoveDown_Click (object sender, System.EventArgs e)
        {
            lock (this)
            {
                int index = m_ListView.Items.FindItemIndex (m_ItemInfo.CurrentItem);
                if (index >= 0 && index < m_filterList.Count - 1)
                {
                    m_filterList.Reverse (index, 2);

                    VelmeTro.Collections.GLItem itemToSwap = m_ListView.Items [index];
                    m_ListView.Items.RemoveAt (index);
                    if (index + 1 > m_ListView.Count)
                    {
                        m_ListView.Items.Add (itemToSwap);
                    }
                    else
                    {
                        m_ListView.Items.Insert (index + 1, itemToSwap);
                    }
                    m_ListView.Items [index + 1].Selected = true;

                    m_ListView.Invalidate ();
                    m_ListView.Update ();
                }
            }
        }

        /// <summary>
        /// When a row is selected, remembers it for the move and delete buttons and shows its
        /// filter's InfoString. A row that cannot be found shows "Error" instead. Deselection
        /// events are ignored, so CurrentItem keeps the last selected row.
        /// </summary>
        private void m_Item_ChangedEvent (object source, VelmeTro.SubControls.ChangedEventArgs e)
        {
            lock (this)
            {
                if (e.ChangedType == VelmeTro.SubControls.ChangedTypes.IsSelected)
                {
                    if (e.Item.Selected == true)
                    {
                        m_ItemInfo.CurrentItem = e.Item;
                        int index = m_ListView.Items.FindItemIndex (m_ItemInfo.CurrentItem);
                        if (index >= 0)
                        {
                            m_TextBoxItemDesc.Text = m_filterList [index].InfoString ();
                        }
                        else
                        {
                            m_TextBoxItemDesc.Text = "Error";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the selected job from both the filter list and the list view at the same index,
        /// unless its status is Processing. A running job therefore cannot be deleted. Afterwards
        /// the row above is selected, or the description is cleared when the first row was removed.
        /// </summary>
        private void m_delJobButton_Click (object sender, System.EventArgs e)
        {
            lock (this)
            {
                int index = m_ListView.Items.FindItemIndex (m_ItemInfo.CurrentItem);
                if (index >= 0)
                {
                    if (m_ListView.Items [index].SubItems [1].Text != mc_stringProcessing)
                    {
                        m_filterList.RemoveAt (index);
                        m_ListView.Items.Remove (index);
                        if (index > 0)
                        {
                            m_ListView.Items [index - 1].Selected = true;
                        }
                        else
                        {
                            m_TextBoxItemDesc.Text = "";
                        }
                        
                        m_ListView.Invalidate ();
                        m_ListView.Update ();
                    }
                }
            }
        }
        #endregion
    }
}
