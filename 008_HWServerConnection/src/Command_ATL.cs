/*
 * Builds command objects that each send one ATL request to the hardware server. The abstract base
 * writes a command name and one numeric argument as the Command and Attribute attributes of m_Root
 * and then calls Send. Each subclass overrides DoCommand to do its work in a fixed order. It first
 * adds any extra values through Set or appends child XML, then ends with SendATLServerCmd. Mode
 * switches, block handling, run and stop control, wizard steps and well-plate positioning all
 * follow this path, and the run and stop commands also tell ScanStateChecker which scan state to
 * expect before sending.
 */
using System;
using System.Xml;

namespace HWServerConnection
{

	public abstract class Command_ATL : CommandHWServer
	{
		/// <summary>
		/// Every class in this file reaches this constructor through its own default constructor,
		/// so all of them hand "ATL" to CommandHWServer.
		/// </summary>
		protected Command_ATL()
			: base("ATL")
		{
		}

		/// <summary>
		/// Setting the name is the step that sets m_bInit; the Attribute setter does not, so code
		/// that sets only Attribute leaves m_bInit as it was. The getter reads back what m_Root
		/// holds at that moment.
		/// </summary>
		protected string CommandName
		{
			set
			{
				m_bInit = true;

				m_Root.SetAttribute("Command", value);
			}
			get { return m_Root.GetAttribute("Command"); }
		}

		/// <summary>
		/// Subclasses put different things here: a mode value, a block ID, a block type, a step
		/// enum, or 0 when there is nothing to pass.
		/// </summary>
		protected string Attribute
		{
			set
			{

				m_Root.SetAttribute("Attribute", value);
			}
			get { return m_Root.GetAttribute("Attribute"); }
		}

		/// <summary>
		/// Name first, then the argument as decimal text, then Send; anything a subclass adds
		/// through Set has to happen before this call because Send comes last. Block IDs arrive
		/// cast from UInt32 to int, so in an unchecked context an ID of 4294967295 is sent as "-1".
		/// </summary>
		protected void SendATLServerCmd(string CName, int Attrib)
		{
			CommandName = CName;
			Attribute = Attrib.ToString();

			Send();
		}
	}
	public class Command_ATL_Activate : Command_ATL
	{
		public Command_ATL_Activate() { }

 		/// <summary>
 		/// Sends the shared mode command with the value 1; the electrophysiology command sends 2
 		/// and Command_ATL_Disable sends 0 under the same command name.
 		/// </summary>
 		protected override bool DoCommand()
		{
			// einmal in den Modus umschalten...
			SendATLServerCmd("ATL_Activate_ATL_Mode", 1);
			return true;
		}
	}
	public class Command_ATL_ActivateElectrophysiology : Command_ATL
	{
		public Command_ATL_ActivateElectrophysiology() { }

 		protected override bool DoCommand()
		{
			// einmal in den Modus umschalten...
			SendATLServerCmd("ATL_Activate_ATL_Mode", 2);
			return true;
		}
	}
	public class Command_ActivateNonATLSequential : Command_ATL
	{
		public Command_ActivateNonATLSequential() { }

 		protected override bool DoCommand()
		{
			// Deactivating sends eATLUIModeOff through the same mode command, so a single command
			// class both switches the mode on and off.
			BRABETIX.EATLUIMode AtlUIMode = bActivate ? BRABETIX.EATLUIMode.eATLUIModeSequential : BRABETIX.EATLUIMode.eATLUIModeOff;
            SendATLServerCmd("ATL_Activate_ATL_Mode", (int) AtlUIMode);
			return true;
		}

		/// <summary>
		/// Left at false, a new instance sends eATLUIModeOff, so a caller sets this to true to
		/// switch the sequential mode on.
		/// </summary>
		public bool bActivate = false;
	}
	public class Command_ActivateFRAPWizard : Command_ATL
	{
		public Command_ActivateFRAPWizard() { }

