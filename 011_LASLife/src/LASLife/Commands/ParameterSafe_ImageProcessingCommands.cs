/*
 * Singleton parameter set that remembers load and save choices between sessions. It stores the
 * last extensions and directories used by the load and save commands, plus the auto-export
 * settings. One OnSerialize method both writes and reads every field, depending on ar.IsStoring.
 * After loading, and again on every read of LastSaveDirectory, a save directory that does not
 * exist is replaced by the application's default save path. Reset sets the default values.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using SoftwarePatterns;
using CommonDataStructures;
using ResLibrary;

namespace GUISubject.ParameterSafes
{
	/// <summary>
	/// Summary description for ParameterSafe_ImageProcessingCommands.
	/// </summary>
	public class ParameterSafe_ImageProcessingCommands : ParameterSafe
	{
		// the singleton instance
		private static ParameterSafe_ImageProcessingCommands m_Instance = 
			new ParameterSafe_ImageProcessingCommands();

        /// <summary>
        /// Extension last used for loading; the load command sets it with Path.GetExtension, so it
        /// includes the dot, while Reset sets "lif".
        /// </summary>
        public string LastLoadFiler;
        /// <summary>
        /// Directory of the last loaded file; the load command falls back to the root of drive C
        /// when it does not exist.
        /// </summary>
        public string LastLoadDirectory;
        public string LastSaveFiler;
        // automatic export of the acquired experiments (matrix screener): target folder, export
        // as XLIF, deletion of the exported experiments, whether the exporter DLL is loaded
        public string ExportDirectory;
        public bool DoExportXLIF;
        public bool DeleteExportedExperiments;
        public bool AutoExporterDLLState;
        private string m_LastSaveDirectory;
        /// <summary>
        /// The getter checks that the directory exists and writes the default save path back into
        /// the field when it does not, so the stored value can change on a read.
        /// </summary>
        public string LastSaveDirectory 
        { 
            get 
            {
                if(!Directory.Exists(m_LastSaveDirectory))
                {
                    m_LastSaveDirectory = AppEnvironment.GetDefaultSavePath();
                }
                return m_LastSaveDirectory;
            } 
            set {m_LastSaveDirectory = value;} 
        }

		// construction
		private ParameterSafe_ImageProcessingCommands() : base(ESystem.eAllSystems, "ImageProcessing", "LoadSave") {}

		// get the singleton
		public static ParameterSafe_ImageProcessingCommands Instance
		{
			get {return m_Instance;}
		}


		// implementation

		// ParameterSafe::OnSerialize
		public override void OnSerialize(ParameterSafeArchive ar) 
		{
			// Only version 1 is known; a different version is traced, and the fields are still
			// serialized in the same order.
			if (ar.SerializeAndCheckVersion(1) != 1)
			{
                DebugSystem.Trace("Wrong Version in " + this.GetType().ToString() + "::OnSerialize\r\n");
            }

            // Each SerializeParam call writes or reads the field through ref, so the same list of
            // keys serves both directions.
            ar.SerializeParam("LastLoadFiler", ref LastLoadFiler);
            ar.SerializeParam("LastLoadDirectory", ref LastLoadDirectory);
            ar.SerializeParam("LastSaveFiler", ref LastSaveFiler);
            // The backing field is serialized directly, so storing writes the raw value without
            // the getter's existence check.
            ar.SerializeParam("LastSaveDirectory", ref m_LastSaveDirectory);
            ar.SerializeParam("ExportDirectory", ref ExportDirectory);
            ar.SerializeParam("DoExportXLIF", ref DoExportXLIF);
            ar.SerializeParam("DeleteExportedExperiments", ref DeleteExportedExperiments);
            ar.SerializeParam("AutoExporterDLLState", ref AutoExporterDLLState);
            // The same check as the getter, applied once after loading, so a removed directory is
            // not kept.
            if(!ar.IsStoring && !Directory.Exists(m_LastSaveDirectory))
            {
                m_LastSaveDirectory = AppEnvironment.GetDefaultSavePath();
            }
		}

		public override void Reset()
		{
            LastLoadFiler = "lif";
            LastLoadDirectory = "";
            LastSaveFiler = "lif";
            m_LastSaveDirectory = AppEnvironment.GetDefaultSavePath();
            ExportDirectory = AppEnvironment.GetDefaultSavePath();
            DoExportXLIF = false;
            DeleteExportedExperiments = false;
            AutoExporterDLLState = false;
		}
	}
}
