/*
 * Wraps one AVI export dialog behind the opener interface. The constructor creates the dialog, and
 * every property reads or writes straight through to it. Values set before ShowDialog therefore
 * preset the dialog, and values read afterwards are whatever the dialog holds at that time.
 * Annotations and FileName can only be read.
 */
using System.Collections;
using System.Windows.Forms;

using GUISubject.Interfaces;
using LASLife.Forms;

namespace LASAF.Common
{
	/// <summary>
	/// Opens the AVI export dialog and passes its settings through.
	/// </summary>
	internal class FormDialogExportAviOpener : IDialogExportAviOpener
	{
		/// <summary>
		/// Created once in the constructor, so every ShowDialog call on this opener shows the same
		/// dialog instance.
		/// </summary>
		private DialogExportAvi dialogExportAvi;

		/// <summary>
		/// Constructor
		/// </summary>
		public FormDialogExportAviOpener()
		{
			dialogExportAvi = new DialogExportAvi();
		}

		public ArrayList Annotations
		{
			get { return dialogExportAvi.Annotations; }
		}

		public bool AnotationsAllowed
		{
			get { return dialogExportAvi.AnotationsAllowed; }
			set { dialogExportAvi.AnotationsAllowed = value; }
		}

		public bool ExportROIs
		{
			get { return dialogExportAvi.ExportROIs; }
			set { dialogExportAvi.ExportROIs = value; }
		}

		public bool ExportViews
		{
			get { return dialogExportAvi.ExportViews; }
			set { dialogExportAvi.ExportViews = value; }
		}

		public string FileName
		{
			get { return dialogExportAvi.FileName; }
		}

		public string ElementName
		{
			get { return dialogExportAvi.ElementName; }
			set { dialogExportAvi.ElementName = value; }
		}

		public double FrameRate
		{
			get { return dialogExportAvi.FrameRate; }
			set { dialogExportAvi.FrameRate = value; }
		}

		public bool HideOverlays
		{
			get { return dialogExportAvi.HideOverlays; }
			set { dialogExportAvi.HideOverlays = value; }
		}

		public bool ROIsAvailable
		{
			get { return dialogExportAvi.ROIsAvailable; }
			set { dialogExportAvi.ROIsAvailable = value; }
		}

		public bool UseCompression
		{
			get { return dialogExportAvi.UseCompression; }
			set { dialogExportAvi.UseCompression = value; }
		}

		public bool UseOverlays
		{
			get { return dialogExportAvi.UseOverlays; }
			set { dialogExportAvi.UseOverlays = value; }
		}

		public bool UseStoredAnnotations
		{
			get { return dialogExportAvi.UseStoredAnnotations; }
			set { dialogExportAvi.UseStoredAnnotations = value; }
		}

		public bool ViewsAvailable
		{
			get { return dialogExportAvi.ViewsAvailable; }
			set { dialogExportAvi.ViewsAvailable = value; }
		}

		/// <summary>
		/// Shows the dialog, returns true if it was confirmed.
		/// </summary>
		public bool ShowDialog()
		{
			// The cast reaches the Form's modal ShowDialog. Only DialogResult.OK counts as
			// confirmed, and any other result, such as Cancel, returns false.
			return ((Form)dialogExportAvi).ShowDialog() == DialogResult.OK;
		}
	}
}
