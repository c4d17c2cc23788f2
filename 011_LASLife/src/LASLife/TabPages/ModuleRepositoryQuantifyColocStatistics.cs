/*
 * Lays out a panel for colocalization statistics. It holds a statistics display bound to the
 * colocalization results and, below it, a help-text module showing two formulas built from
 * resource strings. The constructor may register the panel with the GUIManager, builds both
 * modules, and then creates an observer on the quantify tab type. OnResize keeps the display as
 * wide as the panel minus an 8-pixel margin on each side, and keeps the help text 16 pixels below
 * it.
 */
using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using CommonDataStructures;
using LASLife.GUI;
using ResLibrary;
using LASLife.Modules;
using LASLife.Process;
using LASLife.Viewer;
using GUISubject;
using VelmeTro.General;
using Quantification;
using SoftwarePatterns;
using GUILogic;

namespace LASLife.TabPages
{
    public class ModuleRepositoryQuantifyColocStatistics : VelmeTro.GUI.RALVONOControlPanelContainer 
    {
        private IObserver m_Observer;

        /// <summary>
        /// Chart entries named as a dummy, handed to the statistics display along with the results
        /// collection.
        /// </summary>
        private ChartSubjectEntries m_DummyQEntries;

        /// <summary>
        /// Records whether the constructor registered with GUIManager, so that Dispose only
        /// unregisters a panel that was registered.
        /// </summary>
        private bool m_bRegisterGUIManager = true;

        private ModuleQuantifySingleStatisticsDisplay m_StatisticsDisplay;
        private ModuleHelpText m_ModuleHelpText;

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public ModuleRepositoryQuantifyColocStatistics( bool bRegister )
        {
            m_bRegisterGUIManager = bRegister;

            Name = "ModuleRepositoryQuantifyColocStatistics";
            Dock = System.Windows.Forms.DockStyle.Fill;
            BackColor = LMSColor.AgateGray;

            m_DummyQEntries = new ChartSubjectEntries("Colocalization Dummy");

            // Register module in GUI
            if (bRegister)
            {
                GUIManager.Instance().RegisterGUIElement(this);
            }

            // --- Modules must be collapsible

            AutomaticCollapsing = true;

            // CreateModules sizes the display from Width at this point; OnResize recomputes the
            // size later.
            CreateModules();


            m_Observer = SubjectManager.CreateObserver("ModuleRepositoryQuantifyColocStatistics");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

            // The quantify tab type is the only entry watched.
            m_Observer.Register(GUISubject.GUISubjectNode.Instance.QuantifyTabControlType);
        }

        #endregion

        #region Destructor

        protected override void Dispose( bool disposing )
        {
            if( m_Observer != null )
            {
                m_Observer.Dispose();
            }

            // Unregisters only when disposing and when the panel was registered. For two bools,
            // the non-short-circuit & gives the same result as &&.
            if (disposing & m_bRegisterGUIManager)
            {
                GUIManager.Instance().UnRegisterGUIElement(this);
            }

            base.Dispose( disposing );
        }

        #endregion

        #region Events

        private void OnUpdateObserver(object sender, EventArgs e)
        {
            // Reacts only when the quantify tab type itself changed, and reads the new value as
            // ETabControlQuantify.
            if (m_Observer.HasEntryChanged(GUISubject.GUISubjectNode.Instance.QuantifyTabControlType))
            {
                ETabControlQuantify nActiveTab = (ETabControlQuantify)GUISubject.GUISubjectNode.Instance.QuantifyTabControlType.Get();
            }
        }

        #endregion

        #region GUI Control Events

        protected override void OnResize( EventArgs e )
        {
            base.OnResize( e );

            // With a Width of 600, the display sits at (8, 8) and is 584 by 460, so its bottom is
            // 468 and the help text goes to y = 484.
            m_StatisticsDisplay.Location = new Point( 8, 8);
            m_StatisticsDisplay.Size = new Size(Width - 16, 460);

            // Depends on the display's new bounds, so it must follow the two lines above.
            m_ModuleHelpText.Location = new Point(m_StatisticsDisplay.Left, m_StatisticsDisplay.Bottom + 16);
        }

        #endregion

        #region Module Handling

        /// <summary>
        /// This function creates all of the modules of the tabpage.
        /// </summary>
        protected void CreateModules()
        {
            // Results are taken from the QuanificationLogic singleton rather than created here.
            QuantificationResultsCollection results = QuanificationLogic.Instance.ColocalizationResults;

           
            m_StatisticsDisplay = new ModuleQuantifySingleStatisticsDisplay(m_DummyQEntries, results);
            m_StatisticsDisplay.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_StatisticsDisplay.Location = new Point(8, 8);
            // Width at construction time may differ from the final size; OnResize applies the same
            // formula again.
            m_StatisticsDisplay.Size = new Size(Width - 16, 460);
            m_StatisticsDisplay.Floating = false;
            m_StatisticsDisplay.Text = ResObj.Instance.GetString("ID_ModuleQuantifyColocalizationStatistics_Header");
            m_StatisticsDisplay.HelpIcon = true;
            m_StatisticsDisplay.Visible = true;

            m_ModuleHelpText = new ModuleHelpText();
            // The legend has two formula lines, each written as a resource label, "=", and then a
            // quotient (first line) or a difference (second line) of two resource labels.
            string strHelpText = ResObj.Instance.GetString("ID_ModuleQuantifyColocalizationStatistics_Rate") +
                "  =  " + ResObj.Instance.GetString("ID_ModuleQuantifyColocalizationStatistics_Area") +
                " / " + ResObj.Instance.GetString("ID_ModuleQuantifyColocalizationStatistics_AreaForeground");
            // A blank line separates the two formulas.
            strHelpText += "\n\n";
            strHelpText += ResObj.Instance.GetString("ID_ModuleQuantifyColocalizationStatistics_AreaForeground") +
                "  =  " + ResObj.Instance.GetString("ID_ModuleQuantifyColocalizationStatistics_AreaImage") +
                " - " + ResObj.Instance.GetString("ID_ModuleQuantifyColocalizationStatistics_AreaBackground");
            m_ModuleHelpText.HelpText = strHelpText;
            m_ModuleHelpText.Location = new Point(m_StatisticsDisplay.Left, m_StatisticsDisplay.Bottom + 16);
            m_ModuleHelpText.Text = ResObj.Instance.GetString("ID_ModuleQuantifyColocalizationStatistics_Legend");

            // Both modules are added to Controls only after all their properties are set.
            Controls.Add(m_StatisticsDisplay);
            Controls.Add(m_ModuleHelpText);
        }

        #endregion
    }
}
