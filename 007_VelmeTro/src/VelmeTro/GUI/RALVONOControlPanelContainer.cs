/*
 * Stacks control panels vertically and lets each one float out into its own window and dock back.
 * When a child panel expands or collapses, the children below it shift by the height change: all
 * at once, or step by step while animating. With AutomaticCollapsing on, the lowest expanded
 * panels are collapsed until every visible child fits. Floating swaps the panel for a placeholder
 * at the same child index and shows it in a FloatingPanelForm, tracked by panel ID. Dragging that
 * form over its placeholder marks it dockable, and closing the form puts the panel back in the
 * placeholder's slot.
 */
namespace VelmeTro.GUI
{
 using System;
 using System.Drawing;
 using System.Windows.Forms;
 using System.Collections;
 using System.ComponentModel;
 using VelmeTro.SubControls;
 using VelmeTro.General;

 /// <summary>
 /// Represents the Alrinor controlpanelcontainer control
 /// </summary>
 /// <remarks>documented</remarks>
 [ToolboxItem(true)]
 [ToolboxBitmap(typeof(VelmeTro.GUI.RALVONOControlPanelContainer), "RALVONOControlPanelContainer.bmp")]
 public class RALVONOControlPanelContainer : Panel
 {
  private bool		m_bAutomaticCollapsing;
  /// <summary>
  /// Floating forms keyed by panel ID; an entry exists only while that panel is floating.
  /// </summary>
  private Hashtable m_ListOfFloatingPanels;

	/// <summary>
 /// Represents the RALVONOControlPanelContainer class,
 /// manages and arranges the RALVONOControlPanel
 /// 
	/// </summary>
	/// <remarks>documented</remarks>
	public RALVONOControlPanelContainer ()
	{
   m_ListOfFloatingPanels = new System.Collections.Hashtable();
   // Wiring through ControlAdded/ControlRemoved means panels added or removed at any time,
   // including the placeholders swapped in here, get their handlers attached and detached.
   this.ControlAdded += new ControlEventHandler (this.RALVONOControlPanelContainer_ControlAdded);
	 this.ControlRemoved += new ControlEventHandler (this.RALVONOControlPanelContainer_ControlRemoved);
   this.Font = FontHelper.GetUnivers57Font (8, FontStyle.Regular);
	}

	[Category("Container")]
  [Browsable(true)]
	[Description("With AutomaticCollapsing, the container tries to collapse unvisible control panels.")]
	[DefaultValue("")]
	public bool AutomaticCollapsing
	{
    get{return m_bAutomaticCollapsing;}
    set{m_bAutomaticCollapsing = value;}
	}

	private void RALVONOControlPanelContainer_ControlAdded (object sender, ControlEventArgs e)
	{
   if (e.Control is LMSControlPanel)
   {
    LMSControlPanel panel = (LMSControlPanel)e.Control;
    panel.AnimationChanged += new EventHandler(this.panel_AnimationChanged);
    panel.ExtendedChanged += new EventHandler(this.panel_ExtendedChanged);
    panel.StartFloating += new EventHandler(this.panel_StartFloating);
    panel.ExpandFinished += new EventHandler(this.panel_ExpandFinished);
    // Only placeholders get the double-click handler; double-clicking one closes its floating
    // form, which docks the panel back.
    if (panel is PanelPlaceHolder)
    {
     panel.DoubleClick +=new EventHandler(this.panel_DoubleClick);
    }
   }
	}

	private void RALVONOControlPanelContainer_ControlRemoved (object sender, ControlEventArgs e)
	{
   if (e.Control is LMSControlPanel)
   {
    LMSControlPanel panel = (LMSControlPanel)e.Control;
    // Removing a freshly created delegate works because delegates compare equal by target and
    // method.
    panel.AnimationChanged -= new EventHandler(this.panel_AnimationChanged);
    panel.ExtendedChanged -= new EventHandler(this.panel_ExtendedChanged);
    panel.StartFloating -= new EventHandler(this.panel_StartFloating);
    panel.ExpandFinished -= new EventHandler(this.panel_ExpandFinished);
    if (panel is PanelPlaceHolder)
    {
     panel.DoubleClick -=new EventHandler(this.panel_DoubleClick);
    }
   }
	}

