/*
 * Builds a display name from a selector map by joining its values with slashes, and holds the map
 * and the related results for one selection.
 */
using System;
using System.Collections;

namespace Quantification
{
	public class QuantifySelectionInfo
	{
        public string SelectorName = "";
        
        private Hashtable SelectionMap;
        private string m_Name = "";

        public string Name
        {
            get
            {
                return m_Name;
            }
        }
        
        public string SetSelector(Hashtable _selection)
        {
            // Keeps the caller's map itself, not a copy.
            SelectionMap = _selection;
            m_Name = CreateName(_selection);
            return m_Name;
        }

        public static string RemoveID(string val)
        {
            // Cuts everything up to and including the first backslash, but only when that
            // backslash is not at position 0. Example: 7\Liver becomes Liver.
            int pos = val.IndexOf("\\");
            if( pos > 0) {
                val = val.Remove(0, pos + 1);
            }
            return val;
        }

        public static string CreateName(Hashtable _selection)
        {
            string tempString = "";
            int i = 0;
            // Values follow Hashtable enumeration order, and the slash is left out after the last
            // one, so {A:x, B:y} gives x/y or y/x.
            foreach (DictionaryEntry entry in _selection)
            {
                string val = entry.Value as string;
                string v = RemoveID(val);
                tempString += v;
                if (i != _selection.Values.Count - 1)
                    tempString += "/";
                ++i;
            }
            return tempString;
        }

        public Quantification.ResultObject resultObject;
        public IQuantificationResults CurrentResults;
        public IQuantificationResults TableResults;
    }
}
