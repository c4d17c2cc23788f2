/*
 * Builds and runs a user-settings configuration page with five groups: help language, user-path
 * diversion mode, access to the license dialog, a CSV export encoding flag and a manual-microscope
 * message-box option. CreateControls first builds every panel and then fills each one from stored
 * state. RelocateTabControls then recomputes the layout whenever the diversion buttons appear or
 * disappear. An observer on GUISubjectNode entries keeps the checkbox and the help language in
 * step with the shared state. The radio handler writes the diversion mode through AppEnvironment
 * and re-reads it through SetDiversionControls, and the m_bAnalyseDiversionActive flag keeps those
 * programmatic radio changes from being treated as user clicks.
 */
namespace LASLife.Configuration
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Windows.Forms;
	using VelmeTro.GUI;
	using ResLibrary;
	using SoftwarePatterns;
	using GUISubject;
	using LASLife.Modules;
	using CommonDataStructures;
	using HWServerConnection;
	using Quantification;
	using VelmeTro.General;
	using CommonDataStructures.License;
	using CommonDataStructures.MessageNotification;
	using LASAF.Common;
	using GUISubject.Commands;
	using GUISubject.Interfaces;
	using LASAF.Configuration;
	using VelmeTro.InternetUpdate;

	/// <summary>
	/// Configuration page that overrides InitModule, CreateControls and RelocateTabControls of
	/// ConfigBaseModule, and draws all of its panels on the inherited m_TabPageBlank.
	/// </summary>
	public class ConfigModuleUser : ConfigBaseModule
	{
		#region members

		protected Panel m_PanelDivider;
		protected LMSControlPanel m_PanelLanguage;
		protected LMSComboBox m_ComboBoxLanguage;
		protected LMSLabel m_LabelLanguage;
		protected LMSControlPanel m_PanelLicense;
		protected LMSControlPanel m_PanelDiversion;
		protected LMSControlPanel m_PanelExcelExportOptions;
		protected LMSCheckBox m_CheckBoxExcelExportEncodeEN;
		protected LMSLabel m_LabelExcelExportMessageBox;
		protected LMSControlPanel m_PanelManualMicOptions;
		protected LMSCheckBox m_cbOptionalMessageBox;
		protected LMSLabel m_LabelOptionalMessageBox;
		protected LMSLabel m_LabelLicense;
		protected LMSButton m_ButtonLicense;
		protected Bitmap m_Bitmap_help;
		private LMSRadioButton m_RadioDiversionNone;
		private LMSRadioButton m_RadioDiversionWinNT;
		private LMSRadioButton m_RadioDiversionUSB;
		private LMSRadioButton m_RadioDiversionFree;
		/// <summary>
		/// Static, so every instance in the process shares it: true when the diversion file
		/// reported "AutoSearch" the first time CheckButtonCreateUSBUser ran. Later diversion
		/// changes never alter it, and only the change-stick button depends on it.
		/// </summary>
		private static bool m_bInitialyAsAutoSerach;
		/// <summary>
		/// Makes the diversion file read that sets m_bInitialyAsAutoSerach happen once per process.
		/// </summary>
		private static bool m_bInitialyAsAutoSerachTested;
		protected LMSButton m_ButtonCreateUSBUser;
		protected LMSButton m_ButtonChangeUSBStick;
		/// <summary>
		/// True only while SetDiversionControls sets the radio states, so
		/// m_RadioDiversionCheckedChanged returns early instead of calling SetDiversion and showing
		/// the message box for those programmatic changes.
		/// </summary>
		protected bool m_bAnalyseDiversionActive;
		/// <summary>
		/// Maps the language name shown in the combo box to the boxed int value of the
		/// eHelpLanguage enum. InitLanguageControls fills it and the selection handler reads it
		/// back.
		/// </summary>
		protected Hashtable m_StringToLanguageMap = new Hashtable();

		#endregion

		#region public methods

        /// <summary>
        /// The constructor.
        /// </summary>
        public ConfigModuleUser() : base()
        {
			// The handler is attached before the entries are registered, so any update raised
			// during registration already reaches OnUpdateObserver.
			m_Observer.UpdateEvent += new ObserverUpdateHandler( OnUpdateObserver );

			m_Observer.Register( GUISubjectNode.Instance.ConfigModuleDataList );
			m_Observer.Register( GUISubjectNode.Instance.ManualMicOptionShowMessageBox );
			m_Observer.Register( GUISubjectNode.Instance.HelpLanguageID );
            LinkHelp( "DLG_configuration_user_configuration.html" );

            // Keeps the logon/logoff text of the change-stick button in step with the current user
            // path whenever the path change message is posted.
            PostMessage_ChangeUserPath.GetHandler().Event += new PostMessageChangeHandler( UserPathChanged );
		}

        private void UserPathChanged( object source, PostMessageArgs e )
        {
            UpdateButtonChangeUSBStick();
        }

        private void UpdateButtonChangeUSBStick()
        {
            // The button exists only after CreateDiversionControls has run; until then a path
            // change does nothing here.
            if ( m_ButtonChangeUSBStick != null )
            {
                // The default path means no user stick is active, so the button offers a logon;
                // any other path offers a logoff.
                if ( AppEnvironment.IsCurrentPathDefaultPath() )
                {
                    m_ButtonChangeUSBStick.Text = ResObj.Instance.GetString("ID_ConfigModuleUser_ButtonChangeUSBStick_Logon");
                }
                else
                {
                    m_ButtonChangeUSBStick.Text = ResObj.Instance.GetString("ID_ConfigModuleUser_ButtonChangeUSBStick_Logoff");
                }
            }
        }

        /// <summary>
        /// free allocated controls
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}
        #endregion

        #region overrides

        private void OnUpdateObserver( object sender, EventArgs e)
		{
			// Each entry is tested separately, so one update can handle several changed entries.
			if ( m_Observer.HasEntryChanged( GUISubjectNode.Instance.ConfigModuleDataList ) )
			{
				System.Console.WriteLine("Test");
			}

			if ( m_Observer.HasEntryChanged( GUISubjectNode.Instance.ManualMicOptionShowMessageBox ) )
			{
				// The subject entry holds a boxed bool. Setting Checked raises
				// m_cbOptionalMessageBox_CheckedChanged, which writes the same value back to the
				// entry.
				m_cbOptionalMessageBox.Checked = (bool)GUISubjectNode.Instance.ManualMicOptionShowMessageBox.Get();
			}

			if ( m_Observer.HasEntryChanged( GUISubjectNode.Instance.HelpLanguageID ) )
			{
				HelpState.LanguageID = GUISubjectNode.Instance.HelpLanguageID.Value;
			}
		}

        private void CheckButtonCreateUSBUser()
        {
            // The diversion file is evaluated on the first call only; the result is cached in the
            // static flags.
            if ( !m_bInitialyAsAutoSerachTested )
            {
                string diversionMode = AppEnvironment.EvalDiversionFile();
                if ( diversionMode == "AutoSearch" )
                {
                    m_bInitialyAsAutoSerach = true;
                }
                m_bInitialyAsAutoSerachTested = true;
            }

            if ( m_RadioDiversionUSB.Checked )
            {
                m_ButtonCreateUSBUser.Text = ResObj.Instance.GetString("ID_ConfigModuleUser_ButtonCreateUSBUser1");
            }
            else if (m_RadioDiversionFree.Checked)
            {
                m_ButtonCreateUSBUser.Text = ResObj.Instance.GetString("ID_ConfigModuleUser_ButtonCreateUSBUser2");
            }
            // USB or Free shows the create button; the text was chosen just above (text 1 for USB,
            // text 2 for Free).
            m_ButtonCreateUSBUser.Visible = m_RadioDiversionUSB.Checked || m_RadioDiversionFree.Checked;
            // The change-stick button appears only for USB mode, and only if the process started
            // in AutoSearch mode.
            m_ButtonChangeUSBStick.Visible = m_RadioDiversionUSB.Checked && m_bInitialyAsAutoSerach;
            // The diversion panel height depends on which buttons are visible, so the layout is
            // redone after every visibility change.
            RelocateTabControls();
		}

		/// <summary>
		/// Shared CheckedChanged handler for all four diversion radio buttons; each button's Tag
		/// holds its diversion mode string.
		/// </summary>
		private void m_RadioDiversionCheckedChanged(object sender, System.EventArgs e)
		{
            if ( m_bAnalyseDiversionActive )
            {
                return;
            }

            try
			{
				LMSRadioButton rb = sender as LMSRadioButton;
				// CheckedChanged fires both for the button being unchecked and for the one being
				// checked; only the newly checked button acts.
				if (rb != null && rb.Checked)
				{
					// The other three buttons are cleared explicitly so exactly one stays checked.
					// Their own CheckedChanged calls carry Checked false and fail the test above.
					if ( rb != m_RadioDiversionNone )
					{
						m_RadioDiversionNone.Checked = false;
					}
					if ( rb != m_RadioDiversionWinNT )
					{
						m_RadioDiversionWinNT.Checked = false;
					}
					if ( rb != m_RadioDiversionUSB )
					{
						m_RadioDiversionUSB.Checked = false;
					}
					if ( rb != m_RadioDiversionFree )
					{
						m_RadioDiversionFree.Checked = false;
					}

					// The Tag strings are set in CreateDiversionControls: "None", "Free",
					// "AutoSearch" and "WinNTUser".
					string diversion = rb.Tag as string;
					bool showMessageBox = true;
					if ( diversion != null )
					{
						// change user path
						if ( m_RadioDiversionFree.Checked )
						{
							// Free mode needs a folder from the user. The message appears only if
							// the folder was confirmed, and SetDiversionControls then re-reads the
							// stored mode, so a cancelled dialog puts the radios back to the
							// previous mode.
							showMessageBox = SetFreeUserPath();
							SetDiversionControls();
						}
						else if ( !AppEnvironment.SetDiversion(diversion, "") )
						{
							// If SetDiversion reports failure, the radios are reset from the
							// stored mode so they do not show a mode that was never applied.
							SetDiversionControls();
						}
					}

                    // Updates button texts, button visibility and the layout for the mode now
                    // checked.
                    CheckButtonCreateUSBUser();

					// show message box
					if ( showMessageBox )
					{
                        // Shown after every successful mode change other than a cancelled Free
                        // selection.
                        RALVONOMessageBox.Show( ResObj.Instance.GetString("ID_ConfigModuleUser_MessageBox1"), ResObj.Instance.GetString("ID_STRING_Information") );
					}
				}
			}
			catch(Exception exp)
			{
				// Failures are only traced; the radios keep whatever state they had when the
				// exception occurred.
				DebugTracer m_dbgTracer = new DebugTracer();
				m_dbgTracer.Write(exp);
				m_dbgTracer.Trace();
			}
		}

		private void m_ComboBoxLanguage_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// A null SelectedItem, or a name missing from the map, throws and is only traced
				// by the catch below.
				string itemString = m_ComboBoxLanguage.SelectedItem.ToString();
				int languageID = (int)m_StringToLanguageMap[itemString];
				// Both the shared subject entry and HelpState are set here, so help switches at
				// once rather than waiting for OnUpdateObserver.
				GUISubjectNode.Instance.HelpLanguageID.Set(languageID);
				HelpState.LanguageID = languageID;
				m_Observer.Update();
			}
			catch(Exception exp)
			{
				DebugTracer m_dbgTracer = new DebugTracer();
				m_dbgTracer.Write(exp);
				m_dbgTracer.Trace();
			}
		}

		private void m_cbOptionalMessageBox_CheckedChanged(object sender, System.EventArgs e)
		{
			// Writes the new state through to the shared subject so other observers of the entry
			// see it; this page's observer then sets the checkbox to the same value.
			GUISubjectNode.Instance.ManualMicOptionShowMessageBox.Set( m_cbOptionalMessageBox.Checked );
		}

		private void m_CheckBoxExcelExportEncodeEN_CheckedChanged(object sender, System.EventArgs e)
		{
			// The export parameter changes as soon as the box is toggled; there is no separate
			// apply step.
			Quantification.ParameterSafe_QuantificationExport.Instance.CVSExportInENEncoding = m_CheckBoxExcelExportEncodeEN.Checked;
		}

		/// <summary>
		/// OnResize
		/// </summary>
		/// <param name="e"></param>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
		}

		/// <summary>
		/// RelocateTabControls
		/// </summary>
		protected override void RelocateTabControls()
		{
			base.RelocateTabControls ();

			// Spans the left column through the divider to the right column. For example, language
			// panel at X 20 and license panel ending at 503 give 483.
			int m_AlignWith = m_PanelLicense.Right - m_PanelLanguage.Left;
			// The base height reaches just below the lowest radio button, WinNT at Y 120.
			int m_PanelDiversionHeight = m_RadioDiversionWinNT.Bottom + 10;
            if ( m_RadioDiversionUSB.Checked || m_RadioDiversionFree.Checked )
            {
                // Each visible button can only raise the height, never lower it, because Math.Max
                // keeps the larger value.
                m_PanelDiversionHeight = Math.Max( m_PanelDiversionHeight, m_ButtonCreateUSBUser.Bottom + 10 );
            }
            if ( m_RadioDiversionUSB.Checked && m_bInitialyAsAutoSerach )
            {
                m_PanelDiversionHeight = Math.Max( m_PanelDiversionHeight, m_ButtonChangeUSBStick.Bottom + 10 );
            }
            m_PanelDiversion.Size = new Size(m_PanelDiversion.Width, m_PanelDiversionHeight);

			// Centres the two-column block inside the tab page. For example, tab right 800,
			// language left 20 and align width 483 give (800 - 40 - 483) / 2 = 138.
			int centringOffset = ( m_TabPageBlank.Right - m_PanelLanguage.Left * 2 - m_AlignWith ) / 2;
			// The diversion panel stays at the language panel's X, and the language panel then
			// moves below it with a 10-pixel gap.
			m_PanelDiversion.Location = new Point( m_PanelLanguage.Left
				, m_PanelDiversion.Top );
			m_PanelLanguage.Location = new Point( m_PanelLanguage.Location.X + centringOffset
				, m_PanelDiversion.Bottom + 10 );
			// The divider, the license panel and the two option panels are each shifted right by
			// the centring offset from their current X.
			m_PanelDivider.Location = new Point( m_PanelDivider.Location.X + centringOffset
				, m_PanelDivider.Location.Y );
			m_PanelLicense.Location = new Point( m_PanelLicense.Location.X + centringOffset
				, m_PanelLicense.Location.Y );		
			// The export and manual-microscope panels are stacked under the license panel with
			// 10-pixel gaps.
			m_PanelExcelExportOptions.Location = new Point( m_PanelLicense.Location.X + centringOffset
				, m_PanelLicense.Bottom + 10 );		
			m_PanelManualMicOptions.Location = new Point( m_PanelLicense.Location.X + centringOffset
				, m_PanelExcelExportOptions.Bottom + 10 );		

			// check width of m_LabelOptionalMessageBox
			int newWidth = m_PanelManualMicOptions.Width - 10 - m_LabelOptionalMessageBox.Location.X;
			// The label is fixed at 40 pixels high. Its width runs to 10 pixels short of the panel
			// edge; for example, panel width 200 and label X 40 give a width of 150.
			m_LabelOptionalMessageBox.Size = new Size( newWidth, 40 );

			// check if we shrink or increase the height
			if ( m_TabControl.Height != m_PanelLanguage.Bottom + 50 )
			{
				// The tab control ends 50 pixels below the language panel, which is the bottom of
				// the left column, and the page ends 40 pixels below the tab control.
				m_TabControl.Size = new Size(m_TabControl.Size.Width, m_PanelLanguage.Bottom + 50);
				Height = m_TabControl.Bottom + 40;
			}
		}
		#endregion 

		#region init methods

		/// <summary>
		/// init User Configuration Module
		/// </summary>
		protected override void InitModule()
		{
			// Sets the caption, the name and the help bitmap for this page.
			Text = ResObj.Instance.GetString("ID_ConfigModuleUser_Caption");
			Name = "ConfigModuleUser";
			m_Bitmap_help = ResObj.Instance.GetBitmap ("ID_Bitmap_Chain");
		}

		/// <summary>
		/// create user controls
		/// </summary>
		protected override void CreateControls()
		{
			// Order matters. CreateComboLanguage must run before the license and diversion panels,
			// because they read m_PanelLanguage's Right, Width and Size. The Init and Set calls
			// need every control to exist already.
			InitDescriptionControls();

			CreateComboLanguage();		
			CreateLicenseControls();		
			CreateExcelExportOptionsControls();
			CreateDiversionControls();
			CreateManualMicOptionsControls();

			InitLanguageControls();
			InitExcelExportOptionsControls();
			SetDiversionControls();
			InitManualMicOptionsControls();

			// resize tab controls
			m_TabControl.Size = new Size(m_TabControl.Size.Width, m_PanelDiversion.Bottom + 50);
			Height = m_TabControl.Bottom + 40;
		}

		/// <summary>
		/// init module description Controls
		/// </summary>
		protected void InitDescriptionControls()
		{
			BottomLine = false;

			// set image
			m_PictureBox.Image = ResObj.Instance.GetBitmap ("ID_Config_Account_enable");

			// set texts
			m_LabelHWIdentifier.Text = ResObj.Instance.GetString("ID_ConfigModuleUser_HWIdentifier");
            // Uses the registered version if one is found, and otherwise the formatted product
            // version. If an exception occurs, the version stays empty and the label shows only
            // the text.
            string version = "";
            try
            {
                version = UpdaterLink.FindRegisteredVersion("LAS AF");
                if (version == null || version == "")
                {
                    version = FormatVersion(Application.ProductVersion);
                }
            }
            catch (Exception ex)
            {
                DebugSystem.Trace(ex.ToString());
                Console.WriteLine("Exception :" + ex.Message);
            }
            m_LabelHWDescription.Text = ResObj.Instance.GetString("ID_PRODUCT") + ResObj.Instance.GetString("ID_ConfigModuleUser_HWDescription") + version;
			m_LabelFWIdentifier.Text = ResObj.Instance.GetString("ID_ConfigModuleUser_FWIdentifier");
			m_LabelFWDescription.Text = ResObj.Instance.GetString("ID_COPYRIGHT");
		}

		protected string FormatVersion( string version )
		{
			string delimiter = " .";
			string newVersion = "";
			char[] splitter = delimiter.ToCharArray();
			string[] versionItem = null;
			for (int i=1; i<6; i++)
			{
				versionItem = version.Split(splitter, i);
			}
			if (versionItem.Length == 4)
			{
				newVersion = versionItem[0] + "." + versionItem[1] + "." + versionItem[3] + " build " + versionItem[2];
			}
			return newVersion;
		}

		/// <summary>
		/// init Language Controls
		/// </summary>
		protected void CreateComboLanguage()
		{
			// create groupbox m_PanelLanguage and add it to m_TabPageBlank
			m_PanelLanguage = new LMSControlPanel();
			m_PanelLanguage.PanelStyle = ControlPanelStyle.Normal;
			m_PanelLanguage.Floating = false;
			m_PanelLanguage.Text = ResObj.Instance.GetString("ID_ConfigModuleUser_LabelLanguage");
			m_PanelLanguage.CaptionLine = true;

			// add label to late m_PanelLanguage
			m_LabelLanguage = new LMSLabel();
			m_LabelLanguage.Name = "m_LabelLanguage";
			m_LabelLanguage.Font = FontHelper.GetUnivers57Font(9, FontStyle.Bold);
			m_LabelLanguage.AutoSize = true;
			m_LabelLanguage.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_LabelLanguage.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelLanguage.Text = ResObj.Instance.GetString("ID_ConfigModuleUser_LabelLanguage");

			m_ComboBoxLanguage = new LMSComboBox();
			m_ComboBoxLanguage.Name = "m_ComboBoxLanguage";
			m_ComboBoxLanguage.ReadOnly = true;
			m_ComboBoxLanguage.SelectedIndexChanged += new System.EventHandler(this.m_ComboBoxLanguage_SelectedIndexChanged);
			// The ScanDependentEnabler is attached only outside the free version; the license
			// button gets one unconditionally.
			if ( !LicenseHelper.IsFreeVersion )
			{
				new ScanDependentEnabler(m_ComboBoxLanguage);
			}

			// add combobox to late m_PanelLanguage
			m_LabelLanguage.Location = new Point(20, 10);
			m_ComboBoxLanguage.Location = new Point( m_LabelLanguage.Left + 5, m_LabelLanguage.Bottom + 15 );
			m_ComboBoxLanguage.Size = new Size(150, m_ComboBoxLanguage.Size.Height);

			// press all controls into m_TabPageBlank
			m_PanelLanguage.Location = new Point( 20, 20 );
			m_PanelLanguage.Size = new Size( 200, 100 );
			m_PanelLanguage.Controls.Add(m_ComboBoxLanguage);
			m_TabPageBlank.Controls.Add(m_PanelLanguage);
			m_TabPageBlank.Enabled = true;
		}

		/// <summary>
		/// InitDiversionControls
		/// </summary>
		protected void SetDiversionControls()
		{
            // The flag is set before any Checked change, and the finally block clears it even if
            // reading the file throws, so user clicks are never ignored after a failure.
            m_bAnalyseDiversionActive = true;
            try
            {
                string diversionMode = AppEnvironment.EvalDiversionFile();
                m_RadioDiversionNone.Checked = false;
                m_RadioDiversionWinNT.Checked = false;
                m_RadioDiversionUSB.Checked = false;
                m_RadioDiversionFree.Checked = false;
                // Unknown or empty mode strings fall through to None.
                if ( diversionMode == "AutoSearch" )
                {
                    m_RadioDiversionUSB.Checked = true;
                }
                else if ( diversionMode == "WinNTUser" )
                {
                    m_RadioDiversionWinNT.Checked = true;
                }
                else if ( diversionMode == "Free" )
                {
                    m_RadioDiversionFree.Checked = true;
                }
                else
                {
                    m_RadioDiversionNone.Checked = true;
                }
            }
            finally
            {
                m_bAnalyseDiversionActive = false;
            }

            // Runs outside the guard so button texts, visibility and layout follow the mode just
            // loaded.
            CheckButtonCreateUSBUser();
        }

		/// <summary>
		/// CreateDiversionControls
		/// </summary>
		protected void CreateDiversionControls()
		{
			// The Y positions 30, 60, 90 and 120 stack the buttons in the order None, Free, USB,
			// WinNT. WinNT is lowest, so the buttons and the panel height are measured from its
			// bottom.
			m_RadioDiversionNone = new LMSRadioButton();
			m_RadioDiversionNone.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			m_RadioDiversionNone.Size = new Size(180, 23);
			m_RadioDiversionNone.Location = new Point(10, 30);
			m_RadioDiversionNone.Text = ResObj.Instance.GetString("ID_ConfigModuleUser_RadioButtonDiversionNone");
			m_RadioDiversionNone.Checked = false;
			m_RadioDiversionNone.CheckedChanged += new System.EventHandler(this.m_RadioDiversionCheckedChanged);
			m_RadioDiversionNone.Tag = "None";

			m_RadioDiversionFree = new LMSRadioButton();
			m_RadioDiversionFree.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			m_RadioDiversionFree.Size = new Size(180, 23);
			m_RadioDiversionFree.Location = new Point(10, 60);
			m_RadioDiversionFree.Text = ResObj.Instance.GetString("ID_ConfigModuleUser_RadioButtonDiversionFree");
			m_RadioDiversionFree.Checked = false;
			m_RadioDiversionFree.CheckedChanged += new System.EventHandler(this.m_RadioDiversionCheckedChanged);
			m_RadioDiversionFree.Tag = "Free";

			m_RadioDiversionUSB = new LMSRadioButton();
			m_RadioDiversionUSB.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			m_RadioDiversionUSB.Size = new Size(180, 23);
			m_RadioDiversionUSB.Location = new Point(10, 90);
			m_RadioDiversionUSB.Text = ResObj.Instance.GetString("ID_ConfigModuleUser_RadioButtonDiversionUSB");
			m_RadioDiversionUSB.Checked = false;
			m_RadioDiversionUSB.CheckedChanged += new System.EventHandler(this.m_RadioDiversionCheckedChanged);
			m_RadioDiversionUSB.Tag = "AutoSearch";
			
			m_RadioDiversionWinNT = new LMSRadioButton();
			m_RadioDiversionWinNT.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			m_RadioDiversionWinNT.Size = new Size(180, 23);
			m_RadioDiversionWinNT.Location = new Point(10, 120);
			m_RadioDiversionWinNT.Text = ResObj.Instance.GetString("ID_ConfigModuleUser_RadioButtonDiversionWinNT");
			m_RadioDiversionWinNT.Checked = false;
			m_RadioDiversionWinNT.CheckedChanged += new System.EventHandler(this.m_RadioDiversionCheckedChanged);
			m_RadioDiversionWinNT.Tag = "WinNTUser";

			m_PanelDiversion = new LMSControlPanel();
			m_PanelDiversion.PanelStyle = ControlPanelStyle.Normal;
			m_PanelDiversion.Floating = false;
			m_PanelDiversion.Text = ResObj.Instance.GetString("ID_ConfigModuleUser_PanelDiversion");
			m_PanelDiversion.CaptionLine = true;

			m_ButtonCreateUSBUser = new LMSButton();
			m_ButtonCreateUSBUser.Name = "m_ButtonCreateUSBUser";
			m_ButtonCreateUSBUser.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			m_ButtonCreateUSBUser.FixButtonSize = ButtonSize.Standard;
			m_ButtonCreateUSBUser.Text = ResObj.Instance.GetString("ID_ConfigModuleUser_ButtonCreateUSBUser1");
			m_ButtonCreateUSBUser.Click += new System.EventHandler(this.m_ButtonCreateUSBUser_Click);
			m_ButtonCreateUSBUser.Enabled = true;

			// buttons locations
			m_ButtonCreateUSBUser.Location = new Point( 30, m_RadioDiversionWinNT.Bottom + 20 );
			m_ButtonCreateUSBUser.Size = new Size(140, 20);

			m_ButtonChangeUSBStick = new LMSButton();
			m_ButtonChangeUSBStick.Name = "m_ButtonChangeUSBStick";
			m_ButtonChangeUSBStick.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			m_ButtonChangeUSBStick.FixButtonSize = ButtonSize.Standard;
			m_ButtonChangeUSBStick.Click += new System.EventHandler(this.m_ButtonChangeUSBStick_Click);
			m_ButtonChangeUSBStick.Enabled = true;

            // buttons locations
            m_ButtonChangeUSBStick.Location = new Point(30, m_ButtonCreateUSBUser.Bottom + 20);
            m_ButtonChangeUSBStick.Size = new Size(140, 20);

            // Sets the initial logon/logoff text; later changes arrive through UserPathChanged.
            UpdateButtonChangeUSBStick();

			// press all controls into m_TabPageBlank
			m_PanelDiversion.Controls.Add(m_RadioDiversionNone);
			m_PanelDiversion.Controls.Add(m_RadioDiversionWinNT);
			m_PanelDiversion.Controls.Add(m_RadioDiversionUSB);
			m_PanelDiversion.Controls.Add(m_RadioDiversionFree);
			m_PanelDiversion.Controls.Add(m_ButtonCreateUSBUser);
			m_PanelDiversion.Controls.Add(m_ButtonChangeUSBStick);
			m_PanelDiversion.Location = new Point( 20, 20 );
			// because in .NET 2005 the width of the control panel is from heigher priority. we have to set the the with of the login panel direct
			m_PanelDiversion.Size = new Size(m_PanelLanguage.Width, 220);
			// In the free version the whole diversion group is disabled, radios and buttons
			// included.
			m_PanelDiversion.Enabled = !LicenseHelper.IsFreeVersion;
			m_TabPageBlank.Controls.Add(m_PanelDiversion);
		}

		/// <summary>
		/// CreateLicenseControls
		/// </summary>
		protected void CreateLicenseControls()
		{
			m_PanelLicense = new LMSControlPanel();
			m_PanelLicense.PanelStyle = ControlPanelStyle.Normal;
			m_PanelLicense.Floating = false;
			m_PanelLicense.Text = ResObj.Instance.GetString("ID_ConfigModuleUser_PanelLicense");
			m_PanelLicense.CaptionLine = true;

			m_PanelDivider = new Panel();
			m_PanelDivider.BackColor = LMSColor.GrayWhite;
			m_PanelDivider.AutoScroll = false;
			m_PanelDivider.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left);

			m_LabelLicense = new LMSLabel();
			m_LabelLicense.Name = "m_LabelLicense";
			m_LabelLicense.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			m_LabelLicense.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelLicense.AutoSize = true;
			m_LabelLicense.Text = ResObj.Instance.GetString("ID_ConfigModuleUser_PanelLicense");

			m_ButtonLicense = new LMSButton();
			m_ButtonLicense.Name = "m_ButtonLicense";
			m_ButtonLicense.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			m_ButtonLicense.FixButtonSize = ButtonSize.Standard;
			m_ButtonLicense.Text = ResObj.Instance.GetString("ID_ConfigModuleUser_ButtonLicense");
			m_ButtonLicense.Click += new System.EventHandler(this.m_ButtonLicense_Click);
			new ScanDependentEnabler(m_ButtonLicense);

			// locate label and button
			m_LabelLicense.Location = new Point(20, 10);
			m_ButtonLicense.Location = new Point( 30, m_LabelLicense.Bottom + 10 );

			// locate login panel divider
			m_PanelDivider.Location = new Point(m_PanelLanguage.Right + 40, 5);
			m_PanelDivider.Size = new Size(3, m_TabPageBlank.Height - 10);

			// locate license panel
			m_PanelLicense.Location = new Point( m_PanelDivider.Right + 40, 20 );
			// The license panel copies the language panel's size, so the two columns match.
			m_PanelLicense.Size = m_PanelLanguage.Size;
			m_PanelLicense.Controls.Add(m_ButtonLicense);
			m_TabPageBlank.Controls.Add(m_PanelDivider);
			m_TabPageBlank.Controls.Add(m_PanelLicense);
		}

		/// <summary>
		/// CreateExcelExportOptionsControls
		/// </summary>
		protected void CreateExcelExportOptionsControls()
		{
			m_PanelExcelExportOptions = new LMSControlPanel();
			m_PanelExcelExportOptions.PanelStyle = ControlPanelStyle.Normal;
			m_PanelExcelExportOptions.Floating = false;
			m_PanelExcelExportOptions.Text = ResObj.Instance.GetString("ID_ConfigModuleUser_PanelExcelExportOptions");
			m_PanelExcelExportOptions.CaptionLine = true;

			m_CheckBoxExcelExportEncodeEN = new LMSCheckBox();
			m_CheckBoxExcelExportEncodeEN.Text = "";
			m_CheckBoxExcelExportEncodeEN.CheckedChanged += new System.EventHandler(this.m_CheckBoxExcelExportEncodeEN_CheckedChanged);
			m_LabelExcelExportMessageBox = new LMSLabel();
			m_LabelExcelExportMessageBox.Name = "m_LabelExcelExportMessageBox";
			m_LabelExcelExportMessageBox.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelExcelExportMessageBox.AutoSize = true;
			m_LabelExcelExportMessageBox.Text = ResObj.Instance.GetString("ID_ConfigModuleUser_LabelExcelExportMessageBox");

			// locate check box
			m_CheckBoxExcelExportEncodeEN.Location = new Point(10, 40);
			m_CheckBoxExcelExportEncodeEN.Size = new Size(30, m_CheckBoxExcelExportEncodeEN.Size.Height);
			m_LabelExcelExportMessageBox.Location = new Point( m_CheckBoxExcelExportEncodeEN.Right + 10
				, m_CheckBoxExcelExportEncodeEN.Top );
			m_LabelExcelExportMessageBox.Size = new Size ( m_LabelExcelExportMessageBox.Location.X - m_LabelExcelExportMessageBox.Left - 10
				, m_CheckBoxExcelExportEncodeEN.Size.Height );

			m_PanelExcelExportOptions.Controls.Add(m_CheckBoxExcelExportEncodeEN);
			m_PanelExcelExportOptions.Controls.Add(m_LabelExcelExportMessageBox);
			m_TabPageBlank.Controls.Add(m_PanelExcelExportOptions);
		}

		/// <summary>
		/// InitExcelExportOptionsControls
		/// </summary>
		protected void InitExcelExportOptionsControls()
		{
			// Loads the stored export flag. Setting Checked raises the CheckedChanged handler,
			// which writes the same value back.
			m_CheckBoxExcelExportEncodeEN.Checked = Quantification.ParameterSafe_QuantificationExport.Instance.CVSExportInENEncoding;
		}

		/// <summary>
		/// CreateManualMicOptionsControls
		/// </summary>
		protected void CreateManualMicOptionsControls()
		{
			m_PanelManualMicOptions = new LMSControlPanel();
			m_PanelManualMicOptions.PanelStyle = ControlPanelStyle.Normal;
			m_PanelManualMicOptions.Floating = false;
			m_PanelManualMicOptions.Text = ResObj.Instance.GetString("ID_ConfigModuleUser_PanelManualMicOptions");

			m_cbOptionalMessageBox = new LMSCheckBox();
			m_cbOptionalMessageBox.Text = "";
			// The checkbox and label use the same left-box, right-text layout as the export panel;
			// RelocateTabControls later widens the label.
			m_cbOptionalMessageBox.Location = new Point( 10, 40 );
			m_cbOptionalMessageBox.Size = new Size(30, m_cbOptionalMessageBox.Size.Height);
			m_cbOptionalMessageBox.CheckedChanged += new EventHandler( m_cbOptionalMessageBox_CheckedChanged );

			m_LabelOptionalMessageBox = new LMSLabel();
			m_LabelOptionalMessageBox.Name = "m_LabelOptionalMessageBox";
			m_LabelOptionalMessageBox.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelOptionalMessageBox.AutoSize = false;
			m_LabelOptionalMessageBox.Text = ResObj.Instance.GetString("ID_ConfigModuleUser_LabelOptionalMessageBox");
			m_LabelOptionalMessageBox.Location = new Point( 40, 32 );
			m_LabelOptionalMessageBox.Size = new Size(100, 40);

			m_PanelManualMicOptions.Controls.Add( m_cbOptionalMessageBox );
			m_PanelManualMicOptions.Controls.Add( m_LabelOptionalMessageBox );
			m_TabPageBlank.Controls.Add(m_PanelManualMicOptions);
		}

		/// <summary>
		/// InitManualMicOptionsControls
		/// </summary>
		protected void InitManualMicOptionsControls()
		{
			try
			{
				// The panel is shown only if at least one of the three hardware flags reports
				// manual operation. If a read fails, the panel keeps its default visibility and
				// the error is only traced.
				bool isDoTurnManual = (bool)HWServerConnection.ServerStateNode_Root.Instance.Microscope.DoTurnManual.Get();
				bool isManualFluo = (bool)HWServerConnection.ServerStateNode_Root.Instance.Microscope.IsManualFluo.Get();
				bool isManualTubeOptic = (bool)HWServerConnection.ServerStateNode_Root.Instance.Microscope.IsManualTubeOptic.Get();
				bool isOptionalMessageBox = (bool)GUISubjectNode.Instance.ManualMicOptionShowMessageBox.Get();

				// Setting Checked writes the value back through
				// m_cbOptionalMessageBox_CheckedChanged.
				m_cbOptionalMessageBox.Checked = isOptionalMessageBox;

				if ( isDoTurnManual || isManualFluo || isManualTubeOptic )
				{
					m_PanelManualMicOptions.Visible = true;
				}
				else
				{
					m_PanelManualMicOptions.Visible = false;
				}
			}
			catch(Exception exc)
			{
				DebugSystem.Trace(exc.ToString());
				Console.WriteLine("Exception :" + exc.Message);
			}
		}

		/// <summary>
		/// Init language Controls
		/// </summary>
		protected void InitLanguageControls()
		{
			try
			{
				// The map is rebuilt on each call so it matches the help files that exist now.
				m_StringToLanguageMap.Clear();

				Type langType = typeof(eHelpLanguage);
				string pathToSearch = AppEnvironment.GetHelpDataPath();
			    // With no help folder the method returns early, leaving the combo box empty and no
			    // language selected.
			    if ( !System.IO.Directory.Exists( pathToSearch ) )
                {
                    return;
                }
				string[] chmFiles = System.IO.Directory.GetFiles( pathToSearch, "*.chm" );
				bool vsDebug;
				// If the folder has no .chm files and a debugger is attached, the search moves to
				// a help folder relative to the executable.
				if ( chmFiles.Length == 0 )
				{
					vsDebug = Debugger.IsAttached;
					if ( vsDebug )
					{
						// we are in Visual Studio environment
						pathToSearch = AppEnvironment.GetExePath() + "\\..\\..\\Help\\UserHelp ASMDW\\";
					}
				}

				int currentLanguageItemID = -1;
				int languageID = (int)GUISubjectNode.Instance.HelpLanguageID.Get();

				// Lists only the enum languages whose help file exists. Hashtable.Add throws on a
				// duplicate display name, which lands in the catch and shows the error box.
				foreach (int enumItem in Enum.GetValues(langType))
				{
					// search for %eHelpLanguage% folder at the AppEnvironment datapath
					// for each found user help, fill the language combobox
					string itemText = AppEnvironment.GetLanguageName(enumItem);
					string fileToSearch = pathToSearch + @"\" + AppEnvironment.GetUserHelpFileName(enumItem);

					if (System.IO.File.Exists(fileToSearch))
					{
						m_ComboBoxLanguage.Items.Add(itemText);
						m_StringToLanguageMap.Add(itemText, enumItem);

						// Remembers the combo index of the stored language, if its help file was
						// found.
						if (languageID == enumItem)
						{
							currentLanguageItemID = m_ComboBoxLanguage.Items.Count - 1;
						}
					}
				}

				// If the stored language has no help file but others do, the first one listed is
				// selected and stored as the new help language. With no files found, the index
				// stays -1 and nothing is stored.
				if (currentLanguageItemID < 0 && m_StringToLanguageMap.Count > 0)
				{
					currentLanguageItemID = 0;
					languageID = (int)m_StringToLanguageMap[m_ComboBoxLanguage.Items[0].ToString()];
					GUISubjectNode.Instance.HelpLanguageID.Set(languageID);
				}
				m_ComboBoxLanguage.SelectedIndex = currentLanguageItemID;
			}
			catch(Exception exc)
			{
				DebugSystem.Trace(exc.ToString());
				Console.WriteLine("Exception :" + exc.Message);
				RALVONOMessageBox.Show(ResObj.Instance.GetString("ID_ConfigModuleUser_MessageBox2"));
			}
		}

		#endregion 

		#region button events

        /// <summary>
        /// Returns true only when the user confirmed a folder and the Free diversion was set. A
        /// cancelled dialog returns false, and an exception shows an error box and returns false.
        /// </summary>
        private bool SetFreeUserPath()
        {
			DebugTracer dbgTracer;
			bool ret = false;
			try
			{
				// load last free user path
				string userPathDiversionFileName = AppEnvironment.GetUserPathDiversionFileName();
				UserPathDiversionFile diversionFile = new UserPathDiversionFile();
				diversionFile.PathAndFileName = userPathDiversionFileName;
				// The diversion file is loaded only if it exists; otherwise LastUsedPath keeps its
				// default.
				if ( System.IO.File.Exists( userPathDiversionFileName ) )
				{
					diversionFile.Load();
				}

				// chose path with dialog
				string choosenUserSelectPath = diversionFile.LastUsedPath;
				FolderBrowserDialog dlg = new FolderBrowserDialog();
				// The dialog opens at the last used folder only if that folder still exists.
				if ( System.IO.Directory.Exists( choosenUserSelectPath ) )
				{
					dlg.SelectedPath = choosenUserSelectPath;
				}
				dlg.ShowNewFolderButton = true;
				if ( dlg.ShowDialog(this) == DialogResult.OK )
				{
					choosenUserSelectPath = dlg.SelectedPath;
					// The chosen path must end, case-insensitively, in the six-character subfolder
					// name. An earlier occurrence or none at all fails the test, and the subfolder
					// is then appended and created if missing.
					int lastSlash = choosenUserSelectPath.ToLower().LastIndexOf("las af");
					if ( (lastSlash < 0) || (lastSlash != (choosenUserSelectPath.Length - 6)) )
					{
						// we are not at the subdir las af
						choosenUserSelectPath += "\\LAS AF";

						// chek if we have to create this sub dir
						if ( !System.IO.Directory.Exists( choosenUserSelectPath ) )
						{
							System.IO.Directory.CreateDirectory( choosenUserSelectPath );
						}
					}

					// activate diversion
					AppEnvironment.SetDiversion("Free", choosenUserSelectPath);
					ret = true;
				}
			}
			catch (Exception exp)
			{
				dbgTracer = new DebugTracer();
				dbgTracer.Write(exp);
				dbgTracer.Trace();
                RALVONOMessageBox.Show( ResObj.Instance.GetString("ID_ConfigModuleUser_MessageBox3") + " " + exp.Message, ResObj.Instance.GetString("ID_STRING_Information"));
			}

			return ret;
		}

		/// <summary>
		/// USB mode opens the user-creation form modally, and Free mode asks for a folder again.
		/// Other modes do nothing, because the button is hidden in them.
		/// </summary>
		private void m_ButtonCreateUSBUser_Click(object sender, EventArgs e)
		{
            if ( m_RadioDiversionUSB.Checked )
            {
			    LASLife.Forms.CreateUserForm fm = new LASLife.Forms.CreateUserForm();
			    fm.Owner = base.Owner;
			    fm.ShowDialog();
            }

            if ( m_RadioDiversionFree.Checked )
            {
				if ( SetFreeUserPath() )
				{
					RALVONOMessageBox.Show( ResObj.Instance.GetString("ID_ConfigModuleUser_MessageBox1"), ResObj.Instance.GetString("ID_STRING_Information") );
				}
			}
		}

		private void m_ButtonChangeUSBStick_Click(object sender, EventArgs e)
		{
            // Changing the stick is handed entirely to the command object.
            CommandChangeUSBStick commandObj = new CommandChangeUSBStick();
            commandObj.Do();
        }

		private void m_ButtonLicense_Click(object sender, EventArgs e)
		{
			DebugTracer dbgTracer;
			try
			{
				// The shared flag allows only one license dialog at a time; it is set before the
				// dialog opens and cleared in FormClosing.
				if ( !GUISubjectNode.Instance.FormLicencesActive.Value )
				{
					GUISubjectNode.Instance.FormLicencesActive.Value = true;
					
					string licString = LicenseLiveTimeChecker.Instance().CreateLicenseString();
                    
					// The second argument is true unless the current system type is eSP8.
					FormLicences dialog = new FormLicences(licString, !(((BRABETIX.ESystemType)HWServerConnection.ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentSystemType.Get()) == BRABETIX.ESystemType.eSP8));
					dialog.Owner = this.Owner;
					// The closing handler resets the shared flag once the modal dialog ends.
					dialog.FormClosing += FormClosing;
					dialog.ShowDialog();
				}
			}
			catch (Exception exp)
			{
				dbgTracer = new DebugTracer();
				dbgTracer.Write(exp);
				dbgTracer.Trace();

				RALVONOMessageBox.Show( ResObj.Instance.GetString ( "ID_ConfigModuleUser_MessageBox4" ) + " " + exp.Message);
			}
		}

		private void FormClosing(object sender, FormClosingEventArgs e)
		{
			FormLicences dialog = sender as FormLicences;
			if ( dialog != null )
			{
				// Detaches itself so the dialog keeps no reference back to this page. The flag
				// below is cleared whatever the sender is.
				dialog.FormClosing -= FormClosing;
			}
			GUISubjectNode.Instance.FormLicencesActive.Value = false;
		}

		#endregion 
	}
}
