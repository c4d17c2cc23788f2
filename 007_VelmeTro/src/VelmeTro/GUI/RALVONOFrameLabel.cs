/*
 * Draws a group-box style frame with rounded corners and its caption cut into the top edge, using
 * its own text and context-menu storage. Several inherited properties are hidden and fixed to
 * constant values.
 */
namespace VelmeTro.GUI
{
 using System;
 using System.Drawing;
 using System.Drawing.Text;
 using System.Windows.Forms;
 using System.ComponentModel;
 using VelmeTro.Drawing;
 using VelmeTro.General;

 public class RALVONOFrameLabel : RALVONOPanel
 {
  private string				m_Text;
  private RALVONOContextMenu		m_ContextMenu;

	public RALVONOFrameLabel ()
	{
   this.ResizeRedraw = true;
   this.SetStyle (ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
   this.SetStyle (ControlStyles.SupportsTransparentBackColor, true);
   this.Font = FontHelper.GetUnivers57Font (8, FontStyle.Regular);
	}

	protected override void OnPaint (PaintEventArgs e)
	{
   base.OnPaint(e);

   Graphics g = e.Graphics;

   Color cPen = this.ForeColor;
   // A disabled label draws both frame and caption in one fixed colour.
   if (!this.Enabled) 
     cPen = LMSColor.T_11;

   Brush bBack	= new SolidBrush(this.BackColor);
   Brush bFont	= new SolidBrush(cPen);
   
   SizeF szText = g.MeasureString(Text, this.Font);
   Point point = new Point(5+5, 0+5);

   // The frame's top edge runs through the caption a third of the text height below its top.
   // Example: text height 15 gives 5 + 5 = 10.
   int nFrameTop = point.Y + Convert.ToInt32(szText.Height/3.0);
   Rectangle rcFrame = new Rectangle(this.ClientRectangle.X+1, nFrameTop, this.ClientRectangle.Width-3, this.ClientRectangle.Height-nFrameTop-2);

   Draw.RoundedRectangle(g, cPen, rcFrame, new Size(2,2));

   // Filling the caption area after drawing the frame erases the frame line behind the text.
   g.FillRectangle(bBack, point.X, point.Y, Convert.ToInt32(szText.Width+5.0), Convert.ToInt32(szText.Height+5.0));
   // The caption is truncated to the width from the text start (X 12) to the right edge.
   string strText = StringHelpers.TruncateString(Text, this.ClientRectangle.Right - (point.X+2), g, this.Font);
   g.TextRenderingHint = ResourceObjects.Instance.TextRenderingHint;
   g.DrawString(strText, Font, bFont, point.X+2, point.Y-2);

   bBack.Dispose();
   bFont.Dispose();
	}

	protected override void OnMouseUp (MouseEventArgs e)
	{
   base.OnMouseUp (e);
   // Only a right-click opens the menu, at the click point, and only when a RALVONOContextMenu is
   // set.
   if (e.Button == MouseButtons.Right)
   {
    if (m_ContextMenu != null)
    {
     m_ContextMenu.Show (this, new Point(e.X, e.Y));
    }
   }
	}

	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[Browsable(false)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public new ContextMenu ContextMenu 
	{
	 // Hidden and fixed; right-click menus go through RALVONOContextMenu instead.
	 get { return null; }
	}

	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[Browsable(false)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public new BorderStyle BorderStyle
	{
	 // These get-only members hide the base properties only when reached through this type; code
	 // using a base-typed reference still sees the inherited properties.
	 get{return BorderStyle.None;}
	}

	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[Browsable(false)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public new bool AllowDrop
	{
	 get{return false;}
	}

	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[Browsable(false)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public new bool TabStop
	{
	 get {return false;}
	}

	#region Common properties with standard behaviors
	/// <summary>
	/// Gets or sets the text contained in the control.
	/// </summary>
	[DefaultValue("")]
	[Browsable(true)]
	[Description("The text contained in the control.")]
	[Category("Appearance")]
	public override string Text 
	{
	 get{return m_Text;}
	 set 
	 {
	  m_Text = value;
	  if (m_Text == null) 
	  {
	   // Null becomes empty so OnPaint always measures and draws a string.
	   m_Text = string.Empty;
	  }
	  this.Invalidate();
	  // Update after Invalidate repaints at once instead of waiting for the next paint message.
	  this.Update();
	 }
	}

	[DefaultValue("")]
	[Category("Behavior")]
	[Description("Gets or sets the RALVONOContextMenu associated with the control.")]
	[Browsable(false)]
	public new RALVONOContextMenu RALVONOContextMenu
	{
	 get{return m_ContextMenu;}
	 set{m_ContextMenu=value;}
	}

	/// <summary>
	/// The same menu as RALVONOContextMenu, under the library's second prefix.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public new RALVONOContextMenu LMSContextMenu
	{
		get { return RALVONOContextMenu; }
		set { RALVONOContextMenu = value; }
	}
	#endregion

 }
}
