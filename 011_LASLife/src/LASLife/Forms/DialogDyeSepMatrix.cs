/*
 * Shows a dye separation matrix in an editing dialog whose grid work is done by a
 * ModuleDyeSepMatrix panel that fills most of the form. The constructor takes the matrix
 * dimensions from the array bounds and gives the panel a copy of the values. The Values,
 * DisplayAllCells and Params properties store what they receive and pass it on to the panel.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ImageProcessing;
using SoftwarePatterns;

using VelmeTro.GUI;


namespace LASLife.Forms
{
	/// <summary>
	/// Dialog for editing the dye separation matrix.
	/// </summary>
	public class DialogDyeSepMatrix : VelmeTro.GUI.LMSForm
	{
        #region Member

        private LASLife.Modules.ModuleDyeSepMatrix  m_Panel;
        private double[,]                           m_Values;
        private bool                                m_DisplayAllCells;
        private short                               m_Dyes = 8;
        private short                               m_Channels = 1;
        ITSubjectEntry<ManualDyeSeparationFilter.ParameterSet> m_EntryManualDyeSepParams;
        #endregion

		#region constructor / destructor ****************************************

		public DialogDyeSepMatrix(double[,] values) : base()
		{
            InitializeComponent();

            // The field defaults are always replaced here. For example, an 8 by 4 array has upper
            // bounds 7 and 3, giving 8 dyes and 4 channels, each cast to short.
            m_Dyes = (short)(values.GetUpperBound(0) + 1);
            m_Channels = (short)(values.GetUpperBound(1) + 1);

            // Cloning a double array copies the numbers, so the caller's array and the one shared
            // with the panel are separate.
            m_Values = (double[,])values.Clone();
            m_Panel = new LASLife.Modules.ModuleDyeSepMatrix(m_Values, m_Dyes, m_Channels);
            m_Panel.Name = "m_Panel";
            m_Panel.Anchor = AnchorStyles.Top|AnchorStyles.Bottom|AnchorStyles.Left|AnchorStyles.Right;
            m_Panel.Location = new Point(10,30);
            // With the 592 by 272 client size, the panel starts at 562 by 232. Anchoring on all
            // four sides keeps these margins as the dialog resizes.
            m_Panel.Size = new Size(this.ClientSize.Width-30, this.ClientSize.Height-40);

            this.Controls.Add(m_Panel);

            Text = ResLibrary.ResObj.Instance.GetString("ID_DlgDyeSepMatrix_Text");
		}
        
        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            if (disposing)
            {
                if(components!=null)
                {
                    components.Dispose();
                }

                // The panel is disposed here explicitly, as well as being one of the form's
                // controls.
                if (m_Panel != null)
                {
                    m_Panel.Dispose();
                }
            }
            
            base.Dispose( disposing );
		}

		#endregion
        #region windows designer generated code

        private System.ComponentModel.Container components;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            MinimizeBtnBox.Location = new System.Drawing.Point(537, 5);
            MinimizeBtnBox.Name = "MinimizeBtnBox";
            MaximizeBtnBox.Location = new System.Drawing.Point(554, 5);
            MaximizeBtnBox.Name = "MaximizeBtnBox";
            CloseBtnBox.Location = new System.Drawing.Point(571, 5);
            CloseBtnBox.Name = "CloseBtnBox";
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(592, 272);
            this.MinimumSize = new System.Drawing.Size(200, 200);
            this.Name = "DialogDyeSepMatrix";
            this.Shadow = false;
            this.Text = "Edit Matrix";
        }
        #endregion

		#region properties *******************************************************
        public double[,] Values
        {
            set { 
                // Unlike the constructor, the setter keeps the given array itself, passes it to
                // the panel and rebuilds the grid. m_Dyes and m_Channels keep their constructor
                // values.
                this.m_Values = value;
                m_Panel.Values = value;
                m_Panel.SetupGrid(value);
            }
            get { return this.m_Values; }
        }
        public bool DisplayAllCells
        {
            set { 
                this.m_DisplayAllCells = value;
                m_Panel.DisplayAllCells = this.m_DisplayAllCells;
            }
            get { return this.m_DisplayAllCells; }
        }
        public ITSubjectEntry<ManualDyeSeparationFilter.ParameterSet> Params
        {
            set
            {
                // Params is write-only. It stores the entry and forwards it to the panel.
                m_EntryManualDyeSepParams = value;
                if (m_Panel != null)
                {
                    m_Panel.ParamSubjectEntry = m_EntryManualDyeSepParams;
                }
            }
        }

		#endregion
	}
}
