/*
 * Writes one experiment, chosen by ID, to a .lif file through DataContainerClient.SaveElement.
 * Progress goes to the GUI through SaveCallback. Before writing, it adds custom-LUT attachments to
 * the experiment's images and compares the estimated file size with the free space on the target
 * drive. An exception inside SaveCallback is stored in fields rather than thrown, and it is
 * handled after SaveElement returns with an error report and an Abort/Retry/Ignore box. The result
 * is true for a successful save, for a save that was not needed and for an ID that is not an
 * experiment. It is false for a failure, a cancelled dialog or a refusal because of disk space.
 */
using System;
using System.Windows.Forms;
using System.IO;
using SoftwarePatterns;
using TaldeVel;
using CommonDataStructures.LUTs;
using CommonDataStructures.Attachments;
using CommonDataStructures;
using ResLibrary;
using LASLife.GUI;
using VelmeTro.Win32;
using LASLife;
using GUISubject.ParameterSafes;

namespace GUISubject.Commands
{
    /// <summary>
    /// Summary description for Command_SaveDMExperiment.
    /// </summary>
    class Command_SaveDMExperiment : Command
    {
        /// <summary>
        /// Element ID of the experiment to save; it must be set before Do is called.
        /// </summary>
        public int ID;
        /// <summary>
        /// When true, the save dialog is shown even for an experiment that has already been saved.
        /// </summary>
        public bool bSaveAs;

