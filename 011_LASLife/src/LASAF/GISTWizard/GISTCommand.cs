using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using System.Threading;

// interface stuff
using LMSRoutedInterfacesWrapper;                       // the server wrapper
using CommonDataStructures;
using SoftwarePatterns;                                 // post messages (...)
using TaldeVel;                          // DataContainer
using LASLife.Viewer;

namespace LASAF.GISTWizard
{
    /// <summary>
    /// Provides access to GIST functions and routines.
    /// </summary>
    public class GISTCommand : IDisposable
    {
        // singleton pattern
        private static readonly GISTCommand m_instance = new GISTCommand();
        /// <summary>
        /// The singleton instance of the class.
        /// </summary>
        public static GISTCommand Instance
        {
            get { return m_instance; }
        }

        private bool disposed = false;

        private Process m_gistExeProcess;


        private Interface_GIST m_GISTInterface;         // server interface
        private static readonly string m_sGISTExe = "GSD.exe";

        private GISTCommand()
        {
            // The instance is created during type initialization, so this handler is registered as
            // soon as Instance is first used.
            PostMessage_DataContainerChange.GetHandler().Event += new PostMessageChangeHandler(OnDataManager_Change);
        }

        ~GISTCommand()
        {
            // The finalizer path neither stops the backend nor unregisters the handler; only
            // Dispose() does.
            Dispose(false);
        }

        /// <summary>
        /// Cleanup code: stops the GSD process and unregisters the change handler.
        /// </summary>
       public void Dispose()
        {
            Dispose(true);
            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue
            // and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this.disposed)
            {
                // If disposing equals true, dispose all managed
                // and unmanaged resources.
                if (disposing)
                {
                    // Dispose managed resources.
                    try
                    {
                        // Stops only a backend this instance started itself; one launched by other
                        // means keeps running.
                        StopGISTEXE();

                        // unregister the postmessage handler
                        PostMessage_DataContainerChange.GetHandler().Event -= new PostMessageChangeHandler(OnDataManager_Change);
                    }
                    catch
                    {
                    }
                }
                // Set on both paths, so any repeated Dispose call does nothing.
                disposed = true;
            }
        }


        /// <summary>
        /// Returns the full path of the GSD executable, or an empty string if it was not found.
        /// </summary>
        public static string GetGISTExePath()
        {
            string sGISTExePath = "";
            // Declared outside the try so the catch can report which candidate was being checked
            // when the exception occurred.
            string sAlternativeGSPExePathTried = "";
            try
            {
                string sApplicationExecutablePath = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
                string sGetExecutingAssemblyLocation = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                // Candidates are resolved relative to the executing assembly's folder and tried in
                // order, and the first one found wins. For example, with an assembly in
                // C:\A\B\C\D, path 1 becomes C:\A\LifeTools\GIST\bin\Release\GSD.exe after the
                // ".." segments are collapsed into the canonical path.
                string sAssemblyDir = sGetExecutingAssemblyLocation;

                // check path 1
                sAlternativeGSPExePathTried = sAssemblyDir + "\\..\\..\\..\\LifeTools\\GIST\\bin\\Release\\" + GISTCommand.m_sGISTExe;
                if (File.Exists(sAlternativeGSPExePathTried))
                {
                    sGISTExePath = sAlternativeGSPExePathTried;
                }
                else
                {
                    // check path 2
                    sAlternativeGSPExePathTried = sAssemblyDir + "\\..\\GSD\\bin\\" + GISTCommand.m_sGISTExe;
                    if (File.Exists(sAlternativeGSPExePathTried))
                    {
                        sGISTExePath = sAlternativeGSPExePathTried;
                    }
                    else
                    {
                        // check path 3
                        sAlternativeGSPExePathTried = sAssemblyDir + "\\..\\GIST\\bin\\" + GISTCommand.m_sGISTExe;
                        if (File.Exists(sAlternativeGSPExePathTried))
                        {
                            sGISTExePath = sAlternativeGSPExePathTried;
                        }
                        else
                        {
                            // path not found
                            DebugTracer tracer = new DebugTracer();
                            // Only the last candidate tried is logged here, not all three.
                            tracer.Write("GetGISTExePath: could not find " + GISTCommand.m_sGISTExe + " in: " + sAlternativeGSPExePathTried);
                            tracer.Write("GetGISTExePath: sApplicationExecutablePath: " + sApplicationExecutablePath);
                            tracer.Write("GetGISTExePath: sGetExecutingAssemblyLocation: " + sGetExecutingAssemblyLocation);
                            tracer.Trace();
                        }
                    }
                }

                // was I able to build a path?
                if (0 < sGISTExePath.Length)
                {
                    // use canonical path
                    sGISTExePath = new FileInfo(sGISTExePath).FullName;
                }
            }
            catch
            {
                // On any exception the path found so far is returned, which may not yet be in
                // canonical form.
                DebugSystem.Trace("Caught Exception while checking existence of " + sAlternativeGSPExePathTried + ".\r\n");
            }

            return sGISTExePath;
        }

