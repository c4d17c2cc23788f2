/*
 * Builds the main window's application-mode drop-down and handles its menus, raw window messages
 * and key shortcuts. SetAppDropDownScanEnabledStates first adds or removes each mode command based
 * on system type, hardware capabilities and licences. It then sets each command's Enabled flag
 * from scan readiness, the monitor setup and the licences, and finally rebuilds the list in order
 * of text. WndProc puts together a file name sent one character per message and opens it as an
 * experiment. PreFilterMessage catches key presses across the whole application for font, colour,
 * crosshair and event shortcuts.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Threading;

using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml;

using Timer = System.Windows.Forms.Timer;
using SoftwarePatterns;
using GUISubject;
using LASLife.Viewer;
using VelmeTro.GUI;
using HWServerConnection;
using System.Collections.Generic;
using CommonDataStructures;
using GUISubject.Commands;
using LASLife.Commands;
using AlrinorRemoteCare;
using SelleZo;
using VelmeTro.General;
using TaldeVel;
using LMSRoutedInterfacesWrapper;
using VelmeTro.SubControls;
using BRABETIX;


using ImageConversion;
using GUISubject.Interfaces;
using LASLife.Forms;
using LASLife.Modules;
using CommonDataStructures.License;

namespace LASLife
{
	/// <summary>
	/// MainFrame is the main form of the LAS AF application
	/// </summary>
	public sealed partial class MainFrame : Form, IMessageFilter, IMainApp
	{
		private void SetAppDropDownScanEnabledStates()
		{
			// The system type is read once and reused for every model-specific branch below, so
			// all of them see the same hardware type during this call.
			ESystemType systemType = (ESystemType)(uint)((ISubjectEntryReadOnly)ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentSystemType).Get();

			if (((ISubjectEntryReadOnly)ServerStateNode_Root.Instance.Microtome.CanDoMicrotome).Get().Equals(false))
			{
				// Each add or remove is guarded by Contains, so running this method again never
				// adds a command twice or removes one that is missing.
				if (lmsMainMenu1.Commands.Contains(m_AppDropDownCommand_EFIC))
				{
					lmsMainMenu1.Commands.Remove(m_AppDropDownCommand_EFIC);
				}
			}

			if (lmsMainMenu1.Commands.Contains(m_AppDropDownCommand_AF6000E))
			{
				lmsMainMenu1.Commands.Remove(m_AppDropDownCommand_AF6000E);
			}

			// Well-plate screening stays in the menu only when the hardware supports it and at
			// least one of the two well-plate licences is valid. Otherwise the command is taken
			// out.
			if (ServerStateNode_Root.Instance.Acquire.WellPlateScreening.CanDoWellPlateScreening.Value == false || (m_WellPlateLicense.IsValid() == false && m_WellPlateLicense2.IsValid() == false))
			{
				if (lmsMainMenu1.Commands.Contains(m_AppDropDownCommand_WellPlateScreening))
				{
					lmsMainMenu1.Commands.Remove(m_AppDropDownCommand_WellPlateScreening);
				}
			}
			else
			{
				if (!lmsMainMenu1.Commands.Contains(m_AppDropDownCommand_WellPlateScreening))
				{
					lmsMainMenu1.Commands.Add(m_AppDropDownCommand_WellPlateScreening);
				}
			}

			// On ESS3 systems the electrophysiology, camera electrophysiology, FRAP_XT and cell
			// manipulation modes are taken out of the menu whatever their licences say.
			if ( systemType == ESystemType.ESS3 || systemType == ESystemType.ESS3Extended3Colors )
			{
				if (lmsMainMenu1.Commands.Contains(m_AppDropDownCommand_EP))
				{
					lmsMainMenu1.Commands.Remove(m_AppDropDownCommand_EP);
				}
				if (lmsMainMenu1.Commands.Contains(m_AppDropDownCommand_CamEP))
				{
					lmsMainMenu1.Commands.Remove(m_AppDropDownCommand_CamEP);
				}
				if (lmsMainMenu1.Commands.Contains(m_AppDropDownCommand_FRAP_XT))
				{
					lmsMainMenu1.Commands.Remove(m_AppDropDownCommand_FRAP_XT);
				}

				if (lmsMainMenu1.Commands.Contains(m_AppDropDownCommand_CellManipulation))
				{
					lmsMainMenu1.Commands.Remove(m_AppDropDownCommand_CellManipulation);
				}
			}

		    // The ELF product flag is read once here and used by the LDM and FRET_SE checks inside
		    // the ES8 branch.
		    bool isELF = (bool)((ISubjectEntryReadOnly)GUISubjectNode.Instance.IsProductCodeELF).Get();
		    if ( systemType == ESystemType.ES8Extended3Colors || systemType == ESystemType.ES8  )
			{
                if (lmsMainMenu1.Commands.Contains(m_AppDropDownCommand_EP))
				{
					lmsMainMenu1.Commands.Remove(m_AppDropDownCommand_EP);
				}

			    // On ES8 systems, camera electrophysiology is removed only when the
			    // electrophysiology mode reports EP_NOT_POSSIBLE. In any other mode it stays in
			    // the menu.
			    if (lmsMainMenu1.Commands.Contains(m_AppDropDownCommand_CamEP)
			        && (GUISubjectNode.Instance.ElectroPhysiologyCanDoMode.Value == ECanDoModeEP.EP_NOT_POSSIBLE)
			        )
				{
					lmsMainMenu1.Commands.Remove(m_AppDropDownCommand_CamEP);
				}

				if (lmsMainMenu1.Commands.Contains(m_AppDropDownCommand_AF6000E)
				&& isELF)
				{
					lmsMainMenu1.Commands.Remove(m_AppDropDownCommand_AF6000E);
				}
	
                if (lmsMainMenu1.Commands.Contains(m_AppDropDownCommand_FRAP_XT))
				{
					lmsMainMenu1.Commands.Remove(m_AppDropDownCommand_FRAP_XT);
				}
				if (lmsMainMenu1.Commands.Contains(m_AppDropDownCommand_FRAP))
				{
					lmsMainMenu1.Commands.Remove(m_AppDropDownCommand_FRAP);
				}

				if (lmsMainMenu1.Commands.Contains(m_AppDropDownCommand_CellManipulation))
				{
					lmsMainMenu1.Commands.Remove(m_AppDropDownCommand_CellManipulation);
				}
				if (lmsMainMenu1.Commands.Contains(m_AppDropDownCommand_FRET_AB))
				{
					lmsMainMenu1.Commands.Remove(m_AppDropDownCommand_FRET_AB);
				}
				// FRET_SE and LDM are shown on ES8 only when the product is not ELF and the
				// AF6000E-without-licence flag is false. If the command is missing and these
				// conditions hold, it is added back, so the menu follows the flags as they change.
				if (lmsMainMenu1.Commands.Contains(m_AppDropDownCommand_FRET_SE))
				{
				    if (isELF || (bool)((ISubjectEntryReadOnly)GUISubjectNode.Instance.IsAF6000EWithoutLicense).Get() == true)
					{
						lmsMainMenu1.Commands.Remove(m_AppDropDownCommand_FRET_SE);
					}
				}
				else
				{
				    if (!isELF
                        && ((bool)((ISubjectEntryReadOnly)GUISubjectNode.Instance.IsAF6000EWithoutLicense).Get() == false))
				    {
						lmsMainMenu1.Commands.Add(m_AppDropDownCommand_FRET_SE);
					}
				}
				if (lmsMainMenu1.Commands.Contains(m_AppDropDownCommand_LDM))
				{
                    if ( (isELF) || ( (bool)((ISubjectEntryReadOnly)GUISubjectNode.Instance.IsAF6000EWithoutLicense).Get() == true ) )
					{
						lmsMainMenu1.Commands.Remove(m_AppDropDownCommand_LDM);
					}
				}
				else
				{
                    if (!isELF && (bool)((ISubjectEntryReadOnly)GUISubjectNode.Instance.IsAF6000EWithoutLicense).Get() == false)
					{
						lmsMainMenu1.Commands.Add(m_AppDropDownCommand_LDM);
					}
				}
			}
			// This check runs for every system type: in EP_ATL mode the camera variant is hidden,
			// so only the scanner electrophysiology command can be offered.
			if( GUISubjectNode.Instance.ElectroPhysiologyCanDoMode.Value == ECanDoModeEP.EP_ATL )
			{
				if (lmsMainMenu1.Commands.Contains(m_AppDropDownCommand_CamEP))
				{
					lmsMainMenu1.Commands.Remove(m_AppDropDownCommand_CamEP);
				}
			}

			// FCS, FCSPico, FLIM, GIST, EFIC and MatrixScreener each follow the hardware
			// capability flag in both directions. For example, if CanDoFLIM turns from false to
			// true, the FLIM command is added back on the next call.
			if (ServerStateNode_Root.Instance.Acquire.FCS.CanDoFCS.Get().Equals(false))
			{
				if (lmsMainMenu1.Commands.Contains(m_AppDropDownCommand_FCS))
				{
					lmsMainMenu1.Commands.Remove(m_AppDropDownCommand_FCS);
				}
			}
			else
			{
				if (!lmsMainMenu1.Commands.Contains(m_AppDropDownCommand_FCS))
				{
					lmsMainMenu1.Commands.Add(m_AppDropDownCommand_FCS);
				}
			}

			if (ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CanDoFCS.Get().Equals(false))
			{
				if (lmsMainMenu1.Commands.Contains(m_AppDropDownCommand_FCSPico))
				{
					lmsMainMenu1.Commands.Remove(m_AppDropDownCommand_FCSPico);
				}
			}
			else
			{
				if (!lmsMainMenu1.Commands.Contains(m_AppDropDownCommand_FCSPico))
				{
					lmsMainMenu1.Commands.Add(m_AppDropDownCommand_FCSPico);
				}
			}

			if (ServerStateNode_Root.Instance.Acquire.FLIM.CanDoFLIM.Get().Equals(false))
			{
				if (lmsMainMenu1.Commands.Contains(m_AppDropDownCommand_FLIM))
				{
					lmsMainMenu1.Commands.Remove(m_AppDropDownCommand_FLIM);
				}
			}
			else
			{
				if (!lmsMainMenu1.Commands.Contains(m_AppDropDownCommand_FLIM))
				{
					lmsMainMenu1.Commands.Add(m_AppDropDownCommand_FLIM);
				}
			}

            if (ServerStateNode_Root.Instance.Acquire.GIST.CanDoGIST.Get().Equals(false))
			{
				if (lmsMainMenu1.Commands.Contains(m_AppDropDownCommand_GIST))
				{
					lmsMainMenu1.Commands.Remove(m_AppDropDownCommand_GIST);
				}
			}
			else
			{
				if (!lmsMainMenu1.Commands.Contains(m_AppDropDownCommand_GIST))
				{
					lmsMainMenu1.Commands.Add(m_AppDropDownCommand_GIST);
				}
			}

			if (ServerStateNode_Root.Instance.Microtome.CanDoMicrotome.Get().Equals(false))
			{
				if (lmsMainMenu1.Commands.Contains(m_AppDropDownCommand_EFIC))
				{
					lmsMainMenu1.Commands.Remove(m_AppDropDownCommand_EFIC);
				}
			}
			else
			{
				if (!lmsMainMenu1.Commands.Contains(m_AppDropDownCommand_EFIC))
				{
					lmsMainMenu1.Commands.Add(m_AppDropDownCommand_EFIC);
				}
			}

			if (ServerStateNode_Root.Instance.Acquire.MatrixScreener.CanDoMatrixScreener.Get().Equals(false))
			{
				if (lmsMainMenu1.Commands.Contains(m_AppDropDownCommand_MatrixScreener))
				{
					lmsMainMenu1.Commands.Remove(m_AppDropDownCommand_MatrixScreener);
				}
			}
			else
			{
				if (!lmsMainMenu1.Commands.Contains(m_AppDropDownCommand_MatrixScreener))
				{
					lmsMainMenu1.Commands.Add(m_AppDropDownCommand_MatrixScreener);
				}
			}

			// Scanning counts as ready only when the acquisition scan state is eScanIdle. Any
			// other state disables the whole drop-down and every mode command.
			bool IsScanEnableReady = (EScanState.eScanIdle == (EScanState)((ISubjectEntryReadOnly)this.m_serverState.Acquire.ScanState).Get());
			bool IsOneMonitorSolution = (bool)((ISubjectEntryReadOnly)GUISubjectNode.Instance.IsOneMonitorSolution).Get();
            if ( LicenseHelper.IsFreeVersion )
            {
                // The free version forces readiness to false, so the drop-down is always disabled
                // there, however the hardware and licences stand.
                IsScanEnableReady = false;
            }

            // The drop-down opens only when a mode can be chosen now. System and AF6000E depend
            // only on scan readiness. Every other mode also needs a licence, hardware support and
            // more than one monitor.
            lmsMainMenu1.ApplicationDropDownEnabled = IsScanEnableReady;
            m_AppDropDownCommand_System.Enabled = IsScanEnableReady;
			m_AppDropDownCommand_AF6000E.Enabled = IsScanEnableReady;

			// Enabled flags are set even for commands taken out above, so they are already correct
			// if those commands are added back on a later call.
			m_AppDropDownCommand_LDM.Enabled = (m_LiveDataModeLicense.IsValid() && IsScanEnableReady && !IsOneMonitorSolution && ServerStateNode_Root.Instance.Acquire.ATL.CanDoLDM.Get().Equals(true));

			m_AppDropDownCommand_FRAP_XT.Enabled = (m_FRAPLicense.IsValid() && IsScanEnableReady && !IsOneMonitorSolution && ServerStateNode_Root.Instance.Acquire.FRAP_XT.CanDoFRAP_XT.Get().Equals(true));
            m_AppDropDownCommand_FRAP.Enabled = (m_FRAPLicense.IsValid() && IsScanEnableReady && !IsOneMonitorSolution && ServerStateNode_Root.Instance.Acquire.FRAP.CanDoFRAP.Get().Equals(true));
			m_AppDropDownCommand_FRET_AB.Enabled = (m_FRETLicense.IsValid() && IsScanEnableReady && !IsOneMonitorSolution && ServerStateNode_Root.Instance.Acquire.FRET_AB.CanDoFRET_AB.Get().Equals(true));
            m_AppDropDownCommand_FRET_SE.Enabled = BaseLicenseHelper.HasFRETSELicense() && IsScanEnableReady && !IsOneMonitorSolution && ServerStateNode_Root.Instance.Acquire.FRET_SE.CanDoFRET_SE.Get().Equals(true);
            // FCS, unlike FCSPico, checks no licence object: it needs only scan readiness, more
            // than one monitor and the FCS capability.
            m_AppDropDownCommand_FCS.Enabled = (IsScanEnableReady && !IsOneMonitorSolution && ServerStateNode_Root.Instance.Acquire.FCS.CanDoFCS.Get().Equals(true));
			m_AppDropDownCommand_FCSPico.Enabled = (m_SMD_FCS_License.IsValid() && IsScanEnableReady && !IsOneMonitorSolution && ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CanDoFCS.Get().Equals(true));
            m_AppDropDownCommand_FLIM.Enabled = (m_SMD_FLIM_License.IsValid() && IsScanEnableReady && !IsOneMonitorSolution  && ServerStateNode_Root.Instance.Acquire.FLIM.CanDoFLIM.Value);
            // EFIC ignores the one-monitor setting. With a valid licence it follows scan
            // readiness, and without one it is always disabled.
            m_AppDropDownCommand_EFIC.Enabled = m_EFICLicense.IsValid() ? IsScanEnableReady : false;
            // Both electrophysiology commands share the CanDoEP capability but need different
            // modes: EP needs EP_ATL and CamEP needs EP_CAMERA. Since the mode holds one value, at
            // most one of the two can be enabled at a time.
            m_AppDropDownCommand_EP.Enabled = (m_ElectrophysiologyLicense.IsValid() && IsScanEnableReady && !IsOneMonitorSolution && ServerStateNode_Root.Instance.Acquire.ATL.CanDoEP.Get().Equals(true)
                                               && GUISubjectNode.Instance.ElectroPhysiologyCanDoMode.Value == ECanDoModeEP.EP_ATL);
            m_AppDropDownCommand_CamEP.Enabled = (m_ElectrophysiologyWFLicense.IsValid() && IsScanEnableReady && !IsOneMonitorSolution && ServerStateNode_Root.Instance.Acquire.ATL.CanDoEP.Get().Equals(true)
                                                  && GUISubjectNode.Instance.ElectroPhysiologyCanDoMode.Value == ECanDoModeEP.EP_CAMERA);
            // Well-plate screening also stays disabled while the ATL UI mode equals eAUM_PGI, even
            // when licence, hardware and readiness all allow it.
            m_AppDropDownCommand_WellPlateScreening.Enabled = ( IsScanEnableReady && !IsOneMonitorSolution && ( m_WellPlateLicense.IsValid() || m_WellPlateLicense2.IsValid() ) )
                && ServerStateNode_Root.Instance.Acquire.WellPlateScreening.CanDoWellPlateScreening.Value && (ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Value != (int)EATLUIMode.eAUM_PGI);

            m_AppDropDownCommand_MatrixScreener.Enabled = BaseLicenseHelper.HasMatrixLicense(false) && IsScanEnableReady && !IsOneMonitorSolution && ServerStateNode_Root.Instance.Acquire.MatrixScreener.CanDoMatrixScreener.Value;
            // Cell manipulation is always disabled and is then taken out of the menu below on
            // every call, whatever system type branch ran earlier.
            m_AppDropDownCommand_CellManipulation.Enabled = false;
			m_AppDropDownCommand_GIST.Enabled = ( ( m_GISTLicense.IsValid() && IsScanEnableReady && !IsOneMonitorSolution) && ServerStateNode_Root.Instance.Acquire.GIST.CanDoGIST.Get().Equals(true));

			if(lmsMainMenu1.Commands.Contains(m_AppDropDownCommand_CellManipulation))
			{
				lmsMainMenu1.Commands.Remove(m_AppDropDownCommand_CellManipulation);
			}

			// Sorting runs last so that commands added back above end up in their place by text
			// and not at the end.
			SortMenuEntriesAlphabetically();
			
		}

		/// <summary>
		/// Rebuilds the drop-down in ascending order of command text. Only commands with a non-null
		/// Tag are collected, so after Clear any command whose Tag is null is no longer in the
		/// menu. Any exception, for example an entry that is not an AppDropDownCommand, is written
		/// to a DebugTracer instead of being passed to the caller.
		/// </summary>
		private void SortMenuEntriesAlphabetically()
		{
			try
			{
				List<AppDropDownCommand> list = new List<AppDropDownCommand>();

				foreach (AppDropDownCommand c in this.lmsMainMenu1.Commands)
				{
					if (c.Tag != null)
					{
						list.Add(c);
					}
				}

				list.Sort(delegate(AppDropDownCommand p1, AppDropDownCommand p2)
				{
					// CompareTo on strings uses the current culture, so the order follows the UI
					// culture's sorting rules rather than raw character codes.
					return p1.Text.CompareTo(p2.Text);
				});

				lmsMainMenu1.Commands.Clear();
				foreach (AppDropDownCommand cl in list)
				{
					lmsMainMenu1.Commands.Add(cl);
				}
			}
			catch (Exception ex)
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write(ex);
				tracer.Trace();
			}
		}

		#region Menu Handling

		/// <summary>
		/// Export and Close are enabled only when the caller passes true and a full base licence
		/// exists. Without that licence both stay disabled whatever the argument is.
		/// </summary>
		private void SetFileMenuNoSelectionStates(bool enabled)
		{
		    bool licensed = BaseLicenseHelper.HasFullBaseLicense();

			menuExport.Enabled = enabled && licensed;

			menuClose.Enabled = enabled && licensed;
		}

		private void menu3dAcquisitionWizard_Click(object sender, EventArgs e)
		{
			// The EFIC command is sent with PostDo rather than Do, unlike the other menu handlers
			// here.
			Command commandEfic = new CommandEfic();
			commandEfic.PostDo();
		}

		private void menuCrashTest_Click(object sender, EventArgs e)
		{
			if (sender is MenuCommand)
			{
				int i = 0;
				// Integer division by the zero local throws DivideByZeroException, so this handler
				// raises an exception whenever a MenuCommand triggers it.
				int k = 5 / i;
			}
		}
		private void menuReport_Click(object sender, EventArgs e)
		{
			Command command = new CommandReportQuantification();
			command.Do();
		}

		private void menuStartBestFocus_Click(object sender, EventArgs e)
		{
			HWServerConnection.Command_StartAutoFocus command = new HWServerConnection.Command_StartAutoFocus();
			// Autofocus runs on the element now selected in the experiment tree, whose ID is
			// passed as the command's DC object ID.
			command.CurrentDCObjectID = (int)((ISubjectEntryReadOnly)GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID).Get();
			command.Do();
		}

		private void menuDebugTestForm_Click(object sender, EventArgs e)
		{
			DebugTestForm dtForm = new LASLife.Forms.DebugTestForm();
			dtForm.Owner = this;
			dtForm.Show();
		}

		#region Help menu commands
		private void menuContents_Click(object sender, EventArgs e)
		{
			ShowHelp(HelpNavigator.TableOfContents);
		}

		private void menuIndex_Click(object sender, EventArgs e)
		{
			ShowHelp(HelpNavigator.Index);
		}

		private void menuSearch_Click(object sender, EventArgs e)
		{
			ShowHelp(HelpNavigator.Find);
		}

		private void menuCreateErrorReport_Click(object sender, EventArgs e)
		{
			try
			{
				// The subject analysis is saved first and its failure is only traced, so the rest
				// of the error report flow still runs if that save throws.
				XmlDocument subjectAnalyzeDoc = SubjectManager.Analyse();
				subjectAnalyzeDoc.Save(CommonDataStructures.AppEnvironment.GetDefaultSubjectAnalyseLogfileName());
			}
			catch (Exception ex)
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write(ex);
				tracer.Trace();
			}
			DebugTracer dt = new DebugTracer();
			dt.WriteLine("Create Error Report called");
			dt.Trace();

			// Flushing writes pending debug output to its file before the external report program
			// starts and reads it.
			DebugSystem.Flush();

		    string createErrorReport = AppEnvironment.GetCreateErrorReportProgramName();
			if (File.Exists(createErrorReport))
			{
				System.Diagnostics.Process.Start(createErrorReport);
			}
			else
			{
				// When the report program is missing, the error box appears only if the debug log
				// file exists. If neither exists, the click does nothing visible.
				if (File.Exists(DebugSystem.FileName))
				{
					RALVONOMessageBox.Show(this, "Cannot start error report program", "LAS AF",
						MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		private void menuAbout_Click(object sender, EventArgs e)
		{
			((ISubjectEntry)GUISubjectNode.Instance.WorkflowBar).Set(EWorkflowBar.eWFB_Configuration);
			((ISubjectEntry)GUISubjectNode.Instance.ConfigID).Set("User-Embedded");

			SubjectManager.Update();
		}

		/// <summary>
		/// Shared by the three help menu items, which differ only in the navigator passed in. Any
		/// exception from building or showing the help is traced and not passed on.
		/// </summary>
		private void ShowHelp(HelpNavigator navigator)
		{
			try
			{
				LMSHelp help = new LMSHelp();
				help.Link(navigator);
				help.Show();
			}
			catch(Exception exp)
			{
				SoftwarePatterns.DebugSystem.Trace(exp.ToString());
			}
		}

		#endregion Help menu commands

		#endregion Menu Handling

		#region ATL debug menu commands
		private void menuATLFRAP_Click(object sender, EventArgs e)
		{
			if ( sender is MenuCommand )
			{
				if (!FormATLDebugFrapDialog.IsOpen)
				{
					FormATLDebugFrapDialog frapDialog = new FormATLDebugFrapDialog();
					frapDialog.TopMost = true;
					frapDialog.Show();
				}
				else
				{
					FormATLDebugFrapDialog dialog = new FormATLDebugFrapDialog();
					dialog.TopMost = true;
					dialog.Show();
				}
			}
		}
		private void menuATLSaveBlock_Click(object sender, EventArgs e)
		{
			SaveFileDialog saveBlockFileDlg = new SaveFileDialog();
			saveBlockFileDlg.CheckPathExists = true;
			saveBlockFileDlg.InitialDirectory = CommonDataStructures.AppEnvironment.GetUserSettingsPath();
			saveBlockFileDlg.Filter = "LDM Block files(*.ljb)|*.ljb";
			try
			{
				if (saveBlockFileDlg.ShowDialog() == DialogResult.OK)
				{
					HWServerConnection.Command_ATL_Block_Save_From_XML saveAtlBlockAsXml = new HWServerConnection.Command_ATL_Block_Save_From_XML();
					// The block saved is the ATL current block, found by its block ID. If the user
					// cancels the dialog, no command is sent.
					saveAtlBlockAsXml.ID = (uint)((ISubjectEntryReadOnly)((ServerStateNode_ATL_BlockInfo)ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock).BlockID).Get();
					saveAtlBlockAsXml.FileName = saveBlockFileDlg.FileName;
					saveAtlBlockAsXml.Do();
				}
			}
			catch (Exception exp)
			{
				SoftwarePatterns.DebugSystem.Trace(exp.ToString());
				// Exceptions from the dialog or the save command are written both to the debug
				// trace and to the console.
				Console.WriteLine("Exception :" + exp.Message);
			}

		}
		#endregion ATL debug menu commands

		#region Overridden Methods

		/// <summary>
		/// An external sender passes a file name one character per message, and WParam keys the
		/// buffer so several transfers can run side by side. For example, START with WParam 7
		/// clears entry 7, CHAR messages with LParam 'a', '.', 'l' build "a.l", and END opens "a.l"
		/// as an experiment and drops entry 7.
		/// </summary>
		protected override void WndProc(ref System.Windows.Forms.Message msg)
		{
			string messageString = "";
			switch (msg.Msg)
			{
				case WM_USER_FILENAME_START:

					m_ExternalFileNameStrings[(int)msg.WParam] = "";
					break;

				case WM_USER_FILENAME_CHAR:

					messageString = (string)(m_ExternalFileNameStrings[(int)msg.WParam]);
					// LParam holds a single character code, so each CHAR message adds exactly one
					// character to the buffer.
					messageString = messageString + ((char)((int)msg.LParam));
					m_ExternalFileNameStrings[(int)msg.WParam] = messageString;

					break;

				case WM_USER_FILENAME_END:
					messageString = (string)(m_ExternalFileNameStrings[(int)msg.WParam]);

                    new GUISubject.Commands.Command_LoadDMExperiment() { preLoadFileName = messageString }.Do();

					
					// Removing the entry after loading lets the same WParam start a new transfer
					// later with an empty buffer.
					m_ExternalFileNameStrings.Remove((int)msg.WParam);
				
					break;
			}
			// Every message, including the three handled above, is still passed to the base form's
			// WndProc.
			base.WndProc(ref msg);
		}

		/// <summary>
		/// Applied across the application as a message filter. Returning true consumes the key so
		/// no control receives it, and returning false lets it go on. Only WM_KEYDOWN is checked,
		/// and the key code is the low 16 bits of WParam.
		/// </summary>
		public bool PreFilterMessage(ref Message m)
		{
			if (m.Msg == WM_KEYDOWN)
			{
				Keys key = (Keys)(((int)m.WParam & 0xFFFF));
				switch (key)
				{
					case Keys.Space:
						{
							// Without an attached debugger, Space does nothing here. In both cases
							// the code breaks out of the switch, so the Ctrl+Space check below
							// still runs for the same key press.
							if (Debugger.IsAttached)
							{
								GUISubjectNode.Instance.DebugUpdate.Value = !GUISubjectNode.Instance.DebugUpdate.Value;
								m_Observer.Update();
							}
							break;
						}
					case Keys.Subtract:
						{
							// Minus on the numeric keypad goes to one of three actions: with left
							// Shift it steps to the previous font, with Ctrl it shrinks the font
							// size, and otherwise it calls LightenUIColors with -3. Only the two
							// font actions consume the key.
							KeyStateInfo state = KeyboardInfo.GetKeyState(Keys.LShiftKey);
							if (state.IsPressed)
							{
								FontHelper.PrevFont();
								// Invalidate(true) also marks child controls, and Update then
								// repaints at once so the font change shows before this method
								// returns.
								Invalidate(true);
								Update();
								Console.WriteLine("Font: " + FontHelper.GetDefaultFont().Name + "Size: " +
												  FontHelper.GetDefaultFont().Size.ToString());
								return true;
							}
							else
							{
								if (KeyboardInfo.GetKeyState(Keys.ControlKey).IsPressed)
								{
									FontHelper.DecreaseFontSize();
									Invalidate(true);
									Update();
									Console.WriteLine("Font: " + FontHelper.GetDefaultFont().Name + "Size: " +
													  FontHelper.GetDefaultFont().Size.ToString());
									return true;
								}
								else
								{
									LMSColor color = new LMSColor();
									color.LightenUIColors(-3);
									Invalidate(true);
									Update();
								}
							}
							break;
						}
				}
                
                // Escape is always consumed, so no form or control in the application receives
                // Escape key-down messages.
                if (key == Keys.Escape)
			    {
			        Console.WriteLine("Ignoring Escape...");
			        return true;
			    }
                // Ctrl+T toggles the viewer crosshair flag and then calls SubjectManager.Update so
                // observers react to the change.
                if (key == Keys.T && (Control.ModifierKeys & Keys.Control) != 0)
				{
					Console.WriteLine("crossfsddfgjk...");
					((ISubjectEntry)ViewerControlMultiple.SubjectNode.Instance.IsCrosshairActive).Set(!((bool)((ISubjectEntryReadOnly)ViewerControlMultiple.SubjectNode.Instance.IsCrosshairActive).Get()));
					SubjectManager.Update();
					return true;
				}
				// Ctrl+Space adds a user event to the current event list and consumes the key.
				if (key == Keys.Space && (Control.ModifierKeys & Keys.Control) != 0)
				{
					CommandAddUserEventToCurrentEventList command = new LASLife.Commands.CommandAddUserEventToCurrentEventList();
					command.Do();
					return true;
				}
			}
			return false;
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// The wizard panel is moved back to the top-left corner and given the form's size on
			// every resize, so it keeps covering the whole form.
			m_WizardPanel.Location = new Point(0, 0);
			m_WizardPanel.Size = this.Size;
		}
		#endregion Overridden Methods

		#region Info about Image Properties

		
		/// <summary>
		/// Returns text like "ROI 512 x 256" only for ES8, ES8Extended3Colors and
		/// ESS3Extended5Colors systems with the camera ROI enabled. In every other case it returns
		/// an empty string.
		/// </summary>
		private string GetInfoCameraROI()
		{
			string strInfo = "";

			bool isCameraRoiEnabled = ((bool)((ISubjectEntryReadOnly)ServerStateNode_Root.Instance.Camera.Format.IsRoiEnabled).Get());

			uint iX = ((uint)((ISubjectEntryReadOnly)ServerStateNode_Root.Instance.Camera.Format.RoiLeftHightX).Get());
			uint iY = ((uint)((ISubjectEntryReadOnly)ServerStateNode_Root.Instance.Camera.Format.RoiLeftHightY).Get());
			uint iX1 = ((uint)((ISubjectEntryReadOnly)ServerStateNode_Root.Instance.Camera.Format.RoiRightButtomX).Get());
			uint iY1 = ((uint)((ISubjectEntryReadOnly)ServerStateNode_Root.Instance.Camera.Format.RoiRightButtomY).Get());

			ESystemType systemType = (ESystemType)(uint)((ISubjectEntryReadOnly)ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentSystemType).Get();
			if (systemType == ESystemType.ES8Extended3Colors || systemType == ESystemType.ES8 || systemType == ESystemType.ESS3Extended5Colors)
			{
				if (isCameraRoiEnabled)
				{
					// Casting to long before subtracting stops the unsigned values from wrapping.
					// For example, X=612 and X1=100 give Math.Abs(-512)=512, whatever the order of
					// the two corners.
					strInfo = "ROI " + Math.Abs((long)iX1 - iX) + " x " + Math.Abs((long)iY1 - iY);
				}
			}


			return strInfo;
		}

		#endregion Info about Image Properties
	}
}