		protected override bool DoCommand()
        {
            // The wizard commands below all work like this one: the wizard's own enum member when
            // bActivate is true, eATLUIModeOff otherwise, sent as its integer value through the
            // shared mode command; only the member differs between the classes.
            BRABETIX.EATLUIMode AtlUIMode = bActivate ? BRABETIX.EATLUIMode.eATLUIModeWizardFRAP : BRABETIX.EATLUIMode.eATLUIModeOff;
            SendATLServerCmd("ATL_Activate_ATL_Mode", (int) AtlUIMode);
			return true;
		}

		/// <summary>
		/// Defaults to false, so an instance run without setting it turns the wizard mode off.
		/// </summary>
		public bool bActivate = false;
	}
		public class Command_ActivateFRAPXTWizard : Command_ATL
		{
			public Command_ActivateFRAPXTWizard() { }

			protected override bool DoCommand()
			{
				BRABETIX.EATLUIMode AtlUIMode = bActivate ? BRABETIX.EATLUIMode.eATLUIModeWizardFRAP_XT : BRABETIX.EATLUIMode.eATLUIModeOff;
				SendATLServerCmd("ATL_Activate_ATL_Mode", (int) AtlUIMode);
				return true;
			}

			public bool bActivate = false;
		}
			public class Command_ActivateFRET_AB_Wizard : Command_ATL
		{
			public Command_ActivateFRET_AB_Wizard() { }

			protected override bool DoCommand()
			{
			
				BRABETIX.EATLUIMode AtlUIMode = bActivate ? BRABETIX.EATLUIMode.eATLUIModeWizardFRET_AB : BRABETIX.EATLUIMode.eATLUIModeOff;
				SendATLServerCmd("ATL_Activate_ATL_Mode", (int) AtlUIMode);
				return true;
			}

			public bool bActivate = false;
		}
			public class Command_ActivateFRET_SE_Wizard : Command_ATL
		{
			public Command_ActivateFRET_SE_Wizard() { }

			protected override bool DoCommand()
			{
				BRABETIX.EATLUIMode AtlUIMode = bActivate ? BRABETIX.EATLUIMode.eATLUIModeWizardFRET_SE : BRABETIX.EATLUIMode.eATLUIModeOff;
				SendATLServerCmd("ATL_Activate_ATL_Mode", (int) AtlUIMode);
				return true;
			}

			public bool bActivate = false;
		}
	public class Command_ActivateFCSWizard : Command_ATL
	{
		public Command_ActivateFCSWizard() { }

		protected override bool DoCommand()
		{
			BRABETIX.EATLUIMode AtlUIMode = bActivate ? BRABETIX.EATLUIMode.eATLUIModeWizardFCS : BRABETIX.EATLUIMode.eATLUIModeOff;
			SendATLServerCmd("ATL_Activate_ATL_Mode", (int) AtlUIMode);
			return true;
		}

		public bool bActivate = false;
	}
	public class Command_ActivateFLIMWizard : Command_ATL
	{
		public Command_ActivateFLIMWizard() { }

		protected override bool DoCommand()
		{
			BRABETIX.EATLUIMode AtlUIMode = bActivate ? BRABETIX.EATLUIMode.eATLUIModeWizardFLIM : BRABETIX.EATLUIMode.eATLUIModeOff;
			SendATLServerCmd("ATL_Activate_ATL_Mode", (int) AtlUIMode);
			return true;
		}

		public bool bActivate = false;
	}

    public class Command_ATL_PrepareCurrentBlock : Command_ATL
    {
        public Command_ATL_PrepareCurrentBlock() { }

        protected override bool DoCommand()
        {

            // Sends 0 as the argument; unlike the block commands further down, no block ID is
            // passed.
            SendATLServerCmd("ATL_PrepareCurrentBlock", 0);

            return true;
        }
    }