        /// <summary>
        /// start GIST.exe and analysis in the current image, as defined in GIST image properties
        /// </summary>
        /// <param name="currentImageID">The image on which to perform the analysis</param>
        /// <param name="nStartFrame">The first frame (included) to process for the analysis</param>
        /// <param name="nEndFrame">The last frame (included) to process for the analysis</param>
        /// <param name="dThreshold">The threshold of the peak finding algorithm</param>
        /// <param name="dCameraGain">The camera gain</param>
        /// <param name="dHighresPixelSizeNM">The high-resolution pixel size in nm</param>
        /// <param name="dDetectionOption">A further detection setting, handed to GSD unchanged</param>
        /// <param name="bDetectionOption">A further detection setting, handed to GSD unchanged</param>
        public void DoGISTCommand(uint currentImageID, uint eventlistID, ulong nStartFrame, ulong nEndFrame,
            double dThreshold, double dCameraGain, double dHighresPixelSizeNM, double dDetectionOption, bool bDetectionOption)
        {
            try
            {
                // Incremented on every call, even when the backend cannot be reached.
                GUISubject.SubjectNodes.GISTSubjectNode.Instance.ActivateGISTViews.Value += 1;  // GIST event list views

                bool isConnected = checkGISTInterface();            // is the server alive?
                if (!isConnected)
                {
                    // try to start the EXE up and then check again
                    isConnected = startGISTexe();
                }
                if (isConnected)
                {
                    // kick GSD into gear and it will start working through the events;
                    // results will be picked up by GD through signals
                    this.m_GISTInterface.Process(eventlistID, currentImageID, nStartFrame, nEndFrame, dThreshold, dCameraGain, dHighresPixelSizeNM, dDetectionOption, bDetectionOption);
                }
            }
            catch (Exception e)
            {
                DebugSystem.Trace(e.ToString());
                System.Console.WriteLine("Exception :" + e.Message);
            }
        }

        /// <summary>
        /// Signal GIST that the list of events is complete. 
        /// If there are subjects that have been posted but not processed before this command is posted,
        /// then GIST will process one more list, to leave no subject unprocessed.
        /// If the GIST executable is inactive, it is started first.
        /// </summary>
        public void DoGISTCommandsFinished()
        {
            try {
                bool isConnected = checkGISTInterface();            // is the server alive?
                if (!isConnected)
                {
                    // try to start the EXE up and then check again
                    isConnected = startGISTexe();
                }
                if (isConnected)
                {
                    // call with dummy parameters. server signals this, 
                    // and GIST* will start working and other GUI programs will be updated
                    this.m_GISTInterface.Process(0, 
                            0 /*image ID*/, 0, 0,  0, 0,  0, 0, false);
                }
            }
            catch (Exception e)
            {
                DebugSystem.Trace(e.ToString());
                System.Console.WriteLine("Exception :" + e.Message);
            }
        }

        /// <summary>
        /// Lets a running GSD load the image ahead, so its first calculation starts sooner; image 0
        /// empties GSD's loading queue. GSD is not started for this.
        /// </summary>
        public void DoLoadImageAhead(uint imageID)
        {
            try
            {
                if (checkGISTInterface())
                {
                    this.m_GISTInterface.LoadImageAhead(imageID);
                }
            }
            catch (Exception e)
            {
                DebugSystem.Trace(e.ToString());
                System.Console.WriteLine("Exception :" + e.Message);
            }
        }

