/*
 * Opens a non-modal window of event list properties. The caller sets the properties and then calls
 * Show, which builds a new form owned by the main frame, copies the file names into it, points its
 * embedded browser at Url, passes ID and shows it. The properties are plain stored values with no
 * checks, so they must be set before Show. Changing them later does not reach a form that is
 * already open.
 */
using VelmeTro.SubControls;
using GUISubject.Interfaces;

namespace LASAF.Common
{
	class FormGISTEventListPropertiesOpener : IGISTEventListPropertiesOpener
	{
		#region IGISTEventListPropertiesOpener Members

		public int ID
		{
			set;
			get;
		}

		public string Url
		{
			set;
			get;
		}

		public string DisplayedXmlFilename
		{
            set;
			get;
		}

        public string UserComment
        {
            set;
            get;
        }

        public string DisplayedXslName
        {
            set;
            get;
        }

        public string DisplayedLogoName
        {
            set;
            get;
        }

        public string SaveAsFilename
        {
            set;
            get;
        }

		public void Show()
		{
			LASLife.Forms.FormGISTEventListProperties formGISTEventListProperties = new LASLife.Forms.FormGISTEventListProperties();
			formGISTEventListProperties.Owner	= LASLife.MainFrame.Instance;

            formGISTEventListProperties.DisplayedXmlFilename	= DisplayedXmlFilename;
            formGISTEventListProperties.DisplayedXslName		= DisplayedXslName;
            formGISTEventListProperties.DisplayedLogoName		= DisplayedLogoName;
			formGISTEventListProperties.SaveAsFilename			= SaveAsFilename;
			formGISTEventListProperties.Shadow					= false;


			object Home		= Url;
			object Empty		= "";
			object Zero		= 0;
			// The browser call takes every argument by reference as an object, so the URL and the
			// zero and empty values are first put into object locals; the same Zero local is
			// passed for two arguments.
			formGISTEventListProperties.m_infoBrowser.Navigate2(ref Home, ref Zero, ref Zero, ref Empty, ref Empty);

			formGISTEventListProperties.ID	= ID;
			formGISTEventListProperties.Show();
		}

		#endregion
	}
}