	private void panel_ExtendedChanged (object sender, EventArgs e)
	{
   LMSControlPanel panel = (LMSControlPanel)sender;
   // With animation active, panel_AnimationChanged moves the siblings in steps instead, so this
   // handler does nothing then.
   if (!LMSControlPanel.AllowAnnimation || !panel.Animation)
   {
    LMSControlPanel.ExtendedChangedArgs args = (LMSControlPanel.ExtendedChangedArgs) e;
    int nHeight = 0;
    if (args.IsExtended)
    {
     // Example: ExtendedHeight 200 and SmallHeight 30 gives +170 when extending and -170 when
     // collapsing.
     nHeight = args.ExtendedHeight - args.SmallHeight;
    }
    else
    {
     nHeight = args.SmallHeight - args.ExtendedHeight;
    }
    this.MoveControls ((Control)sender, nHeight);
   }
	}

	private void panel_AnimationChanged (object sender, EventArgs e)
	{
   LMSControlPanel.AnimationArgs args = (LMSControlPanel.AnimationArgs) e;
   this.MoveControls ((Control)sender, args.DifferenceHeight);
	}

	private void panel_ExpandFinished (object sender, EventArgs e)
	{
   // Once a panel finishes expanding, other panels may be collapsed to make the stack fit.
   this.UpdateAutoCollapsing((Control)sender);
	}

	private void panel_StartFloating (object sender, EventArgs e)
	{
   LMSControlPanel panel = (LMSControlPanel)sender;
   //Save locations and sizes for controls
   System.Collections.ArrayList locations = new System.Collections.ArrayList();
   System.Collections.ArrayList sizes = new System.Collections.ArrayList();
   // Child locations and sizes are saved, because moving the panel between parents can re-lay them
   // out. They are restored by position in panel.Controls, so that order must not change in
   // between.
   foreach (Control c in panel.Controls)
   {
    Point pLoca = c.Location;
    Size sSize = c.Size;
    locations.Add(pLoca);
    sizes.Add(sSize);
   }

   panel.FloatingState = true;
   // Must run before the panel goes into the form, since AddPlaceHolder reads the panel's child
   // index and removes it from this container.
   this.AddPlaceHolder (panel);
   FloatingPanelForm form = new FloatingPanelForm ();
   form.ShowInTaskbar = panel.ShowInTaskbar;
   form.TopMost = panel.TopMost;
   form.MdiParent = panel.MdiParent;
   form.Capture = true;
   form.Location = this.PointToScreen(panel.Location);
   form.Size = panel.Size;
   // Doubled while floating and halved again in DockFloatingPanel.
   panel.Steps = panel.Steps*2;
   form.ControlPanel = panel;
   // Hashtable.Add throws ArgumentException if this ID is already floating.
   this.m_ListOfFloatingPanels.Add(panel.ID, form);

   form.Closing += new System.ComponentModel.CancelEventHandler (this.form_Closing);
   form.Move += new EventHandler (this.form_Move);
   form.MouseUp += new MouseEventHandler (this.form_MouseUp);
   panel.TextChanged += new EventHandler (this.panel_TextChanged);

   //Restore locations and sizes for controls
   int i = 0;
   foreach (Control c in panel.Controls)
   {
    Point pLoca = (Point)locations[i];
    Size sSize = (Size)sizes[i];

    c.Location = pLoca;
    c.Size = sSize;
    i++;
   }

   form.Show ();
   form.HideShadow();
   form.Invalidate();
   form.Update();
   
   panel.FloatingForm = form;
	}
	
	/// <summary>
	/// Runs on every close: user close, release over the placeholder, or double-click on the
	/// placeholder.
	/// </summary>
	private void form_Closing (object sender, CancelEventArgs e)
	{
   if (sender is FloatingPanelForm)
   {
    FloatingPanelForm form = (FloatingPanelForm)sender;
    LMSControlPanel panel = form.ControlPanel;

    form.Closing -= new System.ComponentModel.CancelEventHandler (this.form_Closing);
    form.Move -= new EventHandler (this.form_Move);
    form.MouseUp -= new MouseEventHandler (this.form_MouseUp);
    this.DockFloatingPanel(panel);
    this.m_ListOfFloatingPanels.Remove(panel.ID);
   }
	}

