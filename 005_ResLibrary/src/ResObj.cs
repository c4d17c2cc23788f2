/*
 * Loads every entry of two embedded resource sets for the current UI culture into one hashtable
 * when the single instance is first built, then serves lookups from that table. Typed lookups
 * return null, or an empty string for text, when the key is missing or its value is of another
 * type.
 */
using System;
using System.Resources;
using System.Reflection;
using System.Collections;
using System.Globalization;
using System.Threading;
using System.Drawing;

namespace ResLibrary
{
	public class ResObj
	{
		/// <summary>
		/// Created by the static initializer, so the table is filled once and shared by all
		/// callers.
		/// </summary>
		private readonly static ResObj m_Instance = new ResObj();
		protected Hashtable m_Table;

		private ResObj()
		{
			Initialize();
		}

		public static ResObj Instance
		{
			get
			{
				return m_Instance;
			}
		}
		
		private void Initialize()
		{
			m_Table = new Hashtable();
			//Resources.
			CultureInfo oCultureInfo = Thread.CurrentThread.CurrentUICulture;
			ResourceManager resManager = new ResourceManager("ResLibrary.Resources", Assembly.GetExecutingAssembly());
            // Passing true for tryParents lets a culture without its own resources fall back to
            // its parent cultures.
            ResourceSet resSet = resManager.GetResourceSet(oCultureInfo, true, true);
			IDictionaryEnumerator iEnum = resSet.GetEnumerator();
			while (iEnum.MoveNext())
			{
				m_Table.Add(iEnum.Key, iEnum.Value);
			}
			
			//Resources_File.
			ResourceManager fileResManager = new ResourceManager("ResLibrary.Resources_File", Assembly.GetExecutingAssembly());
			ResourceSet fileResSet = fileResManager.GetResourceSet(oCultureInfo, true, true);
			IDictionaryEnumerator fileEnum = fileResSet.GetEnumerator();
			while (fileEnum.MoveNext())
			{
				// Hashtable.Add throws on a repeated key, so a key defined in both sets makes
				// construction fail.
				m_Table.Add(fileEnum.Key, fileEnum.Value);
			}
			
		}
		
		public object GetObject(string sID)
		{
			return m_Table[sID];
		}

		public Bitmap GetBitmap(string sID)
		{
			object oObject = m_Table[sID];
			if(oObject != null)
			{
				Type oType = oObject.GetType();
				if (oType.Name == "Bitmap")
				{
					return (Bitmap)oObject;
				}
			}

		    return null;
		}

		public Icon GetIcon(string sID)
		{
			object oObject = m_Table[sID];
			if(oObject != null)
			{
				Type oType = oObject.GetType();
				if (oType.Name == "Icon")
				{
					return (Icon)oObject;
				}
			}

		    return null;
		}

		public string GetString(string sID)
		{
			object oObject = m_Table[sID];
			if(oObject != null)
			{
				Type oType = oObject.GetType();
				if (oType.Name == "String")
				{
					string str = (string)oObject;
                    // Turns literal escape text into control characters, so a stored backslash
                    // followed by n becomes a real newline.
                    str = str.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\r", "\r").Replace("\\\\", "\\");
					return str;
				}
			}
		    return string.Empty;
		}

	}
}