    public class Command_ATL_ApplyCurrentBlock : Command_ATL
    {
        public Command_ATL_ApplyCurrentBlock() { }

        protected override bool DoCommand()
        {

            SendATLServerCmd("ATL_ApplyCurrentBlock", 0);

            return true;
        }
    }

    public class Command_ATL_Disable : Command_ATL
	{
		public Command_ATL_Disable() { }

 		protected override bool DoCommand()
		{

			// The value 0 goes through the same mode command the activate commands use with 1 and
			// 2.
			SendATLServerCmd("ATL_Activate_ATL_Mode", 0);

			return true;
		}
	}
	public class Command_ATL_Block_Load_From_XML : Command_ATL
	{
		public Command_ATL_Block_Load_From_XML() { }

 		protected override bool DoCommand()
		{
			// These three go through Set before the send; CreateNewInstedOfReplace is written as a
			// number, "0" by default, not as a bool string.
			Set("FileName", FileName);
			Set("CreateNewInstedOfReplace", CreateNewInstedOfReplace.ToString());
			Set("ElementIDAfterLoadedBlock", ElementIDAfterLoadedBlock.ToString());
			SendATLServerCmd("ATL_Block_Load_From_XML", (int) ID);

			return true;
		}

		public UInt32 ID = 0;
		/// <summary>
		/// Has no default, unlike the numeric fields beside it.
		/// </summary>
		public string FileName;
		public UInt32 CreateNewInstedOfReplace = 0;
		/// <summary>
		/// The sequence element the loaded block is inserted after; 0 appends it.
		/// </summary>
		public UInt32 ElementIDAfterLoadedBlock = 0;
	}
	public class Command_ATL_Block_Save_From_XML : Command_ATL
	{
		public Command_ATL_Block_Save_From_XML() { }

 		protected override bool DoCommand()
		{
			Set("FileName", FileName);
			// The command name sent is ATL_Block_Save_To_XML, with the block ID as the argument
			// and the file name passed through Set.
			SendATLServerCmd("ATL_Block_Save_To_XML", (int) ID);

			return true;
		}

		public UInt32 ID = 0;
		public string FileName;
	}
	public class Command_ATL_Block_Delete_File : Command_ATL
	{
		public Command_ATL_Block_Delete_File() { }

 		protected override bool DoCommand()
		{
			Set("FileName", FileName);
			SendATLServerCmd("ATL_Block_Delete_File", (int) ID);

			return true;
		}

		public UInt32 ID = 0;
		public string FileName;
	}
		public class Command_ATL_Block_Create : Command_ATL
	{
		public Command_ATL_Block_Create() { }

		protected override bool DoCommand()
		{
			// The argument is the block type's integer value, not an ID.
			SendATLServerCmd("ATL_Block_Create", (int) Type);
			return true;
		}

		public BRABETIX.EATLBlockType Type;
	}
	public class Command_ATL_Block_Activate : Command_ATL
	{
		public Command_ATL_Block_Activate() { }

 		protected override bool DoCommand()
		{
			// The block is chosen by ID alone; 0 is sent if ID was never set.
			SendATLServerCmd("ATL_Block_Activate", (int) ID);

			return true;
		}

		public UInt32 ID = 0;
	}
	public class Command_ATL_Block_Delete : Command_ATL
	{
		public Command_ATL_Block_Delete() { }

 		protected override bool DoCommand()
		{
			SendATLServerCmd("ATL_Block_Delete", (int) ID);

			return true;
		}
		
		public UInt32 ID = 0;
	}
	public class Command_ATL_Block_RunBlock : Command_ATL
	{
		public Command_ATL_Block_RunBlock() { }

 		protected override bool DoCommand()
		{

			// The wanted scan state becomes eScanSeries before the run command goes out, so
			// ScanStateChecker holds it by the time of the send; the two stop commands set
			// eScanIdle in the same order.
			ScanStateChecker.Instance.SetNewWantedState((int)BRABETIX.EScanState.eScanSeries);
			SendATLServerCmd("ATL_Block_RunBlock", (int) ID);

			return true;
		}
		
