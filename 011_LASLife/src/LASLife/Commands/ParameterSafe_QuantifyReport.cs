/*
 * Keeps the last directory used for quantification reports as one shared settings instance, stored
 * under "Quantify"/"Report" with format version 1. When loaded, a directory that no longer exists
 * is replaced by the default save path. PostMessage_QuantifyReport posts itself through
 * MessageDecoupler, and when fired runs its report command with PostDo.
 */
using System;
using System.IO;
using System.Windows.Forms;


using CommonDataStructures;
using SoftwarePatterns;
using LASLife.GUI;
using LASLife.Process;






namespace LASLife.Commands
{
	/// <summary>
	/// Stored user settings for creating quantification reports.
	/// </summary>
	public class ParameterSafe_QuantifyReport : ParameterSafe
	{
		// singleton ******************************************
		public static ParameterSafe_QuantifyReport Instance
		{
			get
			{
				return m_Instance;
			}
		}
		/// <summary>
		/// Created eagerly by the static initializer; the constructor is private, so this is the
		/// only instance.
		/// </summary>
		private static	ParameterSafe_QuantifyReport	m_Instance = new ParameterSafe_QuantifyReport();
		// singleton ******************************************


		// *****
		private ParameterSafe_QuantifyReport() 
			: base( ParameterSafe.ESystem.eAllSystems
			      , "Quantify"
				  , "Report"
				  ) 
		{
		}
		// *****



		public	string	LastSaveDirectory;  // the working directory





		#region Safe
		
		/// <summary>
		/// The enum goes through the archive as an int and is cast back, so one call works for both
		/// storing and loading.
		/// </summary>
		public void SerializeParam ( ParameterSafeArchive ar
			                       , string Name
								   , ref ImageConversion.Markers.MarkerEntryDockingLocations Value
								   )
		{
			int NameAsInt = ( int ) Value;

			ar.SerializeParam( Name, ref NameAsInt );

			Value = ( ImageConversion.Markers.MarkerEntryDockingLocations ) NameAsInt;


		}


		public override void OnSerialize ( ParameterSafeArchive ar )
		{
			if( ar.SerializeAndCheckVersion( 1 ) != 1 )
				DebugSystem.Trace( "Wrong Version in " + GetType().ToString() + "::OnSerialize\r\n" );


			ar.SerializeParam( "LastSaveDirectory", ref LastSaveDirectory );

			// Only on load: a stale path falls back to the default save path.
			if ( ar.IsStoring == false )
			{
				if ( System.IO.Directory.Exists( LastSaveDirectory ) == false )
					LastSaveDirectory = AppEnvironment.GetDefaultSavePath();
			}



		}
		#endregion Safe


		public override void Reset ()
		{

			LastSaveDirectory = AppEnvironment.GetDefaultSavePath();
		}

	}


	/// <summary>
	/// Summary description for PostMessage_QuantifyReport.
	/// </summary>
	internal class PostMessage_QuantifyReport : IPostMessage
														   , IPostMessageFireControl
	{
		public static PostMessageEvent GetHandler()
		{
			return MessageDecoupler.GetHandler(typeof(PostMessage_QuantifyReport));
		}

		public void Fire()
		{
			MessageDecoupler.PostMessage( this );
		}


		/// <summary>
		/// Built together with the message object, so the command's snapshot of the viewer state is
		/// taken at that moment.
		/// </summary>
		public CommandReportQuantification	Cmd = new CommandReportQuantification ();
		
		public void OnEventFired()
		{
			Cmd.PostDo();
		}
	}





}