        /// <summary>
        /// Cancels all calculations queued in a running GSD.
        /// </summary>
        public void DoStopGISTCalculation()
        {
            try
            {
                if (checkGISTInterface())
                {
                    this.m_GISTInterface.StopCalculation();
                }
            }
            catch (Exception e)
            {
                DebugSystem.Trace(e.ToString());
                System.Console.WriteLine("Exception :" + e.Message);
            }
        }

       public uint GetSubjectElementID()
       {
           uint elementID = 0;
           try
           {
               bool isConnected = checkGISTInterface();            // is the server alive?
               if (!isConnected)
               {
                   // try to start the EXE up and then check again
                   isConnected = startGISTexe();
               }
               if (isConnected)
               {
                   // elementID keeps 0 when not connected, and callers treat 0 as no subject
                   // element.
                   this.m_GISTInterface.GetSubjectElementID(out elementID);
               }
           }
           catch (Exception e)
           {
               DebugSystem.Trace(e.ToString());
               System.Console.WriteLine("Exception :" + e.Message);
           }

           return elementID;
       }



       /// <summary>
       /// Check to see if GIST.exe already started
       /// </summary>
        private bool checkGISTInterface()
        {
            bool retval = false;

            try
            {
                ulong version = 0;
                // An existing interface is reused only if Connect still succeeds; otherwise it is
                // released and rediscovered below.
                if (null != m_GISTInterface)
                {
                    // check to see if interface is dead
                    try
                    {
                        if (true != m_GISTInterface.Connect())
                        {
                            m_GISTInterface.Dispose();
                            m_GISTInterface = null;
                        }
                        else
                        {
                            m_GISTInterface.Version(out version);
                        }
                    }
                    catch (Exception ex)
                    {
                        DebugSystem.Trace(ex.ToString());
                        System.Console.WriteLine("Exception :" + ex.Message);
                        // Dropping the reference forces a fresh lookup in the block below.
                        m_GISTInterface = null;                 // GIST not in memory inactive or dead
                    }

                }

                // try to connect if interface dead
                if (null == m_GISTInterface)
                {
                    // get the interfaces of ".Routed Interface - ./Remote DM/DLL_GIST" parent folder
                    List<InterfaceDescription> GISTinterfaces  = Interface_GIST.GetGISTInterfaces();
                    
                    // go through and check it out
                    foreach (InterfaceDescription id in GISTinterfaces)
                    {
                        // if the interface carries the GIST interfaces name
                        if (id.Description.CompareTo(Interface_GIST.GetGISTInterfacesName()) == 0)
                        {
                            // Only descriptions whose name equals GetGISTInterfacesName are tried.
                            this.m_GISTInterface = new Interface_GIST(id.Description);

                            // try to connect
                            if (true != m_GISTInterface.Connect())
                            {
                                m_GISTInterface.Dispose();
                                m_GISTInterface = null;
                            }
                            else
                            {
                                this.m_GISTInterface.Version(out version);
                            }
                        }
                    }
                }
                // A connection counts only when the reported version is at least 1000; version
                // stays 0 whenever no interface connected, so a failed lookup always yields false.
                retval = 1000 <= version;

            }
            catch (Exception e)
            {
                DebugSystem.Trace(e.ToString());
                System.Console.WriteLine("Exception :" + e.Message);
            }

            return retval;
        }

        private bool startGISTexe()
        {
            bool retval = false;
            try
            {
                string sGISTExePath = GISTCommand.GetGISTExePath();
                // Only a path that exists on disk is launched; otherwise false is returned and
                // nothing is started.
                if (File.Exists(sGISTExePath))
                {
                    this.m_gistExeProcess = new Process();
                    this.m_gistExeProcess.StartInfo.FileName = sGISTExePath;                                    // GIST.EXE
                    // The backend runs with its own folder as working directory, so any relative
                    // paths it opens resolve there rather than in the host's folder.
                    this.m_gistExeProcess.StartInfo.WorkingDirectory = (new FileInfo(this.m_gistExeProcess.StartInfo.FileName).DirectoryName); // capture GIST.EXE directory
                    this.m_gistExeProcess.StartInfo.Arguments = "";                                // no arguments
                    // Starts the file directly instead of through the shell, so FileName must
                    // point at the executable itself.
                    this.m_gistExeProcess.StartInfo.UseShellExecute = false;
                    
                    retval = this.m_gistExeProcess.Start();
                    if (retval == true)
                    {
                        // Polls the interface up to 10 times with 200 ms pauses, so this call can
                        // block its thread for roughly 2 s while the new process comes up. The
                        // return value reports only whether Start succeeded.
                        for (int attempt = 0; attempt < 10; attempt++)
					    {
                            if (checkGISTInterface()) break;
                            Thread.Sleep(200);
					    }
                    }
                    else
                    {
                        this.m_gistExeProcess = null;
                    }
                }
            }
            catch (Exception e)
            {
                DebugSystem.Trace("Caught Exception \"" + e.Message + "\" while starting GSD.\r\n");
            }
            return retval;
        }

