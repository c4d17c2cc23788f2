// Stands in for the application modes of the hardware server: the ATL commands that switch the
// user-interface mode (live data mode, electrophysiology, the wizards, the matrix screener) and
// the wizards' definition steps, the settings (sequences) of the current block, the FCS wizard's
// FCS commands and the well plate screening's enter and exit. The server answers each by changing its nodes, which the clients hear as value
// changes; a command it does not know changes nothing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Xml;

namespace HWServer
{
    internal class Modes
    {
        #region Members
        private const int MATRIX_SCREENER_MODE = 100;
        private const int GIST_MODE = 30;

        /// <summary>
        /// The FCS wizards name their pages (0 overview, 1 correction ring, 2 imaging setup or
        /// beam park, 3 FCS setup or base plate, 4 measurement); the server keeps the step
        /// (BRABETIX.EFCS_Step) of the page.
        /// </summary>
        private static readonly int[] m_FCSStepOfPage = { 0, 4, 1, 2, 3 };

        private ServerNodeTree m_Nodes;

        /// <summary>
        /// The settings of the current block: the folder node of each, by its SettingID.
        /// </summary>
        private SortedDictionary<uint, int> m_Settings = new SortedDictionary<uint, int>();

        /// <summary>
        /// The step node of each wizard, by the name its ATL_..._ActivateDefinitionStep carries.
        /// </summary>
        private static readonly Dictionary<string, string> m_StepNodes = new Dictionary<string, string>()
        {
            { "FRAP", "Acquire/FRAP/CurrentFRAPStep" },
            { "FRAP_XT", "Acquire/FRAP_XT/CurrentFRAPStep" },
            { "FRET_AB", "Acquire/FRET_AB/CurrentFRET_AB_Step" },
            { "FRET_SE", "Acquire/FRET_SE/CurrentFRET_SE_Step" },
            { "FLIM", "Acquire/FLIM/CurrentFLIMStep" },
            { "GIST", "Acquire/GIST/CurrentGISTStep" },
            { "WellPlateScreening", "Acquire/WellPlateScreening/CurrentStep" }
        };
        #endregion

        public Modes(ServerNodeTree Nodes)
        {
            m_Nodes = Nodes;
        }

        /// <summary>
        /// An ATL command: Command names it, Attribute carries the mode (or the block), Step the
        /// wizard step.
        /// </summary>
        public void ATL(XmlElement Command)
        {
            string Name = Command.GetAttribute("Command");
            int Attribute = Number(Command, "Attribute");
            Match Step = Regex.Match(Name, "^ATL_(.+)_ActivateDefinitionStep$");
            if (Name == "ATL_Activate_ATL_Mode")
            {
                m_Nodes.SetValue("Acquire/ATL/ATLMode", Attribute);
            }
            else if (Name == "ATL_Activate_MatrixScreener")
            {
                m_Nodes.SetValue("Acquire/ATL/ATLMode", MATRIX_SCREENER_MODE);
            }
            else if (Name == "ATL_Activate_GIST_Wizard")
            {
                m_Nodes.SetValue("Acquire/ATL/ATLMode", (Attribute != 0) ? GIST_MODE : 0);
            }
            else if (Name.StartsWith("ATL_Setting_", StringComparison.Ordinal))
            {
                Setting(Name, (uint)Number(Command, "SettingID"), Number(Command, "OldIndex"), Number(Command, "NewIndex"));
            }
            else if (Step.Success && Step.Groups[1].Value == "FCS")
            {
                SetFCSStep("Acquire/FCS/FCS_OblaVio/CurrentFCSStep", Number(Command, "Step"));
            }
            else if (Step.Success && m_StepNodes.ContainsKey(Step.Groups[1].Value))
            {
                m_Nodes.SetValue(m_StepNodes[Step.Groups[1].Value], Number(Command, "Step"));
            }
        }

        /// <summary>
        /// A setting command of the current block. Create adds a copy of the current setting's
        /// nodes under the next SettingID and makes it current; Activate makes a setting current;
        /// Delete removes a setting but not the last, and the first left becomes current when
        /// the current one goes; MoveSequence moves the setting at OldIndex to NewIndex.
        /// </summary>
        private void Setting(string Name, uint SettingID, int OldIndex, int NewIndex)
        {
            const string CURRENT = "Acquire/ATL/CurrentSetting/SettingID";
            if (m_Settings.Count == 0)
            {
                m_Settings.Add((uint)m_Nodes.GetValue("Acquire/ATL/CurrentBlock/SettingInfo/SettingID"), m_Nodes.NodeID("Acquire/ATL/CurrentBlock/SettingInfo"));
            }
            uint Current = (uint)m_Nodes.GetValue(CURRENT);
            if (Name == "ATL_Setting_Create" && m_Settings.ContainsKey(Current))
            {
                uint NewID = new List<uint>(m_Settings.Keys)[m_Settings.Count - 1] + 1;
                m_Settings.Add(NewID, m_Nodes.CopyFolder(m_Settings[Current], "SettingID", NewID));
                m_Nodes.SetValue(CURRENT, NewID);
            }
            else if (Name == "ATL_Setting_Activate" && m_Settings.ContainsKey(SettingID))
            {
                m_Nodes.SetValue(CURRENT, SettingID);
            }
            else if (Name == "ATL_Setting_Delete" && m_Settings.ContainsKey(SettingID) && m_Settings.Count > 1)
            {
                m_Nodes.RemoveFolder(m_Settings[SettingID]);
                m_Settings.Remove(SettingID);
                if (SettingID == Current)
                {
                    m_Nodes.SetValue(CURRENT, new List<uint>(m_Settings.Keys)[0]);
                }
            }
            else if (Name == "ATL_Setting_MoveSequence" && (uint)OldIndex < m_Settings.Count && (uint)NewIndex < m_Settings.Count)
            {
                m_Nodes.MoveFolder(new List<int>(m_Settings.Values)[0], OldIndex, NewIndex);
            }
        }

        /// <summary>
        /// An FCS command of the FCS wizard: SetStep names the wizard's page.
        /// </summary>
        public void FCS(XmlElement Command)
        {
            if (Command.GetAttribute("Command") == "SetStep")
            {
                SetFCSStep("Acquire/FCS/CurrentFCSStep", Number(Command, "Step"));
            }
        }

        private void SetFCSStep(string Node, int Page)
        {
            if (Page >= 0 && Page < m_FCSStepOfPage.Length)
            {
                m_Nodes.SetValue(Node, m_FCSStepOfPage[Page]);
            }
        }

        /// <summary>
        /// The well plate screening's enter and exit among the AcquireControl commands; false for
        /// any other, which the scan takes.
        /// </summary>
        public bool AcquireControl(string Command)
        {
            if (Command != "Enter_WellPlateScreening" && Command != "Exit_WellPlateScreening")
            {
                return false;
            }
            m_Nodes.SetValue("Acquire/WellPlateScreening/IsWellPlateScreeningActive", Command == "Enter_WellPlateScreening");
            return true;
        }

        private static int Number(XmlElement Command, string Attribute)
        {
            int Value;
            int.TryParse(Command.GetAttribute(Attribute), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out Value);
            return Value;
        }
    }
}
