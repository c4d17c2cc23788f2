/*
 * Opens an experiment file and makes it the selected element in the experiment tree. The steps are
 * a licence check, then a file dialog unless preLoadFileName is set, then a choice by extension.
 * .lei and .tif files go through LCSExperimentLoader. .lif files go through
 * DataContainerClient.LoadElement, with progress reported through LoadCallback. When the licence
 * has a secured folder, a .lif file outside it needs a stored password. The loaded element is then
 * attached under element 1 and encoded with that password. On success, the extension, directory
 * and full path are saved in ParameterSafe_ImageProcessingCommands and ParameterSafe_MRUFiles for
 * the next open.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using SoftwarePatterns;
using TaldeVel;
using CommonDataStructures;
using CommonDataStructures.License;
using ResLibrary;
using ImageProcessing;
using LASLife.Process;
using LASLife.GUI;
using VelmeTro.Win32;
using LASLife;
using GUISubject.ParameterSafes;

namespace GUISubject.Commands
{
    /// <summary>
    /// Summary description for Command_LoadDMExperiment.
    /// </summary>
    class Command_LoadDMExperiment : Command
    {
        /// <summary>
        /// When not empty, this file is loaded directly and no dialog is shown.
        /// </summary>
        public string preLoadFileName = "";
        
        /// <summary>
        /// Selects the experiment's last child, or the experiment itself when it has no children,
        /// and updates the subjects; any error is only traced.
        /// </summary>
        void ActivateExperiment(int ExperimentID)
        {
            try
            {
                int ID = ExperimentID;
                // find out last element and aktivate this one
                DMObject parent = DataManager.Instance.Factory.GetElement(ExperimentID);
                ArrayList chInfo = parent.GetChildrenInfo();
                if(chInfo.Count>0)
                {
                    ID = ((DMObjectChildInfo)chInfo[chInfo.Count-1]).ElementID;
                }
                ExpTreeSubjectNode.Instance.SelectedElementID.Set(ID);
                SubjectManager.Update();
            }
            catch(System.Exception e)
            {
                DebugTracer dt = new DebugTracer();
                dt.Write(e);
                dt.Trace();
            }
        }

        override protected bool DoCommand()
        {
            DialogResult result = DialogResult.OK;
            bool breturn = false;

            string cstrfilename = preLoadFileName;
            ParameterSafe_LASLicense license;
            // Opening needs either an eLasRelease or an eLasToGo licence, or the free version
            // flag; without one of these the command returns false with no message.
            license = LicenseHelper.GetActiveLicense();
            bool licensedToOpenLifOrLei = license.IsValidLicense(EProductCode.eLasRelease) ||
                license.IsValidLicense(EProductCode.eLasToGo);
            bool protectionHotplug = LicenseHelper.IsFreeVersion;
            // bareproduct with open flag = show not licensed to open
            // loaddummy with open = show not licensed to open
            // userprotection = show not licensed to open
            if(!licensedToOpenLifOrLei && (!protectionHotplug))
            {
                return false;
            }
            // result stays OK when a preset file name is used, so that path skips the dialog and
            // carries on.
            if(preLoadFileName.Length==0)
            {
                OpenFileDialog openFileDialog1 = new OpenFileDialog();

                openFileDialog1.CheckFileExists = true;
                openFileDialog1.DefaultExt = ParameterSafe_ImageProcessingCommands.Instance.LastLoadFiler;
                openFileDialog1.Filter = 
                    "LAS AF (*.lif) & LCS (*.lei) files|*.lif;*.lei|LAS AF files (*.lif)|*.lif|LCS files (*.lei)|*.lei|Tiff files (*.tif)|*.tif|All valid types|*.lif;*.tif;*.lei";
                string cstrInitialDirectory = ParameterSafe_ImageProcessingCommands.Instance.LastLoadDirectory;
                // A remembered directory that no longer exists falls back to the root of drive C.
                if (!Directory.Exists(cstrInitialDirectory))
                    cstrInitialDirectory = @"c:\";
                openFileDialog1.InitialDirectory = cstrInitialDirectory;
                result = openFileDialog1.ShowDialog();
                cstrfilename = openFileDialog1.FileName;
            }
            if(result == DialogResult.OK) 
            {
                int loaded = 0;
                int lifIndex = cstrfilename.Length;
                string fileNameLowerCStr = cstrfilename.ToLower();
                int    lifExtIndex = fileNameLowerCStr.LastIndexOf(".lif");
                int    leiExtIndex = fileNameLowerCStr.LastIndexOf(".lei");
                int    tifExtIndex = fileNameLowerCStr.LastIndexOf(".tif");
                // Each flag is true when the lowercase name ends in its extension. For example,
                // "x.LEI" has length 5 and ".lei" at index 1, so isLeiFile is true and the other
                // two flags are false.
                bool isLifFile = (lifIndex-lifExtIndex)==4;
                bool isLeiFile = (lifIndex-leiExtIndex)==4;
                bool isTifFile = (lifIndex-tifExtIndex)==4;


                try
                {
                    // The open-experiment check uses the lowercase path, so the same file opened
                    // with a different letter case is still caught. A DMException from the check
                    // is ignored and loading goes on.
                    if(DataManager.Instance.IsExperimentOpen(cstrfilename.ToLower()))
                    {
                        VelmeTro.GUI.RALVONOMessageBox.Show(
                            ResObj.Instance.GetString("ID_OpenUnnecessary")+"\r\n"+cstrfilename, 
                            ResObj.Instance.GetString("ID_Open_Title"), 
                            MessageBoxButtons.OK, 
                            MessageBoxIcon.Asterisk);
                    	return false;
                    }
                }
                catch(DMException)
                {}
                
                if(isLeiFile || isTifFile) 
                {
                    LCSExperimentLoader loader = new LCSExperimentLoader();

                    // The adapter is built from the loader and the GUI progress node and is not
                    // kept in a variable.
                    new ProcessFilterProgressAdapter(loader,GUISubjectNode.Instance.Progress);

                    uint newID = 0;
                    // now try to load
                	try
                    {
                        MainFrame.Instance.Cursor = Cursors.WaitCursor;
                        // The LCS path uses uint IDs, and the result is cast to int for
                        // ActivateExperiment. Any loader exception shows an error box, resets the
                        // cursor and returns false.
                        newID = loader.Load(cstrfilename);
                    }
                    catch(Exception)
                    {
                        VelmeTro.GUI.RALVONOMessageBox.Show(
                            ResObj.Instance.GetString("ID_CannotOpen")+cstrfilename, 
                            ResObj.Instance.GetString("ID_Open_Title"), 
                            MessageBoxButtons.OK, 
                            MessageBoxIcon.Asterisk);
                        MainFrame.Instance.Cursor = Cursors.Default;
                        return false;
                    }
                    MainFrame.Instance.Cursor = Cursors.Default;
                    ActivateExperiment((int) newID);
                    ParameterSafe_ImageProcessingCommands.Instance.LastLoadFiler = Path.GetExtension(cstrfilename);
                    ParameterSafe_ImageProcessingCommands.Instance.LastLoadDirectory = Path.GetDirectoryName(cstrfilename);
                    ParameterSafe_MRUFiles.Instance.Add(Path.GetFullPath(cstrfilename));
                    
                    return true;
                }
                
                // Anything that is neither .lei, .tif nor .lif is rejected here with an error box.
                if(!isLifFile)
                {
                    VelmeTro.GUI.RALVONOMessageBox.Show(
                        ResObj.Instance.GetString("ID_UnknownFileExtension")+cstrfilename, 
                        ResObj.Instance.GetString("ID_Open_Title"), 
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Error);
                    return false;
                }

                bool protectSuccess = true;
                bool unsecaped = true;
                // Folder protection applies only with an eLasRelease licence that has a secured
                // folder, and never in the free version.
                bool lockProtect = license.IsValidLicense(EProductCode.eLasRelease) &&
                    license.HasSecuredFolder;

                if(!protectionHotplug && lockProtect)
                {
                    ParameterSafe_LASProtection prot;
                    prot = LicenseHelper.GetActiveProtection();
                    bool ret = prot.CheckPermissionSecurePath(
                        Path.GetDirectoryName(cstrfilename), false);
                    // unsecaped is true when the file's directory passes the secure-path check.
                    // When it fails, the file needs a password from LifPasswordStore, and
                    // unsecaped stays false so that password is used after loading.
                    unsecaped = ret;
                    if(!ret)
                    {
                        ret = LifPasswordStore.Instance.CheckPassword(cstrfilename);
                    }
                    protectSuccess = ret;
                }

                if(protectSuccess)
                {

                    try
                    {
                        MainFrame.Instance.Cursor = Cursors.WaitCursor;
                        if(File.Exists(cstrfilename))
                        {
                            // loaded receives the new element's ID. It can be non-zero even when
                            // LoadElement returns false, and the error branch below uses that to
                            // tell corrupt data apart from a file that did not open at all.
                            breturn = DataContainerClient.Instance().LoadElement(0, cstrfilename, this.LoadCallback, ref loaded);
                        }
                        if(loaded != 0)
                        {
                            DMObject dummyObject = DataManager.Instance.Factory.GetElement(1);
                            DMObject newlyAdded = DataManager.Instance.Factory.GetElement(loaded);
                            // A newly loaded element is attached under element 1, the root that
                            // the close-all and save-all commands walk.
                            dummyObject.AddChild(newlyAdded);
                            if(!unsecaped)
                            {
                                string password = LifPasswordStore.Instance.GetPassword(cstrfilename);
                                newlyAdded.Encode(password);
                                // Encoding with the password marks the element as changed. The
                                // flag is reset so the experiment does not count as unsaved, and
                                // the password is then removed from the store.
                                newlyAdded.SetChangeFlag(false);
                                LifPasswordStore.Instance.Remove(cstrfilename);
                            }
                        }
                    }
                    catch(DMException e)
                    {
                        VelmeTro.GUI.RALVONOMessageBox.Show(
                            e.GetDescription(), "Load Error", 
                            MessageBoxButtons.OK, 
                            MessageBoxIcon.Error);
                    }
                    finally
                    {
                        MainFrame.Instance.Cursor = Cursors.Default;
                    }
                }
                if(!breturn || !protectSuccess)
                {
                    // loaded == 0 means nothing was created: the file could not be opened. A
                    // stored password that did not unlock the file is removed so it is not tried
                    // again.
                    if(loaded==0)
                    {
                        VelmeTro.GUI.RALVONOMessageBox.Show(
                            ResObj.Instance.GetString("ID_CannotOpen")+cstrfilename, 
                            ResObj.Instance.GetString("ID_Open_Title"), 
                            MessageBoxButtons.OK, 
                            MessageBoxIcon.Error);
                        // if the experiment was not unprotected the 
                        // wrong password should be deleted again
                        if(!unsecaped)
                        {
                            LifPasswordStore.Instance.Remove(cstrfilename);
                        }
                    }
                    else
                    {
                        VelmeTro.GUI.RALVONOMessageBox.Show(
                            ResObj.Instance.GetString("ID_CannotOpen_CorruptData")+cstrfilename, 
                            ResObj.Instance.GetString("ID_Open_Title"), 
                            MessageBoxButtons.OK, 
                            MessageBoxIcon.Error);
                    }
                }
                else {
                    ParameterSafe_ImageProcessingCommands.Instance.LastLoadFiler = Path.GetExtension(cstrfilename);
                    ParameterSafe_ImageProcessingCommands.Instance.LastLoadDirectory = Path.GetDirectoryName(cstrfilename);
                    ParameterSafe_MRUFiles.Instance.Add(Path.GetFullPath(cstrfilename));
                }
                if(loaded!=0)
                {
                    // Runs even after a load reported as corrupt, so whatever part was loaded
                    // becomes the selection.
                    ActivateExperiment(loaded);
                }

                GUISubjectNode.Instance.Progress.Set(1.0);
                SubjectManager.Update();
            }
            // For .lif files, the result is LoadElement's return value; when the file does not
            // exist, that stays false.
            return breturn;
        }

        /// <summary>
        /// Passes LoadElement's percentage (0 to 100) to the GUI progress value (0 to 1); for
        /// example, 45 becomes 0.45. It pumps paint events so the window repaints during the load.
        /// </summary>
        protected void LoadCallback(string CurrentElementName, int ElementNr, int NumberOfElements, double ProgressPercentage)
        {
            GUISubjectNode.Instance.Progress.Set(ProgressPercentage/100.0);
            SubjectManager.Update();
            WindowsAPI.DoPaintEvents(); // for connecting process
        }
    }
}
