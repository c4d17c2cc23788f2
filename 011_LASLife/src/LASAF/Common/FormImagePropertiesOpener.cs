#region UsingDirectives

using LASLife;
using LASLife.Forms;

#endregion

namespace LASAF.Common
{
	/// <summary>
	/// This implements a Image Properties opener class. This class basically only shows  image properties dialog
	/// </summary>
	internal class FormImagePropertiesOpener : GUISubject.Interfaces.IImagePropertiesOpener
	{
		/// <summary>
		/// Gets or sets the name of the logo, which is to be displayed.
		/// </summary>
		/// <value>The name of the logo, which is to be displayed.</value>
		public string DisplayedLogoName
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the name of the XML file, that is to be displayed.
		/// </summary>
		/// <value>The name of the XML file, that is to be displayed.</value>
		public string DisplayedXmlFilename
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the name of the XSL file, that is to be displayed.
		/// </summary>
		/// <value>The name of the XSL file, that is to be displayed.</value>
		public string DisplayedXslName
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the ID of the image data container.
		/// </summary>
		/// <value>The ID of the image data container</value>
		public int ID { get; set; }

		/// <summary>
		/// Gets or sets the name under which the image is to be saved.
		/// </summary>
		/// <value>The name under which the image is to be saved.</value>
		public string SaveAsFilename
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the user's comment.
		/// </summary>
		/// <value>The user's comment.</value>
		public string UserComment { get; set; }

		/// <summary>
		/// Gets or sets the URL of the forms page.
		/// </summary>
		/// <value>The forms page URL.</value>
		public string Url { get; set; }

		/// <summary>
		/// Display the image properties dialog
		/// </summary>
		public void Show()
		{
			var dlg = new FormImageProperties();

			// Owning the dialog by the main frame keeps it above that window and closes it
			// together with it.
			dlg.Owner = MainFrame.Instance; 
			dlg.DisplayedXmlFilename = DisplayedXmlFilename;
			dlg.DisplayedXslName = DisplayedXslName;
			dlg.DisplayedLogoName = DisplayedLogoName;
			dlg.SaveAsFilename = SaveAsFilename; 
			// ID holds a DCImages id; the cast to uint turns a negative value into a large
			// unsigned number without an error.
			dlg.DCImageID = (uint)ID; // ID contains the DCImages Id ! 
			dlg.Shadow = false;

			// Navigate2 takes its arguments by reference as objects, so each value is boxed into a
			// local first; the same zero and empty objects serve for the flags, frame, post data
			// and header arguments.
			object url = Url;
			object emp = "";
			object zero = 0;

			dlg.m_infoBrowser.Navigate2(ref url, ref zero, ref zero, ref emp, ref emp);

			// ID is set again after navigation starts, separately from DCImageID, and Show opens
			// the dialog modeless so the caller returns at once.
			dlg.ID = ID;
			dlg.Show();
		}
	}
}
