/*
 * Commands that create, activate and delete a setting of an ATL block. Each one puts its
 * parameters into the command, calls SendATLServerCmd with the command name and the block ID cast
 * to int, and returns true.
 */
using System;
using BRABETIX;

namespace HWServerConnection
{
  public class Command_ATL_Setting_Create : Command_ATL
  {
    public uint BlockID;
    public int Type;

    protected override bool DoCommand()
    {
      Set("Type", Type.ToString());
      SendATLServerCmd("ATL_Setting_Create", (int)BlockID);
      return true;
    }
  }


  public class Command_ATL_Setting_Activate : Command_ATL
  {
    public uint BlockID;
    public uint SettingID;

    protected override bool DoCommand()
    {
      // The uint is cast to int before formatting. In an unchecked context 4294967295 becomes -1,
      // so IDs above int.MaxValue are sent as negative numbers.
      Set("SettingID", ((int)SettingID).ToString());
      SendATLServerCmd("ATL_Setting_Activate", (int)BlockID);
      return true;
    }
  }


  public class Command_ATL_Setting_Delete : Command_ATL
  {
    public uint BlockID;
    public uint SettingID;

    protected override bool DoCommand()
    {
      Set("SettingID", ((int)SettingID).ToString());
      SendATLServerCmd("ATL_Setting_Delete", (int)BlockID);
      return true;
    }
  }
  
}
