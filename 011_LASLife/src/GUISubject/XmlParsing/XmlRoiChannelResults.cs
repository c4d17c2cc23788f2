using System;
using System.Collections;
using System.Xml;
using Quantification;

namespace GUISubject.XmlParsing
{
    /// <summary>
    /// Reads and writes the parameter set of the ROI channel calculator
    /// (ROIChannelCalcParams) as XML.
    /// </summary>
    public class XmlRoiChannelResults : XmlBaseFileParser
    {
        /// <summary>
        /// The name the parameter set element carries; reading looks for it.
        /// </summary>
        private const string ParameterSetName = "ROIChannelCalcParams";

        public XmlRoiChannelResults()
        {
        }

        /// <summary>
        /// The parameter set of the file; null when the file cannot be loaded.
        /// </summary>
        public ROIChannelCalcParams LoadParams(string FileName)
        {
            if (LoadDocument(FileName))
            {
                return ReadParamsFromXML();
            }
            return null;
        }

        /// <summary>
        /// A new document for FileName holding the parameter set; null when it cannot be created.
        /// The caller saves it.
        /// </summary>
        public XmlDocument WriteToXML(string FileName, ROIChannelCalcParams ParameterSet)
        {
            if (CreateNewDocument(FileName))
            {
                XmlElement parSet = m_XMLDocument.CreateElement("ParameterSet");
                parSet.SetAttribute("Name", ParameterSetName);
                m_Root.AppendChild(parSet);

                WriteSelection(parSet, "Selection_ZA", ParameterSet.Selection_ZA);
                WriteSelection(parSet, "Selection_ZB", ParameterSet.Selection_ZB);
                WriteSelection(parSet, "Selection_NA", ParameterSet.Selection_NA);
                WriteSelection(parSet, "Selection_NB", ParameterSet.Selection_NB);

                WriteDouble(parSet, "Const_V", ParameterSet.Const_V);
                WriteDouble(parSet, "Const_ZA", ParameterSet.Const_ZA);
                WriteDouble(parSet, "Const_ZB", ParameterSet.Const_ZB);
                WriteDouble(parSet, "Const_NA", ParameterSet.Const_NA);
                WriteDouble(parSet, "Const_NB", ParameterSet.Const_NB);
                WriteDouble(parSet, "Default_ZA_Val", ParameterSet.Default_ZA_Val);
                WriteDouble(parSet, "Default_ZB_Val", ParameterSet.Default_ZB_Val);
                WriteDouble(parSet, "Default_NA_Val", ParameterSet.Default_NA_Val);
                WriteDouble(parSet, "Default_NB_Val", ParameterSet.Default_NB_Val);
                return m_XMLDocument;
            }
            return null;
        }

        #region Private Methods

        private void WriteSelection(XmlElement ParSet, string Name, Hashtable Selection)
        {
            XmlElement map = m_XMLDocument.CreateElement(Name);
            ParSet.AppendChild(map);
            if (Selection == null)
            {
                return;
            }
            // Keys and values are kept as text and come back as strings.
            foreach (DictionaryEntry entry in Selection)
            {
                XmlElement keyEntry = m_XMLDocument.CreateElement("Entry");
                keyEntry.SetAttribute("Key", entry.Key.ToString());
                keyEntry.SetAttribute("Value", entry.Value.ToString());
                map.AppendChild(keyEntry);
            }
        }

        private void WriteDouble(XmlElement ParSet, string Name, double Value)
        {
            XmlElement e = m_XMLDocument.CreateElement(Name);
            e.SetAttribute("DoubleValue", Value.ToString(Culture));
            ParSet.AppendChild(e);
        }

        /// <summary>
        /// The selection of the map; null for an empty map, which is how a constant operand (no
        /// selection) is written.
        /// </summary>
        private static Hashtable ReadSelection(XmlElement Map)
        {
            Hashtable selection = new Hashtable();
            foreach (XmlNode keyEntry in Map.ChildNodes)
            {
                XmlElement entry = keyEntry as XmlElement;
                if (entry != null && entry.Name == "Entry")
                {
                    selection[entry.GetAttribute("Key")] = entry.GetAttribute("Value");
                }
            }
            return (selection.Count > 0) ? selection : null;
        }

        /// <summary>
        /// Values that the file lacks keep the defaults of a new parameter set; null when the
        /// file holds no ROI channel parameter set or a value cannot be read.
        /// </summary>
        private ROIChannelCalcParams ReadParamsFromXML()
        {
            XmlElement parSet = null;
            foreach (XmlNode node in m_Root.ChildNodes)
            {
                XmlElement e = node as XmlElement;
                if (e != null && e.GetAttribute("Name") == ParameterSetName)
                {
                    parSet = e;
                    break;
                }
            }
            if (parSet == null)
            {
                return null;
            }
            ROIChannelCalcParams parameter = new ROIChannelCalcParams();
            try
            {
                foreach (XmlNode node in parSet.ChildNodes)
                {
                    XmlElement child = node as XmlElement;
                    if (child == null)
                    {
                        continue;
                    }
                    switch (child.Name)
                    {
                        case "Selection_ZA": parameter.Selection_ZA = ReadSelection(child); break;
                        case "Selection_ZB": parameter.Selection_ZB = ReadSelection(child); break;
                        case "Selection_NA": parameter.Selection_NA = ReadSelection(child); break;
                        case "Selection_NB": parameter.Selection_NB = ReadSelection(child); break;
                        case "Const_V": parameter.Const_V = ReadDouble(child); break;
                        case "Const_ZA": parameter.Const_ZA = ReadDouble(child); break;
                        case "Const_ZB": parameter.Const_ZB = ReadDouble(child); break;
                        case "Const_NA": parameter.Const_NA = ReadDouble(child); break;
                        case "Const_NB": parameter.Const_NB = ReadDouble(child); break;
                        case "Default_ZA_Val": parameter.Default_ZA_Val = ReadDouble(child); break;
                        case "Default_ZB_Val": parameter.Default_ZB_Val = ReadDouble(child); break;
                        case "Default_NA_Val": parameter.Default_NA_Val = ReadDouble(child); break;
                        case "Default_NB_Val": parameter.Default_NB_Val = ReadDouble(child); break;
                    }
                }
            }
            catch (FormatException e)
            {
                System.Console.WriteLine(e.Message);
                return null;
            }
            return parameter;
        }

        private static double ReadDouble(XmlElement Element)
        {
            return Convert.ToDouble(Element.GetAttribute("DoubleValue"), Culture);
        }

        #endregion Private Methods
    }
}
