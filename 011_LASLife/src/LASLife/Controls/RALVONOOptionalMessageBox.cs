/*
 * Shows a message box through the VelmeTro ShowOptional call and keeps that call's optional flag
 * in a subject entry. Each overload reads the entry and passes the flag by reference so the dialog
 * can change it. It then writes the value back, calls SubjectManager.Update and returns the
 * dialog's result. The overloads differ only in which owner, caption, button, icon and
 * default-button arguments they forward. The last overload keeps the flag in an integer entry
 * instead of a boolean one.
 */
using System;
using System.Windows.Forms;
using SoftwarePatterns;

namespace LASLife.Controls
{
  /// <summary>
  /// Has no instance state; the public constructor does nothing, and all work happens in the static
  /// Show overloads.
  /// </summary>
  public class RALVONOOptionalMessageBox
  {
    public RALVONOOptionalMessageBox()
    {
    }

    public static DialogResult Show(
      ITSubjectEntry<bool> entry,
      string text)
    {
      // The unboxing cast needs the entry to hold a boxed bool; a null or a value of another type
      // throws here, before any dialog appears.
      bool optionalFlag = (bool) entry.Get();
      DialogResult dialogResult = VelmeTro.GUI.RALVONOMessageBox.ShowOptional(text, ref optionalFlag);
      // The flag is written back whether or not the dialog changed it, so the entry always ends up
      // holding the dialog's final value.
      entry.Set((object) optionalFlag);
      // Update runs after Set, so the new flag value is published before the result is returned;
      // every overload below repeats this read, show, write and update order.
      SubjectManager.Update();
      return dialogResult;
    }

    public static DialogResult Show(
      ITSubjectEntry<bool> entry,
      Form owner,
      string text)
    {
      bool optionalFlag = (bool) entry.Get();
      DialogResult dialogResult = VelmeTro.GUI.RALVONOMessageBox.ShowOptional(owner, text, ref optionalFlag);
      entry.Set((object) optionalFlag);
      SubjectManager.Update();
      return dialogResult;
    }

    public static DialogResult Show(
      ITSubjectEntry<bool> entry,
      string text,
      string caption)
    {
      bool optionalFlag = (bool) entry.Get();
      DialogResult dialogResult = VelmeTro.GUI.RALVONOMessageBox.ShowOptional(text, caption, ref optionalFlag);
      entry.Set((object) optionalFlag);
      SubjectManager.Update();
      return dialogResult;
    }

    public static DialogResult Show(
      ITSubjectEntry<bool> entry,
      Form owner,
      string text,
      string caption)
    {
      bool optionalFlag = (bool) entry.Get();
      DialogResult dialogResult = VelmeTro.GUI.RALVONOMessageBox.ShowOptional(owner, text, caption, ref optionalFlag);
      entry.Set((object) optionalFlag);
      SubjectManager.Update();
      return dialogResult;
    }

    public static DialogResult Show(
      ITSubjectEntry<bool> entry,
      string text,
      string caption,
      MessageBoxButtons MessageBoxButtonStyle)
    {
      bool optionalFlag = (bool) entry.Get();
      DialogResult dialogResult = VelmeTro.GUI.RALVONOMessageBox.ShowOptional(text, caption, MessageBoxButtonStyle, ref optionalFlag);
      entry.Set((object) optionalFlag);
      SubjectManager.Update();
      return dialogResult;
    }

    public static DialogResult Show(
      ITSubjectEntry<bool> entry,
      Form owner,
      string text,
      string caption,
      MessageBoxButtons MessageBoxButtonStyle)
    {
      bool optionalFlag = (bool) entry.Get();
      DialogResult dialogResult = VelmeTro.GUI.RALVONOMessageBox.ShowOptional(owner, text, caption, MessageBoxButtonStyle, ref optionalFlag);
      entry.Set((object) optionalFlag);
      SubjectManager.Update();
      return dialogResult;
    }

    public static DialogResult Show(
      ITSubjectEntry<bool> entry,
      string text,
      string caption,
      MessageBoxButtons MessageBoxButtonStyle,
      MessageBoxIcon MessageBoxIconStyle)
    {
      bool optionalFlag = (bool) entry.Get();
      DialogResult dialogResult = VelmeTro.GUI.RALVONOMessageBox.ShowOptional(text, caption, MessageBoxButtonStyle, MessageBoxIconStyle, ref optionalFlag);
      entry.Set((object) optionalFlag);
      SubjectManager.Update();
      return dialogResult;
    }

    public static DialogResult Show(
      ITSubjectEntry<bool> entry,
      Form owner,
      string text,
      string caption,
      MessageBoxButtons MessageBoxButtonStyle,
      MessageBoxIcon MessageBoxIconStyle)
    {
      bool optionalFlag = (bool) entry.Get();
      DialogResult dialogResult = VelmeTro.GUI.RALVONOMessageBox.ShowOptional(owner, text, caption, MessageBoxButtonStyle, MessageBoxIconStyle, ref optionalFlag);
      entry.Set((object) optionalFlag);
      SubjectManager.Update();
      return dialogResult;
    }

    public static DialogResult Show(
      ITSubjectEntry<bool> entry,
      string text,
      string caption,
      MessageBoxButtons MessageBoxButtonStyle,
      MessageBoxIcon MessageBoxIconStyle,
      MessageBoxDefaultButton MessageBoxDefaultButtonStyle)
    {
      bool optionalFlag = (bool) entry.Get();
      DialogResult dialogResult = VelmeTro.GUI.RALVONOMessageBox.ShowOptional(text, caption, MessageBoxButtonStyle, MessageBoxIconStyle, MessageBoxDefaultButtonStyle, ref optionalFlag);
      entry.Set((object) optionalFlag);
      SubjectManager.Update();
      return dialogResult;
    }

    public static DialogResult Show(
      ITSubjectEntry<int> entry,
      Form owner,
      string text,
      string caption,
      MessageBoxButtons MessageBoxButtonStyle,
      MessageBoxIcon MessageBoxIconStyle,
      MessageBoxDefaultButton MessageBoxDefaultButtonStyle)
    {
      // Any nonzero stored value counts as set, so a stored 5 gives true; Convert.ToInt32 turns a
      // null entry value into 0, so null reads as false.
      bool optionalFlag = Convert.ToInt32(entry.Get()) != 0;
      DialogResult dialogResult = VelmeTro.GUI.RALVONOMessageBox.ShowOptional(owner, text, caption, MessageBoxButtonStyle, MessageBoxIconStyle, MessageBoxDefaultButtonStyle, ref optionalFlag);
      // Only 1 or 0 is stored back, so a stored 5 that the dialog leaves set becomes 1 after this
      // call.
      entry.Set((object) (optionalFlag ? 1 : 0));
      SubjectManager.Update();
      return dialogResult;
    }
  }
}