		public UInt32 ID = 0;

        /// <summary>
        /// Write-only. The given DC object ID is mapped through
        /// Command_StartAcquiring_Base.GetCurrentExperimentID and the result is stored under
        /// CurrentDCObjectID; ExactCurrentDCObjectID writes the same name with the value unmapped,
        /// so a caller uses one of the two.
        /// </summary>
        public int CurrentDCObjectID
        {
            set
            {
                int CurrentExpID = Command_StartAcquiring_Base.GetCurrentExperimentID(value);

                Set("CurrentDCObjectID", CurrentExpID.ToString());
            }
        }
        public int ExactCurrentDCObjectID
        {
            set
            {
                int CurrentExpID = value;

                Set("CurrentDCObjectID", CurrentExpID.ToString());
            }
        }
    }
	public class Command_ATL_Block_Pause : Command_ATL
	{
		public Command_ATL_Block_Pause() { }

		protected override bool DoCommand()
		{

			// Sends 0 and, unlike the stop commands, leaves the wanted scan state unchanged.
			SendATLServerCmd("ATL_Block_Pause", 0);

			return true;
		}
	}
	public class Command_ATL_Block_StopAllBlocks : Command_ATL
	{
		public Command_ATL_Block_StopAllBlocks() { }

		protected override bool DoCommand()
		{

			ScanStateChecker.Instance.SetNewWantedState((int)BRABETIX.EScanState.eScanIdle);
			SendATLServerCmd("ATL_Block_StopAllBlocks", 0);

			return true;
		}
	}
	public class Command_ATL_Block_StopRunningBlockOnly : Command_ATL
	{
		public Command_ATL_Block_StopRunningBlockOnly() { }

		protected override bool DoCommand()
		{

			// Same wanted state as stopping all blocks; only the command name differs.
			ScanStateChecker.Instance.SetNewWantedState((int)BRABETIX.EScanState.eScanIdle);
			SendATLServerCmd("ATL_Block_StopRunningBlockOnly", 0);

			return true;
		}
	}
	public class Command_ATL_FRAP_ActivateDefinitionStep : Command_ATL
	{
		public Command_ATL_FRAP_ActivateDefinitionStep() { }

 		protected override bool DoCommand()
		{
			// The step goes out through Set as its own value while the block ID takes the
			// Attribute slot; the FRAP XT, FRET, FCS and FLIM step commands below repeat this
			// shape under their own command names.
			Set("Step", nStep.ToString());
			SendATLServerCmd("ATL_FRAP_ActivateDefinitionStep", (int) BlockID);

			return true;
		}
		
		public UInt32 BlockID = 0;
		public int nStep = 0;
		/// <summary>
		/// The step as the wizards name it; the same value as nStep.
		/// </summary>
		public int Step
		{
			get { return nStep; }
			set { nStep = value; }
		}
	}
		public class Command_ATL_FRAP_AddNewPostBleach : Command_ATL
	{
		public Command_ATL_FRAP_AddNewPostBleach() { }

		protected override bool DoCommand()
		{
			SendATLServerCmd("ATL_FRAP_AddNewPostBleach", 0);

			return true;
		}
	}
		public class Command_ATL_FRAP_RemovePostBleach : Command_ATL
	{
		public Command_ATL_FRAP_RemovePostBleach() { }

		protected override bool DoCommand()
		{
			// Here the argument is the post-bleach step to remove, as the enum's integer value,
			// rather than a block ID.
			SendATLServerCmd("ATL_FRAP_RemovePostBleach", (int) eRemoveStep);

			return true;
		}

		public BRABETIX.EFRAPDefinitionStep eRemoveStep;
	}
	public class Command_ATL_FRAP_XT_ActivateDefinitionStep : Command_ATL
	{
		public Command_ATL_FRAP_XT_ActivateDefinitionStep() { }