	private void form_Move (object sender, EventArgs e)
	{
   if (sender is FloatingPanelForm)
   {
    FloatingPanelForm form = (FloatingPanelForm)sender;
    LMSControlPanel panel = form.ControlPanel;
    foreach (Control c in this.Controls)
    {
     if (c is PanelPlaceHolder)
     {
      PanelPlaceHolder ph = (PanelPlaceHolder)c;
      // The form's top-left, converted to this container's client coordinates, decides docking.
      // Only the matching placeholder that contains that point is highlighted and dockable; every
      // other placeholder is reset.
      Rectangle rectFormClient = this.RectangleToClient(form.Bounds);

      if ((ph.ID == panel.ID) && (ph.Bounds.Contains(rectFormClient.Location)))
      {
       ph.BackColor = LMSColor.B08;
       ph.IsDockable = true;
      }
      else
      {
       ph.BackColor = LMSColor.B04;
       ph.IsDockable = false;
      }
     }
    }
   }
	}

	private void form_MouseUp (object sender, MouseEventArgs e)
	{
   if (sender is FloatingPanelForm)
   {
    FloatingPanelForm form = (FloatingPanelForm)sender;
    LMSControlPanel panel = form.ControlPanel;
    foreach (Control c in this.Controls)
    {
     if (c is PanelPlaceHolder)
     {
      PanelPlaceHolder ph = (PanelPlaceHolder)c;

      if (ph.ID == panel.ID)
      {
       // If the form is released away from its placeholder, a collapsible, uncollapsed placeholder
       // is collapsed so the empty slot takes little space. If it is released over the
       // placeholder, Close triggers form_Closing, which docks the panel.
       if (!ph.IsDockable && ph.PanelStyle == ControlPanelStyle.Collapsible && ph.PanelState != ControlPanelState.Collapsed)
       {
        form.ShowShadow ();
        ph.Collapse ();
        break;
       }
       else if (ph.IsDockable)
       {
        form.Close ();
        break;
       }
      }
     }
    }
   }
	}

	private void panel_DoubleClick (object sender, EventArgs e)
	{
   LMSControlPanel panel = (LMSControlPanel)sender;
   if (m_ListOfFloatingPanels.ContainsKey (panel.ID))
   {
    FloatingPanelForm form = (FloatingPanelForm)m_ListOfFloatingPanels[panel.ID];
    form.Close ();
  }
	}

	private void panel_TextChanged (object sender, EventArgs e)
	{
   LMSControlPanel panel = (LMSControlPanel)sender;
   foreach (Control c in this.Controls)
   {
    if (c is PanelPlaceHolder)
    {
     PanelPlaceHolder ph = (PanelPlaceHolder)c;
     if (ph.ID == panel.ID)
     {
      // Keeps the placeholder caption in step with the floating panel's text.
      ph.Text = panel.Text;
     }
    }
   }
	}

	private void MoveControls (Control sender, int nDifference)
	{
   foreach (Control c in this.Controls)
   {
    if (c != sender)
    {
     // Only controls at or below the sender's top move, and only if their new top is at or past
     // the sender's bottom. Example: sender at Y 10, height 200 (bottom 210); a control at Y 40
     // with difference 170 moves to 210, and one whose new top would fall inside the sender stays
     // put.
     if ( c.Location.Y >= sender.Location.Y)
     {
      if (c.Location.Y + nDifference >= (sender.Location.Y + sender.Size.Height))
      {
       c.Location = new Point(c.Location.X, c.Location.Y + nDifference);
      }
     }
    }
   }
	}

	public void UpdateAutoCollapsing (Control sender)
	{
   if (m_bAutomaticCollapsing)
   {
    // Collapses one panel per pass until CheckLocations succeeds. Capping the passes at the child
    // count ends the loop when nothing more can be collapsed.
    for (int i = 0; !this.CheckLocations() && i < this.Controls.Count; i++)
    {
     this.DoAutomaticCollapsing (sender);
    }
   }
	}

