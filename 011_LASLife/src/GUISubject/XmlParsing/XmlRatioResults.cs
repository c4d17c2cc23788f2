/*
 * Stores a ratio-calculator parameter set as XML and reads it back, using the document state kept
 * by XmlBaseFileParser (m_XMLDocument, m_Root, Culture). WriteToXML has the base class create a
 * new document, then appends one ParameterSet element under m_Root. That element holds two map
 * elements of Entry key/value pairs, one element per double written in round-trip "R" format, and
 * one bool flag. LoadParams has the base class load a file. ReadParamsFromXML then finds the first
 * root child carrying an attribute valued "ParamsImageRatioCalculator" and fills a new parameter
 * object from the children it recognises by element name. The element names on the write and read
 * sides must stay identical, including the "Nominator" and "Grynciewicz" spellings.
 */
using System;
using System.Xml;
using Quantification;

namespace GUISubject.XmlParsing
{
    /// <summary>
    /// Class to parse a parameter Set of a ImageRatioCalculatorParams object
    /// and write it to xml.
    /// </summary>
    public class XmlRatioResults : XmlBaseFileParser
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:XmlRatioResults"/> class.
        /// </summary>
        public XmlRatioResults()
        {
        }

        /// <summary>
        /// Loads the ratio calculator parameter set from the specified file.
        /// </summary>
        /// <param name="FileName">Name of the file.</param>
        /// <returns>
        /// 	The loaded parameter set, or <c>null</c> if the file could not be loaded.
        /// </returns>
        public ParamsImageRatioCalculator LoadParams(string FileName)
        {
            // LoadDocument reports whether the file could be loaded; when it could not, no parsing
            // is tried.
            if (LoadDocument(FileName))
            {
                return ReadParamsFromXML();
            }
            // Null here means the document itself could not be loaded; a loaded document without a
            // matching ParameterSet still yields a parameter object.
            return null;
        }

        /// <summary>
        /// Writes updated parameter set to xml.
        /// </summary>
        /// <param name="FileName">Name of the file.</param>
        /// <param name="ParameterSet">The parameter set.</param>
        public XmlDocument WriteToXML(string FileName, ParamsImageRatioCalculator ParameterSet)
        {
            // When the base class cannot create the new document, nothing is written and the
            // caller gets null instead of a document.
            if (CreateNewDocument(FileName))
            {
                return PrivateWriteToXML(ParameterSet);
            }
            return null;
        }

