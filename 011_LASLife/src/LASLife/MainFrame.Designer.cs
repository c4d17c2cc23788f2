using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using VelmeTro.GUI;
using VelmeTro.SubControls;

namespace LASLife
{
	public sealed partial class MainFrame : System.Windows.Forms.Form, System.Windows.Forms.IMessageFilter, LMSRoutedInterfacesWrapper.IMainApp
	{
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainFrame));
			this.lmsMainMenu1 = new VelmeTro.GUI.LMSMainMenu();
			m_AppDropDownCommand_System = new VelmeTro.SubControls.AppDropDownCommand();
			m_AppDropDownCommand_LDM = new VelmeTro.SubControls.AppDropDownCommand();
			m_AppDropDownCommand_AF6000E = new VelmeTro.SubControls.AppDropDownCommand();
			m_AppDropDownCommand_FRAP = new VelmeTro.SubControls.AppDropDownCommand();
			m_AppDropDownCommand_FRAP_XT = new VelmeTro.SubControls.AppDropDownCommand();
			m_AppDropDownCommand_FRET_AB = new VelmeTro.SubControls.AppDropDownCommand();
			m_AppDropDownCommand_FRET_SE = new VelmeTro.SubControls.AppDropDownCommand();
			m_AppDropDownCommand_FCS = new VelmeTro.SubControls.AppDropDownCommand();
			m_AppDropDownCommand_EFIC = new VelmeTro.SubControls.AppDropDownCommand();
			m_AppDropDownCommand_EP = new VelmeTro.SubControls.AppDropDownCommand();
			m_AppDropDownCommand_CamEP = new VelmeTro.SubControls.AppDropDownCommand();
			m_AppDropDownCommand_FCSPico = new VelmeTro.SubControls.AppDropDownCommand();
			m_AppDropDownCommand_FLIM = new VelmeTro.SubControls.AppDropDownCommand();
			m_AppDropDownCommand_WellPlateScreening = new VelmeTro.SubControls.AppDropDownCommand();
			m_AppDropDownCommand_MatrixScreener = new VelmeTro.SubControls.AppDropDownCommand();
			m_AppDropDownCommand_CellManipulation = new VelmeTro.SubControls.AppDropDownCommand();
			m_AppDropDownCommand_GIST = new VelmeTro.SubControls.AppDropDownCommand();
			this.button1 = new System.Windows.Forms.Button();
			this.panelWorkflowBar = new VelmeTro.GUI.RALVONOPanel(true);
			this.panelScanButtons = new VelmeTro.GUI.RALVONOPanel(true);
			this.m_TabPageConfocal = new System.Windows.Forms.TabPage();
			this.panelTools = new VelmeTro.GUI.LMSToolPanel();
			this.panelBackground = new VelmeTro.GUI.RALVONOPanel(true);
			this.lmsMainMenu1.SuspendLayout();
			this.panelBackground.SuspendLayout();
			this.SuspendLayout();
			// 
			// lmsMainMenu1
			// 
			this.lmsMainMenu1.AnimateStyle = ((VelmeTro.SubControls.Animation)(VelmeTro.SubControls.Animation.System));
			this.lmsMainMenu1.AnimateTime = 100;
			this.lmsMainMenu1.ApplicationDropDown = true;
			this.lmsMainMenu1.ApplicationDropDownEnabled = false;
			this.lmsMainMenu1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(228)))), ((int)(((byte)(228)))));
			lmsMainMenu1.Commands.AddRange(new VelmeTro.SubControls.AppDropDownCommand[] {
                                                                                                 m_AppDropDownCommand_System,
                                                                                                 m_AppDropDownCommand_AF6000E,
																																m_AppDropDownCommand_FRAP,
                                                                                                 m_AppDropDownCommand_FRAP_XT,
                                                                                                 m_AppDropDownCommand_FRET_AB,
                                                                                                 m_AppDropDownCommand_FRET_SE,
                                                                                                 m_AppDropDownCommand_FCS,
                                                                                                 m_AppDropDownCommand_EFIC,
                                                                                                 m_AppDropDownCommand_EP,
                                                              									 m_AppDropDownCommand_CamEP,
																																m_AppDropDownCommand_FCSPico, 
																																m_AppDropDownCommand_FLIM, 
                                                                                                 m_AppDropDownCommand_GIST,
                                                                                                 m_AppDropDownCommand_WellPlateScreening,
                                                                                                 m_AppDropDownCommand_MatrixScreener,
                                                                                                 m_AppDropDownCommand_CellManipulation
                                                                                                  });
			this.lmsMainMenu1.Company = "VelmeTro LAS AF    ";
			this.lmsMainMenu1.Controls.Add(this.button1);
			this.lmsMainMenu1.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.lmsMainMenu1.Dock = System.Windows.Forms.DockStyle.Top;
			this.lmsMainMenu1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lmsMainMenu1.HorizontalCaption = null;
			this.lmsMainMenu1.LMSContextMenu = null;
			this.lmsMainMenu1.Location = new System.Drawing.Point(0, 0);
			this.lmsMainMenu1.Name = "lmsMainMenu1";
			this.lmsMainMenu1.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.lmsMainMenu1.Product = " - ";
			this.lmsMainMenu1.Size = new System.Drawing.Size(800, 23);
			this.lmsMainMenu1.TabIndex = 4;
			this.lmsMainMenu1.TabStop = false;
			this.lmsMainMenu1.Text = "lmsMainMenu1";
			// 
			// m_AppDropDownCommand_System
			// 
			this.m_AppDropDownCommand_System.Description = "AppDropDownItem";
			this.m_AppDropDownCommand_System.Image = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_System.Image")));
			this.m_AppDropDownCommand_System.IsRunning = true;
			this.m_AppDropDownCommand_System.RunningImage = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_System.RunningImage")));
			this.m_AppDropDownCommand_System.SelectedImage = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_System.SelectedImage")));
			this.m_AppDropDownCommand_System.SelectedImageIndex = 0;
			this.m_AppDropDownCommand_System.SelectedRunningImage = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_System.SelectedRunningImage")));
			this.m_AppDropDownCommand_System.SelectedRunningImageIndex = 0;
			this.m_AppDropDownCommand_System.Text = ResLibrary.ResObj.Instance.GetString(((BRABETIX.ESystemType)(BRABETIX.ESystemType.FALCON)).ToString()); 
			this.m_AppDropDownCommand_System.Click += new System.EventHandler(this.OnAppDropDownClicked);
			// 
			// m_AppDropDownCommand_AF6000E
			// 
			this.m_AppDropDownCommand_AF6000E.Description = "AppDropDownItem";
			this.m_AppDropDownCommand_AF6000E.Image = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_AF6000E.Image")));
			this.m_AppDropDownCommand_AF6000E.IsRunning = true;
			this.m_AppDropDownCommand_AF6000E.RunningImage = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_AF6000E.RunningImage")));
			this.m_AppDropDownCommand_AF6000E.SelectedImage = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_AF6000E.SelectedImage")));
			this.m_AppDropDownCommand_AF6000E.SelectedImageIndex = 0;
			this.m_AppDropDownCommand_AF6000E.SelectedRunningImage = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_AF6000E.SelectedRunningImage")));
			this.m_AppDropDownCommand_AF6000E.SelectedRunningImageIndex = 0;
			this.m_AppDropDownCommand_AF6000E.Text = "AF6000 E"; 
			this.m_AppDropDownCommand_AF6000E.Click += new System.EventHandler(this.OnAppDropDownClicked);
			// 
			// m_AppDropDownCommand_FRAP
			// 
			this.m_AppDropDownCommand_FRAP.Description = "AppDropDownItem";
			this.m_AppDropDownCommand_FRAP.Image = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_FRAP.Image")));
			this.m_AppDropDownCommand_FRAP.RunningImage = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_FRAP.RunningImage")));
			this.m_AppDropDownCommand_FRAP.SelectedImage = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_FRAP.SelectedImage")));
			this.m_AppDropDownCommand_FRAP.SelectedImageIndex = 0;
			this.m_AppDropDownCommand_FRAP.SelectedRunningImage = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_FRAP.SelectedRunningImage")));
			this.m_AppDropDownCommand_FRAP.SelectedRunningImageIndex = 0;
			this.m_AppDropDownCommand_FRAP.Text = "FRAP Wizard";
			this.m_AppDropDownCommand_FRAP.Click += new System.EventHandler(this.OnAppDropDownClicked);
			// 
			// m_AppDropDownCommand_FRAP_XT
			// 
			this.m_AppDropDownCommand_FRAP_XT.Description = "AppDropDownItem";
			this.m_AppDropDownCommand_FRAP_XT.Image = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_FRAP.Image")));
			this.m_AppDropDownCommand_FRAP_XT.RunningImage = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_FRAP.RunningImage")));
			this.m_AppDropDownCommand_FRAP_XT.SelectedImage = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_FRAP.SelectedImage")));
			this.m_AppDropDownCommand_FRAP_XT.SelectedImageIndex = 0;
			this.m_AppDropDownCommand_FRAP_XT.SelectedRunningImage = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_FRAP.SelectedRunningImage")));
			this.m_AppDropDownCommand_FRAP_XT.SelectedRunningImageIndex = 0;
			this.m_AppDropDownCommand_FRAP_XT.Text = "FRAP XT Wizard";
			this.m_AppDropDownCommand_FRAP_XT.Click += new System.EventHandler(this.OnAppDropDownClicked);
			// 
			// m_AppDropDownCommand_FRET_AB
			// 
			this.m_AppDropDownCommand_FRET_AB.Description = "AppDropDownItem";
			this.m_AppDropDownCommand_FRET_AB.Image = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_FRET_AB.Image")));
			this.m_AppDropDownCommand_FRET_AB.RunningImage = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_FRET_AB.RunningImage")));
			this.m_AppDropDownCommand_FRET_AB.SelectedImage = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_FRET_AB.SelectedImage")));
			this.m_AppDropDownCommand_FRET_AB.SelectedImageIndex = 0;
			this.m_AppDropDownCommand_FRET_AB.SelectedRunningImage = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_FRET_AB.SelectedRunningImage")));
			this.m_AppDropDownCommand_FRET_AB.SelectedRunningImageIndex = 0;
			this.m_AppDropDownCommand_FRET_AB.Text = "FRET AB Wizard";
			this.m_AppDropDownCommand_FRET_AB.Click += new System.EventHandler(this.OnAppDropDownClicked);
			// 
			// m_AppDropDownCommand_FRET_SE
			// 
			this.m_AppDropDownCommand_FRET_SE.Description = "AppDropDownItem";
			this.m_AppDropDownCommand_FRET_SE.Image = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_FRET_SE.Image")));
			this.m_AppDropDownCommand_FRET_SE.RunningImage = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_FRET_SE.RunningImage")));
			this.m_AppDropDownCommand_FRET_SE.SelectedImage = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_FRET_SE.SelectedImage")));
			this.m_AppDropDownCommand_FRET_SE.SelectedImageIndex = 0;
			this.m_AppDropDownCommand_FRET_SE.SelectedRunningImage = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_FRET_SE.SelectedRunningImage")));
			this.m_AppDropDownCommand_FRET_SE.SelectedRunningImageIndex = 0;
			this.m_AppDropDownCommand_FRET_SE.Text = "FRET SE Wizard";
			this.m_AppDropDownCommand_FRET_SE.Click += new System.EventHandler(this.OnAppDropDownClicked);
			// 
			// m_AppDropDownCommand_FCS
			// 
			this.m_AppDropDownCommand_FCS.Description = "AppDropDownItem";
			this.m_AppDropDownCommand_FCS.Image = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_FCS.Image")));
			this.m_AppDropDownCommand_FCS.RunningImage = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_FCS.RunningImage")));
			this.m_AppDropDownCommand_FCS.SelectedImage = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_FCS.SelectedImage")));
			this.m_AppDropDownCommand_FCS.SelectedImageIndex = 0;
			this.m_AppDropDownCommand_FCS.SelectedRunningImage = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_FCS.SelectedRunningImage")));
			this.m_AppDropDownCommand_FCS.SelectedRunningImageIndex = 0;
			this.m_AppDropDownCommand_FCS.Text = "FCS Wizard";
			this.m_AppDropDownCommand_FCS.Click += new System.EventHandler(this.OnAppDropDownClicked);
			// 
			// m_AppDropDownCommand_EFIC
			// 
			this.m_AppDropDownCommand_EFIC.Description = "AppDropDownItem";
			this.m_AppDropDownCommand_EFIC.Image = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_EFIC.Image")));
			this.m_AppDropDownCommand_EFIC.RunningImage = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_EFIC.RunningImage")));
			this.m_AppDropDownCommand_EFIC.SelectedImage = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_EFIC.SelectedImage")));
			this.m_AppDropDownCommand_EFIC.SelectedImageIndex = 0;
			this.m_AppDropDownCommand_EFIC.SelectedRunningImage = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_EFIC.SelectedRunningImage")));
			this.m_AppDropDownCommand_EFIC.SelectedRunningImageIndex = 0;
			this.m_AppDropDownCommand_EFIC.Text = "VMS 3D Wizard";
			this.m_AppDropDownCommand_EFIC.Click += new System.EventHandler(this.OnAppDropDownClicked);
			// 
			// m_AppDropDownCommand_EP
			// 
			this.m_AppDropDownCommand_EP.Description = "AppDropDownItem";
			this.m_AppDropDownCommand_EP.Image = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_EP.Image")));
			this.m_AppDropDownCommand_EP.RunningImage = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_EP.RunningImage")));
			this.m_AppDropDownCommand_EP.SelectedImage = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_EP.SelectedImage")));
			this.m_AppDropDownCommand_EP.SelectedImageIndex = 0;
			this.m_AppDropDownCommand_EP.SelectedRunningImage = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_EP.SelectedRunningImage")));
			this.m_AppDropDownCommand_EP.SelectedRunningImageIndex = 0;
			this.m_AppDropDownCommand_EP.Text = "Electrophysiology";
			this.m_AppDropDownCommand_EP.Click += new System.EventHandler(this.OnAppDropDownClicked);
			// 
			// m_AppDropDownCommand_CamEP
			// 
			this.m_AppDropDownCommand_CamEP.Description = "AppDropDownItem";
			this.m_AppDropDownCommand_CamEP.Image = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_EP.Image")));
			this.m_AppDropDownCommand_CamEP.RunningImage = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_EP.RunningImage")));
			this.m_AppDropDownCommand_CamEP.SelectedImage = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_EP.SelectedImage")));
			this.m_AppDropDownCommand_CamEP.SelectedImageIndex = 0;
			this.m_AppDropDownCommand_CamEP.SelectedRunningImage = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_EP.SelectedRunningImage")));
			this.m_AppDropDownCommand_CamEP.SelectedRunningImageIndex = 0;
			this.m_AppDropDownCommand_CamEP.Text = "Electrophysiology";
			this.m_AppDropDownCommand_CamEP.Click += new System.EventHandler(this.OnAppDropDownClicked);
			// 
			// m_AppDropDownCommand_FCSPico 
			// 
			this.m_AppDropDownCommand_FCSPico.Description = "AppDropDownItem";
			this.m_AppDropDownCommand_FCSPico.Image = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_FCS.Image")));
			this.m_AppDropDownCommand_FCSPico.RunningImage = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_FCS.RunningImage")));
			this.m_AppDropDownCommand_FCSPico.SelectedImage = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_FCS.SelectedImage")));
			this.m_AppDropDownCommand_FCSPico.SelectedImageIndex = 0;
			this.m_AppDropDownCommand_FCSPico.SelectedRunningImage = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_FCS.SelectedRunningImage")));
			this.m_AppDropDownCommand_FCSPico.SelectedRunningImageIndex = 0;
			this.m_AppDropDownCommand_FCSPico.Text = "SMD FCS Wizard";
			this.m_AppDropDownCommand_FCSPico.Click += new System.EventHandler(this.OnAppDropDownClicked);
			// 
			// m_AppDropDownCommand_WellPlateScreening 
			// 
			this.m_AppDropDownCommand_WellPlateScreening.Description = "AppDropDownItem";
			this.m_AppDropDownCommand_WellPlateScreening.Image = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_FCS.Image")));
			this.m_AppDropDownCommand_WellPlateScreening.RunningImage = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_FCS.RunningImage")));
			this.m_AppDropDownCommand_WellPlateScreening.SelectedImage = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_FCS.SelectedImage")));
			this.m_AppDropDownCommand_WellPlateScreening.SelectedImageIndex = 0;
			this.m_AppDropDownCommand_WellPlateScreening.SelectedRunningImage = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_FCS.SelectedRunningImage")));
			this.m_AppDropDownCommand_WellPlateScreening.SelectedRunningImageIndex = 0;
			this.m_AppDropDownCommand_WellPlateScreening.Text = "Well Plate Acquisition";
			this.m_AppDropDownCommand_WellPlateScreening.Click += new System.EventHandler(this.OnAppDropDownClicked);
			// 
			// m_AppDropDownCommand_MatrixScreener
			// 
			this.m_AppDropDownCommand_MatrixScreener.Description = "AppDropDownItem";
			this.m_AppDropDownCommand_MatrixScreener.Image = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_FCS.Image")));
			this.m_AppDropDownCommand_MatrixScreener.RunningImage = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_FCS.RunningImage")));
			this.m_AppDropDownCommand_MatrixScreener.SelectedImage = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_FCS.SelectedImage")));
			this.m_AppDropDownCommand_MatrixScreener.SelectedImageIndex = 0;
			this.m_AppDropDownCommand_MatrixScreener.SelectedRunningImage = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_FCS.SelectedRunningImage")));
			this.m_AppDropDownCommand_MatrixScreener.SelectedRunningImageIndex = 0;
			this.m_AppDropDownCommand_MatrixScreener.Text = "MatrixScreener";
			this.m_AppDropDownCommand_MatrixScreener.Click += new System.EventHandler(this.OnAppDropDownClicked);
			// 
			// m_AppDropDownCommand_CellManipulation
			// 
			this.m_AppDropDownCommand_CellManipulation.Description = "AppDropDownItem";
			this.m_AppDropDownCommand_CellManipulation.Image = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_FRAP.Image")));
			this.m_AppDropDownCommand_CellManipulation.RunningImage = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_FRAP.RunningImage")));
			this.m_AppDropDownCommand_CellManipulation.SelectedImage = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_FRAP.SelectedImage")));
			this.m_AppDropDownCommand_CellManipulation.SelectedImageIndex = 0;
			this.m_AppDropDownCommand_CellManipulation.SelectedRunningImage = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_FRAP.SelectedRunningImage")));
			this.m_AppDropDownCommand_CellManipulation.SelectedRunningImageIndex = 0;
			this.m_AppDropDownCommand_CellManipulation.Text = "Cell Manipulation Wizard";
			this.m_AppDropDownCommand_CellManipulation.Click += new System.EventHandler(this.OnAppDropDownClicked);
			// 
			// m_AppDropDownCommand_FLIM 
			// 
			this.m_AppDropDownCommand_FLIM.Description = "AppDropDownItem";
			this.m_AppDropDownCommand_FLIM.Image = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_FCS.Image")));
			this.m_AppDropDownCommand_FLIM.RunningImage = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_FCS.RunningImage")));
			this.m_AppDropDownCommand_FLIM.SelectedImage = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_FCS.SelectedImage")));
			this.m_AppDropDownCommand_FLIM.SelectedImageIndex = 0;
			this.m_AppDropDownCommand_FLIM.SelectedRunningImage = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_FCS.SelectedRunningImage")));
			this.m_AppDropDownCommand_FLIM.SelectedRunningImageIndex = 0;
			this.m_AppDropDownCommand_FLIM.Text = "SMD FLIM Wizard";
			this.m_AppDropDownCommand_FLIM.Click += new System.EventHandler(this.OnAppDropDownClicked);
			// 
			// m_AppDropDownCommand_GIST 
			// 
			this.m_AppDropDownCommand_GIST.Description = "AppDropDownItem";
			this.m_AppDropDownCommand_GIST.Image = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_FCS.Image")));
			this.m_AppDropDownCommand_GIST.RunningImage = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_FCS.RunningImage")));
			this.m_AppDropDownCommand_GIST.SelectedImage = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_FCS.SelectedImage")));
			this.m_AppDropDownCommand_GIST.SelectedImageIndex = 0;
			this.m_AppDropDownCommand_GIST.SelectedRunningImage = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_FCS.SelectedRunningImage")));
			this.m_AppDropDownCommand_GIST.SelectedRunningImageIndex = 0;
			this.m_AppDropDownCommand_GIST.Text = "SR GSD Wizard";
			this.m_AppDropDownCommand_GIST.Click += new System.EventHandler(this.OnAppDropDownClicked);
			// 
			// button1
			// 
			this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button1.Font = new System.Drawing.Font("Arial Black", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.button1.Location = new System.Drawing.Point(768, 4);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(24, 16);
			this.button1.TabIndex = 0;
			this.button1.Text = "X";
			this.button1.Visible = false;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// m_AppDropDownCommand_LDM
			// 
			this.m_AppDropDownCommand_LDM.Description = "AppDropDownItem";
			this.m_AppDropDownCommand_LDM.Image = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_LDM.Image")));
			this.m_AppDropDownCommand_LDM.RunningImage = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_LDM.RunningImage")));
			this.m_AppDropDownCommand_LDM.SelectedImage = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_LDM.SelectedImage")));
			this.m_AppDropDownCommand_LDM.SelectedImageIndex = 0;
			this.m_AppDropDownCommand_LDM.SelectedRunningImage = ((System.Drawing.Image)(resources.GetObject("m_AppDropDownCommand_LDM.SelectedRunningImage")));
			this.m_AppDropDownCommand_LDM.SelectedRunningImageIndex = 0;
			this.m_AppDropDownCommand_LDM.Text = "Live Data Mode";
			this.m_AppDropDownCommand_LDM.Click += new System.EventHandler(this.OnAppDropDownClicked);
			// 
			// panelWorkflowBar
			// 
			this.panelWorkflowBar.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelWorkflowBar.Location = new System.Drawing.Point(0, 23);
			this.panelWorkflowBar.Name = "panelWorkflowBar";
			this.panelWorkflowBar.Size = new System.Drawing.Size(800, 48);
			this.panelWorkflowBar.TabIndex = 5;
			// 
			// panelScanButtons
			// 
			this.panelScanButtons.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
			this.panelScanButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelScanButtons.Location = new System.Drawing.Point(0, 488);
			this.panelScanButtons.Name = "panelScanButtons";
			this.panelScanButtons.Size = new System.Drawing.Size(800, 64);
			this.panelScanButtons.TabIndex = 9;
			// 
			// m_TabPageConfocal
			// 
			this.m_TabPageConfocal.BackColor = System.Drawing.SystemColors.Control;
			this.m_TabPageConfocal.Location = new System.Drawing.Point(0, 0);
			this.m_TabPageConfocal.Name = "m_TabPageConfocal";
			this.m_TabPageConfocal.Size = new System.Drawing.Size(200, 100);
			this.m_TabPageConfocal.TabIndex = 0;
			this.m_TabPageConfocal.Text = "CONFOCAL";
			// 
			// panelPatternEditor
			// 
			this.panelPatternEditor.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
			this.panelPatternEditor.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelPatternEditor.Location = new System.Drawing.Point(0, 71);
			this.panelPatternEditor.Name = "panelPatternEditor";
			this.panelPatternEditor.Size = new System.Drawing.Size(790, 120);
			this.panelPatternEditor.Visible = false;
			// 
			// panelTools
			// 
			this.panelTools.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelTools.Location = new System.Drawing.Point(0, 186);
			this.panelTools.Name = "panelTools";
			this.panelTools.Size = new System.Drawing.Size(336, 302);
			this.panelTools.TabIndex = 11;
			// 
			// panelBackground
			// 
			this.panelBackground.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelBackground.Location = new System.Drawing.Point(336, 186);
			this.panelBackground.Name = "panelBackground";
			this.panelBackground.Size = new System.Drawing.Size(464, 302);
			this.panelBackground.TabIndex = 12;
			this.panelBackground.Visible = false;
			// 
			// MainFrame
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
			this.ClientSize = new System.Drawing.Size(800, 552);
			this.Controls.Add(this.panelBackground);
			this.Controls.Add(this.panelTools);
			this.Controls.Add(this.panelScanButtons);
			this.Controls.Add(this.panelPatternEditor);
			this.Controls.Add(this.panelWorkflowBar);
			this.Controls.Add(this.lmsMainMenu1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "MainFrame";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "LAS AF";
			Rectangle rect = Screen.PrimaryScreen.Bounds;
			if (rect.Width > 2400)
			{
				this.WindowState = System.Windows.Forms.FormWindowState.Normal;
				this.Width = Screen.PrimaryScreen.Bounds.Width / 2;
				this.Height = Screen.PrimaryScreen.Bounds.Height;
				this.StartPosition = FormStartPosition.Manual;
			}
			else
			{
				this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			}
			this.Load += new System.EventHandler(this.MainFrame_Load);
			this.lmsMainMenu1.ResumeLayout(false);
			this.panelBackground.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
	}
}
