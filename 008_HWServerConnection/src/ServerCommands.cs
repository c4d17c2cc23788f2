/*
 * Sends one-off requests to the hardware server as small XML strings, without command objects.
 * Each public method picks a command name and fills an element through one of three private
 * builders. These are a bare element named after the command, an AcquireControl element with
 * Command and DCParentElementID, or that same element with two extra values. Every call builds a
 * new XmlDocument and passes its OuterXml to ServerInterface.SendCommand, so nothing is shared
 * between calls and this class enforces no call order.
 */
using System;
using System.Xml;

namespace HWServerConnection
{
	public class ServerCommands
	{
		public static void CaptureImagesWithCuttingMachine(UInt32 DCParentElementID)
		{
			SendAcquireControl("CaptureImagesWithCuttingMachine", DCParentElementID);
		}
		public static void CaptureImagesWithCuttingMachine(UInt32 DCParentElementID,
																		   double totalMagnification)
		{
            int Unused = 0;
			// This overload sends a different command name, carries the magnification in
			// AdditionalValue, and sends AdditionalValue2 as "0".
			SendAcquireControl2("CaptureImagesWithCuttingMachine2", DCParentElementID, totalMagnification, Unused);
		}
		public static void PollCuttingMachine(UInt32 DCParentElementID)
		{
			SendAcquireControl("PollCuttingMachine", DCParentElementID);
		}
		public static void StopCuttingMachine()
		{
			// Commands without an element pass 0, so the DCParentElementID attribute is present in
			// every AcquireControl message.
			SendAcquireControl("StopCuttingMachineAcquisition", 0);
		}
        public static void OpenEFICWizard()
        {
			SendAcquireControl("OpenEFICWizard", 0);
        }
        public static void CloseEFICWizard()
        {
			SendAcquireControl("CloseEFICWizard", 0);
        }
		public static void Service_LightOn()
		{
			SendAcquireControl("Service_LightOn", 0);
		}
		public static void Service_LightOff()
		{
			SendAcquireControl("Service_LightOff", 0);
		}
        public static void ATL_FCS_StartTestMeasurement()
        {
			SendAcquireControl("ATL_FCS_StartTestMeasurement", 0);
        }
        public static void ATL_FCS_StopTestMeasurement()
        {
			SendAcquireControl("ATL_FCS_StopTestMeasurement", 0);
        }
		public static void ATL_FCS_StartMeasurement()
		{
			SendAcquireControl("ATL_FCS_StartMeasurement", 0);
		}
        public static void ATL_FLIM_StartMeasurement(int CurrentDCObjectID, bool bTest)
        {
			// The flag is sent as 1 for a test and 0 otherwise.
			int nTest = 0;
			if (bTest) nTest = 1;

			// The DC object ID is mapped through GetCurrentExperimentID and cast to uint, so in an
			// unchecked context a result of -1 would go out as 4294967295; AdditionalValue is sent
			// as 0.
			SendAcquireControl2("ATL_FLIM_StartMeasurement", (uint) Command_StartAcquiring_Base.GetCurrentExperimentID( CurrentDCObjectID), 0, nTest);
        }
        public static void ATL_FLIM_StartImaging(int CurrentDCObjectID, BRABETIX.EScanState eScanType)
        {
			// The scan type travels as its enum integer in AdditionalValue2.
			int nType = (int) eScanType;

			SendAcquireControl2("ATL_FLIM_StartImaging", (uint) Command_StartAcquiring_Base.GetCurrentExperimentID( CurrentDCObjectID), 0, nType);
        }
		public static void Enter_WellPlateScreening()
		{
			SendAcquireControl("Enter_WellPlateScreening", 0);
		}
		public static void Exit_WellPlateScreening()
		{
			SendAcquireControl("Exit_WellPlateScreening", 0);
		}
		public static void StartWellPlateAutoFocus(UInt32 DCParentElementID)
		{
			SendAcquireControl("StartWellPlateAutoFocus", DCParentElementID);
		}
		public static void StartAutoFocus(UInt32 DCParentElementID)
		{
			SendAcquireControl("StartAutoFocus", DCParentElementID);
		}
		public static void StartAutoGain(UInt32 DCParentElementID)
		{
			SendAcquireControl("StartAutoGain", DCParentElementID);
		}
		public static void EnterEMSpectrumAnalyser(UInt32 DCParentElementID)
		{
			SendAcquireControl("EnterEMSpectrumAnalyser", DCParentElementID);
		}
		public static void ExitEMSpectrumAnalyser(UInt32 DCParentElementID)
		{
			SendAcquireControl("ExitEMSpectrumAnalyser", DCParentElementID);
		}
		public static void StartEMSpectrumAnalyser(UInt32 DCParentElementID)
		{
			SendAcquireControl("StartEMSpectrumAnalyser", DCParentElementID);
		}
		public static void StartSingleEMSpectrumAnalyser(UInt32 DCParentElementID)
		{
			SendAcquireControl("StartSingleEMSpectrumAnalyser", DCParentElementID);
		}
		public static void StartLiveEMSpectrumAnalyser(UInt32 DCParentElementID)
		{
			SendAcquireControl("StartLiveEMSpectrumAnalyser", DCParentElementID);
		}

