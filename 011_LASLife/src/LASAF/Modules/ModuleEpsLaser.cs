/*
 * Shows a dialog with one row per laser line of an AOTF server state node: a wavelength label and
 * a text box. The constructor stores the node, registers an observer on it, wires the OK and
 * Cancel buttons, and then builds the table. When the observer reports that the node's count entry
 * changed, the table is rebuilt from scratch. OK runs the save pass over the text boxes and closes
 * the form, Cancel only closes it, and disposing the form disposes the observer.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using VelmeTro;
using CommonDataStructures;
using GUILogic;
using Quantification;
using HWServerConnection;
using SoftwarePatterns;

namespace LASAF.Modules
{
  /// <summary>
  /// Module Definition class for the EPS Laser
  /// </summary>
  public class ModuleEpsLaser : ModuleEpsLaserDesigner
  {
    #region Private Member Variables

    private IObserver Observer;
    private ServerStateNode_AOTF laserLines;

    #endregion Private Member Variables
    #region Construction

    public ModuleEpsLaser(ServerStateNode_AOTF laserLines)
    {
      // The node must be stored before registration and the first build, because both use this
      // field and OnUpdateObserver reads it later.
      this.laserLines = laserLines;
      
      // register observer
      Observer = SubjectManager.CreateObserver("ModuleEpsLaser");
      Observer.Register(this.laserLines);
      // Attach Update Events
      Observer.UpdateEvent +=  new ObserverUpdateHandler(this.OnUpdateObserver);

      // attach Event Handlers
      buttonOk.Click += new EventHandler(buttonOk_Click);
      buttonCancel.Click += new EventHandler(buttonCancel_Click);
      
      // build dynamic table
      BuildEpsLaserList(this.laserLines);
    }    

    #endregion Construction
    #region Public Member Functions

    public void BuildEpsLaserList(ServerStateNode_AOTF laserLines)
    {
      // Clearing first means each call, from the constructor or after a count change, starts again
      // instead of adding duplicate rows. A null node leaves the table empty.
      tlpEpsLasers.Controls.Clear();
      if (laserLines != null)
      {
        // Rows follow enumeration order, so the third laser line goes to row 2, with its label in
        // column 0 and its box in column 1.
        int row = 0;
        foreach (ServerStateNode_AOTFLaserLine laserLine in laserLines)
        {
          VelmeTro.GUI.LMSLabel wavelengthLabel = new VelmeTro.GUI.LMSLabel();
          wavelengthLabel.AutoSize = true;
          wavelengthLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
          wavelengthLabel.Text = laserLine.WaveLength.Value.ToString();
          tlpEpsLasers.Controls.Add(wavelengthLabel);
          VelmeTro.GUI.RALVONOTextBox valueBox = new VelmeTro.GUI.RALVONOTextBox();
          // The Tag links each box back to its laser line so the save pass can tell which line the
          // text belongs to.
          valueBox.Tag = laserLine;
          valueBox.Anchor = AnchorStyles.Top | AnchorStyles.Left;
          valueBox.Text = "1234";
          tlpEpsLasers.Controls.Add(valueBox);
          tlpEpsLasers.SetRow(wavelengthLabel, row);
          tlpEpsLasers.SetColumn(wavelengthLabel, 0);
          tlpEpsLasers.SetRow(valueBox, row);
          tlpEpsLasers.SetColumn(valueBox, 1);
          row++;
        }
      }
    }

    public void SaveEpsLaserValues()
    {
      foreach (Control c in tlpEpsLasers.Controls)
      {
        // Labels and any untagged controls fail this test and are skipped.
        if (c is VelmeTro.GUI.RALVONOTextBox && c.Tag is ServerStateNode_AOTFLaserLine)
        {
          ServerStateNode_AOTFLaserLine laserLine = (ServerStateNode_AOTFLaserLine)c.Tag;
          String value = c.Text;
        }
      }
    }

    #endregion Public Member Functions

    #region Observer Functions

    private void OnUpdateObserver(object sender, EventArgs e)
    {
      // Only a change in the count entry triggers a rebuild, and other updates from the node are
      // ignored here.
      if (Observer.HasEntryChanged(laserLines.CountEntry))
      {
        BuildEpsLaserList(this.laserLines);
      }
    }

    #endregion Observer Functions

    #region UI Event Handler

    private void buttonCancel_Click(object sender, EventArgs e)
    {
      this.Close();
    }

    private void buttonOk_Click(object sender, EventArgs e)
    {
      SaveEpsLaserValues();
      this.Close();
    }

    #endregion UI Event Handler

    #region Form Event Override

    protected override void Dispose(bool disposing)
    {
      // The observer is released only on an explicit dispose, not when disposing is false.
      if ((disposing) && (Observer != null))
      {
        Observer.Dispose();
      }
      base.Dispose(disposing);
    }

    #endregion  Event Override
  }
}