        /// <summary>
        /// Connects or launches the backend without sending work; the outcome is discarded.
        /// </summary>
        public void StartAhead()
        {
            bool isConnected = checkGISTInterface();            // is the server alive?
            if (!isConnected)
            {
                // try to start the EXE up and then check again
                isConnected = startGISTexe();
            }
        }

        public void StopGISTEXE()
        {
            if (null != m_gistExeProcess)
            {
                try
                {
                    // CloseMainWindow only asks the backend to exit, and Close releases this
                    // Process object without terminating it.
                    m_gistExeProcess.CloseMainWindow();
                    m_gistExeProcess.Close();                   // Close does not always work
                    m_gistExeProcess = null;
                }
                catch (Exception e)
                {
                    DebugSystem.Trace("Caught Exception \"" + e.Message + "\" while stopping GSD.\r\n");
                }
                finally
                {
                    // The reference is cleared even when closing throws, so a later start creates
                    // a new Process.
                    m_gistExeProcess = null;
                }
            }

        }


        /// <summary>
        /// Fetches GIST status and updates GUI.
        /// </summary>
        private void OnDataManager_Change(object source, PostMessageArgs Args)
        {
            // If this instance launched the backend, the check is skipped and GetSubjectElementID
            // below may relaunch it when its interface is gone.
            if (null == m_gistExeProcess && !checkGISTInterface())
            {
                return;
            }

            int gistElementId = (int)GISTCommand.Instance.GetSubjectElementID();
            // GetSubjectElementID returns 0 when the backend is unreachable or throws, so 0 means
            // there is nothing to update yet.
            if (0 == gistElementId)
            {
                return; // no subject element ID yet, not initialized?
            }

            // Args.Information must be a PostMessage_DataContainerChange; any other type makes
            // this cast throw out of the handler.
            PostMessage_DataContainerChange postmessage = (PostMessage_DataContainerChange)Args.Information;
            // Only changes that touch the backend's own subject element are handled; all other
            // container changes are ignored.
            if (false == postmessage.IDTable.Contains(gistElementId))
            {
                return;
            }

            DMSubject gistSubject = DataContainerClient.Instance().GetFactory().GetElement(gistElementId) as DMSubject;
            Impl_GISTStatus status = new Impl_GISTStatus( gistSubject);

            // but I should also check if the meta data was set for a particular image. 
            // This is the case when GIST is started by post message.
            // the other clients maintain the same kind of subjects in different threads, 
            // so they don't maintain state information for the "RunGSD"
            if (((ViewerControl.SubjectNode)ViewerControlMultiple.SubjectNode.Instance).CurrentImageID.Value == (int)status.ImageID) {
                // Status values are copied only when they belong to the image currently shown; for
                // other images only the GUI refresh below runs.
                GUISubject.SubjectNodes.GISTSubjectNode.Instance.GISTEventsElementID.Value = (int)status.EventListID;
                GUISubject.SubjectNodes.GISTSubjectNode.Instance.GISTFrameCount.Value = (int)status.LastFrameProcessed;
                GUISubject.SubjectNodes.GISTSubjectNode.Instance.GISTImageID.Value = (int) status.HighresImageID;

                GUISubject.SubjectNodes.GISTSubjectNode.Instance.AverageCrossCorrelation.Value = status.AverageCrossCorrelation;
                GUISubject.SubjectNodes.GISTSubjectNode.Instance.AverageAutoCorrelation.Value = status.AverageAutoCorrelation;
            }

            // update the GUI
            SubjectManager.Update();
        }
    }
}
