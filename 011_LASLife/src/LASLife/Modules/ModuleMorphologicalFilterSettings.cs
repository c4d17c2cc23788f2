/*
 * A settings panel that adds a morphological filter choice to the inherited kernel filter controls
 * and keeps that choice in step with a shared integer subject entry. The entry's value is a combo
 * index over four items, in the order erosion, dilation, open, close. A pick made by the user is
 * written to the entry and pushed out through a second observer. A change that arrives from
 * elsewhere comes back through OnUpdateObserver and reselects the matching combo item.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.GUI;
using SoftwarePatterns;
using ResObj = ResLibrary.ResObj;
using ImageProcessing;

namespace LASLife.Modules
{
  public class ModuleMorphologicalFilterSettings : LASLife.Modules.ModuleKernelFilterSettings
  {
    /// <summary>
    /// The shared entry that holds the selected filter as a combo index. It is read for the initial
    /// selection and written on every combo change.
    /// </summary>
    ITSubjectEntry<int> m_RequiredFilter;

    protected LMSLabel         m_LabelFilter = null;
    protected LMSComboBox      m_ComboFilter=null;
    /// <summary>
    /// A second observer, separate from the inherited m_Observer, that watches only
    /// m_RequiredFilter.
    /// </summary>
    protected IObserver        m_ObserverMorph = null;

    public ModuleMorphologicalFilterSettings(ITSubjectEntry<int> requiredFilter, ITSubjectEntry<KernelFilter.ParameterSet> kernelFilterParameterSet)
      : base(kernelFilterParameterSet) 
    {
      LinkHelp("DLG_process_morphological_filters_filter_settings.html");

      m_RequiredFilter = requiredFilter;

      // InitMorphControl reads m_RequiredFilter, so the entry has to be stored before this call.
      InitMorphControl();

      // The observer is created after the controls exist, so its update handler always finds
      // m_ComboFilter already built.
      m_ObserverMorph = SubjectManager.CreateObserver("ModuleMorphologicalFilterSettings");
      m_ObserverMorph.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(this.OnUpdateObserver);
      m_ObserverMorph.Register(m_RequiredFilter);
    }

    protected void InitMorphControl()
    {
      m_ComboFilter = new LMSComboBox();
      m_LabelFilter = new LMSLabel();
      SuspendLayout();
      //
      // ModuleMorphologicalFilterSettings
      //
      this.Size = new System.Drawing.Size(600,90);
      this.Text = ResObj.Instance.GetString("ID_Process_FilterSettings");
      this.Name = "ModuleMorphologicalFilterSettings";
      this.PanelState = VelmeTro.GUI.ControlPanelState.Visible;
      this.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Default;
      this.Controls.Add(this.m_LabelFilter);
      this.Controls.Add(this.m_ComboFilter);

      m_Bitmap_Chain = ResObj.Instance.GetBitmap("ID_Bitmap_Chain");

      m_LabelFilter.Name="LabelFilter";
      m_LabelFilter.Location = new System.Drawing.Point(160,44);
      m_LabelFilter.Size = new System.Drawing.Size(60, 16);

      m_LabelFilter.Text     = ResObj.Instance.GetString("ID_ModuleMorphFilter_Filter");
      m_ComboFilter.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right; 
      m_ComboFilter.Name="ComboFilter";
      m_ComboFilter.Location = new System.Drawing.Point(32,40);
      m_ComboFilter.Size = new System.Drawing.Size(120, 16);
      m_ComboFilter.Text = null;
      m_ComboFilter.Items.Clear();
      // The item order defines the integer kept in the entry: 0 is erosion, 1 dilation, 2 open and
      // 3 close.
      m_ComboFilter.Items.Add(ResObj.Instance.GetString("ID_ModuleMorphFilter_Erosion"));
      m_ComboFilter.Items.Add(ResObj.Instance.GetString("ID_ModuleMorphFilter_Dilation"));
      m_ComboFilter.Items.Add(ResObj.Instance.GetString("ID_ModuleMorphFilter_Open"));
      m_ComboFilter.Items.Add(ResObj.Instance.GetString("ID_ModuleMorphFilter_Close"));

      int nInitialFilter = (int)m_RequiredFilter.Get();
      // A stored value out of range falls back to the first item; for example, -1 or 4 both select
      // index 0.
      m_ComboFilter.SelectedIndex = (nInitialFilter >= 0 && nInitialFilter < m_ComboFilter.Items.Count) ? nInitialFilter : 0;
      // The handler is attached after the initial selection, so loading the stored value does not
      // write it back or trigger an update.
      m_ComboFilter.SelectedIndexChanged += new EventHandler(m_ComboFilter_SelectedIndexChanged);
      m_ComboFilter.ReadOnly = true;

      // Update the 3D Filtering checkbox position
      m_CheckBox3D.Location = new System.Drawing.Point(488,40);

      // Update the radius text label
      m_LabelRadius.Location = new System.Drawing.Point(288,44);
      // Update the radius numeric spin control
      m_NumericUpDownRadius.Location = new System.Drawing.Point(232, 40);

      // Update the iteration numeric spin control
      m_NumericUpDownIterations.Location = new System.Drawing.Point(360,40);
      // Update the iteration text label
      m_LabelIterations.Location = new System.Drawing.Point(416,44);

      ResumeLayout(false);
    }
    /// <summary>
    /// Disposes the inherited observer and the morph observer before the base panel is disposed.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (m_Observer != null)
        ((System.IDisposable)m_Observer).Dispose();
      if (m_ObserverMorph != null)
        ((System.IDisposable)m_ObserverMorph).Dispose();
      
      base.Dispose(disposing);
    }

    /// <summary>
    /// Writes the new index into the shared entry, then has SubjectManager spread the change
    /// through m_ObserverMorph.
    /// </summary>
    private void m_ComboFilter_SelectedIndexChanged(object sender, EventArgs e)
    {
      m_RequiredFilter.Set(m_ComboFilter.SelectedIndex);
      SubjectManager.Update(m_ObserverMorph);
    }

    /// <summary>
    /// Handles updates from both observers. The base handler runs first, and the combo is refreshed
    /// only when the filter entry itself has changed.
    /// </summary>
    protected override void OnUpdateObserver(object sender, System.EventArgs e)
    {
      base.OnUpdateObserver(sender, e);

      if (m_ObserverMorph.HasEntryChanged(m_RequiredFilter))
      {
        int nFilter = (int)m_RequiredFilter .Get();
        // A value at or above the item count leaves the current selection as it is.
        if (nFilter < m_ComboFilter.Items.Count)
          m_ComboFilter.SelectedIndex = nFilter;
      }
    }

  }
}
