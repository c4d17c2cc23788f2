namespace LASLife.Configuration
{
	using System;
	using HWServerConnection;
	using SoftwarePatterns;

	/// <summary>
	/// Provides the parameter safe of the instrument parameter set masks: the Enable flag of every
	/// entry of every mask, which ConfigModuleIPSMasks saves to and loads from a file of its own.
	/// </summary>
	public class ParameterSafe_ConfigIPSCommands : ParameterSafe
	{
		#region Singleton Pattern
		/// <summary>
		/// The system, section and key passed here locate these items in the archive; changing them
		/// stops earlier saved masks from being found.
		/// </summary>
		private ParameterSafe_ConfigIPSCommands() : base( ESystem.eThisSystem, "Configuration", "IPSMasks" ) {}
		private static	ParameterSafe_ConfigIPSCommands m_Instance = new ParameterSafe_ConfigIPSCommands( );

		/// <summary>
		/// Gets the singleton instance of this parameter safe class .
		/// </summary>
		public static ParameterSafe_ConfigIPSCommands Instance
		{
			get{ return m_Instance; }
		}
		#endregion

		#region Parameter Safe Implementation
		/// <summary>
		/// Implements the parameter safe interface to serialize items to disc. Each entry is kept
		/// under its mask type and its ISM parameter ("ConfocalApply_12"); on load only the entries
		/// the server lists now are set, and an entry missing from the file keeps its flag.
		/// </summary>
		/// <param name="ar">Persistency archive to be serialized in/from.</param>
		public override void OnSerialize( ParameterSafeArchive ar )
		{
			// version
			if (ar.SerializeAndCheckVersion( 1 ) != 1)
				DebugSystem.Trace ("Wrong Version in " + this.GetType().ToString() + "::OnSerialize\r\n");

			foreach (ServerStateNode_SetOfInstrumentSettingMasks.EIPSType eType in Enum.GetValues(typeof(ServerStateNode_SetOfInstrumentSettingMasks.EIPSType)))
			{
				ServerStateNode_InstrumentSettingMask settingList = ServerStateNode_Root.Instance.Acquire.IPSMasks[eType];
				if (settingList == null)
					continue;

				foreach (ServerStateNode_ISMValue isValue in settingList)
				{
					string sName = eType.ToString() + "_" + ((int)isValue.ISMParameter.Get()).ToString(ParameterSafeArchive.Culture);
					bool bEnable = (bool)isValue.Enable.Get();
					// A flag that the file does not hold is left as it is.
					if (ar.SerializeParam( sName, ref bEnable ) && !ar.IsStoring)
					{
						isValue.Enable.Set( bEnable );
					}
				}
			}
		}

		#endregion
	}
}
