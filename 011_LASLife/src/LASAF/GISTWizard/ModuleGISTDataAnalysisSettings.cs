/*
 * Holds the filter settings for a GIST event list and edits them through three text boxes and two
 * check boxes on the base class's control panel. The constructor writes defaults into the fields
 * and text boxes, then hooks the handlers, loads captions and sets which controls are enabled.
 * Each text handler parses its box, keeps the new value only if it passes the range check, and
 * otherwise puts back the last accepted value. The check box handlers copy their state into the
 * flags and recompute the enabled state. Other code reads the results through the read-only
 * properties.
 */
using System;
using MacroInterface;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;

using GUISubject;
using HWServerConnection;
using ImageProcessing;
using VelmeTro.GUI;
using SoftwarePatterns;

namespace LASAF.GISTWizard
{
	/// <summary>
	/// GIST event list filter settings
	/// </summary>
	public class ModuleGISTDataAnalysisSettings : GISTDataAnalysisSettings
	{
		#region private Attributes
		
        /// <summary>
        /// Only set by Dispose; nothing else in this class reads it.
        /// </summary>
        bool disposed;  // For proper Dispose
        #region Filter attributes
        /// <summary>
        /// Mirrors CheckBoxMergeSubEvents.Checked, copied on each click of that box.
        /// </summary>
        bool                    m_bMergeSubEvents;
        /// <summary>
        /// Mirrors CheckBoxDiscardDoubleEvents.Checked, copied on each click of that box.
        /// </summary>
        bool                    m_bDiscardEvents;
        /// <summary>
        /// Last accepted distance, never negative; the default is 50.0 and it may be fractional.
        /// </summary>
        double                  m_dMaxDistance;
        /// <summary>
        /// Last accepted appearance count, always greater than zero; the default is 10.
        /// </summary>
        int                     m_nMaxNoOfAppear;
        /// <summary>
        /// Last accepted dark-event count, zero or more; the default is 0.
        /// </summary>
        int                     m_nMaxNoOfDark;
        #endregion

		#endregion

		#region Public Attributes
			
		/// <summary>
		/// Gives outside code the same control panel object the base class holds.
		/// </summary>
		public LMSControlPanel			Panel {get {return (base.ControlPanel);}}

        /// <summary>
        /// These properties return the stored values even when the filter controls are disabled, so
        /// callers must check the two flags themselves.
        /// </summary>
        public int                      MaxNoOfAppearance  {get {return m_nMaxNoOfAppear; } }
        public int                      MaxNoOfDarkEvents  {get {return m_nMaxNoOfDark; } }
        public double                   MaxDistanceFromFirst {get {return m_dMaxDistance; } }
        public bool                     MergeSubEvents     {get {return m_bMergeSubEvents;} }
        public bool                     DiscardEvents      {get {return m_bDiscardEvents; } }

        #endregion

        #region Constructor/Destructor
		/// <summary> 
		/// standard constructor 
		/// </summary>
		public ModuleGISTDataAnalysisSettings()
		{
            // Init filter attributes
            m_bMergeSubEvents = false;
            m_bDiscardEvents = false;
            m_dMaxDistance = 50.0;
            m_nMaxNoOfAppear = 10;
            m_nMaxNoOfDark = 0;

            // The text boxes are filled before RegisterEvents runs, so these assignments do not
            // raise the validating TextChanged handlers.
            this.TextBoxMaxEventDistance.Text = m_dMaxDistance.ToString();
            this.TextBoxMaxAppearance.Text = m_nMaxNoOfAppear.ToString();
            this.TextBoxMaxDarkEvents.Text = m_nMaxNoOfDark.ToString();

			// Connects the panel's help to the named page.
			ControlPanel.LinkHelp("ModuleGISTDataAnalysisSettings.html");

            RegisterEvents();
            SetControlNamesFromResLibrary();
            // Both flags start false, so the filter inputs begin disabled.
            EnableDisableTextboxes();
        }
        /// <summary>
        /// destructor 
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the first call changes the flag; base.Dispose still runs on every call.
            if(!disposed) 
            {
                disposed = true;
            }
            base.Dispose(disposing);
        }
        protected void RegisterEvents()
        {
            // Text boxes validate on every text change, so each keystroke is parsed as it is
            // typed.
            TextBoxMaxAppearance.TextChanged            += new EventHandler(TextBoxMaxAppearance_TextChanged);
            TextBoxMaxDarkEvents.TextChanged            += new EventHandler(TextBoxMaxDarkEvents_TextChanged);
            TextBoxMaxEventDistance.TextChanged         += new EventHandler(TextBoxMaxEventDistance_TextChanged);
            CheckBoxMergeSubEvents.Click                += new EventHandler(CheckBoxMergeSubEvents_Click);
            CheckBoxDiscardDoubleEvents.Click           += new EventHandler(CheckBoxDiscardDoubleEvents_Click);
        }

