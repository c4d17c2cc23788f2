/*
 * A control panel that sets how quantification charts are grouped: by channel, by ROI or all in
 * one. It also toggles two optional chart settings, splitting other charts and showing an image
 * gallery. Each control mirrors a subject entry: a user click writes the entry and calls
 * m_Observer.Update, while any observed change runs UpdateUI, which copies entry values back into
 * the controls. Each option checkbox takes a value entry and a visibility entry, and any of those
 * four entries may be null. The constructor creates the observer, then the controls, then calls
 * UpdateUI once so the controls start from the entries.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Db = System.Diagnostics.Debug;

using SoftwarePatterns;
using VelmeTro.GUI;
using ResObj = ResLibrary.ResObj;
using Quantification;

namespace LASLife.Modules
{
  public class ModuleQuantifyChannelROISortSelection : VelmeTro.GUI.LMSControlPanel
  {
    /// <summary>
    /// A single observer shared by every entry this panel shows; its update event drives UpdateUI.
    /// </summary>
    protected IObserver             m_Observer  =null;

    private LMSRadioButton          m_BtnChannelSort=null;
    private LMSRadioButton          m_BtnROISort=null;
    private LMSRadioButton          m_BtnAllInOne = null;

    private LMSCheckBox             m_BtnSplitOtherChart=null;
    private LMSCheckBox             m_BtnShowImageGallery = null;

    /// <summary>
    /// The sort mode entry is required: it is registered and read with no null check.
    /// </summary>
    ITSubjectEntry<EQuantifyDisplaySort> m_SortingEntry;
    /// <summary>
    /// The value entries for the two checkboxes. When one is null, its checkbox is hidden and its
    /// click handler writes nothing.
    /// </summary>
    ITSubjectEntry<bool> m_Sorting_SplitOtherCharts;
    /// <summary>
    /// The visibility entries. When one is null, its checkbox is shown whenever its value entry
    /// exists.
    /// </summary>
    ITSubjectEntry<bool> m_Show_SplitOtherCharts;
    ITSubjectEntry<bool> m_Sorting_ShowImageGallery;
    ITSubjectEntry<bool> m_Show_ShowImageGallery;

    public ModuleQuantifyChannelROISortSelection(ITSubjectEntry<EQuantifyDisplaySort> SortingEntry, ITSubjectEntry<bool> Sorting_SplitOtherCharts, ITSubjectEntry<bool> Show_SplitOtherCharts, ITSubjectEntry<bool> Sorting_ShowImageGallery, ITSubjectEntry<bool> Show_ShowImageGallery)
    {

      LinkHelp("DLG_quantify_sort_charts_by_channels_and_rois.html");

      m_SortingEntry = SortingEntry; 
      m_Sorting_SplitOtherCharts=Sorting_SplitOtherCharts;
      m_Show_SplitOtherCharts = Show_SplitOtherCharts;
      m_Sorting_ShowImageGallery = Sorting_ShowImageGallery;
      m_Show_ShowImageGallery = Show_ShowImageGallery;

      Text = ResObj.Instance.GetString("ID_ModuleQuantifyChannelROISortSelection_Header");
      CreateObserver();
      CreateControls();
      UpdateUI();
    }

    private void CreateObserver()
    {
      m_Observer = SubjectManager.CreateObserver("ModuleQuantifyChannelROISortSelection");
      m_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(this.OnUpdateObserver);
      // The sort entry is always registered; each optional entry is registered only when it was
      // supplied.
      m_Observer.Register(m_SortingEntry);
      if (m_Sorting_SplitOtherCharts != null)
        m_Observer.Register(m_Sorting_SplitOtherCharts);
      if (m_Show_SplitOtherCharts != null)
        m_Observer.Register(m_Show_SplitOtherCharts);
      if (m_Sorting_ShowImageGallery != null)
        m_Observer.Register(m_Sorting_ShowImageGallery);
      if (m_Show_ShowImageGallery != null)
        m_Observer.Register(m_Show_ShowImageGallery);

      m_Observer.Update();
    }        


    protected void CreateControls()
    {
      m_BtnChannelSort = new LMSRadioButton();
      m_BtnChannelSort.Text = ResObj.Instance.GetString("ID_ModuleQuantifyChannelROISort_Channels");
      m_BtnChannelSort.Name = "BtnChannelSort";
      // These sizes are overwritten by OnResize whenever animation is off.
      m_BtnChannelSort.Size = new System.Drawing.Size(30,25);
      m_BtnChannelSort.Checked = false;
      m_BtnChannelSort.CheckedChanged += new EventHandler(this.OnCheckedChanged);
      
      m_BtnROISort = new LMSRadioButton();
      m_BtnROISort.Text = ResObj.Instance.GetString("ID_ModuleQuantifyChannelROISort_ROIs");
      m_BtnROISort.Name = "BtnROISort";
      m_BtnROISort.Size = new System.Drawing.Size(30,25);
      m_BtnROISort.Checked = false;
      m_BtnROISort.CheckedChanged += new EventHandler(this.OnCheckedChanged);

      m_BtnAllInOne = new LMSRadioButton();
      m_BtnAllInOne.Text = ResObj.Instance.GetString("ID_ModuleQuantifyChannelROISort_AllInOne");
      m_BtnAllInOne.Name = "BtnAllInOne";
      m_BtnAllInOne.Size = new System.Drawing.Size(30, 25);
      // AllInOne starts checked as the default. The handler is attached on the next line, so this
      // default does not write the entry.
      m_BtnAllInOne.Checked = true;
      m_BtnAllInOne.CheckedChanged += new EventHandler(this.OnCheckedChanged);

      m_BtnSplitOtherChart = new LMSCheckBox();
      m_BtnSplitOtherChart.Text = ResObj.Instance.GetString("ID_ModuleQuantifyChannelROISort_SplitEPhys");
      m_BtnSplitOtherChart.Name = "m_BtnSplitOtherChart";
      m_BtnSplitOtherChart.Size = new System.Drawing.Size(50,25);
      m_BtnSplitOtherChart.Checked = false;
      m_BtnSplitOtherChart.CheckedChanged += new EventHandler(this.m_BtnSplitOtherChart_CheckedChanged);

      m_BtnShowImageGallery = new LMSCheckBox();
      m_BtnShowImageGallery.Text = ResObj.Instance.GetString("ID_ModuleQuantifyChannelROISort_ShowGallery");
      m_BtnShowImageGallery.Name = "m_BtnShowImageGallery";
      m_BtnShowImageGallery.Size = new System.Drawing.Size(50, 25);
      m_BtnShowImageGallery.Checked = false;
      m_BtnShowImageGallery.CheckedChanged += new EventHandler(this.m_BtnShowImageGallery_CheckedChanged);

      Controls.Add(this.m_BtnChannelSort);
      Controls.Add(this.m_BtnROISort);
      Controls.Add(this.m_BtnAllInOne);
      Controls.Add(this.m_BtnSplitOtherChart);
      Controls.Add(this.m_BtnShowImageGallery);
      
    }

    /// <summary>
    /// Pushes the checkbox state into its entry only when that entry exists; otherwise a click
    /// changes only the checkbox itself.
    /// </summary>
    private void m_BtnSplitOtherChart_CheckedChanged(object sender, EventArgs e)
    {
      if (m_Sorting_SplitOtherCharts != null)
      {
        m_Sorting_SplitOtherCharts.Value = m_BtnSplitOtherChart.Checked;
        m_Observer.Update();
      }
    }

    /// <summary>
    /// Follows the same pattern as the split option, for the image gallery entry.
    /// </summary>
    private void m_BtnShowImageGallery_CheckedChanged(object sender, EventArgs e)
    {
      if (m_Sorting_ShowImageGallery != null)
      {
        m_Sorting_ShowImageGallery.Value = m_BtnShowImageGallery.Checked;
        m_Observer.Update();
      }
    }

    /// <summary>
    /// When m_bDoAnimation is false, this lays out a fixed grid: the radio buttons are stacked in a
    /// column at x 10, and the checkboxes sit in a second column at x 120.
    /// </summary>
    protected override void OnResize(System.EventArgs e)
    {
      base.OnResize(e);
      if (m_bDoAnimation == false)
      {
        // normal system look
        m_BtnChannelSort.Location = new System.Drawing.Point(10, 25);
        m_BtnChannelSort.Size = new Size(100, 25);

        m_BtnROISort.Location = new System.Drawing.Point(10, m_BtnChannelSort.Bottom + 10);
        m_BtnROISort.Size = new Size(100, 25);

        // With 25 pixel rows and 10 pixel gaps, the radios span 25 to 50, 60 to 85 and 95 to 120,
        // so AllInOne.Bottom is 120.
        m_BtnAllInOne.Location = new System.Drawing.Point(10, m_BtnROISort.Bottom + 10);
        m_BtnAllInOne.Size = new Size(100, 25);

        m_BtnSplitOtherChart.Location = new System.Drawing.Point(120, m_BtnChannelSort.Top);
        m_BtnSplitOtherChart.Size = new System.Drawing.Size(130, 25);

        m_BtnShowImageGallery.Location = new System.Drawing.Point(120, m_BtnSplitOtherChart.Bottom + 10);
        m_BtnShowImageGallery.Size = new System.Drawing.Size(130, 25);
      
        // The panel height becomes AllInOne.Bottom + 10, which is 130. The inequality check stops
        // the Resize raised by setting Height from resizing and notifying a second time, and a
        // panel that is not visible keeps its height.
        if ((Height != (m_BtnAllInOne.Bottom + 10)) && (PanelState == VelmeTro.GUI.ControlPanelState.Visible))
        {
          Height = m_BtnAllInOne.Bottom + 10;
          SendSizeChangedEvent();
        }


      }
    }
    /// <summary>
    /// Disposes the observer first, then the designer components when disposing, then the base
    /// panel.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (m_Observer != null)
        ((System.IDisposable)m_Observer).Dispose();

      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    } 

    protected void OnUpdateObserver(object sender, System.EventArgs e)
    {
      UpdateUI();
    }

    /// <summary>
    /// Copies every entry's current value into the controls, covering both the checked state and
    /// the checkbox visibility.
    /// </summary>
    private void UpdateUI()
    {
      EQuantifyDisplaySort Sort = (EQuantifyDisplaySort)m_SortingEntry.Get();
      bool bChecked = false;
      if (m_Sorting_SplitOtherCharts != null)
        bChecked = m_Sorting_SplitOtherCharts.Value;
      m_BtnSplitOtherChart.Checked = bChecked;
      // A checkbox is visible only when its value entry exists and its visibility entry, if given,
      // is true. A value entry with a Show entry of false hides the box, and a null Show entry
      // leaves it shown.
      bool bVisible = m_Sorting_SplitOtherCharts != null;
      if (m_Show_SplitOtherCharts != null)
        bVisible &= m_Show_SplitOtherCharts.Value;
      m_BtnSplitOtherChart.Visible = bVisible;

      bChecked = false;
      if (m_Sorting_ShowImageGallery != null)
        bChecked = m_Sorting_ShowImageGallery.Value;
      m_BtnShowImageGallery.Checked = bChecked;
      bVisible = m_Sorting_ShowImageGallery != null;
      if (m_Show_ShowImageGallery != null)
        bVisible &= m_Show_ShowImageGallery.Value;
      m_BtnShowImageGallery.Visible = bVisible;

      // Checks only the radio that matches the sort, and a value outside the three cases leaves
      // the radios untouched. Checking a radio here raises CheckedChanged, which runs
      // OnCheckedChanged.
      switch (Sort)
      {
        case EQuantifyDisplaySort.Channels:
          m_BtnChannelSort.Checked=true;
          break;
        case EQuantifyDisplaySort.ROIs:
          m_BtnROISort.Checked=true;
          break;
        case EQuantifyDisplaySort.AllInOne:
          m_BtnAllInOne.Checked = true;
          break;

      }

    }

    /// <summary>
    /// A shared handler for all three radios: it unchecks the other two itself and writes the
    /// matching sort to the entry. The tests run in the order Channels, ROIs, AllInOne. If Channels
    /// is checked, that block clears the other two first, so the later blocks find them unchecked
    /// and Channels wins. Events raised by that unchecking also land here and rewrite the value of
    /// whichever radio is still checked.
    /// </summary>
    private void OnCheckedChanged(object sender, EventArgs e)
    {
      if(m_BtnChannelSort.Checked==true)
      {
        m_BtnROISort.Checked=false;
        m_BtnAllInOne.Checked = false;
        m_SortingEntry.Set(EQuantifyDisplaySort.Channels);
        m_Observer.Update();

      }
      if(m_BtnROISort.Checked==true)
      {
        m_BtnChannelSort.Checked=false;
        m_BtnAllInOne.Checked = false;
        m_SortingEntry.Set(EQuantifyDisplaySort.ROIs);
        m_Observer.Update();
      }
      if (m_BtnAllInOne.Checked == true)
      {
        m_BtnChannelSort.Checked = false;
        m_BtnROISort.Checked = false;
        m_SortingEntry.Set(EQuantifyDisplaySort.AllInOne);
        m_Observer.Update();
      }


    }   
  }
}
