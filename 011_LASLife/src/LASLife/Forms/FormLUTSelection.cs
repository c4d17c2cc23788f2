/*
 * Shows every LUT from the repository as a thumbnail gallery. The user can pick one, build a
 * gradient LUT from a colour dialog, and switch the background LUT flag. The constructor builds
 * the controls, fills the gallery and loads the checkbox from the viewer subject node. Callers set
 * SelectedLUT before showing the dialog and read it afterwards. Only when the dialog closes with
 * OK does OnClosed push the checkbox state into the viewer node and the LUT settings, then signal
 * observers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;


using CommonDataStructures.LUTs;
using MacroInterface;
using SoftwarePatterns;
using LASLife.Viewer;
using LASLife.GUI;
using ImageProcessing;
using TaldeVel;
using VelmeTro.GUI;
using GUISubject;

namespace LASLife.Forms {
	/// <summary>
	///  Dialog for selecting a lookup table (LUT).
	/// </summary>
	public class FormLUTSelection : LMSForm {
		private const string m_sCustom = "Custom...";
        private IObserver m_Observer;
        private Color m_Colour = Color.FromArgb(0, 211, 204);
        private int m_LastSelection = 0;

        private LMSButton lmsButtonOK;
        private LMSButton lmsButtonCl;
        private LMSGallery lmsGallery;
        private LMSButton m_ButtonCustomLUT;
        private LMSCheckBox m_cbBackgroundLUT;
        private GUISubjectNode m_GUISubject;
        private System.ComponentModel.Container components = null;

		/// <summary>
		///  Constructor
		/// </summary>
		public FormLUTSelection(int nChannel) {

            m_GUISubject = GUISubjectNode.Instance;
            // The observer created here is disposed in Dispose. It carries the help request from
            // OnHelpClicked.
            m_Observer = SubjectManager.CreateObserver("FormLUTSelection");
            
            InitModule();
            // This must run before InitLUTs and the UseBackgroundLUT assignment, because it
            // creates the gallery and checkbox those steps use.
            this.InitializeComponent();

            InitLUTs();

            // This overrides the designer's default of checked with the value currently stored on
            // the viewer node.
            this.UseBackgroundLUT = ViewerControlMultiple.SubjectNode.Instance.UseBackgroundLUT.Get();

        }


        /// <summary>
        /// Initialize module with required standard code around Initialize()
        /// </summary>
        private void InitModule() {
            Name = "FormLUTSelection";

            this.HelpIcon = true;
            this.HelpClicked += new EventHandler(this.OnHelpClicked);
        }


        /// <summary>
        /// Handles clicks on the Help button.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event parameters</param>
        private void OnHelpClicked(object sender, EventArgs e) {
            // Publishes the form's Name ("FormLUTSelection" from InitModule) as the help topic,
            // then notifies through the observer.
            m_GUISubject.HelpID.Set(Name);
            m_Observer.Update();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }

            ((IDisposable)m_Observer)?.Dispose();
            // The observer is disposed whatever the value of disposing is. Only the designer
            // container depends on disposing.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormLUTSelection));
            this.lmsButtonOK = new VelmeTro.GUI.LMSButton();
            this.lmsButtonCl = new VelmeTro.GUI.LMSButton();
            this.lmsGallery = new VelmeTro.GUI.LMSGallery();
            this.m_ButtonCustomLUT = new VelmeTro.GUI.LMSButton();
            this.m_cbBackgroundLUT = new VelmeTro.GUI.LMSCheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).BeginInit();
            this.SuspendLayout();
            // 
            // MinimizeBtnBox
            // 
            this.MinimizeBtnBox.Location = new System.Drawing.Point(361, 5);
            // 
            // MaximizeBtnBox
            // 
            this.MaximizeBtnBox.Location = new System.Drawing.Point(378, 5);
            // 
            // CloseBtnBox
            // 
            this.CloseBtnBox.Location = new System.Drawing.Point(395, 5);
            // 
            // lmsButtonOK
            // 
            this.lmsButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.lmsButtonOK.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.lmsButtonOK.CornerType = VelmeTro.GUI.RoundedCorner.Left;
            this.lmsButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.lmsButtonOK.FixAlignment = true;
            this.lmsButtonOK.FixButtonSize = VelmeTro.GUI.ButtonSize.Size1;
            this.lmsButtonOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lmsButtonOK.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lmsButtonOK.LMSContextMenu = null;
            this.lmsButtonOK.Location = new System.Drawing.Point(216, 462);
            this.lmsButtonOK.Name = "lmsButtonOK";
            this.lmsButtonOK.SecondTextLine = "";
            this.lmsButtonOK.Size = new System.Drawing.Size(88, 25);
            this.lmsButtonOK.TabIndex = 8;
            this.lmsButtonOK.Text = "OK";
            this.lmsButtonOK.UseVisualStyleBackColor = false;
            this.lmsButtonOK.Valid = false;
            // 
            // lmsButtonCl
            // 
            this.lmsButtonCl.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.lmsButtonCl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.lmsButtonCl.CornerType = VelmeTro.GUI.RoundedCorner.Left;
            this.lmsButtonCl.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.lmsButtonCl.FixAlignment = true;
            this.lmsButtonCl.FixButtonSize = VelmeTro.GUI.ButtonSize.Size1;
            this.lmsButtonCl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lmsButtonCl.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lmsButtonCl.LMSContextMenu = null;
            this.lmsButtonCl.Location = new System.Drawing.Point(312, 462);
            this.lmsButtonCl.Name = "lmsButtonCl";
            this.lmsButtonCl.SecondTextLine = "";
            this.lmsButtonCl.Size = new System.Drawing.Size(88, 25);
            this.lmsButtonCl.TabIndex = 9;
            this.lmsButtonCl.Text = "Cancel";
            this.lmsButtonCl.UseVisualStyleBackColor = false;
            this.lmsButtonCl.Valid = false;
            // 
            // lmsGallery
            // 
            this.lmsGallery.Appearance = VelmeTro.GUI.EnumAppearance.Flat;
            this.lmsGallery.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.lmsGallery.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lmsGallery.ForeColor = System.Drawing.Color.Black;
            this.lmsGallery.ImageHeight = 15;
            this.lmsGallery.ImageWidth = 200;
            this.lmsGallery.LMSContextMenu = null;
            this.lmsGallery.Location = new System.Drawing.Point(16, 32);
            this.lmsGallery.Name = "lmsGallery";
            this.lmsGallery.SelectedIndex = -1;
            this.lmsGallery.SelectedItem = null;
            this.lmsGallery.SelectionMode = VelmeTro.GUI.EnumGallerySelectionMode.One;
            this.lmsGallery.Size = new System.Drawing.Size(380, 376);
            this.lmsGallery.SizeType = VelmeTro.GUI.ThumbnailSize.Size3;
            this.lmsGallery.TabIndex = 7;
            this.lmsGallery.TabStop = false;
            this.lmsGallery.Text = "Pre-Defined LUTs";
            this.lmsGallery.SelectionChangedEventHandler += new System.EventHandler(this.lmsGallery_Click);
            this.lmsGallery.DoubleClickEventHandler += new System.EventHandler(this.lmsGallery_DoubleClick);
            // 
            // m_ButtonCustomLUT
            // 
            this.m_ButtonCustomLUT.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.m_ButtonCustomLUT.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.m_ButtonCustomLUT.CornerType = VelmeTro.GUI.RoundedCorner.Left;
            this.m_ButtonCustomLUT.FixAlignment = true;
            this.m_ButtonCustomLUT.FixButtonSize = VelmeTro.GUI.ButtonSize.Size1;
            this.m_ButtonCustomLUT.Font = new System.Drawing.Font("UniversCond", 8F);
            this.m_ButtonCustomLUT.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.m_ButtonCustomLUT.LMSContextMenu = null;
            this.m_ButtonCustomLUT.Location = new System.Drawing.Point(16, 462);
            this.m_ButtonCustomLUT.Name = "m_ButtonCustomLUT";
            this.m_ButtonCustomLUT.SecondTextLine = "";
            this.m_ButtonCustomLUT.Size = new System.Drawing.Size(104, 25);
            this.m_ButtonCustomLUT.TabIndex = 10;
            this.m_ButtonCustomLUT.Text = "Custom LUT...";
            this.m_ButtonCustomLUT.UseVisualStyleBackColor = false;
            this.m_ButtonCustomLUT.Valid = false;
            this.m_ButtonCustomLUT.Click += new System.EventHandler(this.m_ButtonCustomLUT_Click);
            // 
            // m_cbBackgroundLUT
            // 
            this.m_cbBackgroundLUT.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.m_cbBackgroundLUT.Checked = true;
            this.m_cbBackgroundLUT.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_cbBackgroundLUT.Font = new System.Drawing.Font("UniversCond", 8F);
            this.m_cbBackgroundLUT.ForeColor = System.Drawing.Color.Black;
            this.m_cbBackgroundLUT.LMSContextMenu = null;
            this.m_cbBackgroundLUT.Location = new System.Drawing.Point(16, 424);
            this.m_cbBackgroundLUT.Name = "m_cbBackgroundLUT";
            this.m_cbBackgroundLUT.Size = new System.Drawing.Size(200, 21);
            this.m_cbBackgroundLUT.TabIndex = 11;
            this.m_cbBackgroundLUT.Text = "Use background LUT";
            this.m_cbBackgroundLUT.UseVisualStyleBackColor = false;
            this.m_cbBackgroundLUT.CheckedChanged += new System.EventHandler(this.m_cbBackgroundLUT_CheckedChanged);
            // 
            // FormLUTSelection
            // 
            this.ClientSize = new System.Drawing.Size(416, 499);
            this.Controls.Add(this.m_cbBackgroundLUT);
            this.Controls.Add(this.m_ButtonCustomLUT);
            this.Controls.Add(this.lmsGallery);
            this.Controls.Add(this.lmsButtonCl);
            this.Controls.Add(this.lmsButtonOK);
            this.FontCaption = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormLUTSelection";
            this.Resizeable = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LUT selection";
            this.Controls.SetChildIndex(this.lmsButtonOK, 0);
            this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
            this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
            this.Controls.SetChildIndex(this.CloseBtnBox, 0);
            this.Controls.SetChildIndex(this.lmsButtonCl, 0);
            this.Controls.SetChildIndex(this.lmsGallery, 0);
            this.Controls.SetChildIndex(this.m_ButtonCustomLUT, 0);
            this.Controls.SetChildIndex(this.m_cbBackgroundLUT, 0);
            ((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
  

        /// <summary>
        /// Fills the gallery with the available LUTs.
        /// </summary>
        protected void InitLUTs() {
            LUT[] luts = LUTRepository.Instance.AvailableLUTs;

            // Clearing first keeps a repeated call from duplicating entries. Gallery positions
            // then follow the order of AvailableLUTs.
            lmsGallery.Thumbnails.Clear();

            RALVONOThumbnail thumbnail;
            // Each bitmap is rendered at the gallery's image size, which the designer sets to 200
            // by 15.
            Size Dimensions = new Size(lmsGallery.ImageWidth, lmsGallery.ImageHeight);
            int iVerticalPadding = 5;
            foreach (LUT lut in luts) {
                thumbnail = new RALVONOThumbnail();
                thumbnail.ImageName = lut.Name;
                thumbnail.Image = lut.GetBitmap(Dimensions, false);
                thumbnail.PaddingVertical = iVerticalPadding;
                lmsGallery.Thumbnails.Add(thumbnail);
            }
        }


        private void lmsGallery_Click(object sender, EventArgs e) {
            m_LastSelection = lmsGallery.SelectedIndex;
        }

        private void lmsGallery_DoubleClick(object sender, EventArgs e) {
            // A double click accepts the current selection with the same result as OK, so OnClosed
            // still applies the settings.
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }




        private void m_ButtonCustomLUT_Click(object sender, EventArgs e) {
            RALVONOColorDialog CDlg = new RALVONOColorDialog();
            CDlg.Color = Color.Green;
            if (CDlg.ShowDialog(GUISubjectNode.Instance.HelpURL) == System.Windows.Forms.DialogResult.OK) {
                RGBColor rgb = RGBColor.FromColor(CDlg.Color);
                // The LUT name comes from the chosen colour. Picking a colour that already has a
                // LUT of that name skips the block below, so nothing is added and the selection
                // stays unchanged.
                string name = "Gradient " + rgb.ToString();

                if (!LUTRepository.Instance.ContainsLUT(name)) {
                    try {
                        // A single two-entry colour array describes a gradient from RGBColor.Empty
                        // to the chosen colour.
                        RGBColor[] rgb1 = new RGBColor[2];
						rgb1[0] = RGBColor.Empty;
                        rgb1[1] = rgb;
                        System.Collections.ArrayList rgbs = new System.Collections.ArrayList();
                        rgbs.Add(rgb1);
                        LUT lut = new LUT(name, true, rgbs, RGBColor.Empty, RGBColor.Empty, true);
                        LUTRepository.Instance.AddCustomLUT(lut);
                        Size Dimensions = new Size(lmsGallery.ImageWidth, lmsGallery.ImageHeight);
                        int iVerticalPadding = 5;
                        RALVONOThumbnail thumbnail = new RALVONOThumbnail();
                        thumbnail.ImageName = lut.Name;
                        thumbnail.Image = lut.GetBitmap(Dimensions, false);
                        thumbnail.PaddingVertical = iVerticalPadding;
                        lmsGallery.Thumbnails.Add(thumbnail);
                        // Selects the new thumbnail and repaints it immediately, so the user sees
                        // the added LUT highlighted.
                        lmsGallery.SelectedIndex = lmsGallery.Thumbnails.IndexOf(thumbnail);
                        lmsGallery.Invalidate();
                        lmsGallery.Update();
                    } catch (Exception exc) {
                        // Failures are only traced. The dialog stays open and the gallery is left
                        // as it was at the point of failure.
                        DebugTracer dbt = new DebugTracer();
                        dbt.Write(exc);
                        dbt.Trace();
                    }
                }

            }
        }



		/// <summary>
		/// Returns/Sets the name of the LUT that is selected.
		/// </summary>
		public string SelectedLUT {
			set {
                // Falls back to the first entry when no thumbnail name matches the value. For
                // example, setting an unknown name selects index 0.
                lmsGallery.SelectedIndex = 0;
				foreach (RALVONOThumbnail thumbnail in lmsGallery.Thumbnails) {
					string imageName = thumbnail.ImageName;
                    if (imageName == value) {
                        // The thumbnail's own Index is used to set the selection, rather than a
                        // counter kept in the loop.
                        lmsGallery.SelectedIndex = thumbnail.Index;
                        m_LastSelection = lmsGallery.SelectedIndex;
                        break;
                    }
                }
			}
			get {
                // Resolves the name through the gallery's current SelectedIndex, so it reflects
                // any later user click or custom LUT.
                return lmsGallery.Thumbnails[lmsGallery.SelectedIndex].ImageName;
			}

		}



        public bool UseBackgroundLUT{
            set { m_cbBackgroundLUT.Checked = value; }
            get { return m_cbBackgroundLUT.Checked; }
        }


        protected override void OnClosed(EventArgs e) {
            // Settings are applied only for an OK result. Cancel or the close box leave the viewer
            // state untouched.
            base.OnClosed(e);
            try {
                if (DialogResult == System.Windows.Forms.DialogResult.OK) {
                    ViewerControlMultiple.SubjectNode.Instance.UseBackgroundLUT.Set(m_cbBackgroundLUT.Checked);

                    // Applies the flag to every LUT setting of the image the viewer currently
                    // shows.
                    LUTSetting[] LUTSettings = LUTRepository.Instance.GetLUTSettings(ViewerControlMultiple.SubjectNode.Instance.CurrentImageID.Get());
                    foreach (LUTSetting LUTSetting in LUTSettings) {
                        LUTSetting.UseBackgroundLUT = m_cbBackgroundLUT.Checked;
                    }
                    FilterPlugin[] filterPlugins = ViewerControlMultiple.SubjectNode.Instance.FilterPlugins.Value;
                    foreach (FilterPlugin fp in filterPlugins) {
                        IImage image = fp.Filter.OutputImage;
                        if (image is DMImage) {
                            LUTSetting[] LUTSettings2 = LUTRepository.Instance.GetLUTSettings(((DMImage)image).GetElementID());
                            // Only the first LUT setting of each filter output image is updated,
                            // and filter outputs that are not DMImage are skipped. An empty
                            // settings array for a DMImage is skipped.
                            if (LUTSettings2.Length > 0)
                                LUTSettings2[0].UseBackgroundLUT = m_cbBackgroundLUT.Checked;
                        }
                    }
                    // Bumping the counter (for example from 4 to 5) marks the LUT settings as
                    // changed for anything watching this value.
                    ViewerControlMultiple.SubjectNode.Instance.LUTSettingsStatus.Set(1 + ViewerControlMultiple.SubjectNode.Instance.LUTSettingsStatus.Get());

                    // Notifies subscribers only after all the flags above have been written.
                    SubjectManager.Update();
                }
            } catch (Exception exc) {
                // Errors here are traced and not rethrown, so closing the form never fails.
                // Settings written before the exception stay applied.
                DebugTracer dbt = new DebugTracer();
                dbt.Write(exc);
                dbt.Trace();
            }
        }

        private void m_cbBackgroundLUT_CheckedChanged(object sender, EventArgs e) {

        }



    } //end class

} //end namespace
