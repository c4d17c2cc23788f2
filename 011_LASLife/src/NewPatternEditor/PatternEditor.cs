/*
 * Draws a horizontal strip of records as equal-width cells, each with optional trigger labels
 * above it, and brackets over the record index ranges held by loops, then turns mouse input into
 * selection, shift-range selection, loop selection and drag-and-drop of one selected record.
 * OnPaint is where each Record gets its bounds: Record.Draw stores the rectangle in _Rect, and
 * every mouse handler hit-tests against those stored rectangles, so hit tests reflect the last
 * paint. A drag starts in OnMouseDown, follows the cursor in OnMouseMove and ends in OnMouseUp,
 * with _RectDraggedRecord and _DropIndex shared across the three. Outcomes reach the owner through
 * the RecordClick, RecordDrop, RecordMouseUp and LoopMouseUp events.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SoftwarePatterns;

using VelmeTro.General;
using VelmeTro.GUI;

namespace NewPatternEditor
{
  public class PatternEditor:Control
  {
    /// <summary>
    /// One cell of the strip: its caption, up to three trigger labels, ids and display flags;
    /// Selected and MouseOver are set by the editor's mouse handlers, while Running only switches
    /// Draw to the active fill.
    /// </summary>
    public class Record
    {
      public string Text;
      public string LeftTriggerLabel;
      public string CenterTriggerLabel;
      public string RightTriggerLabel;

      public uint ElementID { get; set; }
      public uint BlockID { get; set; }

      public string ToolTipText;

      public bool IsAutoFocusOnStart { get; set; }
      public bool IsLinked { get; set; }
      public bool Running { get; set; }
      public bool Selected { get; set; }
      public bool MouseOver { get; set; }
      private Font _FontLinked = new Font("Arial", 6);
      private StringFormat _StringFormat = new StringFormat();

      /// <summary>
      /// Bounds from the latest Draw call; empty until the first paint, and read by the editor's
      /// hit tests, trigger labels, loop brackets and drop marker.
      /// </summary>
      internal Rectangle _Rect;

      private PatternEditor _PatternEditor;

      /// <summary>
      /// Internal, so records come from AddRecord, which also sets Text and appends them.
      /// </summary>
      internal Record(PatternEditor PatternEditor)
      {
        _PatternEditor = PatternEditor;

        IsAutoFocusOnStart = false;
        IsLinked = false;

        ElementID = 0;
        BlockID = 0;

        Selected = false;
        LeftTriggerLabel = "";
        CenterTriggerLabel = "";
        RightTriggerLabel = "";
        MouseOver = false;
      }

      /// <summary>
      /// Stores r as the hit-test rectangle, then paints either the new-style panel or, in the old
      /// style, a black cell (brush b while Running) with a white frame; the caption uses the
      /// caller's format and turns black while Running.
      /// </summary>
      public void Draw(ref BufferedGraphics g, ref Rectangle r, ref Font f, ref Brush b, ref StringFormat sf)
      {
        g.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
        _Rect = r;

        if (GUIRender.NewStyle)
        {
          GUIRender.RALVONOPaintPanel(g.Graphics, r, true, Selected, MouseOver);
        }
        else
        {
          g.Graphics.FillRectangle(Running ? b : Brushes.Black, _Rect);
          g.Graphics.DrawRectangle(Pens.White, _Rect);
        }
        g.Graphics.DrawString(Text, f, Running ? Brushes.Black : Brushes.White, _Rect, sf);

        // Linked records get the focus icon too, so IsLinked alone shows both icon and label.
        if (this.IsAutoFocusOnStart || IsLinked)
        {
          DrawBestFocusIcon(ref g); 
        }

        if (IsLinked)
        {
          // Shifted 18 px right so the label starts past the icon, which covers Left+4 to Left+14.
          Rectangle linkedRect = _Rect;
          linkedRect.Offset(18, 0);

          using (SolidBrush linkedBrush = new SolidBrush(GUIRender.NewStyle ? LMSColor.TextColor : LMSColor.CoralRed))
          {
            g.Graphics.DrawString("Linked", _FontLinked, linkedBrush, linkedRect, _StringFormat);
          }
        }
      }

      /// <summary>
      /// Draws a white marker in the cell's top-left corner: with _Rect at (0,0) it is a 2 px stem
      /// at x 9 from y 2 to 5, a filled triangle from (5,5) and (13,5) down to (9,11), and
      /// one-pixel bars at y 11 and y 13.
      /// </summary>
      private void DrawBestFocusIcon(ref BufferedGraphics g)
      {
        Pen p = new Pen(Color.White);
        p.Width = 2;

        int iLeft = _Rect.Left + 4;
        int iRight = iLeft + 10;
        int iTop = _Rect.Top + 3;
        g.Graphics.DrawLine(p,
          new Point((iLeft + iRight) / 2, iTop - 1),
          new Point((iLeft + iRight) / 2, iTop + 2));        //Stiel auf der Spitze

        p.Width = 1;
        Point[] Pts = new Point[4];
        Pts[0] = new Point(iLeft + 1, iTop + 2);
        Pts[1] = new Point(iRight - 1, iTop + 2);
        Pts[2] = new Point((iLeft + 1 + iRight - 1) / 2, iTop + 8);
        Pts[3] = new Point(iLeft + 1, iTop + 2);

        g.Graphics.FillPolygon(Brushes.White, Pts);
        g.Graphics.DrawLine(p, new Point(iLeft + 1, iTop + 8), new Point(iRight - 1, iTop + 8));
        g.Graphics.DrawLine(p, new Point(iLeft + 1, iTop + 10), new Point(iRight - 1, iTop + 10));
      }
    }

    public class Loop
    {
      /// <summary>
      /// Both ends are inclusive, and painting and hit testing index _Records with them directly,
      /// so they must be valid for the current list.
      /// </summary>
      public int FirstRecordIndex; //Records[i] array indices
      public int LastRecordIndex;
      public int ExecutionCount;
      public bool LoopRunning { get; set; }
      public int RemainingLoopCount { get; set; }
      public int LoopCount { get; set; }
      public bool Selected;
    }

    public delegate void RecordClickDelegate();
    public event RecordClickDelegate RecordClick;

    public delegate void RecordDropDelegate(int BeforeIndex);
    public event RecordDropDelegate RecordDrop;
    public event MouseEventHandler RecordMouseUp;
    public event MouseEventHandler LoopMouseUp;

    /// <summary>
    /// Static, so it switches every editor at once. When false, OnMouseMove and OnMouseUp stop
    /// after the base call: no tooltips, hand cursor, drag selection or drag, and RecordMouseUp and
    /// LoopMouseUp are not raised.
    /// </summary>
    public static bool EnableDragDrop { get; set; }


    /// <summary>
    /// Vertical layout in pixels: trigger labels occupy y 15 to 28, records y 32 to 48, loop
    /// brackets run from y 12 down to 29, and the constructor's Height of 51 leaves room below the
    /// records.
    /// </summary>
    private const int _TriggerLabelTop = 15;
    private const int _TriggerLabelHeight = 13;

    private const int _RecordTop = 19 + 13;
    private const int _RecordHeight = 16;

    private const int _LoopTop = 12;
    private const int _LoopBottom = 29;

    /// <summary>
    /// Distance from the grab point to the dragged cell's left edge, so the outline keeps its place
    /// under the cursor while it moves.
    /// </summary>
    private int _DragStartRecordXOffset;

    private System.Windows.Forms.ToolTip m_ToolTip = new System.Windows.Forms.ToolTip();
    private Brush _BrushTriggerLabel = new SolidBrush(Color.FromArgb(150, LMSColor.SandYellow));
    private Pen _PenSelection = new Pen(Color.Brown, 3);
    private Pen _PenDragRecord = new Pen(Color.White, 2);
    private Pen _PenDropMarker = new Pen(Color.White, 5);
    private Pen _PenLoop = new Pen(Color.Black, 2);
    private Pen _PenLoopSelected = new Pen(Color.Brown, 3);
    private Brush _BrushActiveRecord = new SolidBrush(Color.FromArgb(150, 255, 150));
    private Font _Font = new Font("Arial", 8);
    private StringFormat _StringFormat = new StringFormat();
    /// <summary>
    /// Outline of the record being dragged. Cells are drawn at y 32, so copying a cell's rectangle
    /// here gives Y &gt; 0, which every handler reads as a drag in progress; OnMouseUp ends the
    /// drag by setting Y back to 0.
    /// </summary>
    Rectangle _RectDraggedRecord = new Rectangle();
    /// <summary>
    /// Index the dragged record would be dropped at, or -1 when there is no target.
    /// </summary>
    private int _DropIndex = -1;

    private List<Record> _Records = new List<Record>();
    public List<Record> Records { get { return _Records; } }

    private List<Loop> _Loops = new List<Loop>();
    public List<Loop> Loops { get { return _Loops; } }



    public PatternEditor()
    {
      _PenLoopSelected.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
      _PenDropMarker.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
      _StringFormat.Alignment = StringAlignment.Center;
      _StringFormat.LineAlignment = StringAlignment.Center;

      this.Height = 51;
    }

    /// <summary>
    /// Appends a new record; its bounds, and so its hit area, exist only after the next paint.
    /// </summary>
    public Record AddRecord(string Text)
    {
      Record r = new Record(this);
      r.Text = Text;
      this.Records.Add(r);
      return r;
    }

    private void ClearSelection()
    {
      foreach (Record r in _Records)
      {
        r.Selected = false;
      }

      foreach (Loop l in _Loops)
      {
        l.Selected = false;
      }
    }

    private void ClearMouseOver()
    {
      foreach (Record r in _Records)
      {
        r.MouseOver = false;
      }
    }

    public int RecordSelectionCount
    {
      get
      {
        int count = 0;

        foreach (Record r in _Records)
        {
          if (r.Selected)
          {
            count++;
          }
        }

        return count;
      }
    }

    /// <summary>
    /// Getter returns the lowest selected index or -1. Setter ignores values at or beyond Count,
    /// otherwise clears all record and loop selection and selects value only when it is not
    /// negative, so -1 deselects everything.
    /// </summary>
    public int SelectedIndex
    {
      get
      {
        for (int i = 0; i < _Records.Count; i++)
        {
          if (_Records[i].Selected)
          {
            return i;
          }
        }
        return -1;
      }
      set
      {
        if (value < _Records.Count)
        {
          ClearSelection();
          if (value >= 0)
          {
            _Records[value].Selected = true;
          }
        }
      }
    }

    public Record SelectedRecord()
    {
      for (int i = 0; i < _Records.Count; i++)
      {
        if (_Records[i].Selected)
        {
          return _Records[i];
        }
      }
      return null;
    }

    /// <summary>
    /// Takes focus, drops the last right-click mark, then handles at most one record under the
    /// cursor and afterwards at most one loop; Invalidate repaints the new selection.
    /// </summary>
    protected override void OnMouseDown(MouseEventArgs e)
    {
      Focus();
      base.OnMouseDown(e);

      ClearMouseOver();

      for (int i = 0; i < _Records.Count; i++)
      {
        if (_Records[i]._Rect.Contains(e.Location))
        {
          // OnMouseMove sets the hand cursor only over the centre of the sole selected record, so
          // a left press there starts a drag and leaves selection unchanged.
          if (e.Button == MouseButtons.Left && Cursor == Cursors.Hand)
          {
            _RectDraggedRecord = _Records[i]._Rect;
            _DragStartRecordXOffset = e.X - _RectDraggedRecord.X;
            break;
          }
          // Shift extends from the current SelectedIndex: with record 1 selected, shift-clicking 4
          // selects 2, 3 and then 4; with nothing selected (-1) it selects 0 through i.
          if (SelleZo.KeyboardInfo.GetKeyState(Keys.LShiftKey).IsPressed
              || SelleZo.KeyboardInfo.GetKeyState(Keys.RShiftKey).IsPressed)
          {
            //SHIFT wurde gedrückt!
            for (int iFromIndex = Math.Min(i, this.SelectedIndex) + 1; iFromIndex < Math.Max(i, this.SelectedIndex); iFromIndex++)
            {
              _Records[iFromIndex].Selected = true;
            }
            _Records[i].Selected = true;
          }
          else
          {
            if (e.Button == MouseButtons.Left)
            {
              ClearSelection();
              _Records[i].Selected = true;
              RecordClick();
            }
            // A right press on an unselected record marks it MouseOver for GetMouseOverRecord; on
            // a selected record nothing is marked, since ClearMouseOver ran above.
            if (e.Button == MouseButtons.Right)
            {
              if (!_Records[i].Selected)
              {
                _Records[i].MouseOver = true;
              }
            }
          }
          break;
        }
      }

      // A loop's hit area is y 7 to 26, from its first record's left edge to its last record's
      // right edge, so it lies above the record band.
      Rectangle RectDoubleClickLoop = new Rectangle();
      foreach (Loop l in _Loops)
      {
        RectDoubleClickLoop.X = _Records[l.FirstRecordIndex]._Rect.Left;
        RectDoubleClickLoop.Y = 7;
        RectDoubleClickLoop.Width = _Records[l.LastRecordIndex]._Rect.Right - _Records[l.FirstRecordIndex]._Rect.Left;
        RectDoubleClickLoop.Height = 20;

        if (RectDoubleClickLoop.Contains(e.Location))
        {
          ClearSelection();
          l.Selected = true;
          break;
        }
      }

      Invalidate();
    }



    /// <summary>
    /// While dragging, moves the outline and picks the drop target; otherwise shows the hovered
    /// record's tooltip, sets the hand cursor over the centre of a lone selected record, and with
    /// the left button held adds each unselected record passed over to the selection. Past the
    /// EnableDragDrop check, every path except the hand-cursor return ends by restoring the default
    /// cursor.
    /// </summary>
    protected override void OnMouseMove(MouseEventArgs e)
    {
      base.OnMouseMove(e);

      if (!EnableDragDrop) return;

      if (_RectDraggedRecord.Y > 0)
      {
        if (e.Button == MouseButtons.Left)
        {
          _RectDraggedRecord.X = e.X - _DragStartRecordXOffset;
          // Target is the first record whose right edge lies right of the cursor; past the last
          // record nothing matches and the previous _DropIndex stays.
          for (int i = 0; i < _Records.Count; i++)
          {
            if (_Records[i]._Rect.Right > e.X)
            {
              _DropIndex = i;
              break;
            }
          }
          this.Invalidate();
        }
      }
      else
      {
        foreach (Record r in _Records)
        {
          if (r._Rect.Contains(e.Location))
          {
            m_ToolTip.SetToolTip(this, r.ToolTipText);

            if (r.Selected)
            {
              // Hand cursor only within an eighth of the width of the centre: for a 100 px cell
              // (100/8 = 12) the cursor must be less than 12 px either side of x+50.
              if (r.Selected && RecordSelectionCount == 1
                  && Math.Abs(e.X - r._Rect.X - r._Rect.Width / 2)
                  < r._Rect.Width / 8)
              {
                Cursor = Cursors.Hand;

                return;
              }
            }
            else
            {
              if (e.Button == MouseButtons.Left)
              {
                r.Selected = true;
                this.Invalidate();
                break;
              }
            }
          }
        }
      }

      Cursor = Cursors.Default;
    }

    /// <summary>
    /// Ends a drag, or forwards the release as a loop or record event. Any exception, including one
    /// thrown by an event handler, is caught and written to a DebugTracer.
    /// </summary>
    protected override void OnMouseUp(MouseEventArgs e)
    {
      try
      {
        base.OnMouseUp(e);

        if (!EnableDragDrop) return;

        if (_RectDraggedRecord.Y > 0)
        {
          _RectDraggedRecord.Y = 0;
          // No records are moved here; RecordDrop only receives the target index, and a drop on
          // the selected record's own index just repaints.
          if (_DropIndex > -1 && _DropIndex != this.SelectedIndex) //Dropped AND something has been moved...
          {
            RecordDrop(_DropIndex);
          }
          else
          {
            this.Invalidate();
          }
          _DropIndex = -1;
        }
        else
        {
          // Releases above the record band (y < 32) count as loop releases and raise LoopMouseUp
          // only if a loop is selected; lower ones raise RecordMouseUp.
          if (e.Y < _RecordTop)
          {
            bool bSelected = false;
            foreach (Loop l in _Loops)
            {
              if (l.Selected)
              {
                bSelected = true;
                break;
              }
            }

            if (bSelected)
            {
              LoopMouseUp(this, e);
            }
          }
          else
          {
            RecordMouseUp(this, e);
          }
        }
      }
      catch (Exception ex)
      {
        DebugTracer dt = new DebugTracer();
        dt.Write(ex);
        dt.Trace();
      }
    }

    /// <summary>
    /// Returns the record last right-pressed while unselected, or null; the mark is cleared on the
    /// next mouse press.
    /// </summary>
    public Record GetMouseOverRecord()
    {
      foreach (Record r in _Records)
      {
        if (r.MouseOver)
        {
          return r;
        }
      }
      return null;
    }


    /// <summary>
    /// Boxes a label in the band y 15 to 28, sized to the measured text plus 3 px: Near sits 3 px
    /// from the cell's left edge, Far 4 px from its right, and Center is centred, so a 100 px cell
    /// with 40 px of text gives a 43 px box at Left + 28.
    /// </summary>
    private void DrawTriggerLabel(Record r, string sText, StringAlignment Align, Graphics gr)
    {
      int iLeft;
      int iWidth = (int)gr.MeasureString(sText, _Font).Width+3;
      switch (Align)
      {
        case StringAlignment.Near:
          iLeft = r._Rect.Left + 3;
          break;
        case StringAlignment.Center:
          iLeft = r._Rect.Left + (r._Rect.Width - iWidth) / 2;
          break;
        default:
          iLeft = r._Rect.Right - iWidth - 4;
          break;
      }

      Rectangle l = new Rectangle(iLeft, _TriggerLabelTop, iWidth, _TriggerLabelHeight);
      gr.FillRectangle(_BrushTriggerLabel, l);
      gr.DrawRectangle(Pens.Black, l);
      l.Offset(0, 1);
      l.Y -= 1;
      gr.DrawString(sText, _Font, Brushes.Black, l, _StringFormat);
    }

    /// <summary>
    /// Returns true as soon as any entry of _Loops, the given loop included, shares a record index
    /// with it, tested as each range starting no later than the other ends.
    /// </summary>
    private bool IsLoopOverlapped(Loop Loop)
    {
      int FirstIndex = Loop.FirstRecordIndex;
      int LastIndex = Loop.LastRecordIndex;

      foreach (Loop l in _Loops)
      {
        if (l.LastRecordIndex >= FirstIndex
            && l.FirstRecordIndex <= LastIndex)
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Left empty so no separate erase happens; OnPaint fills the whole control itself.
    /// </summary>
    protected override void OnPaintBackground(PaintEventArgs pevent)
    {
    }



    /// <summary>
    /// Paints off-screen into a BufferedGraphics made from CreateGraphics and shows it once with
    /// Render; a disabled control shows only the gray fill.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e)
    {
      LMSColor LMSColor = new LMSColor(Enabled);
      Graphics gr = this.CreateGraphics();
      BufferedGraphics g = BufferedGraphicsManager.Current.Allocate(gr, this.DisplayRectangle);
      g.Graphics.FillRectangle(new SolidBrush(LMSColor.GetAgateGray()), 0, 0, this.Width, this.Height);

      if (this.Enabled)
      {
        int iLeft = 1;

        //Zeichne jeden Record:
        foreach (Record r in _Records)
        {
          // Cells share the width minus 2 px by integer division: a 402 px control with 4 records
          // gives 100 px cells at x 1, 101, 201 and 301.
          Rectangle l = new Rectangle(iLeft, _RecordTop, (this.Width - 2) / _Records.Count, _RecordHeight);
          r.Draw(ref g, ref l, ref _Font, ref _BrushActiveRecord, ref _StringFormat);

          if (r.LeftTriggerLabel != "")
          {
            this.DrawTriggerLabel(r, r.LeftTriggerLabel, StringAlignment.Near, g.Graphics);
          }

          if (r.CenterTriggerLabel != "")
          {
            this.DrawTriggerLabel(r, r.CenterTriggerLabel, StringAlignment.Center, g.Graphics);
          }

          if (r.RightTriggerLabel != "")
          {
            this.DrawTriggerLabel(r, r.RightTriggerLabel, StringAlignment.Far, g.Graphics);
          }

          iLeft += r._Rect.Width;
        }

        //Zeichne Text, der anzeigt wie oft die Loop bereits durchgeführt wurde: 
        bool bDrawnBefore = true;
        StringFormat fmt = new StringFormat();
        fmt.Alignment = StringAlignment.Far;
        foreach (Loop l in _Loops)
        {
          string sMessage;
          if (l.LoopRunning)
          {
            // Running shows the current pass over the total, e.g. LoopCount 4 with
            // RemainingLoopCount 4 gives 1 / 5; idle it shows 5x.
            sMessage = ((l.LoopCount - l.RemainingLoopCount) + 1).ToString() + " / " + (l.LoopCount + 1).ToString();
          }
          else
          {
            sMessage = (l.LoopCount + 1).ToString() + "x";
          }

          SolidBrush br = new SolidBrush(GUIRender.NewStyle ? LMSColor.TextColor : LMSColor.Black);
          try
          {
            g.Graphics.DrawString(sMessage, _Font, br, _Records[l.LastRecordIndex]._Rect.Right, -2, fmt);
          }
          finally
          {
            if (br != null) br.Dispose();
          }

          int YOffset = 0;
          if (this.IsLoopOverlapped(l))
          {
            if (bDrawnBefore)
            {
              YOffset += 3;
            }
            bDrawnBefore = !bDrawnBefore;
          }

          // A bar at y 12 plus the offset, with legs down to y 29, just above the records at y 32.
          g.Graphics.DrawLine(_PenLoop, _Records[l.FirstRecordIndex]._Rect.Left, _LoopTop + YOffset, _Records[l.LastRecordIndex]._Rect.Right, _LoopTop + YOffset);
          g.Graphics.DrawLine(_PenLoop, _Records[l.FirstRecordIndex]._Rect.Left, _LoopTop + YOffset, _Records[l.FirstRecordIndex]._Rect.Left, _LoopBottom);
          g.Graphics.DrawLine(_PenLoop, _Records[l.LastRecordIndex]._Rect.Right, _LoopTop + YOffset, _Records[l.LastRecordIndex]._Rect.Right, _LoopBottom);

          if (l.Selected)
          {
            g.Graphics.DrawLine(_PenLoopSelected, _Records[l.FirstRecordIndex]._Rect.Left, _LoopTop + YOffset, _Records[l.LastRecordIndex]._Rect.Right, _LoopTop + YOffset);
            g.Graphics.DrawLine(_PenLoopSelected, _Records[l.FirstRecordIndex]._Rect.Left, _LoopTop + YOffset, _Records[l.FirstRecordIndex]._Rect.Left - 1, _LoopBottom);
            g.Graphics.DrawLine(_PenLoopSelected, _Records[l.LastRecordIndex]._Rect.Right - 1, _LoopTop + YOffset, _Records[l.LastRecordIndex]._Rect.Right - 1, _LoopBottom);
          }
        }

        //Selektierte KRecords markieren...
        foreach (Record r in _Records)
        {
          // Drawn after the loops so marks sit on top; the old-style frame reaches 1 px above and
          // below the cell.
          if (r.Selected)
          {
            if (GUIRender.NewStyle)
            {
              GUIRender.RALVONOPaintHot(g.Graphics, r._Rect);
            }
            else
            {
              g.Graphics.DrawRectangle(_PenSelection, r._Rect.X, r._Rect.Y - 1, r._Rect.Width, r._Rect.Height + 2);
            }
          }
        }

        //MouseDrop und DragDrop:
        if (_DropIndex > -1 && _DropIndex != this.SelectedIndex)
        {
          Rectangle l = _Records[_DropIndex]._Rect;
          // Marker on the target's left edge when it lies before the selected record, right edge
          // otherwise, reaching 6 px above and 3 px below it.
          int iDropMarkerLeft = _DropIndex < this.SelectedIndex ? l.Left : l.Right;
          g.Graphics.DrawLine(_PenDropMarker, iDropMarkerLeft, l.Top - 6, iDropMarkerLeft, l.Bottom + 3);
        }

        if (this._RectDraggedRecord.Y > 0)
        {
          g.Graphics.DrawRectangle(_PenDragRecord, _RectDraggedRecord);
        }
      }

      g.Render();  //Hier wird gezeichnet...
      g.Dispose();
      gr.Dispose();
    }

  }

}
