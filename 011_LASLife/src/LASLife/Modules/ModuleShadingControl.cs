/*
 * A Windows Forms panel lets the user pick two data-manager elements, a source and a shading
 * image, from the current tree selection and publishes their integer IDs into the two subject
 * entries given to the constructor. Each button copies the selected element's name into a
 * read-only text box and keeps its ID in that box's Tag. updateParams then reads both Tags back,
 * looks the elements up again, sets the subject entries and runs a size check that shows a warning
 * box on a likely mismatch. Lookup errors go to a debug tracer instead of propagating, and an
 * observer created at construction is disposed with the control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SoftwarePatterns;
using VelmeTro.GUI;
using TaldeVel;

namespace LASLife.Modules{
	public class ModuleShadingControl : LMSControlPanel
	{
		private RALVONOFrameLabel SourceImagesFrame;
		private RALVONOTextBox FirstImageName;
		private RALVONOTextBox SecondImageName;
		private LMSButton SetFirstImageButton;
		private LMSButton SetSecondImageButton;
		private System.ComponentModel.Container _components = null;

		/// <summary>
		/// Receives the first element's ID whenever the factory returns any element for it, so a
		/// collection can be stored here; m_secondImage only ever receives the ID of a DMImage.
		/// </summary>
		private ITSubjectEntry<int> m_firstImage;
		private ITSubjectEntry<int> m_secondImage;

		/// <summary>
		/// Created in the constructor for the "ModuleShadingSettings" subject and released in
		/// Dispose; its handler, OnUpdateObserver, does nothing.
		/// </summary>
		protected IObserver m_Observer = null;
		protected IObserver m_Observer2 = null;
		protected IObserver m_ObserverChangeButtons = null;

		public ModuleShadingControl(ITSubjectEntry<int> firstImage, ITSubjectEntry<int> secondImage)
		{
			this.LinkHelp("DLG_process_Shading_images.html");

			m_firstImage = firstImage;
			m_secondImage = secondImage;
				
			// The observer is attached before any child control exists, which is harmless only
			// because its handler never touches the controls.
			m_Observer = SubjectManager.CreateObserver( "ModuleShadingSettings");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

			// InitializeComponent is empty; the child controls are built by InitComponents, which
			// must run before either button can be clicked.
			InitializeComponent();

			this.InitComponents();
			this.InitModule();
		}
		

		private void InitModule() 
		{
			this.Name = "ModuleShadingControl";
		}
		
		#region Initializations
		void InitComponents() 
		{
			this.SourceImagesFrame = new VelmeTro.GUI.RALVONOFrameLabel();
			this.FirstImageName = new VelmeTro.GUI.RALVONOTextBox();
			this.SecondImageName = new VelmeTro.GUI.RALVONOTextBox();
			this.SetFirstImageButton = new VelmeTro.GUI.LMSButton();
			this.SetSecondImageButton = new VelmeTro.GUI.LMSButton();
			// Paired with the two ResumeLayout calls at the end so that adding and sizing the
			// children does not trigger a layout pass per property.
			this.SourceImagesFrame.SuspendLayout();
			this.SuspendLayout();
			// 
			// SourceImagesFrame
			// 
			this.SourceImagesFrame.Controls.Add(this.SetSecondImageButton);
			this.SourceImagesFrame.Controls.Add(this.SetFirstImageButton);
			this.SourceImagesFrame.Controls.Add(this.SecondImageName);
			this.SourceImagesFrame.Controls.Add(this.FirstImageName);
			// Frame at (16,32), 368x104, inside the 400x152 panel; the boxes and buttons are
			// placed relative to the frame at y 32 and y 64.
			this.SourceImagesFrame.Font = new Font("UniversCond", 8F);
			this.SourceImagesFrame.LMSContextMenu = null;
			this.SourceImagesFrame.Location = new Point(16, 32);
			this.SourceImagesFrame.Name = "SourceImagesFrame";
			this.SourceImagesFrame.Size = new Size(368, 104);
			this.SourceImagesFrame.TabIndex = 2;
			this.SourceImagesFrame.Text = "Set Sources from Selected Image or Collection";
			// 
			// FirstImageName
			// 
			this.FirstImageName.AutoSubmit = false;
			this.FirstImageName.BackColor = Color.White;
			this.FirstImageName.Border = true;
			this.FirstImageName.BorderColorBottom = Color.FromArgb(127, 128, 128);
			this.FirstImageName.BorderColorTop = Color.FromArgb(35, 39, 46);
			this.FirstImageName.Font = new Font("Arial", 8F);
			this.FirstImageName.ForeColor = Color.Black;
			this.FirstImageName.LMSContextMenu = null;
			this.FirstImageName.Location = new Point(80, 32);
			this.FirstImageName.Name = "FirstImageName";
			this.FirstImageName.Size = new Size(280, 20);
			this.FirstImageName.SubmitInterval = 2000;
			this.FirstImageName.TabIndex = 1;
			this.FirstImageName.Text = "";
			// Disabled so the user cannot type a name that has no matching ID in Tag.
			this.FirstImageName.Enabled = false;
			// 
			// SecondImageName
			// 
			this.SecondImageName.AutoSubmit = false;
			this.SecondImageName.BackColor = Color.White;
			this.SecondImageName.Border = true;
			this.SecondImageName.BorderColorBottom = Color.FromArgb(127, 128, 128);
			this.SecondImageName.BorderColorTop = Color.FromArgb(35, 39, 46);
			this.SecondImageName.Font = new Font("Arial", 8F);
			this.SecondImageName.ForeColor = Color.Black;
			this.SecondImageName.LMSContextMenu = null;
			this.SecondImageName.Location = new Point(80, 64);
			this.SecondImageName.Name = "SecondImageName";
			this.SecondImageName.Size = new Size(280, 20);
			this.SecondImageName.SubmitInterval = 2000;
			this.SecondImageName.TabIndex = 3;
			this.SecondImageName.Text = "";
			this.SecondImageName.Enabled = false;
			// 
			// SetFirstImageButton
			// 
			this.SetFirstImageButton.CornerType = VelmeTro.GUI.RoundedCorner.DisableCorner;
			this.SetFirstImageButton.FixAlignment = true;
			this.SetFirstImageButton.FixButtonSize = VelmeTro.GUI.ButtonSize.OneItem;
			this.SetFirstImageButton.Font = new Font("UniversCond", 8F);
			this.SetFirstImageButton.ForeColor = Color.FromArgb(255, 255, 255);
			this.SetFirstImageButton.LMSContextMenu = null;
			this.SetFirstImageButton.Location = new Point(16, 32);
			this.SetFirstImageButton.Name = "SetFirstImageButton";
			this.SetFirstImageButton.SecondTextLine = "";
			this.SetFirstImageButton.Size = new Size(64, 21);
			this.SetFirstImageButton.TabIndex = 4;
			this.SetFirstImageButton.Text = "Source >>";
			this.SetFirstImageButton.Valid = false;
			// Both buttons route to the same helper, each passing its own text box.
			this.SetFirstImageButton.Click += new System.EventHandler(this.SetFirstImageButton_Click);
			// 
			// SetSecondImageButton
			// 
			this.SetSecondImageButton.CornerType = VelmeTro.GUI.RoundedCorner.DisableCorner;
			this.SetSecondImageButton.FixAlignment = true;
			this.SetSecondImageButton.FixButtonSize = VelmeTro.GUI.ButtonSize.OneItem;
			this.SetSecondImageButton.Font = new Font("UniversCond", 8F);
			this.SetSecondImageButton.ForeColor = Color.FromArgb(255, 255, 255);
			this.SetSecondImageButton.LMSContextMenu = null;
			this.SetSecondImageButton.Location = new Point(16, 64);
			this.SetSecondImageButton.Name = "SetSecondImageButton";
			this.SetSecondImageButton.SecondTextLine = "";
			this.SetSecondImageButton.Size = new Size(64, 21);
			this.SetSecondImageButton.TabIndex = 7;
			this.SetSecondImageButton.Text = "Shading  >>";
			this.SetSecondImageButton.Valid = false;
			this.SetSecondImageButton.Click += new System.EventHandler(this.SetSecondImageButton_Click);
			// 
			// ModuleShadingControl
			// 
			this.Size = new Size(400, 152);
			this.Controls.Add(this.SourceImagesFrame);
			this.Name = "ModuleShadingControl";
			this.Text = "Shading Images";
			this.SourceImagesFrame.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region dispose
		protected override void Dispose( bool disposing )
		{
			// Managed resources are released only on an explicit Dispose; the observer is nulled
			// so a second Dispose call skips it.
			if (disposing)
			{
				if(m_Observer!=null)
				{
					m_Observer.Dispose();
					m_Observer=null;
				}
				if ( _components != null )
				{
					_components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		/// <summary>
		/// Kept empty; the constructor calls it and then InitComponents, which does the real
		/// building.
		/// </summary>
		private void InitializeComponent()
		{
		}

		/// <summary>
		/// Resolves the tree's current selection and, if it is found, writes its name into the
		/// given box and its ID into the box's Tag. A selected ID of 0 or below counts as no
		/// selection: no lookup is made, the box keeps its old contents, and updateParams still
		/// re-publishes whatever the two Tags already hold.
		/// </summary>
		private void setControlToCurrentImage(RALVONOTextBox control) 
		{
			//Get the selected element ID (current selection)
			DMObject element = null;
			// Convert.ToInt32 turns a null value into 0, which the next test treats as nothing
			// selected.
			int _selectedElementID = Convert.ToInt32 (GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Get());
			if(_selectedElementID > 0)
			{
				try
				{
					// A DMException is only traced; element stays null and the box is left
					// unchanged.
					element = GUISubject.DataManager.Instance.Factory.GetElement(_selectedElementID);
				}
				catch(DMException ex)
				{
					DebugTracer tracer = new DebugTracer();
					tracer.Write(ex);
					tracer.Trace();
				}
			}

			//Check if element was retrieved
			if(element != null && element is object) 
			{
				DMObject finalDMObject = element;
				control.Text = finalDMObject.Name.ToString();
				// The ID is boxed into Tag as an int; updateParams converts it back with
				// Convert.ToInt32.
				control.Tag = _selectedElementID;
				control.Refresh();
			}
			// Runs whether or not the box changed, so each click re-sends both IDs and may repeat
			// the size warning.
			updateParams();
		}

		#region Observer

		/// <summary>
		/// OnParamChanged.
		/// Sets the characteristics of this module.
		/// </summary>
		public void OnParamChanged( object source, EventArgs e )
		{
			// Public hook that re-publishes the current selections without changing either text
			// box.
			updateParams();
		}


		/// <summary>
		/// Takes values from the panel and stores them into the subject
		/// </summary>
		private void updateParams()
		{
			try
			{
				// Both elements are fetched again from their stored IDs rather than reused from
				// the button click, so the check always sees the factory's current objects.
				DMObject element1=null, element2=null;
				int elementID;
				// An unset Tag leaves its subject entry untouched and its element null, which
				// later makes warnWhenIncompatible return at once.
				if(FirstImageName.Tag!=null)
				{
					elementID = Convert.ToInt32(FirstImageName.Tag);
					element1 = GUISubject.DataManager.Instance.Factory.GetElement(elementID);
					if(element1 != null && element1 is object)
						m_firstImage.Set(elementID);
				}
				if(SecondImageName.Tag!=null)
				{
					elementID = Convert.ToInt32(SecondImageName.Tag);
					element2 = GUISubject.DataManager.Instance.Factory.GetElement(elementID);
					if(element2 != null && element2 is DMImage)
						m_secondImage.Set(elementID);
				}
				// Called even when only one side is set; the null test inside turns that case into
				// a no-op.
				warnWhenIncompatible(element1, element2);
			}
			catch(Exception e)
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write(e);
				tracer.Trace();
			}
		}
	
		private void warnWhenIncompatible(DMObject element1, DMObject element2)
		{
			// No warning can be shown until both sides are known, and a collection as the first
			// element is not checked at all.
			if(element1 == null || element2 == null)
				return;
			if(element1 is DMCollection)
				return;
			DMImage image1 = null;
			DMImage image2 = null;
			if(element1 is object)
				image1 = element1 as DMImage;
			// Sizes start at 0, so a dimension missing from both images compares as equal, and a
			// dimension present on only one side compares its count against 0.
			uint image1X = 0, image1Y = 0, image1Z = 0, image1T = 0, image1CHANNELS = 0;
			if(element2 is object)
				image2 = element2 as DMImage;
			uint image2X = 0, image2Y = 0, image2Z = 0, image2T = 0, image2CHANNELS = 0;

			DMImageDescription desc;
			DMDimensionDescription dim;
			desc = image1.GetImageDescription();
			if(desc != null)
			{
				if(desc.HasDimension(EDimIdentifier.Dimension_X))
				{
					dim = desc.GetDimDescription(EDimIdentifier.Dimension_X);
					image1X = (uint) dim.NumberOfElements;
				}
				if(desc.HasDimension(EDimIdentifier.Dimension_Y))
				{
					dim = desc.GetDimDescription(EDimIdentifier.Dimension_Y);
					image1Y = (uint) dim.NumberOfElements;
				}
				if(desc.HasDimension(EDimIdentifier.DimensionZ))
				{
					dim = desc.GetDimDescription(EDimIdentifier.DimensionZ);
					image1Z = (uint) dim.NumberOfElements;
				}
				if(desc.HasDimension(EDimIdentifier.DimensionT))
				{
					dim = desc.GetDimDescription(EDimIdentifier.DimensionT);
					image1T = (uint) dim.NumberOfElements;
				}
				image1CHANNELS = (uint)desc.NumberOfChannels;
			}
			desc = image2.GetImageDescription();
			if(desc != null)
			{
				if(desc.HasDimension(EDimIdentifier.Dimension_X))
				{
					dim = desc.GetDimDescription(EDimIdentifier.Dimension_X);
					image2X = (uint) dim.NumberOfElements;
				}
				if(desc.HasDimension(EDimIdentifier.Dimension_Y))
				{
					dim = desc.GetDimDescription(EDimIdentifier.Dimension_Y);
					image2Y = (uint) dim.NumberOfElements;
				}
				if(desc.HasDimension(EDimIdentifier.DimensionZ))
				{
					dim = desc.GetDimDescription(EDimIdentifier.DimensionZ);
					image2Z = (uint) dim.NumberOfElements;
				}
				if(desc.HasDimension(EDimIdentifier.DimensionT))
				{
					dim = desc.GetDimDescription(EDimIdentifier.DimensionT);
					image2T = (uint) dim.NumberOfElements;
				}
				image2CHANNELS = (uint)desc.NumberOfChannels;
			}
			// Trace: 512x512 with equal Z, T and channels returns quietly. 512x512 with Z 1
			// against Z 20 also passes, because one side is not a real stack; T and channel
			// differences are ignored in that branch. Z 10 against Z 20 warns. 512x512 against
			// 256x256 warns whatever the stack sizes are.
			bool compatible = true;
			if(image1X == image2X && image1Y == image2Y)
				if(image1Z == image2Z && image1T == image2T &&
					image1CHANNELS == image2CHANNELS)
					return; //major compatibility
				else //some middle dimensions do not match
					if(image1Z<2 || image2Z<2) //no real stack on one side, so we should do OK
						return; //end OK
					else //both are stacks that do not match
						compatible = false;
			else //incompatible image size - it does not matter what happens in stack dimensions
				compatible=false;

			// Only a warning; both IDs are already stored in the subject entries and nothing is
			// undone.
			if(!compatible)
				RALVONOMessageBox.Show("Images may not be of compatible size", "Shading");
		}

		/// <summary>
		/// OnUpdateObserver.
		/// </summary>
		public void OnUpdateObserver( object source, EventArgs e )
		{
		}
	
		/// <summary>
		/// Fills the first box from the current tree selection.
		/// </summary>
		public void SetFirstImageButton_Click(object sender, EventArgs e) 
		{
			setControlToCurrentImage(FirstImageName);
		}

		/// <summary>
		/// Fills the second box; its ID reaches m_secondImage only if the element is a DMImage.
		/// </summary>
		public void SetSecondImageButton_Click(object sender, EventArgs e) 
		{
			setControlToCurrentImage(SecondImageName);
		}
		#endregion
	}
}
