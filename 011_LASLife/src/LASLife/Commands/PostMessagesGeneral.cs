using System;
using CommonDataStructures;

namespace GUISubject.Commands
{
    /// <summary>
    /// The new spectrum has messaged for inserting in the database.
    /// </summary>
    public class PostMessage_AddNewSpectrumToDataBase : SoftwarePatterns.IPostMessage
    {
        /// <summary>
        /// Carries a spectrum to the handler registered for this message type; Emission tells
        /// emission from excitation.
        /// </summary>
        public IGraph Graph;
        public string NameSuggestion;
        public bool Emission;

        /// <summary>
        /// The standard constructor.
        /// </summary>
        public PostMessage_AddNewSpectrumToDataBase(IGraph TheGraph, string ANameSuggestion, bool Emission)
        {
            this.Graph = TheGraph;
            this.NameSuggestion = ANameSuggestion;
            this.Emission = Emission;
        }

        /// <summary>
        /// Handler to be returned by the inheriting classes so the register know
        /// who acts as the handling instance
        /// </summary>
        static public SoftwarePatterns.PostMessageEvent GetHandler()
        {
            // The handler is looked up by this message type, so one handler serves all instances.
            return SoftwarePatterns.MessageDecoupler.GetHandler(typeof(PostMessage_AddNewSpectrumToDataBase));
        }

        /// <summary>
        /// Sends this message to its registered handler.
        /// </summary>
        public void Fire()
        {
            SoftwarePatterns.MessageDecoupler.SendMessage(this);
        }
    } // class PostMessage_AddNewSpectrumToDataBase

    /// <summary>
    /// Handler for inserting a new spectrum in the database.
    /// </summary>
    public class Command_SpectralDB_AddSpectrum : SoftwarePatterns.Command
    {
        public IGraph Graph;
        public string NameSuggestion;
        /// <summary>
        /// Without an explicit setting the spectrum is added as an emission spectrum.
        /// </summary>
        public bool Emission = true;

        public Command_SpectralDB_AddSpectrum()
        {
        }

        /// <summary>
        /// Do it.
        /// </summary>
        protected override bool DoCommand()
        {
            // The floating dye configuration is selected and propagated before the message fires,
            // so its handler finds that configuration.
            GUISubject.GUISubjectNode.Instance.ConfigID.Set("Dyes-Floating");
            SoftwarePatterns.SubjectManager.Update();

            PostMessage_AddNewSpectrumToDataBase aPM = new PostMessage_AddNewSpectrumToDataBase(this.Graph, this.NameSuggestion, this.Emission);
            // The command reports success however the message is handled.
            aPM.Fire();
            return true;
        }

    } // class Command_SpectralDB_AddSpectrum

    /// <summary>
    /// Create the nice dye display name list.
    /// </summary>
    public class Command_SpectralDB_CreateNiceDyeDisplayNameList : SoftwarePatterns.Command
    {
        /// <summary>
        /// The standard constructor.
        /// </summary>
        public Command_SpectralDB_CreateNiceDyeDisplayNameList()
        {
        }

        /// <summary>
        /// Do it.
        /// </summary>
        protected override bool DoCommand()
        {
            try
            {
                // Any failure while building the list is only traced and the command still reports
                // success.
                System.Collections.ArrayList dynam = CommonDataStructures.SpectralDataBase.SpectralDataBase.Instance.GetNiceDisplayList();
                GUISubject.GUISubjectNode.Instance.NiceDyeNameDisplayList.Set(dynam);
                SoftwarePatterns.SubjectManager.Update();
            }
            catch (System.Exception e)
            {
                (new SoftwarePatterns.DebugTracer()).Write(e);
                (new SoftwarePatterns.DebugTracer()).Trace();
            }

            return true;
        }

    } // class Command_SpectralDB_CreateNiceDyeDisplayNameList
}
