/*
 * Adds a context menu item to snapshot-capable viewer controls that opens an aspect-ratio dialog
 * bound to the shared ortho-ratio entry. After the dialog closes, the control is repainted on OK
 * and then told to refresh its aspect ratio as a ViewerOrthoSlicer.
 */
using LASLife.Forms;
using VelmeTro.GUI;
using CommonDataStructures;
using TaldeVel;
using Forms = System.Windows.Forms;
using Draw = System.Drawing;
using System.Drawing;
using System;
using System.Windows.Forms;
using SoftwarePatterns;

namespace LASLife.Viewer.Decorator
{
  public class DecoratorAspectRatio : BDecorator
  {
    string m_Text = string.Empty;
    private ITSubjectEntry<double> m_orthoRatio;

    public DecoratorAspectRatio(Control associatedControl, ITSubjectEntry<double> orthoRatio, string text)
      : base(associatedControl)
    {
      m_Text = text;
      m_orthoRatio = orthoRatio;
    }

    public override void FillContextMenu(RALVONOContextMenu contextMenu)
    {
      if (m_AssociatedControl is IViewerSnapshootable)
      {
        VelmeTro.SubControls.MenuCommand mc2 = new VelmeTro.SubControls.MenuCommand();
        mc2.Text = m_Text;
        mc2.Click += new EventHandler(mcAspectRatio_Click);
        contextMenu.MenuCommands.Add(mc2);
      }
    }

    private void mcAspectRatio_Click(object sender, EventArgs e)
    {
      FormAspectRatio formAspectRatio = new FormAspectRatio(m_orthoRatio);
      if (sender is VelmeTro.SubControls.MenuCommand)
      {
        // Places the dialog at one quarter of the control's right and bottom edges, converted to
        // screen coordinates.
        System.Drawing.Point point = new System.Drawing.Point(m_AssociatedControl.Right / 4, m_AssociatedControl.Bottom / 4);
        formAspectRatio.Location = m_AssociatedControl.PointToScreen(point);
        if (formAspectRatio.ShowDialog() == DialogResult.OK)
        {
          m_AssociatedControl.Invalidate();
          m_AssociatedControl.Update();
        }
      }
      (m_AssociatedControl as ViewerOrthoSlicer).UpdateAspectRatio();
    }

  }


}
