/*
 * Builds a horizontal row of light-source control panels from the hardware state tree and keeps it
 * in step with that tree. Each constructor ranks the module names, builds the row once through
 * CreateControls, and then registers an observer on laser-count, STED-state, AOTF-line
 * enable/disable and per-laser frequency entries. OnUpdateObserver reacts to those entries: it
 * rebuilds the row, re-registers laser-line entries, or switches visible-laser sliders on or off.
 * A rebuild runs ClearRessources, then CreateAOTFSlider, then CheckPanelSize. The build step
 * decides which modules exist and collects their sliders, and the layout step places the modules
 * left to right and sizes the panel. Other code reads the collected sliders through AOTFSlider and
 * FWSlider.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using LASAF.Controls;

using VelmeTro.GUI;

using SoftwarePatterns;

using GUISubject.Helper;

namespace LASLife.Modules
{
	/// <summary>
	/// Panel that hosts the laser slider modules of the available light sources.
	/// </summary>
	public class ModuleAOTF : RALVONOPanel 
	{
		//----------------------------------------------------------
		#region Member

        public const string MODULE_CHASER_UV = "Module_Chaser_UV";
        /// <summary>
        /// Within this class each MODULE_ name is used only as a key of m_OrderList. The rank
        /// stored there, not the order of these declarations, decides where a module sits in the
        /// row.
        /// </summary>
        public const string MODULE_CHASER_VISIBLE = "Module_Chaser_Visible";
        public const string MODULE_LASER_635 = "Module_Laser_635";
        public const string MODULE_STED = "Module_STED";
        public const string MODULE_STED1 = "Module_STED1";
        public const string MODULE_STED2 = "Module_STED2";
        public const string MODULE_STED3 = "Module_STED3";
        public const string MODULE_STED4 = "Module_STED4";
        public const string MODULE_MP = "Module_MP";
        public const string MODULE_MP2 = "Module_MP2";
        public const string MODULE_CARS = "Module_CARS";
        public const string MODULE_FSOPO = "Module_FSOPO";
        public const string MODULE_PUMP = "Module_PUMP";
        public const string MODULE_STOKES = "Module_STOKES";
        public const string MODULE_UV = "Module_UV";
        public const string MODULE_UV_405 = "Module_UV_405";
        public const string MODULE_VISIBLE = "Module_Visible";
        public const string MODULE_ZDONUT = "Module_ZDonut";

        /// <summary>
        /// Maps each module name to its display rank, from 0 for the UV chaser to 17 for the
        /// visible laser. Both constructors fill it in the same sequence, so the ranks are
        /// identical whichever constructor runs.
        /// </summary>
        private Hashtable m_OrderList = new Hashtable();
        /// <summary>
        /// Holds the modules built in the current pass, keyed by rank. Because it is a SortedList,
        /// reading it by index walks the modules from left to right. Corner styling and positioning
        /// both rely on that order.
        /// </summary>
        private SortedList m_AvailableModules = new SortedList();

		//---------------------------------------------------------
		private SoftwarePatterns.IObserver m_Observer;
		// handles specific Entrylist changes
		private SubjectEntryListHelper m_ListEntryObserver;
        //---------------------------------------------------------

        private ArrayList m_AOTFSliders;
        /// <summary>
        /// Receives only the UV module's slider, and only when the UV excitation filter is
        /// available. No other module adds to this list.
        /// </summary>
        private ArrayList m_FWSliders;

        /// <summary>
        /// Each field holds at most one module per kind. A null field tells CreateAOTFSlider that
        /// the module still has to be created in the current pass.
        /// </summary>
        private ModuleAOTF_MPLaser m_ModuleMP;
        private ModuleAOTF_MP2Laser m_ModuleMP2;
        private ModuleAOTF_VisibleLaser m_ModuleVisible;
        private ModuleAOTF_ChaserUV m_ModuleChaserUV;
        private ModuleAOTF_ChaserVisible m_ModuleChaserVisible;
        private ModuleAOTF_STED m_ModuleSTED;
        private ModuleAOTF_STED m_ModuleSTED1;
        private ModuleAOTF_STED m_ModuleSTED2;
        private ModuleAOTF_STED m_ModuleSTED3;
        private ModuleAOTF_STED m_ModuleSTED4;
        private ModuleAOTF_635Laser m_Module635;
        private ModuleAOTF_UVLaser m_ModuleUV;
        private ModuleAOTF_UV405Laser m_Module405UV;
        private ModuleAOTFCARS m_ModuleCARS;
        private ModuleAOTFCARS m_ModulePump;
        private ModuleAOTFCARS m_ModuleStokes;
        private ModuleAOTFFSOPO m_ModuleFSOPO;
        private ModuleZDonut m_ModuleZDonut;

		/// <summary>
		/// This height is passed to every module as it is built, and it also enters the panel
		/// height. With the default 170, the panel ends up 25 + 170 + 35 = 230 pixels high.
		/// </summary>
		private int m_nHeightOfSliderModule = 170;
		/// <summary>
		/// Extra space added below the sliders when CreateAOTFSlider sets the panel height.
		/// </summary>
		private int m_SpaceAOTFPanelBottom = 35;

        /// <summary>
        /// The white-light switch tab, attached to the rightmost module. AppendWLLSwitchTab
        /// disposes the old tab before it creates a replacement.
        /// </summary>
        private LASAF.Controls.VerticalTAB _VerticalTab;

		//----------------------------------------------------------
		#endregion

		public ModuleAOTF()
		{
			// The observer is created first, because the ControlAdded handler attached next calls
			// m_Observer.Update whenever CreateControls adds a module.
			m_Observer = SubjectManager.CreateObserver("ModuleAOTFObserver");
            this.ControlAdded += new ControlEventHandler(this.ModuleAOTF_ControlsChanged);
            this.ControlRemoved += new ControlEventHandler(this.ModuleAOTF_ControlsChanged);

            // The ranks count up from 0 in the order of these calls. Inserting a name here shifts
            // every later module one place to the right. Adding a duplicate key makes
            // Hashtable.Add throw.
            int i = 0;
            m_OrderList.Add(MODULE_CHASER_UV, i++);
            m_OrderList.Add(MODULE_CHASER_VISIBLE, i++);
            m_OrderList.Add(MODULE_LASER_635, i++);
            m_OrderList.Add(MODULE_STED, i++);
            m_OrderList.Add(MODULE_STED1, i++);
            m_OrderList.Add(MODULE_STED2, i++);
            m_OrderList.Add(MODULE_STED3, i++);
            m_OrderList.Add(MODULE_STED4, i++);
            m_OrderList.Add(MODULE_ZDONUT, i++);
            m_OrderList.Add(MODULE_MP, i++);
            m_OrderList.Add(MODULE_MP2, i++);
            m_OrderList.Add(MODULE_CARS, i++);
            m_OrderList.Add(MODULE_FSOPO, i++);
            m_OrderList.Add(MODULE_PUMP, i++);
            m_OrderList.Add(MODULE_STOKES, i++);
            m_OrderList.Add(MODULE_UV, i++);
            m_OrderList.Add(MODULE_UV_405, i++);
            m_OrderList.Add(MODULE_VISIBLE, i++);

            // Both lists must exist before CreateControls, because CreateAOTFSlider clears them
            // and fills them.
            m_AOTFSliders = new ArrayList();
            m_FWSliders = new ArrayList();

            this.InitControl();

            // OnUpdateObserver is attached only after this first build. The build therefore
            // finishes before any update handler is in place.
            CreateControls();

            // The helper shares m_Observer. It tracks the wavelength and color entries that
            // RegisterAllLasers supplies.
            m_ListEntryObserver = new SubjectEntryListHelper(m_Observer);
            m_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(OnUpdateObserver);

            // These five entries decide the branches in OnUpdateObserver. The frequency entries
            // registered below have no branch of their own there.
            m_Observer.Register(GUISubject.GUISubjectNode.Instance.SequentialState);
            m_Observer.Register(GUISubject.GUISubjectNode.Instance.EnableAOTFline);
            m_Observer.Register(GUISubject.GUISubjectNode.Instance.DisableAOTFline);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.LaserList.CountEntry);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.STEDDefinition.IsSTEDActive);

            // Frequency entries are registered only for the lasers present at construction time. A
            // rebuild after the laser count changes does not register the new lasers here.
            foreach (HWServerConnection.ServerStateNode_Laser laser in HWServerConnection.ServerStateNode_Root.Instance.Confocal.LaserList)
            {
                m_Observer.Register(laser.Frequency);
                m_Observer.Register(laser.FrequencyList);
            }

            // Runs after the helper exists, because it hands the helper its first list of
            // laser-line entries.
            RegisterAllLasers();
		}

        private void ModuleAOTF_ControlsChanged(object sender, ControlEventArgs e)
        {
            GUISubject.GUISubjectNode.Instance.AOTFHasChildren.Value = this.HasChildren;
            m_Observer.Update();
        }

        /// <summary>
        /// Works like the default constructor. The difference is that the given slider height is
        /// stored before CreateControls, so the first build already uses it.
        /// </summary>
        public ModuleAOTF(int SliderHeight)
		{
            m_Observer = SubjectManager.CreateObserver("ModuleAOTFObserver");
            this.ControlAdded += new ControlEventHandler(this.ModuleAOTF_ControlsChanged);
            this.ControlRemoved += new ControlEventHandler(this.ModuleAOTF_ControlsChanged);

			m_nHeightOfSliderModule = SliderHeight;

            int i=0;
            m_OrderList.Add(MODULE_CHASER_UV, i++);
            m_OrderList.Add(MODULE_CHASER_VISIBLE, i++);
            m_OrderList.Add(MODULE_LASER_635, i++);
            m_OrderList.Add(MODULE_STED, i++);
            m_OrderList.Add(MODULE_STED1, i++);
            m_OrderList.Add(MODULE_STED2, i++);
            m_OrderList.Add(MODULE_STED3, i++);
            m_OrderList.Add(MODULE_STED4, i++);
            m_OrderList.Add(MODULE_ZDONUT, i++);
            m_OrderList.Add(MODULE_MP, i++);
            m_OrderList.Add(MODULE_MP2, i++);
            m_OrderList.Add(MODULE_CARS, i++);
            m_OrderList.Add(MODULE_FSOPO, i++);
            m_OrderList.Add(MODULE_PUMP, i++);
            m_OrderList.Add(MODULE_STOKES, i++);
            m_OrderList.Add(MODULE_UV, i++);
            m_OrderList.Add(MODULE_UV_405, i++);
            m_OrderList.Add(MODULE_VISIBLE, i++);

            m_AOTFSliders = new ArrayList();
            m_FWSliders = new ArrayList();

            this.InitControl();

			CreateControls();

			m_ListEntryObserver = new SubjectEntryListHelper(m_Observer);
			m_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(OnUpdateObserver);

            m_Observer.Register(GUISubject.GUISubjectNode.Instance.SequentialState);
            m_Observer.Register(GUISubject.GUISubjectNode.Instance.EnableAOTFline);
            m_Observer.Register(GUISubject.GUISubjectNode.Instance.DisableAOTFline);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.LaserList.CountEntry);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.STEDDefinition.IsSTEDActive);

            foreach (HWServerConnection.ServerStateNode_Laser laser in HWServerConnection.ServerStateNode_Root.Instance.Confocal.LaserList)
            {
                m_Observer.Register(laser.Frequency);
                m_Observer.Register(laser.FrequencyList);
            }

            RegisterAllLasers();
		}

		/// <summary>
		/// Disposes the observer that feeds OnUpdateObserver, then hands on to the base panel's
		/// dispose.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( m_Observer != null ) 
				m_Observer.Dispose();

			if(disposing)
			{
				if(m_Observer != null)
				{ 
					m_Observer.Dispose();
					m_Observer = null;
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Rebuilds or updates the sliders when an observed entry has changed
		/// </summary>
		/// <param name="sender">The sender</param>
		/// <param name="e">The event arguments.</param>
		private void OnUpdateObserver(object sender, EventArgs e)
		{
            // A change in the laser count means the set of modules may differ. The whole row is
            // rebuilt, and the line entries are collected again for the new AOTF list.
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.LaserList.CountEntry))
			{
                CreateControls();
                RegisterAllLasers();
			}
			else
            {
                // With no count change, the helper checks whether any of the tracked wavelength or
                // color entries changed.
                m_ListEntryObserver.HasOneEntryChanged();
			}

            // The STED state gates the Z-donut, STED, multiphoton and OPO modules in
            // CreateAOTFSlider, so a change in it needs a full rebuild.
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.STEDDefinition.IsSTEDActive))
            {
                CreateControls();
            }

            // Enable and disable are checked separately, so both can act in one update. Enable
            // runs first and disable second, so a disabled wavelength stays off.
            if (m_Observer.HasEntryChanged(GUISubject.GUISubjectNode.Instance.EnableAOTFline))
            {
                EnableAOTFsliders();
            }

            if (m_Observer.HasEntryChanged(GUISubject.GUISubjectNode.Instance.DisableAOTFline))
            {
                // The entry's value is read as an int and used as the wavelength to match against
                // each visible slider.
                DisableAOTFslider((int)GUISubject.GUISubjectNode.Instance.DisableAOTFline.Get());
            }
		}

        /// <summary>
        /// Collects two entries, the wavelength and the color, for every line of every AOTF. It
        /// passes them as one list to the helper, and the helper then tracks changes to exactly
        /// these entries. With no AOTFs the helper receives an empty list.
        /// </summary>
        private void RegisterAllLasers()
        {
            ArrayList entrylist = new ArrayList();

            foreach (HWServerConnection.ServerStateNode_AOTF aotf in HWServerConnection.ServerStateNode_Root.Instance.Confocal.AOTFList)
            { 
                string lightsourceType = (string)aotf.AOTFType.Get();
                BRABETIX.EAotfQualifier qualifier = (BRABETIX.EAotfQualifier)(int)aotf.AOTFeType.Get();

                //----------------------------------------------------------------------
                // get all passible lasers
                foreach (HWServerConnection.ServerStateNode_AOTFLaserLine line in aotf)
                {
                    entrylist.Add(line.WaveLength);
                    entrylist.Add(line.Color);
                }
                //----------------------------------------------------------------------
            }
            m_ListEntryObserver.UpdateEntryList(entrylist);
        }

        protected void InitControl()
        {
            this.Name = "ModuleAOTF";
        }

        /// <summary>
        /// The order matters. The old modules must be gone before new ones are built, and the
        /// layout can only be worked out once the build has filled m_AvailableModules.
        /// </summary>
        protected void CreateControls()
        {
            ClearRessources();
            CreateAOTFSlider();

            CheckPanelSize();
        }

        private void CheckLasers()
        {

        }

        /// <summary>
        /// free ressources, if the laser list changed
        /// </summary>
        private void ClearRessources()
        {
            // Every module is disposed and its field set to null. CreateAOTFSlider creates a
            // module only where the field is null, so a field left set would carry an old module
            // into the next pass. Disposing a WinForms control also takes it out of its parent's
            // Controls, which raises ControlRemoved here.
            if (this.m_Module405UV != null)
            {
                this.m_Module405UV.Dispose();
                this.m_Module405UV = null;
            }
            if (this.m_ModuleUV != null)
            {
                this.m_ModuleUV.Dispose();
                this.m_ModuleUV = null;
            }
            if (this.m_ModuleChaserUV != null)
            {
                this.m_ModuleChaserUV.Dispose();
                this.m_ModuleChaserUV = null;
            }
            if (this.m_ModuleChaserVisible != null)
            {
                this.m_ModuleChaserVisible.Dispose();
                this.m_ModuleChaserVisible = null;
            }
            if (this.m_ModuleVisible != null)
            {
                this.m_ModuleVisible.Dispose();
                this.m_ModuleVisible = null;
            }
            if (this.m_ModuleMP != null)
            {
                this.m_ModuleMP.Dispose();
                this.m_ModuleMP = null;
            }
            if (this.m_ModuleMP2 != null)
            {
                this.m_ModuleMP2.Dispose();
                this.m_ModuleMP2 = null;
            }
            if (this.m_ModuleSTED != null)
            {
                this.m_ModuleSTED.Dispose();
                this.m_ModuleSTED = null;
            }
            if (this.m_ModuleSTED1 != null)
            {
                this.m_ModuleSTED1.Dispose();
                this.m_ModuleSTED1 = null;
            }
            if (this.m_ModuleSTED2 != null)
            {
                this.m_ModuleSTED2.Dispose();
                this.m_ModuleSTED2 = null;
            }
            if (this.m_ModuleSTED3 != null)
            {
                this.m_ModuleSTED3.Dispose();
                this.m_ModuleSTED3 = null;
            }
            if (this.m_ModuleSTED4 != null)
            {
                this.m_ModuleSTED4.Dispose();
                this.m_ModuleSTED4 = null;
            }
            if (this.m_Module635 != null)
            {
                this.m_Module635.Dispose();
                this.m_Module635 = null;
            }
            if (this.m_ModuleCARS != null)
            {
                this.m_ModuleCARS.Dispose();
                this.m_ModuleCARS = null;
            }
            if (this.m_ModuleFSOPO != null)
            {
                this.m_ModuleFSOPO.Dispose();
                this.m_ModuleFSOPO = null;
            }
            if (this.m_ModulePump != null)
            {
                this.m_ModulePump.Dispose();
                this.m_ModulePump = null;
            }
            if (this.m_ModuleStokes != null)
            {
                this.m_ModuleStokes.Dispose();
                this.m_ModuleStokes = null;
            }
            if (this.m_ModuleZDonut != null)
            {
                this.m_ModuleZDonut.Dispose();
                this.m_ModuleZDonut = null;
            }
        }

        /// <summary>
        /// When a rank is already taken, the first module stored under it stays. A later call with
        /// the same rank is ignored rather than throwing.
        /// </summary>
        private void AddModule(int sortKey, LMSControlPanel module)
        {
            if(!m_AvailableModules.ContainsKey(sortKey))
                m_AvailableModules.Add(sortKey, module);
        }

        /// <summary>
        /// Decides which modules exist from capability flags and the AOTF list, and creates them.
        /// Each module is added to Controls and to m_AvailableModules under its rank, and the
        /// sliders are gathered through SetAOTF. It then styles the corners and sets the panel
        /// height. Layout is suspended for the whole pass.
        /// </summary>
        private void CreateAOTFSlider()
        {
            // this is a clean of all containers
            base.SuspendLayout();

            // Both lists are cleared rather than replaced, so callers that hold the AOTFSlider
            // list see it emptied and refilled.
            m_AvailableModules.Clear();
            m_AOTFSliders.Clear();

            // A fixed 25 pixels that enters only the panel height at the end of this method.
            int nModuleWidth = 25;

            // STEDActive holds the CanDoSTED value and IsSTED holds the IsSTEDActive value.
            // STEDActive hides the multiphoton and OPO modules, while IsSTED enables the Z-donut
            // and STED modules.
            bool STEDActive = HWServerConnection.ServerStateNode_Root.Instance.Confocal.STEDDefinition.CanDoSTED.Value;
            bool IsSTED = HWServerConnection.ServerStateNode_Root.Instance.Confocal.STEDDefinition.IsSTEDActive.Value;

            bool CanDoBeamSplitterMP = HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.ExcitationBeamSplitterMP.CanDo.Value;

            // ShutterHelper reports, per light-source qualifier, whether a shutter is available.
            // Every light-source module below depends on one of these flags.
            bool CanDoMPLaser = ShutterHelper.CanDoShutter(BRABETIX.ELightSourceQualifier.LSQUAL_LASER_MP);
            bool CanDoMP2Laser = ShutterHelper.CanDoShutter(BRABETIX.ELightSourceQualifier.LSQUAL_LASER_MP2);
            bool CanDoOPO_FS = ShutterHelper.CanDoShutter(BRABETIX.ELightSourceQualifier.LSQUAL_LASER_FSOPO);

            bool CanDoLaser_UV = ShutterHelper.CanDoShutter(BRABETIX.ELightSourceQualifier.LSQUAL_LASER_UV);
            bool CanDoLaser_405 = ShutterHelper.CanDoShutter(BRABETIX.ELightSourceQualifier.LSQUAL_LASER_UVL);
            bool CanDoLaser_635 = ShutterHelper.CanDoShutter(BRABETIX.ELightSourceQualifier.eLightSourceQualifierC635AOTF);

            bool CanDoBeamSplitterUV = HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.ExcitationFilterUV.CanDo.Value;
            bool CanDoBeamSplitter405 = HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.ExcitationFilter405.CanDo.Value;

            bool CanDoAttenuationMP = HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.AttenuationMP.CanDo.Value;
            bool CanDoAttenuationMP2 = HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.AttenuationMP2.CanDo.Value;
            bool CanDoBeamSelection = HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.STEDBeamSelection.CanDo.Value;


            bool CanDoLaser_STED1 = ShutterHelper.CanDoShutter(BRABETIX.ELightSourceQualifier.LSQUAL_LASER_STED);
            bool CanDoLaser_STED2 = ShutterHelper.CanDoShutter(BRABETIX.ELightSourceQualifier.LSQUAL_LASER_STED_2);
            bool CanDoLaser_STED3 = ShutterHelper.CanDoShutter(BRABETIX.ELightSourceQualifier.LSQUAL_LASER_STED_3);
            bool CanDoLaser_STED4 = ShutterHelper.CanDoShutter(BRABETIX.ELightSourceQualifier.LSQUAL_LASER_STED_4);

            // Cleared here and not with the other lists above. The UV branch that follows is the
            // only place that fills it.
            m_FWSliders.Clear();

            // This branch builds the UV module from the filter capability alone. The AOTF loop
            // further down reuses the same module when a UV AOTF is found.
            if (CanDoBeamSplitterUV)
            {
                m_ModuleUV = new ModuleAOTF_UVLaser();
                m_ModuleUV.SliderHeight = m_nHeightOfSliderModule;
                this.Controls.Add(m_ModuleUV);
                this.AddModule((int)m_OrderList[MODULE_UV], m_ModuleUV);
                // Only the UV module's filter-wheel slider is published through FWSlider.
                m_FWSliders.Add(m_ModuleUV.Slider);
            }

            if (CanDoBeamSplitter405)
            {
                m_Module405UV = new ModuleAOTF_UV405Laser();
                m_Module405UV.SliderHeight = m_nHeightOfSliderModule;
                this.Controls.Add(m_Module405UV);
                this.AddModule((int)m_OrderList[MODULE_UV_405], m_Module405UV);
            }

            if (CanDoLaser_635)
            {
                m_Module635 = new ModuleAOTF_635Laser();
                m_Module635.SliderHeight = m_nHeightOfSliderModule;
                this.Controls.Add(m_Module635);
                this.AddModule((int)m_OrderList[MODULE_LASER_635], m_Module635);
            }
			// The Z-donut module needs both beam selection and an active STED state. It is built
			// from the STEDBeamSelection node.
			if(CanDoBeamSelection)
			{ 
				if(IsSTED)
				{ 
					m_ModuleZDonut = new ModuleZDonut(HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.STEDBeamSelection);
					m_ModuleZDonut.SliderHeight = m_nHeightOfSliderModule;
					this.Controls.Add(m_ModuleZDonut);
					this.AddModule((int)m_OrderList[MODULE_ZDONUT], m_ModuleZDonut);
				}
			}

            // The multiphoton module needs a shutter, either a beam splitter or attenuation, and
            // CanDoSTED to be false.
            if (CanDoMPLaser)
            {
                if (CanDoBeamSplitterMP || CanDoAttenuationMP)
                {
                    if (!STEDActive)
                    {
                        m_ModuleMP = new ModuleAOTF_MPLaser();
                        m_ModuleMP.SliderHeight = m_nHeightOfSliderModule;

                        // With attenuation available, the module is shown even if its own laser
                        // check fails, and it gets an attenuation slider. Without attenuation,
                        // CheckLasers must pass, and the module gets a filter-wheel slider.
                        if (m_ModuleMP.CheckLasers() || CanDoAttenuationMP)
                        {
                            if (CanDoAttenuationMP)
                            {
                                m_ModuleMP.CreateAttenuationSlider();
                            }
                            else
                            {
                                m_ModuleMP.CreateFilterWheelSlider();
                            }

                            this.Controls.Add(m_ModuleMP);
                            this.AddModule((int)m_OrderList[MODULE_MP], m_ModuleMP);
                        }
                    }
                }
            }

            if (CanDoMP2Laser)
            {
                if (CanDoBeamSplitterMP || CanDoAttenuationMP2)
                {
                    if (!STEDActive)
                    {
                        m_ModuleMP2 = new ModuleAOTF_MP2Laser();
                        m_ModuleMP2.SliderHeight = m_nHeightOfSliderModule;

                        if (m_ModuleMP2.CheckLasers() || CanDoAttenuationMP2)
                        {
                            if (CanDoAttenuationMP2)
                            {
                                m_ModuleMP2.CreateAttenuationSlider();
                            }
                            else
                            {
                                m_ModuleMP2.CreateFilterWheelSlider();
                            }

                            this.Controls.Add(m_ModuleMP2);
                            this.AddModule((int)m_OrderList[MODULE_MP2], m_ModuleMP2);
                        }
                    }
                }
            }

            // The OPO module follows the same pattern as the multiphoton modules. It uses the
            // second attenuation flag, CanDoAttenuationMP2.
            if (CanDoOPO_FS)
            {
                if (CanDoBeamSplitterMP || CanDoAttenuationMP2)
                {
                    if (!STEDActive)
                    {
                        m_ModuleFSOPO = new ModuleAOTFFSOPO();
                        m_ModuleFSOPO.SliderHeight = m_nHeightOfSliderModule;

                        if (m_ModuleFSOPO.CheckLasers() || CanDoAttenuationMP2)
                        {
                            if (CanDoAttenuationMP2)
                            {
                                m_ModuleFSOPO.CreateAttenuationSlider();
                            }
                            else
                            {
                                m_ModuleFSOPO.CreateFilterWheelSlider();
                            }
                            this.Controls.Add(m_ModuleFSOPO);
                            this.AddModule((int)m_OrderList[MODULE_FSOPO], m_ModuleFSOPO);
                        }
                    }
                }
            }

            // Each AOTF is matched by its qualifier to one module kind. AOTFs sharing a qualifier
            // feed the same module, because the module is created only on the first match.
            foreach (HWServerConnection.ServerStateNode_AOTF aotf in HWServerConnection.ServerStateNode_Root.Instance.Confocal.AOTFList)
            {
                string lightsourceType = (string)aotf.AOTFType.Get();
                BRABETIX.EAotfQualifier qualifier = (BRABETIX.EAotfQualifier)(int)aotf.AOTFeType.Get();
                BRABETIX.ESTEDModeFlag stedflag = (BRABETIX.ESTEDModeFlag)(int)aotf.STEDModeFlag.Get();
                // The index passed to SetAOTF is always 0 here.
                int index = 0;

                if (qualifier == BRABETIX.EAotfQualifier.eChaserUV)
                {
                    // The module is created and registered once per pass. Every matching AOTF then
                    // adds its sliders to m_AOTFSliders through the ref argument.
                    if (m_ModuleChaserUV == null)
                    {
                        m_ModuleChaserUV = new ModuleAOTF_ChaserUV();
                        m_ModuleChaserUV.SliderHeight = m_nHeightOfSliderModule;
                        this.AddModule((int)m_OrderList[MODULE_CHASER_UV], m_ModuleChaserUV);
                        this.Controls.Add(m_ModuleChaserUV);
                    }
                    m_ModuleChaserUV.SetAOTF(aotf, index, ref m_AOTFSliders);
                }
                if (qualifier == BRABETIX.EAotfQualifier.eChaserVisible)
                {
                    if (m_ModuleChaserVisible == null)
                    {
                        m_ModuleChaserVisible = new ModuleAOTF_ChaserVisible();
                        m_ModuleChaserVisible.SliderHeight = m_nHeightOfSliderModule;
                        this.AddModule((int)m_OrderList[MODULE_CHASER_VISIBLE], m_ModuleChaserVisible);
                        this.Controls.Add(m_ModuleChaserVisible);
                    }
                    m_ModuleChaserVisible.SetAOTF(aotf, index, ref m_AOTFSliders);
                }
                // An MP AOTF is skipped when CanDoSTED is true. If the capability branch above
                // already created m_ModuleMP, this branch reuses it and does not create a new one.
                if (qualifier == BRABETIX.EAotfQualifier.eMP && !STEDActive)
                {
                    if (this.m_ModuleMP == null)
                    {
                        this.m_ModuleMP = new ModuleAOTF_MPLaser();
                        this.m_ModuleMP.SliderHeight = m_nHeightOfSliderModule;
                        this.AddModule((int)m_OrderList[MODULE_MP], this.m_ModuleMP);
                        this.Controls.Add(this.m_ModuleMP);
                    }
                    this.m_ModuleMP.SetAOTF(aotf, index, ref m_AOTFSliders);
                }
                // Unlike the MP branch, the MP2 branch has no STED condition. A module left over
                // from the capability branch above is reused here.
                if (qualifier == BRABETIX.EAotfQualifier.eMP2)
                {
                    if (this.m_ModuleMP2 == null)
                    {
                        this.m_ModuleMP2 = new ModuleAOTF_MP2Laser();
                        this.m_ModuleMP2.SliderHeight = m_nHeightOfSliderModule;
                        this.AddModule((int)m_OrderList[MODULE_MP2], this.m_ModuleMP2);
                        this.Controls.Add(this.m_ModuleMP2);
                    }
                    this.m_ModuleMP2.SetAOTF(aotf, index, ref m_AOTFSliders);
                }
                // This qualifier needs both the multiphoton shutter and an active STED state. It
                // fills the MODULE_STED rank.
                if (qualifier == BRABETIX.EAotfQualifier.AOTFQUAL_LASER_STED)
                {
                    if (CanDoMPLaser)
                    {
                        if (IsSTED)
                        {
                            if (this.m_ModuleSTED == null)
                            {
                                // A ModuleAOTF_STEDMP is stored in the ModuleAOTF_STED field, so
                                // the layout handles it like the other STED modules.
                                this.m_ModuleSTED = new ModuleAOTF_STEDMP((BRABETIX.ELightSourceQualifier)aotf.LightSourceQualifier.Get());
                                this.m_ModuleSTED.SliderHeight = m_nHeightOfSliderModule;
                                this.AddModule((int)m_OrderList[MODULE_STED], m_ModuleSTED);
                                this.Controls.Add(this.m_ModuleSTED);
                            }
                            this.m_ModuleSTED.SetAOTF(aotf, index, ref m_AOTFSliders);
                        }
                    }
                }
                if (qualifier == BRABETIX.EAotfQualifier.EAQ_STED0)
                {
                    if (CanDoLaser_STED1)
                    {
                        // A STED AOTF shows when STED is active, or when its mode flag is anything
                        // other than XYZ. For example, with STED inactive an XYZ-flagged line
                        // stays hidden, while a line with another flag is shown. STED0 to STED3
                        // fill the STED1 to STED4 ranks.
                        if (IsSTED || stedflag != BRABETIX.ESTEDModeFlag.STEDMODEFLAG_XYZ)
                        {
                            if (this.m_ModuleSTED1 == null)
                            {
                                this.m_ModuleSTED1 = new ModuleAOTF_STED((BRABETIX.ELightSourceQualifier)aotf.LightSourceQualifier.Get());
                                this.m_ModuleSTED1.SliderHeight = m_nHeightOfSliderModule;
                                this.AddModule((int)m_OrderList[MODULE_STED1], m_ModuleSTED1);
                                this.Controls.Add(this.m_ModuleSTED1);
                            }
                            this.m_ModuleSTED1.SetAOTF(aotf, index, ref m_AOTFSliders);
                        }
                    }
                }
                if (qualifier == BRABETIX.EAotfQualifier.EAQ_STED1)
                {
                    if (CanDoLaser_STED2)
                    {
                        if (IsSTED || stedflag != BRABETIX.ESTEDModeFlag.STEDMODEFLAG_XYZ)
                        {
                            if (this.m_ModuleSTED2 == null)
                            {
                                this.m_ModuleSTED2 = new ModuleAOTF_STED((BRABETIX.ELightSourceQualifier)aotf.LightSourceQualifier.Get());
                                this.m_ModuleSTED2.SliderHeight = m_nHeightOfSliderModule;
                                this.AddModule((int)m_OrderList[MODULE_STED2], m_ModuleSTED2);
                                this.Controls.Add(this.m_ModuleSTED2);
                            }
                            this.m_ModuleSTED2.SetAOTF(aotf, index, ref m_AOTFSliders);
                        }
                    }
                }
                if (qualifier == BRABETIX.EAotfQualifier.EAQ_STED2)
                {
                    if (CanDoLaser_STED3)
                    {
                        if (IsSTED || stedflag != BRABETIX.ESTEDModeFlag.STEDMODEFLAG_XYZ)
                        {
                            if (this.m_ModuleSTED3 == null)
                            {
                                this.m_ModuleSTED3 = new ModuleAOTF_STED((BRABETIX.ELightSourceQualifier)aotf.LightSourceQualifier.Get());
                                this.m_ModuleSTED3.SliderHeight = m_nHeightOfSliderModule;
                                this.AddModule((int)m_OrderList[MODULE_STED3], m_ModuleSTED3);
                                this.Controls.Add(this.m_ModuleSTED3);
                            }
                            m_ModuleSTED3.SetAOTF(aotf, index, ref m_AOTFSliders);
                        }
                    }
                }
                if (qualifier == BRABETIX.EAotfQualifier.EAQ_STED3)
                {
                    if (CanDoLaser_STED4)
                    {
                        if (IsSTED || stedflag != BRABETIX.ESTEDModeFlag.STEDMODEFLAG_XYZ)
                        {
                            if (this.m_ModuleSTED4 == null)
                            {
                                this.m_ModuleSTED4 = new ModuleAOTF_STED((BRABETIX.ELightSourceQualifier)aotf.LightSourceQualifier.Get());
                                this.m_ModuleSTED4.SliderHeight = m_nHeightOfSliderModule;
                                this.AddModule((int)m_OrderList[MODULE_STED4], m_ModuleSTED4);
                                this.Controls.Add(this.m_ModuleSTED4);
                            }
                            this.m_ModuleSTED4.SetAOTF(aotf, index, ref m_AOTFSliders);
                        }
                    }
                }
                if (qualifier == BRABETIX.EAotfQualifier.eVisible)
                {
                    if (this.m_ModuleVisible == null)
                    {
                        this.m_ModuleVisible = new ModuleAOTF_VisibleLaser();
                        this.m_ModuleVisible.SliderHeight = m_nHeightOfSliderModule;
                        this.AddModule((int)m_OrderList[MODULE_VISIBLE], m_ModuleVisible);
                        this.Controls.Add(this.m_ModuleVisible);
                    }
                    this.m_ModuleVisible.SetAOTF(aotf, index, ref m_AOTFSliders);
                }
                // A UV AOTF needs the UV shutter. It reuses the module made by the UV filter
                // branch, and that module's rank is already taken, so AddModule would ignore a
                // second entry.
                if (qualifier == BRABETIX.EAotfQualifier.eUV)
                {
                    if (CanDoLaser_UV)
                    {
                        if (this.m_ModuleUV == null)
                        {
                            this.m_ModuleUV = new ModuleAOTF_UVLaser();
                            this.m_ModuleUV.SliderHeight = m_nHeightOfSliderModule;
                            this.AddModule((int)m_OrderList[MODULE_UV], this.m_ModuleUV);
                            this.Controls.Add(this.m_ModuleUV);
                        }
                        this.m_ModuleUV.SetAOTF(aotf, index, ref m_AOTFSliders);
                    }
                }
                if (qualifier == BRABETIX.EAotfQualifier.AOTFQUAL_CARS)
                {
                    if (this.m_ModuleCARS == null)
                    {
                        this.m_ModuleCARS = new ModuleAOTFCARS((BRABETIX.ELightSourceQualifier)aotf.LightSourceQualifier.Get());
                        this.m_ModuleCARS.SliderHeight = m_nHeightOfSliderModule;
                        this.AddModule((int)m_OrderList[MODULE_CARS], m_ModuleCARS);
                        this.Controls.Add(this.m_ModuleCARS);
                    }
                    this.m_ModuleCARS.SetAOTF(aotf, index, ref m_AOTFSliders);
                }
                // The delay qualifier feeds the same OPO module that the capability branch may
                // already have created.
                if (qualifier == BRABETIX.EAotfQualifier.AOTFQUAL_FS_DELAY)
                {
                    if (this.m_ModuleFSOPO == null)
                    {
                        this.m_ModuleFSOPO = new ModuleAOTFFSOPO();
                        this.m_ModuleFSOPO.SliderHeight = m_nHeightOfSliderModule;
                        this.AddModule((int)m_OrderList[MODULE_FSOPO], m_ModuleFSOPO);
                        this.Controls.Add(this.m_ModuleFSOPO);
                    }
                    this.m_ModuleFSOPO.SetAOTF(aotf, index, ref m_AOTFSliders);
                }
                // The pump and the Stokes line each get their own instance of the CARS module
                // class, under their own ranks 13 and 14.
                if (qualifier == BRABETIX.EAotfQualifier.AOTFQUAL_FS_PUMP)
                {
                    if (this.m_ModulePump == null)
                    {
                        this.m_ModulePump = new ModuleAOTFCARS((BRABETIX.ELightSourceQualifier)aotf.LightSourceQualifier.Get());
                        this.m_ModulePump.SliderHeight = m_nHeightOfSliderModule;
                        this.AddModule((int)m_OrderList[MODULE_PUMP], m_ModulePump);
                        this.Controls.Add(this.m_ModulePump);
                    }
                    this.m_ModulePump.SetAOTF(aotf, index, ref m_AOTFSliders);
                }
                if (qualifier == BRABETIX.EAotfQualifier.AOTFQUAL_FS_STOKES)
                {
                    if (this.m_ModuleStokes == null)
                    {
                        this.m_ModuleStokes = new ModuleAOTFCARS((BRABETIX.ELightSourceQualifier)aotf.LightSourceQualifier.Get());
                        this.m_ModuleStokes.SliderHeight = m_nHeightOfSliderModule;
                        this.AddModule((int)m_OrderList[MODULE_STOKES], m_ModuleStokes);
                        this.Controls.Add(this.m_ModuleStokes);
                    }
                    this.m_ModuleStokes.SetAOTF(aotf, index, ref m_AOTFSliders);
                }
            }

            // Corners follow the sorted order. A single module gets all corners rounded. With
            // three modules the styles are Left, None and Right.
            LMSControlPanel module;
            for (int i = 0; i < m_AvailableModules.Keys.Count; i++)
            {
                module = (LMSControlPanel)m_AvailableModules.GetByIndex(i);

                if (m_AvailableModules.Keys.Count == 1)
                    module.CornerType = RoundedCorner.All;
                else if (i == 0)
                    module.CornerType = RoundedCorner.Left;
                else if (i == m_AvailableModules.Keys.Count - 1)
                    module.CornerType = RoundedCorner.Right;
                else
                    module.CornerType = RoundedCorner.None;
            }
            // The height comes from SliderHeight, so a height changed since the modules were built
            // still resizes the panel. With 170 it is 25 + 170 + 35 = 230.
            base.Height = nModuleWidth + this.SliderHeight + m_SpaceAOTFPanelBottom;

            base.ResumeLayout();
        }
        
        /// <summary>
        /// Places the modules in rank order at y = 0 with a 5-pixel gap between them. It then
        /// passes the last module and the next free x position on for the panel width. For example,
        /// with widths 100 and 80, the modules sit at 0 and 105, and PosX ends at 190.
        /// </summary>
        private void CheckPanelSize()
        {
            int PosX = 0;
            LMSControlPanel module = null;
            for (int i = 0; i < m_AvailableModules.Keys.Count; i++)
            {
                module = (LMSControlPanel)m_AvailableModules.GetByIndex(i);
                if (module != null)
                {
                    module.Location = new Point(PosX, 0);
                    // Observer modules resize themselves first, so Right reflects their final
                    // width before the next module is placed.
                    if (module is ModuleAOTFObserver)
                        (module as ModuleAOTFObserver).CheckSize();
                    // After the loop, module holds the rightmost module, or null when the row is
                    // empty.
                    PosX = module.Right;
                    PosX += 5;
                }
            }

            bool showWLLTab = ShutterHelper.CanDoShutter(BRABETIX.ELightSourceQualifier.LSQUAL_LASER_WLL);

            // The tab is attached to the rightmost module, which is why the last module from the
            // loop is passed on.
            AppendWLLSwitchTab(module, showWLLTab, PosX);
        }

        /// <summary>
        /// Sets the panel width and, when all three conditions hold, attaches the white-light tab:
        /// the tab is wanted, a module exists, and the white-light check passes.
        /// </summary>
        protected void AppendWLLSwitchTab(LMSControlPanel ParentPanel, bool WLL, int PosX)
        {
            try
            {
                if (WLL)
                    if (ParentPanel != null)
                        if (LaserNodeHelper.WhiteLightCheck())
                        {
                            // With the tab, the width is the trailing gap plus 15 pixels. In the
                            // example above, 190 + 15 = 205.
                            this.Width = PosX + 15;

                            // Only one tab exists at a time. The previous tab is disposed before a
                            // new one takes its place.
                            if (_VerticalTab != null)
                                _VerticalTab.Dispose();

                            _VerticalTab = new LASAF.Controls.VerticalTAB(ParentPanel);
                            return;
                        }

                // Without the tab, the trailing 5-pixel gap is taken off, so the width ends at the
                // rightmost module's right edge. In the example above, 190 - 5 = 185.
                this.Width = PosX - 5;
            }
            catch (Exception ex)
            {
                // Any exception is written to the debug trace and not rethrown. The width then
                // stays at whatever was set before the failure.
                DebugTracer trace = new DebugTracer();
                trace.Write(ex);
                trace.Trace();
            }
        }

		#region properties
		/// <summary>
		/// Returns the live list. Its contents change on every rebuild.
		/// </summary>
		public System.Collections.ArrayList AOTFSlider
		{
			get { return m_AOTFSliders; }
		}

        /// <summary>
        /// Returns the live list. It holds the UV filter-wheel slider when that slider exists, and
        /// nothing otherwise.
        /// </summary>
        public System.Collections.ArrayList FWSlider
        {
            get { return m_FWSliders; }
        }

		/// <summary>
		/// Setting this stores the value only. Existing modules keep their height until the next
		/// CreateControls.
		/// </summary>
		public int SliderHeight
		{
			get{return m_nHeightOfSliderModule;}
			set{m_nHeightOfSliderModule = value;}
		}
		#endregion

        /// <summary>
        /// Disables only visible-laser sliders whose wavelength equals the given value. Sliders of
        /// other qualifiers are never touched.
        /// </summary>
        private void DisableAOTFslider(int nWavelength)
        { 
            // Every item in m_AOTFSliders must be a ModuleAOTFSlider, or the foreach cast throws.
            foreach(ModuleAOTFSlider slider in m_AOTFSliders)
            {
                if (slider.Qualifier == BRABETIX.EAotfQualifier.eVisible)
                {
                    if(slider.Wavelength == nWavelength) 
                        slider.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Re-enables every visible-laser slider at once, not just one wavelength. Any wavelength
        /// disabled earlier comes back on as well.
        /// </summary>
        private void EnableAOTFsliders()
        {
            foreach (ModuleAOTFSlider slider in m_AOTFSliders)
            {
                if (slider.Qualifier == BRABETIX.EAotfQualifier.eVisible)
                {
                    slider.Enabled = true;
                }
            }
        }

	}
}
