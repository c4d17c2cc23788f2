/*
 * Builds the acquisition commands that reach the hardware server as a single AcquireControl XML
 * element. Commands that start work on an experiment first resolve a data-container experiment ID
 * through GetCurrentExperimentID, which creates an experiment when none is found. They return
 * false, without sending anything, when that ID is 0, and most of them tell ScanStateChecker which
 * scan state they expect. The stop, EM spectrum enter/exit and in-series pause commands send
 * element ID 0 and skip the lookup. SendStartAcqueringManager lets a start command wait for an
 * idle scanner: while ScanState is not 0 it sends a stop, and it checks again each time its
 * observer on ScanState fires.
 */
using System;
using System.Text;
using System.Globalization;
using System.Xml;
using System.Windows.Forms;

using ResLibrary;
using SoftwarePatterns;
using CommonDataStructures;
using TaldeVel;



namespace HWServerConnection
{
    /// <summary>
    /// Process-wide holder for at most one pending start command. The command is released only when
    /// ScanState reads 0.
    /// </summary>
    public class SendStartAcqueringManager
    {
        static private SendStartAcqueringManager m_Instance;
        /// <summary>
        /// The instance is created on first access. Its constructor also registers the ScanState
        /// observer, so nothing is watched until Instance is first read.
        /// </summary>
        public static SendStartAcqueringManager Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new SendStartAcqueringManager();
                }
                return m_Instance;
            }
        }
 
        
        /// <summary>
        /// The pending command, or null when nothing is waiting. A new SendCommand call overwrites
        /// it, so only the most recent command is kept.
        /// </summary>
        private Command_StartAcquiring_Base m_Cmd;
        private IObserver m_Observer;


        
        private SendStartAcqueringManager()
        {
            // The observer uses ePostponed updates and is registered on ScanState, so
            // OnUpdateObserver runs when that entry notifies it and rechecks the pending command.
            m_Observer = SubjectManager.CreateObserver("ServerInterface", EObserverUpdate.ePostponed);
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ScanState);
        }

        /// <summary>
        /// Does nothing without a pending command. When ScanState is 0, the command is posted and
        /// cleared so that later notifications do not post it again. Otherwise a StopAcquiring is
        /// sent and the command stays pending. Example: if ScanState is 3 at SendCommand, a stop is
        /// sent; when a later notification finds 0, the command is posted.
        /// </summary>
        private void Do()
        {
            if(m_Cmd != null)
            {
                if(ServerStateNode_Root.Instance.Acquire.ScanState.Value == 0)
                {
                    m_Cmd.PostDo(); //start scan
            
                    m_Cmd = null;
                }
                else
                {
                    Command_StopAcquiring CmdStopAcquiring = new Command_StopAcquiring();
                    // This stop is sent on every call while the state is nonzero, so each
                    // notification or SendCommand during a running scan sends another one.
                    CmdStopAcquiring.Do();
                }
            }
        }

        /// <summary>
        /// Disposes the observer and nulls the field, so a second call does nothing.
        /// </summary>
        void Dispose()
        {
            if (m_Observer != null)
            {
                m_Observer.Dispose();
                m_Observer = null;
            }
        }



        /// <summary>
        /// Notifications also arrive when no command is pending; Do then returns without effect.
        /// </summary>
        private void OnUpdateObserver(object sender, EventArgs e)
        {

            Do();
        }



        /// <summary>
        /// Stores Cmd and checks at once, so with an idle scanner the command is posted within this
        /// call.
        /// </summary>
        public void SendCommand(Command_StartAcquiring_Base Cmd)
        {
            m_Cmd = Cmd;
            Do();
        }
    }


    /// <summary>
    /// Common base that turns a command name and a data-container element ID into an AcquireControl
    /// XML string for ServerInterface.SendCommand.
    /// </summary>
    public class Command_StartAcquiring_BaseBase
        :Command
    {
        /// <summary>
        /// Sends one empty AcquireControl element with two attributes. Example: Param
        /// "StopAcquiring" with ID 0 gives Command="StopAcquiring" and DCParentElementID="0".
        /// </summary>
        protected void SendAcquireControl(string Param, uint DCParentElementID)
        {
            XmlDocument CommandDoc=new XmlDocument();
            XmlElement RootNode=CommandDoc.CreateElement("AcquireControl");
            CommandDoc.AppendChild(RootNode);
            RootNode.SetAttribute("Command", Param);
            RootNode.SetAttribute("DCParentElementID", DCParentElementID.ToString());
            
            ServerInterface.SendCommand(CommandDoc.OuterXml);
        }

        /// <summary>
        /// Sends the same element with two extra attributes. Example: ("StartPlaygroundScan", 12,
        /// 0.5, 3) yields AdditionalValue="0.5" and AdditionalValue2="3" next to Command and
        /// DCParentElementID="12".
        /// </summary>
        protected void SendAcquireControl2(string Param, uint DCParentElementID, double AdditionalValue, int AdditionalValue2)
        {
            XmlDocument CommandDoc=new XmlDocument();
            XmlElement RootNode=CommandDoc.CreateElement("AcquireControl");
            CommandDoc.AppendChild(RootNode);
            RootNode.SetAttribute("Command", Param);
            RootNode.SetAttribute("DCParentElementID", DCParentElementID.ToString());
            // ToString uses the invariant culture, so the decimal separator of the double does not
            // depend on system settings.
            RootNode.SetAttribute("AdditionalValue", AdditionalValue.ToString(CultureInfo.InvariantCulture));
            RootNode.SetAttribute("AdditionalValue2", AdditionalValue2.ToString());

            ServerInterface.SendCommand(CommandDoc.OuterXml);
        }
    }

    /// <summary>
    /// Base for commands that target the current experiment. Callers set CurrentDCObjectID before
    /// running the command, either directly or through DoIfScanIdle.
    /// </summary>
    public class Command_StartAcquiring_Base
        :Command_StartAcquiring_BaseBase
	{
        /// <summary>
        /// The element the experiment lookup starts from. A value of 0 means no current object,
        /// which leads to creating a new experiment unless DoNotLookForExperiment is set.
        /// </summary>
        public int CurrentDCObjectID = 0;
        /// <summary>
        /// When true, CurrentDCObjectID is used unchanged as the experiment ID, so a 0 here makes
        /// DoCommand return false.
        /// </summary>
        public bool DoNotLookForExperiment = false;


		protected int GetCurrentExperimentID()
		{
            if(DoNotLookForExperiment == true)
            {
                return CurrentDCObjectID;
            }
            else
            {
                return GetCurrentExperimentID(CurrentDCObjectID);
            }
		}


        /// <summary>
        /// Routes this command through SendStartAcqueringManager instead of running it now. It is
        /// posted only once ScanState reads 0, after any running scan has been stopped.
        /// </summary>
        public void DoIfScanIdle()
        {
            SendStartAcqueringManager.Instance.SendCommand(this);
        }

        /// <summary>
        /// Returns the ID of the current Experiment. 
        /// </summary>
        /// <returns>DataContainerID of the current Experiment, or of a newly created one if there is none; 0 on failure  </returns>
		public static int GetCurrentExperimentID(int ID)
		{
            // Fixed to false, so the question dialog is skipped and ReturnValue stays Yes. As a
            // result, a missing experiment always leads to creating one.
            bool WithMessageBox = false;

			try
			{
				// A nonzero ID is replaced by its parent experiment's ID. The ID is reset to 0
				// first, so an object without a parent experiment, or an experiment that itself
				// has no parent element, falls through to creation.
				if(ID != 0)
				{
					DMObject CurrentObject = DataContainerClient.Instance().GetFactory().GetElement(ID);

					DMExperiment Exp = DMExperiment.GetParentExperiment(CurrentObject);
					ID = 0;
					if(Exp != null && Exp.GetParentElement() != null)
					{
						ID = Exp.GetElementID();
					}
				}
				// Reached with ID 0 either from the caller or from the lookup above. Example: a
				// call with 0 creates an experiment named "Experiment" and returns its ElementID.
				if(ID == 0)
				{
                    DialogResult ReturnValue = DialogResult.Yes;
                    if(WithMessageBox)
                    {
					    ReturnValue = VelmeTro.GUI.RALVONOMessageBox.Show(ResObj.Instance.GetString("ID_CommandsAcquiring_MsgBox_NoValidExp"), ResObj.Instance.GetString("ID_CommandsAcquiring_MsgBox_NoValidExp_Caption"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    }
					if(ReturnValue == DialogResult.Yes)
					{
						//Create a new Experiment								
						DMExperiment NewExperiment = DMExperiment.CreateNewExperiment("Experiment");
						// A failed creation returns 0 directly, which makes the calling DoCommand
						// return false.
						if (NewExperiment == null)
							return 0;
						ID=NewExperiment.ElementID;
                        // Update runs after the new experiment exists and before its ID is
                        // returned.
                        SoftwarePatterns.SubjectManager.Update();
					}

				}
			}
			catch(DMException)
			{
				ID= 0; //Current object was closed or not existing
			}
			return(ID);	
		}
    }

    public class Command_StartLiveAcquiring
        :Command_StartAcquiring_Base
    {
        /// <summary>
        /// Resolves the experiment, sets wanted state 1, then sends StartLiveAcquiring for it. A 0
        /// ID returns false before the wanted state is changed or anything is sent.
        /// </summary>
        protected override bool DoCommand()
        {
            int DCExperimentID = GetCurrentExperimentID();
            if (0 == DCExperimentID)
            {
                return false;
            }

            ScanStateChecker.Instance.SetNewWantedState(1);
            SendAcquireControl("StartLiveAcquiring", (uint)DCExperimentID);

            return true;
        }
    }

    public class Command_CaptureSingleFrame
        :Command_StartAcquiring_Base
    {
        /// <summary>
        /// Set for the capture of one single image (not a frame of a running scan); it goes to the
        /// server as AdditionalValue2 = 1.
        /// </summary>
        public bool bIsSingleImageCapture = false;

        protected override bool DoCommand()
        {
            int DCExperimentID = GetCurrentExperimentID();
            if (0 == DCExperimentID)
            {
                return false;
            }
            // Wanted state 2 is set for both variants of the capture.
            ScanStateChecker.Instance.SetNewWantedState(2);

            // Without bIsSingleImageCapture the plain message is sent, with no AdditionalValue
            // attributes.
            if (bIsSingleImageCapture)
                SendAcquireControl2("CaptureSingleFrame", (uint)DCExperimentID, 0.0, 1);
            else
                SendAcquireControl("CaptureSingleFrame", (uint)DCExperimentID);

            return true;
        }
    }

    public class Command_StartAcquiring
        :Command_StartAcquiring_Base
    {
        protected override bool DoCommand()
        {
            int DCExperimentID = GetCurrentExperimentID();
            if (0 == DCExperimentID)
            {
                return false;
            }
            // Wanted state 3 is set only after a valid experiment ID has been found.
            ScanStateChecker.Instance.SetNewWantedState(3);

            SendAcquireControl("StartAcquiring", (uint)DCExperimentID);

            return true;
        }
    }

    /// <summary>
    /// Stopping needs no experiment. This class derives from the plain base, sets wanted state 0,
    /// sends element ID 0 and always returns true; SendStartAcqueringManager uses it to clear a
    /// running scan.
    /// </summary>
    public class Command_StopAcquiring
        :Command_StartAcquiring_BaseBase
    {
        protected override bool DoCommand()
        {
            ScanStateChecker.Instance.SetNewWantedState(0);
            SendAcquireControl("StopAcquiring", 0);

            return true;
        }

    }

    public class Command_StartAutoFocus
        :Command_StartAcquiring_Base
    {
        /// <summary>
        /// Follows the same flow as live acquiring, including wanted state 1, with the command name
        /// StartAutoFocus.
        /// </summary>
        protected override bool DoCommand()
        {
            int DCExperimentID = GetCurrentExperimentID();
            if (0 == DCExperimentID)
            {
                return false;
            }
            ScanStateChecker.Instance.SetNewWantedState(1);
            SendAcquireControl("StartAutoFocus", (uint)DCExperimentID);

            return true;
        }
    }

    public class Command_AutoFocusHSTest
        :Command_StartAcquiring_Base
    {
        /// <summary>
        /// Sends AutoFocusHSTest for the experiment but leaves the ScanStateChecker wanted state
        /// unchanged.
        /// </summary>
        protected override bool DoCommand()
        {
            int DCExperimentID = GetCurrentExperimentID();
            if (0 == DCExperimentID)
            {
                return false;
            }

            SendAcquireControl("AutoFocusHSTest", (uint)DCExperimentID);

            return true;
        }
    }

    public class Command_StartWellPlateAutoFocus
        :Command_StartAcquiring_Base
    {
        /// <summary>
        /// Works like StartAutoFocus with the command name StartWellPlateAutoFocus, also setting
        /// wanted state 1.
        /// </summary>
        protected override bool DoCommand()
        {
            int DCExperimentID = GetCurrentExperimentID();
            if (0 == DCExperimentID)
            {
                return false;
            }
           ScanStateChecker.Instance.SetNewWantedState(1);
            SendAcquireControl("StartWellPlateAutoFocus", (uint)DCExperimentID);

            return true;
        }
    }

    public class Command_StartAutoGain
        :Command_StartAcquiring_Base
    {
        protected override bool DoCommand()
        {
            int DCExperimentID = GetCurrentExperimentID();
            if (0 == DCExperimentID)
            {
                return false;
            }
            // Wanted state 1 is set before StartAutoGain is sent, and only when the experiment
            // lookup succeeded.
            ScanStateChecker.Instance.SetNewWantedState(1);
            
            SendAcquireControl("StartAutoGain", (uint)DCExperimentID);

            return true;
        }
    }

    public class Command_StartPlaygroundScan
        :Command_StartAcquiring_Base
    {
        public double dblParam = 0.0;
        public int nParam = 0;

        /// <summary>
        /// Passes dblParam and nParam through as AdditionalValue and AdditionalValue2, both 0
        /// unless set. No wanted state is set.
        /// </summary>
        protected override bool DoCommand()
        {
            int DCExperimentID = GetCurrentExperimentID();
            if (0 == DCExperimentID)
            {
                return false;
            }

            SendAcquireControl2("StartPlaygroundScan", (uint)DCExperimentID, dblParam, nParam);

            return true;
        }
    }

    public class Command_StartOverflowAutoGain
        :Command_StartAcquiring_Base
    {
        public double dblOverflowPixelRelation = 0.0;
        public int nLines = 0;

        /// <summary>
        /// Sends dblOverflowPixelRelation as AdditionalValue and nLines as AdditionalValue2, both 0
        /// unless set. No wanted state is set.
        /// </summary>
        protected override bool DoCommand()
        {
            int DCExperimentID = GetCurrentExperimentID();
            if (0 == DCExperimentID)
            {
                return false;
            }

            SendAcquireControl2("StartOverflowAutoGain", (uint)DCExperimentID, dblOverflowPixelRelation, nLines);

            return true;
        }
    }

    /// <summary>
    /// Enter and Exit derive from the plain base, so they do no experiment lookup, send element ID
    /// 0 and return true.
    /// </summary>
    public class Command_EnterEMSpectrumAnalyser
        :Command_StartAcquiring_BaseBase
    {
        protected override bool DoCommand()
        {
            SendAcquireControl("EnterEMSpectrumAnalyser", 0);
            return true;
        }    
    }

    public class Command_ExitEMSpectrumAnalyser
        :Command_StartAcquiring_BaseBase
    {
        protected override bool DoCommand()
        {
            SendAcquireControl("ExitEMSpectrumAnalyser", 0);
            return true;
        }    
    }

    /// <summary>
    /// The three EM spectrum start commands resolve the experiment like the others but do not touch
    /// ScanStateChecker.
    /// </summary>
    public class Command_StartEMSpectrumAnalyser
        :Command_StartAcquiring_Base
    {
        protected override bool DoCommand()
        {
            int DCExperimentID = GetCurrentExperimentID();
            if (0 == DCExperimentID)
            {
                return false;
            }

            SendAcquireControl("StartEMSpectrumAnalyser", (uint)DCExperimentID);

            return true;
        }
    }

    public class Command_StartSingleEMSpectrumAnalyser
        :Command_StartAcquiring_Base
    {
        protected override bool DoCommand()
        {
            int DCExperimentID = GetCurrentExperimentID();
            if (0 == DCExperimentID)
            {
                return false;
            }

            SendAcquireControl("StartSingleEMSpectrumAnalyser", (uint)DCExperimentID);

            return true;
        }
    }

    public class Command_StartLiveEMSpectrumAnalyser
        :Command_StartAcquiring_Base
    {
        protected override bool DoCommand()
        {
            int DCExperimentID = GetCurrentExperimentID();
            if (0 == DCExperimentID)
            {
                return false;
            }

            SendAcquireControl("StartLiveEMSpectrumAnalyser", (uint)DCExperimentID);

            return true;
        }
    }

    public class Command_ToggleInSeriesPause
        :Command_StartAcquiring_Base
    {
        public uint BlockID;
        /// <summary>
        /// Sends element ID 0 with no experiment lookup. Because it derives from
        /// Command_StartAcquiring_Base, it can still go through DoIfScanIdle.
        /// </summary>
        protected override bool DoCommand()
        {
            SendAcquireControl("ToggleInSeriesPause", 0);
            return true;
        }    
    }

    public class Command_UndoInSeriesPauseChanges
        :Command_StartAcquiring_Base
    {
        public uint BlockID;
        /// <summary>
        /// Works like ToggleInSeriesPause: element ID 0, no lookup, and a return value of true.
        /// </summary>
        protected override bool DoCommand()
        {
            SendAcquireControl("UndoInSeriesPauseChanges", 0);
            return true;
        }    
    }
}
