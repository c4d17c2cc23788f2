/*
 * Builds a fixed-size control with a panel holding a single-column eventlist view, a base-name
 * text box and label, and a Merge button, all set up in InitializeComponent. The constructor runs
 * that setup, then stores itself in a static field read through Instance.
 */
#region Using directives

using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Timers;        

using VelmeTro.GUI;

using LASAF.Forms;

#endregion Using directives

namespace  LASAF.GISTWizard
{
    /// <summary>
    /// Description of GISTEventlistMerging.
    /// </summary>
    public class  GISTEventlistMerging : System.Windows.Forms.UserControl
    {
        private IContainer components;
        public LMSControlPanel PanelEventlistMerging;
        protected LMSListView ListViewEventlist;
        protected LMSLabel LabelEventlistName;
        protected LMSButton ButtonMerging;
        protected RALVONOTextBox TextBoxEventlistName;


        protected override void Dispose(bool disposing)
        {
            if (disposing) 
                if (components != null) 
                    components.Dispose();
            
            base.Dispose(disposing);
        }

        /// <summary>Required method for Designer support - do notmodify
        /// the contents of this method with the code editor.</summary>
        private void  InitializeComponent()
        {
            VelmeTro.Collections.GLColumn glColumn1 = new VelmeTro.Collections.GLColumn();
            this.PanelEventlistMerging = new VelmeTro.GUI.LMSControlPanel();
            this.ListViewEventlist = new VelmeTro.GUI.LMSListView();
            this.TextBoxEventlistName = new VelmeTro.GUI.RALVONOTextBox();
            this.LabelEventlistName = new VelmeTro.GUI.LMSLabel();
            this.ButtonMerging = new VelmeTro.GUI.LMSButton();
            this.PanelEventlistMerging.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanelEventlistMerging
            // 
            this.PanelEventlistMerging.Animation = true;
            this.PanelEventlistMerging.BackColor = System.Drawing.Color.Transparent;
            this.PanelEventlistMerging.CaptionAsLink = false;
            this.PanelEventlistMerging.CaptionLine = true;
            this.PanelEventlistMerging.Controls.Add(this.ListViewEventlist);
            this.PanelEventlistMerging.Controls.Add(this.TextBoxEventlistName);
            this.PanelEventlistMerging.Controls.Add(this.LabelEventlistName);
            this.PanelEventlistMerging.Controls.Add(this.ButtonMerging);
            this.PanelEventlistMerging.CornerType = VelmeTro.GUI.RoundedCorner.gl_cornerAll;
            this.PanelEventlistMerging.CustomBackColor = System.Drawing.Color.Transparent;
            this.PanelEventlistMerging.ExtendedHeight = 266;
            this.PanelEventlistMerging.Floating = false;
            this.PanelEventlistMerging.FloatingState = false;
            this.PanelEventlistMerging.Font = new System.Drawing.Font("UniversCond", 8F);
            this.PanelEventlistMerging.HelpIcon = false;
            this.PanelEventlistMerging.RALVONOContextMenu = null;
            this.PanelEventlistMerging.Location = new System.Drawing.Point(0, 0);
            this.PanelEventlistMerging.MdiParent = null;
            this.PanelEventlistMerging.Name = "PanelEventlistMerging";
            this.PanelEventlistMerging.Opacity = 0;
            this.PanelEventlistMerging.Owner = null;
            this.PanelEventlistMerging.PanelState = VelmeTro.GUI.ControlPanelState.Extended;
            this.PanelEventlistMerging.PanelStyle = VelmeTro.GUI.ControlPanelStyle.NoResize;
            this.PanelEventlistMerging.ShowInTaskbar = false;
            this.PanelEventlistMerging.Size = new System.Drawing.Size(297, 266);
            this.PanelEventlistMerging.Steps = ((byte)(6));
            this.PanelEventlistMerging.TabIndex = 0;
            this.PanelEventlistMerging.Text = "Eventlist Merging";
            this.PanelEventlistMerging.TopMost = false;
            this.PanelEventlistMerging.TransparentBackColorForce = false;
            this.PanelEventlistMerging.UseBackColor = false;
            // 
            // ListViewEventlist
            // 
            this.ListViewEventlist.AllowColumnResize = true;
            this.ListViewEventlist.AllowMultiselect = false;
            this.ListViewEventlist.AlternateBackground = System.Drawing.Color.DarkGreen;
            this.ListViewEventlist.AlternatingColors = false;
            this.ListViewEventlist.AutoHeight = true;
            this.ListViewEventlist.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(13)))), ((int)(((byte)(13)))), ((int)(((byte)(11)))));
            this.ListViewEventlist.BackgroundStretchToFit = true;
            glColumn1.ActivatedEmbeddedType = VelmeTro.GUI.GLActivatedEmbeddedTypes.gl_EW_None;
            glColumn1.CheckBoxes = false;
            glColumn1.ImageIndex = -1;
            glColumn1.Name = "ColumnEvents";
            glColumn1.NumericSort = false;
            glColumn1.Text = "Eventlists";
            glColumn1.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            glColumn1.Width = 250;
            this.ListViewEventlist.Columns.AddRange(new VelmeTro.Collections.GLColumn[] {
            glColumn1});
            this.ListViewEventlist.Font = new System.Drawing.Font("UniversCond", 8F);
            this.ListViewEventlist.FullRowSelect = true;
            this.ListViewEventlist.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.ListViewEventlist.GridLines = VelmeTro.GUI.GLGridLines.gl_grid_None;
            this.ListViewEventlist.GridLineStyle = VelmeTro.GUI.GLGridLineStyles.gl_grid_DashDotDot;
            this.ListViewEventlist.GridTypes = VelmeTro.GUI.GLGridTypes.gl_grid_None;
            this.ListViewEventlist.HeaderHeight = 22;
            this.ListViewEventlist.HeaderVisible = true;
            this.ListViewEventlist.HeaderWordWrap = false;
            this.ListViewEventlist.HotColumnTracking = false;
            this.ListViewEventlist.HotItemTracking = false;
            this.ListViewEventlist.HotTrackingColor = System.Drawing.Color.LightGray;
            this.ListViewEventlist.HoverEvents = false;
            this.ListViewEventlist.HoverTime = 1;
            this.ListViewEventlist.ImageList = null;
            this.ListViewEventlist.ItemHeight = 18;
            this.ListViewEventlist.ItemWordWrap = false;
            this.ListViewEventlist.RALVONOContextMenu = null;
            this.ListViewEventlist.Location = new System.Drawing.Point(23, 35);
            this.ListViewEventlist.Name = "ListViewEventlist";
            this.ListViewEventlist.Selectable = false;
            this.ListViewEventlist.SelectedTextColor = System.Drawing.Color.White;
            this.ListViewEventlist.SelectionColor = System.Drawing.Color.DarkBlue;
            this.ListViewEventlist.ShowBorder = true;
            this.ListViewEventlist.ShowFocusRect = false;
            this.ListViewEventlist.Size = new System.Drawing.Size(250, 132);
            this.ListViewEventlist.SortType = VelmeTro.GUI.SortTypes.gl_Desc;
            this.ListViewEventlist.SuperFlatHeaderColor = System.Drawing.Color.White;
            this.ListViewEventlist.TabIndex = 20;
            this.ListViewEventlist.Text = "Selected Eventlists";
            this.ListViewEventlist.ToolTipsEnabled = false;
            // 
            // TextBoxEventlistName
            // 
            this.TextBoxEventlistName.AutoSubmit = false;
            this.TextBoxEventlistName.BackColor = System.Drawing.Color.White;
            this.TextBoxEventlistName.Border = true;
            this.TextBoxEventlistName.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.TextBoxEventlistName.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.TextBoxEventlistName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBoxEventlistName.ColorSignalIfSubmitted = true;
            this.TextBoxEventlistName.Font = new System.Drawing.Font("Arial", 8F);
            this.TextBoxEventlistName.ForeColor = System.Drawing.Color.Black;
            this.TextBoxEventlistName.IsDoubleDigit = false;
            this.TextBoxEventlistName.IsIntDigit = false;
            this.TextBoxEventlistName.RALVONOContextMenu = null;
            this.TextBoxEventlistName.Location = new System.Drawing.Point(129, 187);
            this.TextBoxEventlistName.Name = "TextBoxEventlistName";
            this.TextBoxEventlistName.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.TextBoxEventlistName.SignalInterval = 100;
            this.TextBoxEventlistName.Size = new System.Drawing.Size(144, 20);
            this.TextBoxEventlistName.SubmitInterval = 2000;
            this.TextBoxEventlistName.SubmitTextOnLostFocus = true;
            this.TextBoxEventlistName.TabIndex = 19;
            // 
            // LabelEventlistName
            // 
            this.LabelEventlistName.AutoSize = true;
            this.LabelEventlistName.BackColor = System.Drawing.Color.Transparent;
            this.LabelEventlistName.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.LabelEventlistName.BorderVisible = false;
            this.LabelEventlistName.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelEventlistName.RALVONOContextMenu = null;
            this.LabelEventlistName.Location = new System.Drawing.Point(21, 189);
            this.LabelEventlistName.Name = "LabelEventlistName";
            this.LabelEventlistName.Size = new System.Drawing.Size(102, 13);
            this.LabelEventlistName.TabIndex = 3;
            this.LabelEventlistName.Text = "Eventlist Base Name:";
            // 
            // ButtonMerging
            // 
            this.ButtonMerging.BackColor = System.Drawing.Color.Transparent;
            this.ButtonMerging.CornerType = VelmeTro.GUI.RoundedCorner.gl_cornerAll;
            this.ButtonMerging.FixAlignment = true;
            this.ButtonMerging.FixButtonSize = VelmeTro.GUI.ButtonSize.gl_normal10x25;
            this.ButtonMerging.Font = new System.Drawing.Font("UniversCond", 8F);
            this.ButtonMerging.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.ButtonMerging.RALVONOContextMenu = null;
            this.ButtonMerging.Location = new System.Drawing.Point(208, 223);
            this.ButtonMerging.Name = "ButtonMerging";
            this.ButtonMerging.SecondTextLine = "";
            this.ButtonMerging.Size = new System.Drawing.Size(65, 25);
            this.ButtonMerging.TabIndex = 16;
            this.ButtonMerging.Text = "Merge";
            this.ButtonMerging.UseVisualStyleBackColor = true;
            this.ButtonMerging.Valid = false;
            // 
            // GISTEventlistMerging
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.PanelEventlistMerging);
            this.Name = "GISTEventlistMerging";
            this.Size = new System.Drawing.Size(297, 266);
            this.PanelEventlistMerging.ResumeLayout(false);
            this.PanelEventlistMerging.PerformLayout();
            this.ResumeLayout(false);

        }        
     
        public GISTEventlistMerging()
        {
            // The child controls must exist before the object is published through Instance.
            InitializeComponent();
            // a static variable to access this GUI component
            mInstance = this;
        }

        /// <summary>
        /// Each construction overwrites this, so Instance returns the latest control created, or
        /// null before any exists.
        /// </summary>
        private static GISTEventlistMerging mInstance = null;
        public static GISTEventlistMerging Instance
        {
            get
            {
                return mInstance;
            }
        }
      
    }
}