		public static void StartPlaygroundScan(UInt32 DCParentElementID, double dblParam, int nParam)
		{
			SendAcquireControl2("StartPlaygroundScan", DCParentElementID, dblParam, nParam);
		}

		public static void StartOverflowAutoGain(UInt32 DCParentElementID, double dblOverflowPixelRelation, int nLines)
		{
			// The ratio goes into AdditionalValue and the line count into AdditionalValue2.
			SendAcquireControl2("StartOverflowAutoGain", DCParentElementID, dblOverflowPixelRelation, nLines);
		}

        public static void ActivateNonATLSequential(uint DCParentElementID, int nActivate)
		{
            // nActivate is passed through unchanged, so the caller decides which number switches
            // the mode on.
            SendAcquireControl2("ActivateNonATLSequential", DCParentElementID, 0, nActivate);
		}

        public static void StartMPCalibration(bool bEnableFullRangeCalibration)
        {
            int nEnableFullRange = 0;
            if (bEnableFullRangeCalibration == true)
            {
                nEnableFullRange = 1;
            }
            // No element ID is involved, so 0 is sent; the flag rides in AdditionalValue2.
            SendAcquireControl2("MP_Calibration", 0, 0, nEnableFullRange);
        }

        public static void ActivateFRAPWizard(uint DCParentElementID, int nActivate)
        {
            SendAcquireControl2("ActivateFRAPWizard", DCParentElementID, 0, nActivate);
        }
				
		public static void DivertServerErrorMessages()
		{
			// Sends a bare element named SetErrorOutToSyncEvent with no attributes.
			SendSimpleCommand("SetErrorOutToSyncEvent");
		}

		private static void SendSimpleCommand(string CommandName)
		{
			XmlDocument doc = new XmlDocument();
			// The command name becomes the element name, so it must be a valid XML name or
			// CreateElement throws an XmlException.
			XmlElement Acnode = doc.CreateElement(CommandName);
			doc.AppendChild(Acnode);

			ServerInterface.SendCommand(doc.OuterXml);
		}

		private static void SendAcquireControl(string Param, uint DCParentElementID)
		{
			XmlDocument doc = new XmlDocument();
			XmlElement Acnode = doc.CreateElement("AcquireControl");
			doc.AppendChild(Acnode);

			Acnode.SetAttribute("Command", Param);
			Acnode.SetAttribute("DCParentElementID", DCParentElementID.ToString());

			// For example, ("StartAutoGain", 5) sends <AcquireControl Command="StartAutoGain"
			// DCParentElementID="5" />.
			ServerInterface.SendCommand(doc.OuterXml);
		}

		private static void SendAcquireControl2(string Param, uint DCParentElementID, double AdditionalValue, int AdditionalValue2)
		{
			XmlDocument doc = new XmlDocument();
			XmlElement Acnode = doc.CreateElement("AcquireControl");
			doc.AppendChild(Acnode);

			Acnode.SetAttribute("Command", Param);
			Acnode.SetAttribute("DCParentElementID", DCParentElementID.ToString());
			// The invariant culture sends 0.5 as "0.5" whatever the thread culture, as the
			// template command later in this assembly does.
			Acnode.SetAttribute("AdditionalValue", AdditionalValue.ToString(System.Globalization.CultureInfo.InvariantCulture));
			Acnode.SetAttribute("AdditionalValue2", AdditionalValue2.ToString());

			ServerInterface.SendCommand(doc.OuterXml);
		}

		public static void ShowApplication(string AppName)
		{
			XmlDocument doc = new XmlDocument();
			XmlElement node = doc.CreateElement("ApplicationControl");
			doc.AppendChild(node);

			// The name is sent exactly as given, under the Application attribute.
			node.SetAttribute("Application", AppName);

			ServerInterface.SendCommand(doc.OuterXml);
		}

    }
}
