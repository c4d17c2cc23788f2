/*
 * Edits a four-operand calculation (NA, NB, ZA, ZB plus the constants and V) and runs it on
 * demand, saving and loading parameter sets as files in a per-user storage directory. The operand
 * comboboxes all show the same list, built from m_MainSelections: two fixed constant entries
 * followed by the current ROI/channel selections. Combobox changes and submitted text write into
 * m_ParameterSet, which InitUI copies back into the controls whenever a file is loaded or the
 * selection is reset. Calculate disposes the previous computer and results, then builds new ones
 * from the current parameter set and notifies observers.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using SoftwarePatterns;
using CommonDataStructures;
using LASLife.Forms;
using Quantification;

namespace LASLife.Modules
{
    /// <summary>
    /// Summary description for ModuleROIChannelCalculator.
    /// </summary>
  public class ModuleROIChannelCalculator : ModuleBaseCalculator
	{
        /// <summary>
        /// Hosts every input control; it is created in InstallControls, so the constructor must
        /// call that before any method that touches it.
        /// </summary>
        private ModuleROIChannelCalculatorDialogControl m_CalculatorControl;

        /// <summary>
        /// The parameter set being edited. It starts with defaults and is replaced whole when a
        /// file is loaded or the "None" profile is chosen.
        /// </summary>
        private ROIChannelCalcParams m_ParameterSet = new ROIChannelCalcParams();

        /// <summary>
        /// Built again for each calculation in AddResult, and disposed before it is replaced and in
        /// Dispose.
        /// </summary>
        private QuantifyROIChannelComputerSP m_RoiChannelCalculator;

        /// <summary>
        /// Results object created by this module through m_ResultsCollection. It is disposed and
        /// set to null before a new one is made, when "None" is selected, and on Dispose.
        /// </summary>
        private QuantificationResults m_NewResults;

        /// <summary>
        /// Name given to new results when Calculate is clicked. Loading or saving a profile changes
        /// it to that profile's file name.
        /// </summary>
        private string m_ResultName = "ChannelROI_Default";

        /// <summary>
        /// Reads and writes parameter sets as XML for the profile combobox and the save button.
        /// </summary>
        private GUISubject.XmlParsing.XmlRoiChannelResults m_XMLHandler;


		public ModuleROIChannelCalculator( QuantificationResultsCollection ResultsCollection )
            : base( ResultsCollection )
		{

            // Constructor order matters: InstallControls creates m_CalculatorControl and wires its
            // handlers, and the calls after it all rely on that control.
            this.Text = ResLibrary.ResObj.Instance.GetString( "ID_QuantificationRoiChannelCalculator_Header" );

            this.HelpIcon = true;
            this.HelpClicked += new EventHandler( ModuleROIChannelCalculator_HelpClicked );
            
            m_XMLHandler = new GUISubject.XmlParsing.XmlRoiChannelResults();

            // The directory must exist before GetExistingCalculations lists it and before a save
            // writes into it.
            CreateStorageDirectory();
            InstallControls();

            InitControls();

            InitUI( m_ParameterSet );
            // Builds the operand lists from the two constants and the ROI/channel selections
            // present at construction.
            UpdateFactorSelections();

            //search for existing result scheme files and add names to combobox:
            GetExistingCalculations();

            // Subscribes to user-path changes because the storage directory is derived from the
            // user path; Dispose removes this handler again.
            PostMessage_ChangeUserPath.GetHandler().Event += new PostMessageChangeHandler( UserPathChanged );
		}

        private void ModuleROIChannelCalculator_HelpClicked( object sender, EventArgs e )
        {
            // Publishes this module's help id on the shared GUI subject, then pushes it to
            // observers.
            GUISubject.GUISubjectNode.Instance.HelpID.Set( "ModuleROIChannelCalculator" );
            m_Observer.Update();
        }


        private void UserPathChanged( object source, SoftwarePatterns.PostMessageArgs e )
        {
            // The storage path may now point to another location, so it is created there if needed
            // and the profile list is reread from it.
            CreateStorageDirectory();
            GetExistingCalculations();
        }


        /// <summary>
        /// Creates directory for storing the calculation schemes 
        /// if not exists already.
        /// </summary>
        private void CreateStorageDirectory()
        {
            // create file path
            string StoragePath = AppEnvironment.GetROIChannelCalculatorPath();
            DirectoryInfo di = new DirectoryInfo( StoragePath );

            // check if already exists
            if ( !di.Exists )
            {
                di.Create();
            }
        }

        /// <summary>
        /// Show in combobox all exist result schemata files
        /// </summary>
        private void GetExistingCalculations()
        {
            // The list is rebuilt from scratch, so deleted or added files show up. The "None"
            // entry is always added first and sits at index 0.
            m_CalculatorControl.ComboBoxCalculationProfiles.Items.Clear();

            m_CalculatorControl.ComboBoxCalculationProfiles.Items.Add( ResLibrary.ResObj.Instance.GetString( "ID_QuantificationCalculator_None" ) );

            // get calculator path from global path strings and build path
            string StoragePath = AppEnvironment.GetROIChannelCalculatorPath();

            // check if already exists
            DirectoryInfo di = new DirectoryInfo( StoragePath );
            // Every file in the directory is listed by its name with no filter on extension. A
            // missing directory leaves only "None".
            if ( di.Exists )
            {
                // get all files in this directory
                FileInfo[] fileList = di.GetFiles();

                // Selecting index 0 at the end fires
                // ComboBoxCalculationProfiles_SelectedIndexChanged for "None", which drops the
                // current results and resets the parameter set to defaults.
                foreach ( FileInfo fi in fileList )
                {
                    // add file name to list
                    m_CalculatorControl.ComboBoxCalculationProfiles.Items.Add( fi.Name );
                }
            }

            // set combobox to first entry
            m_CalculatorControl.ComboBoxCalculationProfiles.SelectedIndex = 0;
        }

        /// <summary>
        /// Take params and update selections and parameters in UI
        /// </summary>
        /// <param name="InitialParams"></param>
        public void InitUI( ROIChannelCalcParams InitialParams )
        {
            // Zaehler dienen als IndexValues in Combobox mit Qantifizierungsselektionen
            int counterA = 0;
            // Each counter starts at 0. An operand whose selection is null is moved below to the
            // constant entry matching its default value.
            int counterB = 0;
            // counterC belongs to ZA and counterD to ZB, matching the order of the checks below.
            int counterC = 0;
            int counterD = 0;

            // Collects one line for each saved selection that no longer exists among the current
            // ROI/channel selections, so all missing operands are reported in a single message.
            string errMessage = "";
            if ( InitialParams.Selection_NA != null )
            {
                // The counter is passed by reference, and whatever value it holds afterwards
                // becomes the combobox index below; on a failed search the name goes into the
                // error text.
                if ( !FindROIChannelSelection( InitialParams.Selection_NA, ref counterA ) )
                {
                    errMessage += QuantifySelectionInfo.CreateName( InitialParams.Selection_NA ) + " " + ResLibrary.ResObj.Instance.GetString( "ID_QuantificationCalculator_MissingParameter" ) + "!\n";
                }
            }
            if ( InitialParams.Selection_NB != null )
            {
                if ( !FindROIChannelSelection( InitialParams.Selection_NB, ref counterB ) )
                {
                    errMessage += QuantifySelectionInfo.CreateName( InitialParams.Selection_NB ) + " " + ResLibrary.ResObj.Instance.GetString( "ID_QuantificationCalculator_MissingParameter" ) + "!\n";
                }
            }
            if ( InitialParams.Selection_ZA != null )
            {
                if ( !FindROIChannelSelection( InitialParams.Selection_ZA, ref counterC ) )
                {
                    errMessage += QuantifySelectionInfo.CreateName( InitialParams.Selection_ZA ) + " " + ResLibrary.ResObj.Instance.GetString( "ID_QuantificationCalculator_MissingParameter" ) + "!\n";
                }
            }
            if ( InitialParams.Selection_ZB != null )
            {
                if ( !FindROIChannelSelection( InitialParams.Selection_ZB, ref counterD ) )
                {
                    errMessage += QuantifySelectionInfo.CreateName( InitialParams.Selection_ZB ) + " " + ResLibrary.ResObj.Instance.GetString( "ID_QuantificationCalculator_MissingParameter" ) + "!\n";
                }
            }

            // The message is shown only when at least one selection was not found; the remaining
            // operands are still applied.
            if ( !String.IsNullOrEmpty( errMessage ) )
            {
                VelmeTro.GUI.RALVONOMessageBox.Show( errMessage, ResLibrary.ResObj.Instance.GetString( "ID_QuantificationCalculator_ErrLoadingParameterSet" ) );
            }

            // A constant operand has no selection, so its combobox index comes from its default
            // value: 1.0 picks the "Eins" entry at index 1, and any other value leaves 0, the
            // "Null" entry. For example, Selection_NA null with Default_NA_Val 1.0 gives CB_NA
            // index 1.
            if ( InitialParams.Selection_NA == null && InitialParams.Default_NA_Val == 1.0 ) counterA = 1;
            if ( InitialParams.Selection_NB == null && InitialParams.Default_NB_Val == 1.0 ) counterB = 1;
            if ( InitialParams.Selection_ZA == null && InitialParams.Default_ZA_Val == 1.0 ) counterC = 1;
            if ( InitialParams.Selection_ZB == null && InitialParams.Default_ZB_Val == 1.0 ) counterD = 1;

            // Setting these indices raises the CB_*_SelectedIndexChanged handlers, which write the
            // matching selection or default back into m_ParameterSet.
            m_CalculatorControl.CB_NA.SelectedIndex = counterA;
            m_CalculatorControl.CB_NB.SelectedIndex = counterB;
            m_CalculatorControl.CB_ZA.SelectedIndex = counterC;
            m_CalculatorControl.CB_ZB.SelectedIndex = counterD;

            m_CalculatorControl.TB_NA.Text = InitialParams.Const_NA.ToString();
            m_CalculatorControl.TB_NB.Text = InitialParams.Const_NB.ToString();
            m_CalculatorControl.TB_ZA.Text = InitialParams.Const_ZA.ToString();
            m_CalculatorControl.TB_ZB.Text = InitialParams.Const_ZB.ToString();
            m_CalculatorControl.TBConst_V.Text = InitialParams.Const_V.ToString();
        }


        /// <summary>
        /// Init the comboboxes to readonly
        /// </summary>
        public void InitControls()
        {
            m_CalculatorControl.CB_NA.ReadOnly = true;
            m_CalculatorControl.CB_NB.ReadOnly = true;
            m_CalculatorControl.CB_ZA.ReadOnly = true;
            m_CalculatorControl.CB_ZB.ReadOnly = true;
        }

        /// <summary>
        /// The OnUpdate handler
        /// </summary>
        /// <param name="sender">The event source</param>
        /// <param name="e">The event parameters</param>
        protected override void OnUpdate( object sender, EventArgs e )
        {

        }

        /// <summary>
        /// Update physical and ROI channel results
        /// </summary>
        protected override void OnChannelROIConfigChanged()
        {
            // Rebuilds the operand lists so that they match the changed ROI/channel configuration.
            UpdateFactorSelections();
        }

        /// <summary>
        /// Builds the index-to-selection map the comboboxes use. Key 0 is the "Null" constant, key
        /// 1 the "Eins" constant, and ROI/channel selections take keys 2, 3 and so on in
        /// enumeration order. With three ROI/channel selections, for example, the map holds keys 0
        /// to 4.
        /// </summary>
        private void UpdateFactorSelections()
        {
            // Clearing first keeps the keys in step with the combobox positions: both run from 0
            // with no gaps.
            m_MainSelections.Clear();
            int counter = 0;
            Hashtable Sel01 = new Hashtable();
            Sel01.Add( "Null", "0" );
            m_MainSelections.Add( counter, Sel01 );

            Hashtable Sel02 = new Hashtable();
            Sel02.Add( "Eins", "1" );
            m_MainSelections.Add( ++counter, Sel02 );

            foreach ( DictionaryEntry value in m_ROIChannelSelections )
            {
                Hashtable SelROIChan = (Hashtable)value.Value;
                m_MainSelections.Add( ++counter, SelROIChan );
            }
            // The comboboxes are refilled after every rebuild so their item positions match the
            // new keys.
            FillComboBoxes();
        }


        /// <summary>
        /// Fills the comboboxes with the messages of the existing
        /// ROI and channel selection
        /// </summary>
        private void FillComboBoxes()
        {
            // Sanity
            if ( m_CalculatorControl != null && m_MainSelections.Count > 0 )
            {
                // Serves as the loop index; each value is looked up as a key of m_MainSelections.
                int defaultindex = 0;
                defaultindex = 0;

                // Clearing the items moves each combobox to index -1. The handlers find no key -1
                // in m_MainSelections, so m_ParameterSet keeps its selections.
                m_CalculatorControl.CB_NA.Items.Clear();
                m_CalculatorControl.CB_NB.Items.Clear();
                m_CalculatorControl.CB_ZA.Items.Clear();
                m_CalculatorControl.CB_ZB.Items.Clear();

                // Visits keys 0 to Count-1 in order, so item positions follow the keys built in
                // UpdateFactorSelections.
                for ( ; defaultindex < m_MainSelections.Count; ++defaultindex )
                {
                    if ( m_MainSelections.ContainsKey( defaultindex ) )
                    {
                        Hashtable msValues = m_MainSelections[defaultindex] as Hashtable;

                        // Entries that are missing or not a Hashtable get no item.
                        if ( msValues != null )
                        {
                            // Create name for current selection
                            string newname = QuantifySelectionInfo.CreateName( msValues );
                            // Append name to selection combobox
                            m_CalculatorControl.CB_NA.Items.Add( newname );
                            // All four comboboxes get the same item at the same position, so one
                            // index means the same selection in each of them.
                            m_CalculatorControl.CB_NB.Items.Add( newname );
                            m_CalculatorControl.CB_ZA.Items.Add( newname );
                            m_CalculatorControl.CB_ZB.Items.Add( newname );
                        }//end if valid msvalue
                    }//end if msvalue exists
                }//end for defaultindex < mainselections
            }//end if sanity
        }

        /// <summary>
        /// Replaces the previous calculation: the old computer and results are disposed, a new
        /// results object is created in the "ROI_Channel_Free" group under the given name, and a
        /// new computer is built from the current parameter set, the source results and the new
        /// results.
        /// </summary>
        private void AddResult( string Name )
        {
            if ( m_RoiChannelCalculator != null )
            {
                m_RoiChannelCalculator.Dispose();
            }
            if ( m_NewResults != null )
            {
                m_NewResults.Dispose();
                m_NewResults = null;
            }

            ArrayList createGroupList = new ArrayList();
            createGroupList.Add( "ROI_Channel_Free" );
            // The new results belong to this module until the next AddResult, "None" selection or
            // Dispose.
            m_NewResults = m_ResultsCollection.CreateQuantificationResults( createGroupList );
            m_NewResults.Name = Name;

            m_RoiChannelCalculator = new QuantifyROIChannelComputerSP( m_ParameterSet, m_Results, m_NewResults, Name );

            // Notifies observers once the new computer and results exist.
            SubjectManager.Update( m_Observer );
        }


        /// <summary>
        /// Update routine for recalculating when settings changed.
        /// </summary>
        /// 
        /// <param name="ResultName">Optional name for new stored results</param>
        private void Recalculate( string ResultName )
        {
            // Every recalculation builds fresh results; none are updated in place.
            AddResult( ResultName );
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            // These steps run whether or not disposing is true.
            if ( m_RoiChannelCalculator != null )
            {
                m_RoiChannelCalculator.Dispose();
            }
            if ( m_NewResults != null )
            {
                m_NewResults.Dispose();
                m_NewResults = null;
            }
            // Without this unsubscribe the static post-message handler would keep calling
            // UserPathChanged on this module after it is disposed.
            PostMessage_ChangeUserPath.GetHandler().Event -= new PostMessageChangeHandler( UserPathChanged );

            base.Dispose( disposing );
        }


        /// <summary>
        /// Sets up and initializes all managed components used by the process.
        /// </summary>
        private void InstallControls()
        {
            // Layout is suspended while the dialog control is created, wired and added, then
            // resumed once.
            this.SuspendLayout();

            m_CalculatorControl = new ModuleROIChannelCalculatorDialogControl();

		    // Each operand combobox has its own handler, which stores its choice in the matching
		    // field of m_ParameterSet.
		    m_CalculatorControl.CB_NA.SelectedIndexChanged += new System.EventHandler( this.CB_NA_SelectedIndexChanged );
            m_CalculatorControl.CB_NB.SelectedIndexChanged += new System.EventHandler( this.CB_NB_SelectedIndexChanged );
            m_CalculatorControl.CB_ZA.SelectedIndexChanged += new System.EventHandler( this.CB_ZA_SelectedIndexChanged );
            m_CalculatorControl.CB_ZB.SelectedIndexChanged += new System.EventHandler( this.CB_ZB_SelectedIndexChanged );

            // The delegate reads m_ParameterSet.Const_NA when the event fires, so the handler gets
            // the last accepted value, which it uses to restore the box on invalid input.
            m_CalculatorControl.TB_NA.TextSubmitted += delegate( object s, EventArgs e ) { OnParameterTextBoxTextSubmitted( s, m_ParameterSet.Const_NA ); };
            m_CalculatorControl.TB_NA.IsDoubleDigit = true;
            m_CalculatorControl.TB_NB.TextSubmitted += delegate( object s, EventArgs e ) { OnParameterTextBoxTextSubmitted( s, m_ParameterSet.Const_NB ); };
            m_CalculatorControl.TB_NB.IsDoubleDigit = true;
            m_CalculatorControl.TB_ZA.TextSubmitted += delegate( object s, EventArgs e ) { OnParameterTextBoxTextSubmitted( s, m_ParameterSet.Const_ZA ); };
            m_CalculatorControl.TB_ZA.IsDoubleDigit = true;
            m_CalculatorControl.TB_ZB.TextSubmitted += delegate( object s, EventArgs e ) { OnParameterTextBoxTextSubmitted( s, m_ParameterSet.Const_ZB ); };
            m_CalculatorControl.TB_ZB.IsDoubleDigit = true;
            m_CalculatorControl.TBConst_V.TextSubmitted += delegate( object s, EventArgs e ) { OnParameterTextBoxTextSubmitted( s, m_ParameterSet.Const_V ); };
            m_CalculatorControl.TBConst_V.IsDoubleDigit = true;
            
            // Calculate, save, delete and profile selection are the only actions that start a
            // calculation or touch files.
            m_CalculatorControl.ButtonCalculate.Click += new System.EventHandler( this.ButtonCalculate_Click );
            m_CalculatorControl.ButtonSave.Click += new System.EventHandler( this.ButtonSave_Click );
            m_CalculatorControl.ButtonDelete.Click += new System.EventHandler( this.ButtonDelete_Click );
            m_CalculatorControl.ComboBoxCalculationProfiles.SelectedIndexChanged += new System.EventHandler( this.ComboBoxCalculationProfiles_SelectedIndexChanged );

            Controls.Add( m_CalculatorControl );
            this.ResumeLayout();
        }


        /// <summary>
        /// Change calculation parameters
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComboBoxCalculationProfiles_SelectedIndexChanged( object sender, EventArgs e )
        {
            // check validity
            if ( m_CalculatorControl.ComboBoxCalculationProfiles.SelectedIndex >= 0
                && m_CalculatorControl.ComboBoxCalculationProfiles.SelectedIndex < m_CalculatorControl.ComboBoxCalculationProfiles.Items.Count )
            {
                // get text of file name
                string FileName = (string)m_CalculatorControl.ComboBoxCalculationProfiles.Items[m_CalculatorControl.ComboBoxCalculationProfiles.SelectedIndex];

                // The "None" entry is recognized by comparing with its localized resource string;
                // every other entry is treated as a file name.
                if ( FileName.CompareTo( ResLibrary.ResObj.Instance.GetString( "ID_QuantificationCalculator_None" ) ) != 0 )
                {
                    // create file path
                    string StoragePath = AppEnvironment.GetROIChannelCalculatorPath();
                    // The path is joined with a backslash onto the storage directory, the same way
                    // save and delete build it.
                    string CompleteFilePath = StoragePath + "\\" + FileName;

                    // Any exception while loading ends in a generic error message; the current
                    // parameter set stays unchanged unless the load returned a set.
                    try
                    {
                        // Load results from xml file

                        FileInfo fi = new FileInfo( CompleteFilePath );
                        // The file may have been removed after the list was built; in that case
                        // the user is told and the list is reread.
                        if ( fi.Exists )
                        {
                            // get parameter set from file
                            ROIChannelCalcParams newPS = m_XMLHandler.LoadParams( CompleteFilePath );

                            // A null result from the XML handler leaves the current parameters, UI
                            // and results untouched.
                            if ( newPS != null )
                            {
                                // A loaded profile replaces the parameters, is shown in the UI,
                                // and is calculated at once with the file name as the result name.
                                m_ParameterSet = newPS;
                                ResultName = FileName;

                                InitUI( newPS );
                                Recalculate( FileName );
                            }
                        }
                        else
                        {
                            // Rereading the list selects "None" again, which resets the parameters
                            // through this same handler.
                            VelmeTro.GUI.RALVONOMessageBox.Show( ResLibrary.ResObj.Instance.GetString("ID_QuantificationCalculator_MissingParameterSet") );
                            GetExistingCalculations();
                        }
                    }
                    catch
                    {
                        MessageBox.Show( ResLibrary.ResObj.Instance.GetString("ID_QuantificationCalculator_ErrLoadingParameterSet") );
                    }
                }
                else
                {
                    // Choosing "None" drops the current results, notifies observers, and returns
                    // the UI to a default parameter set without calculating.
                    if ( m_RoiChannelCalculator != null )
                    {
                        m_RoiChannelCalculator.Dispose();
                    }
                    if ( m_NewResults != null )
                    {
                        m_NewResults.Dispose();
                        m_NewResults = null;
                    }
                    m_Observer.Update();
                    m_ParameterSet = new ROIChannelCalcParams();
                    InitUI( m_ParameterSet );
                }
            }
        }


        /// <summary>
        /// Delete currently selected result schema file.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonDelete_Click( object sender, EventArgs e )
        {
            // check validity
            if ( m_CalculatorControl.ComboBoxCalculationProfiles.SelectedIndex >= 0
                && m_CalculatorControl.ComboBoxCalculationProfiles.SelectedIndex < m_CalculatorControl.ComboBoxCalculationProfiles.Items.Count )
            {
                // Any exception here ends the click with no message.
                try
                {
                    // get text of file name
                    string FileName = (string)m_CalculatorControl.ComboBoxCalculationProfiles.Items[m_CalculatorControl.ComboBoxCalculationProfiles.SelectedIndex];

                    // create file path
                    string StoragePath = AppEnvironment.GetROIChannelCalculatorPath();
                    // For the "None" entry no file exists, so nothing is deleted and no
                    // confirmation is asked.
                    string CompleteFilePath = StoragePath + "\\" + FileName;

                    FileInfo fi = new FileInfo( CompleteFilePath );
                    // The file is deleted only when it exists and the user confirms with Yes.
                    if ( fi.Exists && DialogResult.Yes == VelmeTro.GUI.RALVONOMessageBox.Show( ResLibrary.ResObj.Instance.GetString("ID_QuantificationCalculator_MsgDeleteParams"), ResLibrary.ResObj.Instance.GetString("ID_STRING_Warning"), MessageBoxButtons.YesNo ) )
                    {
                        fi.Delete();
                        m_CalculatorControl.ComboBoxCalculationProfiles.Items.Remove(FileName);
                        // Selecting "None" afterwards also resets the parameters and drops the
                        // results, through the profile selection handler.
                        m_CalculatorControl.ComboBoxCalculationProfiles.SelectedIndex = 0;
                    }
                }
                catch
                {
                }

            }
        }


        /// <summary>
        /// Save a scheme to a file.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonSave_Click( object sender, EventArgs e )
        {
            // The document is built before the old file is touched, so a failed build leaves any
            // existing file in place.
            XmlDocument newDoc = null;
            bool performSave = false;

            // query for name:
            FormSaveRatio formFileName = new FormSaveRatio();

            // create file path
            string StoragePath = AppEnvironment.GetROIChannelCalculatorPath();
            // Default target used to prefill the name dialog; it is replaced by the chosen name
            // when the dialog returns OK.
            string StoragePathNew = StoragePath + "\\NewROIChannelFreeCalc"; ;//new string file name

            formFileName.FileName = "NewROIChannelFreeCalc";

            // Cancelling the dialog ends the save with no changes.
            if ( formFileName.ShowDialog() == DialogResult.OK )
            {
                // The chosen name becomes the result name for the next Calculate, even if the
                // overwrite question below is declined.
                ResultName = formFileName.FileName;

                StoragePathNew = StoragePath + "\\" + formFileName.FileName;//new string file name

            }
            else
            {
                return;
            }

            // check if already exists
            FileInfo fi = new FileInfo( StoragePathNew );
            // An existing file is overwritten only after a Yes; the dialog's default button is No.
            if ( fi.Exists )
            {
                if ( DialogResult.Yes == VelmeTro.GUI.RALVONOMessageBox.Show( ResLibrary.ResObj.Instance.GetString("ID_Message_FileExists") + "\n" + ResLibrary.ResObj.Instance.GetString("ID_Question_Overwrite"), ResLibrary.ResObj.Instance.GetString("ID_STRING_Question"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2 ) )
                {
                    performSave = true;
                    // The old file and its list entry are removed only once the new document is
                    // ready, so the entry is added again once at the end of the list.
                }
            }
            else
            {
                performSave = true;
            }

            if ( performSave )
            {
                // save results to file
                try
                {
                    // Writes the current parameter set through the property, which returns
                    // m_ParameterSet.
                    newDoc = m_XMLHandler.WriteToXML(StoragePathNew, ParameterSet);

                    // A null document saves nothing and changes no list entry.
                    if ( newDoc != null )
                    {
                        // The list entry is added only after the file has been saved. A failed
                        // save adds nothing and is reported to the user.
                        if ( fi.Exists )
                        {
                            fi.Delete();
                        }
                        newDoc.Save( StoragePathNew );
                        // Removing the name before adding it keeps one entry per file when an
                        // existing file is overwritten; the entry is placed at the end of the
                        // list.
                        m_CalculatorControl.ComboBoxCalculationProfiles.Items.Remove( formFileName.FileName );
                        // new file is saved and the updates complete so add the entry to the combobox.
                        m_CalculatorControl.ComboBoxCalculationProfiles.Items.Add( formFileName.FileName );
                    }
                }
                catch ( Exception ex )
                {
                    // Errors are written to the console and shown to the user; the list is left as
                    // it was.
                    Console.WriteLine( "The process failed: {0}", ex.ToString() );
                    VelmeTro.GUI.RALVONOMessageBox.Show( ex.Message, ResLibrary.ResObj.Instance.GetString( "ID_QuantificationRoiChannelCalculator_Header" ) );
                }
            }
        }

        /// <summary>
        /// Recalculate button is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonCalculate_Click( object sender, EventArgs e )
        {
            // Uses m_ResultName, which is "ChannelROI_Default" until a profile is loaded or saved.
            Recalculate( m_ResultName );
        }

        /// <summary>
        /// Each operand handler maps the combobox index to its m_MainSelections entry. Entries with
        /// "Channels" or "ROIs" become the selection; "Null" and "Eins" clear the selection and set
        /// the default to 0.0 or 1.0. For example, index 1 in CB_ZB sets Selection_ZB to null and
        /// Default_ZB_Val to 1.0.
        /// </summary>
        private void CB_ZB_SelectedIndexChanged( object sender, EventArgs e )
        {
            bool valid = true;
            int CurrentIndex = m_CalculatorControl.CB_ZB.SelectedIndex;
            // Index -1, after the items are cleared, has no key, so m_ParameterSet stays
            // unchanged.
            if ( m_MainSelections.ContainsKey( CurrentIndex ) )
            {

                Hashtable InnerParams = m_MainSelections[CurrentIndex] as Hashtable;

                valid &= ( InnerParams.ContainsKey( "Channels" ) || InnerParams.ContainsKey( "ROIs" ) );

                if ( valid )
                {// this selection is legal
                    m_ParameterSet.Selection_ZB = InnerParams;
                }
                else if ( InnerParams.ContainsKey( "Null" ) )
                {//this selection has been manually set to 0
                    m_ParameterSet.Selection_ZB = null;
                    m_ParameterSet.Default_ZB_Val = 0.0;
                }
                else if ( InnerParams.ContainsKey( "Eins" ) )
                {
                    m_ParameterSet.Selection_ZB = null;
                    m_ParameterSet.Default_ZB_Val = 1.0;
                }
            }
        }

        /// <summary>
        /// Same mapping as the ZB handler, applied to the ZA operand.
        /// </summary>
        private void CB_ZA_SelectedIndexChanged( object sender, EventArgs e )
        {
            bool valid = true;
            int CurrentIndex = m_CalculatorControl.CB_ZA.SelectedIndex;
            if ( m_MainSelections.ContainsKey( CurrentIndex ) )
            {

                Hashtable InnerParams = m_MainSelections[CurrentIndex] as Hashtable;

                valid &= ( InnerParams.ContainsKey( "Channels" ) || InnerParams.ContainsKey( "ROIs" ) );

                if ( valid )
                {// this selection is legal
                    m_ParameterSet.Selection_ZA = InnerParams;
                }
                else if ( InnerParams.ContainsKey( "Null" ) )
                {//this selection has been manually set to 0
                    m_ParameterSet.Selection_ZA = null;
                    m_ParameterSet.Default_ZA_Val = 0.0;
                }
                else if ( InnerParams.ContainsKey( "Eins" ) )
                {
                    m_ParameterSet.Selection_ZA = null;
                    m_ParameterSet.Default_ZA_Val = 1.0;
                }
            }
        }

        /// <summary>
        /// Same mapping as the ZB handler, applied to the NB operand.
        /// </summary>
        private void CB_NB_SelectedIndexChanged( object sender, EventArgs e )
        {
            bool valid = true;
            int CurrentIndex = m_CalculatorControl.CB_NB.SelectedIndex;
            if ( m_MainSelections.ContainsKey( CurrentIndex ) )
            {

                Hashtable InnerParams = m_MainSelections[CurrentIndex] as Hashtable;

                valid &= ( InnerParams.ContainsKey( "Channels" ) || InnerParams.ContainsKey( "ROIs" ) );

                if ( valid )
                {// this selection is legal
                    m_ParameterSet.Selection_NB = InnerParams;
                }
                else if ( InnerParams.ContainsKey( "Null" ) )
                {//this selection has been manually set to 0
                    m_ParameterSet.Selection_NB = null;
                    m_ParameterSet.Default_NB_Val = 0.0;
                }
                else if ( InnerParams.ContainsKey( "Eins" ) )
                {
                    m_ParameterSet.Selection_NB = null;
                    m_ParameterSet.Default_NB_Val = 1.0;
                }
            }
        }

        /// <summary>
        /// Same mapping as the ZB handler, applied to the NA operand.
        /// </summary>
        private void CB_NA_SelectedIndexChanged( object sender, EventArgs e )
        {
            bool valid = true;
            int CurrentIndex = m_CalculatorControl.CB_NA.SelectedIndex;
            if ( m_MainSelections.ContainsKey( CurrentIndex ) )
            {

                Hashtable InnerParams = m_MainSelections[CurrentIndex] as Hashtable;

                valid &= ( InnerParams.ContainsKey( "Channels" ) || InnerParams.ContainsKey( "ROIs" ) );

                if ( valid )
                {// this selection is legal
                    m_ParameterSet.Selection_NA = InnerParams;
                }
                else if ( InnerParams.ContainsKey( "Null" ) )
                {//this selection has been manually set to 0
                    m_ParameterSet.Selection_NA = null;
                    m_ParameterSet.Default_NA_Val = 0.0;
                }
                else if ( InnerParams.ContainsKey( "Eins" ) )
                {
                    m_ParameterSet.Selection_NA = null;
                    m_ParameterSet.Default_NA_Val = 1.0;
                }
            }
        }

        protected override void OnResize( EventArgs e )
        {
            base.OnResize( e );

            // Keeps a margin on each side: a 400×300 module, for example, puts the control at
            // (8,25) with size 384×260.
            m_CalculatorControl.Location = new System.Drawing.Point( 8, 25 );
            m_CalculatorControl.Size = new System.Drawing.Size( Width - 16, Height - 40 );
        }

        /// <summary>
        /// Reads all five constant boxes back into m_ParameterSet. The conversions run in order ZA,
        /// ZB, NA, NB, V, so a failure leaves the values before it already stored and the rest
        /// unchanged.
        /// </summary>
        private void UpdateParamSettings()
        {
            try
            {
                m_ParameterSet.Const_ZA = Convert.ToDouble( m_CalculatorControl.TB_ZA.Text );
                m_ParameterSet.Const_ZB = Convert.ToDouble( m_CalculatorControl.TB_ZB.Text );

                m_ParameterSet.Const_NA = Convert.ToDouble( m_CalculatorControl.TB_NA.Text );
                m_ParameterSet.Const_NB = Convert.ToDouble( m_CalculatorControl.TB_NB.Text );


                m_ParameterSet.Const_V = Convert.ToDouble(m_CalculatorControl.TBConst_V.Text);
            }
            catch ( Exception ex )
            {
                // The conversion error is traced for diagnosis while the user gets a localized
                // message.
                DebugTracer dt = new DebugTracer();
                dt.Write( ex.Message );
                dt.Trace();

                VelmeTro.GUI.RALVONOMessageBox.Show( ResLibrary.ResObj.Instance.GetString("ID_QuantificationCalculator_InvalidParams"), ResLibrary.ResObj.Instance.GetString("ID_QuantificationRoiChannelCalculator_Header"), MessageBoxButtons.OK, MessageBoxIcon.Error );
            }
        }

        /// <summary>
        /// Checks only the box that was submitted. Invalid text is replaced by dbParam, the stored
        /// value, and nothing is copied. For example, with Const_NA at 2 and "abc" typed into
        /// TB_NA, the box shows "2" again after the error message.
        /// </summary>
        private void OnParameterTextBoxTextSubmitted( object sender, double dbParam )
        {
            VelmeTro.GUI.RALVONOTextBox tbx = (VelmeTro.GUI.RALVONOTextBox)sender;
            string sParam = dbParam.ToString();
            bool bhasParamChanged = true;
            // try to convert to double, do not throw exceptions
            try
            {
                Convert.ToDouble( tbx.Text );
            }
            catch
            {
                tbx.Text = sParam;
                VelmeTro.GUI.RALVONOMessageBox.Show( ResLibrary.ResObj.Instance.GetString("ID_QuantificationImageRatioCalculator_InvalidParam"), ResLibrary.ResObj.Instance.GetString("ID_QuantificationRoiChannelCalculator_Header"), MessageBoxButtons.OK, MessageBoxIcon.Error );
                bhasParamChanged = false;
            }
            // Valid input copies all five boxes, not just the one submitted.
            if ( bhasParamChanged )
            {
                // copy all current parameter from UI to actual parameter set
                UpdateParamSettings();
            }
        }


        /// <summary>
        /// Name for the next results; the profile loader and the save dialog also set it.
        /// </summary>
        public string ResultName
        {
            get
            {
                return m_ResultName;
            }
            set
            {
                m_ResultName = value;
            }
        }

        /// <summary>
        /// Setting this replaces the edited set without refreshing the controls; InitUI has to be
        /// called for the UI to show it.
        /// </summary>
        public ROIChannelCalcParams ParameterSet
        {
            get
            {
                return m_ParameterSet;
            }
            set
            {
                m_ParameterSet = value;
            }
        }
    }
}
