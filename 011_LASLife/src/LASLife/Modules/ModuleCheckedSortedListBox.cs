using System;
using System.ComponentModel;

namespace LASLife.Modules
{
	/// <summary>
	/// Checklist that, each time it becomes visible, moves ticked entries to the top in their
	/// existing order, still ticked, with the unticked ones below in alphabetical order.
	/// </summary>
	public class ModuleCheckedSortedListBox : VelmeTro.GUI.LMSCheckedListBox 
	{
		private System.ComponentModel.IContainer components;
		
		public ModuleCheckedSortedListBox() : base()
		{
			InitializeComponent();
		}
	
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	
		protected override void OnVisibleChanged(System.EventArgs e) 
		{
			int iNumItems = this.Items.Count;
			int iNumCheckedItems = this.CheckedItems.Count;
			int iNumUncheckedItems = iNumItems - iNumCheckedItems;
			// Arrays are one slot larger than needed; the copy loops below read only the first
			// count entries, so the extra null slot is never added.
			object[] checkeditems = new object[iNumCheckedItems + 1];
			object[] unCheckeditems = new object[(iNumItems - iNumCheckedItems) + 1];
			bool found = false;
			int y = 0;
			base.OnVisibleChanged(e);
			if (this.Visible)
			{
				// Sorting is off while the ticked entries are copied, so they keep their existing
				// order; it is turned on below while the unticked entries are re-added, so Add
				// places them alphabetically.
				this.Sorted = false;

				this.CheckedItems.CopyTo(checkeditems, 0);
				for (int i = 0; i < iNumItems; i++)
				{
					found = false;
					foreach (int j in this.CheckedIndices)
					{
						if (j == i)
						{
							found = true;
							break;
						}
					}
					if(found == false)
					{
						unCheckeditems[y++] = this.Items[i];
					}
				}
				this.Items.Clear();
				this.Sorted = true;

				for (int x = 0; x < iNumUncheckedItems ;x++)
				{
					this.Items.Add(unCheckeditems[x]);
				}

				// Sorting must be off before Insert, which fails on a sorted list, and so the
				// checked entries stay at index x.
				this.Sorted = false;
				for (int x = 0; x < iNumCheckedItems ;x++)
				{
					this.Items.Insert(x, checkeditems[x]);
					this.SetItemChecked(x, true);
				}
				this.Refresh();
			}
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		#endregion
	}
}
