/*
 * Defines the commands that edit an ATL sequence on the server. Each class gets the fixed Command
 * value "ATL_Sequence" from the shared base constructor. In DoCommand it adds a SubCommand naming
 * the edit, plus element, block, loop or trigger parameters as strings, then calls Send and
 * returns true. The trigger commands share their parameter writing through
 * Command_ATL_Sequence_Trigger.SetValues. The sequence an edit applies to is given through
 * BlockIDOfSequence.
 */
using System;
using SoftwarePatterns;

namespace HWServerConnection
{
  public class Command_ATL_Sequence : Command_ATL
  {
    /// <summary>
    /// Write-only: the block ID is stored into the parameter set at the moment it is assigned, so
    /// it must be assigned before the command sends to be included.
    /// </summary>
    public uint BlockIDOfSequence { set { Set("BlockIDOfSequence", value.ToString()); } }

    /// <summary>
    /// Protected, so only the concrete sub-command classes can be created, and each of them starts
    /// with Command set to "ATL_Sequence".
    /// </summary>
    protected  Command_ATL_Sequence()
    {
      Set("Command", "ATL_Sequence");
    }
  }


  public class Command_ATL_Sequence_SetCurrentSelectedElementID : Command_ATL_Sequence
  {
    public uint ElementID;
    public bool DoNotActivateBlockFromElement;

    protected override bool DoCommand()
    {
      Set("SubCommand", "SetCurrentSelectedElementID");
      Set("ElementID", ElementID.ToString());
      // Booleans go out as "1" or "0"; for example true becomes "1".
      Set("DoNotActivateBlockFromElement", (DoNotActivateBlockFromElement ? 1 : 0).ToString());
      Send();
      // Returns true after Send in every case; nothing from the send is inspected here.
      return true;
    }
  }


  public class Command_ATL_Sequence_SetBlockToElement : Command_ATL_Sequence
  {
    public uint ElementID;
    public uint BlockID;

    protected override bool DoCommand()
    {
      Set("SubCommand", "SetBlockToElement");
      Set("ElementID", ElementID.ToString());
      Set("BlockID", BlockID.ToString());
      Send();
      return true;
    }
  }


  public class Command_ATL_Sequence_AddBlock : Command_ATL_Sequence
  {
    public uint BlockID;

    protected override bool DoCommand()
    {
      Set("SubCommand", "AddBlock");
      Set("BlockID", BlockID.ToString());
      Send();
      return true;
    }
  }


  public class Command_ATL_Sequence_InsertBlock : Command_ATL_Sequence
  {
    public uint BlockID;
    public uint ElementAfterID;

    protected override bool DoCommand()
    {
      Set("SubCommand", "InsertBlock");
      Set("BlockID", BlockID.ToString());
      // The element the new block goes after travels under the generic key "ElementID", the same
      // key the other sub-commands use for their target element.
      Set("ElementID", ElementAfterID.ToString());
      Send();
      return true;
    }
  }


  public class Command_ATL_Sequence_InsertAndCreateBlock : Command_ATL_Sequence
  {
    public uint ElementAfterID;
    public uint BlockType;
    /// <summary>
    /// The data source (confocal or camera) the new block acquires with.
    /// </summary>
    public int nDataSource;

    protected override bool DoCommand()
    {
      Set("SubCommand", "InsertAndCreateBlock");
      Set("ElementID", ElementAfterID.ToString());
      Set("BlockType", BlockType.ToString());
      Set("DataSource", nDataSource.ToString());
      Send();
      return true;
    }
  }


  public class Command_ATL_Sequence_AddAndCreateBlock : Command_ATL_Sequence
  {
    public uint BlockType;
    /// <summary>
    /// The data source (confocal or camera) the new block acquires with.
    /// </summary>
    public int nDataSource;

    protected override bool DoCommand()
    {
      Set("SubCommand", "AddAndCreateBlock");
      Set("BlockType", BlockType.ToString());
      Set("DataSource", nDataSource.ToString());
      Send();
      return true;
    }
  }


  public class Command_ATL_Sequence_RemoveElement : Command_ATL_Sequence
  {
    public uint ElementID;

    protected override bool DoCommand()
    {
      Set("SubCommand", "RemoveElement");
      Set("ElementID", ElementID.ToString());
      Send();
      return true;
    }
  }


  public class Command_ATL_Sequence_SetWaitTimeForElement : Command_ATL_Sequence
  {
    public Double WaitTime;
    public uint ElementID;

    protected override bool DoCommand()
    {
      Set("SubCommand", "SetWaitTimeForElement");
      Set("ElementID", ElementID.ToString());
      // Formatted with ParameterSafeArchive.Culture instead of the current thread culture, so the
      // decimal separator does not depend on the machine's regional settings.
      Set("WaitTime", WaitTime.ToString(SoftwarePatterns.ParameterSafeArchive.Culture));
      Send();
      return true;
    }
  }


  public class Command_ATL_Sequence_DefineLoop : Command_ATL_Sequence
  {
    public uint LastLoopElementID;
    public uint NextElementID;
    
    protected override bool DoCommand()
    {
      Set("SubCommand", "DefineLoop");
      // A loop is described by two elements: the last element inside the loop goes under
      // "ElementID" and the element after it goes under "ElementID2".
      Set("ElementID", LastLoopElementID.ToString());
      Set("ElementID2", NextElementID.ToString());
      Send();
      return true;
    }
  }


  public class Command_ATL_Sequence_DefineLoopWithLoopCount : Command_ATL_Sequence
  {
    public uint LastLoopElementID;
    public uint NextElementID;
    public long RepeatCount;