        /// <summary>
        /// Accepts only counts above zero. Entering "0" or "-3" shows the message and puts back the
        /// stored value; "abc" or an empty box makes Convert.ToInt32 throw, and the catch does the
        /// same.
        /// </summary>
        private void TextBoxMaxAppearance_TextChanged(object sender, System.EventArgs e)
        {
            int nValue = 0;
            try
            {
                nValue = Convert.ToInt32(TextBoxMaxAppearance.Text);
                if(nValue > 0) 
                {
                    m_nMaxNoOfAppear = nValue;
                }
                else
                {
                    TextBoxMaxAppearance.ShowValidationMessage("Sorry, this is not a valid number.");
                    // Setting Text raises TextChanged again; the stored value passes the check, so
                    // the handler settles.
                    TextBoxMaxAppearance.Text = m_nMaxNoOfAppear.ToString();
                }
            }
            catch(Exception ex) 
            {
                TextBoxMaxAppearance.Text = m_nMaxNoOfAppear.ToString();
                DebugSystem.Trace(ex.ToString());
                Console.WriteLine( "Exception :" + ex.Message);
                TextBoxMaxAppearance.ShowValidationMessage("Sorry, this is not a valid number.");
            }
        }
        /// <summary>
        /// Unlike the appearance count, zero is allowed here, so "0" is stored and "-1" is
        /// rejected.
        /// </summary>
        private void TextBoxMaxDarkEvents_TextChanged(object sender, System.EventArgs e)
        {
            int nValue = 0;
            try
            {
                nValue = Convert.ToInt32(TextBoxMaxDarkEvents.Text);
                if(nValue >= 0) 
                {
                    m_nMaxNoOfDark = nValue;
                }
                else
                {
                    TextBoxMaxDarkEvents.ShowValidationMessage("Sorry, this is not a valid number.");
                    TextBoxMaxDarkEvents.Text = m_nMaxNoOfDark.ToString();
                }
            }
            catch(Exception ex) 
            {
                TextBoxMaxDarkEvents.Text = m_nMaxNoOfDark.ToString();
                DebugSystem.Trace(ex.ToString());
                Console.WriteLine( "Exception :" + ex.Message);
                TextBoxMaxDarkEvents.ShowValidationMessage("Sorry, this is not a valid number.");
            }
        }
        /// <summary>
        /// Accepts any non-negative number, including fractions such as "12.5"; parsing follows the
        /// current culture's number format.
        /// </summary>
        private void TextBoxMaxEventDistance_TextChanged(object sender, System.EventArgs e)
        {
            double dValue = 0;
            try
            {
                dValue = Convert.ToDouble(TextBoxMaxEventDistance.Text);
                // Exactly 0.0 is accepted and stored.
                if(dValue >= 0) 
                {
                    m_dMaxDistance = dValue;
                }
                else
                {
                    TextBoxMaxEventDistance.ShowValidationMessage("Sorry, this is not a valid number.");
                    TextBoxMaxEventDistance.Text = m_dMaxDistance.ToString();
                }
            }
            catch(Exception ex) 
            {
                TextBoxMaxEventDistance.Text = m_dMaxDistance.ToString();
                DebugSystem.Trace(ex.ToString());
                Console.WriteLine( "Exception :" + ex.Message);
                TextBoxMaxEventDistance.ShowValidationMessage("Sorry, this is not a valid number.");
            }
        }
        /// <summary>
        /// Enabling depends on both boxes, so it is recomputed on each click of either one.
        /// </summary>
        private void CheckBoxMergeSubEvents_Click(object sender, System.EventArgs e)
        {
            m_bMergeSubEvents = CheckBoxMergeSubEvents.Checked;
            EnableDisableTextboxes();
        }
        private void CheckBoxDiscardDoubleEvents_Click(object sender, System.EventArgs e)
        {
            m_bDiscardEvents = CheckBoxDiscardDoubleEvents.Checked;
            EnableDisableTextboxes();
        }
        /// <summary>
        /// Both unit labels for the two counts use the same resource key.
        /// </summary>
        protected void SetControlNamesFromResLibrary()
        {
            ControlPanel.Text                   = ResLibrary.ResObj.Instance.GetString("ID_GIST_EventlistFilterSettings");
            CheckBoxMergeSubEvents.Text         = ResLibrary.ResObj.Instance.GetString("ID_GIST_MergeSubsequentEvents");
            CheckBoxDiscardDoubleEvents.Text    = ResLibrary.ResObj.Instance.GetString("ID_GIST_DiscardDoubleEvents");
            LabelMaxAppearance.Text             = ResLibrary.ResObj.Instance.GetString("ID_GIST_MaxNoOfAppearance");
            LabelMaxDarkEvents.Text             = ResLibrary.ResObj.Instance.GetString("ID_GIST_MaxNoOfDarkEvents");
            LabelMaxEventDistance.Text          = ResLibrary.ResObj.Instance.GetString("ID_GIST_MaxDistanceFromFirstEvent");
            LabelNoAppearanceUnit.Text          = ResLibrary.ResObj.Instance.GetString("ID_GIST_Frames");
            LabelDarkEventsUnit.Text            = ResLibrary.ResObj.Instance.GetString("ID_GIST_Frames");
            Labelnm.Text                        = ResLibrary.ResObj.Instance.GetString("ID_GIST_UnitNM");
        }
        protected void EnableDisableTextboxes()
        {
            // The inputs are enabled when at least one filter option is checked; with both
            // unchecked they are disabled but keep their values.
            bool bState = CheckBoxMergeSubEvents.Checked || CheckBoxDiscardDoubleEvents.Checked;

            TextBoxMaxAppearance.Enabled        = bState;
            LabelMaxAppearance.Enabled          = bState;
            LabelNoAppearanceUnit.Enabled       = bState;

            TextBoxMaxDarkEvents.Enabled        = bState;
            LabelMaxDarkEvents.Enabled          = bState;
            LabelDarkEventsUnit.Enabled         = bState;

            TextBoxMaxEventDistance.Enabled     = bState;
            LabelMaxEventDistance.Enabled       = bState;
            Labelnm.Enabled                     = bState;

            RectangleEventFilters.Enabled       = bState;
        }
        #endregion
	}
}
