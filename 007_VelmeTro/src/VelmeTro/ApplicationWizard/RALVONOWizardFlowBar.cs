using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using VelmeTro.General;
using VelmeTro.Drawing;
using VelmeTro.GUI;

namespace VelmeTro.ApplicationWizard
{
	/// <summary>
	/// The row of step tabs at the bottom of a wizard, joined by arrows, with a close tab at the
	/// right end. A click on an enabled tab first asks StepChanging (CancelStepChangeMessageArgs,
	/// which may cancel); then, as for a step shown by ShowStep, StepChanged reports the change
	/// (StepChangeMessageArgs). A click on the close tab asks WizardClosing.
	/// </summary>
	[ToolboxItem(false)]
	public class RALVONOWizardFlowBar : Control, IFlowBar
	{
		#region Static
		/// <summary>
		/// Step number of the overview item, which stays enabled whatever EnableAllSteps says.
		/// </summary>
		public static int OVERVIEW_ITEM_INDEX = 1;
		#endregion

		#region Attributes
		private const int			m_nCloseWidth = 24;
		private WizardItemCollection m_Items;
		private int					m_nActiveItem = -1;
		private int					m_nWidthOfArrows = 20;
		private bool				m_bCloseStepDisabled = false;
		private Rectangle			m_CloseRect = Rectangle.Empty;
		private RALVONOContextMenu	m_ContextMenu = null;
		#endregion

		#region Events
		/// <summary>Raised before the shown step changes; sends CancelStepChangeMessageArgs.</summary>
		public event CancelEventHandler StepChanging;
		/// <summary>Raised after the shown step changed; sends StepChangeMessageArgs.</summary>
		public event EventHandler StepChanged;
		/// <summary>Raised when the close tab is clicked; sends CancelStepChangeMessageArgs.</summary>
		public event CancelEventHandler WizardClosing;
		/// <summary>Raised when a step was added.</summary>
		public event EventHandler StepAdded;
		#endregion

		#region Construction
		public RALVONOWizardFlowBar()
		{
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
			this.Font = FontHelper.GetUnivers57Font(8, FontStyle.Regular);
			m_Items = new WizardItemCollection(this);
		}
		#endregion

		#region IFlowBar
		public bool ContainsItem(IFlowItem value)
		{
			return m_Items.Contains(value);
		}

		public void AddItem(IFlowItem item)
		{
			m_Items.Add(item);
			if (StepAdded != null)
				StepAdded(this, EventArgs.Empty);
		}

		/// <summary>
		/// Removes the item with the given step number.
		/// </summary>
		public void RemoveItem(int stepNumber)
		{
			int nPos = FindByIndex(stepNumber);
			if (nPos < 0)
				return;
			if (nPos == m_nActiveItem)
				m_nActiveItem = -1;
			else if (nPos < m_nActiveItem)
				m_nActiveItem--;
			m_Items.Remove(m_Items[nPos]);
		}

		/// <summary>
		/// Shows the step with the given text.
		/// </summary>
		public void ShowStep(string stepName)
		{
			for (int i = 0; i < m_Items.Count; i++)
			{
				if (m_Items[i].Text == stepName)
				{
					ChangeToItem(i, false);
					return;
				}
			}
		}

		/// <summary>
		/// Shows the step with the given step number.
		/// </summary>
		public void ShowStep(int stepIndex)
		{
			int nPos = FindByIndex(stepIndex);
			if (nPos >= 0)
				ChangeToItem(nPos, false);
		}

		public void EnableStep(string stepName)
		{
			EnableStep(stepName, true);
		}

