/*
 * Shows an accordion panel for the topo filter settings and keeps it in two-way sync with one
 * shared parameter entry. Each control's change handler reads the current TopoFilter parameter set
 * from the entry, changes one field and writes the whole set back. In the other direction, an
 * observer registered on the same entry calls OnUpdateObserver, which copies the stored operation,
 * threshold and invert flag into the controls. The entry must be set before the controls are
 * built, because the handlers wired in InitComponents read and write it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using VelmeTro.GUI;
using SoftwarePatterns;
using System.Text;

namespace LASLife.Modules
{
	public class ModuleTopoControl : LMSControlPanel
	{
		private System.ComponentModel.Container _components;
		
		protected System.Drawing.Bitmap			m_Bitmap_Chain;

		//---------------------------------------------------------------
		private LMSLabel	  lmsLabel_Threshold;
		private RALVONOTextBox    lmsTextBox_Threshold;
		private LMSLabel	  lmsLabel_method;
		private LMSComboBox   lmsComboBox_method;
		LMSCheckBox lmsCheckBox_rescale;
		LMSCheckBox lmsCheckBox_invert;
		
		/// <summary>
		/// Shared entry holding an ImageProcessing.TopoFilter.ParameterSet; every handler here
		/// casts its Get() result to that type, so the entry passed to the constructor must hold
		/// one.
		/// </summary>
		private ISubjectEntry					m_EntryTopoParams;
		/// <summary>
		/// Observer on the topo entry; it drives OnUpdateObserver and is disposed and set to null
		/// in Dispose.
		/// </summary>
		protected SoftwarePatterns.IObserver	m_Observer;
		//---------------------------------------------------------------

		public ModuleTopoControl(ISubjectEntry topoParams)
		{
			// Stored before InitComponents because the handlers wired there read and write this
			// entry.
			m_EntryTopoParams = topoParams;
			InitComponents();
			InitModule();

			// The observer is created and registered only after the controls exist, since
			// OnUpdateObserver writes into them.
			m_Observer = SubjectManager.CreateObserver("ModuleTopoSettings");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(m_EntryTopoParams);

		}
			
			  //---------------------------------------------------------------------------
		private void InitModule() 
		{
			this.Name = "ModuleTopoControl";
			LinkHelp("DLG_process_topo_filter_topological.html");
		}
		  //---------------------------------------------------------------------------
		protected override void Dispose( bool disposing ) 
		{
			if( disposing ) 
			{
				if(_components != null)
				{
					_components.Dispose();
				}

				
				// Nulling the observer after disposing it lets a repeated Dispose call skip this
				// block.
				if(m_Observer != null)
				{
					m_Observer.Dispose();
					m_Observer = null;
				}
			}
			base.Dispose( disposing );
		}
		private void InitComponents() 
		{
			PanelState = ControlPanelState.Disabled;
			PanelStyle = ControlPanelStyle.Accordion;

			Visible = true;

			//---------------------------------------------------------------
			lmsLabel_Threshold               = new LMSLabel();
			lmsTextBox_Threshold             = new RALVONOTextBox();
			lmsLabel_method				= new LMSLabel();
			lmsComboBox_method			= new LMSComboBox();
			lmsCheckBox_invert			= new LMSCheckBox();
			lmsCheckBox_rescale			= new LMSCheckBox();


			lmsLabel_Threshold.SuspendLayout();
			SuspendLayout();

			lmsLabel_Threshold.Font = new Font("UniversCond", 8);
			lmsLabel_Threshold.LMSContextMenu = null;
			lmsLabel_Threshold.Location = new System.Drawing.Point(32, 32);
			lmsLabel_Threshold.Name = "lmsLabel_Tresh";
			lmsLabel_Threshold.Size = new System.Drawing.Size(60, 20);
			lmsLabel_Threshold.TabIndex = 1;
			lmsLabel_Threshold.ForeColor = System.Drawing.Color.Black;
			lmsLabel_Threshold.Text = "Threshold";
			
			
			lmsTextBox_Threshold.AutoSubmit = false;
			lmsTextBox_Threshold.BackColor = Color.White;
			lmsTextBox_Threshold.Border = true;
			lmsTextBox_Threshold.BorderColorBottom = Color.FromArgb(127, 128, 128);
			lmsTextBox_Threshold.BorderColorTop = Color.FromArgb(35, 39, 46);
			lmsTextBox_Threshold.Font = new Font("Arial", 8);
			lmsTextBox_Threshold.ForeColor = System.Drawing.Color.Black;
			lmsTextBox_Threshold.LMSContextMenu = null;
			// The box sits right of the label and 5 pixels higher: with the label at (32, 32) and
			// 60 wide, it lands at (92, 27).
			lmsTextBox_Threshold.Location = new Point(lmsLabel_Threshold.Right, lmsLabel_Threshold.Top - 5);
			lmsTextBox_Threshold.Name = "lmsTextBox_FirstImage";
			lmsTextBox_Threshold.Size = new System.Drawing.Size(60, 20);
			lmsTextBox_Threshold.SubmitInterval = 2000;
			lmsTextBox_Threshold.TabIndex = 2;
			lmsTextBox_Threshold.Text = "120";
			lmsTextBox_Threshold.Enabled = true;
			lmsTextBox_Threshold.TextSubmitted += new System.EventHandler(this.lmsTextBox_Threshold_TextSubmitted);	  
			//-----------------------------------------------------------------------
			lmsLabel_method.Font = new Font("UniversCond", 8);
			lmsLabel_method.LMSContextMenu = null;
			// Rows are stacked from the row above: the label bottom 52 plus 10 puts the method
			// label at (32, 62), and its combo at (92, 58).
			lmsLabel_method.Location = new Point(lmsLabel_Threshold.Left, lmsLabel_Threshold.Bottom + 10);
			lmsLabel_method.Name = "lmsLabel_Meth";
			lmsLabel_method.Size = new Size(60, 20);
			lmsLabel_method.TabIndex = 1;
			lmsLabel_method.ForeColor = Color.Black;
			lmsLabel_method.Text = "Method:";
			
			
			lmsComboBox_method.Location = new System.Drawing.Point(lmsLabel_method.Right, lmsLabel_method.Top -    4);
			lmsComboBox_method.SelectedIndexChanged+= new EventHandler(lmsComboBox_method_Changed);
			lmsComboBox_method.Size = new System.Drawing.Size(180,20);
			// Item order matters: the change handler and OnUpdateObserver map index 1 to CMS and
			// any other index to MAX.
			lmsComboBox_method.Items.Add("Maximum Intensity");
			lmsComboBox_method.Items.Add("Center of Mass");
			lmsComboBox_method.SelectedIndex=0;

			// Placed at (32, 92), one row below the method label.
			lmsCheckBox_rescale.Location= new System.Drawing.Point(lmsLabel_method.Left,lmsLabel_method.Bottom +    10);
			lmsCheckBox_rescale.Text="Rescale";
			lmsCheckBox_rescale.CheckedChanged += new EventHandler(lmsCheckBox_rescale_CheckedChanged);
			lmsCheckBox_rescale.Size= new System.Drawing.Size(120,20);
			
			lmsCheckBox_invert.Location= new System.Drawing.Point(lmsLabel_method.Left,lmsLabel_method.Bottom +    10);
			lmsCheckBox_invert.Text="Invert";
			lmsCheckBox_invert.CheckedChanged += new EventHandler(lmsCheckBox_invert_CheckedChanged);
			lmsCheckBox_invert.Size= new System.Drawing.Size(120,20);


			Controls.Add(lmsLabel_Threshold);
			Controls.Add(lmsTextBox_Threshold);
			Controls.Add(lmsLabel_method);
			Controls.Add(lmsComboBox_method);
			Controls.Add(lmsCheckBox_invert);
			//---------------------------------------------------------------

			Text = ResLibrary.ResObj.Instance.GetString("ID_Process_Topo");
			m_Bitmap_Chain = ResLibrary.ResObj.Instance.GetBitmap("ID_Bitmap_Chain");
		
			PanelState = ControlPanelState.Disabled;
			PanelStyle = ControlPanelStyle.Accordion;

			Size = new System.Drawing.Size(400, 158);
			CornerType = RoundedCorner.TopLeft | RoundedCorner.TopRight; 

			lmsLabel_Threshold.ResumeLayout();
			ResumeLayout();
		}
		  //---------------------------------------------------------------------------

		private void lmsTextBox_Threshold_TextSubmitted( object sender, EventArgs e) 
		{	int newValue;
			// Text that is not an integer is dropped without a message; the box keeps what the
			// user typed and the entry keeps its old threshold.
			if (!Int32.TryParse(lmsTextBox_Threshold.Text, out newValue)) 	return;
			// Only values 0 to 65535 are stored; for example 70000 or -1 returns here and leaves
			// the entry unchanged.
			if ( newValue < 0 || newValue > 65535 )							return;
			
			// Reads the whole set, changes only the threshold and writes it back, so the operation
			// and flags set by the other handlers are kept.
			ImageProcessing.TopoFilter.ParameterSet tf = ( ImageProcessing.TopoFilter.ParameterSet )m_EntryTopoParams.Get();
			tf.Threshold=newValue;
			m_EntryTopoParams.Set (tf);
		}

		private void lmsCheckBox_invert_CheckedChanged(object sender, EventArgs e) 
		{
			ImageProcessing.TopoFilter.ParameterSet tf = (ImageProcessing.TopoFilter.ParameterSet)m_EntryTopoParams.Get();
			
			// Copies the box state into the invert flag, using the same read-modify-write pattern
			// as the threshold handler.
			if (lmsCheckBox_invert.Checked) tf.invert = true;
			else tf.invert = false;
			
			m_EntryTopoParams.Set (tf);
			
		}
		
		private void lmsCheckBox_rescale_CheckedChanged(object sender, EventArgs e) 
		{
			ImageProcessing.TopoFilter.ParameterSet tf = (ImageProcessing.TopoFilter.ParameterSet)m_EntryTopoParams.Get();
			
			if (lmsCheckBox_rescale.Checked) tf.resize = true;
			else tf.resize = false;
			
			m_EntryTopoParams.Set (tf);
		}

		private void lmsComboBox_method_Changed(object sender, EventArgs e) 
		{
			ImageProcessing.TopoFilter.ParameterSet tf = (ImageProcessing.TopoFilter.ParameterSet)m_EntryTopoParams.Get();
			
			// Index 1 (Center of Mass) selects CMS; index 0 and any other index, including -1 with
			// nothing selected, fall back to MAX.
			if (lmsComboBox_method.SelectedIndex==1) tf.Operation = ImageProcessing.TopoFilter.Operations.CMS;
			else tf.Operation = ImageProcessing.TopoFilter.Operations.MAX;
			
			m_EntryTopoParams.Set (tf);
		}


		  //---------------------------------------------------------------------------
		public void OnUpdateObserver(object source, System.EventArgs e) 
		{
			// Pulls the stored set and pushes its operation, threshold and invert flag into the
			// controls.
			ImageProcessing.TopoFilter.ParameterSet tf =
				( ImageProcessing.TopoFilter.ParameterSet )m_EntryTopoParams.Get();
			
			// The combo follows the stored operation, so an update does not overwrite a stored
			// CMS through the change handler.
			lmsComboBox_method.SelectedIndex = (tf.Operation == ImageProcessing.TopoFilter.Operations.CMS) ? 1 : 0;
			
			// The threshold is shown as a plain decimal integer, the same form the submit handler
			// parses.
			lmsTextBox_Threshold.Text = tf.Threshold.ToString();
			lmsCheckBox_invert.Checked = tf.invert;
		}
		
		  //---------------------------------------------------------------------------
	}
}
