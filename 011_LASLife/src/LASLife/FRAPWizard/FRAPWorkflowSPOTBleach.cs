/*
 * Shows a fixed, numbered five-step instruction column for point bleaching: a heading, step labels
 * joined by downward arrows, and a closing pointer to the "Time Course" step. InitializeComponent
 * builds the bleach layout when the panel is constructed. ChangeTexts switches between that layout
 * and a cell manipulation layout with longer step texts. Both layouts use the same ten control
 * fields, so whichever method ran last decides what those fields hold and what is shown. No
 * handlers are attached here; the panel only presents text.
 */
using System.ComponentModel;
using LASLife.Controls;
using Microsoft.Win32;
using VelmeTro.GUI;
using System.Drawing;
using VelmeTro;
using System.Windows.Forms;
namespace LASLife.FRAPWizard
{
    /// <summary>
    /// Beyond its base, the only state this panel holds is the label and arrow fields below.
    /// </summary>
    public class FRAPWorkflowSPOTBleach : VelmeTro.GUI.RALVONOPanel
    {
        /// <summary>
        /// Holds components to be released together in Dispose; the null check there lets the panel
        /// dispose without error when nothing was ever put in it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The container is released only on an explicit dispose (disposing true), following the
        /// standard pattern where finalization must not touch other managed objects. The base call
        /// comes last, after the panel's own resources are released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The six labels hold the heading (lmsLabel1) and steps 1 to 5 (lmsLabel2, lmsLabelMethod,
        /// lmsLabel7, lmsLabel8, lmsLabel3). The four arrows sit between consecutive steps in the
        /// order arrowControl4, arrowControl1, arrowControl2, arrowControl3.
        /// </summary>
        private VelmeTro.GUI.LMSLabel lmsLabel8;
        private ArrowControl arrowControl2;
        private VelmeTro.GUI.LMSLabel lmsLabel7;
        private ArrowControl arrowControl1;
        private ArrowControl arrowControl4;
        private VelmeTro.GUI.LMSLabel lmsLabelMethod;
        private VelmeTro.GUI.LMSLabel lmsLabel2;
        private VelmeTro.GUI.LMSLabel lmsLabel1;
        private ArrowControl arrowControl3;
        private VelmeTro.GUI.LMSLabel lmsLabel3;
        /// <summary>
        /// Creates all ten controls anew, sets the bleach texts and positions, and adds them to the
        /// panel. Layout is suspended while properties are set, so the panel is not laid out after
        /// each change. Vertical positions chain from top to bottom: step 1 at y 90 with height 44
        /// ends at 134, the arrow at 137 with height 50 ends at 187, and step 2 starts at 190. A
        /// second call replaces the fields with fresh controls, so the previous ones have to be
        /// disposed first, as ChangeTexts does.
        /// </summary>
        private void InitializeComponent()
        {
            lmsLabel8 = new VelmeTro.GUI.LMSLabel();
            lmsLabel7 = new VelmeTro.GUI.LMSLabel();
            lmsLabelMethod = new VelmeTro.GUI.LMSLabel();
            lmsLabel2 = new VelmeTro.GUI.LMSLabel();
            lmsLabel1 = new VelmeTro.GUI.LMSLabel();
            lmsLabel3 = new VelmeTro.GUI.LMSLabel();
            arrowControl3 = new ArrowControl();
            arrowControl2 = new ArrowControl();
            arrowControl1 = new ArrowControl();
            arrowControl4 = new ArrowControl();
            this.SuspendLayout();
            // 
            // lmsLabel8
            // 
            this.lmsLabel8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lmsLabel8.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.lmsLabel8.BorderVisible = false;
            this.lmsLabel8.Font = new System.Drawing.Font("UniversCond", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmsLabel8.LMSContextMenu = null;
            this.lmsLabel8.Location = new System.Drawing.Point(7, 367);
            this.lmsLabel8.Name = "lmsLabel8";
            this.lmsLabel8.Size = new System.Drawing.Size(350, 54);
            this.lmsLabel8.TabIndex = 32;
            this.lmsLabel8.Text = "4. Define the laser line and intensity of the Bleach Point";
            this.lmsLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lmsLabel7
            // 
            this.lmsLabel7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lmsLabel7.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.lmsLabel7.BorderVisible = false;
            this.lmsLabel7.Font = new System.Drawing.Font("UniversCond", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmsLabel7.LMSContextMenu = null;
            this.lmsLabel7.Location = new System.Drawing.Point(7, 269);
            this.lmsLabel7.Name = "lmsLabel7";
            this.lmsLabel7.Size = new System.Drawing.Size(350, 42);
            this.lmsLabel7.TabIndex = 30;
            this.lmsLabel7.Text = "3. Optionally press \"Calibration\" for Beam Park Calibration";
            this.lmsLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lmsLabelMethod
            // 
            this.lmsLabelMethod.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lmsLabelMethod.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.lmsLabelMethod.BorderVisible = false;
            this.lmsLabelMethod.Font = new System.Drawing.Font("UniversCond", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmsLabelMethod.LMSContextMenu = null;
            this.lmsLabelMethod.Location = new System.Drawing.Point(7, 190);
            this.lmsLabelMethod.Name = "lmsLabelMethod";
            this.lmsLabelMethod.Size = new System.Drawing.Size(350, 23);
            this.lmsLabelMethod.TabIndex = 23;
            this.lmsLabelMethod.Text = "2. Define the Duration of Bleach Point";
            this.lmsLabelMethod.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lmsLabel2
            // 
            this.lmsLabel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lmsLabel2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.lmsLabel2.BorderVisible = false;
            this.lmsLabel2.Font = new System.Drawing.Font("UniversCond", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmsLabel2.LMSContextMenu = null;
            this.lmsLabel2.Location = new System.Drawing.Point(7, 90);
            this.lmsLabel2.Name = "lmsLabel2";
            this.lmsLabel2.Size = new System.Drawing.Size(350, 44);
            this.lmsLabel2.TabIndex = 22;
            this.lmsLabel2.Text = "1. Define the positions of the Bleach Point in the Viewer Tool";
            this.lmsLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lmsLabel1
            // 
            this.lmsLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lmsLabel1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.lmsLabel1.BorderVisible = false;
            this.lmsLabel1.Font = new System.Drawing.Font("UniversCond", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmsLabel1.LMSContextMenu = null;
            this.lmsLabel1.Location = new System.Drawing.Point(0, 13);
            this.lmsLabel1.Name = "lmsLabel1";
            this.lmsLabel1.Size = new System.Drawing.Size(339, 40);
            this.lmsLabel1.TabIndex = 21;
            this.lmsLabel1.Text = "Select mode of bleaching - Define setting for each Bleach Point";
            this.lmsLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lmsLabel3
            // 
            this.lmsLabel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lmsLabel3.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.lmsLabel3.BorderVisible = false;
            this.lmsLabel3.Font = new System.Drawing.Font("UniversCond", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmsLabel3.LMSContextMenu = null;
            this.lmsLabel3.Location = new System.Drawing.Point(0, 477);
            this.lmsLabel3.Name = "lmsLabel3";
            this.lmsLabel3.Size = new System.Drawing.Size(376, 23);
            this.lmsLabel3.TabIndex = 34;
            this.lmsLabel3.Text = "5. Proceed to step \"Time Course\"";
            this.lmsLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // arrowControl3
            // 
            this.arrowControl3.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.arrowControl3.Direction = LASLife.Controls.ArrowDirection.Bottom;
            this.arrowControl3.Location = new System.Drawing.Point(167, 424);
            this.arrowControl3.Name = "arrowControl3";
            this.arrowControl3.Offset = 12;
            this.arrowControl3.Size = new System.Drawing.Size(40, 50);
            this.arrowControl3.TabIndex = 33;
            this.arrowControl3.Text = "arrowControl3";
            // 
            // arrowControl2
            // 
            this.arrowControl2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.arrowControl2.Direction = LASLife.Controls.ArrowDirection.Bottom;
            this.arrowControl2.Location = new System.Drawing.Point(167, 314);
            this.arrowControl2.Name = "arrowControl2";
            this.arrowControl2.Offset = 12;
            this.arrowControl2.Size = new System.Drawing.Size(40, 50);
            this.arrowControl2.TabIndex = 31;
            this.arrowControl2.Text = "arrowControl2";
            // 
            // arrowControl1
            // 
            this.arrowControl1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.arrowControl1.Direction = LASLife.Controls.ArrowDirection.Bottom;
            this.arrowControl1.Location = new System.Drawing.Point(167, 216);
            this.arrowControl1.Name = "arrowControl1";
            this.arrowControl1.Offset = 12;
            this.arrowControl1.Size = new System.Drawing.Size(40, 50);
            this.arrowControl1.TabIndex = 29;
            this.arrowControl1.Text = "arrowControl1";
            // 
            // arrowControl4
            // 
            this.arrowControl4.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.arrowControl4.Direction = LASLife.Controls.ArrowDirection.Bottom;
            this.arrowControl4.Location = new System.Drawing.Point(167, 137);
            this.arrowControl4.Name = "arrowControl4";
            this.arrowControl4.Offset = 12;
            this.arrowControl4.Size = new System.Drawing.Size(40, 50);
            this.arrowControl4.TabIndex = 24;
            this.arrowControl4.Text = "arrowControl1";
            // 
            // FRAPWorkflowSPOTBleach
            // 
            this.Controls.Add(this.lmsLabel3);
            this.Controls.Add(this.arrowControl3);
            this.Controls.Add(this.lmsLabel8);
            this.Controls.Add(this.arrowControl2);
            this.Controls.Add(this.lmsLabel7);
            this.Controls.Add(this.arrowControl1);
            this.Controls.Add(this.arrowControl4);
            this.Controls.Add(this.lmsLabelMethod);
            this.Controls.Add(this.lmsLabel2);
            this.Controls.Add(this.lmsLabel1);
            this.Name = "FRAPWorkflowSPOTBleach";
            this.Size = new System.Drawing.Size(376, 650);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Starts in the bleach layout; ChangeTexts(true) has to be called to show the cell
        /// manipulation texts.
        /// </summary>
        public FRAPWorkflowSPOTBleach()
        {
            InitializeComponent();
        }

        /// <summary>
        /// For true, edits the existing controls in place; for false, discards them and rebuilds
        /// the bleach layout. Repeating either call gives the same result, and the panel size stays
        /// 376 by 650 in both layouts.
        /// </summary>
        public void ChangeTexts(bool bIsCellManipulation)
        {
            if (bIsCellManipulation)
            {
                // The controls stay in the panel's collection and only their properties change, so
                // no Controls.Add is needed in this branch.
                this.SuspendLayout();
                this.lmsLabel8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                            | System.Windows.Forms.AnchorStyles.Right)));
                this.lmsLabel8.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
                this.lmsLabel8.BorderVisible = false;
                this.lmsLabel8.Font = new System.Drawing.Font("UniversCond", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                // Step 4 moves from y 367 to 430. Its x goes from 7 to 13 and its width from 350
                // to 344, so the right edge stays at 357 as in the bleach layout.
                this.lmsLabel8.Location = new System.Drawing.Point(13, 430);
                this.lmsLabel8.Size = new System.Drawing.Size(344, 54);
                this.lmsLabel8.TabIndex = 32;
                this.lmsLabel8.Text = "4. Define laser line and intensity for each ROI";
                this.lmsLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                // 
                // lmsLabel7
                // 
                this.lmsLabel7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                            | System.Windows.Forms.AnchorStyles.Right)));
                this.lmsLabel7.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
                this.lmsLabel7.BorderVisible = false;
                this.lmsLabel7.Font = new System.Drawing.Font("UniversCond", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.lmsLabel7.Location = new System.Drawing.Point(13, 321);
                this.lmsLabel7.Name = "lmsLabel7";
                this.lmsLabel7.Size = new System.Drawing.Size(344, 42);
                this.lmsLabel7.TabIndex = 30;
                this.lmsLabel7.Text = "3. Optionally press \"Calibration\" for beam park calibration";
                this.lmsLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                // 
                // lmsLabelMethod
                // 
                this.lmsLabelMethod.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                            | System.Windows.Forms.AnchorStyles.Right)));
                this.lmsLabelMethod.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
                this.lmsLabelMethod.BorderVisible = false;
                this.lmsLabelMethod.Font = new System.Drawing.Font("UniversCond", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.lmsLabelMethod.LMSContextMenu = null;
                this.lmsLabelMethod.Location = new System.Drawing.Point(10, 190);
                // Step 2 grows from 23 to 67 pixels high to fit the longer text, which pushes
                // everything below it down. For example, arrowControl1 moves from 216 to 261, step
                // 3 from 269 to 321, and step 5 from 477 to 554.
                this.lmsLabelMethod.Size = new System.Drawing.Size(347, 67);
                this.lmsLabelMethod.TabIndex = 23;
                this.lmsLabelMethod.Text = "2. Define the duration of the Bleach Point or the speed, with which the laser is move" +
    "d along the line displayed for the selected ROI";
                this.lmsLabelMethod.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                // 
                // lmsLabel2
                // 
                this.lmsLabel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                            | System.Windows.Forms.AnchorStyles.Right)));
                this.lmsLabel2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
                this.lmsLabel2.BorderVisible = false;
                this.lmsLabel2.Font = new System.Drawing.Font("UniversCond", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.lmsLabel2.LMSContextMenu = null;
                this.lmsLabel2.Location = new System.Drawing.Point(10, 90);
                this.lmsLabel2.Size = new System.Drawing.Size(347, 44);
                this.lmsLabel2.TabIndex = 22;
                this.lmsLabel2.Text = "1. Define the position of the line and/or Bleach Point in the Viewer Tool";
                this.lmsLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                // 
                // lmsLabel1
                // 
                this.lmsLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                            | System.Windows.Forms.AnchorStyles.Right)));
                this.lmsLabel1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
                this.lmsLabel1.BorderVisible = false;
                this.lmsLabel1.Font = new System.Drawing.Font("UniversCond", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.lmsLabel1.LMSContextMenu = null;
                this.lmsLabel1.Location = new System.Drawing.Point(10, 13);
                this.lmsLabel1.Size = new System.Drawing.Size(347, 40);
                this.lmsLabel1.TabIndex = 21;
                this.lmsLabel1.Text = "Select the mode of manipulation - Define settings for each ROI to manipulate";
                this.lmsLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                // 
                // lmsLabel3
                // 
                this.lmsLabel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                            | System.Windows.Forms.AnchorStyles.Right)));
                this.lmsLabel3.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
                this.lmsLabel3.BorderVisible = false;
                this.lmsLabel3.Font = new System.Drawing.Font("UniversCond", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.lmsLabel3.LMSContextMenu = null;
                this.lmsLabel3.Location = new System.Drawing.Point(13, 554);
                this.lmsLabel3.Size = new System.Drawing.Size(344, 23);
                this.lmsLabel3.TabIndex = 34;
                this.lmsLabel3.Text = "5. Proceed to step \"Time Course\"";
                this.lmsLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                // 
                // arrowControl3
                // 
                this.arrowControl3.Anchor = System.Windows.Forms.AnchorStyles.Top;
                this.arrowControl3.Direction = LASLife.Controls.ArrowDirection.Bottom;
                // Moves from 424 to 487, the same 63-pixel shift that step 4 above it received.
                this.arrowControl3.Location = new System.Drawing.Point(167, 487);
                this.arrowControl3.Offset = 12;
                this.arrowControl3.Size = new System.Drawing.Size(40, 50);
                this.arrowControl3.TabIndex = 33;
                this.arrowControl3.Text = "arrowControl3";
                // 
                // arrowControl2
                // 
                this.arrowControl2.Anchor = System.Windows.Forms.AnchorStyles.Top;
                this.arrowControl2.Direction = LASLife.Controls.ArrowDirection.Bottom;
                this.arrowControl2.Location = new System.Drawing.Point(167, 377);
                this.arrowControl2.Offset = 12;
                this.arrowControl2.Size = new System.Drawing.Size(40, 50);
                this.arrowControl2.TabIndex = 31;
                this.arrowControl2.Text = "arrowControl2";
                // 
                // arrowControl1
                // 
                this.arrowControl1.Anchor = System.Windows.Forms.AnchorStyles.Top;
                this.arrowControl1.Direction = LASLife.Controls.ArrowDirection.Bottom;
                this.arrowControl1.Location = new System.Drawing.Point(167, 261);
                this.arrowControl1.Offset = 12;
                this.arrowControl1.Size = new System.Drawing.Size(40, 50);
                this.arrowControl1.TabIndex = 29;
                this.arrowControl1.Text = "arrowControl1";
                // 
                // arrowControl4
                // 
                this.arrowControl4.Anchor = System.Windows.Forms.AnchorStyles.Top;
                this.arrowControl4.Direction = LASLife.Controls.ArrowDirection.Bottom;
                // Keeps y 137 because step 1 keeps its position and height; only the controls from
                // step 2 downward shift.
                this.arrowControl4.Location = new System.Drawing.Point(167, 137);
                this.arrowControl4.Offset = 12;
                this.arrowControl4.Size = new System.Drawing.Size(40, 50);
                this.arrowControl4.TabIndex = 24;
                this.arrowControl4.Text = "arrowControl1";
                // 
                // FRAPWorkflowSPOTBleach
                // 
                this.Size = new System.Drawing.Size(376, 650);
                // Pairs with the SuspendLayout at the start of this branch; passing false resumes
                // layout without forcing an immediate layout pass.
                this.ResumeLayout(false);
            }
            else
            {
                // Rebuilding here restores the bleach texts and positions; the controls of the
                // earlier layout are disposed first, so no second set lies on top of them.
                foreach (Control oldControl in new Control[] { lmsLabel1, lmsLabel2, lmsLabel3, lmsLabelMethod, lmsLabel7, lmsLabel8, arrowControl1, arrowControl2, arrowControl3, arrowControl4 })
                {
                    // Disposing a WinForms control removes it from its parent's Controls
                    // collection, so after the rebuild the panel holds only the new set.
                    oldControl.Dispose();
                }
                // Reassigns all ten fields and adds the new controls, restoring the bleach texts
                // such as "2. Define the Duration of Bleach Point" and the shorter step 2 height
                // of 23.
                InitializeComponent();
            }
        }
        }
}
