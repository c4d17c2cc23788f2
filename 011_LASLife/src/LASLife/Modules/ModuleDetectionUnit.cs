/*
 * Shows and edits one detection channel as a panel holding an LUT strip, a dye list, a method
 * list, an active check box, acquisition-mode radio buttons and a time-gating link. State flows
 * both ways through one observer: the constructor registers GUI and server nodes, RegisterObserver
 * adds the channel's detector node, and OnUpdateObserver copies changed values into the controls
 * through UpdateModule, InitCSMethods and ResizeControls. User edits write back into the same
 * nodes and then call m_Observer.Update. The panel height changes: it grows to list every mode
 * button while the pointer is over an active channel, and shrinks to one row otherwise. Several
 * members dereference m_DetectorNode without a check, so RegisterObserver should run before the
 * user can reach them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SoftwarePatterns;
using System.Windows.Forms;
using HWServerConnection;
using VelmeTro.GUI;
using System.Drawing;
using BRABETIX;
using ResLibrary;
using CommonDataStructures.LUTs;
using LASLife.Forms;
using GUISubject;

namespace LASLife.Modules
{
  /// <summary>
  /// This class represents the LASControlPanel for the detection unit channels.
  /// It consists of the channel display used for the channel selecting, the channel
  /// name text box and the channels LUT.
  /// </summary>
  public class ModuleDetectionUnit: LMSControlPanel
  {
    #region private vars

    /// <summary>
    /// Last entry of the dye list; choosing it opens the dye configuration instead of selecting a
    /// dye, and it is matched by exact string comparison.
    /// </summary>
    private const string MORE = "More ... ";
    /// <summary>
    /// First entry of the dye list; the DyeName setter maps an empty string to this value.
    /// </summary>
    private const string NONE = "None";

    // observer pattern  
    IObserver m_Observer = null;

    /// <summary>
    /// Set only by RegisterObserver; until then most detector-specific layout and update code is
    /// skipped.
    /// </summary>
    private ServerStateNode_Detector m_DetectorNode = null;    
    /// <summary>
    /// Fill-docked container for every child control except m_LinkTimeGate, so the scan-dependent
    /// enabler can act on all of them at once.
    /// </summary>
    private RALVONOPanel PanelScanDependent = null;
    private LMSComboBox m_ComboBoxDyes = null;
    private LMSCheckBox m_CheckBoxActive = null;
    private LMSLabel m_LabelActive = null;
    private LMSPictureBox m_PictureBoxLUT = null;
    private LMSComboBox m_ComboBoxCSMethods = null;
    private LMSRadioButton m_RadioFlimActive = null;
    private LMSRadioButton m_RadioImagingActive = null;
    private LMSRadioButton m_RadioPhotoCountingModeActive = null;
    private LMSRadioButton m_RadioPhotoIntegrationModeActive = null;
    private LMSRadioButton m_RadioPhotoBrightRModeActive = null;
    private LMSLinkLabel m_LinkTimeGate = null;

    /// <summary>
    /// Name passed to LUTRepository to build the strip bitmap; the setter of LUTName rebuilds the
    /// image when this changes.
    /// </summary>
    private string m_sLUTName = "Green";
    private string m_sDyeName;

    private EChannel m_eChannel = EChannel.eChannel1;
    /// <summary>
    /// Either equal to m_sDyeName or an empty string when the dye is NONE; written only by the
    /// DyeName setter.
    /// </summary>
    private string m_sDyeKey;
    private bool m_bIsSPChannel = false;
    /// <summary>
    /// True while the panel is expanded to show every mode radio button; ResizeControls reads it,
    /// UpdateDetectionCtrlHeight writes it.
    /// </summary>
    private bool m_bShowAll = false;

	  /// <summary>
	  /// One-shot timer started on mouse leave to check the pointer position again one second
	  /// later.
	  /// </summary>
	  private Timer timerCtrl = null;

    /// <summary>
    /// Number of pixel below controls to be visible when TimeGated
    /// </summary>
    private int m_nTimeGateSize = 2;

    /// <summary>
    /// Wraps PanelScanDependent; created together with the panel.
    /// </summary>
    private ScanDependentEnabler enabler;

    #endregion

    #region Events

    /// <summary>
    /// Occures when the LUT for the channel has been changed
    /// </summary>
    public event EventHandler LUTChanged;
    /// <summary>
    /// Occures when the dye for the channel has been changed
    /// </summary>
    public event EventHandler DyeChanged;
    /// <summary>
    /// Occures when the module has been clicked on to set the GUI 
    /// focus to the module
    /// </summary>
    public event EventHandler ModuleLinkClicked;
    

    /// <summary>
    /// Raised after the user toggles the active check box and the new state has been written to the
    /// detector node.
    /// </summary>
    public event EventHandler ActiveStateChanged;
    /// <summary>
    /// Raised only when IsOverloaded changes and is now true, not when it returns to false.
    /// </summary>
    public event EventHandler OverLoadStateChanged;

    /// <summary>
    /// Raised by a click on the gating link; this class does not change the gating state itself.
    /// </summary>
    public event EventHandler TimeGatingLinkClicked;
    #endregion

    #region Constructor
    /// <summary>
    /// Registers the observer before any control exists, then builds the controls; FillWithDyes
    /// must come after CreateControls because it fills m_ComboBoxDyes.
    /// </summary>
    public ModuleDetectionUnit()
    {
      // init observer (if you miss any of the init code, update routine won't be called)
      m_Observer = SubjectManager.CreateObserver("ModuleDetectionUnit");
      m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

      // The three lambda-mode flags decide together whether an SP channel may be switched active.
      m_Observer.Register(GUISubjectNode.Instance.IsLambdaMode);
      m_Observer.Register(GUISubjectNode.Instance.IsLambdaModeLarge);
      m_Observer.Register(GUISubjectNode.Instance.IsLambdaModeSquare);
      m_Observer.Register(GUISubjectNode.Instance.EnableDetectorMethods);
      m_Observer.Register(GUISubjectNode.Instance.NiceDyeNameDisplayList);
      m_Observer.Register(GUISubjectNode.Instance.IsFlimDetActive);

      m_Observer.Register(ServerStateNode_Root.Instance.Microscope.CS_SubMethodCurrIDForRLD);
      m_Observer.Register(ServerStateNode_Root.Instance.Microscope.CS_SubMethodCurrIDForTLD);

      // Each LUT entry is registered separately so that a LUT name change on any channel reaches
      // OnUpdateObserver, which then filters by this channel.
      foreach (ServerStateNode_LUT_Entry node_LUT_entry in ServerStateNode_Root.Instance.Acquire.LUT)
      {
        m_Observer.Register(node_LUT_entry);
      }

      // set default
      this.m_sLUTName = "Green";
      // Assigns the field rather than the EChannel property, so no LUT lookup runs before the
      // controls exist.
      this.m_eChannel = EChannel.eChannel1;
      
      // control initializations
      InitControl();
      // create controls
      CreateControls();

      FillWithDyes();

      // Clicking the module title only forwards the click to ModuleLinkClicked listeners.
      this.LinkClicked += new LinkLabelLinkClickedEventHandler(ModuleDetectionUnit_LinkClicked);

      timerCtrl = new Timer();
      timerCtrl.Tick += new EventHandler(timerCtrl_Tick);
    }
    #endregion

    #region Desctructor
    /// <summary>
    /// Disposes the observer before the base control; setting it to null makes a second Dispose
    /// call skip that step.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (m_Observer != null)
      {
        m_Observer.Dispose();
        m_Observer = null;
      }

      base.Dispose(disposing);
    }
    #endregion

    #region Observer Update Function
    /// <summary>
    /// Checks each registered entry with HasEntryChanged and reacts only to those that changed in
    /// this notification, so several blocks can run in one call.
    /// </summary>
    private void OnUpdateObserver(object sender, EventArgs e)
    {
      if (m_Observer.HasEntryChanged(GUISubjectNode.Instance.IsLambdaModeLarge) || m_Observer.HasEntryChanged(GUISubjectNode.Instance.IsLambdaMode) || m_Observer.HasEntryChanged(GUISubjectNode.Instance.IsLambdaModeSquare))
      {
        // Only SP channels are locked by lambda mode: the check box is enabled only when all three
        // lambda flags are false.
        if (this.IsSPChannel)
        {
          m_CheckBoxActive.Enabled = (!GUISubjectNode.Instance.IsLambdaModeLarge.Value &&
                                      !GUISubjectNode.Instance.IsLambdaMode.Value &&
                                      !GUISubjectNode.Instance.IsLambdaModeSquare.Value);
        }
      }

      // Runs after the lambda block, so when both change in one notification this value wins for
      // m_CheckBoxActive.Enabled.
      if (m_Observer.HasEntryChanged(GUISubjectNode.Instance.EnableDetectorMethods))
      {
        bool bEnableDetectorMethods = GUISubjectNode.Instance.EnableDetectorMethods.Value;
        this.m_ComboBoxCSMethods.Enabled = bEnableDetectorMethods;
        this.m_CheckBoxActive.Enabled = bEnableDetectorMethods;
        this.m_RadioFlimActive.Enabled = bEnableDetectorMethods;
        this.m_RadioImagingActive.Enabled = bEnableDetectorMethods;
        this.m_ComboBoxDyes.Enabled = bEnableDetectorMethods;
        this.m_RadioPhotoCountingModeActive.Enabled = bEnableDetectorMethods;
        this.m_RadioPhotoIntegrationModeActive.Enabled = bEnableDetectorMethods;
        this.m_RadioPhotoBrightRModeActive.Enabled = bEnableDetectorMethods;
      }

      // m_DetectorNode is set only by RegisterObserver, so the dye name is checked only once a
      // detector node is registered.
      if (m_DetectorNode != null && m_Observer.HasEntryChanged(m_DetectorNode.DyeName))
      {
        this.DyeName = (string)m_DetectorNode.DyeName.Get();
      }

      // Either method ID change rebuilds the whole method list, including the selected entry.
      if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.CS_SubMethodCurrIDForRLD) ||
          m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.CS_SubMethodCurrIDForTLD))
      {
        InitCSMethods();
      }

      if (m_DetectorNode != null)
      {
        if (m_Observer.HasEntryChanged(m_DetectorNode.IsActive))
        {
          UpdateModule();
          ResizeControls();
        }
        if (m_Observer.HasEntryChanged(m_DetectorNode.IsFlimDetectorActive))
        {
          UpdateModule();
          ResizeControls();
        }

        // Only LUT entries whose Channel equals this module's channel trigger UpdateModule, which
        // pulls the new name into LUTName.
        foreach (ServerStateNode_LUT_Entry node_LUT_entry in ServerStateNode_Root.Instance.Acquire.LUT)
        {
          if (m_Observer.HasEntryChanged(node_LUT_entry.LUTName))
          {
            if ((int)node_LUT_entry.Channel.Get() == (int)this.EChannel)
              UpdateModule();
          }
        }

        // Short-circuit order means the event is raised only on a change to true and only if a
        // listener exists.
        if ((m_Observer.HasEntryChanged(m_DetectorNode.IsOverloaded)) && (m_DetectorNode.IsOverloaded.Value) && (OverLoadStateChanged != null))
        {
          OverLoadStateChanged(this, new System.EventArgs());
        }

        if (m_Observer.HasEntryChanged(m_DetectorNode.AcquisitionMode))
        {
          UpdateModule();
          ResizeControls();          
        }

        // The link text mirrors the node's gating flag; the same text logic also runs in
        // ResizeControls and UpdateModule.
        if (m_Observer.HasEntryChanged(m_DetectorNode.TimeGateActivated))
        {
          if(m_DetectorNode.TimeGateActivated.Value)
            m_LinkTimeGate.Text = "Gating On";    
          else
            m_LinkTimeGate.Text = "Gating Off";
        }
        if (m_Observer.HasEntryChanged(m_DetectorNode.CanDoTimeGate))
        {
          m_LinkTimeGate.Visible = m_DetectorNode.CanDoTimeGate.Value;
        }
      }

      if (m_Observer.HasEntryChanged(GUISubjectNode.Instance.NiceDyeNameDisplayList))
      {
        FillWithDyes();
        // Reassigning the current name passes the setter's equality test, so it only has an effect
        // when the stored name is an empty string, which the setter turns into NONE.
        this.DyeName = this.DyeName;
      }
    }
    #endregion

    /// <summary>
    /// Writes the new active state to the detector node, then either lets the pointer position
    /// decide the expanded height or collapses the panel to the check-box row.
    /// </summary>
    private void m_CheckBoxActive_CheckedChanged(object sender, EventArgs e)
    {
      if (m_DetectorNode != null)
      {
        // Taken before the node update, because the observer update below can lay out the controls
        // again.
        int nTmpBottom = m_CheckBoxActive.Bottom;

        m_DetectorNode.IsActive.Set(m_CheckBoxActive.Checked);

        m_Observer.Update();
        
        // The method list can only be used while the channel is active.
        m_ComboBoxCSMethods.Enabled = m_CheckBoxActive.Checked;

        if (m_CheckBoxActive.Checked)
        {
          // Active: the expanded or collapsed height depends on where the pointer is.
          UpdateDetectionCtrlHeight();
        }
        else
        {
          // make check box and label visible
          m_CheckBoxActive.Visible = true;
          m_LabelActive.Visible = true;

          // Collapsed height is check-box bottom plus 8 plus m_nTimeGateSize; for a bottom of 96
          // that is 106.
          if(Height != (nTmpBottom + 8 + m_nTimeGateSize))
          {
            Height = nTmpBottom + 8 + m_nTimeGateSize;
            SendSizeChangedEvent();
          }
        }

        // send notifyer
        if (ActiveStateChanged != null)
        {
          ActiveStateChanged(this, new System.EventArgs());
        }
      }
    }

    /// <summary>
    /// Maps the combo index to a method ID by position in the server's ID list, which relies on
    /// InitCSMethods having filled the combo in the same order.
    /// </summary>
    private void m_ComboBoxCSMethods_SelectionChangeComitted(object sender, EventArgs e)
    {
      try
      {
        if (m_DetectorNode != null && m_ComboBoxCSMethods.SelectedIndex >= 0)
        {
          // The detector's type selects which of the two method lists and current-ID nodes is
          // used.
          if ((bool)m_DetectorNode.IsExternalRLDType.Get())
          {
            Array cstArr = (Array)ServerStateNode_Root.Instance.Microscope.CS_SubMethodForRLD_List.Get();
            // Throws if the ID list is shorter than the combo; the catch below only traces it.
            int nCstMth = (int)cstArr.GetValue(m_ComboBoxCSMethods.SelectedIndex);
            ServerStateNode_Root.Instance.Microscope.CS_SubMethodCurrIDForRLD.Set(nCstMth);
            m_Observer.Update();
          }
          else
          {
            Array cstArr = (Array)ServerStateNode_Root.Instance.Microscope.CS_SubMethodForTLD_List.Get();
            int nCstMth = (int)cstArr.GetValue(m_ComboBoxCSMethods.SelectedIndex);
            ServerStateNode_Root.Instance.Microscope.CS_SubMethodCurrIDForTLD.Set(nCstMth);
            m_Observer.Update();
          }
        }
      }
      catch (Exception exc)
      {
        DebugSystem.Trace(exc.ToString());
      }
    }

    /// <summary>
    /// Either commits a chosen dye through the DyeName setter or, for the MORE entry, asks the GUI
    /// to show the dye configuration and puts the previous selection back.
    /// </summary>
    private void m_ComboBoxDyes_SelectionChangeComitted(object sender, EventArgs e)
    {
      try
      {
        if (m_ComboBoxDyes.SelectedIndex >= 0)
        {
          string sSelection = (string)m_ComboBoxDyes.Items[m_ComboBoxDyes.SelectedIndex];
          if (sSelection == MORE)
          {
            // Setting ConfigID is the request to show the dye configuration; the dye itself is not
            // changed here.
            GUISubjectNode.Instance.ConfigID.Set("Dyes-Floating");
            
            // Restores the selection to the current dye, or clears it when the dye is not in the
            // list.
            m_ComboBoxDyes.SelectedIndex = GetDyeIndex(this.m_sDyeName);

            m_Observer.Update();
          }
          else
          {
            this.DyeName = sSelection;
          }
        }
      }
      catch (Exception exc)
      {
        DebugSystem.Trace(exc.ToString());
      }
    }

    /// <summary>
    /// Opens the LUT chooser for this channel and, on OK, applies the choice locally and to every
    /// LUT entry of this channel.
    /// </summary>
    private void m_PictureBoxLUT_Click(object sender, EventArgs e)
    {
      FormLUTSelection formLUTSelection = new FormLUTSelection((int)m_eChannel);
      string currLUTName = this.LUTName;
      formLUTSelection.SelectedLUT = currLUTName;

      // ShowDialog is evaluated only when ScanState is 0, so the chooser does not open at all
      // during a scan.
      if ((ServerStateNode_Root.Instance.Acquire.ScanState.Value == 0) &&
          (formLUTSelection.ShowDialog() == DialogResult.OK))
      {
        this.LUTName = formLUTSelection.SelectedLUT;

        // Set the LUT in the hardware -> the methods and the lightpath are only using the state node
        foreach (ServerStateNode_LUT_Entry node_LUT_entry in ServerStateNode_Root.Instance.Acquire.LUT)
        {
          // Every matching entry is written, and the observer is updated after each write.
          if ((int)(node_LUT_entry.Channel.Get()) == (int)this.EChannel)
          {
            node_LUT_entry.LUTName.Set(this.LUTName);
            m_Observer.Update();
          }
        }
      }
    }

    private void ModuleDetectionUnit_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      if(ModuleLinkClicked != null)
      {
        ModuleLinkClicked(this, new System.EventArgs());
      }
    }

    /// <summary>
    /// Layout is rebuilt on every resize; an exception is traced, written to the console and shown
    /// in a message box rather than thrown.
    /// </summary>
    protected override void OnResize(EventArgs e)
    {
      base.OnResize(e);

      try
      {
        ResizeControls();
      }
      catch(Exception exc)
      {
        DebugSystem.Trace(exc.ToString());
        Console.WriteLine("Exception :" + exc.Message);
        RALVONOMessageBox.Show("Resize in ModuleDetectionUnit failed (Ask kt).");
      }
    }

    /// <summary>
    /// Lays out the controls top to bottom and sets the panel height to the bottom of the last
    /// visible row plus 8 plus m_nTimeGateSize.
    /// </summary>
    private void ResizeControls()
    {
      int nCurrBottom = 0;

      if ((this != null) && (this.m_CheckBoxActive != null))
      {
        // Read before the check box is moved below, so this uses the location from the previous
        // layout pass.
        nCurrBottom = this.m_CheckBoxActive.Bottom;
      }

      // The LUT strip starts 10 pixels after the title text and ends 10 pixels before the right
      // edge; with TextEndPos 80 and Right 200 it spans x 90 with width 100.
      m_PictureBoxLUT.Location = new Point(TextEndPos + 10, 5);
      m_PictureBoxLUT.Size = new Size(ClientRectangle.Right - 10 - (TextEndPos + 10), 11);
      
      m_ComboBoxDyes.Location = new Point(5, 27);
      // With the sizes set here the combo covers y 27 to 50, which places the gating link at y 54.
      m_ComboBoxDyes.Size = new Size(Width - 10, 23);

      m_LinkTimeGate.Size = new Size(50, 15);
      // Keeps the 50-pixel link 10 pixels from the right edge; at Width 200 it starts at 140, and
      // below Width 65 it is pinned at x 5.
      m_LinkTimeGate.Location = new Point(Math.Max(Width - 60, 5),(m_ComboBoxDyes.Bottom + 4));
      
      m_CheckBoxActive.Visible = true;
      // The check box sits 2 pixels under the link whether or not the link is visible; with the
      // link bottom at 69 it lands at y 71.
      m_CheckBoxActive.Location = new Point(10, m_LinkTimeGate.Bottom + 2);
      m_LabelActive.Visible = true;

      if (m_DetectorNode != null)
      {
        bool bIsFLIMDetector;
        bool bIsHPDDetector;       
        bool bIsAPDDetector;

        bIsFLIMDetector = (bool)m_DetectorNode.IsFlimDetector.Get();

        bIsHPDDetector = m_DetectorNode.IsHPDDetector.Value;       
        bIsAPDDetector = m_DetectorNode.IsAPDDetector.Value;

        m_LinkTimeGate.Visible = m_DetectorNode.CanDoTimeGate.Value;
      
        if (m_DetectorNode.TimeGateActivated.Value)
          m_LinkTimeGate.Text = "Gating On";    
        else
          m_LinkTimeGate.Text = "Gating Off";

        // Detectors of this kind get two radio buttons, Imaging above FLIM, indented to x 25 under
        // the check box.
        if (bIsFLIMDetector)
        {
          // Re-size sub radio buttons for acquisition mode (FLIM/Imaging)
          this.m_RadioImagingActive.Location = new Point(25, m_CheckBoxActive.Bottom + 7);
          this.m_RadioFlimActive.Location = new Point(25, m_RadioImagingActive.Bottom + 7);
  
          this.m_RadioImagingActive.Visible = true;
          this.m_RadioFlimActive.Visible = true;

          // Expanded: the height extends to the FLIM button; for a check box bottom of 96 the
          // buttons sit at 103 and 135 and the height becomes 170.
          if (this.m_CheckBoxActive.Checked && m_bShowAll)
          {
            nCurrBottom = this.m_RadioFlimActive.Bottom;
          }
          else if (this.m_CheckBoxActive.Checked && !m_bShowAll)
          {
            if (this.m_RadioFlimActive.Checked)
            {
              this.m_CheckBoxActive.Visible = false;
              this.m_LabelActive.Visible = false;
              this.m_RadioImagingActive.Visible = false;
              this.m_RadioFlimActive.Location = new Point(10, m_LinkTimeGate.Bottom + 3);
            }
            else
            {
              this.m_CheckBoxActive.Visible = false;
              this.m_LabelActive.Visible = false;
              this.m_RadioFlimActive.Visible = false;
              this.m_RadioImagingActive.Location = new Point(10, m_LinkTimeGate.Bottom + 3);
            }
          }
          else
          {
            // Inactive channel: no mode buttons are shown and the height stays at the check-box
            // row.
            this.m_RadioImagingActive.Visible = false;
            this.m_RadioFlimActive.Visible = false;
          }
        }
        else if (bIsHPDDetector || bIsAPDDetector)
        {
          // Re-size sub radio buttons for acquisition mode (photo counting/integration)
          bool bSupportsPCApd = ServerStateNode_Root.Instance.Confocal.ScanningParameter.IsConstantIntegrationTimeActive.Value;

          this.m_RadioPhotoIntegrationModeActive.Location = new Point(25, m_CheckBoxActive.Bottom + 7);
          this.m_RadioPhotoIntegrationModeActive.Visible = true;
          
          if (bIsHPDDetector)
          {
            this.m_RadioPhotoBrightRModeActive.Location = new Point(25, m_RadioPhotoIntegrationModeActive.Bottom + 7);
            this.m_RadioPhotoCountingModeActive.Location = new Point(25, m_RadioPhotoBrightRModeActive.Bottom + 7);

            this.m_RadioPhotoCountingModeActive.Visible = true;
            this.m_RadioPhotoBrightRModeActive.Visible = true;
          }
          else
          {
            this.m_RadioPhotoCountingModeActive.Location = new Point(25, m_RadioPhotoIntegrationModeActive.Bottom + 7);
            this.m_RadioPhotoCountingModeActive.Visible = true;
            this.m_RadioPhotoBrightRModeActive.Visible = false;
          }

          // Photon counting can be chosen only while constant integration time is active; the
          // button is still shown otherwise.
          this.m_RadioPhotoCountingModeActive.Enabled = bSupportsPCApd;

          if (this.m_CheckBoxActive.Checked && m_bShowAll)
          {
            // Photon Counting is the last button in both orders, so its bottom is the expanded
            // height.
            nCurrBottom = this.m_RadioPhotoCountingModeActive.Bottom;
          }
          else if (this.m_CheckBoxActive.Checked && !m_bShowAll)
          {
            // Whichever mode is checked takes the check box's row; the others are hidden.
            if (this.m_RadioPhotoIntegrationModeActive.Checked)
            {
              this.m_CheckBoxActive.Visible = false;
              this.m_LabelActive.Visible = false;
              this.m_RadioPhotoCountingModeActive.Visible = false;
              this.m_RadioPhotoBrightRModeActive.Visible = false;
              this.m_RadioPhotoIntegrationModeActive.Location = new Point(10, m_LinkTimeGate.Bottom + 3);
            }
            else if (this.m_RadioPhotoBrightRModeActive.Checked)
            {
              this.m_CheckBoxActive.Visible = false;
              this.m_LabelActive.Visible = false;
              this.m_RadioPhotoCountingModeActive.Visible = false;
              this.m_RadioPhotoIntegrationModeActive.Visible = false;
              this.m_RadioPhotoBrightRModeActive.Location = new Point(10, m_LinkTimeGate.Bottom + 3);
            }
            else
            {
              this.m_CheckBoxActive.Visible = false;
              this.m_LabelActive.Visible = false;
              this.m_RadioPhotoIntegrationModeActive.Visible = false;
              this.m_RadioPhotoBrightRModeActive.Visible = false;
              this.m_RadioPhotoCountingModeActive.Location = new Point(10, m_LinkTimeGate.Bottom + 3);
            }
          }
          else
          {
            this.m_RadioPhotoIntegrationModeActive.Visible = false;
            this.m_RadioPhotoBrightRModeActive.Visible = false;
            this.m_RadioPhotoCountingModeActive.Visible = false;
          }
        }
      }

      // Placed after the detector branches so the label always sits beside the check box row.
      m_LabelActive.Location = new Point(37, m_LinkTimeGate.Bottom + 5);

      // Uses the IsSPChannel property set from outside, not the detector node's own IsSPChannel
      // flag that InitCSMethods and UpdateModule read.
      if (this.IsSPChannel)
      {
        m_ComboBoxCSMethods.Location = new Point(m_LabelActive.Right + 5, m_LinkTimeGate.Bottom + 3);
        m_ComboBoxCSMethods.Size = new Size(m_PictureBoxLUT.Right - m_LabelActive.Right, 23);
      }
      else
      {
        // For other channels the method list takes the slot of the dye list, which UpdateModule
        // hides.
        m_ComboBoxCSMethods.Location = m_ComboBoxDyes.Location;
        m_ComboBoxCSMethods.Size = m_ComboBoxDyes.Size;
      }

      // Keeps the link, which lives outside the panel, above the fill-docked panel.
      m_LinkTimeGate.BringToFront();

      if (Height != (nCurrBottom + 8 + m_nTimeGateSize))
      {
        Height = nCurrBottom + 8 + m_nTimeGateSize;
        SendSizeChangedEvent();
      }
    }

    /// <summary>
    /// Binds the module to its detector node; the order matters: register first so later changes
    /// arrive, then load the dye, the state, the method list and finally the layout that depends on
    /// them.
    /// </summary>
    public void RegisterObserver(ServerStateNode_Detector detector)
    {
      m_DetectorNode = detector;
      // create state node post state observer
      m_Observer.Register(m_DetectorNode);

      this.DyeName = (string)m_DetectorNode.DyeName.Get();
      
      UpdateModule();
      InitCSMethods();

      ResizeControls();
    }

    #region Control Initializations

    #region Initializations

    /// <summary>
    /// create the LMS control menu
    /// </summary>
    protected void InitControl()
    {
      // Mouse leave on the module itself and on the inner panel both lead to the height check.
      this.Name = "ModuleDetectionUnit";
      this.MouseLeave += new EventHandler(ModuleDetectionUnit_MouseLeave);
    }
    #endregion

    /// <summary>
    /// Create the content of the LMS control menu
    /// </summary>
    protected void CreateControls()
    {
      // The panel must exist before the other Create methods, since they add their controls to it.
      CreateScanDependentPanel();
      CreateStateAndInputControls();
      CreateLUTControls();
      CreateDyeControls();
      CreateCSMethodControls();

      // Initial height is the collapsed check-box row.
      Height = m_CheckBoxActive.Bottom + 8 + m_nTimeGateSize;
      SendSizeChangedEvent();
    }

    private void CreateScanDependentPanel()
    {
      PanelScanDependent = new RALVONOPanel();
      PanelScanDependent.Dock = DockStyle.Fill;
      this.Controls.Add(PanelScanDependent);
      // Sent to the back so it does not cover the title area or the gating link drawn by the
      // module.
      PanelScanDependent.SendToBack();

      PanelScanDependent.MouseLeave += new EventHandler(ModuleDetectionUnit_MouseLeave);

      enabler = new ScanDependentEnabler(PanelScanDependent);
    }

    private void AddToScanDependentPanel(Control control)
    {
      // Every control here goes to the panel; only the gating link is added to the module
      // directly.
      PanelScanDependent.Controls.Add(control);
      // bring the control so top layer (necessary if something would be docked)
      control.BringToFront();
    }

    /// <summary>
    /// Create the input controls for the state of this module
    /// </summary>
    protected void CreateStateAndInputControls()
    {
      // Create check box
      m_CheckBoxActive = new LMSCheckBox();
      m_CheckBoxActive.Anchor = (AnchorStyles.Left | AnchorStyles.Top);
      // Provisional location; ResizeControls moves it under the gating link.
      m_CheckBoxActive.Location = new Point(10, 25);
      m_CheckBoxActive.Size = new Size(25, 25);
      m_CheckBoxActive.Text = "";
      m_CheckBoxActive.Checked = false;
      m_CheckBoxActive.CheckedChanged += new EventHandler(m_CheckBoxActive_CheckedChanged);
      AddToScanDependentPanel(m_CheckBoxActive);

      // Create Active label
      m_LabelActive = new LMSLabel();
      m_LabelActive.Anchor = (AnchorStyles.Left | AnchorStyles.Top);
      // Positioned by ResizeControls at x 37, right of the check box.
      m_LabelActive.Location = new Point(0, 0);
      m_LabelActive.AutoSize = true;
      m_LabelActive.TextAlign = ContentAlignment.MiddleLeft;
      m_LabelActive.Text = ResObj.Instance.GetString("ID_ModuleDetectionUnit_Active");
      AddToScanDependentPanel(m_LabelActive);

      // Create imaging and flim radio buttons
      m_RadioImagingActive = new LMSRadioButton();
      m_RadioImagingActive.Anchor = (AnchorStyles.Left | AnchorStyles.Top);
      m_RadioImagingActive.Location = new Point(10, 25);
      m_RadioImagingActive.Size = new Size(70, 25);
      m_RadioImagingActive.Text = "Imaging";
      m_RadioImagingActive.Checked = false;
      m_RadioImagingActive.Visible = false;
      // Both FLIM-group buttons share one handler, which reads only m_RadioFlimActive.Checked.
      m_RadioImagingActive.CheckedChanged += new EventHandler(this.OnRadioFlimCheckedChanged);
      AddToScanDependentPanel(m_RadioImagingActive);

      m_RadioFlimActive = new LMSRadioButton();
      m_RadioFlimActive.Anchor = (AnchorStyles.Left | AnchorStyles.Top);
      m_RadioFlimActive.Location = new Point(10, 25);
      m_RadioFlimActive.Size = new Size(70, 25);
      m_RadioFlimActive.Text = "FLIM";
      m_RadioFlimActive.Checked = false;
      m_RadioFlimActive.Visible = false;
      m_RadioFlimActive.CheckedChanged += new EventHandler(this.OnRadioFlimCheckedChanged);
      AddToScanDependentPanel(m_RadioFlimActive);

      // Create photon counting radio button
      m_RadioPhotoCountingModeActive = new LMSRadioButton();
      m_RadioPhotoCountingModeActive.Anchor = (AnchorStyles.Left | AnchorStyles.Top);
      m_RadioPhotoCountingModeActive.Location = new Point(5, 25);
      m_RadioPhotoCountingModeActive.Size = new Size(80, 25);
      m_RadioPhotoCountingModeActive.Text = "Photon Counting";
      m_RadioPhotoCountingModeActive.Checked = false;
      m_RadioPhotoCountingModeActive.Visible = false;
      // All three mode buttons share one handler, which derives the mode from which button is
      // checked.
      m_RadioPhotoCountingModeActive.CheckedChanged += new EventHandler(this.OnAcquisitionModeChanged);
      AddToScanDependentPanel(m_RadioPhotoCountingModeActive);

      m_RadioPhotoIntegrationModeActive = new LMSRadioButton();
      m_RadioPhotoIntegrationModeActive.Anchor = (AnchorStyles.Left | AnchorStyles.Top);
      m_RadioPhotoIntegrationModeActive.Location = new Point(5, 25);
      m_RadioPhotoIntegrationModeActive.Size = new Size(80, 25);
      m_RadioPhotoIntegrationModeActive.Text = "Standard";
      // Standard starts checked so the group has a selection before the detector state is loaded.
      m_RadioPhotoIntegrationModeActive.Checked = true;
      m_RadioPhotoIntegrationModeActive.Visible = false;
      m_RadioPhotoIntegrationModeActive.CheckedChanged += new EventHandler(this.OnAcquisitionModeChanged);
      AddToScanDependentPanel(m_RadioPhotoIntegrationModeActive);

      m_RadioPhotoBrightRModeActive = new LMSRadioButton();
      m_RadioPhotoBrightRModeActive.Anchor = (AnchorStyles.Left | AnchorStyles.Top);
      m_RadioPhotoBrightRModeActive.Location = new Point(5, 25);
      m_RadioPhotoBrightRModeActive.Size = new Size(80, 25);
      m_RadioPhotoBrightRModeActive.Text = "BrightR";
      m_RadioPhotoBrightRModeActive.Checked = false;
      m_RadioPhotoBrightRModeActive.Visible = false;
      m_RadioPhotoBrightRModeActive.CheckedChanged += new EventHandler(this.OnAcquisitionModeChanged);
      AddToScanDependentPanel(m_RadioPhotoBrightRModeActive);

      m_LinkTimeGate = new LMSLinkLabel();
      m_LinkTimeGate.Anchor = ((AnchorStyles.Right | AnchorStyles.Top));
      m_LinkTimeGate.Location = new Point(5, 25);
      m_LinkTimeGate.Size = new Size(80, 25);
      m_LinkTimeGate.Text = "Gating Off";
      m_LinkTimeGate.TextAlign = ContentAlignment.MiddleRight;
      m_LinkTimeGate.Visible = false;
      // The link starts hidden; it becomes visible only when the detector reports CanDoTimeGate.
      m_LinkTimeGate.LinkClicked += new LinkLabelLinkClickedEventHandler(m_LinkTimeGate_Click);

      // make link label non dependent on state -> always anabled
      this.Controls.Add(m_LinkTimeGate);

      m_LinkTimeGate.BringToFront();
    }

    /// <summary>
    /// Creates the clickable LUT strip with an initial bitmap for m_sLUTName; ResizeControls later
    /// shrinks it to an 11-pixel strip.
    /// </summary>
    protected void CreateLUTControls()
    {
      // PictureBox for lut
      m_PictureBoxLUT = new LMSPictureBox();
      m_PictureBoxLUT.BackColor = System.Drawing.Color.Black;
      m_PictureBoxLUT.Anchor = (AnchorStyles.Left | AnchorStyles.Top);
      m_PictureBoxLUT.Location = new Point(0, 0);
      m_PictureBoxLUT.Size = new Size(this.Width, 90);
      m_PictureBoxLUT.SizeMode = PictureBoxSizeMode.StretchImage;
      m_PictureBoxLUT.Cursor = Cursors.Hand;
      m_PictureBoxLUT.Click += new EventHandler(m_PictureBoxLUT_Click);

      // prepare the LUT for display
      LUT lut = LUTRepository.Instance.GetLUT(this.m_sLUTName);
      // The bitmap is generated at the current box size, so it is rebuilt only when LUTName
      // changes, not on resize.
      m_PictureBoxLUT.Image = lut.GetBitmap(m_PictureBoxLUT.Size, false);

      AddToScanDependentPanel(m_PictureBoxLUT);
    }

    protected void CreateDyeControls()
    {
      // Items are added by FillWithDyes; the combo is read-only so only list entries can be
      // chosen.
      m_ComboBoxDyes = new LMSComboBox();
      m_ComboBoxDyes.Name = "m_ComboBoxDyes";
      m_ComboBoxDyes.ReadOnly = true;
      m_ComboBoxDyes.Location = new Point(0, 0);
      m_ComboBoxDyes.Size = new Size(120, 23);

      m_ComboBoxDyes.SelectionChangeComitted += new EventHandler(m_ComboBoxDyes_SelectionChangeComitted);

      AddToScanDependentPanel(m_ComboBoxDyes);
    }

    /// <summary>
    /// Items are filled by InitCSMethods; selection changes go back to the server through the ID
    /// list.
    /// </summary>
    protected void CreateCSMethodControls()
    {
      m_ComboBoxCSMethods = new LMSComboBox();
      m_ComboBoxCSMethods.Name = "m_ComboBoxCSMethods";
      m_ComboBoxCSMethods.ReadOnly = true;
      m_ComboBoxCSMethods.Location = new Point(0, 0);
      m_ComboBoxCSMethods.Size = new Size(120, 23);

      m_ComboBoxCSMethods.SelectionChangeComitted += new EventHandler(m_ComboBoxCSMethods_SelectionChangeComitted);

      AddToScanDependentPanel(m_ComboBoxCSMethods);
    }

    /// <summary>
    /// Initialize the control elements
    /// </summary>
    protected void InitCSMethods()
    {
      try
      {
        m_ComboBoxCSMethods.Items.Clear();

        // Without a detector node the list is left empty and its visibility unchanged.
        if (m_DetectorNode != null)
        {
          bool bIsSPChannel = (bool)m_DetectorNode.IsSPChannel.Get();
          // hide CM method selection when sp channel ist selected
          if (!bIsSPChannel)
          {
            // be sure CM Method selection Combo is visible
            m_ComboBoxCSMethods.Visible = true;

            // Chooses between the two parallel list sets; the ID list and name list are read by
            // the same index.
            bool bIsExternalRLDType = (bool)m_DetectorNode.IsExternalRLDType.Get();
            if (bIsExternalRLDType)
            {
              // get array of id's of appropriate contrast syntesis methods
              Array cstArrMethId = (Array)ServerStateNode_Root.Instance.Microscope.CS_SubMethodForRLD_List.Get();
              // get array of the names of the appropriate contrast syntesis methods
              Array cstArrMeth = (Array)ServerStateNode_Root.Instance.Microscope.CS_SubMethodForRLD_NameList.Get();
              Array cstArrMethDescr = (Array)ServerStateNode_Root.Instance.Microscope.CS_SubMethodForRLD_DescriptionList.Get();

              int nCurrPos = (int)ServerStateNode_Root.Instance.Microscope.CS_SubMethodCurrIDForRLD.Get();

              // The name list sets the count, so the ID list must be at least as long; a missing
              // current ID leaves no entry selected.
              for (int i = 0; i < cstArrMeth.Length; i++)
              {
                // indext into the dye tables
                int nTmpIndx = (int)cstArrMethId.GetValue(i);
                string sTmp = (string)cstArrMeth.GetValue(i);

                m_ComboBoxCSMethods.Items.Add(sTmp);

                if (nTmpIndx == nCurrPos)
                {
                  m_ComboBoxCSMethods.SelectedIndex = i;
                }
              }
            }
            else
            {
              // get array of id's of appropriate contrast syntesis methods
              Array cstArrMethId = (Array)ServerStateNode_Root.Instance.Microscope.CS_SubMethodForTLD_List.Get();
              // get array of the names of the appropriate contrast syntesis methods
              Array cstArrMeth = (Array)ServerStateNode_Root.Instance.Microscope.CS_SubMethodForTLD_NameList.Get();

              Array cstArrMethDescr = (Array)ServerStateNode_Root.Instance.Microscope.CS_SubMethodForTLD_DescriptionList.Get();

              int nCurrPos = (int)ServerStateNode_Root.Instance.Microscope.CS_SubMethodCurrIDForTLD.Get();

              for (int i = 0; i < cstArrMeth.Length; i++)
              {
                // indext into the dye tables
                int nTmpIndx = (int)cstArrMethId.GetValue(i);
                string sTmp = (string)cstArrMeth.GetValue(i);

                // A null name is added as an empty entry, so the combo box positions stay equal to
                // the ID list positions that the selection handler later relies on.
                m_ComboBoxCSMethods.Items.Add(sTmp != null ? sTmp : "");

                // With IDs 3, 5, 7 and current ID 5, index 1 is selected.
                if ((uint)nTmpIndx == nCurrPos)
                {
                  m_ComboBoxCSMethods.SelectedIndex = i;
                }
              }
            }

            // we have some informations for the combo box show it
            m_ComboBoxCSMethods.Visible = m_ComboBoxCSMethods.Items.Count > 0 &&
              m_ComboBoxCSMethods.Items[0] != null && ((string)m_ComboBoxCSMethods.Items[0]).Length > 0;
          }
          else
          {
            m_ComboBoxCSMethods.Visible = false;
          } // else if (!bIsSPChannel)
        }
      }
      catch (Exception exc)
      {
        DebugSystem.Trace(exc.ToString());
        Console.WriteLine("Exception :" + exc.Message);
        RALVONOMessageBox.Show("Can't initialize CS Methods.");
      }
    }

    /// <summary>
    /// Update the control to display the current states
    /// </summary>
    protected void UpdateModule()
    {
      if (m_DetectorNode != null)
      {
        m_CheckBoxActive.Checked = (bool)m_DetectorNode.IsActive.Get();
        m_ComboBoxCSMethods.Enabled = (bool)m_DetectorNode.IsActive.Get();

        // The module title shows either the second or the primary channel name depending on the
        // node's flag.
        if((bool)m_DetectorNode.Use2ndName.Get())
        {
          this.Text = (string)m_DetectorNode.Channel2ndName.Get();
        }
        else
        {
          this.Text = (string)m_DetectorNode.ChannelName.Get();
        }

        // Non-SP detectors hide the dye list and put the method list in its place.
        if (!(bool)m_DetectorNode.IsSPChannel.Get())
        {
          this.m_ComboBoxDyes.Visible = false;
          this.m_ComboBoxCSMethods.Location = this.m_ComboBoxDyes.Location;
          this.m_ComboBoxCSMethods.Size = this.m_ComboBoxDyes.Size;
        }

        // Same strip geometry as ResizeControls, recomputed because the title text may have
        // changed.
        this.m_PictureBoxLUT.Location = new Point(TextEndPos + 10, 5);
        this.m_PictureBoxLUT.Size = new Size(ClientRectangle.Right - 10 - (TextEndPos + 10), 11);

        // set state of activated check box
        if (m_DetectorNode.IsFlimDetector.Value)
        {
          // Imaging is always the opposite of FLIM, keeping exactly one of the two checked.
          this.m_RadioFlimActive.Checked = (bool)m_DetectorNode.IsFlimDetectorActive.Get();
          this.m_RadioImagingActive.Checked = !m_RadioFlimActive.Checked;
        }

        EDetectorAcquisitionMode photoCountingMode;
        // Only detectors that can do photon counting load a mode; a value outside the three cases
        // leaves the buttons unchanged.
        if (m_DetectorNode.CanDoPhotonCounting.Value)
        {
          photoCountingMode = (EDetectorAcquisitionMode)m_DetectorNode.AcquisitionMode.Value;
          switch (photoCountingMode)
          {
            case EDetectorAcquisitionMode.PhotonCounting:
              this.m_RadioPhotoCountingModeActive.Checked = true;
              break;

            case EDetectorAcquisitionMode.Integration:
              this.m_RadioPhotoIntegrationModeActive.Checked = true;
              break;

            case EDetectorAcquisitionMode.BrightR:
              this.m_RadioPhotoBrightRModeActive.Checked = true;
              break;
          }
        }

        m_LinkTimeGate.Size = new Size(50, 15);
        m_LinkTimeGate.Visible = m_DetectorNode.CanDoTimeGate.Value;
        if (m_DetectorNode.TimeGateActivated.Value)
          m_LinkTimeGate.Text = "Gating On";
        else
          m_LinkTimeGate.Text = "Gating Off";
      }

      // get the lut of our channel
      foreach (ServerStateNode_LUT_Entry node_LUT_entry in ServerStateNode_Root.Instance.Acquire.LUT)
      {
        // If several entries match this channel, the last one wins.
        if ((int)node_LUT_entry.Channel.Get() == (int)this.EChannel)
        {
          this.LUTName = (string)node_LUT_entry.LUTName.Get();
        }
      }
    }

    /// <summary>
    /// Rebuilds the dye list as NONE, then the display names, then MORE, and reselects the current
    /// dye; errors are only traced.
    /// </summary>
    private void FillWithDyes()
    {
      try
      {
        m_ComboBoxDyes.Items.Clear();
        m_ComboBoxDyes.Items.Add(ModuleDetectionUnit.NONE);
        m_ComboBoxDyes.Items.AddRange(GUISubjectNode.Instance.NiceDyeNameDisplayList.Value.ToArray());
        m_ComboBoxDyes.Items.Add(ModuleDetectionUnit.MORE);

        // A dye that is not in the new list gives -1, which leaves no entry selected.
        int nIndx = GetDyeIndex(m_sDyeName);
        m_ComboBoxDyes.SelectedIndex = nIndx;
      }
      catch (Exception exc)
      {
        DebugSystem.Trace(exc.ToString());
      }
    }

    /// <summary>
    /// Returns the index of the first item exactly equal to the name, or -1; the comparison is
    /// case-sensitive.
    /// </summary>
    private int GetDyeIndex(string sDyeName)
    {
      int nReturn = -1;
      for (int i = 0; i < m_ComboBoxDyes.Items.Count; i++)
      {
        string sItem = (string)m_ComboBoxDyes.Items[i];

        if (sItem == sDyeName)
        {
          nReturn = i;
          break;
        }
      }

      return nReturn;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Setting the channel also pulls that channel's LUT name from the LUT entries, which can
    /// rebuild the strip image and raise LUTChanged.
    /// </summary>
    public EChannel EChannel
    {
      get
      {
        return m_eChannel;
      }
      set
      {
        m_eChannel = value;
        foreach (ServerStateNode_LUT_Entry node_LUT_Entry in ServerStateNode_Root.Instance.Acquire.LUT)
        {
          if ((int)node_LUT_Entry.Channel.Get() == (int)this.EChannel)
          {
            this.LUTName = (string)node_LUT_Entry.LUTName.Get();
          }
        }
      }
    }

    /// <summary>
    /// Set from outside; it affects the lambda-mode lock and the position of the method list,
    /// independently of the detector node's flag.
    /// </summary>
    public bool IsSPChannel
    {
      get
      {
        return m_bIsSPChannel;
      }
      set
      {
        m_bIsSPChannel = value;
      }
    }

    /// <summary>
    /// Height of the area with the mode buttons, computed as the first button's bottom plus one
    /// more button height plus 7; for a bottom of 128 and height 25 that gives 160. Needs a
    /// registered detector node.
    /// </summary>
    public int DetectorExtendedHight
    {
      get
      {
        bool bIsFLIMDetector = (bool)m_DetectorNode.IsFlimDetector.Get();        
        bool bPCAPD = m_DetectorNode.CanDoPhotonCounting.Value;

        if (bIsFLIMDetector)
        {
          return (m_RadioImagingActive.Bottom + m_RadioImagingActive.Size.Height + 7);
        }
        else if (bPCAPD)
        {
          return (m_RadioPhotoIntegrationModeActive.Bottom + m_RadioPhotoIntegrationModeActive.Size.Height + 7);
        }
        else
        {
          // Detectors with neither mode group have no extended area.
          return 0;
        }
      }
    }
    /// <summary>
    /// Current LUT
    /// </summary>
    public string LUTName
    {
      get
      {
        return m_sLUTName;
      }
      // Assigning the same name does nothing; a new name rebuilds the strip image when the box
      // exists and raises LUTChanged.
      set
      {
        if (m_sLUTName != value)
        {
          m_sLUTName = value;

          // prepare the LUT for display
          if (m_PictureBoxLUT != null)
          {
            LUT lut = LUTRepository.Instance.GetLUT(this.m_sLUTName);
            m_PictureBoxLUT.Image = lut.GetBitmap(m_PictureBoxLUT.Size, false);
          }

          // send notification
          if (LUTChanged != null)
            LUTChanged(this, new System.EventArgs());
        }
      }
    }

    /// <summary>
    /// Read-only; updated by the DyeName setter.
    /// </summary>
    public string DyeKey
    {
      get
      {
        return m_sDyeKey;
      }
    }

    /// <summary>
    /// Get and Set the name of the dye
    /// </summary>
    public string DyeName
    {
      get
      {
        return m_sDyeName;
      }
      // Maps an empty string to NONE, ignores unchanged values, syncs the combo, derives the key,
      // writes the name to the detector node and raises DyeChanged.
      set
      {
        string sValue = value;
        if (value == "") sValue = ModuleDetectionUnit.NONE;
        if (m_sDyeName != sValue)
        {
          // set the name
          m_sDyeName = sValue;
          // reset key
          m_sDyeKey = "";

          // update view, if available
          if (m_ComboBoxDyes != null && m_ComboBoxDyes.Items.Count > 0)
          {
            // change selected item id
            int nIndx = GetDyeIndex(this.m_sDyeName);
            // avoid recursive, invalid event (by testing on change)
            if (nIndx != m_ComboBoxDyes.SelectedIndex)
              m_ComboBoxDyes.SelectedIndex = nIndx;

            // clone key
            if (this.m_sDyeName != NONE)
            {
              try
              {
                // get the key
                // now use the full name
                m_sDyeKey = m_sDyeName;
              }
              // exception is valid, for dyes without key
              catch {}
            }

            // Writing the node feeds the change back through the observer; since the stored name
            // already matches, that echo does not change anything again.
            if (m_DetectorNode != null)
            {
              m_DetectorNode.DyeName.Set(m_sDyeName);
              // update observer to notify all if the state has changed.
              m_Observer.Update();

            }
          }

          // send notification
          if (DyeChanged != null)
            DyeChanged(this, new System.EventArgs());
        }
      }
    }

		/// <summary>
		/// Gets the <see cref="ServerStateNode_Detector"/> state node associated with the GUI element.
		/// </summary>
		/// <value>The <see cref="ServerStateNode_Detector"/> state node assoziated with the GUI element.</value>
		public ServerStateNode_Detector DetectorNode 
		{
			get 
			{
				return m_DetectorNode;
			}
		}
    #endregion

    /// <summary>
    /// Only forwards the click; listeners are responsible for changing the gating state.
    /// </summary>
    private void m_LinkTimeGate_Click(object sender, LinkLabelLinkClickedEventArgs e)
    {
      if (TimeGatingLinkClicked != null)
      {
        TimeGatingLinkClicked(this, new System.EventArgs());
      }
    }

    /// <summary>
    /// Mirrors the FLIM choice into both the GUI flag and the detector node; it runs for either
    /// button of the pair.
    /// </summary>
    private void OnRadioFlimCheckedChanged(object sender, EventArgs e)
    {
      GUISubjectNode.Instance.IsFlimDetActive.Set(m_RadioFlimActive.Checked);
      m_DetectorNode.IsFlimDetectorActive.Set(m_RadioFlimActive.Checked);

      m_Observer.Update();
    }

    /// <summary>
    /// Writes the mode derived from the three buttons into the detector node.
    /// </summary>
    private void OnAcquisitionModeChanged(object sender, EventArgs e)
    {
      m_DetectorNode.AcquisitionMode.Value = GetAcquisitionMode();

      m_Observer.Update();
    }

    /// <summary>
    /// Checks the buttons in order Photon Counting, Standard, then falls back to BrightR when
    /// neither of the first two is checked.
    /// </summary>
    private int GetAcquisitionMode()
    {
      EDetectorAcquisitionMode eAcquisitionMode = EDetectorAcquisitionMode.PhotonCounting;
      if (m_RadioPhotoCountingModeActive.Checked)
        eAcquisitionMode = EDetectorAcquisitionMode.PhotonCounting;
      else if (m_RadioPhotoIntegrationModeActive.Checked)
        eAcquisitionMode = EDetectorAcquisitionMode.Integration;
      else
        eAcquisitionMode = EDetectorAcquisitionMode.BrightR;

      return (int)eAcquisitionMode;
    }

    /// <summary>
    /// Checks the height right away and again one second later, so a pointer that has moved since
    /// the event still gets the right height.
    /// </summary>
    private void ModuleDetectionUnit_MouseLeave(object sender, EventArgs e)
    {
      UpdateDetectionCtrlHeight();

    timerCtrl.Interval = 1000;   
    timerCtrl.Start();
}

    /// <summary>
    /// Stops first, so each mouse leave gives exactly one delayed check.
    /// </summary>
    private void timerCtrl_Tick(object sender, EventArgs e)
    {
      timerCtrl.Stop();
      UpdateDetectionCtrlHeight();
    }

    /// <summary>
    /// Expands the panel when the pointer is inside and the channel is active, and collapses it
    /// otherwise; m_bShowAll is set before Height because the height change triggers OnResize,
    /// whose ResizeControls reads it.
    /// </summary>
    private void UpdateDetectionCtrlHeight()
    {
      if ((this.Cursor != null) && (this != null) && (!this.IsDisposed))
      {
        // The pointer position, not the mouse event, decides inside or outside, so moving onto a
        // child control still counts as inside.
        Point pMouse = this.PointToClient(Cursor.Position);

        if (m_DetectorNode != null)
        {
          bool bIsFLIMDetector = (bool)(m_DetectorNode.IsFlimDetector.Get());           
          bool bPCAPD = m_DetectorNode.CanDoPhotonCounting.Value;

          if (bIsFLIMDetector)
          {
            int nBottom = 0;

            // Points on the outer one-pixel border count as outside; with a client size of 200 by
            // 106, x 0 or y 105 collapses the panel.
            if ((pMouse.X <= 0) || (pMouse.X > (ClientRectangle.Width - 1)) || (pMouse.Y <= 0) || (pMouse.Y >= (ClientRectangle.Height - 1)))
            {
              nBottom = m_CheckBoxActive.Bottom;

              if (Height != (nBottom + 8 + m_nTimeGateSize))
              {
                m_bShowAll = false;
                Height = nBottom + 8 + m_nTimeGateSize;
              }
            }
            else
            {
              // An inactive channel always collapses, even with the pointer inside.
              if (this.m_CheckBoxActive.Checked)
              {
                nBottom = m_RadioFlimActive.Bottom;

                if (Height != (nBottom + 8 + m_nTimeGateSize))
                {
                  m_bShowAll = true;
                  Height = nBottom + 8 + m_nTimeGateSize;
                }
              }
              else
              {
                m_bShowAll = false;
                Height = m_CheckBoxActive.Bottom + 8 + m_nTimeGateSize;
              }
            }
          }
          else if (bPCAPD)
          {
            int nBottom = 0;

            if ((pMouse.X <= 0) || (pMouse.X > (ClientRectangle.Width - 1)) || 
                (pMouse.Y <= 0) || (pMouse.Y >= (ClientRectangle.Height - 1)))
            {
              nBottom = m_CheckBoxActive.Bottom;

              if (Height != (nBottom + 8 + m_nTimeGateSize))
              {
                m_bShowAll = false;                
                Height = nBottom + 8 + m_nTimeGateSize;
              }
            }
            else
            {
              if (this.m_CheckBoxActive.Checked)
              {                
                // Photon Counting is the last button for both HPD and APD layouts, so its bottom
                // marks the expanded height.
                nBottom = m_RadioPhotoCountingModeActive.Bottom;

                if (Height != (nBottom + 8 + m_nTimeGateSize))
                {
                  m_bShowAll = true;
                  Height = nBottom + 8 + m_nTimeGateSize;
                }                
              }
              else
              {
                m_bShowAll = false;
                Height = m_CheckBoxActive.Bottom + 8 + m_nTimeGateSize;
              }
            }
          }
        }
      }
    }
  }
}
