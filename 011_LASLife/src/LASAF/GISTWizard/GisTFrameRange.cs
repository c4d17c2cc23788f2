/*
 * Builds a fixed 120x88 panel captioned "Range" holding two labelled text boxes, "Frame" and "to",
 * for the start and end of a frame span, and publishes the most recently built instance through a
 * static property so other code can read the boxes.
 */
using System.Drawing;
using System.Windows.Forms;
using cDMS       = CommonDataStructures;
using VelmeTro.GUI;

namespace LASAF.GISTWizard
{
    /// <summary>
    /// User control for the range of frames in z to perform the gist over
    /// </summary>
    public class GISTFrameRange : UserControl
    {
        /// <summary>
        /// Static self reference
        /// </summary>
        private static GISTFrameRange _Instance;

	    #region Private 
        /// <summary>
        /// Designer components
        /// </summary>
        private System.ComponentModel.IContainer components;
        public VelmeTro.GUI.LMSLabel LabelRangeEnd;
        public VelmeTro.GUI.LMSLabel LabelRangeStart;
        public VelmeTro.GUI.LMSControlPanel ControlPanelFrameRange;
        /// <summary>
        /// Both boxes have AutoSubmit off and SubmitTextOnLostFocus on, so entered text is
        /// submitted when focus leaves the box.
        /// </summary>
        public VelmeTro.GUI.RALVONOTextBox TextBoxRangeEnd;
        public VelmeTro.GUI.RALVONOTextBox TextBoxRangeStart;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public GISTFrameRange()
        {
            // Runs before publishing the instance, so the public fields are set before any caller
            // can reach them.
            InitializeComponent();
            // Each new instance replaces the previous one, so Instance always returns the latest.
            _Instance=this;
        }

        /// <summary>
        /// The static instance
        /// </summary>
        public static GISTFrameRange Instance 
        {
            // Returns null until the first instance has been constructed.
            get{ return _Instance; }
        }

