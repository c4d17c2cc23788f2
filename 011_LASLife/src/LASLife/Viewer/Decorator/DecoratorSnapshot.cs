/*
 * Adds a context menu item to snapshot-capable viewer controls that stores the viewer's current
 * bitmap as a new image. The image becomes a child of the selected experiment or collection, or
 * else of the selected element's parent. The new image gets a numbered name that does not clash
 * with existing children.
 */
using VelmeTro.GUI;
using CommonDataStructures;
using TaldeVel;
using Forms = System.Windows.Forms;
using Draw = System.Drawing;
using System.Collections;
using System.Drawing;
using System;
using System.Windows.Forms;
using SoftwarePatterns;
using GUISubject;

namespace LASLife.Viewer.Decorator
{
  public class DecoratorSnapshot : BDecorator
  {
    string m_Text = string.Empty;
    public DecoratorSnapshot(Control associatedControl, string text) : base(associatedControl)
    {
      m_Text = text;
    }

    public override void FillContextMenu(RALVONOContextMenu contextMenu)
    {
      if (m_AssociatedControl is IViewerSnapshootable)
      {
        VelmeTro.SubControls.MenuCommand mc2 = new VelmeTro.SubControls.MenuCommand();
        mc2.Text = m_Text;
        mc2.Click += new EventHandler(mcSnapshot_Click);
        contextMenu.MenuCommands.Add(mc2);
      }
    }

    private void mcSnapshot_Click(object sender, EventArgs e)
    {
      int ID = ExpTreeSubjectNode.Instance.SelectedElementID.Get();
      TaldeVel.DMObject image = DataManager.GetElement(ID);
      if (image != null)
      {
        // The name is built from the selected element, before any move to its parent.
        string baseName = image.Name + m_Text;
        if (!(image is TaldeVel.DMExperiment || image is TaldeVel.DMCollection))
          image = image.GetParentElement();

        ArrayList children = image.GetChildren();
        // Numbering starts at 1 and counts existing children whose name contains the base name.
        // For example, "ImgSnap" with two matching children becomes "ImgSnap3".
        int imageCount = 1;
        foreach (TaldeVel.DMObject child in children)
        {
          if (child.Name.Contains(baseName))
            imageCount++;
        }

        baseName += imageCount.ToString();

        Bitmap newSnapshot = (m_AssociatedControl as IViewerSnapshootable).Snapshot();
        TaldeVel.DMObject newImage = TaldeVel.DMImage.CreateNewImage(baseName, baseName, newSnapshot);
        // The child is added only when image creation returned an object.
        if (newImage != null)
          image.AddChild(newImage);
      }
    }
  }
}