    protected override bool DoCommand()
    {
      Set("SubCommand", "DefineLoopWithLoopCount");
      Set("ElementID", LastLoopElementID.ToString());
      Set("ElementID2", NextElementID.ToString());
      // RepeatCount is a long and is sent in full as its decimal string.
      Set("RepeatCount", RepeatCount.ToString());
      Send();
      return true;
    }
  }

  public class Command_ATL_Sequence_RemoveLoop : Command_ATL_Sequence  
  {
    public uint LastLoopElementID;


    protected override bool DoCommand()
    {
      Set("SubCommand", "RemoveLoop");
      // Only the last loop element is sent; it alone identifies the loop to remove.
      Set("ElementID", LastLoopElementID.ToString());
      Send();
      return true;
    }
  }


  public class Command_ATL_Sequence_SetLoopRepeatCount : Command_ATL_Sequence
  {
    public Int64 RepeatCount;
    public uint LastLoopElementID;

    protected override bool DoCommand()
    {
      Set("SubCommand", "SetLoopRepeatCount");
      Set("ElementID", LastLoopElementID.ToString());
      Set("RepeatCount", RepeatCount.ToString());
      Send();
      return true;
    }
  }


  public class Command_ATL_Sequence_SetWaitTimeBeforePauseTriggerOut : Command_ATL_Sequence
  {
    public double WaitTime;
    public uint ElementID;

    protected override bool DoCommand()
    {
      Set("SubCommand", "SetWaitTimeBeforePauseTriggerOut");
      Set("ElementID", ElementID.ToString());
      Set("WaitTime", WaitTime.ToString(SoftwarePatterns.ParameterSafeArchive.Culture));
      Send();
      return true;
    }
  }


  public class Command_ATL_Sequence_Trigger : Command_ATL_Sequence
  {
    public uint ElementID;
    /// <summary>
    /// Trigger starts at -1 and TriggerMode at 0; those values are sent unless the caller changes
    /// them.
    /// </summary>
    public int Trigger = -1;
    public String Description;
    public bool bRecordInEventList;
    public bool bShowInGraph;
    /// <summary>
    /// The widefield trigger mode (BRABETIX.EWFTriggerMode); 0 is none.
    /// </summary>
    public int TriggerMode = 0;

    /// <summary>
    /// Writes the fields shared by all trigger sub-commands. The derived DoCommand methods set
    /// SubCommand before calling it and call Send afterwards.
    /// </summary>
    public void SetValues()
    {
      Set("TriggerMode", TriggerMode.ToString());
      Set("ElementID", ElementID.ToString());
      Set("Trigger", Trigger.ToString());
      Set("Description", Description);
      Set("RecordInEventList", (bRecordInEventList ? 1 : 0).ToString());
      Set("ShowInGraph", (bShowInGraph ? 1 : 0).ToString());
    }
  }


  public class Command_ATL_Sequence_SetDelayOutTrigger : Command_ATL_Sequence_Trigger
  {
    protected override bool DoCommand()
    {
      Set("SubCommand", "SetDelayOutTrigger");
      SetValues();
      Send();
      return true;
    }
  }


  public class Command_ATL_Sequence_SetOutTriggerOnEnd : Command_ATL_Sequence_Trigger
  {
    protected override bool DoCommand()
    {
      Set("SubCommand", "SetOutTriggerOnEnd");
      SetValues();
      Send();
      return true;
    }
  }


  public class Command_ATL_Sequence_SetOutTriggerOnStart : Command_ATL_Sequence_Trigger
  {
    protected override bool DoCommand()
    {
      Set("SubCommand", "SetOutTriggerOnStart");
      SetValues();
      Send();
      return true;
    }
  }


  public class Command_ATL_Sequence_SetInTrigger : Command_ATL_Sequence_Trigger
  {
    /// <summary>
    /// This field hides the inherited TriggerMode and has its own default of -1. Assigning
    /// TriggerMode through a variable of this class sets this field. Assigning it through a
    /// Command_ATL_Sequence_Trigger variable sets the base field, which is the one SetValues
    /// writes.
    /// </summary>
    public int TriggerMode = -1;

    protected override bool DoCommand()
    {
      Set("SubCommand", "SetInTrigger");
      SetValues();
      // SetValues has already written the base field's value under this key; this line then writes
      // this class's value under the same key, in that order.
      Set("TriggerMode", TriggerMode.ToString());
      Send();
      return true;
    }
  }


  public class Command_ATL_Sequence_SetOutTrigger : Command_ATL_Sequence_Trigger
  {
    public int TriggerMode = -1;

    protected override bool DoCommand()
    {
      Set("SubCommand", "SetOutTrigger");
      SetValues();
      // Same order as the in-trigger command: SetValues writes the base value first, then this
      // class's TriggerMode follows.
      Set("TriggerMode", TriggerMode.ToString());
      Send();
      return true;
    }
  }


  /// <summary>
  /// Moves the element MoveElementID of the sequence to position nTargetIndex.
  /// </summary>
  public class Command_ATL_Sequence_MoveElementTo : Command_ATL_Sequence
  {
    public uint MoveElementID;
    public uint nTargetIndex;

    protected override bool DoCommand()
    {
      Set("SubCommand", "MoveElementTo");
      Set("ElementID", MoveElementID.ToString());
      // The target is a position index, not an element ID.
      Set("TargetIndex", nTargetIndex.ToString());
      Send();
      return true;
    }
  }
}