	private void DoAutomaticCollapsing (Control sender)
	{
   ArrayList panels = new ArrayList();
   foreach (Control c in this.Controls)
   {
    // The sender is excluded, so the panel that just expanded is never the one collapsed.
    if (c is LMSControlPanel && c != sender)
    {
     LMSControlPanel panel = (LMSControlPanel)c;
     if (panel.PanelStyle == ControlPanelStyle.Collapsible && panel.PanelState == ControlPanelState.Expanded && panel.Visible == true)
     {
       panels.Add(panel);
     }
    }
   }
   
   LMSControlPanel pLargest = null;
   int nLargestLower = 0;
   foreach(LMSControlPanel panel in panels)
   {
    // The strict comparison keeps the earliest panel in Controls order on a tie, and a panel whose
    // Bottom is 0 or less is never chosen.
    if (panel.Bottom > nLargestLower)
    {
     nLargestLower = panel.Bottom;
     pLargest = panel;
    }
   }

   if (pLargest != null)
   {
     pLargest.PanelState = ControlPanelState.Collapsed;
   }
	}

	/// <summary>
	/// False as soon as any visible child's Bottom exceeds the client height, i.e. the stack
	/// overflows the container.
	/// </summary>
	protected bool CheckLocations ()
	{
   foreach (Control c in this.Controls)
   {
    if (c.Visible == true)
    {
     // Compares child Bottom against this container's client height, both in client
     // coordinates.
     if (c.Bottom > this.ClientSize.Height)
      return false;
    }
   }
   return true;
	}

	/// <summary>
	/// False if any visible child's top-left lies inside another child's bounds, whether or not
	/// that other child is visible.
	/// </summary>
	protected bool CheckContainsLocation ()
	{
   foreach (Control c in this.Controls)
   {
    if (c.Visible == true)
    {
     foreach (Control c2 in this.Controls)
     {
      if (c2 != c)
      {
       if (c2.Bounds.Contains(c.Location))
        return false;
      }
     }
    }
   }
   return true;
	}

	protected void AddPlaceHolder (LMSControlPanel panel)
	{
   PanelPlaceHolder placeholder = new PanelPlaceHolder(panel.ID);
   placeholder.PanelStyle = panel.PanelStyle;
   placeholder.ExtendedHeight = panel.ExtendedHeight;
   placeholder.PanelState = panel.PanelState;
   placeholder.Location = panel.Location;
   placeholder.Size = panel.Size;
   placeholder.Text = panel.Text;
   placeholder.Animation = panel.Animation;
   placeholder.Steps = panel.Steps;

   // The placeholder takes the panel's child index so the stacking and layout order stays
   // unchanged.
   int index = this.Controls.GetChildIndex(panel);

   this.Controls.Remove (panel);
   this.Controls.Add (placeholder);
   this.Controls.SetChildIndex (placeholder, index);
	}

	private void DockFloatingPanel (LMSControlPanel panel)
	{
   //Save locations and sizes for controls
   System.Collections.ArrayList locations = new System.Collections.ArrayList();
   System.Collections.ArrayList sizes = new System.Collections.ArrayList();
   foreach (Control c in panel.Controls)
   {
    Point pLoca = c.Location;
    Size sSize = c.Size;
    locations.Add(pLoca);
    sizes.Add(sSize);
   }
   bool bFound = false;
   PanelPlaceHolder pPlaceHolder = null;
   foreach (Control c in this.Controls)
   {
    if (c is PanelPlaceHolder)
    {
     PanelPlaceHolder ph = (PanelPlaceHolder)c;
     if (ph.ID == panel.ID)
     {
      bFound = true;
      pPlaceHolder = ph;
      if (panel.PanelState == ControlPanelState.Expanded)
      {
       pPlaceHolder.PanelState = ControlPanelState.Expanded;
      }
      // Clearing Dock lets the explicit Location and Size from the placeholder take effect.
      panel.Dock = DockStyle.None;
      panel.FloatingState = false;
      panel.Location = pPlaceHolder.Location;
      panel.Size = pPlaceHolder.Size;
      break;
     }
    }
   }

   if (bFound && pPlaceHolder != null)
   {
    // The panel re-enters at the placeholder's index, and the placeholder is disposed, since it is
    // no longer in use once removed.
    int index = this.Controls.GetChildIndex(pPlaceHolder);
    this.Controls.Remove (pPlaceHolder);
    pPlaceHolder.Dispose();
    panel.Steps = panel.Steps/2;
    this.Controls.Add (panel);
    this.Controls.SetChildIndex (panel, index);

    //Restore locations and sizes for controls
    int i = 0;
    foreach (Control c in panel.Controls)
    {
     Point pLoca = (Point)locations[i];
     Size sSize = (Size)sizes[i];

     c.Location = pLoca;
     c.Size = sSize;
     i++;
    }
   }

	}
 }
}
