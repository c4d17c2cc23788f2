// Stands in for the settings management of the hardware server: the instrument parameter settings
// (the beam path and scan settings), the sequential blocks and the camera channel's fluorochrome
// setting saved to a file and loaded back (the channel then named by the file, and marked as
// changed when a client changes it but its name), and
// the panel box: the function a panel is given (its key) answered with the function's name, and
// its templates (each panel's function and sensitivity) saved and loaded. Files hold Value
// elements (node path and value), as a hardware configuration does; a command it does not know
// changes nothing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace HWServer
{
    internal class Settings
    {
        #region Members
        private const string PANEL = "Confocal/PanelBoxList/PanelboxPanel";
        private const string CHANNEL = "Camera/CameraChannelList/CameraChannel";

        /// <summary>
        /// The branches whose writable leaves an instrument parameter setting holds.
        /// </summary>
        private static readonly string[] m_SettingBranches = { "Confocal/ScanningParameter", "Confocal/HWParameter", "Confocal/LaserList", "Confocal/AOTFList", "Confocal/DetectorList" };

        private LCSServer m_Server;
        private ServerNodeTree m_Nodes;
        #endregion

        /// <summary>
        /// The factory settings and the company templates lie in the server's folder, the user's
        /// templates in a folder of their own there.
        /// </summary>
        public Settings(LCSServer Server, ServerNodeTree Nodes, string ServerFolder)
        {
            m_Server = Server;
            m_Nodes = Nodes;
            string UserTemplates = Path.Combine(Path.Combine(ServerFolder, "PanelBox Templates"), "User");
            Directory.CreateDirectory(UserTemplates);
            m_Nodes.SetValues(new string[] { "Acquire/AlrinorFilterSettingsPath", "Confocal/PanelBoxList/TemplatePath", "Confocal/PanelBoxList/ActualUserTemplatePath" },
                              new object[] { Path.Combine(ServerFolder, "Instrument Parameter Settings"), Path.Combine(ServerFolder, "PanelBox Templates"), UserTemplates });
        }

        #region Commands
        /// <summary>
        /// Takes the commands it knows; false for any other, which the server's other parts take.
        /// </summary>
        public bool Command(XmlElement Command)
        {
            string Name = Command.GetAttribute("Command");
            string FileName = Command.GetAttribute("FileName");
            if (Command.Name == "SettingsManagement" && (Name == "SaveIPSSetting" || Name == "SavePanelBoxTemplate"))
            {
                Save(FileName, (Name == "SaveIPSSetting") ? m_SettingBranches : new string[] { PANEL });
            }
            else if (Command.Name == "ATL" && Name == "ATL_Block_Save_To_XML")
            {
                Save(FileName, m_SettingBranches);
            }
            else if (Command.Name == "SettingsManagement" && Name == "SaveFluorochromSetting")
            {
                ChannelSaved(FileName);
                Save(FileName, new string[] { CHANNEL });
            }
            else if (Command.Name == "SettingsManagement" && Name == "LoadFluorochromSetting")
            {
                if (Load(FileName))
                {
                    ChannelSaved(FileName);
                }
            }
            else if ((Command.Name == "SettingsManagement" && Name == "LoadIPSSetting") || (Command.Name == "ATL" && Name == "ATL_Block_Load_From_XML"))
            {
                Load(FileName);
            }
            else if (Command.Name == "SettingsManagement" && Name == "LoadPanelBoxTemplate")
            {
                if (Load(FileName))
                {
                    PanelChanged();
                    m_Nodes.SetValue("Confocal/PanelBoxList/PanelBoxTemplate", Path.GetFileNameWithoutExtension(FileName));
                }
            }
            else if ((Command.Name == "SettingsManagement" && Name == "RemoveIPSSetting") || (Command.Name == "ATL" && Name == "ATL_Block_Delete_File"))
            {
                File.Delete(FileName);
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes the writable leaves of the branches that hold one value each.
        /// </summary>
        private void Save(string FileName, string[] Branches)
        {
            XmlDocument Document = new XmlDocument();
            XmlElement Root = Document.CreateElement("Settings");
            Document.AppendChild(Root);
            foreach (string Branch in Branches)
            {
                foreach (string Leaf in m_Nodes.WritableLeaves(Branch))
                {
                    object Value = m_Nodes.GetValue(Leaf);
                    XmlElement Element = Document.CreateElement("Value");
                    Element.SetAttribute("Path", Leaf);
                    Element.InnerText = (Value is double) ? ((double)Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(Value, CultureInfo.InvariantCulture);
                    Root.AppendChild(Element);
                }
            }
            Document.Save(FileName);
        }

        /// <summary>
        /// Sets the nodes a file lists, in one change, and works out what follows from them as from a
        /// client's change; a missing file changes nothing.
        /// </summary>
        private bool Load(string FileName)
        {
            if (!File.Exists(FileName))
            {
                return false;
            }
            XmlDocument Document = new XmlDocument();
            Document.XmlResolver = null;
            Document.Load(FileName);
            List<string> Paths = new List<string>();
            List<object> Values = new List<object>();
            foreach (XmlElement Value in Document.DocumentElement.SelectNodes("Value"))
            {
                Paths.Add(Value.GetAttribute("Path"));
                Values.Add(Value.InnerText);
            }
            m_Nodes.SetValues(Paths.ToArray(), Values.ToArray());
            m_Server.NodesChanged(Paths);
            return true;
        }

        /// <summary>
        /// The camera channel holds the fluorochrome setting of the file just saved or loaded, and
        /// is named by it.
        /// </summary>
        private void ChannelSaved(string FileName)
        {
            m_Nodes.SetValues(new string[] { CHANNEL + "/UserDefName", CHANNEL + "/ChangeChannelConfFlag" }, new object[] { Path.GetFileNameWithoutExtension(FileName), false });
        }
        #endregion

        #region Panel box
        /// <summary>
        /// Works out the nodes that follow from the leaves (paths) a client changed.
        /// </summary>
        public void NodesChanged(List<string> Paths)
        {
            if (Paths.Contains(PANEL + "/KeyName"))
            {
                PanelChanged();
            }
            if (Paths.Exists(Leaf => Leaf.StartsWith(CHANNEL + "/") && Leaf != CHANNEL + "/UserDefName"))
            {
                // The camera channel no longer holds its fluorochrome setting as saved.
                m_Nodes.SetValue(CHANNEL + "/ChangeChannelConfFlag", true);
            }
        }

        /// <summary>
        /// The panel shows the name of the function its key names (PanelTypeList and
        /// PanelNameList are parallel); a key the lists lack leaves the name.
        /// </summary>
        private void PanelChanged()
        {
            string[] Keys = (string[])m_Nodes.GetValue("Confocal/PanelBoxList/PanelTypeList");
            int Index = Array.IndexOf(Keys, (string)m_Nodes.GetValue(PANEL + "/KeyName"));
            if (Index >= 0)
            {
                m_Nodes.SetValue(PANEL + "/TypeName", ((string[])m_Nodes.GetValue("Confocal/PanelBoxList/PanelNameList"))[Index]);
            }
        }
        #endregion
    }
}
