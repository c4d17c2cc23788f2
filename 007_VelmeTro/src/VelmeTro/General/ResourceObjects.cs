/*
 * Loads every entry of the "VelmeTro.Resources.Resource" resources for the current UI culture into
 * a hashtable once, when the single shared instance is built, then answers lookups by key with
 * type checks. It also holds text rendering settings that callers share, and offers a static
 * helper that copies an embedded image out of its stream.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Collections;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

namespace VelmeTro.General
{
	/// <summary>
	/// Summary for ResourceObjects
	/// </summary>
	public class ResourceObjects
	{
		// Variables
		protected Hashtable m_Table;
		private System.Drawing.Text.TextRenderingHint m_TextRenderingHint;
		private int m_TextContrast;

		// Construction
		private ResourceObjects()
		{
			Initialize();
		}

		// Singleton logic
		private static readonly ResourceObjects m_Instance = new ResourceObjects();

		public static ResourceObjects Instance
		{
			get { return m_Instance; }
		}

		// Initialization
		private void Initialize()
		{
			this.m_Table = new Hashtable();
			this.m_TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			this.m_TextContrast = 0;

			ResourceManager r = new ResourceManager("VelmeTro.Resources.Resource", Assembly.GetExecutingAssembly());
			CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentUICulture;
			// Passing true for both flags lets the manager create the set if needed and fall back
			// to parent cultures.
			ResourceSet rs = r.GetResourceSet(ci, true, true);
			IDictionaryEnumerator id = rs.GetEnumerator();
			while (id.MoveNext())
				this.m_Table.Add(id.Key, id.Value);
		}

		// Interface for direct access to resources
		
		public object GetObject(string sID)
		{
			return this.m_Table[sID];
		}
		
		public Bitmap GetBitmap(string sID)
		{
			object o = this.m_Table[sID];
			
			if (o != null)
			{
				System.Type type = o.GetType();
				// Only a runtime type whose simple name is Bitmap matches; anything else stored
				// under the key yields null.
				if (type.Name == "Bitmap")
					return (Bitmap) o;
			}
			
			return null;
		}
		
		public string GetString(string sID)
		{
			object o = this.m_Table[sID];

			if (o != null)
			{
				System.Type type = o.GetType();
				if (type.Name == "String")
					return (string) o;					
			}

			// Missing keys and non-string values both give an empty string, never null.
			return string.Empty;
		}

		public static Image LoadImageFromResource(Type type, string resourceName)
		{
			// This overload resolves the name within the given type's namespace.
			using (Stream manifestResourceStream = type.Assembly.GetManifestResourceStream(type, resourceName))
			{
				if (manifestResourceStream == null)
				{
					throw new InvalidOperationException(String.Format("The embedded resource '{0}' could not be found.", resourceName));
				}
				// We clone the image, because presented resource image has to be disposed when return.
				return (Image)Image.FromStream(manifestResourceStream).Clone();
			}
		}

		public System.Drawing.Text.TextRenderingHint TextRenderingHint
		{
			get { return this.m_TextRenderingHint; }
			set { this.m_TextRenderingHint = value; }
		}
		
		public int TextContrast
		{
			get { return this.m_TextContrast; }
			set
			{
				// Out-of-range values are ignored without error: setting 12 leaves the previous
				// value, 0 after initialization.
				if (value >= 0 && value <= 10)
					this.m_TextContrast = value;
			}
		}
	}
}
