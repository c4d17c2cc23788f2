// Stands in for the hardware server's Mark & Find point list beyond marking and clearing all
// (which Acquisition.cs does): a marked point is removed or given the stage's position, and the
// points are saved to the file a client names and loaded back from it; and for the tile scan's
// grid (with its uniform random sampling) saved to a file and loaded back. The server answers
// each by changing its nodes, which the clients hear as value changes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace HWServer
{
    internal class Stage
    {
        #region Members
        private ServerNodeTree m_Nodes;
        #endregion

        public Stage(ServerNodeTree Nodes)
        {
            m_Nodes = Nodes;
        }

        /// <summary>
        /// Works out the point list from the leaves (paths) a client changed: ClearPoint removes
        /// the point of its index, ReplacePosition gives the point of its index the stage's x, y
        /// and z; SavePointsToFile and LoadPointsfromFile save or load the points in the file
        /// FileNamePoints names. Each request is done once taken.
        /// </summary>
        public void NodesChanged(List<string> Paths)
        {
            TileScan(Paths);
            int Clear = (int)m_Nodes.GetValue("Stage/ClearPoint");
            int Replace = (int)m_Nodes.GetValue("Stage/ReplacePosition");
            bool bSave = (bool)m_Nodes.GetValue("Stage/SavePointsToFile");
            bool bLoad = (bool)m_Nodes.GetValue("Stage/LoadPointsfromFile");
            if (!(Paths.Contains("Stage/ClearPoint") && Clear >= 0) && !(Paths.Contains("Stage/ReplacePosition") && Replace >= 0)
                && !(Paths.Contains("Stage/SavePointsToFile") && bSave) && !(Paths.Contains("Stage/LoadPointsfromFile") && bLoad))
            {
                return;
            }
            List<double> Points = new List<double>((double[])m_Nodes.GetValue("Stage/PositionList"));
            List<string> Names = new List<string>((string[])m_Nodes.GetValue("Stage/PositionNameList"));
            if (Clear >= 0 && Clear < Names.Count)
            {
                Points.RemoveRange(3 * Clear, 3);
                Names.RemoveAt(Clear);
            }
            if (Replace >= 0 && Replace < Names.Count)
            {
                Points.RemoveRange(3 * Replace, 3);
                Points.InsertRange(3 * Replace, new double[] { (double)m_Nodes.GetValue("Stage/PosDevX"), (double)m_Nodes.GetValue("Stage/PosDevY"), (double)m_Nodes.GetValue("Stage/ZPosition") });
            }
            if (bSave || bLoad)
            {
                File(bSave, (string)m_Nodes.GetValue("Stage/FileNamePoints"), Points, Names);
            }
            m_Nodes.SetValues(new string[] { "Stage/PositionList", "Stage/PositionNameList", "Stage/PointListSize", "Stage/SelectedPosition",
                                             "Stage/ClearPoint", "Stage/ReplacePosition", "Stage/SavePointsToFile", "Stage/LoadPointsfromFile" },
                              new object[] { Points.ToArray(), Names.ToArray(), Names.Count, Names.Count - 1, -1, -1, false, false });
        }

        /// <summary>
        /// The tile scan's SavePointsToFile and LoadPointsfromFile save its grid (columns, rows and
        /// the uniform random sampling's flag of each tile) to the file its FileNamePoints names,
        /// or load it from there; a file that cannot be read leaves the grid.
        /// </summary>
        private void TileScan(List<string> Paths)
        {
            const string Tiles = "Stage/StageTileScan/";
            bool bSave = (bool)m_Nodes.GetValue(Tiles + "SavePointsToFile");
            bool bLoad = (bool)m_Nodes.GetValue(Tiles + "LoadPointsfromFile");
            if (!(Paths.Contains(Tiles + "SavePointsToFile") && bSave) && !(Paths.Contains(Tiles + "LoadPointsfromFile") && bLoad))
            {
                return;
            }
            string[] Names = { Tiles + "ScanFieldX", Tiles + "ScanFieldY", Tiles + "UniformRandomSamplingList", Tiles + "SavePointsToFile", Tiles + "LoadPointsfromFile" };
            object[] Values = { m_Nodes.GetValue(Names[0]), m_Nodes.GetValue(Names[1]), m_Nodes.GetValue(Names[2]), false, false };
            string FileName = (string)m_Nodes.GetValue(Tiles + "FileNamePoints");
            XmlDocument Document = new XmlDocument();
            try
            {
                if (bSave)
                {
                    XmlElement Grid = (XmlElement)Document.AppendChild(Document.CreateElement("TileScan"));
                    Grid.SetAttribute("Columns", Values[0].ToString());
                    Grid.SetAttribute("Rows", Values[1].ToString());
                    Grid.InnerText = string.Join(" ", Array.ConvertAll((int[])Values[2], Flag => Flag.ToString(CultureInfo.InvariantCulture)));
                    Document.Save(FileName);
                }
                else
                {
                    Document.Load(FileName);
                    int Columns = int.Parse(Document.DocumentElement.GetAttribute("Columns"), CultureInfo.InvariantCulture);
                    int Rows = int.Parse(Document.DocumentElement.GetAttribute("Rows"), CultureInfo.InvariantCulture);
                    string Text = Document.DocumentElement.InnerText.Trim();
                    int[] Flags = (Text.Length == 0) ? new int[0] : Array.ConvertAll(Text.Split(' '), Flag => int.Parse(Flag, CultureInfo.InvariantCulture));
                    if (Flags.Length == Columns * Rows)
                    {
                        Values = new object[] { Columns, Rows, Flags, false, false };
                    }
                }
            }
            catch (Exception)
            {
                // The grid stays as it is.
            }
            m_Nodes.SetValues(Names, Values);
        }

        /// <summary>
        /// Saves the points to FileName, a Point element each (its name, and x, y and z as its
        /// text), or replaces them by those it holds; a file that cannot be read leaves them.
        /// </summary>
        private static void File(bool bSave, string FileName, List<double> Points, List<string> Names)
        {
            XmlDocument Document = new XmlDocument();
            try
            {
                if (bSave)
                {
                    XmlElement Root = (XmlElement)Document.AppendChild(Document.CreateElement("MarkAndFind"));
                    for (int i = 0; i < Names.Count; i++)
                    {
                        XmlElement Point = (XmlElement)Root.AppendChild(Document.CreateElement("Point"));
                        Point.SetAttribute("Name", Names[i]);
                        Point.InnerText = string.Join(" ", Points.GetRange(3 * i, 3).ConvertAll(Value => Value.ToString("R", CultureInfo.InvariantCulture)).ToArray());
                    }
                    Document.Save(FileName);
                    return;
                }
                Document.Load(FileName);
                List<double> Loaded = new List<double>();
                List<string> LoadedNames = new List<string>();
                foreach (XmlElement Point in Document.SelectNodes("/MarkAndFind/Point"))
                {
                    LoadedNames.Add(Point.GetAttribute("Name"));
                    Loaded.AddRange(Array.ConvertAll(Point.InnerText.Split(' '), Value => double.Parse(Value, CultureInfo.InvariantCulture)));
                }
                if (Loaded.Count != 3 * LoadedNames.Count)
                {
                    return;
                }
                Points.Clear();
                Points.AddRange(Loaded);
                Names.Clear();
                Names.AddRange(LoadedNames);
            }
            catch (Exception)
            {
                // The points stay as they are.
            }
        }
    }
}
