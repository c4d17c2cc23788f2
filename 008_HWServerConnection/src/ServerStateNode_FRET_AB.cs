/*
 * Mirrors the server's FRET_AB node as twelve subject entries, each created under a fixed name
 * that must match a server child of the same name during ParseAndConnectNode. Fields typed as
 * read-only interfaces expose only reading to users of this node, although the entries are created
 * writable. The node declares no dynamic child name, so any server child outside this list is
 * traced as not connected and makes parsing fail.
 */
using SoftwarePatterns;

namespace HWServerConnection
{
    public class ServerStateNode_FRET_AB : ServerStateNode
    {
        public static string StaticNodeName { get { return "FRET_AB"; } }

        public ITSubjectEntryReadOnly<int> CurrentFRET_AB_Step;
        public ITSubjectEntryReadOnly<bool> CanDoRegulator;    // server initializes Regulator definition by an unspec. number of commands
        public ITSubjectEntryReadOnly<bool> IsRegulator;
        public ITSubjectEntry<int> NumberOfBleachFrames;
        public ITSubjectEntryReadOnly<double> RegulatorIntensity;
        public ITSubjectEntry<bool> IsSequentialSetupStepActive;
        public ITSubjectEntryReadOnly<bool> CanDoDonor;
        public ITSubjectEntryReadOnly<bool> CanDoAcceptor;
        public ITSubjectEntryReadOnly<bool> CanDoBleach;
        public ITSubjectEntryReadOnly<bool> CanDoAcquire;
        public ITSubjectEntryReadOnly<bool> CanDoEvaluation;
        public ITSubjectEntryReadOnly<bool> CanDoFRET_AB;

        public ServerStateNode_FRET_AB() : base(StaticNodeName)
        {
            // The values given here are only the local initial values of the entries; for example,
            // NumberOfBleachFrames starts at 1 and RegulatorIntensity at 0.5.
            CurrentFRET_AB_Step = CreateConnectedEntry<int>("CurrentFRET_AB_Step", 0);
            CanDoRegulator = CreateConnectedEntry<bool>("CanDoRegulator", false);
            IsRegulator = CreateConnectedEntry<bool>("IsRegulator", false);
            NumberOfBleachFrames = CreateConnectedEntry<int>("NumberOfBleachFrames", 1);
            RegulatorIntensity = CreateConnectedEntry<double>("RegulatorIntensity", 0.5);
            // Matching uses this string, not the field name, so the entry binds to a server child
            // called IsSequentialSetupSepActive.
            IsSequentialSetupStepActive = CreateConnectedEntry<bool>("IsSequentialSetupSepActive", false);
            CanDoDonor = CreateConnectedEntry<bool>("CanDoDonor", false);
            CanDoAcceptor = CreateConnectedEntry<bool>("CanDoAcceptor", false);
            CanDoBleach = CreateConnectedEntry<bool>("CanDoBleach", false);
            CanDoAcquire = CreateConnectedEntry<bool>("CanDoAcquire", false);
            CanDoEvaluation = CreateConnectedEntry<bool>("CanDoEvaluation", false);
            CanDoFRET_AB = CreateConnectedEntry<bool>("CanDoFRET_AB", false);
        }
    }
}