        /// <summary>
        /// Private write parameterset to an xml document.
        /// </summary>
        /// <param name="parameter">The parameter set.</param>
        private XmlDocument PrivateWriteToXML(ParamsImageRatioCalculator parameter)
        {
            // An exception while building is only printed; the document is still returned,
            // possibly holding a partly filled ParameterSet.
            try
            {
                if (m_XMLDocument != null)
                {
                    XmlElement parSet = m_XMLDocument.CreateElement("ParameterSet");
                    parSet.SetAttribute("Name", "ParamsImageRatioCalculator");
                    // The reader finds this element by the attribute value
                    // "ParamsImageRatioCalculator", so that value must not change.
                    m_Root.AppendChild(parSet);

                    {
                        XmlElement keysMap = m_XMLDocument.CreateElement("NumeratorMap");
                        keysMap.SetAttribute("Hashtable", "Channels and Rois");
                        parSet.AppendChild(keysMap);
                        // A null map still writes an empty NumeratorMap element; the reader turns
                        // an empty map back into null, so null round-trips to null.
                        if (parameter.NumeratorGraphMap != null)
                        {
                            foreach (System.Collections.DictionaryEntry entry in parameter.NumeratorGraphMap)
                            {
                                XmlElement keyEntry = m_XMLDocument.CreateElement("Entry");
                                keyEntry.SetAttribute("Key", entry.Key.ToString());
                                // Keys and values are written with ToString and read back as
                                // strings. For example, an integer key 3 with value 7 returns as
                                // the strings "3" and "7".
                                keyEntry.SetAttribute("Value", entry.Value.ToString());
                                keysMap.AppendChild(keyEntry);
                            }
                        }
                    }

                    {
                        // The reader matches this exact element name, so NominatorGraphMap is
                        // saved under "NominatorMap".
                        XmlElement keysMap = m_XMLDocument.CreateElement("NominatorMap");
                        keysMap.SetAttribute("Hashtable", "Channels and Rois");
                        parSet.AppendChild(keysMap);
                        if (parameter.NominatorGraphMap != null)
                        {
                            foreach (System.Collections.DictionaryEntry entry in parameter.NominatorGraphMap)
                            {
                                XmlElement keyEntry = m_XMLDocument.CreateElement("Entry");
                                keyEntry.SetAttribute("Key", entry.Key.ToString());
                                keyEntry.SetAttribute("Value", entry.Value.ToString());
                                keysMap.AppendChild(keyEntry);
                            }
                        }
                    }

                    {
                        XmlElement e = m_XMLDocument.CreateElement("NumeratorDefault");
                        e.SetAttribute("DoubleValue", parameter.NumeratorDefault.ToString("R", Culture));
                        parSet.AppendChild(e);
                    }

                    {
                        XmlElement e = m_XMLDocument.CreateElement("NominatorDefault");
                        e.SetAttribute("DoubleValue", parameter.NominatorDefault.ToString("R", Culture));
                        parSet.AppendChild(e);
                    }
                    {
                        XmlElement e = m_XMLDocument.CreateElement("NumeratorBackground");
                        e.SetAttribute("DoubleValue", parameter.NumeratorBackground.ToString("R", Culture));
                        parSet.AppendChild(e);
                    }

                    {
                        XmlElement e = m_XMLDocument.CreateElement("NominatorBackground");
                        e.SetAttribute("DoubleValue", parameter.NominatorBackground.ToString("R", Culture));
                        parSet.AppendChild(e);
                    }

                    {
                        XmlElement e = m_XMLDocument.CreateElement("Fo");
                        e.SetAttribute("DoubleValue", parameter.Fo.ToString("R", Culture));
                        parSet.AppendChild(e);
                    }

                    {
                        XmlElement e = m_XMLDocument.CreateElement("Fs");
                        e.SetAttribute("DoubleValue", parameter.Fs.ToString("R", Culture));
                        parSet.AppendChild(e);
                    }

                    {
                        XmlElement e = m_XMLDocument.CreateElement("Rmin");
                        e.SetAttribute("DoubleValue", parameter.Rmin.ToString("R", Culture));
                        parSet.AppendChild(e);
                    }

                    {
                        XmlElement e = m_XMLDocument.CreateElement("Rmax");
                        e.SetAttribute("DoubleValue", parameter.Rmax.ToString("R", Culture));
                        parSet.AppendChild(e);
                    }

                    {
                        XmlElement e = m_XMLDocument.CreateElement("KD");
                        e.SetAttribute("DoubleValue", parameter.KD.ToString("R", Culture));
                        parSet.AppendChild(e);
                    }

                    {
                        // The reader looks for this spelling, "Grynciewicz", while the property is
                        // bCalculateAfterGrynkiewiz.
                        XmlElement e = m_XMLDocument.CreateElement("Grynciewicz");
                        // The flag is written with the shared Culture and read back with the same
                        // Culture, as are the double values above.
                        e.SetAttribute("BoolValue", parameter.bCalculateAfterGrynkiewiz.ToString(Culture));
                        parSet.AppendChild(e);
                    }
                }
                
            }
            catch (Exception e)
            {
                // The message goes to the console and is not rethrown, so the caller cannot tell a
                // partial write from a full one.
                System.Console.WriteLine(e.Message);
            }

            // return the document...
            return m_XMLDocument;
        }