        override protected bool DoCommand()
        {
            bool UserCancelled = false;

            DMObject obj = null;
            try
            {
                obj = DataManager.Instance.Factory.GetElement(ID);
            }
            catch(DMException)
            {}
            // Despite its name, this holds true for success and false for failure. It starts true,
            // so an ID that is not an experiment skips the error box and returns true.
            bool somethingWentWrong = true;

            if ((obj != null) && (obj is DMExperiment))
            {
                DMExperiment exp = (DMExperiment) obj;
                bool alreadySavedAtLeastOnce = exp.GetIsSavedFlag();

                // An experiment that has never been saved always goes through the dialog, since it
                // has no path of its own yet.
                bSaveAs |= !alreadySavedAtLeastOnce;
                
                // An experiment with no changes is not written again unless Save As was asked for;
                // this still returns true.
                if(!obj.GetChangeFlagRecursive() && !bSaveAs)
                {
                    VelmeTro.GUI.RALVONOMessageBox.Show(
                        ResObj.Instance.GetString("ID_SaveUnnecessary"), 
                        ResObj.Instance.GetString("ID_Save_Title"), 
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Asterisk);
                	return true;
                }
                
                bool useFilename = true;
                string cstrfilename = exp.GetPath();
                if (bSaveAs)
                {
                    // show file dialog
                    SaveFileDialog saveFileDialog = new SaveFileDialog();

                    saveFileDialog.CheckPathExists = true;
                    string cstrInitialDirectory = ParameterSafe_ImageProcessingCommands.Instance.LastSaveDirectory;

                    // An unsaved experiment offers its name as the file name instead of its path.
                    if(!alreadySavedAtLeastOnce)
                    {
                        cstrfilename = exp.Name;
                    }

                    saveFileDialog.DefaultExt = ParameterSafe_ImageProcessingCommands.Instance.LastSaveFiler;
                    saveFileDialog.InitialDirectory = cstrInitialDirectory;
                    saveFileDialog.RestoreDirectory = true;
                    saveFileDialog.Filter = "lif files (*.lif)|*.lif";

                    try
                    {
                        // cannot deal with '/' in the filename
                        if(cstrfilename.IndexOf("/")>=0)
                        {
                            // A name that contains '/' or that Path.GetFullPath rejects is
                            // replaced by "Experiment" before it is offered in the dialog.
                            throw new Exception("");
                        }
                        // will raise an exception for invalid chars in file path
                        Path.GetFullPath(cstrfilename);
                    }
                    catch
                    {
                        cstrfilename = "Experiment";
                    }
                    saveFileDialog.FileName = cstrfilename;


                    DialogResult res = saveFileDialog.ShowDialog();
                    cstrfilename = saveFileDialog.FileName;
                    // this is the same as cancel
                    useFilename = (res == DialogResult.OK);
                    UserCancelled = (res == DialogResult.Cancel);
                }

                if(useFilename)
                {
                    int lifIndex = cstrfilename.Length;
                    int extIndex = cstrfilename.ToLower().LastIndexOf(".lif");
                    // usually the file name should have the suffix "lif"
                    if((lifIndex-extIndex)!=4)
                    {
                        cstrfilename = cstrfilename + ".lif";
                    }
                }

                if(useFilename) 
                {
                    try
                    {
                        MainFrame.Instance.Cursor = Cursors.WaitCursor;
                        // the new lut attachments for the custom luts in the current image
                        UpdateLUTAttachments(ID);
                        // now try to save
                        try
                        {
                            ulong estimatedFileSizeInByte = DataContainerClient.Instance().EstimateSaveElementSize(ID);
                            FileInfo saveInfo = new FileInfo(cstrfilename);
                            DriveInfo destDrive = new DriveInfo(saveInfo.DirectoryName);
                            // A save that is larger than the free space is refused; a save within
                            // 20 percent of it asks first. For example, with an estimate of 100
                            // MB, a drive with 110 MB free shows the warning and one with 90 MB
                            // free refuses.
                            if(estimatedFileSizeInByte > (ulong)destDrive.AvailableFreeSpace)
                            {
									System.Windows.Forms.MessageBox.Show("Not enough disk space on Drive "+ destDrive.Name + " to save the current experiment", "LAS AF", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return false;
                            }
                            if ((ulong)(estimatedFileSizeInByte*1.2) > (ulong)destDrive.AvailableFreeSpace)
                            {
                                if (System.Windows.Forms.MessageBox.Show("Warning low disk space on " + destDrive.Name + ".\r\nProceed with saving?","LAS AF", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                                {
                                    return false;
                                }
                            }
                        }
                        catch(Exception except1)
                        {
                            DebugTracer dt = new DebugTracer();
                            dt.Write(except1);
                            dt.Trace();
                        }
                        
                        somethingWentWrong = 
                            DataContainerClient.Instance().SaveElement(ID, cstrfilename, this.SaveCallback);
                        // The last-save extension, the directory and the MRU entry are updated
                        // only after a successful Save As; plain saves leave them as they are.
                        if(somethingWentWrong && bSaveAs)
                        {
                            ParameterSafe_ImageProcessingCommands.Instance.LastSaveFiler = Path.GetExtension(cstrfilename);
                            ParameterSafe_ImageProcessingCommands.Instance.LastSaveDirectory = Path.GetDirectoryName(cstrfilename);
                            ParameterSafe_MRUFiles.Instance.Add(Path.GetFullPath(cstrfilename));
                        }
                        // Set by SaveCallback when a progress update threw. It launches the
                        // error-report program, or else opens the debug log file. It then offers
                        // Abort, which exits the application; Retry and Ignore both carry on.
                        if( m_bErrorOnProgessUpdate == true)
                        {
                            string createReportProgram = CommonDataStructures.AppEnvironment.GetCreateErrorReportProgramName();
                            if(File.Exists(createReportProgram))
                            {
                                System.Diagnostics.Process.Start(createReportProgram);
                            }
                            else if(File.Exists(DebugSystem.FileName))
                            {
                                System.Diagnostics.Process.Start(DebugSystem.FileName);
                            }
                            string str = "An error occurred please contact your adminstrator.\n\n";
                            str += m_ErrorMsgOnProgessUpdate + "\n\n";

                            DialogResult ret = VelmeTro.GUI.RALVONOMessageBox.Show(
                                str, "LAS AF - Critical Error", 
                                MessageBoxButtons.AbortRetryIgnore, 
                                MessageBoxIcon.Error);
                            if(ret == DialogResult.Abort)
                            {
                                AppEnvironment.ApplicationAborted = true;
                                Application.Exit();
                            }
                        }
                    }
                    catch(Exception e)
                    {
                        DebugTracer dt = new DebugTracer();
                        dt.Write(e);
                        dt.Trace();
                        // Any exception in the save block counts as a failure and leads to the
                        // error box below.
                        somethingWentWrong = false;
                    }
                    finally
                    {
                        // The cursor and progress are reset on every path through the block,
                        // including the early returns for disk space.
                        MainFrame.Instance.Cursor = Cursors.Default;
                        GUISubjectNode.Instance.Progress.Set(1.0);
                        SubjectManager.Update();
                    }
                }
            }
            if(!somethingWentWrong)
            {
                VelmeTro.GUI.RALVONOMessageBox.Show(
                    ResObj.Instance.GetString("ID_UnableToSave"), 
                    ResObj.Instance.GetString("ID_Save_Title"), 
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Error);
            }
            if (somethingWentWrong)
                return !UserCancelled;
            else
                return false;
        }


        /// <summary>
        /// Message of the exception caught in SaveCallback, shown in the critical-error box.
        /// </summary>
        private string m_ErrorMsgOnProgessUpdate = "";

        /// <summary>
        /// Maps 0 to 100 percent to the GUI progress range of 0 to 1. It catches its own
        /// exceptions, so none reaches SaveElement. After the first error it stops updating the GUI
        /// for the rest of the save.
        /// </summary>
        protected void SaveCallback(string CurrentElementName, int ElementNr, int NumberOfElements, double ProgressPercentage)
        {
            try
            {
                if(m_bErrorOnProgessUpdate == false)
                {
                    GUISubjectNode.Instance.Progress.Set(ProgressPercentage/100.0);
                    SubjectManager.Update();
                    WindowsAPI.DoPaintEvents(); // for connecting process
                    if (__TestException) 
                    {
                        throw new Exception("Test Exception");
                    }
                }
            }
            catch(System.Exception e)
            {
                DebugTracer dt = new DebugTracer();
                dt.WriteLine ("Unhandeled Exception!");
                dt.Write(e);
                dt.Trace();
                DebugSystem.Flush();
                m_bErrorOnProgessUpdate = true;
                m_ErrorMsgOnProgessUpdate = e.Message;
            }
        }

        /// <summary>
        /// Set once a progress update has failed; it is checked after SaveElement returns. It is
        /// not reset in the code shown.
        /// </summary>
        private bool m_bErrorOnProgessUpdate = false;
        /// <summary>
        /// When true, the callback throws on purpose, to exercise the error-report path.
        /// </summary>
        private bool __TestException = false;

        /// <summary>
        /// Collects, for each image in the experiment, the custom LUTs named by its channels, and
        /// attaches them to the image as one CustomLUTsAttachment. Images with no custom LUT get no
        /// attachment.
        /// </summary>
        private void UpdateLUTAttachments(int elementID)
        {
            System.Collections.Generic.List<DCNode> images = ExperimentManager.CreateInputList(elementID, typeof(DMImage), true);
            // identify the images that need to be addressed
                
            //loop over all images in the current experiment
            foreach(DCNode imageNode in images)
            {
                // load the current image description
                DMImageDescription imageDescription = imageNode.ImageDescription;
                if( imageDescription != null )
                {
                    CustomLUTsAttachment luts = new CustomLUTsAttachment();
                    // loop over all channels of the current image
                    for(int i=0; i<imageDescription.NumberOfChannels; i++)
                    {
                        string lutName = imageDescription.GetChannelDescription(i).LUTName;
                        LUT lutObj = LUTRepository.Instance.GetLUT(lutName);
                        // Non-custom LUTs and names that are not in the repository are left out.
                        if( lutObj != null && lutObj.IsCustomLUT )
                        {
                            luts.LUTs.Add(lutObj);
                        }
                    }
                    if(luts.LUTs.Count != 0)
                    {
                        DMImage containerElement = imageNode.GetDataContainerElement() as DMImage;
                        if( containerElement != null )
                        {
                            containerElement.SetAttachment(luts, true);
                        }
                    }
                }
            }
        }

    }
}