        /// <summary>
        /// Clean up resources.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The designer container is released only on an explicit dispose, not during
            // finalization.
            if( disposing ) if( components != null ) components.Dispose();
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ControlPanelFrameRange=new VelmeTro.GUI.LMSControlPanel();
            this.LabelRangeStart=new VelmeTro.GUI.LMSLabel();
            this.LabelRangeEnd=new VelmeTro.GUI.LMSLabel();
            this.TextBoxRangeStart=new VelmeTro.GUI.RALVONOTextBox();
            this.TextBoxRangeEnd=new VelmeTro.GUI.RALVONOTextBox();
            this.ControlPanelFrameRange.SuspendLayout();
            this.SuspendLayout();
            //
            // ControlPanelFrameRange
            //
            this.ControlPanelFrameRange.Animation=true;
            this.ControlPanelFrameRange.BackColor=System.Drawing.Color.Transparent;
            this.ControlPanelFrameRange.CaptionAsLink=false;
            this.ControlPanelFrameRange.CaptionLine=true;
            this.ControlPanelFrameRange.Controls.Add(this.LabelRangeStart);
            this.ControlPanelFrameRange.Controls.Add(this.LabelRangeEnd);
            this.ControlPanelFrameRange.Controls.Add(this.TextBoxRangeStart);
            this.ControlPanelFrameRange.Controls.Add(this.TextBoxRangeEnd);
            this.ControlPanelFrameRange.CornerType=VelmeTro.GUI.RoundedCorner.UpperLeft | VelmeTro.GUI.RoundedCorner.UpperRight;
            this.ControlPanelFrameRange.CustomBackColor=System.Drawing.Color.Transparent;
            this.ControlPanelFrameRange.ExtendedHeight=88;
            this.ControlPanelFrameRange.Floating=false;
            this.ControlPanelFrameRange.FloatingState=false;
            this.ControlPanelFrameRange.Font=new System.Drawing.Font("UniversCond", 8F);
            this.ControlPanelFrameRange.HelpIcon=false;
            this.ControlPanelFrameRange.LMSContextMenu=null;
            this.ControlPanelFrameRange.Location=new System.Drawing.Point(0, 0);
            this.ControlPanelFrameRange.Margin=new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.ControlPanelFrameRange.MdiParent=null;
            this.ControlPanelFrameRange.Name="ControlPanelFrameRange";
            this.ControlPanelFrameRange.Opacity=0;
            this.ControlPanelFrameRange.Owner=null;
            this.ControlPanelFrameRange.PanelState=VelmeTro.GUI.ControlPanelState.Extended;
            this.ControlPanelFrameRange.PanelStyle=VelmeTro.GUI.ControlPanelStyle.Form;
            this.ControlPanelFrameRange.ShowInTaskbar=false;
            this.ControlPanelFrameRange.Size=new System.Drawing.Size(120, 88);
            this.ControlPanelFrameRange.Steps=6;
            this.ControlPanelFrameRange.TabIndex=0;
            this.ControlPanelFrameRange.Text="Range";
            this.ControlPanelFrameRange.TopMost=false;
            this.ControlPanelFrameRange.TransparentBackColorForce=false;
            this.ControlPanelFrameRange.UseBackColor=false;
            //
            // LabelRangeStart
            //
            this.LabelRangeStart.AutoSize=true;
            this.LabelRangeStart.BackColor=System.Drawing.Color.Transparent;
            this.LabelRangeStart.BorderColor=System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.LabelRangeStart.BorderVisible=false;
            this.LabelRangeStart.Font=new System.Drawing.Font("UniversCond", 8F);
            this.LabelRangeStart.LMSContextMenu=null;
            this.LabelRangeStart.Location=new System.Drawing.Point(10, 28);
            this.LabelRangeStart.Margin=new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.LabelRangeStart.Name="LabelRangeStart";
            this.LabelRangeStart.Size=new System.Drawing.Size(36, 13);
            this.LabelRangeStart.TabIndex=1;
            this.LabelRangeStart.Text="Frame";
            //
            // LabelRangeEnd
            //
            this.LabelRangeEnd.AutoSize=true;
            this.LabelRangeEnd.BackColor=System.Drawing.Color.Transparent;
            this.LabelRangeEnd.BorderColor=System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.LabelRangeEnd.BorderVisible=false;
            this.LabelRangeEnd.Font=new System.Drawing.Font("UniversCond", 8F);
            this.LabelRangeEnd.LMSContextMenu=null;
            this.LabelRangeEnd.Location=new System.Drawing.Point(10, 54);
            this.LabelRangeEnd.Margin=new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.LabelRangeEnd.Name="LabelRangeEnd";
            this.LabelRangeEnd.Size=new System.Drawing.Size(16, 13);
            this.LabelRangeEnd.TabIndex=2;
            this.LabelRangeEnd.Text="to";
            //
            // TextBoxRangeStart
            //
            this.TextBoxRangeStart.AutoSubmit=false;
            this.TextBoxRangeStart.BackColor=System.Drawing.Color.Transparent;
            this.TextBoxRangeStart.Border=true;
            this.TextBoxRangeStart.BorderColorBottom=System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.TextBoxRangeStart.BorderColorTop=System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.TextBoxRangeStart.BorderStyle=System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBoxRangeStart.ColorSignalIfSubmitted=true;
            this.TextBoxRangeStart.Font=new System.Drawing.Font("Arial", 8F);
            this.TextBoxRangeStart.ForeColor=System.Drawing.Color.Black;
            this.TextBoxRangeStart.IsDoubleDigit=false;
            this.TextBoxRangeStart.IsIntDigit=false;
            this.TextBoxRangeStart.LMSContextMenu=null;
            this.TextBoxRangeStart.Location=new System.Drawing.Point(46, 26);
            this.TextBoxRangeStart.Margin=new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.TextBoxRangeStart.Name="TextBoxRangeStart";
            this.TextBoxRangeStart.SignalColor=System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.TextBoxRangeStart.SignalInterval=100;
            this.TextBoxRangeStart.Size=new System.Drawing.Size(60, 20);
            this.TextBoxRangeStart.SubmitInterval=2000;
            this.TextBoxRangeStart.SubmitTextOnLostFocus=true;
            this.TextBoxRangeStart.TabIndex=3;
            this.TextBoxRangeStart.TextAlign=System.Windows.Forms.HorizontalAlignment.Right;
            //
            // TextBoxRangeEnd
            //
            this.TextBoxRangeEnd.AutoSubmit=false;
            this.TextBoxRangeEnd.BackColor=System.Drawing.Color.Transparent;
            this.TextBoxRangeEnd.Border=true;
            this.TextBoxRangeEnd.BorderColorBottom=System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.TextBoxRangeEnd.BorderColorTop=System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.TextBoxRangeEnd.BorderStyle=System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBoxRangeEnd.ColorSignalIfSubmitted=true;
            this.TextBoxRangeEnd.Font=new System.Drawing.Font("Arial", 8F);
            this.TextBoxRangeEnd.ForeColor=System.Drawing.Color.Black;
            this.TextBoxRangeEnd.IsDoubleDigit=false;
            this.TextBoxRangeEnd.IsIntDigit=false;
            this.TextBoxRangeEnd.LMSContextMenu=null;
            this.TextBoxRangeEnd.Location=new System.Drawing.Point(46, 52);
            this.TextBoxRangeEnd.Margin=new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.TextBoxRangeEnd.Name="TextBoxRangeEnd";
            this.TextBoxRangeEnd.SignalColor=System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.TextBoxRangeEnd.SignalInterval=100;
            this.TextBoxRangeEnd.Size=new System.Drawing.Size(60, 20);
            this.TextBoxRangeEnd.SubmitInterval=2000;
            this.TextBoxRangeEnd.SubmitTextOnLostFocus=true;
            this.TextBoxRangeEnd.TabIndex=4;
            this.TextBoxRangeEnd.TextAlign=System.Windows.Forms.HorizontalAlignment.Right;
            //
            // GISTFrameRange
            //
            this.AutoScaleMode=System.Windows.Forms.AutoScaleMode.None;
            this.BackColor=System.Drawing.Color.Transparent;
            this.Controls.Add(this.ControlPanelFrameRange);
            this.Name="GISTFrameRange";
            this.Size=new System.Drawing.Size(120, 88);
            this.ControlPanelFrameRange.ResumeLayout(false);
            this.ControlPanelFrameRange.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
