/*
 * Draws a grid of matrices, each a grid of round elements sized to fit the control, and lets the
 * user select elements by clicking, Ctrl-clicking or dragging. Assigning Matrices runs
 * CalculateLayout, which sets the element diameter and gap from the control size. Draw, hit
 * testing and drag selection all place elements with the same offset formula, and they take every
 * matrix's size from _Matrices[0, 0]. A left press stores the element hit in _DragStartPosition, a
 * move with the button held selects the rectangle from there to the pointer across matrix borders,
 * and release clears it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Xml.XPath;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Drawing.Printing;
namespace LASLife.WPSWizard
{
	/// <summary>
	/// Summary description for SlideEditor.
	/// </summary>
	/// 
	public class SlideEditor : System.Windows.Forms.UserControl
	{
		public delegate void MatrixElementClickDelegate(MatrixElement Element);
		/// <summary>
		/// Invoked from OnMouseDown with the element under a left press; a drag that starts off any
		/// element never invokes it.
		/// </summary>
		public MatrixElementClickDelegate MatrixElementClick;

		#region private fields

		/// <summary>
		/// Pixel margin before the first matrix; CalculateLayout, Draw and HitMatrixElement all use
		/// it.
		/// </summary>
		private int _XOffset = 10;
		private int _YOffset = 10;
		/// <summary>
		/// Pixel gap between neighbouring matrices, horizontally and vertically.
		/// </summary>
		private int _MatrixDistance = 50;
		private Matrix[,] _Matrices;
		/// <summary>
		/// Set only by CalculateLayout: the circle size and the gap between circles inside one
		/// matrix.
		/// </summary>
		private int _ElementDiameter;
		private int _ElementDistance;
		/// <summary>
		/// Cap on the size computed before the gap is subtracted, so the drawn diameter is at most
		/// 80 percent of it.
		/// </summary>
		public int MaxElementDiameter = 100;
		private Pen _PenSelected = new Pen(Color.Brown, 2);

		/// <summary>
		/// Null when no drag is in progress; otherwise the indices of the element where the drag
		/// began.
		/// </summary>
		private ElementPosition _DragStartPosition;

		private System.ComponentModel.IContainer components;
		
		#endregion
	
		#region public properties
		/// <summary>
		/// When true and Ctrl is held, clicks and drags add to the selection instead of replacing
		/// it.
		/// </summary>
		public bool MultiSelect;
		#endregion

		public SlideEditor()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public Matrix[,] Matrices
		{
			get { return _Matrices; }
			// Only a non-null value recalculates the layout, and the setter does not redraw.
			set 
			{ 
				_Matrices = value; 
				if (_Matrices != null) 
				{
					CalculateLayout(); 
				}
			}
		}

		/// <summary>
		/// Paints into an off-screen buffer covering DisplayRectangle and copies it to the screen
		/// in one step; any exception is caught and ignored, so nothing new is shown.
		/// </summary>
		public void Draw()
		{
			try
			{
				BufferedGraphicsContext currentContext = BufferedGraphicsManager.Current;
				Graphics g = this.CreateGraphics();
				BufferedGraphics bg = currentContext.Allocate(g, this.DisplayRectangle);
				bg.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
				bg.Graphics.FillRectangle(Brushes.Gray, this.DisplayRectangle);

				if (Matrices != null)
				{
					for (int mRow = 0; mRow < _Matrices.GetLength(0); mRow++)
					{
						for (int mCol = 0; mCol < _Matrices.GetLength(1); mCol++)
						{
							for (int row = 0; row < _Matrices[mRow, mCol].Elements.GetLength(0); row++)
							{
								for (int col = 0; col < _Matrices[mRow, mCol].Elements.GetLength(1); col++)
								{
									// Example with diameter 40, gap 10 and 3 columns per matrix:
									// MatrixWidth is 3*50-10 = 140, so mCol 1, col 2 sits at x =
									// 10 + 190 + 100 = 300.
									DrawMatrixElement(bg.Graphics, _Matrices[mRow, mCol].Elements[row, col], _XOffset + mCol * (MatrixWidth + _MatrixDistance) + col * (_ElementDiameter + _ElementDistance), _YOffset + mRow * (MatrixHeight + _MatrixDistance) + row * (_ElementDiameter + _ElementDistance));
							
								}
							}
						}
					}
				}
				
				bg.Render();
				bg.Dispose();
				g.Dispose();
			}
			catch 
			{
			}
		}

		private int MatrixWidth
		{
			// n circles plus n-1 gaps, with no trailing gap.
			get { return _Matrices[0, 0].Elements.GetLength(1) * (_ElementDiameter + _ElementDistance) - _ElementDistance; }
		}

		private int MatrixHeight
		{
			get { return _Matrices[0, 0].Elements.GetLength(0) * (_ElementDiameter + _ElementDistance) - _ElementDistance; }
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			// The layout depends on Width and Height, so it is recomputed before redrawing.
			if (_Matrices != null) 
			{
				CalculateLayout();
				Draw();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Draw();
		}

		private bool _CtrlKeyPressed;
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown (e);
			// Set by any key press with Ctrl as a modifier and cleared by the next key release of
			// any kind.
			if (e.Control) 
			{
				_CtrlKeyPressed = true;
			}
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp (e);
			_CtrlKeyPressed = false;
		}

		public MatrixElement SelectedMatrixElement()
		{
			return SelectedMatrixElement(new ElementPosition());
		}

		/// <summary>
		/// Searches matrices row by row, then elements row by row, and returns the first selected
		/// element, writing its indices into ep; ep is left unchanged when nothing is selected.
		/// </summary>
		public MatrixElement SelectedMatrixElement(ElementPosition ep)
		{
			if (Matrices == null) 
			{
				return null;
			}
			for (int mRow = 0; mRow < _Matrices.GetLength(0); mRow++)
			{
				for (int mCol = 0; mCol < _Matrices.GetLength(1); mCol++)
				{
					for (int row = 0; row < _Matrices[mRow, mCol].Elements.GetLength(0); row++)
					{
						for (int col = 0; col < _Matrices[mRow, mCol].Elements.GetLength(1); col++)
						{
							MatrixElement me = _Matrices[mRow, mCol].Elements[row, col];
							if (me.Selected) 
							{
								ep.MatrixRow = mRow;
								ep.MatrixCol = mCol;
								ep.Row = row;
								ep.Col = col;
								return me;
							}
						}
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Clears only Marked; Selected is left alone, which is ClearSelection's job.
		/// </summary>
		public void UnmarkAll()
		{
			if (Matrices == null) 
			{
				return;
			}
			
			for (int mRow = 0; mRow < _Matrices.GetLength(0); mRow++)
			{
				for (int mCol = 0; mCol < _Matrices.GetLength(1); mCol++)
				{
					for (int row = 0; row < _Matrices[mRow, mCol].Elements.GetLength(0); row++)
					{
						for (int col = 0; col < _Matrices[mRow, mCol].Elements.GetLength(1); col++)
						{
							_Matrices[mRow, mCol].Elements[row, col].Marked = false;
						}
					}
				}
			}
		}

		public void ClearSelection()
		{
			if (Matrices == null) 
			{
				return;
			}
			
			for (int mRow = 0; mRow < _Matrices.GetLength(0); mRow++)
			{
				for (int mCol = 0; mCol < _Matrices.GetLength(1); mCol++)
				{
					for (int row = 0; row < _Matrices[mRow, mCol].Elements.GetLength(0); row++)
					{
						for (int col = 0; col < _Matrices[mRow, mCol].Elements.GetLength(1); col++)
						{
							 _Matrices[mRow, mCol].Elements[row, col].Selected = false;
						}
					}
				}
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown (e);
			if (Matrices == null) 
			{
				return;
			}	
			
			if (e.Button == MouseButtons.Left) 
			{
				// A plain click replaces the selection; a Ctrl-click with MultiSelect adds to it.
				if (!MultiSelect || !_CtrlKeyPressed) 
				{
					ClearSelection();
				}

				_DragStartPosition = new ElementPosition();
				MatrixElement me = HitMatrixElement(e.Location, _DragStartPosition);
				if (me == null) 
				{
					// A miss leaves no start, so OnMouseMove can start the drag at the first
					// element the pointer crosses.
					_DragStartPosition = null;
				} 
				else 
				{
					me.Selected = true;
					MatrixElementClick(me);	// send current element to parent					
				}

				Draw();
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove (e);

			MatrixElement me;
			if (Matrices == null) 
			{
				return;
			}
			
			if (e.Button == MouseButtons.Left) 
			{
				// The button went down off any element, so the first element under the pointer
				// becomes the drag start.
				if (_DragStartPosition == null) 
				{
					_DragStartPosition = new ElementPosition();
					me = HitMatrixElement(e.Location, _DragStartPosition);
					if (me == null) 
					{
						_DragStartPosition = null;
					} 
					else 
					{
						if (!MultiSelect || !_CtrlKeyPressed) 
						{
							ClearSelection();
						}

						me.Selected = true;						
					}
				}
				else // drag
				{
					// The rectangle is only rebuilt while the pointer is over an element; between
					// circles the last selection stays.
					ElementPosition endPosition = new ElementPosition();

					// make sure that we hit a matrix element
					if (HitMatrixElement(e.Location, endPosition) != null) 
					{
						// clear selection after DragStartPos has been initialized successfully
						if (!MultiSelect || !_CtrlKeyPressed) 
						{
							ClearSelection();
						}

						// p1 upper left on the graphic area
						// p2 lower right on the graphic area
						ElementPosition p1 = new ElementPosition();
						ElementPosition p2 = new ElementPosition();
						// Rows are compared as global indices, rows per matrix times MatrixRow
						// plus Row. With 4 rows per matrix, start (1, 2) gives 6 and end (0, 3)
						// gives 3, so the end becomes the upper corner p1.
						if (_Matrices[0, 0].Elements.GetLength(0) * _DragStartPosition.MatrixRow + _DragStartPosition.Row < _Matrices[0, 0].Elements.GetLength(0) * endPosition.MatrixRow + endPosition.Row) 
						{
							p1.MatrixRow = _DragStartPosition.MatrixRow;
							p1.Row = _DragStartPosition.Row;
							p2.MatrixRow = endPosition.MatrixRow;
							p2.Row = endPosition.Row;
						} 
						else 
						{
							p1.MatrixRow = endPosition.MatrixRow;
							p1.Row = endPosition.Row;
							p2.MatrixRow = _DragStartPosition.MatrixRow;
							p2.Row = _DragStartPosition.Row;
						}
						if (_Matrices[0, 0].Elements.GetLength(1) * _DragStartPosition.MatrixCol + _DragStartPosition.Col < _Matrices[0, 0].Elements.GetLength(1) * endPosition.MatrixCol + endPosition.Col) 
						{
							p1.MatrixCol = _DragStartPosition.MatrixCol;
							p1.Col = _DragStartPosition.Col;
							p2.MatrixCol = endPosition.MatrixCol;
							p2.Col = endPosition.Col;
						} 
						else 
						{
							p1.MatrixCol = endPosition.MatrixCol;
							p1.Col = endPosition.Col;
							p2.MatrixCol = _DragStartPosition.MatrixCol;
							p2.Col = _DragStartPosition.Col;
						}
						
						// loop mrc mtx rows
						for (int mc = p1.MatrixRow; mc <= p2.MatrixRow; mc++) 
						{
							// loop mrc mtx columns
							for (int mr = p1.MatrixCol; mr <= p2.MatrixCol; mr++) 
							{
								// loop element rows
								int row = (mc > p1.MatrixRow ) ? 0 : p1.Row;
								// mc steps through matrix rows and mr through matrix columns. Only
								// the first matrix row starts at p1.Row and only the last stops at
								// p2.Row; matrices in between span all rows. With 3 rows, p1 (0,
								// 2) and p2 (1, 1), matrix row 0 covers row 2 and matrix row 1
								// covers rows 0 to 1.
								while (row <= ((mc < p2.MatrixRow) ? _Matrices[0, 0].Elements.GetUpperBound(0) : p2.Row)) 
								{
									// loop element columns
									int col = (mr > p1.MatrixCol ) ? 0 : p1.Col;
									// Columns are bounded the same way, by p1.Col in the first
									// matrix column and p2.Col in the last.
									while (col <= ((mr < p2.MatrixCol) ? _Matrices[0, 0].Elements.GetUpperBound(1) : p2.Col)) 
									{
										_Matrices[mc, mr].Elements[row, col].Selected = true;
										col++;
									}
									row++;
								}
							}
						}
					} // if (MouseMove with drag)

				}

				Draw();
			} // if (event.Button == MouseButtons.Left) 

		} // OnMouseMove(MouseEventArgs e)

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp (e);
			// Ends the drag, so the next move with the button held needs a new start.
			_DragStartPosition = null;
		}

		#region private methods

		private MatrixElement HitMatrixElement(Point Location)
		{
			return HitMatrixElement(Location, new ElementPosition());
		}

		/// <summary>
		/// Tests each element's centre against the point and returns the first element closer than
		/// the integer radius, leaving its indices in ep. On a miss ep.MatrixRow ends equal to the
		/// matrix row count. With diameter 40 the centre is 20 pixels in, and only points under 20
		/// pixels away hit.
		/// </summary>
		private MatrixElement HitMatrixElement(Point Location, ElementPosition ep)
		{
			ep.MatrixRow = 0;
			while (ep.MatrixRow < _Matrices.GetLength(0))
			{
				ep.MatrixCol = 0;
				while (ep.MatrixCol < _Matrices.GetLength(1))
				{
					ep.Row = 0;
					while (ep.Row < _Matrices[ep.MatrixRow, ep.MatrixCol].Elements.GetLength(0))
					{
						ep.Col = 0;
						while (ep.Col < _Matrices[ep.MatrixRow, ep.MatrixCol].Elements.GetLength(1))
						{
							int x = _XOffset + ep.MatrixCol * (MatrixWidth + _MatrixDistance) + ep.Col * (_ElementDiameter + _ElementDistance) + _ElementDiameter / 2;
							int y = _YOffset + ep.MatrixRow * (MatrixHeight + _MatrixDistance) + ep.Row * (_ElementDiameter + _ElementDistance) + _ElementDiameter / 2;
	
							if (Math.Sqrt(Math.Pow(Location.X - x, 2) + Math.Pow(Location.Y - y, 2)) < _ElementDiameter / 2)
							{
								return _Matrices[ep.MatrixRow, ep.MatrixCol].Elements[ep.Row, ep.Col];
							}

							ep.Col++;
						}

						ep.Row++;
					}

					ep.MatrixCol++;
				}
				
				ep.MatrixRow++;
			}

			return null; 
		}

		private void CalculateLayout()
		{
			// Available width is the width minus the margin and the gaps between matrices, split
			// over all element columns; height is treated the same way. Example: width 600, 2
			// matrix columns of 5 elements gives (600-10-50)/2/5 = 54 under integer division; if
			// that is the smaller value it stays below the cap of 100.
			_ElementDiameter = Math.Min(Math.Min((this.Width - _XOffset - _Matrices.GetUpperBound(1) * _MatrixDistance) / _Matrices.GetLength(1) / _Matrices[0, 0].Elements.GetLength(1), (this.Height - _YOffset - _Matrices.GetUpperBound(0) * _MatrixDistance) / _Matrices.GetLength(0) / _Matrices[0, 0].Elements.GetLength(0)), MaxElementDiameter);
			_ElementDistance = _ElementDiameter / 5;
			// One fifth becomes the gap and the rest the circle, so 54 yields a gap of 10 and a
			// diameter of 44.
			_ElementDiameter -= _ElementDistance;
		}

		private void DrawMatrixElement(Graphics gr, MatrixElement me, int x, int y)
		{
			Rectangle r = new Rectangle(x, y, _ElementDiameter, _ElementDiameter);
			
			// Marked elements get a diagonal gradient and unmarked ones a flat fill, green when
			// Active and grey otherwise.
			if (me.Marked) 
			{
				LinearGradientBrush mb;
				if (me.Active) 
				{
					mb = new LinearGradientBrush(r, Color.LightGreen, Color.DarkGreen, LinearGradientMode.ForwardDiagonal);
				} 
				else 
				{
					mb = new LinearGradientBrush(r, Color.White, Color.DarkGray, LinearGradientMode.ForwardDiagonal);
				}

				gr.FillEllipse(mb, r);
				// Only the gradient brush is created here and disposed; the stock Brushes are
				// shared.
				mb.Dispose();
			}
			else 
			{
				gr.FillEllipse(me.Active ? Brushes.Green : Brushes.DarkGray, r);
			}
			
			if (me.Selected) 
			{
				// Corner size for the selection brackets, about 2/7 of the diameter; 44 gives 12.
				// Each corner is a quarter arc in a cs-by-cs box with short straight stubs of cs/2
				// on both sides.
				int cs = (int)(_ElementDiameter / 3.5);
				
				gr.DrawLine(_PenSelected, x, y + cs, x, y + cs / 2);
				gr.DrawArc(_PenSelected, new Rectangle(x, y, cs, cs), 180, 90f);
				gr.DrawLine(_PenSelected, x + cs / 2, y, x + cs, y);
				gr.DrawLine(_PenSelected, x + _ElementDiameter - cs, y, x + _ElementDiameter - cs / 2, y);
				gr.DrawArc(_PenSelected, new Rectangle(x + _ElementDiameter - cs, y, cs, cs), 270, 90);

				gr.DrawLine(_PenSelected, x + _ElementDiameter, y + cs / 2, x + _ElementDiameter,y + cs);
				gr.DrawLine(_PenSelected, x + _ElementDiameter, y + _ElementDiameter - cs, x + _ElementDiameter, y + _ElementDiameter - cs / 2);
				gr.DrawArc(_PenSelected, new Rectangle(x + _ElementDiameter - cs, y + _ElementDiameter - cs, cs, cs), 0, 90);

				gr.DrawLine(_PenSelected, x + _ElementDiameter - cs, y + _ElementDiameter, x + _ElementDiameter - cs / 2, y + _ElementDiameter);
				gr.DrawLine(_PenSelected, x + cs / 2, y + _ElementDiameter, x + cs, y + _ElementDiameter);
				gr.DrawArc(_PenSelected, new Rectangle(x, y + _ElementDiameter - cs, cs, cs), 90, 90);

				gr.DrawLine(_PenSelected, x, y + _ElementDiameter - cs, x, y + _ElementDiameter - cs / 2);
			}
		}

		/// <summary>
		/// Indices of one element: which matrix in the outer grid, then the row and column inside
		/// that matrix.
		/// </summary>
		public class ElementPosition
		{
			public int MatrixRow;
			public int MatrixCol;
			public int Row;
			public int Col;
		}


		#endregion


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// SlideEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Gray;
			this.Name = "SlideEditor";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
