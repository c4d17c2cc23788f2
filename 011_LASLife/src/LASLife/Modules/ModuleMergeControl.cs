/*
 * Edits the settings for merging two images and keeps them in step with three shared subject
 * entries: the merge ParameterSet and the element IDs of the first and second source image. The
 * constructor stores the entries, builds the controls and only then registers an observer, because
 * OnUpdateObserver writes straight into those controls. The two image buttons copy the image
 * selected in the experiment tree into their entry, and UpdateParameterUI then rebuilds the list
 * of merge dimensions from both image descriptions. The combo box and check box handlers read the
 * current ParameterSet, change one part, write it back and call SubjectManager.Update with this
 * panel's observer.
 */
namespace LASLife.Modules
{
	#region Using directives

	using System;
	using System.Drawing;
	using System.ComponentModel;
	//
	//Subject pattern
	using SoftwarePatterns;	
    using GUISubject;
    using MacroInterface;
    using static ImageProcessing.MergeFilter;
	//types: DMImage
	using TaldeVel;
	#endregion

	/// <summary>
	/// The panel keeps no copy of the images or parameters of its own; each handler reads the
	/// current value from the entries, so changes made elsewhere are picked up on the next read.
	/// </summary>
	public class ModuleMergeControl :  VelmeTro.GUI.LMSControlPanel 
	{
		#region Member Fields

		/// <summary>
		/// Loaded from the resource library in InitComponents.
		/// </summary>
		protected System.Drawing.Bitmap m_Bitmap_Chain;
		/// <summary>
		/// InitializeComponent is empty and never assigns this field, so the null check in Dispose
		/// is what keeps that call from failing.
		/// </summary>
		private System.ComponentModel.Container _components;

		/// <summary>
		/// The three entries come from the constructor and are shared with other code through the
		/// subject pattern; the panel both reads and writes them.
		/// </summary>
		private SoftwarePatterns.ITSubjectEntry<ImageProcessing.MergeFilter.ParameterSet> m_EntryMergeParams;
		private SoftwarePatterns.ITSubjectEntry<int> m_EntryFirstImageID;
		private SoftwarePatterns.ITSubjectEntry<int> m_EntrySecondImageID;
		/// <summary>
		/// Created in the constructor and registered on all three entries; Dispose releases it and
		/// sets it to null.
		/// </summary>
		protected SoftwarePatterns.IObserver m_Observer;

		#endregion

		#region LMS controls

		private VelmeTro.GUI.RALVONOFrameLabel lmsFrameLabel_Parameters;
		private VelmeTro.GUI.RALVONOFrameLabel lmsFrameLabel_Images;
		private VelmeTro.GUI.LMSLabel lmsLabel_MergeDims;
		private VelmeTro.GUI.LMSComboBox lmsComboBox_MergeDim;
		private VelmeTro.GUI.LMSCheckBox lmsCheckBox_RealWorldPositions;
		private VelmeTro.GUI.RALVONOTextBox lmsTextBox_FirstImage;
		private VelmeTro.GUI.RALVONOTextBox lmsTextBox_SecondImage;
		private VelmeTro.GUI.LMSButton lmsButton_FirstImage;
		private VelmeTro.GUI.LMSButton lmsButton_SecondImage;

		#endregion

		#region Member Methods

		/// <summary>
		/// The order matters: the entries must be stored before the controls are built, and the
		/// observer is registered last so that no update reaches OnUpdateObserver while its text
		/// boxes are still unassigned.
		/// </summary>
		public ModuleMergeControl( SoftwarePatterns.ITSubjectEntry<ImageProcessing.MergeFilter.ParameterSet> mergeParams, SoftwarePatterns.ITSubjectEntry<int> firstImage, SoftwarePatterns.ITSubjectEntry<int> secondImage ) : base()
		{
			this.LinkHelp( "DLG_process_merge_images.html" );

			m_EntryMergeParams = mergeParams;
			m_EntryFirstImageID = firstImage;
			m_EntrySecondImageID = secondImage;


			InitializeComponent();
			InitComponents();

			InitModule();

			m_Observer = SubjectManager.CreateObserver("ModuleMergeSettings");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(this.OnUpdateObserver);
			m_Observer.Register(m_EntryMergeParams);
			m_Observer.Register(m_EntryFirstImageID);
			m_Observer.Register(m_EntrySecondImageID);
		}

		private void InitModule() 
		{
			this.Name = "ModuleMergeControl";
		}

