/*
 * Adapts the QuickTime export form to the IDialogExportQuickTimeOpener interface, so code that
 * only knows the interface can set up, show and read the dialog. The constructor creates one form
 * instance, and every property and method forwards to it. Options set before ShowDialog are the
 * ones the form starts with. Values such as FileName and Annotations are read from that same
 * instance afterwards.
 */
using System.Collections;

namespace LASAF.Common
{
  class FormDialogExportQuickTimeOpener:GUISubject.Interfaces.IDialogExportQuickTimeOpener 
	{
    /// <summary>
    /// Created once in the constructor and reused for every call; this object never replaces it.
    /// </summary>
    private LASLife.Forms.DialogExportQuickTime dialogExportQuickTime;
    #region IDialogExportQuickTimeOpener Members

    public FormDialogExportQuickTimeOpener()
    {
      dialogExportQuickTime = new LASLife.Forms.DialogExportQuickTime();
    }		
	
		#region Properties

		/// <summary>
		/// Read-only here: the list is whatever the form holds, usually read after ShowDialog has
		/// returned.
		/// </summary>
		public System.Collections.ArrayList Annotations
    {
      get
      {
        return dialogExportQuickTime.Annotations;
      }
    }

    public bool AnotationsAllowed
    {
      get
      {
        return dialogExportQuickTime.AnotationsAllowed;
      }
      set
      {
        dialogExportQuickTime.AnotationsAllowed = value;
      }
    }

    public bool ExportROIs
    {
      get
      {
        return dialogExportQuickTime.ExportROIs;
      }
      set
      {
        dialogExportQuickTime.ExportROIs = value;
      }
    }

    public bool ExportViews
    {
      get
      {
        return dialogExportQuickTime.ExportViews;
      }
      set
      {
        dialogExportQuickTime.ExportViews = value;
      }
    }

    public string ElementName
    {
      get
      {
        return dialogExportQuickTime.ElementName;
      }
      set
      {
        dialogExportQuickTime.ElementName = value;
      }
    }


    /// <summary>
    /// Get-only, so callers cannot preset it through this interface; they read the value the form
    /// holds.
    /// </summary>
    public string FileName
    {
      get
      {
        return dialogExportQuickTime.FileName;
      }
    }

    public double FrameRate
    {
      get
      {
        return dialogExportQuickTime.FrameRate;
      }
      set
      {
        dialogExportQuickTime.FrameRate = value;
      }
    }

    public bool HideOverlays
    {
      get
      {
        return dialogExportQuickTime.HideOverlays;
      }
      set
      {
        dialogExportQuickTime.HideOverlays = value;
      }
    }

    public bool ROIsAvailable
    {
      get
      {
        return dialogExportQuickTime.ROIsAvailable;
      }
      set
      {
        dialogExportQuickTime.ROIsAvailable = value;
      }
    }

    public bool UseCompression
    {
      get
      {
        return dialogExportQuickTime.UseCompression;
      }
      set
      {
        dialogExportQuickTime.UseCompression = value;
      }
    }

    public bool UseOverlays
    {
      get
      {
        return dialogExportQuickTime.UseOverlays;
      }
      set
      {
        dialogExportQuickTime.UseOverlays = value;
      }
    }

    public bool UseStoredAnnotations
    {
      get
      {
        return dialogExportQuickTime.UseStoredAnnotations;
      }
      set
      {
        dialogExportQuickTime.UseStoredAnnotations = value;
      }
    }

    public bool ViewsAvailable
    {
      get
      {
        return dialogExportQuickTime.ViewsAvailable;
      }
      set
      {
        dialogExportQuickTime.ViewsAvailable = value;
      }
    }
		#endregion

		#region Methods
		/// <summary>
		/// The answer comes from the form itself; this wrapper adds no check of its own.
		/// </summary>
		public bool IsQuickTimeAvailable()
    {
      return dialogExportQuickTime.IsQuickTimeAvailable();
    }

    public bool ShowDialog()
    {
      // Collapses the form's DialogResult to a bool: true only for OK, so Cancel or any other
      // result reads as false.
      return (dialogExportQuickTime.ShowDialog() == System.Windows.Forms.DialogResult.OK);
    }
		#endregion
		
		#endregion
}
}
