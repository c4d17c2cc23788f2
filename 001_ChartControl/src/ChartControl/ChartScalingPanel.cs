/*
 * Builds a panel for editing chart axis scaling: one framed group per axis, each holding an
 * auto-scaling check box, min and max numeric boxes, and a standard/logarithmic type combo. The
 * constructor creates and wires the controls and then computes pixel positions, and the layout is
 * computed again whenever the panel becomes visible. User edits pass through private handlers that
 * keep min no greater than max, enable or disable the range boxes and store the auto-scaling flag
 * in each check box's Tag. Each handler then raises one of three public events. Callers read and
 * write the same state through properties that go through these controls, so their writes reach
 * the same handlers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.GUI;

namespace ChartControl
{
	public class ChartScalingPanel : Panel
	{
		// controls
		LMSComboBox			m_CBScalingType_X;
		LMSComboBox			m_CBScalingType_Y;
		/// <summary>
		/// These boxes are public so callers can reach them directly, but values written to them
		/// still pass through the ValueChanged handlers attached in InstallControls.
		/// </summary>
		public	LMSNumericUpDown	m_NumUpDown_Xmin;
		public	LMSNumericUpDown	m_NumUpDown_Xmax;
		public	LMSNumericUpDown	m_NumUpDown_Ymax;
		public	LMSNumericUpDown	m_NumUpDown_Ymin;
		
		/// <summary>
		/// Each check box's Tag holds its axis's EAutoScalingType flag: eAuto_x or eAuto_y when
		/// checked, eNone otherwise. The autoscaling properties read this flag back.
		/// </summary>
		LMSCheckBox	m_CheckAutoScaling_X;
		LMSCheckBox	m_CheckAutoScaling_Y;

		RALVONOFrameLabel		m_FrameLabel_X;
		RALVONOFrameLabel		m_FrameLabel_Y;

		LMSLabel		m_LabelXmin;
		LMSLabel		m_LabelXmax;
		LMSLabel		m_LabelYmin;
		LMSLabel		m_LabelYmax;
		LMSLabel		m_LabelScalingType_X;
		LMSLabel		m_LabelScalingType_Y;
		LMSLabel		m_LabelAutoScaling_X;
		LMSLabel		m_LabelAutoScaling_Y;

		// member variables
		bool			bShowScalingType;
		/// <summary>
		/// Raised after either auto-scaling check box changes state, once the range boxes and the
		/// Tag have been updated.
		/// </summary>
		public event EventHandler	EventAutoScalingState;
		/// <summary>
		/// Raised after any min or max box changes, after the clamp against its partner box has
		/// been applied.
		/// </summary>
		public event EventHandler	EventMinMaxSettingsChanged;
		/// <summary>
		/// Raised only from the combo handlers, so a property write fires it only through a change
		/// of combo selection.
		/// </summary>
		public event EventHandler	EventScalingTypeChanged;
		/// <summary>
		/// These hold the scaling type of each axis and are kept in step with the combos by the
		/// SelectedIndexChanged handlers and by the XScalingType and YScalingType setters.
		/// </summary>
		EScalingType		m_eScalingType_Y;
		EScalingType		m_eScalingType_X;

		/// <summary>
		/// Constructor
		/// </summary>
		public ChartScalingPanel()
		{
			// These are set before InstallControls because selecting index 0 there already runs
			// the combo handlers, which overwrite these fields and raise EventScalingTypeChanged
			// before anyone can subscribe.
			m_eScalingType_X = EScalingType.eNormal;
			m_eScalingType_Y = EScalingType.eNormal;

			InstallControls();
			// 200x200 is only a starting size; CreateLayout then sets Width and Height from the
			// frame sizes.
			this.Size		= new Size( 200, 200);
			CreateLayout();			
		}


		/// <summary>
		/// install controls
		/// </summary>
		private void InstallControls()
		{
			// Layout is suspended while the controls are created and added, then resumed once at
			// the end.
			this.SuspendLayout();
			
			m_CBScalingType_X = new LMSComboBox();
			m_CBScalingType_X.Size = new System.Drawing.Size(0, 0);
			m_CBScalingType_X.Items.Add( ResLibrary.ResObj.Instance.GetString( "ID_ChartScalingDialog_Standard"));
			m_CBScalingType_X.Items.Add( ResLibrary.ResObj.Instance.GetString( "ID_ChartScalingDialog_Logarithmic"));
			// The handler is attached before SelectedIndex is set, so the initial selection
			// already passes through it and sets m_eScalingType_X.
			m_CBScalingType_X.SelectedIndexChanged += new EventHandler(m_CBScalingType_X_SelectedIndexChanged);
			m_CBScalingType_X.ReadOnly = true;
			m_CBScalingType_X.SelectedItem  = ResLibrary.ResObj.Instance.GetString( "ID_ChartScalingDialog_Standard");
			m_CBScalingType_X.SelectedIndex = 0;
			// bShowScalingType is not assigned before this point, so it holds its default false
			// and the combo starts hidden; the Y combo and both type labels read the same field.
			m_CBScalingType_X.Visible = bShowScalingType;

			m_CBScalingType_Y = new LMSComboBox();
			m_CBScalingType_X.Size = new System.Drawing.Size(0, 0);
			m_CBScalingType_Y.Items.Add( ResLibrary.ResObj.Instance.GetString( "ID_ChartScalingDialog_Standard"));
			m_CBScalingType_Y.Items.Add( ResLibrary.ResObj.Instance.GetString( "ID_ChartScalingDialog_Logarithmic"));
			m_CBScalingType_Y.SelectedIndexChanged += new EventHandler(m_CBScalingType_Y_SelectedIndexChanged);
			m_CBScalingType_Y.ReadOnly = true;
			m_CBScalingType_Y.SelectedItem  = ResLibrary.ResObj.Instance.GetString( "ID_ChartScalingDialog_Standard");
			m_CBScalingType_Y.SelectedIndex = 0;			
			m_CBScalingType_Y.Visible = bShowScalingType;

			m_NumUpDown_Xmin  = new LMSNumericUpDown();
			m_NumUpDown_Xmin.Size = new Size( 90, 20);
			m_NumUpDown_Xmin.Value = 0;
			m_NumUpDown_Xmin.Minimum = -10000000;
			m_NumUpDown_Xmin.Maximum = 10000000;
			m_NumUpDown_Xmin.DecimalPlaces = 3;
			// ValueChanged is attached only after Value and the range are set, so these initial
			// values neither run the clamp nor raise EventMinMaxSettingsChanged.
			m_NumUpDown_Xmin.ValueChanged += new EventHandler(OnXMinChanged);

			m_NumUpDown_Xmax = new LMSNumericUpDown();
			m_NumUpDown_Xmax.Size = new Size( 90, 20);
			m_NumUpDown_Xmax.Value = 88;
			m_NumUpDown_Xmax.Minimum = -10000000;
			m_NumUpDown_Xmax.Maximum = 10000000;
			m_NumUpDown_Xmax.DecimalPlaces = 3;
			m_NumUpDown_Xmax.ValueChanged += new EventHandler(OnXMaxChanged);

			m_NumUpDown_Ymax = new LMSNumericUpDown();
			m_NumUpDown_Ymax.Size = new Size( 90, 20);
			m_NumUpDown_Ymax.Value = 10;
			m_NumUpDown_Ymax.Minimum = -10000000;
			m_NumUpDown_Ymax.Maximum = 10000000;
			m_NumUpDown_Ymax.DecimalPlaces = 3;
			m_NumUpDown_Ymax.ValueChanged += new EventHandler(OnYMaxChanged);

			m_NumUpDown_Ymin = new LMSNumericUpDown();
			m_NumUpDown_Ymin.Size = new Size( 90, 20);
			m_NumUpDown_Ymin.Value = 0;
			m_NumUpDown_Ymin.Minimum = -10000000;
			m_NumUpDown_Ymin.Maximum = 10000000;
			m_NumUpDown_Ymin.DecimalPlaces = 3;
			m_NumUpDown_Ymin.ValueChanged += new EventHandler(OnYMinChanged);

			m_CheckAutoScaling_X = new LMSCheckBox();
			m_CheckAutoScaling_X.Width = 50;
			m_CheckAutoScaling_X.Checked = false;
			// Both check boxes share one handler, which tells them apart by the Name set on the
			// next line; renaming either box breaks that dispatch.
			m_CheckAutoScaling_X.CheckStateChanged += new EventHandler(OnCheckAutoScalingChanged);
			m_CheckAutoScaling_X.Name = "XScaling";
			m_CheckAutoScaling_X.Tag = EAutoScalingType.eNone;

			m_CheckAutoScaling_Y = new LMSCheckBox();
			m_CheckAutoScaling_Y.Width = 50;
			m_CheckAutoScaling_Y.Checked = false;
			m_CheckAutoScaling_Y.CheckStateChanged += new EventHandler(OnCheckAutoScalingChanged);
			m_CheckAutoScaling_Y.Name = "YScaling";
			m_CheckAutoScaling_Y.Tag = EAutoScalingType.eNone;

			m_FrameLabel_X  = new RALVONOFrameLabel();
			m_FrameLabel_X.Text = ResLibrary.ResObj.Instance.GetString("ID_ChartScalingDialog_XAxis");
			m_FrameLabel_Y  = new RALVONOFrameLabel();
			m_FrameLabel_Y.Text = ResLibrary.ResObj.Instance.GetString("ID_ChartScalingDialog_YAxis");

			m_LabelXmin = new LMSLabel();
			m_LabelXmin.Text = ResLibrary.ResObj.Instance.GetString("ID_ChartScalingDialog_Min");
			m_LabelXmin.Size = new Size( 50, 20);
			m_LabelXmin.TextAlign = ContentAlignment.MiddleLeft;

			m_LabelXmax = new LMSLabel();
			m_LabelXmax.Text = ResLibrary.ResObj.Instance.GetString("ID_ChartScalingDialog_Max");
			m_LabelXmax.Size = new Size( 50, 20);
			m_LabelXmax.TextAlign = ContentAlignment.MiddleLeft;

			m_LabelYmin = new LMSLabel();
			m_LabelYmin.Text = ResLibrary.ResObj.Instance.GetString("ID_ChartScalingDialog_Min");
			m_LabelYmin.Size = new Size( 50, 20);
			m_LabelYmin.TextAlign = ContentAlignment.MiddleLeft;

			m_LabelYmax = new LMSLabel();
			m_LabelYmax.Text = ResLibrary.ResObj.Instance.GetString("ID_ChartScalingDialog_Max");
			m_LabelYmax.Size = new Size( 50, 20);
			m_LabelYmax.TextAlign = ContentAlignment.MiddleLeft;

			m_LabelScalingType_X = new LMSLabel();
			m_LabelScalingType_X.Size = new System.Drawing.Size(0, 0);
			m_LabelScalingType_X.Text = ResLibrary.ResObj.Instance.GetString("ID_ChartScalingDialog_Type");
			m_LabelScalingType_X.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelScalingType_X.Visible = bShowScalingType;

			m_LabelScalingType_Y = new LMSLabel();
			m_LabelScalingType_Y.Text = ResLibrary.ResObj.Instance.GetString("ID_ChartScalingDialog_Type");
			m_LabelScalingType_Y.Size = new System.Drawing.Size(0, 0);
			m_LabelScalingType_Y.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelScalingType_Y.Visible = bShowScalingType;

			m_LabelAutoScaling_X = new LMSLabel();
			m_LabelAutoScaling_X.Text = ResLibrary.ResObj.Instance.GetString("ID_ChartScalingDialog_Auto");
			m_LabelAutoScaling_X.Size = new Size( 50, 20);
			m_LabelAutoScaling_X.TextAlign = ContentAlignment.MiddleLeft;

			m_LabelAutoScaling_Y = new LMSLabel();
			m_LabelAutoScaling_Y.Text = ResLibrary.ResObj.Instance.GetString("ID_ChartScalingDialog_Auto");
			m_LabelAutoScaling_Y.Size = new Size( 50, 20);
			m_LabelAutoScaling_Y.TextAlign = ContentAlignment.MiddleLeft;

			// Each axis's controls are children of its frame, so the positions set in CreateLayout
			// are relative to the frame, not to this panel.
			m_FrameLabel_X.Controls.Add( m_CBScalingType_X);
			m_FrameLabel_X.Controls.Add( m_NumUpDown_Xmin);
			m_FrameLabel_X.Controls.Add( m_NumUpDown_Xmax);
			m_FrameLabel_X.Controls.Add( m_CheckAutoScaling_X);
			m_FrameLabel_X.Controls.Add( m_LabelXmin);
			m_FrameLabel_X.Controls.Add( m_LabelXmax);
			m_FrameLabel_X.Controls.Add( m_LabelScalingType_X);
			m_FrameLabel_X.Controls.Add( m_LabelAutoScaling_X);

			m_FrameLabel_Y.Controls.Add( m_CBScalingType_Y);
			m_FrameLabel_Y.Controls.Add( m_NumUpDown_Ymin);
			m_FrameLabel_Y.Controls.Add( m_NumUpDown_Ymax);
			m_FrameLabel_Y.Controls.Add( m_CheckAutoScaling_Y);
			m_FrameLabel_Y.Controls.Add( m_LabelYmin);
			m_FrameLabel_Y.Controls.Add( m_LabelYmax);
			m_FrameLabel_Y.Controls.Add( m_LabelScalingType_Y);
			m_FrameLabel_Y.Controls.Add( m_LabelAutoScaling_Y);

			this.Controls.Add( m_FrameLabel_X);
			this.Controls.Add( m_FrameLabel_Y);

			this.ResumeLayout();
		}

		/// <summary>
		/// on change visible attribute
		/// </summary>
		/// <param name="e">the event data</param>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);

			// Layout is computed again each time the panel is shown, so sizes that changed while
			// it was hidden are picked up; hiding the panel does nothing here.
			if (this.Visible)
				CreateLayout();
		}

		/// <summary>
		/// create layout
		/// </summary>
		private void CreateLayout()
		{
			// Lays out each axis frame as two columns (labels, then inputs), stacks the two frames
			// vertically and sizes the panel to fit them. Gab is the spacing between rows and
			// between columns; Marg is the outer margin.
			int				MaxWidth_Left	= 0;
			int				MaxWidth_Right	= 0;
			int				Gab				= 10;
			int				Marg			= 5;

			// This is the widest label in the X column; the Y frame reuses it together with
			// MaxWidth_Right, so both frames get the same width.
			MaxWidth_Left  = Math.Max( Math.Max(
						     Math.Max(
							m_LabelScalingType_X.Width, 
							m_LabelAutoScaling_X.Width), 
							m_LabelXmax.Width), 
							m_LabelXmin.Width);

			// Rows start at y = 20 and step by label height plus Gab. With 20-pixel labels they
			// sit at 20, 50 and 80, and the zero-height type label sits at 110.
			m_LabelAutoScaling_X.Location   = new Point( Marg,	2 * Gab);
			m_LabelXmin.Location            = new Point( Marg,	m_LabelAutoScaling_X.Bottom  + Gab);
			m_LabelXmax.Location            = new Point( Marg,	m_LabelXmin.Bottom           + Gab);
			m_LabelScalingType_X.Location   = new Point( Marg,	m_LabelXmax.Bottom           + Gab);

			// Each input sits Gab to the right of its own label, with the same top edge; for a
			// 50-wide label at x = 5 that is x = 5 + 50 + 10 = 65.
			m_CBScalingType_X.Location	= new Point( m_LabelScalingType_X.Right + Gab, 	m_LabelScalingType_X.Top);
			m_NumUpDown_Xmin.Location	= new Point( m_LabelXmin.Right          + Gab, 	m_LabelXmin.Top);
			m_NumUpDown_Xmax.Location	= new Point( m_LabelXmax.Right          + Gab,	m_LabelXmax.Top);
			m_CheckAutoScaling_X.Location	= new Point( m_LabelAutoScaling_X.Right + Gab, 	m_LabelAutoScaling_X.Top);

			MaxWidth_Right 	= Math.Max( Math.Max(
						Math.Max(
							m_CBScalingType_X.Width, 
							m_CheckAutoScaling_X.Width), 
							m_NumUpDown_Xmin.Width), 
							m_NumUpDown_Xmax.Width);

			// Example: MaxWidth_Left 50 and MaxWidth_Right 90 give a width of 10 + 10 + 50 + 90 =
			// 160; the type label's bottom at 110 gives a height of 110 + 10 = 120.
			m_FrameLabel_X.Size     = new Size( 2 * Marg + Gab + MaxWidth_Left + MaxWidth_Right, m_LabelScalingType_X.Bottom + Gab);
			m_FrameLabel_X.Location = new Point( Marg, Marg);

			m_LabelAutoScaling_Y.Location   = new Point( Marg, 	2 * Gab);
			m_LabelYmin.Location            = new Point( Marg,	m_LabelAutoScaling_Y.Bottom + Gab);
			m_LabelYmax.Location            = new Point( Marg,	m_LabelYmin.Bottom          + Gab);
			m_LabelScalingType_Y.Location   = new Point( Marg,	m_LabelYmax.Bottom          + Gab);

			m_CBScalingType_Y.Location	= new Point( m_LabelScalingType_Y.Right + Gab, m_LabelScalingType_Y.Top);
			m_NumUpDown_Ymin.Location	= new Point( m_LabelYmin.Right          + Gab, m_LabelYmin.Top);
			m_NumUpDown_Ymax.Location	= new Point( m_LabelYmax.Right          + Gab, m_LabelYmax.Top);
			m_CheckAutoScaling_Y.Location   = new Point( m_LabelAutoScaling_Y.Right + Gab, m_LabelAutoScaling_Y.Top);

			// The Y frame goes Marg below the X frame: for an X frame 120 tall at y = 5, that is y
			// = 125 + 5 = 130, and its bottom is at 250.
			m_FrameLabel_Y.Location = new Point( Marg, m_FrameLabel_X.Bottom + Marg);
			m_FrameLabel_Y.Size     = new Size(  2 * Marg + Gab + MaxWidth_Left + MaxWidth_Right,  m_LabelScalingType_Y.Bottom + Gab);

			// Continuing the example, the panel becomes 10 + 160 = 170 wide and 5 + 250 = 255
			// high.
			this.Width  = 2 * Marg + m_FrameLabel_X.Width;
			this.Height = Marg + m_FrameLabel_Y.Bottom;
		}
			
		/// <summary>
		/// on State Change
		/// </summary>
		/// <param name="sender">The sender object</param>
		/// <param name="e">the event data</param>
		void OnCheckAutoScalingChanged(object sender, EventArgs e)
		{
			// The cast assumes that only the two auto-scaling check boxes are wired to this
			// handler.
			LMSCheckBox	tmpChkBox = (LMSCheckBox) sender;
			
			if (tmpChkBox.Name == "XScaling")
			{
				// While auto-scaling is on, the manual range boxes are disabled; the Tag records
				// the axis flag that XAutoScaling, YAutoScaling and eAutoScale return.
				if (tmpChkBox.Checked)
				{
					m_NumUpDown_Xmax.Enabled	= false;
					m_NumUpDown_Xmin.Enabled	= false;
					tmpChkBox.Tag			= EAutoScalingType.eAuto_x;
				}
				else
				{
					m_NumUpDown_Xmax.Enabled	= true;
					m_NumUpDown_Xmin.Enabled	= true;
					tmpChkBox.Tag			= EAutoScalingType.eNone;
				}
			}


			if (tmpChkBox.Name == "YScaling")
			{
				if (tmpChkBox.Checked)
				{
					m_NumUpDown_Ymax.Enabled	= false;
					m_NumUpDown_Ymin.Enabled	= false;
					tmpChkBox.Tag			= EAutoScalingType.eAuto_y;
				}
				else
				{
					m_NumUpDown_Ymax.Enabled	= true;
					m_NumUpDown_Ymin.Enabled	= true;
					tmpChkBox.Tag			= EAutoScalingType.eNone;
				}
			}
			// Raised for every state change of either box, including changes made by the
			// XAutoScaling and YAutoScaling setters.
			OnAutoScalingChanged();
		}

		/// <summary>
		/// on Xmin changed
		/// </summary>
		/// <param name="sender">The sender object</param>
		/// <param name="e">the event data</param>
		void OnXMinChanged(object sender, EventArgs e)
		{
			// Keeps Xmin no greater than Xmax by writing back the smaller value: typing 100 while
			// Xmax is 88 leaves Xmin at 88. Listeners are notified even when no clamp was needed.
			m_NumUpDown_Xmin.Value = (decimal) Math.Min( m_NumUpDown_Xmin.Value, m_NumUpDown_Xmax.Value);

			if (EventMinMaxSettingsChanged	!= null)
				EventMinMaxSettingsChanged( this, new EventArgs());
		}

		/// <summary>
		/// on Xmax changed
		/// </summary>
		/// <param name="sender">The sender object</param>
		/// <param name="e">the event data</param>
		void OnXMaxChanged(object sender, EventArgs e)
		{
			// Counterpart of the Xmin clamp: Xmax is pulled up to at least Xmin, so 5 entered
			// while Xmin is 10 becomes 10.
			m_NumUpDown_Xmax.Value =  (decimal) Math.Max( m_NumUpDown_Xmin.Value, m_NumUpDown_Xmax.Value);

			if (EventMinMaxSettingsChanged	!= null)
				EventMinMaxSettingsChanged( this, new EventArgs());
		}

		/// <summary>
		/// on Ymin changed
		/// </summary>
		/// <param name="sender">The sender object</param>
		/// <param name="e">the event data</param>
		void OnYMinChanged(object sender, EventArgs e)
		{
			// Same clamp for the Y axis: a Ymin of 20 against a Ymax of 10 is written back as 10.
			m_NumUpDown_Ymin.Value = (decimal) Math.Min( m_NumUpDown_Ymin.Value, m_NumUpDown_Ymax.Value);

			if (EventMinMaxSettingsChanged	!= null)
				EventMinMaxSettingsChanged( this, new EventArgs());
		}

		/// <summary>
		/// on Ymax changed
		/// </summary>
		/// <param name="sender">The sender object</param>
		/// <param name="e">the event data</param>
		void OnYMaxChanged(object sender, EventArgs e)
		{
			// If Ymax is set below Ymin, it is raised to Ymin.
			m_NumUpDown_Ymax.Value = (decimal) Math.Max( m_NumUpDown_Ymin.Value, m_NumUpDown_Ymax.Value);

			if (EventMinMaxSettingsChanged	!= null)
				EventMinMaxSettingsChanged( this, new EventArgs());
		}

		/// <summary>
		/// on auto scaling change
		/// </summary>
		void OnAutoScalingChanged()
		{
			if (EventAutoScalingState   != null)
				EventAutoScalingState( this, new EventArgs());
		}


		/// <summary>
		/// on scaling type change
		/// </summary>
		void OnScalingTypeChanged()
		{
			if (EventScalingTypeChanged != null)
				EventScalingTypeChanged( this, new EventArgs());
		}



		/// <summary>
		/// get/set x autoscaling
		/// </summary>
		public EAutoScalingType XAutoScaling
		{
			get	{ return (EAutoScalingType) m_CheckAutoScaling_X.Tag;	}
			set 
			{
				// The value is tested as a bit flag, so a combined eAuto_x | eAuto_y also checks
				// the X box; any value without the eAuto_x bit unchecks it.
				if ((value & EAutoScalingType.eAuto_x) != 0)
				{
					// Setting Checked runs OnCheckAutoScalingChanged when the state changes, which
					// updates the range boxes and raises EventAutoScalingState. The Tag is
					// assigned again here so it is correct even when Checked did not change.
					m_CheckAutoScaling_X.Checked = true;
					m_CheckAutoScaling_X.Tag = EAutoScalingType.eAuto_x;
				}
				else
				{
					m_CheckAutoScaling_X.Checked = false;
					m_CheckAutoScaling_X.Tag = EAutoScalingType.eNone;
				}
			}		
		}

		/// <summary>
		/// get autoscaling
		/// </summary>
		public EAutoScalingType eAutoScale
		{
			get	
			{ 
				EAutoScalingType		eAutoScalingType;

				// Combines the flags of both axes, so with both boxes checked the result is
				// eAuto_x | eAuto_y.
				eAutoScalingType	=  (EAutoScalingType)m_CheckAutoScaling_X.Tag | (EAutoScalingType)m_CheckAutoScaling_Y.Tag;

				return eAutoScalingType;
			}
		}

		/// <summary>
		/// get/set y autoscaling
		/// </summary>
		public EAutoScalingType YAutoScaling
		{
			get	{ return (EAutoScalingType) m_CheckAutoScaling_Y.Tag;	}
			set
			{
				// Same bit test as XAutoScaling, but for eAuto_y; here the Tag is set before
				// Checked, and the handler sets it to the same value if the state changes.
				if ((value & EAutoScalingType.eAuto_y) != 0)
				{
					m_CheckAutoScaling_Y.Tag = EAutoScalingType.eAuto_y;
					m_CheckAutoScaling_Y.Checked = true;
				}
				else
				{
					m_CheckAutoScaling_Y.Tag = EAutoScalingType.eNone;
					m_CheckAutoScaling_Y.Checked = false;
				}
			}		
		}
			

		/// <summary>Get/Set the x scaling type</summary>
		public EScalingType XScalingType
		{
			get	
			{
				return (m_eScalingType_X);
			}
			set
			{
				// Nothing happens when the value equals the stored one, so repeating a value
				// neither touches the combo nor raises an event.
				if (value != m_eScalingType_X)
				{
					m_eScalingType_X = value;
					// Any value other than eNormal selects the logarithmic entry. If that changes
					// the selection, the combo handler reads the index back, stores eLog and
					// raises EventScalingTypeChanged.
					switch (m_eScalingType_X)
					{
						case EScalingType.eNormal:
							m_CBScalingType_X.SelectedIndex = 0;
							break;
						default:
							m_CBScalingType_X.SelectedIndex = 1;
							break;
					}
				}
			}
		}

		/// <summary>Get/Set the y scaling type</summary>
		public EScalingType YScalingType
		{
			get	
			{
				return (m_eScalingType_Y);
			}
			set
			{
				if (value != m_eScalingType_Y)
				{
					m_eScalingType_Y = value;
					// Same mapping as the X setter: eNormal selects index 0 and everything else
					// selects index 1.
					switch (m_eScalingType_Y)
					{
						case EScalingType.eNormal:
							m_CBScalingType_Y.SelectedIndex = 0;
							break;
						default:
							m_CBScalingType_Y.SelectedIndex = 1;
							break;
					}
				}
			}
		}




		/// <summary>
		/// get/set xmin
		/// </summary>
		public double Xmin
		{
			get	{ return (double)	m_NumUpDown_Xmin.Value;	}
			set
			{
				// Only a value strictly below the current Xmax is accepted; any other value,
				// including an equal one, is ignored without notice. To move the range from 0..88
				// to 200..300, set Xmax first: setting Xmin to 200 first is rejected because 200
				// is not below 88.
				if (value < Xmax)
				{
					try
					{
						// The double-to-decimal conversion throws OverflowException for NaN or
						// infinity, and the assignment itself may throw; either way the message is
						// written to the console and the setter returns normally.
						m_NumUpDown_Xmin.Value = (decimal) value;
					}
					catch(Exception exc)
					{
						Console.WriteLine(exc.Message);
					}
				}
			}		
		}

		/// <summary>
		/// get/set xmax
		/// </summary>
		public double Xmax
		{
			get	{ return (double)	m_NumUpDown_Xmax.Value;	}
			set	
			{ 
				// Only values strictly above Xmin are accepted; equal or lower values are dropped
				// without notice, and exceptions are handled as in Xmin.
				if (value > Xmin)
				{
					try
					{
						m_NumUpDown_Xmax.Value = (decimal) value;
					}
					catch(Exception exc)
					{
						Console.WriteLine(exc.Message);
					}
				}
			}
		}
		/// <summary>
		/// Defines the maximal possible Xrange.
		/// </summary>
		/// <param name="AbsMin">the minimal limit for xMin and Xmax</param>
		/// <param name="AbsMax">the maximal limit for xMin and xMax</param>
		public void SetMaximalXRange(double AbsMin, double AbsMax)
		{
			// Applies the same limits to both X boxes. The double-to-decimal casts throw
			// OverflowException for NaN or infinity, and nothing here catches it.
			m_NumUpDown_Xmax.Maximum = (decimal) AbsMax;
			m_NumUpDown_Xmax.Minimum = (decimal) AbsMin;
			m_NumUpDown_Xmin.Maximum = (decimal) AbsMax;
			m_NumUpDown_Xmin.Minimum = (decimal) AbsMin;
		}
		/// <summary>
		/// Defines the maximal possible YRange.
		/// </summary>
		/// <param name="AbsMin">the minimal limit for yMin and yMax</param>
		/// <param name="AbsMax">the maximal limit for yMin and yMax</param>
		public void SetMaximalYRange(double AbsMin, double AbsMax)
		{
			// Same limits for both Y boxes, with the same casts and the same exception behaviour
			// as SetMaximalXRange.
			m_NumUpDown_Ymax.Maximum = (decimal) AbsMax;
			m_NumUpDown_Ymax.Minimum = (decimal) AbsMin;
			m_NumUpDown_Ymin.Maximum = (decimal) AbsMax;
			m_NumUpDown_Ymin.Minimum = (decimal) AbsMin;
		}
		/// <summary>
		/// get/set ymin
		/// </summary>
		public double Ymin
		{
			get	{ return (double) m_NumUpDown_Ymin.Value;	}
			set
			{
				// Unlike Xmin, there is no check against Ymax here; an out-of-order value reaches
				// OnYMinChanged through ValueChanged, which clamps it to Ymax.
				try
				{
					m_NumUpDown_Ymin.Value = (decimal) value;
				}
				catch(Exception exc)
				{
					Console.WriteLine(exc.Message);
				}
			}		
		}

		/// <summary>
		/// get/set ymax
		/// </summary>
		public double Ymax
		{
			get	{ return (double) m_NumUpDown_Ymax.Value;	}
			set	
			{ 
				try
				{
					// Likewise, a value below Ymin is raised to Ymin by OnYMaxChanged.
					m_NumUpDown_Ymax.Value = (decimal) value;
				}
				catch(Exception exc)
				{
					Console.WriteLine(exc.Message);
				}
			}
		}

		private void m_CBScalingType_X_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Index 0 maps to eNormal and index 1 to eLog; any other index, such as -1 with no
			// selection, leaves the field as it was, but the event is still raised.
			switch (m_CBScalingType_X.SelectedIndex)
			{
				case 0:
					m_eScalingType_X = EScalingType.eNormal;
					break;
				case 1:
					m_eScalingType_X = EScalingType.eLog;
					break;
			}
			OnScalingTypeChanged();
		}

		private void m_CBScalingType_Y_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Same mapping for the Y combo: the field is left unchanged for an index other than 0
			// or 1, and the event is raised regardless.
			switch (m_CBScalingType_Y.SelectedIndex)
			{
				case 0:
					m_eScalingType_Y = EScalingType.eNormal;
					break;
				case 1:
					m_eScalingType_Y = EScalingType.eLog;
					break;
			}
			OnScalingTypeChanged();
		}
	}
}