		protected override bool DoCommand()
		{
			Set("Step", nStep.ToString());
			SendATLServerCmd("ATL_FRAP_XT_ActivateDefinitionStep", (int) BlockID);

			return true;
		}
		
		public UInt32 BlockID = 0;
		public int nStep = 0;
		/// <summary>
		/// The step as the wizards name it; the same value as nStep.
		/// </summary>
		public uint Step
		{
			// Both directions cast; in an unchecked context an nStep of -1 reads back as
			// 4294967295, and setting 4294967295 stores -1, which is what Set then sends.
			get { return (uint)nStep; }
			set { nStep = (int)value; }
		}
	}
	public class Command_ATL_FRET_AB_ActivateDefinitionStep : Command_ATL
	{
		public Command_ATL_FRET_AB_ActivateDefinitionStep() { }

		protected override bool DoCommand()
		{
			Set("Step", nStep.ToString());
			SendATLServerCmd("ATL_FRET_AB_ActivateDefinitionStep", (int) BlockID);

			return true;
		}
		
		public UInt32 BlockID = 0;
		public int nStep = 0;
		/// <summary>
		/// The step as the wizards name it; the same value as nStep.
		/// </summary>
		public int Step
		{
			get { return nStep; }
			set { nStep = value; }
		}
	}
	public class Command_ATL_FRET_SE_ActivateDefinitionStep : Command_ATL
	{
		public Command_ATL_FRET_SE_ActivateDefinitionStep() { }

		protected override bool DoCommand()
		{
			Set("Step", nStep.ToString());
			SendATLServerCmd("ATL_FRET_SE_ActivateDefinitionStep", (int) BlockID);

			return true;
		}
		
		public UInt32 BlockID = 0;
		public int nStep = 0;
		/// <summary>
		/// The step as the wizards name it; the same value as nStep.
		/// </summary>
		public int Step
		{
			get { return nStep; }
			set { nStep = value; }
		}
	}
	public class Command_ATL_FCS_ActivateDefinitionStep : Command_ATL
	{
		public Command_ATL_FCS_ActivateDefinitionStep() { }

 		protected override bool DoCommand()
		{
			Set("Step", nStep.ToString());
			SendATLServerCmd("ATL_FCS_ActivateDefinitionStep", (int) BlockID);

			return true;
		}
		
		public UInt32 BlockID = 0;
		public int nStep = 0;
		/// <summary>
		/// The step as the wizards name it; the same value as nStep.
		/// </summary>
		public int Step
		{
			get { return nStep; }
			set { nStep = value; }
		}
	}

	public class Command_ATL_FLIM_ActivateDefinitionStep : Command_ATL
	{
		public Command_ATL_FLIM_ActivateDefinitionStep() { }

 		protected override bool DoCommand()
		{
			Set("Step", nStep.ToString());
			SendATLServerCmd("ATL_FLIM_ActivateDefinitionStep", (int) BlockID);

			return true;
		}
		
		public UInt32 BlockID = 0;
		public int nStep = 0;
		/// <summary>
		/// The step as the wizards name it; the same value as nStep.
		/// </summary>
		public int Step
		{
			get { return nStep; }
			set { nStep = value; }
		}
	}
	
	/// <summary>
	/// A command that tells the server the step a wizard changes to.
	/// </summary>
	public abstract class CommandChangeWizardStep : Command_ATL
	{
		/// <summary>
		/// Public and starting at 0, so a subclass sends step 0 unless the caller sets it.
		/// </summary>
		public int Step = 0;
	}

	public class Command_ATL_WellPlateScreening_ActivateDefinitionStep : CommandChangeWizardStep
	{
		public Command_ATL_WellPlateScreening_ActivateDefinitionStep() { }

