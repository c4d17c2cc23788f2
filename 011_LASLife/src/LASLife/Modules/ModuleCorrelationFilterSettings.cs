/*
 * Shows the correlation filter's first-channel shift value in a label inside a fixed-size control
 * panel. The constructor caches the current parameter set and image definition from their subject
 * entries, then creates an observer registered on the parameter entry alone, then builds the
 * label. Each update event from that observer re-reads the parameter set and rewrites the label
 * text. Dispose detaches the handler and disposes the observer.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using VelmeTro.GUI;
using SoftwarePatterns;

namespace LASLife.Modules
{
	/// <summary>
	/// Control panel showing the correlation filter settings.
	/// </summary>
	public class ModuleCorrelationFilterSettings : VelmeTro.GUI.LMSControlPanel
	{
        private const int MAX_CHANNELS = 10;


        #region Member Variables
        
        /// <summary>
        /// Created in the constructor and registered only on the parameter entry, so
        /// image-definition changes never trigger OnUpdateObserver.
        /// </summary>
        private SoftwarePatterns.IObserver m_Observer;
		private SoftwarePatterns.ITSubjectEntry<ImageProcessing.CorrelationFilter.ParameterSet> m_EntryCorrelationFilterParams;
        private SoftwarePatterns.ITSubjectEntry<LASLife.Process.ImageDefinition> m_EntryImageDefn;
        private SoftwarePatterns.ITSubjectEntry<System.UInt32> m_EntryActiveChannels;

        protected VelmeTro.GUI.LMSLabel m_LabelShift;
        private LASLife.Process.ImageDefinition m_ImageDefn;
        /// <summary>
        /// Cached copy of the parameter set, replaced on every observer update.
        /// </summary>
        private ImageProcessing.CorrelationFilter.ParameterSet m_ColorFilterParams;

        protected System.Drawing.Bitmap m_Bitmap_Chain;

        #endregion Member Variables

        #region Initialization Routines

        int[] m_ChannelNumbers = new int[MAX_CHANNELS];

        public ModuleCorrelationFilterSettings(
            SoftwarePatterns.ITSubjectEntry<ImageProcessing.CorrelationFilter.ParameterSet> CorrelationFilterParameterSet,
            SoftwarePatterns.ITSubjectEntry<LASLife.Process.ImageDefinition> imageDefn,
            SoftwarePatterns.ITSubjectEntry<System.UInt32> activeChannels)
		{
            m_EntryCorrelationFilterParams = CorrelationFilterParameterSet;
            // The entry is read through ISubjectEntryReadOnly; if the entry does not implement it,
            // the 'as' cast yields null and Get throws NullReferenceException.
            m_ColorFilterParams = (ImageProcessing.CorrelationFilter.ParameterSet)(m_EntryCorrelationFilterParams as ISubjectEntryReadOnly).Get();

            m_EntryImageDefn = imageDefn;
            // Read once here; after that only the ImageDefn setter changes it.
            m_ImageDefn = (LASLife.Process.ImageDefinition)(imageDefn as ISubjectEntryReadOnly).Get();

            m_EntryActiveChannels = activeChannels;


            m_Observer = SubjectManager.CreateObserver("ModuleCorrelationFilterSettings");
            // The handler is attached before Register so the observer's events reach
            // OnUpdateObserver once it follows the entry.
            m_Observer.UpdateEvent += new ObserverUpdateHandler(this.OnUpdateObserver);
            m_Observer.Register(m_EntryCorrelationFilterParams as ISubjectEntryReadOnly);

            InitControl();
		}


		#endregion Initialization Routines
        /// <summary>
        /// Write-only: callers can replace the cached definition but not read it back.
        /// </summary>
        public LASLife.Process.ImageDefinition ImageDefn
        {
            set
            {
                m_ImageDefn = value;
            }
        }

        protected void InitControl()
		{
            ImageProcessing.CorrelationFilter.ParameterSet colorFilterParams = (ImageProcessing.CorrelationFilter.ParameterSet)(m_EntryCorrelationFilterParams as ISubjectEntryReadOnly).Get();

            // Label
            m_LabelShift = new VelmeTro.GUI.LMSLabel();
            // Layout is suspended while the panel and label are set up, and resumed with false so
            // no layout pass is forced at once.
            this.SuspendLayout();

            this.Size = new System.Drawing.Size(760, 160);
            this.Text = ResLibrary.ResObj.Instance.GetString("ID_Process_FilterSettings");
            this.Name = "ModuleCorrelationFilterSettings";
            this.PanelState = VelmeTro.GUI.ControlPanelState.Maximized;
            this.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Operation;
            this.Visible = false;

            this.m_LabelShift.Name = "LabelShift";
            this.m_LabelShift.Location = new System.Drawing.Point(88, 44);
            this.m_LabelShift.Size = new System.Drawing.Size(56, 16);
            // Stays empty until the first observer update arrives.
            this.m_LabelShift.Text = "";
            this.Controls.Add(this.m_LabelShift);

            this.ResumeLayout(false);
        }

		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				if(m_Observer != null)
				{
                    // Removing a new delegate instance still detaches the handler, because
                    // delegates compare equal by target and method.
                    m_Observer.UpdateEvent -= new ObserverUpdateHandler(this.OnUpdateObserver);
					m_Observer.Dispose();
					m_Observer = null;
				}
			}
			base.Dispose( disposing );
		}

        protected virtual void OnUpdateObserver(object sender, System.EventArgs e)
        {
            m_ColorFilterParams = (ImageProcessing.CorrelationFilter.ParameterSet)(m_EntryCorrelationFilterParams as ISubjectEntryReadOnly).Get();
            // Only shift1 of the first element of ChannelParamsArray is shown; other channels and
            // fields are not displayed.
            m_LabelShift.Text = m_ColorFilterParams.ChannelParamsArray[0].shift1.ToString();
        }
	}
}
