/*
 * A borderless, topmost popup form that shows a copy of a list box's items beneath a combo-style
 * control. The constructor copies items and binding settings from the given list box, fixes the
 * form to the drop-down width, preselects the item matching the given text and clips the window to
 * rounded bottom corners. Moving the mouse moves the selection to the row under the pointer, and
 * releasing the button raises SelectionChanged and closes the form. Up, Down, Escape, Enter and
 * Tab are handled in ProcessCmdKey.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using VelmeTro.Delegates;
using VelmeTro.GUI;
using VelmeTro.General;

namespace VelmeTro.SubControls
{
	

	/// <summary>
	/// Description of ComboBoxPopUp.
	/// </summary>
	[ToolboxItem(false)]
	public class ComboBoxPopUpForm : Form
	{
		private System.ComponentModel.IContainer components;
		
		//delegate Events
		public event ComboSelectionChangedEventHandler SelectionChanged;

		private Control		parent;
		private ComboListBox m_ListBox;
		private int			m_DropDownWidth;
		
		public ComboBoxPopUpForm(Control parent, int visibleItems, string selectedText, int dropDownWidth, LMSListBox listbox, int nRadius)
		{	
			this.parent = parent;
			m_DropDownWidth = dropDownWidth;
			// InitializeComponent must run first because it creates m_ListBox. Its designer values
			// for VisibleItems and ComboRadius are then replaced by the arguments.
			InitializeComponent();
			this.m_ListBox.Items.AddRange(listbox.Items);
			this.m_ListBox.DataSource = listbox.DataSource;
			this.m_ListBox.DisplayMember = listbox.DisplayMember;
			this.m_ListBox.ValueMember = listbox.ValueMember;
			this.m_ListBox.VisibleItems=visibleItems;	
			this.m_ListBox.ComboRadius = nRadius;
			this.m_ListBox.Font = FontHelper.GetUnivers57Font(8,FontStyle.Regular);
			this.m_ListBox.Cursor = Cursors.Hand;
			Width =m_DropDownWidth;
			Height = m_ListBox.Height;
			// IndexOf gives -1 when no item equals the text, and the list keeps the -1 selection
			// set by the designer code.
			int i = m_ListBox.Items.IndexOf(selectedText);
			if (i > -1 ) 
			{
				m_ListBox.SelectedIndex = i;
			}
			
			
			// This runs after Width and Height are set because SetCornerType builds the window
			// region from the current ClientRectangle.
			SetCornerType(RoundedCorner.Bottom);
			
			

		}
		
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				// The form is hidden before its components are released.
				this.Hide();
				this.Visible = false;
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_ListBox = new ComboListBox();
			this.SuspendLayout();
			// 
			// comboListBox1
			// 
			this.m_ListBox.ColumnWidth = 0;
			this.m_ListBox.ComboRadius = 18;
			this.m_ListBox.Dock = DockStyle.Fill;
			this.m_ListBox.ItemHeight = 18;
			this.m_ListBox.Location = new Point(0, 0);
			this.m_ListBox.MultiColumn = false;
			this.m_ListBox.Name = "m_ListBox";
			this.m_ListBox.SelectedIndex = -1;
			this.m_ListBox.SelectedItem = null;
			this.m_ListBox.SelectedValue = null;
			this.m_ListBox.SelectionMode = SelectionMode.One;
			this.m_ListBox.Size = new Size(192, 92);
			this.m_ListBox.Sorted = false;
			this.m_ListBox.TabIndex = 0;
			this.m_ListBox.Text = "comboListBox1";
			this.m_ListBox.TopIndex = 0;
			this.m_ListBox.ValueMember = "";
			this.m_ListBox.VisibleItems = 5;
			this.m_ListBox.InternalMouseUp +=new MouseEventHandler(m_ListBox_MouseUp);
			this.m_ListBox.InternalMouseMove +=new MouseEventHandler(m_ListBox_MouseMove);
			this.m_ListBox.InternalMouseWheel +=new MouseEventHandler(m_ListBox_InternalMouseWheel);
			// 
			// ComboBoxPopUpForm
			// 
			this.AutoScaleBaseSize = new Size(5, 13);
			this.BackColor = SystemColors.Control;
			this.ClientSize = new Size(192, 120);
			this.ControlBox = false;
			this.Controls.Add(this.m_ListBox);
			this.FormBorderStyle = FormBorderStyle.None;
			this.Name = "ComboBoxPopUpForm";
			this.ShowInTaskbar = false;
			this.TopMost = true;
			this.Resize += new EventHandler(ComboBoxPopUpForm_Resize);
			this.ResumeLayout(false);

		}
		#endregion

		
		private void m_ListBox_MouseMove(object sender, MouseEventArgs e)
		{
			int nMouseIndex = m_ListBox.IndexFromPoint(e.X,e.Y);
			
			if (m_ListBox.SelectedIndex != nMouseIndex)
			{
				int nOldIndex = m_ListBox.SelectedIndex;
				m_ListBox.SelectedIndex = nMouseIndex;
				// The old row is repainted at once so its highlight is cleared; when there was no
				// previous selection there is nothing to clear.
				if (nOldIndex != -1)
				{
					m_ListBox.Invalidate(m_ListBox.GetItemRectangle(nOldIndex),true);
					m_ListBox.Update();
				}
			}
		}

		private void m_ListBox_MouseUp(object sender, MouseEventArgs e)
		{
			// The event is raised before Close, so handlers can still read the list's selection.
			OnSelectionChanged();
			Close();
		}

		private void m_ListBox_InternalMouseWheel(object sender, MouseEventArgs e)
		{
			m_ListBox.SendMouseWheelEvent(sender,e);
		}


		/// <summary>
		/// Lets the owning control forward wheel input it receives to the popup's list.
		/// </summary>
		public void SendMouseWheelEvent(object sender, MouseEventArgs e)
		{
			m_ListBox.SendMouseWheelEvent(sender,e);
		}

		private void ComboBoxPopUpForm_Resize(object sender, EventArgs e)
		{
			// prevent resizing since that could allow the user to close the form
			// just by making it 1x1
			if (this.Width != m_DropDownWidth) this.Width = m_DropDownWidth;
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (msg.Msg == 0x0100/*WM_KEYDOWN*/)
			{
				if (keyData == Keys.Down)
				{
					Console.WriteLine("Popup: KeyDown\n");
					int nNewIndex = m_ListBox.SelectedIndex;
					Console.WriteLine("nNewIndex: " + nNewIndex);
					nNewIndex ++;
					Console.WriteLine("nNewIndex++: " + nNewIndex);
					// The bounds check keeps the selection at the ends, e.g. with 5 items and row
					// 4 selected, Down gives 5 and nothing changes, yet the key is still consumed.
					if (nNewIndex >= 0 && nNewIndex < m_ListBox.Items.Count)
					{
						this.SelectedIndex = nNewIndex;
						Console.WriteLine("SelectedIndex: " + this.SelectedIndex + "\n");
					}
					return true;
				}
				else
				if (keyData == Keys.Up)
				{
					Console.WriteLine("Popup: KeyUp\n");
					int nNewIndex = m_ListBox.SelectedIndex;
					Console.WriteLine("nNewIndex: " + nNewIndex);
					nNewIndex --;
					Console.WriteLine("nNewIndex--: " + nNewIndex);
					if (nNewIndex >= 0 && nNewIndex < m_ListBox.Items.Count)
					{
						this.SelectedIndex = nNewIndex;
						Console.WriteLine("SelectedIndex: " + this.SelectedIndex + "\n");
					}
					return true;
				}
				else
				if (keyData == Keys.Escape)
				{
					Close();
					return true;
				}
				else
				if (keyData == Keys.Enter)
				{
					this.SelectedIndex = m_ListBox.SelectedIndex;
					Close();
					return true;
				}
				else
				if (keyData == Keys.Tab)
				{
					this.SelectedIndex = m_ListBox.SelectedIndex;
					Close();
					// Tab commits and closes like Enter, but it is then passed on to the base
					// processing instead of being swallowed.
					return base.ProcessCmdKey(ref msg, keyData);
				}
			}
			// Every other key and message is reported as handled, so base command-key processing
			// never sees it.
			return true;
		}

		private void OnSelectionChanged()
		{
			// No event is raised when nothing is selected, for example after a mouse-up outside
			// any row.
			if (m_ListBox.SelectedItem != null) 
			{
				if (SelectionChanged != null)
				{
					ComboSelChangedEventArgs sce = new ComboSelChangedEventArgs(m_ListBox.Text,m_ListBox.SelectedIndex);
					SelectionChanged(this,sce);
				}
			}
		}

		public void SetCornerType(RoundedCorner corner)
		{
			m_ListBox.Corner = corner;
			// The region uses the list's radius for both corner dimensions, and SetWindowRgn clips
			// the form to that rounded shape.
			Region region   = Regions.RegionOfSpecialRoundedRect(ClientRectangle, new Size(m_ListBox.ComboRadius,m_ListBox.ComboRadius), corner);
			
			Graphics		g = this.CreateGraphics();			
			Win32.WindowsAPI.SetWindowRgn(this.Handle,region.GetHrgn(g),true);
			g.Dispose();

			// With top corners the form is made 2 pixels shorter than the list; otherwise it
			// matches the list's height.
			if (corner == RoundedCorner.Top)
				this.Height = m_ListBox.Height - 2;
			else
				this.Height = m_ListBox.Height;
		}


		public object SelectedItem
		{
			get {return m_ListBox.SelectedItem;}
		}

		public int SelectedIndex
		{
			get	{return m_ListBox.SelectedIndex;}
			// Selection goes through SetSelected rather than SelectedIndex.
			set	{m_ListBox.SetSelected(value,true);}
		}

		public Control Parent
		{
			get {return parent;}
		}
		

	}
}
