/*
 * Hosts child controls on an inner panel and scrolls them with its own horizontal and vertical
 * scroll bars, replacing the built-in WinForms auto-scrolling. AddControl and RemoveControl keep a
 * list of the hosted controls and listen to each one's SizeChanged event. Size changes, resizes
 * and control creation call CheckSize, which sizes the inner panel and then calls RecalcScroll.
 * RecalcScroll decides which bars are shown and sets their ranges, sizes and positions. When a
 * bar's value changes, the inner panel moves to the negative of that value, and this is what
 * scrolls the content.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
#pragma warning disable 0618

namespace VelmeTro.GUI
{
    /// <summary>
    /// Zusammenfassung für RALVONOScrollPanel.
    /// </summary>
    [ToolboxItem(true)]
    public class RALVONOScrollPanel : RALVONOPanel
    {
        #region Attribute

        /// <summary>
        /// Parent of every added control, so each control's Location is in this panel's
        /// coordinates; the scroll handlers move it to negative offsets.
        /// </summary>
        private Panel m_PanelControls;
        private Panel m_BottomRightPanel;
        /// <summary>
        /// Mirrors m_PanelControls.Controls for the added controls and lets AddControl skip
        /// duplicates.
        /// </summary>
        private List<Control> m_ControList = new List<Control>();
        
        /// <summary>
        /// Horizontale Scrollbar des Controls
        /// </summary>
        protected LMSHScrollBar	 m_HScroll;
        /// <summary>
        /// Vertikale Scrollbar des Controls
        /// </summary>
        protected LMSVScrollBar m_VScroll;
        /// <summary>
        /// Content extents (largest Right and Bottom) written by CheckSize and compared with this
        /// control's size in RecalcScroll.
        /// </summary>
        private int m_nMaxWidth;
        private int m_nMaxHeight;
        private bool m_AutoScroll;
        /// <summary>
        /// Stays 0 until ScrollBarWidth is set, even though the constructor sizes both bars to 16
        /// directly.
        /// </summary>
        private int m_ScrollBarWidth;
        #endregion

        public RALVONOScrollPanel()
        {

            // Double buffering plus AllPaintingInWmPaint reduce flicker from the repeated
            // Invalidate/Update calls made while scrolling.
            SetStyle(ControlStyles.UserPaint |
            ControlStyles.ResizeRedraw| 
            ControlStyles.Selectable |
            ControlStyles.UserMouse |
            ControlStyles.AllPaintingInWmPaint |
            ControlStyles.DoubleBuffer , true);

            m_AutoScroll = false;

            m_PanelControls = new Panel();
            m_BottomRightPanel = new Panel();

			m_HScroll = new LMSHScrollBar();
			m_HScroll.Parent = this;
            m_HScroll.TabStop = false;

            m_VScroll = new LMSVScrollBar();
            m_VScroll.Parent = this;
            m_VScroll.TabStop = false;

            // Initialisiere HScroll und VScroll
			m_HScroll.Scroll += new System.Windows.Forms.ScrollEventHandler(this.m_HScroll_Scroll);
            m_HScroll.ValueChanged += new System.EventHandler(this.m_HScroll_ValueChanged);
            m_HScroll.Height = 16;
            m_VScroll.Scroll += new System.Windows.Forms.ScrollEventHandler(this.m_VScroll_Scroll);
            m_VScroll.ValueChanged += new System.EventHandler(this.m_VScroll_ValueChanged);
            m_VScroll.Width = 16;

            m_BottomRightPanel.Size = new Size(16, 16);
            m_BottomRightPanel.Parent = this;
            // The corner square fills the gap where both bars meet and takes its colour from the
            // horizontal bar.
            m_BottomRightPanel.BackColor =  m_HScroll.BackroundColor;

            this.Controls.Add(m_HScroll);
            this.Controls.Add(m_VScroll);
            this.Controls.Add(m_BottomRightPanel);
            this.Controls.Add(m_PanelControls);
        }

        #region Eigenschaften
        public new bool AutoScroll
        {
            get { return m_AutoScroll;}
            set 
            {
                // Always forces the base flag off so WinForms' own scrolling never competes with
                // the custom bars; the new value only takes effect at the next CheckSize.
                base.AutoScroll = false;
                m_AutoScroll = value;
            }
        }

        public int ScrollBarWidth
        {
            get { return m_ScrollBarWidth;}
            set 
            {
                // Resizes both bars and the corner square but does not recalculate the layout;
                // that waits for the next resize or control change.
                m_ScrollBarWidth = value;
                m_HScroll.Height = value;
                m_VScroll.Width = value;
                m_BottomRightPanel.Size = new Size( value, value );
            }
        }

        #endregion

        public override bool PreProcessMessage(ref System.Windows.Forms.Message msg)
        {
            return base.PreProcessMessage (ref msg);
        }

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            base.WndProc (ref m);
        }

        public void AddControl( Control NewControl )
        {
            // Adding a control that is already registered does nothing, so its SizeChanged handler
            // is never attached twice.
            if(!m_ControList.Contains(NewControl))
            {
                NewControl.SizeChanged += new EventHandler(OnControlSizeChanged);
                m_ControList.Add( NewControl );

                m_PanelControls.Controls.Add(NewControl);
                CheckSize();
            }
        }

        public void RemoveControl( Control RemovableControl )
        {
            // Detaching works through delegate equality on the same target and method; an
            // unregistered control just makes List.Remove return false.
            RemovableControl.SizeChanged -= new EventHandler(OnControlSizeChanged);
            m_ControList.Remove( RemovableControl );
            m_PanelControls.Controls.Remove(RemovableControl);
            CheckSize();
        }

        /// <summary>
        /// Überprüfung, ob ein Control im RALVONOScrollPanel vorhanden ist
        /// </summary>
        /// <param name="control">zu überprüfendes Control</param>
        /// <returns>gibt true, wenn control vorhanden ist, sonst false</returns>
        public bool Contains(Control control)
        {
            return this.m_ControList.Contains(control);
        }

        /// <summary>
        /// Does not call CheckSize, so the inner panel and bars keep their old layout until the
        /// next resize or control change.
        /// </summary>
        public void Clear()
        {
            foreach ( Control c in m_ControList )
            {
                c.SizeChanged -= new EventHandler(OnControlSizeChanged);
                m_PanelControls.Controls.Remove(c);
            }
            m_ControList.Clear();
        }

        private void CheckSize()
        {
            // berechne Panelgröße unter Berücksichtigung von AutoScroll
            if( m_AutoScroll || m_ControList.Count == 0 ) 
            {
                m_nMaxWidth = 0;
                m_nMaxHeight = 0;

                // berechne maximale große
                foreach( Control c in m_ControList )
                {
                    m_nMaxWidth     = Math.Max(m_nMaxWidth, c.Right);
                    m_nMaxHeight    = Math.Max(m_nMaxHeight, c.Bottom);
                }

                // Never smaller than the visible area, so the inner panel always covers the whole
                // background.
                m_PanelControls.Size = new Size( Math.Max(m_nMaxWidth, this.Width), Math.Max(m_nMaxHeight, this.Height));

                RecalcScroll();
            }
            else
            {
                m_PanelControls.Size = new Size( this.Width, this.Height );                
                    RecalcScroll();             
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            CheckSize();
        }


        protected override void OnCreateControl()
        {
            // Runs before base.OnCreateControl so the bars are laid out before the first paint.
            CheckSize();
            base.OnCreateControl ();
            Invalidate();
            Update();
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint (e);
        }
        
		
		/// <summary>
		/// Diese Methode berechnet die Einstellung der Scrollbars neu
		/// </summary>
		private void RecalcScroll() 
        {
            // Each flag means "this bar is needed"; it is not a change indicator.
            bool HChanged = false;
            bool VChanged = false;
			try 
            {
				if(m_nMaxHeight > this.Height) 
                {
					VChanged = true;
					m_VScroll.Height = Height;
					// A visible vertical bar narrows the view, so slightly wider content can
					// require the horizontal bar too; the next block is the mirror case.
					if (m_nMaxWidth > Width - m_VScroll.Width) 
                    {
						HChanged = true;
					}
				}
				if(m_nMaxWidth > this.Width) 
                {
					HChanged = true;
					m_HScroll.Width = Width;
					if (m_nMaxHeight > Height - m_HScroll.Height) 
                    {
						VChanged = true;
					}
				}
				if(VChanged) 
                {
					if (HChanged) 
                    {
						// With both bars shown, each is shortened by the other's thickness, and
						// the corner square fills the remaining square.
						m_HScroll.Width = Width - m_VScroll.Width;
						m_VScroll.Height = Height - m_HScroll.Height;
					}
				}
				m_HScroll.Visible = HChanged;
				m_VScroll.Visible = VChanged;
				m_BottomRightPanel.Visible = ( HChanged && VChanged );
				if(HChanged) 
                {
					m_HScroll.Minimum = 0;
					if (VChanged) 
						m_HScroll.Maximum = m_nMaxWidth + m_VScroll.Width;
					else
						m_HScroll.Maximum = m_nMaxWidth;
					// Clamps the offset after a resize; with Width 400 and Maximum 500 the value
					// is at most 100, which is positive here because the bar is shown only when
					// content exceeds Width.
					m_HScroll.Value = Math.Min(m_HScroll.Value, m_HScroll.Maximum - Width);
					m_HScroll.LargeChange = Width;
					// One small step is a twentieth of the view, e.g. 20 pixels for a width of
					// 400.
					m_HScroll.SmallChange = Width / 20;
					m_HScroll.Location = new Point(0, Height - m_HScroll.Height);
				} 
                else 
                {
					// Returns the horizontal offset to the start whenever the bar is hidden.
					m_HScroll.Value = 0;
				}
				if(VChanged) 
                {
					m_VScroll.Minimum = 0;
					if (HChanged) 
						m_VScroll.Maximum = m_nMaxHeight + m_HScroll.Height;
					else
						m_VScroll.Maximum = m_nMaxHeight;
					m_VScroll.Value = Math.Min(m_VScroll.Value, m_VScroll.Maximum - Height);
					m_VScroll.LargeChange = Height;
					m_VScroll.SmallChange = Height / 20;
					m_VScroll.Location = new Point(Width - m_VScroll.Width, 0);
				} 
                else 
                {
					m_VScroll.Value = 0;
				}
				if(HChanged) 
                {
                    if(VChanged)
                    {
                        // Places the corner square directly right of the horizontal bar and below
                        // the vertical bar.
                        m_BottomRightPanel.Location = new Point( m_HScroll.Right, m_VScroll.Bottom );
                        m_BottomRightPanel.Height = m_HScroll.Height;
                        m_BottomRightPanel.Width = m_VScroll.Width;
                    }
				}
                Refresh();
			} 
            catch( Exception e ) 
            {
                // Writes the exception to the console and swallows it, so a layout error never
                // escapes from OnResize or a SizeChanged handler.
                Console.WriteLine( e.Message );
			}
		}

        private void m_HScroll_Scroll(object sender, ScrollEventArgs e)
        {
            // Only repaints; the inner panel is moved in the ValueChanged handler.
            Invalidate();
            Update();
        }

        private void m_VScroll_Scroll(object sender, ScrollEventArgs e)
        {
            Invalidate();
            Update();
        }

		private void m_HScroll_ValueChanged(object sender, System.EventArgs e)
		{
            // Negative offset: a value of 100 puts the inner panel at X = -100, so content at x =
            // 100 shows at the left edge.
            m_PanelControls.Location = new Point(-m_HScroll.Value, m_PanelControls.Location.Y);
            Invalidate();
            Update();
		}

		private void m_VScroll_ValueChanged(object sender, System.EventArgs e)
		{
            m_PanelControls.Location = new Point(m_PanelControls.Location.X, -m_VScroll.Value);
            Invalidate();
            Update();
		}

        /// <summary>
        /// Attached to every control added through AddControl, so resizing a hosted control updates
        /// the scroll ranges.
        /// </summary>
        private void OnControlSizeChanged(object sender, EventArgs e)
        {
            CheckSize();
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            // Guards calls that arrive before the constructor has assigned m_PanelControls.
            if(m_PanelControls != null)
            {
                m_PanelControls.BackColor = BackColor;
            }
        }

        protected override void OnParentBackColorChanged(EventArgs e)
        {
            base.OnParentBackColorChanged (e);
            if(Parent != null)
            {
                // Setting BackColor triggers OnBackColorChanged, which passes the parent's colour
                // on to the inner panel as well.
                BackColor = Parent.BackColor;
            }
        }        
    }
}