		/// <summary>
		/// Disposing the observer ends its registration on the entries; setting it to null makes a
		/// second Dispose call skip it.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (_components != null) 
				{
					_components.Dispose();
				}

				if (m_Observer != null)
				{
					m_Observer.Dispose();
					m_Observer = null;
				}
			}

			base.Dispose( disposing );
		}
    
		/// <summary>
		/// Builds the layout by hand. The dimension label, combo box, check box and both text boxes
		/// start disabled, and UpdateParameterUI turns the combo box, label and check box on once
		/// both images resolve.
		/// </summary>
		private void InitComponents()
		{

			PanelState = VelmeTro.GUI.ControlPanelState.Opened;
			PanelStyle = VelmeTro.GUI.ControlPanelStyle.Full;
			Visible = true;

			lmsFrameLabel_Parameters = new VelmeTro.GUI.RALVONOFrameLabel();
			lmsCheckBox_RealWorldPositions = new VelmeTro.GUI.LMSCheckBox();
			lmsComboBox_MergeDim = new VelmeTro.GUI.LMSComboBox();
			lmsFrameLabel_Images = new VelmeTro.GUI.RALVONOFrameLabel();
			lmsTextBox_FirstImage = new VelmeTro.GUI.RALVONOTextBox();
			lmsTextBox_SecondImage = new VelmeTro.GUI.RALVONOTextBox();
			lmsButton_FirstImage = new VelmeTro.GUI.LMSButton();
			lmsButton_SecondImage = new VelmeTro.GUI.LMSButton();
			lmsLabel_MergeDims = new VelmeTro.GUI.LMSLabel();

			// Layout stays suspended while children and properties are set and is resumed at the
			// end of the method, in reverse order.
			lmsFrameLabel_Parameters.SuspendLayout();
			lmsFrameLabel_Images.SuspendLayout();
			SuspendLayout();

			lmsFrameLabel_Parameters.Controls.Add(this.lmsCheckBox_RealWorldPositions);
			lmsFrameLabel_Parameters.Controls.Add(this.lmsComboBox_MergeDim);
			lmsFrameLabel_Parameters.Controls.Add(this.lmsLabel_MergeDims);
			lmsFrameLabel_Parameters.Font = new System.Drawing.Font("UniversCond", 8F);
			lmsFrameLabel_Parameters.LMSContextMenu = null;
			lmsFrameLabel_Parameters.Location = new System.Drawing.Point(392, 32);
			lmsFrameLabel_Parameters.Name = "lmsFrameLabel_Parameters";
			lmsFrameLabel_Parameters.Size = new System.Drawing.Size(240, 104);
			lmsFrameLabel_Parameters.TabIndex = 3;

			//
			// lmsLabel_MergeDims
			//
			lmsLabel_MergeDims.Font = new System.Drawing.Font("UniversCond", 8F);
			lmsLabel_MergeDims.LMSContextMenu = null;
			lmsLabel_MergeDims.Location = new System.Drawing.Point(124, 38);
			lmsLabel_MergeDims.Name = "lmsFrameLabel_Parameters";
			lmsLabel_MergeDims.Size = new System.Drawing.Size(90, 23);
			lmsLabel_MergeDims.TabIndex = 3;
			lmsLabel_MergeDims.Enabled = false;

			//
			// lmsComboBox_MergeDim
			//
			lmsComboBox_MergeDim.Font = new System.Drawing.Font("UniversCond", 8F);
			lmsComboBox_MergeDim.LMSContextMenu = null;
			lmsComboBox_MergeDim.Location = new System.Drawing.Point(20, 32);
			lmsComboBox_MergeDim.Name = "lmsComboBox_MergeDim";
			lmsComboBox_MergeDim.Size = new System.Drawing.Size(90, 23);
			lmsComboBox_MergeDim.ReadOnly = true;
			lmsComboBox_MergeDim.TabIndex = 4;
			// This handler rewrites the merge parameters, so any code that changes the selection
			// also changes the shared entry.
			lmsComboBox_MergeDim.SelectedIndexChanged += new EventHandler(lmsComboBox_MergeDim_SelectedIndexChanged);
			lmsComboBox_MergeDim.Enabled = false;
			// 
			// lmsCheckBox_RealWorldPositions
			// 
			lmsCheckBox_RealWorldPositions.Font = new System.Drawing.Font("UniversCond", 8F);
			lmsCheckBox_RealWorldPositions.ForeColor = System.Drawing.Color.Black;
			lmsCheckBox_RealWorldPositions.LMSContextMenu = null;
			lmsCheckBox_RealWorldPositions.Location = new System.Drawing.Point(20, 64);
			lmsCheckBox_RealWorldPositions.Name = "lmsCheckBox_RealWorldPositions";
			lmsCheckBox_RealWorldPositions.Size = new System.Drawing.Size(148, 23);
			lmsCheckBox_RealWorldPositions.TabIndex = 5;
			// The handler writes ApplyRealWorldPositions into the entry, so setting Checked from
			// code has the same effect as a user click.
			lmsCheckBox_RealWorldPositions.CheckedChanged += new EventHandler(lmsCheckBox_RealWorldPositions_CheckedChanged);
			lmsCheckBox_RealWorldPositions.Enabled = false;
			// 
			// lmsFrameLabel_Images
			// 
			lmsFrameLabel_Images.Controls.Add(this.lmsButton_SecondImage);
			lmsFrameLabel_Images.Controls.Add(this.lmsButton_FirstImage);
			lmsFrameLabel_Images.Controls.Add(this.lmsTextBox_SecondImage);
			lmsFrameLabel_Images.Controls.Add(this.lmsTextBox_FirstImage);
			lmsFrameLabel_Images.Font = new System.Drawing.Font("UniversCond", 8F);
			lmsFrameLabel_Images.LMSContextMenu = null;
			lmsFrameLabel_Images.Location = new System.Drawing.Point(16, 32);
			lmsFrameLabel_Images.Name = "lmsFrameLabel_Images";
			lmsFrameLabel_Images.Size = new System.Drawing.Size(368, 104);
			lmsFrameLabel_Images.TabIndex = 2;
			// 
			// lmsTextBox_FirstImage
			// 
			lmsTextBox_FirstImage.AutoSubmit = false;
			lmsTextBox_FirstImage.BackColor = System.Drawing.Color.White;
			lmsTextBox_FirstImage.Border = true;
			lmsTextBox_FirstImage.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			lmsTextBox_FirstImage.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			lmsTextBox_FirstImage.Font = new System.Drawing.Font("Arial", 8F);
			lmsTextBox_FirstImage.ForeColor = System.Drawing.Color.Black;
			lmsTextBox_FirstImage.LMSContextMenu = null;
			lmsTextBox_FirstImage.Location = new System.Drawing.Point(80, 32);
			lmsTextBox_FirstImage.Name = "lmsTextBox_FirstImage";
			lmsTextBox_FirstImage.Size = new System.Drawing.Size(280, 20);
			lmsTextBox_FirstImage.SubmitInterval = 2000;
			lmsTextBox_FirstImage.TabIndex = 1;
			lmsTextBox_FirstImage.Text = "";
			lmsTextBox_FirstImage.Enabled = false;
			//
			// lmsTextBox_SecondImage
			//
			lmsTextBox_SecondImage.AutoSubmit = false;
			lmsTextBox_SecondImage.BackColor = System.Drawing.Color.White;
			lmsTextBox_SecondImage.Border = true;
			lmsTextBox_SecondImage.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			lmsTextBox_SecondImage.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			lmsTextBox_SecondImage.Font = new System.Drawing.Font("Arial", 8F);
			lmsTextBox_SecondImage.ForeColor = System.Drawing.Color.Black;
			lmsTextBox_SecondImage.LMSContextMenu = null;
			lmsTextBox_SecondImage.Location = new System.Drawing.Point(80, 64);
			lmsTextBox_SecondImage.Name = "lmsTextBox_SecondImage";
			lmsTextBox_SecondImage.Size = new System.Drawing.Size(280, 20);
			lmsTextBox_SecondImage.SubmitInterval = 2000;
			lmsTextBox_SecondImage.TabIndex = 3;
			lmsTextBox_SecondImage.Text = "";
			lmsTextBox_SecondImage.Enabled = false;
			//
			// lmsButton_FirstImage
			//
			lmsButton_FirstImage.CornerType = VelmeTro.GUI.RoundedCorner.Round3;
			lmsButton_FirstImage.FixAlignment = true;
			lmsButton_FirstImage.FixButtonSize = VelmeTro.GUI.ButtonSize.Big;
			lmsButton_FirstImage.Font = new System.Drawing.Font("UniversCond", 8F);
			lmsButton_FirstImage.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			lmsButton_FirstImage.LMSContextMenu = null;
			lmsButton_FirstImage.Location = new System.Drawing.Point(16, 32);
			lmsButton_FirstImage.Name = "lmsButton_FirstImage";
			lmsButton_FirstImage.SecondTextLine = "";
			lmsButton_FirstImage.Size = new System.Drawing.Size(64, 21);
			lmsButton_FirstImage.TabIndex = 4;
			lmsButton_FirstImage.Valid = false;
			lmsButton_FirstImage.Click += new EventHandler(lmsButton_FirstImage_Click);
			// 
			// lmsButton_SecondImage
			// 
			lmsButton_SecondImage.CornerType = VelmeTro.GUI.RoundedCorner.Round3;
			lmsButton_SecondImage.FixAlignment = true;
			lmsButton_SecondImage.FixButtonSize = VelmeTro.GUI.ButtonSize.Big;
			lmsButton_SecondImage.Font = new System.Drawing.Font("UniversCond", 8F);
			lmsButton_SecondImage.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			lmsButton_SecondImage.LMSContextMenu = null;
			lmsButton_SecondImage.Location = new System.Drawing.Point(16, 64);
			lmsButton_SecondImage.Name = "lmsButton_SecondImage";
			lmsButton_SecondImage.SecondTextLine = "";
			lmsButton_SecondImage.Size = new System.Drawing.Size(64, 21);
			lmsButton_SecondImage.TabIndex = 7;
			lmsButton_SecondImage.Valid = false;
			lmsButton_SecondImage.Click += new EventHandler(lmsButton_SecondImage_Click);

			Controls.Add(lmsFrameLabel_Parameters);
			Controls.Add(lmsFrameLabel_Images);

			// Captions come from resource IDs and are assigned after all controls have been added.
			lmsFrameLabel_Parameters.Text = ResLibrary.ResObj.Instance.GetString( "ID_Process_MergeOptions" );
			lmsLabel_MergeDims.Text = ResLibrary.ResObj.Instance.GetString( "ID_Process_MergeDimensions" );
			lmsCheckBox_RealWorldPositions.Text = ResLibrary.ResObj.Instance.GetString( "ID_Process_MergeRealWorldPos" );
			lmsFrameLabel_Images.Text = ResLibrary.ResObj.Instance.GetString( "ID_Process_MergeSourceImages" );
			lmsButton_FirstImage.Text = ResLibrary.ResObj.Instance.GetString( "ID_Process_MergeFirstImages" );
			lmsButton_SecondImage.Text = ResLibrary.ResObj.Instance.GetString( "ID_Process_MergeSecondImages" );
			this.Text = ResLibrary.ResObj.Instance.GetString( "ID_Process_MergeImages" );

			m_Bitmap_Chain = ResLibrary.ResObj.Instance.GetBitmap( "ID_Bitmap_Chain" );

			PanelState = VelmeTro.GUI.ControlPanelState.Opened;
			PanelStyle = VelmeTro.GUI.ControlPanelStyle.Full;
			Size = new System.Drawing.Size(648, 158);
			CornerType = VelmeTro.GUI.RoundedCorner.Round3;

			lmsFrameLabel_Images.ResumeLayout();
			lmsFrameLabel_Parameters.ResumeLayout();
			ResumeLayout();
		}

		#endregion    

		private void InitializeComponent()
		{
		}

		#region IObserver Members

		/// <summary>
		/// Each entry is checked on its own, so one call can handle several changes. The image
		/// entries are handled before the merge parameters, so the combo box list is rebuilt before
		/// the parameters pick its selected item.
		/// </summary>
		public void OnUpdateObserver(object source, System.EventArgs e)
		{
			// Entry for the first image has changed 
			if (m_Observer.HasEntryChanged(m_EntryFirstImageID)) 
			{
				// An ID that no longer resolves to an image clears the text box instead of leaving
				// the old name.
				DMImage image = GUISubject.DataManager.RetrieveImage( m_EntryFirstImageID.Get() );
				if( null != image )
					lmsTextBox_FirstImage.Text = image.Name.ToString();
				else
					lmsTextBox_FirstImage.Text = "";
				lmsTextBox_FirstImage.Refresh();

				//Possibly the intersection of the two images has changed.
				UpdateParameterUI();
			}

			// Entry for the second image has changed 
			if (m_Observer.HasEntryChanged(m_EntrySecondImageID)) 
			{
				DMImage image = GUISubject.DataManager.RetrieveImage( m_EntrySecondImageID.Get() );
				if( null != image )
					lmsTextBox_SecondImage.Text = image.Name.ToString();
				else
					lmsTextBox_SecondImage.Text = "";
				lmsTextBox_SecondImage.Refresh();

				//Possibly the intersection of the two images has changed.
				UpdateParameterUI();
			}

			// Entry for the merge parameters has changed 
			if (m_Observer.HasEntryChanged(m_EntryMergeParams)) 
			{
				ImageProcessing.MergeFilter.ParameterSet parameters = m_EntryMergeParams.Get();
				bool applyRealWorld = parameters.ApplyRealWorldPositions;

				// A channel merge maps to the literal item "Channel"; otherwise the item is the
				// tag of MergeDimension. Either string only selects something if UpdateParameterUI
				// put it into the list.
				string dimType = parameters.ChannelMerge? "Channel" : DMDimensionDescription.GetDimensionTagFor(parameters.MergeDimension);
				this.lmsComboBox_MergeDim.SelectedItem = dimType;

				// Checked is assigned only when it differs, so an unchanged value does not run the
				// CheckedChanged handler, which would write the entry back again.
				if( this.lmsCheckBox_RealWorldPositions.Checked != applyRealWorld )
					this.lmsCheckBox_RealWorldPositions.Checked = applyRealWorld;
			}
		}

		#endregion

		#region UI Events

		/// <summary>
		/// Takes whatever element is selected in the experiment tree. If it is not an image, the
		/// entry and text box are left unchanged, but UpdateParameterUI still runs and rebuilds the
		/// list from the current entries.
		/// </summary>
		public void lmsButton_FirstImage_Click(object sender, System.EventArgs e)
		{
			DMImage image = GUISubject.DataManager.RetrieveImage( GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Get() );

			if( null != image )
			{
				m_EntryFirstImageID.Set( image.GetElementID() );
				lmsTextBox_FirstImage.Text = image.Name.ToString();
				lmsTextBox_FirstImage.Refresh();
				// Called without an argument, unlike the combo box and check box handlers, which
				// pass this panel's observer.
				SubjectManager.Update();
			}

			UpdateParameterUI();
		}

		/// <summary>
		/// Mirrors lmsButton_FirstImage_Click for the second image entry and text box.
		/// </summary>
		public void lmsButton_SecondImage_Click(object sender, System.EventArgs e)
		{
			DMImage image = GUISubject.DataManager.RetrieveImage( GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Get() );

			if( null != image )
			{
				m_EntrySecondImageID.Set( image.GetElementID() );
				lmsTextBox_SecondImage.Text = image.Name.ToString();
				lmsTextBox_SecondImage.Refresh();
				SubjectManager.Update();
			}

			UpdateParameterUI();
		}

		/// <summary>
		/// Read, change, write: only ApplyRealWorldPositions is changed, and the other fields of
		/// the set keep their current values.
		/// </summary>
		private void lmsCheckBox_RealWorldPositions_CheckedChanged(object sender, System.EventArgs e)
		{
			ImageProcessing.MergeFilter.ParameterSet parameters = m_EntryMergeParams.Get();

			parameters.ApplyRealWorldPositions = this.lmsCheckBox_RealWorldPositions.Checked;
			// The changed set is written back with Set so that the entry, not just the local
			// variable, holds the new flag.
			m_EntryMergeParams.Set( parameters );
			SubjectManager.Update( m_Observer );
		}

		/// <summary>
		/// Turns the selected item into ChannelMerge and MergeDimension and decides whether
		/// real-world positions can be offered for that choice.
		/// </summary>
		private void lmsComboBox_MergeDim_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			bool realWorldEnabled = false;
			
			//Determine the merge dims
			ImageProcessing.MergeFilter.ParameterSet parameters = m_EntryMergeParams.Get();

			string dimType = this.lmsComboBox_MergeDim.SelectedItem as string;
			// This literal must match the item added in UpdateParameterUI and the one chosen in
			// OnUpdateObserver.
			if( dimType == "Channel" )
			{
				parameters.ChannelMerge = true;
				// A channel merge has no merge dimension, so it is set to UNDEF and the real-world
				// check box stays disabled.
				parameters.MergeDimension = EDimIdentifier.UNDEF;
			}
			else
			{
				parameters.ChannelMerge = false;
				// Real-world positions are offered only if both images have the chosen dimension.
				// For example, if TIME is chosen and only the first image has a time dimension,
				// the check box is disabled.
				parameters.MergeDimension =  DMDimensionDescription.GetDimensionIDFor(dimType);
				DMImage firstImage = GUISubject.DataManager.RetrieveImage( m_EntryFirstImageID.Get() );
				if( null != firstImage )
				{
					DMImage secondImage = GUISubject.DataManager.RetrieveImage( m_EntrySecondImageID.Get() );
					if( null != secondImage )
						realWorldEnabled = firstImage.GetImageDescription().HasDimension(parameters.MergeDimension ) && secondImage.GetImageDescription().HasDimension(parameters.MergeDimension );
				}
			}

			// The entry is written before the check box is unchecked. If it was checked, its
			// handler runs next and reads this already updated set, so the new dimension is kept
			// when the flag is cleared.
			m_EntryMergeParams.Set( parameters );
			this.lmsCheckBox_RealWorldPositions.Enabled = realWorldEnabled;
			// Every new selection resets the real-world option to off.
			this.lmsCheckBox_RealWorldPositions.Checked = false;
			SubjectManager.Update( m_Observer );
		}

		#endregion

		#region Update UI

		/// <summary>
		/// Rebuilds the dimension choices from the two current images. Without both images, the
		/// list stays empty and the parameter controls are disabled.
		/// </summary>
		private void UpdateParameterUI()
		{
			// Cleared first so that repeated calls do not pile up duplicate items.
			this.lmsComboBox_MergeDim.Items.Clear(); 

			bool imagesSelected = false;

			DMImage firstImage = GUISubject.DataManager.RetrieveImage( m_EntryFirstImageID.Get() );
			if( null != firstImage )
			{
				DMImage secondImage = GUISubject.DataManager.RetrieveImage( m_EntrySecondImageID.Get() );
				if( null != secondImage )
				{
					imagesSelected = true;

					DMImageDescription imgDesc1 = firstImage.GetImageDescription();
					DMImageDescription imgDesc2 = secondImage.GetImageDescription();

					// A channel merge is offered only when neither image has a PHI or a PARAMETER
					// dimension.
					bool multExists = imgDesc1.HasDimension( EDimIdentifier.PHI ) 
									 || imgDesc2.HasDimension( EDimIdentifier.PHI ) 
									 || imgDesc1.HasDimension( EDimIdentifier.PARAMETER ) 
									 || imgDesc2.HasDimension( EDimIdentifier.PARAMETER );

					if( !multExists )
					{
						this.lmsComboBox_MergeDim.Items.Add( "Channel" );
					}

					// The TIME tag is always offered, even when neither image has a time
					// dimension.
					string dims = DMDimensionDescription.GetDimensionTagFor(EDimIdentifier.TIME);
					this.lmsComboBox_MergeDim.Items.Add( dims );
					// The union of both images' dimension tags, first image first, with repeats
					// skipped by Contains. For example, tags X,Y,Z and X,Y,C with no PHI or
					// PARAMETER give Channel, the time tag, X, Y, Z, C.
					for( int iDim=0; iDim<imgDesc1.NumberOfDimensions; ++iDim )
					{
						string dimString = imgDesc1.GetDimDescription(iDim).DimensionTag;
						if( false == this.lmsComboBox_MergeDim.Items.Contains( dimString ) )
							this.lmsComboBox_MergeDim.Items.Add( dimString );
					}
					for( int iDim=0; iDim<imgDesc2.NumberOfDimensions; ++iDim )
					{
						string dimString = imgDesc2.GetDimDescription(iDim).DimensionTag;
						if( false == this.lmsComboBox_MergeDim.Items.Contains( dimString ) )
							this.lmsComboBox_MergeDim.Items.Add( dimString );
					}
				}
			}
												  
			// The check box is enabled here even when the selected dimension rules it out; the
			// combo box handler sets its final state.
			this.lmsComboBox_MergeDim.Enabled = imagesSelected;
			this.lmsLabel_MergeDims.Enabled = imagesSelected;
			this.lmsCheckBox_RealWorldPositions.Enabled = imagesSelected;

			// Picks the first item: "Channel" when it is offered, otherwise the TIME tag.
			if( imagesSelected )
				this.lmsComboBox_MergeDim.SelectedIndex = 0;
		}

		#endregion

	}
}
