/*
 * Builds a wizard panel of fixed instruction text, with labels for numbered steps stacked
 * vertically and downward arrows between them. InitializeComponent creates the default bleaching
 * layout. It reads the hardware server's resonant-scanner flag to decide whether the lmsLabel4
 * sub-step is laid out, which in turn sets how far the later rows move up and how the sub-steps
 * are numbered. ChangeTexts then either rewrites the same controls in place for a small version or
 * a cell-manipulation variant, or disposes every child and rebuilds the default layout. The
 * constructor must run InitializeComponent first, because ChangeTexts works on the instances that
 * call assigns to the fields.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using LASLife.Controls;
using VelmeTro.GUI;
using VelmeTro.General;

namespace LASLife.FRAPWizard
{	
	/// <summary>
	/// Wizard step describing how to define the bleach ROIs and the bleaching method.
	/// </summary>
	public class FRAPWorkflowROIBleach : RALVONOPanel
	{
		/// <summary>
		/// Disposed in Dispose only when non-null; nothing in this class assigns it, so the null
		/// check there is what keeps that call from failing.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Default roles: lmsLabel1 is the heading, lmsLabel2 is step 1, lmsLabelMethod heads step
		/// 2, lmsLabel3 to lmsLabel6 are sub-steps of step 2, and lmsLabel7 and lmsLabel8 are steps
		/// 3 and 4; ChangeTexts rewrites or hides these same instances, so a label's role depends
		/// on the variant last applied.
		/// </summary>
		private LMSLabel lmsLabel1;
		private LMSLabel lmsLabel2;
		private LMSLabel lmsLabelMethod;
		/// <summary>
		/// Default placement puts arrowControl4 between steps 1 and 2, arrowControl1 below the
		/// sub-steps and arrowControl2 between steps 3 and 4; the small version moves arrowControl1
		/// under step 1 and arrowControl4 under step 3.
		/// </summary>
		private ArrowControl arrowControl4;
		private LMSLabel lmsLabel3;
		private LMSLabel lmsLabel4;
		private LMSLabel lmsLabel5;
		private LMSLabel lmsLabel6;
		private ArrowControl arrowControl1;
		private LMSLabel lmsLabel7;
		private ArrowControl arrowControl2;
		private LMSLabel lmsLabel8;
		

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed children are released only on an explicit Dispose; on the finalizer path
			// (disposing false) control goes straight to the base call.
			if( disposing )
			{
				if (components != null) {
					components.Dispose();
				}
			}
			// Must run on both paths: the base Control disposal releases the window handle and the
			// child controls held in Controls.
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FRAPWorkflowROIBleach));
			this.lmsLabel1 = new LMSLabel();
			this.lmsLabel2 = new LMSLabel();
			this.lmsLabelMethod = new LMSLabel();
			this.lmsLabel3 = new LMSLabel();
			this.lmsLabel4 = new LMSLabel();
			this.lmsLabel5 = new LMSLabel();
			this.lmsLabel6 = new LMSLabel();
			this.lmsLabel7 = new LMSLabel();
			this.lmsLabel8 = new LMSLabel();
			this.arrowControl2 = new ArrowControl();
			this.arrowControl1 = new ArrowControl();
			this.arrowControl4 = new ArrowControl();
			this.SuspendLayout();

			//
			// lmsLabel1
			// 
			this.lmsLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			            | System.Windows.Forms.AnchorStyles.Right)));

			this.lmsLabel1.Font = new Font(FontHelper.FontName, 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.lmsLabel1.LMSContextMenu = null;
			this.lmsLabel1.Location = new System.Drawing.Point(0, 13);
			this.lmsLabel1.Name = "lmsLabel1";
			this.lmsLabel1.Size = new System.Drawing.Size(390, 40);
			this.lmsLabel1.TabIndex = 0;
			this.lmsLabel1.Text = "Select mode of bleaching - Define setting for each Bleach-ROI";
			this.lmsLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

			// 
			// lmsLabel2
			// 
			this.lmsLabel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			            | System.Windows.Forms.AnchorStyles.Right)));

			this.lmsLabel2.Font = new Font(FontHelper.FontName, 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.lmsLabel2.LMSContextMenu = null;
			this.lmsLabel2.Location = new System.Drawing.Point(29, 72);
			this.lmsLabel2.Name = "lmsLabel2";
			this.lmsLabel2.Size = new System.Drawing.Size(338, 40);
			this.lmsLabel2.TabIndex = 1;
			this.lmsLabel2.Text = "1. Define the positions of the Bleach-ROI in the Viewer Tool";
			this.lmsLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lmsLabelMethod
			// 
			this.lmsLabelMethod.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			            | System.Windows.Forms.AnchorStyles.Right)));

			this.lmsLabelMethod.Font = new Font(FontHelper.FontName, 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.lmsLabelMethod.LMSContextMenu = null;
			this.lmsLabelMethod.Location = new System.Drawing.Point(1, 168);
			this.lmsLabelMethod.Name = "lmsLabelMethod";
			this.lmsLabelMethod.Size = new System.Drawing.Size(398, 23);
			this.lmsLabelMethod.TabIndex = 11;
			this.lmsLabelMethod.Text = "2. Define method of bleaching";
			this.lmsLabelMethod.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lmsLabel3
			// 
			this.lmsLabel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			            | System.Windows.Forms.AnchorStyles.Right)));

			this.lmsLabel3.Font = new Font(FontHelper.FontName, 9.749999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.lmsLabel3.LMSContextMenu = null;
			this.lmsLabel3.Location = new System.Drawing.Point(3, 191);
			this.lmsLabel3.Name = "lmsLabel3";
			this.lmsLabel3.Size = new System.Drawing.Size(384, 72);
			this.lmsLabel3.TabIndex = 13;
			this.lmsLabel3.Text = resources.GetString("lmsLabel3.Text");
			this.lmsLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			
			int subStep = 2;
			int add = 0;
			if (HWServerConnection.ServerStateNode_Root.Instance.Confocal.IsResonantConfocalScanner.Value == false) {
				// 
				// lmsLabel4
			//
			this.lmsLabel4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				            | System.Windows.Forms.AnchorStyles.Right)));

				this.lmsLabel4.Font = new Font(FontHelper.FontName, 9.749999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
				this.lmsLabel4.LMSContextMenu = null;
				this.lmsLabel4.Location = new System.Drawing.Point(4, 263);
				this.lmsLabel4.Name = "lmsLabel4";
				this.lmsLabel4.Size = new System.Drawing.Size(383, 69);
				this.lmsLabel4.TabIndex = 14;
				this.lmsLabel4.Text = resources.GetString("lmsLabel4.Text");
				this.lmsLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				subStep ++;
			}
			else  {
				add = 69;
			}
			// 
			// lmsLabel5
			// 
			this.lmsLabel5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			            | System.Windows.Forms.AnchorStyles.Right)));

			this.lmsLabel5.Font = new Font(FontHelper.FontName, 9.749999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.lmsLabel5.LMSContextMenu = null;

			this.lmsLabel5.Location = new System.Drawing.Point(6, 332 - add);
			this.lmsLabel5.Name = "lmsLabel5";
			this.lmsLabel5.Size = new System.Drawing.Size(381, 69);
			this.lmsLabel5.TabIndex = 15;
			this.lmsLabel5.Text = "2." + subStep + ": \"Change Bleach Format\" (advantageous when several Bleach-Frames are defined; it reduces the time needed for bleaching by reducing the number of scanned lines according to the size of the ROI)"; 
			this.lmsLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lmsLabel6
			// 
			this.lmsLabel6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			            | System.Windows.Forms.AnchorStyles.Right)));

			this.lmsLabel6.Font = new Font(FontHelper.FontName, 9.749999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.lmsLabel6.LMSContextMenu = null;
			this.lmsLabel6.Location = new System.Drawing.Point(6, 401 - add);
			this.lmsLabel6.Name = "lmsLabel6";
			this.lmsLabel6.Size = new System.Drawing.Size(381, 53);
			this.lmsLabel6.TabIndex = 16;
			this.lmsLabel6.Text = "2." + ++subStep + ": Click on \"ROI-Configuration\" to configure multiple ROIs. For each ROI a laser line should be applied.";
			this.lmsLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lmsLabel7
			// 
			this.lmsLabel7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			            | System.Windows.Forms.AnchorStyles.Right)));

			this.lmsLabel7.Font = new Font(FontHelper.FontName, 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.lmsLabel7.LMSContextMenu = null;
			this.lmsLabel7.Location = new System.Drawing.Point(0, 511 - add);
			this.lmsLabel7.Name = "lmsLabel7";
			this.lmsLabel7.Size = new System.Drawing.Size(398, 23);
			this.lmsLabel7.TabIndex = 18;
			this.lmsLabel7.Text = "3. Define the laser line and intensity of the Bleach-ROI";
			this.lmsLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lmsLabel8
			// 
			this.lmsLabel8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			            | System.Windows.Forms.AnchorStyles.Right)));

			this.lmsLabel8.Font = new Font(FontHelper.FontName, 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.lmsLabel8.LMSContextMenu = null;
			this.lmsLabel8.Location = new System.Drawing.Point(4, 590 - add);
			this.lmsLabel8.Name = "lmsLabel8";
			this.lmsLabel8.Size = new System.Drawing.Size(398, 23);
			this.lmsLabel8.TabIndex = 20;
			this.lmsLabel8.Text = "4. Proceed to step \"Time Course\"";
			this.lmsLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// arrowControl2
			// 
			this.arrowControl2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));

			this.arrowControl2.Direction = LASLife.Controls.ArrowDirection.Bottom;
			this.arrowControl2.Location = new System.Drawing.Point(179, 537 - add);
			this.arrowControl2.Name = "arrowControl2";
			this.arrowControl2.Offset = 12;
			this.arrowControl2.Size = new System.Drawing.Size(40, 50);
			this.arrowControl2.TabIndex = 19;
			this.arrowControl2.Text = "arrowControl2";
			// 
			// arrowControl1
			// 
			this.arrowControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));

			this.arrowControl1.Direction = LASLife.Controls.ArrowDirection.Bottom;
			this.arrowControl1.Location = new System.Drawing.Point(179, 458 - add);
			this.arrowControl1.Name = "arrowControl1";
			this.arrowControl1.Offset = 12;
			this.arrowControl1.Size = new System.Drawing.Size(40, 50);
			this.arrowControl1.TabIndex = 17;
			this.arrowControl1.Text = "arrowControl1";			
			
			// 
			// arrowControl4
			// 
			this.arrowControl4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));

			this.arrowControl4.Direction = LASLife.Controls.ArrowDirection.Bottom;
			this.arrowControl4.Location = new System.Drawing.Point(179, 115);
			this.arrowControl4.Name = "arrowControl4";
			this.arrowControl4.Offset = 12;
			this.arrowControl4.Size = new System.Drawing.Size(40, 50);
			this.arrowControl4.TabIndex = 12;
			this.arrowControl4.Text = "arrowControl1";
			// 
			// FRAPWorkflowROIBleach
			// 
			this.Controls.Add(this.lmsLabel8);
			this.Controls.Add(this.arrowControl2);
			this.Controls.Add(this.lmsLabel7);
			this.Controls.Add(this.arrowControl1);
			this.Controls.Add(this.lmsLabel6);
			this.Controls.Add(this.lmsLabel5);
			this.Controls.Add(this.lmsLabel4);
			this.Controls.Add(this.lmsLabel3);
			this.Controls.Add(this.arrowControl4);
			this.Controls.Add(this.lmsLabelMethod);
			this.Controls.Add(this.lmsLabel2);
			this.Controls.Add(this.lmsLabel1);
			this.Name = "FRAPWorkflowROIBleach";
			this.Size = new System.Drawing.Size(398, 672);
			this.ResumeLayout(false);
		}
		
		

		/// <summary>
		/// In InitializeComponent, when the scanner is not resonant, lmsLabel4 is placed at y 263
		/// and subStep rises to 3, so lmsLabel5 reads "2.3" and lmsLabel6 "2.4". Otherwise
		/// lmsLabel4 keeps its default properties, and add = 69 (lmsLabel4's height) lifts labels 5
		/// to 8 and arrows 1 and 2, e.g. lmsLabel5 from 332 to 263. In that case the sub-steps read
		/// "2.2" and "2.3".
		/// </summary>
		public FRAPWorkflowROIBleach()
		{
			// The scanner flag is read only here, so the layout follows later hardware changes
			// only when ChangeTexts takes its rebuild branch, which calls this again.
			InitializeComponent();
		}
		
		/// <summary>
		/// bIsSmallVersion wins over bIsCellManipulation, and both false rebuilds the default
		/// layout; switching from small to cell works because the cell branch re-shows lmsLabel3
		/// and lmsLabel5 and resets every position it uses.
		/// </summary>
		public void ChangeTexts(bool bIsSmallVersion, bool bIsCellManipulation)
		{
			if(bIsSmallVersion)
			{
				// Batches the many property changes into one layout; the matching
				// ResumeLayout(false) closes it at the end of this branch.
				this.SuspendLayout();
				
				#region lmsLabel1
				this.lmsLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
				// Border settings are left at their defaults by InitializeComponent, so only the
				// rebuild branch, which creates new controls, returns them to that state.
				this.lmsLabel1.BorderColor = System.Drawing.Color.FromArgb(127, 128, 128);
				this.lmsLabel1.BorderVisible = false;
				// These branches use a fixed font family rather than FontHelper.FontName; only the
				// rebuild branch restores the FontHelper font.
				this.lmsLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
				// The small layout starts lower than the default (y 32 instead of 13), and each
				// later control is placed 20 px below the Bottom of the one before it.
				this.lmsLabel1.Location = new System.Drawing.Point(7, 32);
				this.lmsLabel1.Size = new System.Drawing.Size(390, 40);
				this.lmsLabel1.Text = "Define setting for the bleach-ROI";
				this.lmsLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				#endregion
				
				#region lmsLabel2
				this.lmsLabel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
				this.lmsLabel2.BorderColor = System.Drawing.Color.FromArgb(127, 128, 128);
				this.lmsLabel2.BorderVisible = false;
				this.lmsLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
				// lmsLabel1 ends at 32 + 40 = 72, so lmsLabel2 goes to 92; statement order matters
				// because each row reads the previous control's Bottom, which updates at once even
				// while layout is suspended.
				this.lmsLabel2.Location = new System.Drawing.Point(7, this.lmsLabel1.Bottom + 20);
				this.lmsLabel2.Size = new System.Drawing.Size(390, 40);
				this.lmsLabel2.Text = "1. Define the size of the centered square bleach-ROI in the viewer";
				this.lmsLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				#endregion
				
				// Hidden here; the cell branch shows lmsLabel3 and lmsLabel5 again, but nothing
				// except the rebuild shows lmsLabel6.
				this.lmsLabel3.Text = "";
				this.lmsLabel3.Visible = false;
				
				#region arrowControl1
				this.arrowControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
				this.arrowControl1.Direction = LASLife.Controls.ArrowDirection.Bottom;
				// lmsLabel2 ends at 92 + 40 = 132, so this arrow sits at 152 and ends at 202, and
				// lmsLabelMethod goes to 222; x is 186 here against 179 in the other layouts.
				this.arrowControl1.Location = new System.Drawing.Point(186, this.lmsLabel2.Bottom + 20);
				this.arrowControl1.Offset = 12;
				this.arrowControl1.Size = new System.Drawing.Size(40, 50);
				#endregion
				
				#region lmsLabelMethod
				this.lmsLabelMethod.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
				this.lmsLabelMethod.BorderColor = System.Drawing.Color.FromArgb(127, 128, 128);
				this.lmsLabelMethod.BorderVisible = false;
				this.lmsLabelMethod.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
				this.lmsLabelMethod.Location = new System.Drawing.Point(7, this.arrowControl1.Bottom + 20);
				this.lmsLabelMethod.Size = new System.Drawing.Size(390, 23);
				this.lmsLabelMethod.Text = "2. Pre-defined method of bleaching";
				this.lmsLabelMethod.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				#endregion
				
				#region lmsLabel4
				this.lmsLabel4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
				this.lmsLabel4.BorderColor = System.Drawing.Color.FromArgb(127, 128, 128);
				this.lmsLabel4.BorderVisible = false;
				this.lmsLabel4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.749999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
				// lmsLabelMethod ends at 222 + 23 = 245, so lmsLabel4 starts at 265 and ends at
				// 337; it gets an explicit size, so it lays out even when InitializeComponent left
				// it unset.
				this.lmsLabel4.Location = new System.Drawing.Point(7, this.lmsLabelMethod.Bottom + 20);
				this.lmsLabel4.Size = new System.Drawing.Size(390, 72);
				this.lmsLabel4.Text = "The defined ROI is zoomed in and bleached.";
				this.lmsLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				#endregion
				
				this.lmsLabel5.Text = "";
				this.lmsLabel5.Visible = false;
				this.lmsLabel6.Text = "";
				this.lmsLabel6.Visible = false;
				
				#region arrowControl2
				this.arrowControl2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
				this.arrowControl2.Direction = LASLife.Controls.ArrowDirection.Bottom;
				// lmsLabel4 ends at 337, so arrowControl2 sits at 357 and ends at 407, and
				// lmsLabel7 goes to 427.
				this.arrowControl2.Location = new System.Drawing.Point(186, this.lmsLabel4.Bottom + 20);
				this.arrowControl2.Offset = 12;
				this.arrowControl2.Size = new System.Drawing.Size(40, 50);
				#endregion
				
				#region lmsLabel7
				this.lmsLabel7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
				this.lmsLabel7.BorderColor = System.Drawing.Color.FromArgb(127, 128, 128);
				this.lmsLabel7.BorderVisible = false;
				this.lmsLabel7.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
				this.lmsLabel7.Location = new System.Drawing.Point(7, this.arrowControl2.Bottom + 20);
				this.lmsLabel7.Size = new System.Drawing.Size(390, 23);
				this.lmsLabel7.Text = "3. Define the laser line and intensity for the bleach-ROI";
				this.lmsLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				#endregion
				
				#region arrowControl4
				this.arrowControl4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
				this.arrowControl4.Direction = LASLife.Controls.ArrowDirection.Bottom;
				// lmsLabel7 ends at 450, so this arrow sits at 470 and lmsLabel8 goes to 540,
				// ending at 563, inside the 672 px panel.
				this.arrowControl4.Location = new System.Drawing.Point(186, this.lmsLabel7.Bottom + 20);
				this.arrowControl4.Offset = 12;
				this.arrowControl4.Size = new System.Drawing.Size(40, 50);
				#endregion
				
				#region lmsLabel8
				this.lmsLabel8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
				this.lmsLabel8.BorderColor = System.Drawing.Color.FromArgb(127, 128, 128);
				this.lmsLabel8.BorderVisible = false;
				this.lmsLabel8.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
				this.lmsLabel8.Location = new System.Drawing.Point(7, this.arrowControl4.Bottom + 20);
				this.lmsLabel8.Size = new System.Drawing.Size(390, 23);
				this.lmsLabel8.Text = "4. Proceed to step \"Time Course\"";
				this.lmsLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				#endregion
				
				// Passing false restores layout without forcing an immediate layout pass.
				this.ResumeLayout(false);
			}
			else if(bIsCellManipulation)
			{
				// Absolute coordinates match the default layout for a non-resonant scanner, except
				// that the last sub-step row is dropped, so everything from lmsLabel7 down sits 69
				// px higher.
				this.SuspendLayout();
				
				#region lmsLabel1
				this.lmsLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
				this.lmsLabel1.BorderColor = System.Drawing.Color.FromArgb(127, 128, 128);
				this.lmsLabel1.BorderVisible = false;
				this.lmsLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
				this.lmsLabel1.Location = new System.Drawing.Point(0, 13);
				this.lmsLabel1.Size = new System.Drawing.Size(390, 40);
				this.lmsLabel1.TabIndex = 0;
				// Unlike the small branch, this branch also resets TabIndex values, keeping
				// keyboard order aligned with the new rows.
				this.lmsLabel1.Text = "Select mode of manipulation – Define settings for each ROI to manipulate";
				this.lmsLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				#endregion
				
				#region lmsLabel2
				this.lmsLabel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
				this.lmsLabel2.BorderColor = System.Drawing.Color.FromArgb(127, 128, 128);
				this.lmsLabel2.BorderVisible = false;
				this.lmsLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
				this.lmsLabel2.Location = new System.Drawing.Point(29, 72);
				this.lmsLabel2.Size = new System.Drawing.Size(338, 40);
				this.lmsLabel2.TabIndex = 1;
				this.lmsLabel2.Text = "1. Define the position of the Manipulation-ROI in the Viewer Tool";
				this.lmsLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				#endregion
				
				#region lmsLabelMethod
				this.lmsLabelMethod.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
				this.lmsLabelMethod.BorderColor = System.Drawing.Color.FromArgb(127, 128, 128);
				this.lmsLabelMethod.BorderVisible = false;
				this.lmsLabelMethod.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
				this.lmsLabelMethod.Location = new System.Drawing.Point(1, 168);
				this.lmsLabelMethod.Size = new System.Drawing.Size(398, 23);
				this.lmsLabelMethod.TabIndex = 11;
				this.lmsLabelMethod.Text = "2. Define method of manipulation";
				this.lmsLabelMethod.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				#endregion

				#region lmsLabel3
				// The sub-step texts are fixed as 2.1 to 2.3 here, whatever the scanner type, and
				// lmsLabel3's text replaces the resource string loaded by InitializeComponent.
				this.lmsLabel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
				this.lmsLabel3.BorderColor = System.Drawing.Color.FromArgb(127, 128, 128);
				this.lmsLabel3.BorderVisible = false;
				this.lmsLabel3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.749999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
				this.lmsLabel3.Location = new System.Drawing.Point(3, 191);
				this.lmsLabel3.Size = new System.Drawing.Size(384, 72);
				this.lmsLabel3.TabIndex = 13;
				this.lmsLabel3.Text = "2.1 \"Zoom In\" (for highest intensity; zoom reduces the scan field during the manipulation step, thus more laser intensity is applied to the ROI); can be combined with \"Change Format\"";
				this.lmsLabel3.Visible = true;
				this.lmsLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				#endregion

				#region lmsLabel4
				this.lmsLabel4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
				this.lmsLabel4.BorderColor = System.Drawing.Color.FromArgb(127, 128, 128);
				this.lmsLabel4.BorderVisible = false;
				this.lmsLabel4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.749999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
				// lmsLabel4 takes the 263 slot with 69 px height and TabIndex 15; its visibility
				// is not set here, which is harmless because no branch hides it.
				this.lmsLabel4.Location = new System.Drawing.Point(6, 263);
				this.lmsLabel4.Size = new System.Drawing.Size(381, 69);
				this.lmsLabel4.TabIndex = 15;
				this.lmsLabel4.Text = "2.2 \"Change Format\" (reduces the time needed for manipulation by reducing the number of scanned lines according the size of the ROI)";
				this.lmsLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				#endregion

				#region lmsLabel5
				this.lmsLabel5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
				this.lmsLabel5.BorderColor = System.Drawing.Color.FromArgb(127, 128, 128);
				this.lmsLabel5.BorderVisible = false;
				this.lmsLabel5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.749999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
				// Starts at 263 + 69 = 332 and takes the 53 px height lmsLabel6 has by default,
				// ending at 385; with lmsLabel6 hidden the sub-step list ends at 2.3.
				this.lmsLabel5.Location = new System.Drawing.Point(6, 332);
				this.lmsLabel5.Size = new System.Drawing.Size(381, 53);
				this.lmsLabel5.TabIndex = 16;
				this.lmsLabel5.Text = "2.3 Click on \"ROI-Configuration\" to configure multiple ROIs. For each ROI at least one laser line should be activated.";
				this.lmsLabel5.Visible = true;
				this.lmsLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				#endregion

				this.lmsLabel6.Text = "";
				this.lmsLabel6.Visible = false;

				#region lmsLabel7
				this.lmsLabel7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
				this.lmsLabel7.BorderColor = System.Drawing.Color.FromArgb(127, 128, 128);
				this.lmsLabel7.BorderVisible = false;
				this.lmsLabel7.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
				// 442 is the default 511 minus 69, the height of the dropped sub-step row.
				this.lmsLabel7.Location = new System.Drawing.Point(0, 442);
				this.lmsLabel7.Size = new System.Drawing.Size(398, 23);
				this.lmsLabel7.TabIndex = 18;
				this.lmsLabel7.Text = "3. Define laser line and intensity to use for each ROI";
				this.lmsLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				#endregion

				#region lmsLabel8
				this.lmsLabel8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
				this.lmsLabel8.BorderColor = System.Drawing.Color.FromArgb(127, 128, 128);
				this.lmsLabel8.BorderVisible = false;
				this.lmsLabel8.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
				this.lmsLabel8.Location = new System.Drawing.Point(4, 521);
				this.lmsLabel8.Size = new System.Drawing.Size(398, 23);
				this.lmsLabel8.TabIndex = 20;
				this.lmsLabel8.Text = "4. Proceed to step \"Time Course\"";
				this.lmsLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				#endregion

				#region arrowControl2
				this.arrowControl2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
				this.arrowControl2.Direction = LASLife.Controls.ArrowDirection.Bottom;
				// 468 is the default 537 minus 69; arrowControl2 ends at 518, just above lmsLabel8
				// at 521.
				this.arrowControl2.Location = new System.Drawing.Point(179, 468);
				this.arrowControl2.Offset = 12;
				this.arrowControl2.Size = new System.Drawing.Size(40, 50);
				this.arrowControl2.TabIndex = 19;
				this.arrowControl2.Text = "arrowControl2";
				#endregion

				#region arrowControl1
				this.arrowControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
				this.arrowControl1.Direction = LASLife.Controls.ArrowDirection.Bottom;
				// 389 is the default 458 minus 69, four pixels below lmsLabel5's bottom at 385;
				// this arrow ends at 439, just above lmsLabel7 at 442.
				this.arrowControl1.Location = new System.Drawing.Point(179, 389);
				this.arrowControl1.Offset = 12;
				this.arrowControl1.Size = new System.Drawing.Size(40, 50);
				this.arrowControl1.TabIndex = 17;
				this.arrowControl1.Text = "arrowControl1";
				#endregion

				#region arrowControl4
				this.arrowControl4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
				this.arrowControl4.Direction = LASLife.Controls.ArrowDirection.Bottom;
				// Unchanged from the default, between lmsLabel2 (ending at 112) and lmsLabelMethod
				// at 168.
				this.arrowControl4.Location = new System.Drawing.Point(179, 115);
				this.arrowControl4.Offset = 12;
				this.arrowControl4.Size = new System.Drawing.Size(40, 50);
				this.arrowControl4.TabIndex = 12;
				this.arrowControl4.Text = "arrowControl1";
				#endregion

				this.ResumeLayout(false);

			}
			else
			{
				// Disposing a child control removes it from this panel's Controls, so the
				// Controls.Add calls in InitializeComponent do not leave duplicates; the array
				// names all twelve child fields.
				foreach (Control oldControl in new Control[] { lmsLabel1, lmsLabel2, lmsLabelMethod, lmsLabel3, lmsLabel4, lmsLabel5, lmsLabel6, lmsLabel7, lmsLabel8, arrowControl1, arrowControl2, arrowControl4 })
				{
					oldControl.Dispose();
				}
				// Assigns new instances to every field, reloads resource texts and re-reads the
				// scanner flag; any outside reference to an old label or arrow now points to a
				// disposed control.
				this.InitializeComponent();	
			}
		}
	}
}
