/*
 * Lets the user choose between automatic (strong or weak) and manual dye separation and keeps two
 * shared filter parameter sets in step with the panel. The constructor stores four subject
 * entries, registers them with one observer, builds the controls and pushes an initial dye count.
 * User actions write into the entries and call SubjectManager.Update. Changes coming back through
 * the observer refresh the controls. Manual mode keeps an intensity matrix sized dyes × channels,
 * resized with identity defaults whenever the dye count changes or the matrix editor is opened.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using ImageProcessing;
using LASLife.Forms;
using VelmeTro.General;
using VelmeTro.GUI;
using ResLibrary;
using SoftwarePatterns;

namespace LASLife.Modules
{
	/// <summary>
	/// Summary description for Module_DyeSepAutomatic.
	/// </summary> 
	public class ModuleDyeSepAutoSettings : LMSControlPanel
	{
		/// <summary>
		/// Only the starting value of m_MaxDyes; the constructor replaces it with the acquired
		/// channel count before any control is shown.
		/// </summary>
		const int DEFAULT_DYES = 2;				// default number of dyes

		private RALVONOFrameLabel lmsFrameLabelMethod;
		private LMSRadioButton lmsRadioButtonStrong;
		private LMSRadioButton lmsRadioButtonWeak;
		private LMSRadioButton lmsRadioButtonManual;

		private LMSNumericUpDown lmsNumericUpDownDyes;
		private LMSLabel lmsLabelDyes;

		/// <summary>
		/// Side panel that carries the rescale option and the edit-matrix command; it is created in
		/// the constructor before InitControl because InitControl positions it and adds it to this
		/// panel.
		/// </summary>
		private ModuleDyeSepFunctions m_FunctionControl;
		protected System.Drawing.Bitmap m_Bitmap_Chain;
		
		/// <summary>
		/// Observer for parameter controls
		/// </summary>
		protected IObserver m_Observer;
		/// <summary>
		/// Subject entries for parameters
		/// </summary>
		protected ITSubjectEntry<AutoDyeSeparationFilter.ParameterSet> m_EntryDyeSepFilterParams;
		protected ITSubjectEntry<ManualDyeSeparationFilter.ParameterSet> m_EntryManualFilterParams;
		/// <summary> subject entry for wether settings are in Manual or Auto mode </summary>
		protected ITSubjectEntry<bool> m_EntryManualMode;
		///	<summary> Used to limit the dyes to the number of channels. The TrackLayout 
		///             adapts its display, when acquisition changes the channels selected. </summary> 
		protected ITSubjectEntry<int> m_EntryMaxChannels;

		/// <summary>
		/// Observer for changes in OEM file buttons
		/// </summary>
		protected IObserver m_ObserverChangeButtons;

		/// <summary>
		/// Dimensions of the manual intensity matrix: m_NumDyes rows by m_NumChannels columns.
		/// </summary>
		private short m_NumChannels, m_NumDyes;			// number of channels and dyes
		/// <summary>
		/// Upper limit for the dye spinner, taken from the max-channels entry so that there are
		/// never more dyes than channels.
		/// </summary>
		private int m_MaxDyes = DEFAULT_DYES;
		private bool m_Rescale;
		/// <summary>
		/// When true, UpdateControls leaves the controls untouched, and manual-parameter changes
		/// from the observer are taken into the local sizes.
		/// </summary>
		private bool m_ManualMode;

		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="DyeSepParameterSet"> Parameterset for filter.</param>
		/// <param name="ManualParamSet">Parameterset for manual filter</param>
		/// <param name="ManualMode">entry with boolean, determines if manual or auto mode checked</param>
		/// <param name="MaxChannels">currently acquired number of channels [3..12], has defined default</param>
		public ModuleDyeSepAutoSettings(	ITSubjectEntry<AutoDyeSeparationFilter.ParameterSet> DyeSepParameterSet,
										ITSubjectEntry<ManualDyeSeparationFilter.ParameterSet> ManualParamSet,
										ITSubjectEntry<bool> ManualMode,ITSubjectEntry<int> MaxChannels)
		{
			LinkHelp("DLG_process_automatic_dye_separation.html");

			// save references
			m_EntryDyeSepFilterParams		= DyeSepParameterSet;
			m_EntryManualFilterParams		= ManualParamSet;
			m_EntryManualMode				= ManualMode;
			m_EntryMaxChannels				= MaxChannels;

			// Reads the entry directly, so the DEFAULT_DYES initializer never reaches the
			// controls.
			m_MaxDyes = m_EntryMaxChannels.Get();

			AutoDyeSeparationFilter.ParameterSet ds_params = m_EntryDyeSepFilterParams.Get();
			m_Rescale = ds_params.RescaleIntensityPerChannel;

			// register function panel control
			m_FunctionControl = new ModuleDyeSepFunctions(m_Rescale, false);

			// declare an observer
			m_Observer = SubjectManager.CreateObserver("ModuleDyeSepAuto");

			// attach event and register entries
			m_Observer.UpdateEvent +=	new ObserverUpdateHandler(OnUpdateObserver);
			// All four entries are registered, so any of them changing raises OnUpdateObserver,
			// which then checks them one by one with HasEntryChanged.
			m_Observer.Register(m_EntryDyeSepFilterParams);
			m_Observer.Register(m_EntryManualFilterParams);
			m_Observer.Register(m_EntryManualMode);
			m_Observer.Register(m_EntryMaxChannels);

			// Must run before the controls are used below; it creates every control that the
			// following lines configure.
			InitControl();

			// initialize the control settings
			Int32 maxChannels = m_EntryMaxChannels.Get();		// gets acquired channels 
			// Replaces the placeholder maximum of 100 set in InitControl with the acquired channel
			// count.
			lmsNumericUpDownDyes.Maximum = maxChannels;

			lmsFrameLabelMethod.Text		= ResObj.Instance.GetString("ID_Module_DyeSepUserDef_Method");
			lmsRadioButtonStrong.Text		= ResObj.Instance.GetString("ID_Module_DyeSepUserDef_Strong");
			lmsRadioButtonWeak.Text			= ResObj.Instance.GetString("ID_Module_DyeSepUserDef_Weak");
			lmsRadioButtonManual.Text		= ResObj.Instance.GetString("ID_Module_DyeSepUserDef_Manual");
			lmsLabelDyes.Text				= ResObj.Instance.GetString("ID_Module_DyeSepUserDef_Dyes");

			// The side panel's edit command is routed to the same handler as the Manual radio
			// button, so both switch the shared mode entry to manual.
			m_FunctionControl.EditEvent += new ModuleDyeSepFunctions.RescaleEventHandler(OnManualChanged);
			m_FunctionControl.RescaleEvent +=new ModuleDyeSepFunctions.RescaleEventHandler(m_FunctionControl_RescaleEvent);

			// update controls
			m_NumChannels = (short) maxChannels;
			// The dye count starts equal to the channel count, e.g. 4 acquired channels give a 4 ×
			// 4 matrix and a spinner value of 4.
			m_NumDyes = m_NumChannels;
			UpdateControls();
			// Called directly rather than through the spinner event, so the initial dye count is
			// written into both parameter sets and the manual matrix gets resized, even if the
			// spinner value did not change.
			NumericUpDownDye_ValueChanged(this,null);
		}
		
		/// <summary>
		/// Initialize all the components
		/// </summary>
		protected void InitControl()
		{
			this.lmsFrameLabelMethod		= new RALVONOFrameLabel();
			this.lmsRadioButtonManual		= new LMSRadioButton();
			this.lmsRadioButtonWeak			= new LMSRadioButton();
			this.lmsRadioButtonStrong		= new LMSRadioButton();
			
			this.lmsNumericUpDownDyes		= new LMSNumericUpDown();
			this.lmsLabelDyes				= new LMSLabel();
			// Layout of the frame and of the panel is suspended while children are added and
			// resumed at the end of this method.
			lmsFrameLabelMethod.SuspendLayout();

			// Fixed panel size; the child locations below are absolute pixel positions inside it.
			this.Size = new System.Drawing.Size(500, 190);
			this.Text			= ResObj.Instance.GetString("ID_Process_DyeSep_Auto");
			this.Name			= "ModuleDyeSepAuto";
			this.PanelState		= ControlPanelState.Settings;
			this.PanelStyle		= ControlPanelStyle.ThreeD;

			m_Bitmap_Chain				= ResObj.Instance.GetBitmap("ID_Bitmap_Chain");

			SuspendLayout();

			// 
			// lmsFrameLabelMethod
			// 
			lmsFrameLabelMethod.Controls.Add(lmsRadioButtonManual);
			lmsFrameLabelMethod.Controls.Add(lmsRadioButtonWeak);
			lmsFrameLabelMethod.Controls.Add(lmsRadioButtonStrong);
			lmsFrameLabelMethod.Font					= new System.Drawing.Font( FontHelper.FontName, (float) 8);
			lmsFrameLabelMethod.LMSContextMenu			= null;
			lmsFrameLabelMethod.Location				= new System.Drawing.Point(20, 40);
			lmsFrameLabelMethod.Name					= "lmsFrameLabelMethod";
			lmsFrameLabelMethod.Size					= new System.Drawing.Size(128, 110);
			lmsFrameLabelMethod.TabIndex				= 0;
			lmsFrameLabelMethod.Text					= "Method";
			// 
			// lmsRadioButtonManual
			// 
			lmsRadioButtonManual.BackColor			= System.Drawing.SystemColors.Control;
			lmsRadioButtonManual.Font				= new System.Drawing.Font( FontHelper.FontName, (float) 8);
			lmsRadioButtonManual.ForeColor			= System.Drawing.Color.Black;
			lmsRadioButtonManual.LMSContextMenu		= null;
			lmsRadioButtonManual.Location			= new System.Drawing.Point(16, 80);
			lmsRadioButtonManual.Name				= "lmsRadioButtonManual";
			lmsRadioButtonManual.Size				= new System.Drawing.Size(96, 23);
			lmsRadioButtonManual.TabIndex			= 2;
			lmsRadioButtonManual.Text				= "Manual";
			lmsRadioButtonManual.Enabled			= true;
			// Only the Manual button uses OnManualChanged; Strong and Weak share OnMethodChanged.
			lmsRadioButtonManual.CheckedChanged		+= new System.EventHandler(OnManualChanged);
			lmsRadioButtonManual.Visible			= true;
			// 
			// lmsRadioButtonWeak
			// 
			lmsRadioButtonWeak.BackColor			= System.Drawing.SystemColors.Control;
			lmsRadioButtonWeak.Font					= new System.Drawing.Font( FontHelper.FontName, (float) 8);
			lmsRadioButtonWeak.ForeColor			= System.Drawing.Color.Black;
			lmsRadioButtonWeak.LMSContextMenu		= null;
			lmsRadioButtonWeak.Location				= new System.Drawing.Point(16, 50);
			lmsRadioButtonWeak.Name					= "lmsRadioButtonWeak";
			lmsRadioButtonWeak.Size					= new System.Drawing.Size(96, 23);
			lmsRadioButtonWeak.TabIndex				= 1;
			lmsRadioButtonWeak.Text					= "Weak";
			lmsRadioButtonWeak.CheckedChanged			+= new System.EventHandler(OnMethodChanged);
			// 
			// lmsRadioButtonStrong
			// 
			lmsRadioButtonStrong.BackColor			= System.Drawing.SystemColors.Control;
			lmsRadioButtonStrong.Font				= new System.Drawing.Font( FontHelper.FontName, (float) 8);
			lmsRadioButtonStrong.ForeColor			= System.Drawing.Color.Black;
			lmsRadioButtonStrong.LMSContextMenu		= null;
			lmsRadioButtonStrong.Location			= new System.Drawing.Point(16, 20);
			lmsRadioButtonStrong.Name				= "lmsRadioButtonStrong";
			lmsRadioButtonStrong.Size				= new System.Drawing.Size(96, 23);
			lmsRadioButtonStrong.TabIndex			= 0;
			lmsRadioButtonStrong.Text				= "Strong";
			lmsRadioButtonStrong.CheckedChanged		+= new System.EventHandler(OnMethodChanged);
			// 
			// lmsNumericUpDownDyes
			// 
			lmsNumericUpDownDyes.DecimalPlaces		= 0;
			lmsNumericUpDownDyes.Hexadecimal		= false;
			lmsNumericUpDownDyes.Increment			= 1;
			lmsNumericUpDownDyes.InterceptArrowKeys = false;
			lmsNumericUpDownDyes.LMSContextMenu		= null;
			lmsNumericUpDownDyes.Location			= new System.Drawing.Point(168, 66);
			// Temporary bound; the constructor and UpdateControls set the real maximum from the
			// channel count.
			lmsNumericUpDownDyes.Maximum			= 100;
			lmsNumericUpDownDyes.Minimum			= 2;
			lmsNumericUpDownDyes.Name				= "lmsNumericUpDownDyes";
			lmsNumericUpDownDyes.ReadOnly			= false;
			lmsNumericUpDownDyes.Size				= new System.Drawing.Size(56, 23);
			lmsNumericUpDownDyes.TabIndex			= 1;
			lmsNumericUpDownDyes.TextAlign			= System.Windows.Forms.HorizontalAlignment.Left;
			lmsNumericUpDownDyes.ThousandsSeparator = false;
			// Both the plain setter and ValueWithoutEvent are set to the minimum of 2, so the
			// spinner starts at a valid value before the handler is attached two lines later.
			lmsNumericUpDownDyes.Value				= lmsNumericUpDownDyes.Minimum;
			lmsNumericUpDownDyes.ValueWithoutEvent	= lmsNumericUpDownDyes.Minimum;
			lmsNumericUpDownDyes.ValueChanged		+= new System.EventHandler(NumericUpDownDye_ValueChanged);
			// 
			// lmsLabelDyes
			// 
			lmsLabelDyes.Font						= new System.Drawing.Font( FontHelper.FontName, (float) 8);
			lmsLabelDyes.LMSContextMenu				= null;
			lmsLabelDyes.Location					= new System.Drawing.Point(168, 45);
			lmsLabelDyes.Name						= "lmsLabelDyes";
			lmsLabelDyes.Size						= new System.Drawing.Size(90, 24);
			lmsLabelDyes.TabIndex					= 2;
			lmsLabelDyes.Text						= "Fluorescent Dyes:";

			// --------------------------------
			// set location of M.Matrix panel
			int xpos = lmsLabelDyes.Left + lmsLabelDyes.Width + 20;
			m_FunctionControl.Location = new Point(xpos, 25);
			// --------------------------------

			this.Controls.Add(this.lmsLabelDyes);
			this.Controls.Add(this.lmsNumericUpDownDyes);
			this.Controls.Add(this.lmsFrameLabelMethod);
			lmsFrameLabelMethod.ResumeLayout(false);
			this.Controls.Add(m_FunctionControl);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">bool</param>
		protected override void Dispose( bool disposing )
		{
			// Managed cleanup runs only when disposing is true; the observer is detached from
			// OnUpdateObserver before it is disposed, and the field is set to null so later calls
			// skip it.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				// dispose observer
				if ( m_Observer != null )
				{
					m_Observer.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);
					m_Observer.Dispose();
					m_Observer = null;
				}
			}
			base.Dispose( disposing );
		}

		//--------------------------------------------------------------------
		private void NumericUpDownDye_ValueChanged(object sender, System.EventArgs e)
		{
			// The spinner allows whole numbers only (0 decimal places, step 1), so the cast does
			// not lose a fraction.
			int val = (int) lmsNumericUpDownDyes.Value;
			m_NumDyes = (short) val;

			// take user defined filter parameters and update them
			AutoDyeSeparationFilter.ParameterSet filterParams = m_EntryDyeSepFilterParams.Get();
			
			filterParams.DyeCount = val;
		
			// The auto parameter set is fetched, changed and stored again with Set, then
			// SubjectManager.Update publishes the change.
			m_EntryDyeSepFilterParams.Set(filterParams);
			SubjectManager.Update(m_Observer);

			// take manual filter params
			ManualDyeSeparationFilter.ParameterSet manParams = m_EntryManualFilterParams.Get();

			// New matrix sized to the current dye and channel counts, starting as an identity
			// pattern: 1.0 where row equals column, 0.0 elsewhere; with more dyes than channels,
			// the extra rows stay all zero.
			double[,] tmp = new double[m_NumDyes, m_NumChannels];

			// default is all 1.0s on the diagonal
			int row,col;
			for (row=0;row<m_NumDyes;++row)
				for (col=0;col<m_NumChannels;++col)
					if (row==col)
						tmp[row,col] = 1.0;
					else
						tmp[row,col] = 0.0;

			// take newly created array size
			double[,] tmpIM = manParams.IntensityMatrix;

			// update all matrix entries from old to existing size
			for (int m=0;m<m_NumDyes;++m)
				if (m <= tmpIM.GetUpperBound(0))
					for (int n=0;n<m_NumChannels;++n)
						if (n <= tmpIM.GetUpperBound(1))
							tmp[m,n] = tmpIM[m,n];

			// set new filter parameter
			manParams.IntensityMatrix = tmp;

			m_EntryManualFilterParams.Set(manParams);
			SubjectManager.Update(m_Observer);
		}
		/// <summary>
		/// handles method check events
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// 
		private void OnMethodChanged(object sender, System.EventArgs e)
		{
			// toggle modes
			m_ManualMode = false;
			// Choosing Strong or Weak always switches the shared mode entry to automatic, and that
			// change is published before the correction method is written.
			m_EntryManualMode.Set(false);
			SubjectManager.Update(m_Observer);

			AutoDyeSeparationFilter.ParameterSet filterParams = m_EntryDyeSepFilterParams.Get();
			
			// strong or weak mode chosen
			if (lmsRadioButtonWeak.Checked)
				filterParams.CorrectionMethod = ImageProcessing.ETracingMethod.absolute;
			// Weak maps to ETracingMethod.absolute and Strong to relative. If neither button is
			// checked, the stored method is left as it was.
			if (lmsRadioButtonStrong.Checked)
				filterParams.CorrectionMethod = ImageProcessing.ETracingMethod.relative;

			// Matrix editing on the side panel is only allowed in manual mode.
			m_FunctionControl.EnableEditMatrix = false;

			m_EntryDyeSepFilterParams.Set(filterParams);
			SubjectManager.Update(m_Observer);
		}
		//--------------------------------------------------------------------
		private void OnManualChanged(object sender, System.EventArgs e)
		{
			// toggle modes
			m_ManualMode = true;
			// Switches the shared mode entry to manual and allows matrix editing. The editor
			// dialog opens only if the Manual radio button is checked, so the side panel's edit
			// event alone does not open it.
			m_EntryManualMode.Set(true);
			SubjectManager.Update(m_Observer);

			m_FunctionControl.EnableEditMatrix = true;
			if (lmsRadioButtonManual.Checked)
				EditMatrix();
		}
		//--------------------------------------------------------------------
		private void m_FunctionControl_RescaleEvent(object sender, System.EventArgs e)
		{
			// Writes the rescale flag into both parameter sets. Each set is only stored and
			// published when its value really differs, which avoids needless updates.
			m_Rescale = m_FunctionControl.Rescale;

			// update Manual mode parameter
			ManualDyeSeparationFilter.ParameterSet mParams = m_EntryManualFilterParams.Get();
			if (m_FunctionControl.Rescale != mParams.RescaleIntensityPerChannel)
			{
				mParams.RescaleIntensityPerChannel = m_FunctionControl.Rescale;

				m_EntryManualFilterParams.Set(mParams);
				SubjectManager.Update(m_Observer);
			}

			// update Auto mode parameter
			AutoDyeSeparationFilter.ParameterSet aParams = m_EntryDyeSepFilterParams.Get();

			if (m_FunctionControl.Rescale != aParams.RescaleIntensityPerChannel)
			{
				aParams.RescaleIntensityPerChannel = m_FunctionControl.Rescale;
	
				m_EntryDyeSepFilterParams.Set(aParams);
				SubjectManager.Update(m_Observer);
			}

		}
		//--------------------------------------------------------------------
		protected virtual void OnUpdateObserver(object sender, System.EventArgs e)
		{
			// Auto mode parameters
			if ( m_Observer.HasEntryChanged(m_EntryDyeSepFilterParams) )
			{
				// Any change to the auto parameters resets the dye count to the maximum, clears
				// manual mode locally and refreshes the controls from the stored method and
				// rescale flag.
				AutoDyeSeparationFilter.ParameterSet filterParams = m_EntryDyeSepFilterParams.Get();

				// dye element handles max dyes in frame
				m_NumDyes=(short) m_MaxDyes;

				m_Rescale = filterParams.RescaleIntensityPerChannel;

				m_ManualMode = false;
				UpdateControls();
			}
			// update from acquisition number of channels
			if ( m_Observer.HasEntryChanged(m_EntryMaxChannels) )
			{
				// A new acquired channel count resets the maximum, the channel count and the dye
				// count together, so the matrix is treated as square again.
				m_MaxDyes = m_EntryMaxChannels.Get();		// gets acquired channels 
				m_NumChannels	= (short) m_MaxDyes;
				m_NumDyes		= m_NumChannels;

				UpdateControls();
			}

			// Manual mode parameters
			if ( m_Observer.HasEntryChanged(m_EntryManualFilterParams) && m_ManualMode )
			{
				ManualDyeSeparationFilter.ParameterSet filterParams = m_EntryManualFilterParams.Get();

				// The matrix shape defines the sizes: columns give the channel count and rows give
				// the dye count, e.g. a 3 × 5 matrix means 3 dyes and 5 channels.
				m_NumChannels = (short) (filterParams.IntensityMatrix.GetUpperBound(1)+1);
				m_NumDyes = (short) (filterParams.IntensityMatrix.GetUpperBound(0)+1);

				m_Rescale = filterParams.RescaleIntensityPerChannel;

				UpdateControls();
			}

			// Checked last, so a mode switch in the same update is applied after the parameter
			// checks above.
			if (m_Observer.HasEntryChanged(m_EntryManualMode))
			{
				m_ManualMode = m_EntryManualMode.Get();
				UpdateControls();
			}
		}
		//--------------------------------------------------------------------
		private void UpdateControls()
		{
			// don t do anything is manual panel is loaded
			if (m_ManualMode)
				return;
			
			// take user defined parameters
			AutoDyeSeparationFilter.ParameterSet filterParams = m_EntryDyeSepFilterParams.Get();
			// update controls
			if (filterParams.CorrectionMethod == ImageProcessing.ETracingMethod.absolute)
				lmsRadioButtonWeak.Checked = true;
			else
				lmsRadioButtonStrong.Checked = true;

			// update controls
			lmsNumericUpDownDyes.Maximum = m_MaxDyes;
			// The dye count is only written into the spinner if it is at least the spinner minimum
			// of 2; smaller counts leave the spinner value as it was. The maximum is updated first
			// so that the new value fits.
			if (m_NumDyes >= lmsNumericUpDownDyes.Minimum)
				lmsNumericUpDownDyes.Value = m_NumDyes;

			// Shows the current rescale flag on the side panel.
			m_FunctionControl.Rescale = m_Rescale;
		}
		//--------------------------------------------------------------------
		private void EditMatrix()
		{
			// Builds a matrix of the current dye × channel size with the same identity default and
			// overlap copy as NumericUpDownDye_ValueChanged, e.g. old 4 × 4 and current 3 × 4
			// copies rows 0–2.
			ManualDyeSeparationFilter.ParameterSet filterParams = m_EntryManualFilterParams.Get();

			double[,] tmp = new double[m_NumDyes, m_NumChannels];

			// default is all 1.0s on the diagonal
			int row,col;
			for (row=0;row<m_NumDyes;++row)
				for (col=0;col<m_NumChannels;++col)
					if (row==col)
						tmp[row,col] = 1.0;
					else
						tmp[row,col] = 0.0;

			// take newly created array size
			double[,] tmpIM = filterParams.IntensityMatrix;

			// update all matrix entries from old to existing size
			for (row=0;row<m_NumDyes;row++)
				if (row <= tmpIM.GetUpperBound(0))
					for (col=0;col<m_NumChannels;col++)
						if (col <= tmpIM.GetUpperBound(1))
							tmp[row,col] = tmpIM[row,col];

			// set new parameter set
			m_EntryManualFilterParams.Set(filterParams);
			// Publishes the stored manual parameter set before the dialog opens.
			SubjectManager.Update(m_Observer);

			// The dialog gets the resized matrix and the manual parameter entry itself, so its
			// edits go through that entry.
			DialogDyeSepMatrix dyePanel = new DialogDyeSepMatrix(tmp);
			filterParams.IntensityMatrix = tmp;
			dyePanel.Params = m_EntryManualFilterParams;

			// update dialog
			dyePanel.ShowDialog();
			dyePanel.Dispose();
		}
	}
}
