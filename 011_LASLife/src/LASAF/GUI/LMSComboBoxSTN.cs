/*
 * Keeps a combo box in step with an integer subject entry, offering only the integer values from a
 * read-only list entry. The constructor stores both entries in Tag, registers the value entry with
 * the observer and fills the list. Observer updates rebuild the items when the value entry has
 * changed, and a user selection writes the chosen value back and calls SubjectManager.Update. A
 * static helper reports whether the ATL mode equals the matrix screener mode. Exceptions in each
 * step are caught and traced, not rethrown.
 */
namespace LASAF.GUI {
  using System;

  using VelmeTro.GUI;
  using SoftwarePatterns;
  /// <summary>
  /// Carries both entries in the control's Tag: EntryNode1 is the selected-value entry and
  /// EntryNode2 is the list of allowed values.
  /// </summary>
  class ComboBoxNodes {
    public Object EntryNode1;
    public Object EntryNode2;

    public ComboBoxNodes(Object entryNode1, Object entryNode2) {
      EntryNode1 = entryNode1;
      EntryNode2 = entryNode2;
    }
  }

  public class WizardHelper {

    public static bool IsMatrixScreenerActive
    {
      // True only when the ATL mode value equals the integer value of eMatrixScreenerMode.
      get { return (HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Value == (int)BRABETIX.EATLUIMode.eMatrixScreenerMode); }
    }
  }

  public class LMSComboBoxSTN : LMSComboBox {
    public delegate string SimpleDelegate(int enumVal);
    public SimpleDelegate EnumToString;
 
    public LMSComboBoxSTN(ITSubjectEntry<Int32> enumEntry, ITSubjectEntryReadOnly<Array> listEntry, IObserver observer) : this (enumEntry, listEntry, observer, null) {
        
    }

    public LMSComboBoxSTN(ITSubjectEntry<Int32> enumEntry, ITSubjectEntryReadOnly<Array> listEntry, IObserver observer, SimpleDelegate enumToString)
    {
      try
      {
        Tag = new ComboBoxNodes(enumEntry, listEntry);
        EnumToString = enumToString;
        observer.Register(enumEntry);
        observer.UpdateEvent += new ObserverUpdateHandler(observerUpdate);
        SelectedIndexChanged += new EventHandler(IndexChanged);
        // Tag and EnumToString must be set before this call, because UpdateCombo reads both of
        // them.
        UpdateCombo();
      }
      catch (System.Exception exception)
      {
        DebugTracer tracer = new DebugTracer();
        tracer.Write(exception);
        tracer.Trace();
      }
    }

    private void observerUpdate(object source, EventArgs e) 
    {
      try
      {
        IObserver observer = source as IObserver;
        ComboBoxNodes node = Tag as ComboBoxNodes;
        // A rebuild happens only when the value entry has changed. A change to the list entry
        // alone is not checked here.
        if (observer.HasEntryChanged(node.EntryNode1 as ITSubjectEntry<Int32>))
        {
          UpdateCombo();
        }
      }
      catch (System.Exception exception)
      {
        DebugTracer tracer = new DebugTracer();
        tracer.Write(exception);
        tracer.Trace();
      }
    }

    protected void UpdateCombo(){
      try{
        ComboBoxNodes node = Tag as ComboBoxNodes;
        ITSubjectEntryReadOnly<Array> modeList = node.EntryNode2 as ITSubjectEntryReadOnly<Array>;
        ITSubjectEntry<Int32> enumValue = node.EntryNode1 as ITSubjectEntry<Int32>;
        Items.Clear();
        foreach (Int32 enumVal in modeList.Value) {
          // With no converter, as with the three-argument constructor, no items are added and the
          // list stays empty.
          if (EnumToString != null) {
            Items.Add(new ComboItem(EnumToString(enumVal), enumVal));
          }
        }
        Selected = new ComboItem("Dummy", enumValue.Value); // needed to prevent IndexChanged handler
      }
      catch (System.Exception exception)
      {
        DebugTracer tracer = new DebugTracer();
        tracer.Write(exception);
        tracer.Trace();
      }
    }
    
    private void IndexChanged(object sender, EventArgs e) {
      try
      {
        ComboBoxNodes node = Tag as ComboBoxNodes;
        ITSubjectEntry<Int32> enumValue = node.EntryNode1 as ITSubjectEntry<Int32>;
        // The value is written only when it differs. For example, if the entry holds 3 and the
        // user picks ID 5, the entry becomes 5 and subjects are updated, but picking ID 3 does
        // nothing.
        if (enumValue.Value != (Int32)(Selected.ID))
        {
          enumValue.Value = ((int)Selected.ID);
          SubjectManager.Update();
        }
      }
      catch (System.Exception exception)
      {
        DebugSystem.Trace(exception.ToString());
      }
    }
  }
}
