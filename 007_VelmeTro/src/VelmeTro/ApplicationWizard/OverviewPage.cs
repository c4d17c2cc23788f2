using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace VelmeTro.ApplicationWizard
{
	/// <summary>
	/// Summary description for OverviewPage.
	/// </summary>
	public class OverviewPage : BasePage
	{
        private System.ComponentModel.IContainer components;

        public OverviewPage()
		{
			//
			// Required for Windows Form Designer support
			//
	
			InitializeComponent();

			m_showInContentsPage = false;
		}

        #region Implementation

        protected override void SetBasicScreenLayout()
        {
            // Remove unneeded panel:
            if (this.Controls.Contains(this.panel1))
            {
                this.Controls.Remove(this.panel1);
            }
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
		/// Positions the controls on the page
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			CalculatePositions();
		}

		/// <summary>
		/// CalculatePositions
		/// </summary>
		public override void CalculatePositions()
		{
			// Nothing is positioned until the page belongs to a wizard that supplies
			// IOverviewPageData.
			IOverviewPageData data=ParentWizard;

			if(data == null)
				return;

			// Get dimensions of a single child entry
			Size itemSize = this.Size;			
			// Entries fill the space below the description.
			itemSize.Height -= m_Description.Bottom;

			int columnCount = 0;
			int rowCount = 1;

			// calculate number of columns and rows
			if(data == null || data.Items == null)
				return;

			StepOverviewItem[]items = data.Items;
			// Up to 4 entries are placed one per line at full width. With 5 to 8 entries, entries
			// j and j+4 share line j. More than 8 throws.
			if(items.Length <= 4)
				columnCount = items.Length;
			else if(items.Length <= 8)
			{
				columnCount = 4;
				rowCount = 2;
			}
			else
			{
				throw new IndexOutOfRangeException("Too many pages in the wizard");
			}
		
			// Calculate item sizes
			int entryWidth = itemSize.Width / rowCount - 40; // in x direction: 20px border to the left/right
			// Example: a page of 800x600 with the description bottom at 100 and 6 entries gives
			// entries 360 wide and (500-40)/4 = 115 high.
			int entryHeight = (itemSize.Height - 40) / 4; // This will make four rows!

            if (items.Length > 0 && items.Length <= 4)
            {
                entryHeight = (itemSize.Height - 40) / items.Length; // make what had been 4 rows into number of rows we actually need
            }

			// Calculate first child position
			Point point = new Point(20, m_Description.Bottom + 20);

			// Put items into their correct places
			for (int j = 0; j < columnCount; j++)
			{
				for (int i = 0; i < rowCount; i++)
				{
					// The index is j + 4*i. With 6 entries, line 2 holds entry 2 alone because
					// entry 6 does not exist.
					int index = j + 4*i;
					if(index < items.Length)
					{
                        // Position i,j
						items[index].Location = point;
						items[index].Size = new Size(entryWidth,entryHeight);
						items[index].CalculatePositions();

						point.X += entryWidth;
					}
				}
				point.Y += entryHeight;
				point.X = 20;
			}
		}

		/// <summary>
		/// InitializeComponent
		/// </summary>
        private void InitializeComponent()
        {
			this.SuspendLayout();
			// 
			// m_Title
			// 
			this.m_Title.Name = "m_Title";

			// 
			// m_Description
			// 
			this.m_Description.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_Description.Name = "m_Description";
			this.m_Description.Size = new System.Drawing.Size(776, 44);
			
			//
			// m_overviewEntry
			// 
			this.m_overviewEntry.Name = "m_overviewEntry";
			// 
			// OverviewPage
			// 
			this.Name = "OverviewPage";
			this.ResumeLayout(false);
        }
        #endregion
    }
}
