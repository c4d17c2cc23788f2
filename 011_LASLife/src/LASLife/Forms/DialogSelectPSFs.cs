/*
 * Shows a modal dialog for choosing a point spread function image for each channel of the image
 * currently selected in the experiment tree. The constructor looks up that element. When it is a
 * DMImage, the constructor reads its channel count, objective refractive index and numerical
 * aperture, name and voxel spacing, hands them to the header control m_ctlPSF, and builds one
 * ModuleSelectPSFChannel row per channel. Each row's change event writes its chosen element and
 * channel into two per-channel arrays, which callers read back through the properties and
 * accessors after ShowDlg returns. ResizeControl runs last so the buttons and the form height
 * follow the rows.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using TaldeVel;
using GUILogic;
using SoftwarePatterns;
using GUISubject;
using CommonDataStructures;
using LASLife.Modules;
using VelmeTro.GUI;


namespace LASLife.Forms
{
  /// <summary>
  /// Selection of Images with PSF
  /// </summary>
  public class DialogSelectPSFs : VelmeTro.GUI.LMSForm
  {
    #region Data Members

    /// <summary>
    /// Fixed capacity of the per-channel arrays. The accessors return 0, and the change handler
    /// records nothing, for channel indexes at or above this value.
    /// </summary>
    private const int MAX_CHANNELS = 8 ;

    private LMSButton lmsButtonOK;
    private LMSButton lmsButtonCancel;
    /// <summary>
    /// Index i is channel i, zero-based. An entry stays 0 until its row's change event or a
    /// positive value from a property setter fills it.
    /// </summary>
    private int[]     m_PSFChannels      = new int[MAX_CHANNELS];
    private int[]     m_PSFImageElements = new int[MAX_CHANNELS];
    private ModuleSelectPSFImage      m_ctlPSF;
    private ModuleSelectPSFChannel[]  m_PSFControls  = new ModuleSelectPSFChannel[MAX_CHANNELS];
    private VelmeTro.Drawing.LMSBufferedPanel m_Panel;
    /// <summary>
    /// Stays 1 when no image is selected, so the property setters still visit index 0 even though
    /// no row exists.
    /// </summary>
    private int                       m_nChannels = 1;
    private int                       m_nSelectedElement;
    private int                       m_ControlHeight = 50;
    /// <summary>
    /// Counts the rows added by AddChannels and is used there to size the scroll panel.
    /// </summary>
    private int                       m_PSFs;
    /// <summary>
    /// Default kept when the selected element is not an image; otherwise it is replaced from the
    /// hardware settings.
    /// </summary>
    private double                    m_RefInd          = 1.0;
    private double                    m_NumAp;
    private double                    m_VoxelLength;
    private double                    m_VoxelWidth;
    private double                    m_VoxelHeight;

    private XMLAnalysator_HardwareSettings m_HWSettingsAnalyzer;
    private TaldeVel.DMImageDescription m_ImDesc ;
    /// <summary>
    /// Optional caller values that can override each channel's emission wavelength. The array may
    /// be null or shorter than the channel count.
    /// </summary>
    private float[] m_EmmWavelengthsArray;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;
    /// <summary>
    /// Default constructor.
    /// </summary>

    #endregion

    #region Methods
    public DialogSelectPSFs(float[] emmWavelengthsArray)
    {
      // The controls must exist before the image data is copied into m_ctlPSF below.
      InitComponent();
      m_EmmWavelengthsArray = emmWavelengthsArray;
      DMImage actImage = null;
      m_nSelectedElement = ExpTreeSubjectNode.Instance.SelectedElementID.Get();
      DMObject selElem = null;
      // A lookup failure is only traced. selElem then stays null and the dialog opens with the
      // header control alone and no channel rows.
      try
      {
        selElem = DataManager.Instance.Factory.GetElement(m_nSelectedElement);
      }
      catch (DMException ex)
      {
        DebugTracer tr = new DebugTracer();
        tr.Write(ex);
        tr.Trace();
      }

      if ((selElem != null) && (selElem is DMImage))
      {
        XMLAnalysator_HardwareSettings hwSettingsAnalyzer = new XMLAnalysator_HardwareSettings(selElem as DMImage);
        actImage = (DMImage) selElem;
        DMImageDescription imageDesc = actImage.GetImageDescription();
        m_nChannels = imageDesc.NumberOfChannels;
        m_ImDesc = imageDesc;
        m_HWSettingsAnalyzer = hwSettingsAnalyzer;
        m_PSFs = 0;
        m_RefInd = hwSettingsAnalyzer.GetObjectiveRefractiveIndex();
        m_ctlPSF.RefInd = m_RefInd;
        m_NumAp = hwSettingsAnalyzer.GetObjectiveNumAperture();

        string imageName = actImage.GetName();
        m_ctlPSF.Image = imageName;

        // The returned success flag is ignored. On failure, any dimension not yet reached stays 0.
        CalculateVoxelDimensions(imageDesc,
          out m_VoxelLength, out m_VoxelWidth, out m_VoxelHeight);
        m_ctlPSF.VoxelLength = m_VoxelLength;
        m_ctlPSF.VoxelWidth  = m_VoxelWidth;
        m_ctlPSF.VoxelHeight = m_VoxelHeight;
        // Comes after the voxel sizes, refractive index and aperture are set, because each row
        // copies those fields when it is created.
        this.AddChannels(hwSettingsAnalyzer, imageDesc);
      }
      // Runs in both cases. Without an image, it places the buttons below m_ctlPSF.
      this.ResizeControl();
    }
    
    /// <summary>
    /// Shows the dialog and returns the dialog result.
    /// </summary>
    /// <returns></returns>
    public DialogResult ShowDlg()
    {
      // The OK and Cancel buttons carry DialogResult values, so clicking either closes the dialog
      // with that result.
      return this.ShowDialog();
    }

    /// <summary>
    /// Calculate Voxel Dimensions from Image Description
    /// </summary>
    /// <param name="desc">Image Description</param>
    /// <param name="dLength">double Length</param>
    /// <param name="dWidth"> double Width</param>
    /// <param name="dHeight">double Height</param>
    public static bool CalculateVoxelDimensions(DMImageDescription desc,
      out double dLength, out double dWidth, out double dHeight)
    {
      bool bReturn = false;
      dLength = 0.0;
      dWidth = 0.0;
      dHeight = 0.0;
      try
      {
        int nDimensions = desc.NumberOfDimensions;
        // Dimensions other than X, Y and Z are skipped, and an axis that is absent leaves its
        // output at 0.
        for (int i = 0; i < nDimensions; ++i)
        {
          DMDimensionDescription dimDesc = desc.GetDimDescription(i);
          // Length spans the whole axis, so dividing by the number of gaps between samples gives
          // the spacing. For example, 0.0001 over 101 elements is 0.0001 / 100 = 1e-6, times
          // 1,000,000 = 1.0. A single element divides by 1.
          ulong nNumElements = dimDesc.NumberOfElements;
          double dPixelLength = (double) dimDesc.Length;
          // Length holds image dim length in meters, we want microns
          dPixelLength /= Math.Max(1, nNumElements - 1);
          dPixelLength *= 1000000.0;
          if (dimDesc.DimID == EDimIdentifier.DimID_Z)
          {
            dHeight = dPixelLength;
            // Only the Z spacing is made positive; X and Y keep their sign.
            if (dHeight < 0)
              dHeight = -dHeight;
          }
          if (dimDesc.DimID == EDimIdentifier.DimID_X)
          {
            dLength = dPixelLength;
          }
          if (dimDesc.DimID == EDimIdentifier.DimID_Y)
          {
            dWidth = dPixelLength;
          }
        }
        bReturn = true;
      }
      catch( Exception ex )
      {
        // Any exception returns false, leaving outputs either as already assigned or at 0.
        string dummy = ex.Message;
      }
      return bReturn;
    }
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if (components != null) 
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    /// <summary>
    /// Getting Channel
    /// </summary>
    public int NumChannels
    {
	  get
	  {
		return m_nChannels;
	  }
    }
    /// <summary>
    /// Getting PSF Channel 
    /// </summary>
    /// <param name="nChannel">Number of Channels</param>
    public int PSFChannel (int nChannel)
    {
		int nResult = 0;
		// Indexes at or above MAX_CHANNELS give 0 instead of reading the array.
		if (nChannel < MAX_CHANNELS)
		  nResult = m_PSFChannels [nChannel];
		return nResult;
	  }
    /// <summary>
    /// Getting PSF Image Element 
    /// </summary>
    public int [] PsfImageElements
    {
      get {return m_PSFImageElements;}
      set {
            int [] PSFs = value;
            // Loops over m_nChannels, so the incoming array must have at least that many entries.
            // Entries of zero or less leave the current selection and control unchanged. A row
            // of m_PSFControls only exists for channels added by AddChannels; without one, only
            // the stored element changes.
            for (int i = 0; i < m_nChannels; ++i)
            {
              if (PSFs[i] > 0)
              {
                m_PSFImageElements[i] = PSFs[i];
                ModuleSelectPSFChannel selbox = m_PSFControls[i];
                if (selbox != null)
                  selbox.DCElement = m_PSFImageElements[i];
              }
            }
          }
    }
    /// <summary>
    /// Getting PSF Image Channels
    /// </summary>
    public int [] PsfImageChannels
    {
      get {return m_PSFChannels;}
      set {
            int [] PSFChannels = value;
            // Same rule as PsfImageElements: only positive entries replace the stored channel, and
            // each one is pushed to that channel's row.
            for (int i = 0; i < m_nChannels; ++i)
            {
              if (PSFChannels[i] > 0)
              {
                m_PSFChannels[i] = PSFChannels[i];
                ModuleSelectPSFChannel selbox = m_PSFControls[i];
                selbox.PsfChannel = m_PSFChannels[i];
              }
            }
          }
    }
    /// <summary>
    /// Getting PSF Image Element
    /// </summary>
    /// <param name="nChannel">Number of Channels</param>
    public int PSFImageElement (int nChannel)
    {
		int nResult = 0;
		// Indexes at or above MAX_CHANNELS give 0 instead of reading the array.
		if (nChannel < MAX_CHANNELS)
		  nResult = m_PSFImageElements [nChannel];
		return nResult;
	  }
    #endregion

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.MinimizeBtnBox.Location = new System.Drawing.Point(593, 5);
      this.MinimizeBtnBox.Name = "MinimizeBtnBox";
      this.MaximizeBtnBox.Location = new System.Drawing.Point(610, 5);
      this.MaximizeBtnBox.Name = "MaximizeBtnBox";
      this.CloseBtnBox.Location = new System.Drawing.Point(627, 5);
      this.CloseBtnBox.Name = "CloseBtnBox";
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(648, 300);
      this.FontCaption = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 8.0F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.MaximizeBox = false;
      this.MaximizeButton = false;
      this.MinimizeBox = false;
      this.MinimizeButton = false;
      this.Name = "DialogSelectPSFs";
      this.Resizeable = false;
    }

    #endregion

    #region Code for My Components

    /// <summary>
    /// Initilize components
    /// </summary>
    private void InitComponent()
    {
      this.lmsButtonOK = new LMSButton();
      this.lmsButtonCancel = new LMSButton();
      this.m_ctlPSF = new ModuleSelectPSFImage();
      // Supplies the form icon loaded near the end of this method.
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DialogSelectPSFs));
      this.SuspendLayout();

      // The header control sits at the top; AddChannels places the channel panel at y 140 beneath
      // it.
      this.m_ctlPSF.Location = new System.Drawing.Point(10, 30);
      this.m_ctlPSF.Visible = true;

      // 
      // lmsButtonOK
      // 
      this.lmsButtonOK.BackColor = System.Drawing.SystemColors.Control;
      this.lmsButtonOK.FixAlignment = true;
      this.lmsButtonOK.FixButtonSize = ButtonSize.X_WIDE;
      this.lmsButtonOK.Font = new System.Drawing.Font("UniversCond", 8F);
      this.lmsButtonOK.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
      this.lmsButtonOK.LMSContextMenu = null;
      // ResizeControl later replaces this vertical position, and the Cancel button's, based on the
      // content height.
      this.lmsButtonOK.Location = new System.Drawing.Point(380, 384);
      this.lmsButtonOK.Name = "lmsButtonOK";
      this.lmsButtonOK.SecondTextLine = "";
      this.lmsButtonOK.Size = new System.Drawing.Size(104, 25);
      this.lmsButtonOK.TabIndex = 0;
      this.lmsButtonOK.Text = ResLibrary.ResObj.Instance.GetString("ID_Dialog_SelectPSFs_OK");
      this.lmsButtonOK.Valid = false;
      this.lmsButtonOK.DialogResult = DialogResult.OK;
      // 
      // lmsButtonCancel
      // 
      this.lmsButtonCancel.BackColor = System.Drawing.SystemColors.Control;
      this.lmsButtonCancel.FixAlignment = true;
      this.lmsButtonCancel.FixButtonSize = ButtonSize.X_WIDE;
      this.lmsButtonCancel.Font = new System.Drawing.Font("UniversCond", 8F);
      this.lmsButtonCancel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
      this.lmsButtonCancel.LMSContextMenu = null;
      this.lmsButtonCancel.Location = new System.Drawing.Point(500, 384);
      this.lmsButtonCancel.Name = "lmsButtonCancel";
      this.lmsButtonCancel.SecondTextLine = "";
      this.lmsButtonCancel.Size = new System.Drawing.Size(104, 25);
      this.lmsButtonCancel.TabIndex = 1;
      this.lmsButtonCancel.Text = ResLibrary.ResObj.Instance.GetString("ID_Dialog_SelectPSFs_Cancel");
      this.lmsButtonCancel.Valid = false;
      this.lmsButtonCancel.DialogResult = DialogResult.Cancel;
      // 
      // this
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      // ResizeControl later replaces the width with a fixed 622 and sets the height from the
      // button position.
      this.ClientSize = new System.Drawing.Size(520, 430);
      this.Controls.Add(this.lmsButtonCancel);
      this.Controls.Add(this.lmsButtonOK);
      this.Controls.Add(this.m_ctlPSF);
      this.Name = "DialogSelectPSFs";
      this.Text = ResLibrary.ResObj.Instance.GetString("ID_Dialog_SelectPSFs_Title");
      this.MaximizeBox = false;
      this.MaximizeButton = false;
      this.MinimizeBox = false;
      this.MinimizeButton = false;
      this.Resizeable = false;

      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.ResumeLayout(false);
    }

    /// <summary>
    /// Choosing PSF Image in Channel
    /// </summary>
    private void m_ctlPSF_UserChangeEvent(object sender, System.EventArgs e)
    {
      Control ctrl = (Control)sender;
      string strTag;
      // Tag is the zero-based channel index as a string, set in AddChannels.
      strTag = ctrl.Tag.ToString();
      int nTag = Convert.ToInt32 (strTag);
      // Rows at or above MAX_CHANNELS still raise this event but are not recorded.
      if (nTag < MAX_CHANNELS)
      {
        m_PSFImageElements [nTag] = ((ModuleSelectPSFChannel) sender).DCElement;
        m_PSFChannels [nTag] = ((ModuleSelectPSFChannel) sender).PsfChannel;
      }   
    }

    /// <summary>
    /// Add the channels
    /// </summary>
    private void AddChannels(XMLAnalysator_HardwareSettings HWSettingsAnalyser, DMImageDescription desc)
    {
      try
      {
        // With no channels, no panel is made, and ResizeControl falls back to m_ctlPSF.
        if (m_nChannels > 0)
        {
          this.SuspendLayout();

          this.m_Panel = new VelmeTro.Drawing.LMSBufferedPanel();
          this.m_Panel.Location = new System.Drawing.Point(1, 140);
          this.m_Panel.Width    = this.m_ctlPSF.Width + 20;
          this.m_Panel.AutoScroll = true;
          this.Controls.Add(m_Panel);

          // Rows are stacked inside this control, which the scrolling panel holds, so the panel
          // scrolls when the rows are taller than it.
          UserControl ctlUser = new UserControl();
          ctlUser.Width = this.m_ctlPSF.Width;
          
          for (int i = 0; i < m_nChannels; ++i)
          {
            // Add Channels
            ModuleSelectPSFChannel ctlArray     = new ModuleSelectPSFChannel();
            // The suffix keeps the row names distinct.
            ctlArray.Name                       += ("_" + i);
            // Channel is shown one-based, while the Tag and the array indexes are zero-based.
            ctlArray.Channel                    = 1 + i;
            string strFluoName                  = HWSettingsAnalyser.GetUserDefName((ushort) i);
            ctlArray.FluoName                   = strFluoName;
            XMLAnalysator_HardwareSettings.WaveLengthData wl;
            wl                                  = HWSettingsAnalyser.
                                                  GetEmmissionWavelengths((ushort) i);
            // A caller value replaces the analyzer's wavelength only when it differs by more than
            // 1 after scaling. For example, 0.52 becomes 520: an average of 520 or 521 is kept,
            // while 525 is overwritten.
            if ((m_EmmWavelengthsArray != null) && (i < m_EmmWavelengthsArray.Length))
            {
              ushort wl1 = (ushort) System.Math.Round(1000.0 * m_EmmWavelengthsArray[i]);

              if (System.Math.Abs(wl1 - wl.AverageWaveLenth()) > 1)
                wl.OverwriteWaveLengthWithUserValue(wl1);
            }
            ctlArray.WaveLengths                = wl;
            ctlArray.RefInd                     = m_RefInd;
            ctlArray.NumAp                      = m_NumAp;
            ctlArray.VoxelLength                = m_VoxelLength;
            ctlArray.VoxelWidth                 = m_VoxelWidth;
            ctlArray.VoxelHeight                = m_VoxelHeight;

            // Called once the row holds all its wavelength, optical and voxel values.
            ctlArray.DisplayPSFImages();            

            // Rows stack downward from y 10, one row height apart. For example, rows 50 high sit
            // at 10, 60 and 110.
            ctlArray.Location = new System.Drawing.Point(10, 10 + (i * ctlArray.Height));
            ctlArray.Visible = true;
            ctlArray.Tag = i.ToString();
            ctlArray.UserChangeEvent += new ModuleSelectPSFChannel.UserChangeEventHandler(this.m_ctlPSF_UserChangeEvent);
            ctlUser.Controls.Add(ctlArray);

            // Calling the handler directly seeds both arrays with the row's initial selection
            // before any change event fires.
            this.m_ctlPSF_UserChangeEvent(ctlArray, null);
            if (i < MAX_CHANNELS)
              m_PSFControls [i] = ctlArray;
            m_PSFs++;

            ctlUser.Width = ctlArray.Width ;
            
            // The panel grows only up to four rows. With 50-high rows it stops at 4 * 50 + 10 =
            // 210, while ctlUser keeps growing, so later rows are reached by scrolling.
            if (m_PSFs < 5)
              this.m_Panel.Height = m_PSFs * ctlArray.Height + 10 ;
            ctlUser.Height = m_PSFs * ctlArray.Height + 10 ;

            m_ControlHeight = ctlArray.Height ;
          }

          this.m_Panel.Controls.Add(ctlUser) ;
          this.m_Panel.AutoScroll = true;
          this.ResumeLayout(false);
        }
      }
      catch (Exception ex)
      {
        string dummy = ex.Message;
        // The exception still reaches the constructor's caller, so the dialog is not created.
        throw ex;
      }
    }

    /// <summary>
    /// Resize the controls dependend on the number of Channels
    /// </summary>
    private void ResizeControl()
    {
      // Uses m_Panel, which only AddChannels creates, or m_ctlPSF when there is no panel. Buttons go
      // 20 pixels below it, and the form ends 40 pixels below the buttons.
      Control ctlAbove = (m_Panel != null) ? (Control) m_Panel : (Control) m_ctlPSF;
      lmsButtonOK.Top     = ctlAbove.Top + ctlAbove.Height + 20 ;
      lmsButtonCancel.Top = lmsButtonOK.Top ;
      this.Height = lmsButtonOK.Top + 40 ;
      // Fixed outer width, whatever the channel count.
      this.Width  = 622 ;
    }

    #endregion
    }

}