		protected override bool DoCommand()
		{
			// Reads the inherited Step field, where the other step commands use their own nStep.
			Set("Step", Step.ToString());
			SendATLServerCmd("ATL_WellPlateScreening_ActivateDefinitionStep", (int) BlockID);

			return true;
		}
		
		public UInt32 BlockID = 0;
	}
	public class Command_ATL_WellPlateScreening_SetCurrentXYZPos : Command_ATL
	{
		public Command_ATL_WellPlateScreening_SetCurrentXYZPos() { }

		protected void SetAttributes()
		{
			// All values are written on every run, including the -1 defaults of the four row and
			// column fields, so unset coordinates go out as "-1".
			Set("MeasuredElementPosIndex", MeasuredElementPosIndex.ToString());
			Set("AlignZUseMode", AlignZUseMode.ToString());

			Set("MatrixRow", MatrixRow.ToString());
			Set("MatrixCol", MatrixCol.ToString());
			Set("ElementRow", ElementRow.ToString());
			Set("ElementCol", ElementCol.ToString());
		}
		
		protected override bool DoCommand()
		{
			// Attributes are set before SendATLServerCmd so they leave with the command.
			SetAttributes();
			SendATLServerCmd("ATL_WellPlateScreening_SetCurrentXYZPos", (int) BlockID);

			return true;
		}

		public UInt32 BlockID = 0;
		public int MeasuredElementPosIndex = 0;
		public int AlignZUseMode = 0;
		public int MatrixRow = -1;
		public int MatrixCol = -1;
		public int ElementRow = -1;
		public int ElementCol = -1;
	}
	public class Command_ATL_WellPlateScreening_SetCurrentZPos : Command_ATL
	{
		public Command_ATL_WellPlateScreening_SetCurrentZPos() { }

		protected void SetAttributes()
		{
			Set("MatrixRow", MatrixRow.ToString());
			Set("MatrixCol", MatrixCol.ToString());
			Set("ElementRow", ElementRow.ToString());
			Set("ElementCol", ElementCol.ToString());
		}
		
		protected override bool DoCommand()
		{
			SetAttributes();
			SendATLServerCmd("ATL_WellPlateScreening_SetCurrentZPos", (int) BlockID);

			return true;
		}

		public UInt32 BlockID = 0;
		public int MatrixRow = -1;
		public int MatrixCol = -1;
		public int ElementRow = -1;
		public int ElementCol = -1;
	}
	public class Command_ATL_WellPlateScreening_MoveToElement : Command_ATL
	{
		public Command_ATL_WellPlateScreening_MoveToElement() { }

		protected void SetAttributes()
		{
			Set("MatrixRow", MatrixRow.ToString());
			Set("MatrixCol", MatrixCol.ToString());
			Set("ElementRow", ElementRow.ToString());
			Set("ElementCol", ElementCol.ToString());
		}
		
		protected override bool DoCommand()
		{
			SetAttributes();
			SendATLServerCmd("ATL_WellPlateScreening_MoveToElement", (int) BlockID);

			return true;
		}

		public UInt32 BlockID = 0;
		public int MatrixRow = -1;
		public int MatrixCol = -1;
		public int ElementRow = -1;
		public int ElementCol = -1;
	}
	public class Command_ATL_WellPlateScreening_EnableElement : Command_ATL
	{
		public Command_ATL_WellPlateScreening_EnableElement() { }

		protected void SetAttributes()
		{
			Set("MatrixRow", MatrixRow.ToString());
			Set("MatrixCol", MatrixCol.ToString());
			Set("ElementRow", ElementRow.ToString());
			Set("ElementCol", ElementCol.ToString());
			// Enabled is an int, so it is sent as a number, "0" by default.
			Set("Enabled", Enabled.ToString());
		}
		
		protected override bool DoCommand()
		{
			SetAttributes();
			SendATLServerCmd("ATL_WellPlateScreening_EnableElement", (int) BlockID);

			return true;
		}