		/// <summary>
		/// Lays the tabs out from left to right, equally wide, with WidthOfArrows between them and
		/// the close tab at the right end.
		/// </summary>
		public void CalculateItemRegions()
		{
			int nCount = m_Items.Count;
			m_CloseRect = new Rectangle(this.ClientSize.Width - m_nCloseWidth - 2, 4, m_nCloseWidth, Math.Max(0, this.ClientSize.Height - 8));
			if (nCount == 0)
				return;
			int nAvailable = m_CloseRect.Left - 4 - (nCount - 1) * m_nWidthOfArrows;
			int nWidth = Math.Max(10, nAvailable / nCount);
			int x = 2;
			for (int i = 0; i < nCount; i++)
			{
				IFlowItem item = m_Items[i];
				Rectangle r = new Rectangle(x, 4, nWidth, Math.Max(0, this.ClientSize.Height - 8));
				item.LabelRectangle = r;
				item.RegionClick = new Region(r);
				item.RegionTop = new Region(new Rectangle(r.X, r.Y, r.Width, r.Height / 2));
				item.RegionActiveTop = item.RegionTop;
				item.RegionBottom = new Region(new Rectangle(r.X, r.Y + r.Height / 2, r.Width, r.Height - r.Height / 2));
				x += nWidth + m_nWidthOfArrows;
			}
		}

		public void DoInvalidate()
		{
			this.Invalidate();
		}
		#endregion

		#region Steps
		private int FindByIndex(int stepNumber)
		{
			for (int i = 0; i < m_Items.Count; i++)
			{
				if (m_Items[i].Index == stepNumber)
					return i;
			}
			return -1;
		}

		/// <summary>
		/// Makes the item at the position the shown step. A step the user chooses (bAsk) is first
		/// offered to the StepChanging listeners, which may cancel it; a step the program shows is
		/// not, as the wizards show the step the server reports.
		/// </summary>
		private void ChangeToItem(int nPos, bool bAsk)
		{
			if (nPos == m_nActiveItem)
				return;
			IFlowItem next = m_Items[nPos];
			IFlowItem current = m_nActiveItem >= 0 ? m_Items[m_nActiveItem] : null;

			CancelStepChangeMessageArgs changing = new CancelStepChangeMessageArgs();
			changing.NextStepIndex = next.Index;
			changing.NextStepId = next;
			changing.NextStepName = next.Text;
			changing.CurrentStepIndex = current != null ? current.Index : -1;
			changing.CurrentStepId = current;
			changing.CurrentStepName = current != null ? current.Text : string.Empty;
			if (bAsk && StepChanging != null)
			{
				StepChanging(this, changing);
				if (changing.Cancel)
					return;
			}

			if (current != null)
				current.Active = false;
			next.Active = true;
			m_nActiveItem = nPos;
			this.Invalidate();

			StepChangeMessageArgs changed = new StepChangeMessageArgs();
			changed.StepIndex = next.Index;
			changed.ID = next;
			changed.StepName = next.Text;
			if (StepChanged != null)
				StepChanged(this, changed);
		}

		/// <summary>
		/// Enables or disables the step with the given text.
		/// </summary>
		public void EnableStep(string stepName, bool bEnable)
		{
			for (int i = 0; i < m_Items.Count; i++)
			{
				if (m_Items[i].Text == stepName)
					m_Items[i].Disabled = !bEnable;
			}
			this.Invalidate();
		}

		/// <summary>
		/// Enables or disables every step but the overview.
		/// </summary>
		public void EnableAllSteps(bool bEnable)
		{
			for (int i = 0; i < m_Items.Count; i++)
			{
				if (m_Items[i].Index != OVERVIEW_ITEM_INDEX)
					m_Items[i].Disabled = !bEnable;
			}
			this.Invalidate();
		}

		/// <summary>
		/// Disables the close tab (true) or enables it again (false).
		/// </summary>
		public void DisableCloseStep(bool bDisable)
		{
			m_bCloseStepDisabled = bDisable;
			this.Invalidate();
		}
		#endregion

