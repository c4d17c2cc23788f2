/*
 * Base panel that shows one AOTF node from the hardware server state and keeps its controls in
 * step with it through a single observer. The constructors read the node's type name and
 * qualifiers, register the laser power states and the node array's entry count, call the virtual
 * hooks CheckLasers, CreateControls and SetShutterText that derived classes fill in, and then
 * apply the panel style. When the observer fires, a changed entry count re-registers the per-line
 * entries, and a changed laser power state recomputes each slider's Enabled flag from its
 * wavelength. Derived classes react afterwards in UpdateObserver. SetAOTF can later point the
 * panel at another node, and it disposes the current sliders.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.SubControls;
using VelmeTro.General;
using VelmeTro.GUI;
using SoftwarePatterns;
using CommonDataStructures;
using HWServerConnection;
using LASAF.GUI;
using LASLife.GUI;

using GUISubject.Helper;

namespace LASLife.Modules
{
	/// <summary>
    /// AOTF observer module.
	/// </summary>
	public class ModuleAOTFObserver : LMSControlPanel
	{
		public event EventHandler SizeInternallyChanged;
		internal class ComboBoxNodes
		{
			public ComboBoxNodes(object entryNode1, object entryNode2)
			{
				EntryNode1 = entryNode1;
				EntryNode2 = entryNode2;
			}

			public object EntryNode1;
			public object EntryNode2;
		}


		#region fields
		protected IObserver m_Observer;
		protected SubjectEntryListHelper m_ListEntryObserver;

		protected ServerStateNode_AOTF m_NodeAOTF;
		protected Hashtable m_AOTFNodeTable;
		/// <summary>
		/// Holds ModuleAOTFSlider instances: UpdateLaserLineList disposes and clears them, and the
		/// update handler sets Enabled on each one.
		/// </summary>
		protected ArrayList m_ModuleAOTFSliderList = new ArrayList();
		protected BRABETIX.EAotfQualifier m_eAOTFQualifier;
		protected BRABETIX.ELightSourceQualifier LightSourceQualifier;
		protected string m_AOTFTypeName = "";
		protected bool m_bHasShutter = true;
		protected int m_AOTFIndex;
		/// <summary>
		/// Set by SetAOTF to the list the caller passed by reference, so it is the same list object
		/// the caller holds.
		/// </summary>
		protected ArrayList m_OutLaserLineList;
		/// <summary>
		/// Default height of one slider module (170), read and written through SliderHeight.
		/// </summary>
		protected int m_nHeightOfSliderModule	= 170;
		#endregion
		
		public ArrayList AOTFSliderList
		{
			get { return m_ModuleAOTFSliderList;}
		}

		public BRABETIX.EAotfQualifier AOTFQualifier
		{
			get { return m_eAOTFQualifier;}
		}

		public string AOTFTypeName
		{
			get { return m_AOTFTypeName;}
		}

		public bool HasShutter
		{
			get { return m_bHasShutter; }
			set { m_bHasShutter = value; }
		}
		
		public int AOTFIndex
		{
			get { return m_AOTFIndex; }
			set { m_AOTFIndex = value; }
		}
		public int SliderHeight
		{
			get { return this.m_nHeightOfSliderModule; }
			set { this.m_nHeightOfSliderModule = value; }
		}

		protected int m_SpaceBottom = 10;
		protected int m_StartLeft = 5;
		protected int m_NextPos = 5;
		protected LMSStateInfoControl m_StateInfo_Shutter;
		protected LMSLinkLabel m_LLabelLaser;
		protected LMSLinkLabel m_LEpsLabelLaser;
		
		protected LMSComboBox m_ComboBoxMode;


		/// <summary>
		/// Constructor
		/// </summary>
		public ModuleAOTFObserver(HWServerConnection.ServerStateNode_AOTF NodeAotf)
		{
			// InitModule resets Text to an empty string at the end of the constructor.
			this.Text = this.ToString();
			
			m_NodeAOTF = NodeAotf;
			m_AOTFTypeName = (string)NodeAotf.AOTFType.Get();
			this.LightSourceQualifier = (BRABETIX.ELightSourceQualifier)NodeAotf.LightSourceQualifier.Get();
            m_eAOTFQualifier = (BRABETIX.EAotfQualifier)(int)NodeAotf.AOTFeType.Get();

			this.Name = this.GetType().ToString();

			// The observer is named after the runtime type, so each derived class gets an observer
			// under its own name.
			m_Observer = SubjectManager.CreateObserver(this.Name);
			m_Observer.UpdateEvent += new ObserverUpdateHandler(m_Observer_UpdateEvent);

			// observe only the number of child node array nots the entries, because they are dynamic entries!
			m_Observer.Register(((SubjectNodeArray)m_NodeAOTF).CountEntry);

			// Tracks the dynamic per-line entries through the same observer;
			// RegisterAOTFChildNodes gives it the current set.
			m_ListEntryObserver = new SubjectEntryListHelper(m_Observer);

			// register the power state of all lasers (for enabling/disabling the sliders
			RegisterLaserPowerState();
			// These hooks are virtual and run from the base constructor, so derived overrides
			// execute before the derived constructor body. CreateControls must run before
			// SetShutterText, which may use controls it creates.
			CheckLasers();
			CreateControls();
			RegisterAOTFChildNodes();
			this.SetShutterText();			

			InitModule();
		}
		/// <summary>
		/// Constructor
		/// </summary>
		public ModuleAOTFObserver(BRABETIX.ELightSourceQualifier LSQualifier)
		{			
			this.Name = this.GetType().ToString();

			m_Observer = SubjectManager.CreateObserver(this.Name);
			m_Observer.UpdateEvent += new ObserverUpdateHandler(m_Observer_UpdateEvent);

			m_ListEntryObserver = new SubjectEntryListHelper(m_Observer);

			this.LightSourceQualifier = LSQualifier;
			// register the power state of all lasers (for enabling/disabling the sliders
			RegisterLaserPowerState();
			CheckLasers();
			CreateControls();
			this.SetShutterText();

			InitModule();
		}

		/// <summary>
		/// default Constructor
		/// </summary>
		public ModuleAOTFObserver()
		{
			this.Name = this.GetType().ToString();

			m_Observer = SubjectManager.CreateObserver(this.Name);
			m_Observer.UpdateEvent += new ObserverUpdateHandler(m_Observer_UpdateEvent);

			m_ListEntryObserver = new SubjectEntryListHelper(m_Observer);
			
			// register the power state of all lasers (for enabling/disabling the sliders
			RegisterLaserPowerState();
			CheckLasers();
			
			CreateControls();
			this.SetShutterText();

			InitModule();
		}

		/// <summary>
		/// Binds the combo box to the current mode entry and the list of allowed modes, and uses
		/// GetModeName for the display text.
		/// </summary>
		protected void CreateModeCombo(ITSubjectEntry<int> LambdaExcitationMode, 
			ITSubjectEntryReadOnly<System.Array> LambdaExcitationModeList, 
			SoftwarePatterns.IObserver observer)
		{
			/////////////   Lambda Excitation Modes ComboBox   //////////////////////////////
			this.m_ComboBoxMode =
				new LMSComboBoxSTN(LambdaExcitationMode, LambdaExcitationModeList, 
				m_Observer, new LMSComboBoxSTN.SimpleDelegate(GetModeName));
			this.m_ComboBoxMode.Location= new Point(80, 9);
			this.m_ComboBoxMode.Width = 110;
			
			
			this.Controls.Add(this.m_ComboBoxMode);
		}
		
		/// <summary>
		/// Any value other than the three known excitation modes is shown as "Unknown".
		/// </summary>
		private string GetModeName(int eMode)
		{
			string name = "";
			switch (eMode)
			{
				case (int)BRABETIX.EExcitationLambdaModeType.eExcitationLambdaConstPercent:
					name = "Constant Percentage";
					break;
				case (int)BRABETIX.EExcitationLambdaModeType.eExcitationLambdaConstPower:
					name = "Constant Power";
					break;
				case (int)BRABETIX.EExcitationLambdaModeType.eExcitationLambdaConstPhotonCount:
					name = "Constant Photon";
					break;
				default:
					name = "Unknown";
					break;
			}
			return name;
		}

		/// <summary>
		/// register the power state of all lasers (for enabling/disabling the sliders
		/// </summary>
		private void RegisterLaserPowerState()
		{
			// The update handler walks this same laser list, so each registered PowerState is
			// later checked for changes.
			foreach (HWServerConnection.ServerStateNode_Laser node in HWServerConnection.ServerStateNode_Root.Instance.Confocal.LaserList)
			{
				m_Observer.Register(node.PowerState);
			}
		}

		/// <summary>
		/// The observer is disposed after the base class and then set to null, so a second Dispose
		/// call skips it.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose (disposing);
			if (m_Observer != null)
			{
				m_Observer.Dispose();
				m_Observer = null;
			}
		}

		/// <summary>
		/// For each laser line, the first child is read as the value node, and five entries are
		/// collected: intensity, checked, deactivated, wavelength and color. A node with three
		/// lines gives 15 entries. The whole set goes to the helper in one call, and nothing
		/// happens while no node is set.
		/// </summary>
		private void RegisterAOTFChildNodes()
		{
			ArrayList entryList = new ArrayList();

			if(m_NodeAOTF != null)
			{
				foreach (HWServerConnection.ServerStateNode_AOTFLaserLine line in m_NodeAOTF)
				{
					HWServerConnection.ServerStateNode_AOTFLaserLineValue valueNode =
						(HWServerConnection.ServerStateNode_AOTFLaserLineValue)line[0];
					entryList.Add(valueNode.Intensity);
					entryList.Add(line.IsLineChecked);
					entryList.Add(line.IsLineDeactivated);
					entryList.Add(line.WaveLength);
					entryList.Add(line.Color);
				}
				m_ListEntryObserver.UpdateEntryList(entryList);
			}
		}
		
		/// <summary>
		/// A changed entry count means lines were added or removed, so the entries are collected
		/// again. Otherwise the helper checks the existing entries. UpdateObserver runs on every
		/// update, whatever changed.
		/// </summary>
		private void m_Observer_UpdateEvent(object source, EventArgs e)
		{
			if (m_NodeAOTF != null)
			{
				if(m_Observer.HasEntryChanged(((SubjectNodeArray)m_NodeAOTF).CountEntry))
				{
					this.RegisterAOTFChildNodes();
				}
				else
				{
					m_ListEntryObserver.HasOneEntryChanged();
				}
			}
			// Every laser whose power state changed triggers a full pass over all sliders, so two
			// changed lasers run the pass twice.
			foreach(HWServerConnection.ServerStateNode_Laser node in HWServerConnection.ServerStateNode_Root.Instance.Confocal.LaserList)
			{
				if (m_Observer.HasEntryChanged(node.PowerState))
				{
					foreach (ModuleAOTFSlider sliderModule in m_ModuleAOTFSliderList)
					{
						sliderModule.Enabled = this.LaserLineEnabled(sliderModule.Wavelength);
					}
				}
			}
			UpdateObserver(source, e);
		}

		private void InitModule()
		{
			this.Anchor = AnchorStyles.Top|AnchorStyles.Left;
			this.CaptionLine = false;
			this.CornerType = RoundedCorner.AllCorners;
			this.Font = FontHelper.GetUnivers57Font(8.0f, FontStyle.Regular);
			this.PanelState = ControlPanelState.Normal;
			this.PanelStyle = ControlPanelStyle.GroupBox_NoHeader;
			this.Text = "";
		}

		protected virtual void CreateControls()
		{
		}

		/// <summary>
		/// use it in derived classes!
		/// </summary>
		protected virtual void UpdateObserver(object source, EventArgs e) 
		{
		}


		#region AOTF

		/// <summary>
		/// Return of nodes as IList if they are connected on a LineSelector (nodes of lasers)
		/// </summary>
		/// <param name="eAotfQualifier"></param>
		/// <returns></returns>
		protected IList GetLaserNodes(BRABETIX.EAotfQualifier eAotfQualifier)
		{
			return LaserNodeHelper.GetLaserNodes(eAotfQualifier);
		}

		protected bool LaserLineEnabled(int WaveLen)
		{
			return LaserNodeHelper.LaserLineEnabled(WaveLen, LightSourceQualifier);
			
		}
		#endregion

		/// <summary>
		/// Default hooks: CheckLasers returns false and CheckSize returns an empty size.
		/// </summary>
		public virtual bool CheckLasers() { return false;}
		public virtual Size CheckSize() { return new Size(0,0);}

		/// <summary>
		/// SetAOTF registers the new node's count entry, re-reads its type and qualifier, and
		/// collects its line entries. The shutter text is only refreshed when a shutter control
		/// exists.
		/// </summary>
		public virtual void SetAOTF(HWServerConnection.ServerStateNode_AOTF NodeAotf, int nAOTFIndex, ref ArrayList LaserLineList)
		{
			this.m_OutLaserLineList = LaserLineList;
			m_NodeAOTF = NodeAotf;
			m_Observer.Register(((SubjectNodeArray)m_NodeAOTF).CountEntry);
			m_AOTFIndex = nAOTFIndex;
			m_AOTFTypeName = (string)NodeAotf.AOTFType.Get();
			m_eAOTFQualifier = (BRABETIX.EAotfQualifier)(int)NodeAotf.AOTFeType.Get();
            
			this.RegisterAOTFChildNodes();
			UpdateLaserLineList();
			if(m_StateInfo_Shutter != null)
				this.SetShutterText();
		}

		/// <summary>
		/// Disposes each non-null slider and empties the list. Overrides decide what replaces them.
		/// </summary>
		protected virtual void UpdateLaserLineList()
		{
			if (m_ModuleAOTFSliderList != null)
			{
				for (int i = 0; i < m_ModuleAOTFSliderList.Count; i++)
				{
					ModuleAOTFSlider LaserLine = (ModuleAOTFSlider)m_ModuleAOTFSliderList[i];
					if (LaserLine != null)
						LaserLine.Dispose();
					
				}
				m_ModuleAOTFSliderList.Clear();
			}
		}

		protected virtual void RelocateControls()
		{
		}

		/// <summary>
		/// Controls are moved only after the base resize has applied the new size.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			this.RelocateControls();
		}

		/// <summary>
		/// Raises SizeInternallyChanged; with no subscribers nothing happens.
		/// </summary>
		protected void OnSizeChanged()
		{
			if(SizeInternallyChanged != null)
				SizeInternallyChanged(this, new System.EventArgs());
		}

		protected virtual void SetShutterText()
		{
		}




	}

}