		public UInt32 BlockID = 0;
		public int MatrixRow = -1;
		public int MatrixCol = -1;
		public int ElementRow = -1;
		public int ElementCol = -1;
		public int Enabled = 0;
	}
	public class Command_ATL_WellPlateScreening_SetTemplate : Command_ATL
	{
		public Command_ATL_WellPlateScreening_SetTemplate() { }

		protected override bool DoCommand()
		{
			Set("MatrixRows", MatrixRows.ToString());
			Set("MatrixCols", MatrixCols.ToString());
			Set("ElementRows", ElementRows.ToString());
			Set("ElementCols", ElementCols.ToString());
			// The distances use invariant formatting, so 2.5 is written "2.5" even where the
			// thread culture would write "2,5"; the integer counts use plain ToString.
			Set("MatrixDistanceX", MatrixDistanceX.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
			Set("MatrixDistanceY", MatrixDistanceY.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
			Set("ElementDistanceX", ElementDistanceX.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
			Set("ElementDistanceY", ElementDistanceY.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
			SendATLServerCmd("ATL_WellPlateScreening_SetTemplate", (int) BlockID);

			return true;
		}

		public UInt32 BlockID = 0;
		public int MatrixRows;
		public int MatrixCols;
		public int ElementRows;
		public int ElementCols;
		public double MatrixDistanceX;
		public double MatrixDistanceY;
		public double ElementDistanceX;
		public double ElementDistanceY;
		public XmlDocument DisabledElements;
	}
	public class Command_ATL_WellPlateScreening_SetDefinitionMatrix : Command_ATL
	{
		public Command_ATL_WellPlateScreening_SetDefinitionMatrix() { }

		protected override bool DoCommand()
		{
			// Detaches the child appended by an earlier run of this same instance, so running it
			// again replaces the definition instead of stacking a second one; with Definition null
			// the old child is removed and none is added.
			if (m_Definition != null)
			{
				m_Root.RemoveChild(m_Definition);
				m_Definition = null;
			}
			if (Definition != null)
			{
				// ImportNode with deep set to true copies the whole definition tree into m_Doc,
				// because an element owned by another XmlDocument cannot be appended directly; the
				// copy is kept in m_Definition so the next run can remove it.
				m_Definition = (XmlElement) m_Doc.ImportNode(Definition.DocumentElement, true);
				m_Root.AppendChild(m_Definition);
			}
			// true is sent as "1", false as "0".
			UInt32 AFMatrix = UseAutofocusMatrix ? (UInt32) 1 : 0;
			Set("AFMatrix", AFMatrix.ToString());
			SendATLServerCmd("ATL_WellPlateScreening_SetDefinitionMatrix", (int) BlockID);

			return true;
		}

		public UInt32 BlockID = 0;
		public bool UseAutofocusMatrix = false;
		public XmlDocument Definition;

		/// <summary>
		/// The imported node now attached to m_Root, or null; DoCommand uses it to find and detach
		/// that node.
		/// </summary>
		protected XmlElement m_Definition;
	}
		public class Command_ATL_FP6_SetMultiPositionDefinition : Command_ATL
	{
		public Command_ATL_FP6_SetMultiPositionDefinition() { }

		protected override bool DoCommand()
		{
			// Same replace-on-rerun steps as the well-plate definition matrix command, without the
			// autofocus flag.
			if (m_Definition != null)
			{
				m_Root.RemoveChild(m_Definition);
				m_Definition = null;
			}
			if (Definition != null)
			{
				m_Definition = (XmlElement) m_Doc.ImportNode(Definition.DocumentElement, true);
				m_Root.AppendChild(m_Definition);
			}
			SendATLServerCmd("ATL_FP6_SetMultiPositionDefinition", (int) BlockID);

			return true;
		}

		public UInt32 BlockID = 0;
		public XmlDocument Definition;

		protected XmlElement m_Definition;
	}
}