		#region Mouse and painting
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (e.Button == MouseButtons.Right)
			{
				if (m_ContextMenu != null)
					m_ContextMenu.Show(this, new Point(e.X, e.Y));
				return;
			}
			if (e.Button != MouseButtons.Left)
				return;
			if (m_CloseRect.Contains(e.X, e.Y))
			{
				if (!m_bCloseStepDisabled && WizardClosing != null)
				{
					IFlowItem current = m_nActiveItem >= 0 ? m_Items[m_nActiveItem] : null;
					CancelStepChangeMessageArgs closing = new CancelStepChangeMessageArgs();
					closing.CurrentStepIndex = current != null ? current.Index : -1;
					closing.CurrentStepId = current;
					closing.CurrentStepName = current != null ? current.Text : string.Empty;
					WizardClosing(this, closing);
				}
				return;
			}
			for (int i = 0; i < m_Items.Count; i++)
			{
				IFlowItem item = m_Items[i];
				if (!item.Disabled && item.RegionClick != null && item.RegionClick.IsVisible(e.X, e.Y))
				{
					ChangeToItem(i, true);
					return;
				}
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			CalculateItemRegions();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			LMSColor colors = new LMSColor(this.Enabled);
			using (Brush back = new SolidBrush(this.BackColor))
			{
				g.FillRectangle(back, this.ClientRectangle);
			}
			g.SmoothingMode = SmoothingMode.AntiAlias;
			using (StringFormat sf = new StringFormat())
			{
				sf.Alignment = StringAlignment.Center;
				sf.LineAlignment = StringAlignment.Center;
				sf.Trimming = StringTrimming.EllipsisCharacter;
				for (int i = 0; i < m_Items.Count; i++)
				{
					IFlowItem item = m_Items[i];
					Rectangle r = item.LabelRectangle;
					Color face = item.Active ? colors.GetCoralRed() : (item.Disabled ? colors.GetSignalGray() : colors.GetAgateGray());
					Draw.FillRoundedRectangle(g, face, r, new Size(8, 8));
					using (Brush text = new SolidBrush(item.Active ? colors.GetWhite() : colors.GetBlack()))
					{
						g.DrawString(item.Text, this.Font, text, r, sf);
					}
					// The arrow to the next tab.
					if (i < m_Items.Count - 1 && m_nWidthOfArrows > 4)
					{
						int y = r.Top + r.Height / 2;
						using (Pen pen = new Pen(colors.GetBlackBlue(), 2))
						{
							pen.EndCap = LineCap.ArrowAnchor;
							g.DrawLine(pen, r.Right + 2, y, r.Right + m_nWidthOfArrows - 2, y);
						}
					}
				}
				Color closeFace = m_bCloseStepDisabled ? colors.GetSignalGray() : colors.GetAgateGray();
				Draw.FillRoundedRectangle(g, closeFace, m_CloseRect, new Size(8, 8));
				using (Brush text = new SolidBrush(colors.GetBlack()))
				{
					g.DrawString("X", this.Font, text, m_CloseRect, sf);
				}
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// Position of the shown step in the bar, -1 for none.
		/// </summary>
		[Browsable(false)]
		public int ActiveItem
		{
			get { return m_nActiveItem; }
			set
			{
				if (value >= 0 && value < m_Items.Count)
					ChangeToItem(value, false);
				else
					m_nActiveItem = -1;
			}
		}

		/// <summary>Width of the arrows between the tabs.</summary>
		public int WidthOfArrows
		{
			get { return m_nWidthOfArrows; }
			set
			{
				m_nWidthOfArrows = Math.Max(0, value);
				CalculateItemRegions();
				this.Invalidate();
			}
		}

		/// <summary>The step tabs.</summary>
		[Browsable(false)]
		public WizardItemCollection Items
		{
			get { return m_Items; }
		}

		[Browsable(false), DefaultValue(null)]
		public RALVONOContextMenu RALVONOContextMenu
		{
			get { return m_ContextMenu; }
			set { m_ContextMenu = value; }
		}
		#endregion
	}
}
