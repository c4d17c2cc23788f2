namespace LASLife.Commands
{
	using GUISubject;
	using SoftwarePatterns;
	
	/// <summary>
	/// Provides the parameter safe that serializes items to disc.
	/// </summary>
	public class ParameterSafe_ConfigStageCommands : ParameterSafe
	{
		#region Singleton Pattern
		/// <summary>
		/// The system, section and key passed here locate these items in the archive; changing them
		/// stops earlier saved settings from being found.
		/// </summary>
		private ParameterSafe_ConfigStageCommands() : base( ESystem.eThisSystem, "Stage", "TileScanMode" ) {}
		private static	ParameterSafe_ConfigStageCommands m_Instance = new ParameterSafe_ConfigStageCommands( );
		
		/// <summary>
		/// Gets the singleton instance of this parameter safe class .
		/// </summary>
		public static ParameterSafe_ConfigStageCommands Instance
		{
			get{ return m_Instance; }
		}
		#endregion
	
		#region Parameter Safe Implementation
		/// <summary>
		/// Implements the parameter safe interface to serialize items to disc.
		/// </summary>
		/// <param name="ar">Persistency archive to be serialized in/from.</param>
		public override void OnSerialize( ParameterSafeArchive ar )
		{
			// version
			if (ar.SerializeAndCheckVersion( 1 ) != 1)
				DebugSystem.Trace ("Wrong Version in " + this.GetType().ToString() + "::OnSerialize\r\n");

			/////////////////////////////////////////////////////////////
			// serialize and check unidirectional scanning config item //
			/////////////////////////////////////////////////////////////

			bool bTemp = (bool) GUISubjectNode.Instance.UnidirectionalState.Get();
			// One routine handles both directions: when storing, the current subject value is
			// written; when loading, the local is overwritten by the archived value.
			ar.SerializeParam( "TileScanModeItem", ref bTemp );
			
			////////////////////////////////////////////
			// serialize and check stage:x flip items //
			////////////////////////////////////////////

			bool bXTemp = (bool)GUISubjectNode.Instance.XaxesFlipState.Get();
			ar.SerializeParam("StageXAxesFlip", ref bXTemp);

			/////////////////////////////////////////////
			// serialize and check stage:y flip items  //
			/////////////////////////////////////////////

			bool bYTemp = (bool)GUISubjectNode.Instance.YaxesFlipState.Get();
			ar.SerializeParam("StageYAxesFlip", ref bYTemp);


			//////////////////////////
			// TileScan Overlap Xabs//
			//////////////////////////
			
			double dOverlapAbsX = (double)GUISubjectNode.Instance.OverlapAbsX.Get();
			ar.SerializeParam("OverlapAbsX", ref dOverlapAbsX);

			//////////////////////////
			// TileScan Overlap Yabs//
			//////////////////////////
			
			double dOverlapAbsY = (double)GUISubjectNode.Instance.OverlapAbsY.Get();
			ar.SerializeParam("OverlapAbsY", ref dOverlapAbsY);
			
			///////////////////////////
			// TileScan Overlap Xperc//
			///////////////////////////
			
			double dOverlapPercX = (double)GUISubjectNode.Instance.OverlapPercX.Get();
			ar.SerializeParam("OverlapPercX", ref dOverlapPercX);

			////////////////////////////
			// TileScan Overlap Ypercy//
			////////////////////////////
			
			double dOverlapPercY = (double)GUISubjectNode.Instance.OverlapPercY.Get();
			ar.SerializeParam("OverlapPercY", ref dOverlapPercY);


			// Set captured items in subject
			if (!ar.IsStoring)
			{
				// Applying the values only after every item is read keeps the subject untouched
				// until the whole archive has been read.
				GUISubjectNode.Instance.UnidirectionalState.Set(bTemp);
				// Marks the stage values as coming from restored user data rather than defaults;
				// it is set only on load, never when storing.
				GUISubjectNode.Instance.IsUserDataStage.Set( true );
				
				GUISubjectNode.Instance.XaxesFlipState.Set( bXTemp );
				GUISubjectNode.Instance.YaxesFlipState.Set( bYTemp );

				// Absolute and percent overlaps are restored as stored, without recomputing one
				// from the other, so each pair comes back exactly as it was saved.
				GUISubjectNode.Instance.OverlapAbsX.Set( dOverlapAbsX );
				GUISubjectNode.Instance.OverlapAbsY.Set( dOverlapAbsY );
				GUISubjectNode.Instance.OverlapPercX.Set( dOverlapPercX );
				GUISubjectNode.Instance.OverlapPercY.Set( dOverlapPercY );
			}

		}
		
		#endregion	
	}
}