        /// <summary>
        /// Reads the ParameterSet from XMLDocument.
        /// </summary>
        private ParamsImageRatioCalculator ReadParamsFromXML()
        {
            // Any value whose element is absent from the file keeps the value set by this
            // constructor.
            ParamsImageRatioCalculator parameter = new ParamsImageRatioCalculator();
            try
            {
                XmlElement parSet = null;
                bool found = false;
                if (m_XMLDocument != null)
                {

                    // Iterating the root node walks its child nodes, each cast to XmlElement; a
                    // non-element child such as a comment throws, and the catch below returns
                    // null.
                    XmlNode list = m_XMLDocument.SelectSingleNode("/" + m_Root.Name);
                    foreach (XmlElement e in list)
                    {
                        foreach (XmlAttribute a in e.Attributes)
                        {
                            // Any attribute with this value matches, not only Name. The first
                            // matching element wins and the flag ends the outer loop as well.
                            if (a.Value.CompareTo("ParamsImageRatioCalculator") == 0)
                            {
                                parSet = e;
                                found = true;
                                break;
                            }
                        }
                        if (found)
                        {
                            break;
                        }
                    }
                    // When no element matches, the default-constructed parameter object is
                    // returned rather than null.
                    if (found)
                    {
                        // Each known child overwrites its field, so if an element name appears
                        // twice, the later one wins; maps are replaced by a fresh Hashtable.
                        foreach (XmlElement child in parSet.ChildNodes)
                        {
                            if (child.Name == "NumeratorMap")
                            {
                                // A new table is built for every NumeratorMap element, so entries
                                // from an earlier element of the same name are discarded.
                                parameter.NumeratorGraphMap = new System.Collections.Hashtable();
                                foreach (XmlElement keyEntry in child.ChildNodes)
                                {
                                    if (keyEntry.Name == "Entry")
                                    {
                                        string key = keyEntry.GetAttribute("Key");
                                        string value = keyEntry.GetAttribute("Value");
                                        // Hashtable.Add throws on a duplicate Key; the outer catch
                                        // then ends reading, and the load gives back null.
                                        parameter.NumeratorGraphMap.Add(key, value);
                                    }

                                }
                                // An empty map is how a constant operand (no selection) is written.
                                if (parameter.NumeratorGraphMap.Count == 0)
                                    parameter.NumeratorGraphMap = null;
                            }
                            // Same handling as the numerator map, including the empty-to-null rule
                            // and the throw on a duplicate Key.
                            if (child.Name == "NominatorMap")
                            {
                                parameter.NominatorGraphMap = new System.Collections.Hashtable();
                                foreach (XmlElement keyEntry in child.ChildNodes)
                                {
                                    if (keyEntry.Name == "Entry")
                                    {
                                        string key = keyEntry.GetAttribute("Key");
                                        string value = keyEntry.GetAttribute("Value");
                                        parameter.NominatorGraphMap.Add(key, value);
                                    }

                                }
                                if (parameter.NominatorGraphMap.Count == 0)
                                    parameter.NominatorGraphMap = null;
                            }
                            // Each double below is parsed with the same Culture used for writing,
                            // so a value written as "0.5" reads back as 0.5.
                            if (child.Name == "NumeratorDefault")
                            {
                                // An empty or malformed DoubleValue throws here and stops reading
                                // the remaining children; the load then gives back null.
                                parameter.NumeratorDefault = Convert.ToDouble(child.GetAttribute("DoubleValue"), Culture);
                            }

                            if (child.Name == "NominatorDefault")
                            {
                                parameter.NominatorDefault = Convert.ToDouble(child.GetAttribute("DoubleValue"), Culture);
                            }
                            if (child.Name == "NumeratorBackground")
                            {
                                parameter.NumeratorBackground = Convert.ToDouble(child.GetAttribute("DoubleValue"), Culture);
                            }
                            if (child.Name == "NominatorBackground")
                            {
                                parameter.NominatorBackground = Convert.ToDouble(child.GetAttribute("DoubleValue"), Culture);
                            }
                            if (child.Name == "Fo")
                            {
                                parameter.Fo = Convert.ToDouble(child.GetAttribute("DoubleValue"), Culture);
                            }

                            if (child.Name == "Fs")
                            {
                                parameter.Fs = Convert.ToDouble(child.GetAttribute("DoubleValue"), Culture);
                            }
                            if (child.Name == "Rmin")
                            {
                                parameter.Rmin = Convert.ToDouble(child.GetAttribute("DoubleValue"), Culture);
                            }

                            if (child.Name == "Rmax")
                            {
                                parameter.Rmax = Convert.ToDouble(child.GetAttribute("DoubleValue"), Culture);
                            }
                            if (child.Name == "KD")
                            {
                                parameter.KD = Convert.ToDouble(child.GetAttribute("DoubleValue"), Culture);
                            }
                            if (child.Name == "Grynciewicz")
                            {
                                // GetAttribute gives an empty string when BoolValue is missing, so
                                // the length test leaves the flag at its constructor value.
                                string tmpBool = child.GetAttribute("BoolValue");
                                if (tmpBool.Length > 0)
                                {
                                    // Need suppor of old params files without grnkiewicz flag
                                    parameter.bCalculateAfterGrynkiewiz = Convert.ToBoolean(tmpBool, Culture);

                                }
                            }

                        }
                    }

                }
            }
            catch (Exception e)
            {
                // A file that cannot be read whole is not loaded: the caller gets null, as for a
                // file that is no XML, and keeps its parameter set.
                System.Console.WriteLine(e.Message);
                return null;
            }
            // Reached both after a full read and when no matching ParameterSet was found.
            return parameter;
        }


    }
}
