namespace HWServerConnection
{
	/// <summary>
	/// the main command, all other commands are derived from this class
	/// </summary>
	public class CommandWidefieldChannel :
		CommandHWServer
	{
		/// <summary>
		/// Every widefield command goes to the "WidefieldChannel" target, and the subclasses tell
		/// operations apart through the "Command" field.
		/// </summary>
		public CommandWidefieldChannel( ) :
			base( "WidefieldChannel" )
		{
			m_bInit = true;
		}
    
		// perform command
		protected override	bool	DoCommand( )
		{
			return Send( );
		}
    
		/// <summary>
		/// FileName is declared here but never set into the command parameters by any class in this
		/// hierarchy.
		/// </summary>
		public string			FileName;
	}
    
	/// <summary>
	/// changes the configuration of the device
	/// </summary>
	public class CommandSettings_ChangeChannel :
		CommandWidefieldChannel
	{
    
		protected override	bool	DoCommand( )
		{
			Set( "Command", "ChangeChannel" );
			// The channel number is sent as text made by int.ToString.
			Set( "ChannelNumber", ChannelNumber.ToString() );
			return base.DoCommand( );
		}
    
		public int ChannelNumber;

	}

	/// <summary>
	/// creates a new channel config with the current current device values
	/// </summary>
	public class CommandSettings_AddChannel :
		CommandWidefieldChannel
	{
    
		protected override	bool	DoCommand( )
		{
			Set( "Command", "AddChannel" );
			return base.DoCommand( );
		}
	}

	/// <summary>
	/// deletes a channel configuration
	/// </summary>
	public class CommandSettings_RemoveChannel :
		CommandWidefieldChannel
	{
    
		protected override	bool	DoCommand( )
		{
			Set( "Command", "RemoveChannel" );
			Set( "ChannelNumber", ChannelNumber.ToString() );
			return base.DoCommand( );
		}
    
		public int ChannelNumber;
	}

	/// <summary>
	/// moves a single channel configuration entry to a new location
	/// </summary>
	public class CommandSettings_MoveChannel :
		CommandWidefieldChannel
	{
    
		protected override	bool	DoCommand( )
		{
			Set( "Command", "MoveChannel" );
			Set( "ChannelNumber", ChannelNumber.ToString() );
			Set( "DestChannelNumber", DestChannelNumber.ToString() );
			return base.DoCommand( );
		}
    
		public int ChannelNumber;
		public int DestChannelNumber;
	}
        
	/// <summary>
	/// Enable or disable Pixel Shift Calibration
	/// </summary>
	public class CommandSettings_EnablePixelShiftCalibration :
		CommandWidefieldChannel
	{
    
		protected override	bool	DoCommand( )
		{
			Set( "Command", "EnablePixelShiftCalibration" );
			Set( "Enable", Enable ? "1" : "0" );
			return base.DoCommand( );
		}
    
		public bool Enable;
	}

    /// <summary>
    /// sets the relative focus correction z position of a channel
    /// </summary>
    public class CommandSettings_SetRFCzPosition :
        CommandWidefieldChannel
    {

        protected override bool DoCommand()
        {
            Set("Command", "SetRFCzPosition");
            Set("ChannelNumber", ChannelNumber.ToString());
            // A fixed en-US culture makes the decimal separator always a period, for example 1.5
            // and not 1,5, whatever the client locale is.
            System.Globalization.CultureInfo MyCultureInfo = new System.Globalization.CultureInfo("en-US", false);
            Set("RFCzPos", string.Format(MyCultureInfo, "{0}", RFCzPos));
            return base.DoCommand();
        }

        public int ChannelNumber;
        public double RFCzPos;
    }

	/// <summary>
	/// handling settings
	/// </summary>
	public class CommandSettings :
		CommandHWServer
	{
		public CommandSettings( ) :
			base( "SettingsManagement" )
		{
			m_bInit = true;
		}

		protected override	bool	DoCommand( )
		{
			// FileName is sent on every settings command, after the subclass has set "Command", so
			// each subclass only needs to add its own fields.
			Set( "FileName", FileName );
			return Send( );
		}
    
		public string			FileName;
	}

	/// <summary>
	/// create a new system configuration with the current channel list and load it
	/// </summary>
	public class CommandSettings_LoadIPSSetting :
		CommandSettings
	{
    
		protected override	bool	DoCommand( )
		{
			Set( "Command", "LoadIPSSetting" );
			return base.DoCommand( );
		}
	}
    
	/// <summary>
	/// create a new system configuration with the current channel list and save it
	/// </summary>
	public class CommandSettings_SaveIPSSetting :
		CommandSettings
	{
    
		protected override	bool	DoCommand( )
		{
			Set( "Command", "SaveIPSSetting" );
			return base.DoCommand( );
		}
	}

	/// <summary>
	/// renames a existing system configuration with the current channel list and 
	/// </summary>
	public class CommandSettings_RenameIPSSetting :
		CommandSettings
	{
    
		protected override	bool	DoCommand( )
		{
			Set( "Command", "RenameIPSSetting" );
			// The new name is sent alongside FileName, which holds the existing name.
			Set( "NewFileName", NewFileName );
			return base.DoCommand( );
		}
    
		public string			NewFileName;
	}
    
	/// <summary>
	/// removes a existing system configuration 
	/// </summary>
	public class CommandSettings_RemoveIPSSetting :
		CommandSettings
	{
    
		protected override	bool	DoCommand( )
		{
			Set( "Command", "RemoveIPSSetting" );
			return base.DoCommand( );
		}
	}

	/// <summary>
	/// Loads the panel box template file (*.ptt)
	/// </summary>
	public class CommandSettings_LoadPanelBoxTemplate :
		CommandSettings
	{
    
		protected override	bool	DoCommand( )
		{
			Set( "Command", "LoadPanelBoxTemplate" );
			return base.DoCommand( );
		}
	}

	/// <summary>
	/// Saves the panel box template ( *.ptt )
	/// </summary>
	public class CommandSettings_SavePanelBoxTemplate :
		CommandSettings
	{
    
		protected override	bool	DoCommand( )
		{
			Set( "Command", "SavePanelBoxTemplate" );
			return base.DoCommand( );
		}
	}
}
