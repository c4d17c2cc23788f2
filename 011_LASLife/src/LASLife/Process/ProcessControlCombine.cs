/*
 * Builds a preview image by combining a first image either with a second image or with a constant,
 * using a Combine filter whose settings come from a shared subject node. The module control and
 * this class share three subject entries: the parameter set and the two image IDs. An observer
 * watches the parameter set and the experiment tree's selected element. When either changes, it
 * discards the cached preview and recomputes which buttons are enabled. CreateTempResultImage
 * reads those entries, runs a new Combine instance and, when rescaling is off, fixes each
 * channel's range to its full bit depth.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

using VelmeTro.GUI;
using GUISubject;

using LASLife.Modules;
using LASLife.GUI;

using ImageConversion;

using TaldeVel;
using ImageProcessing;

using SoftwarePatterns;
using System.Diagnostics;


namespace LASLife.Process
{
	/// <summary>
	/// Summary description for ProcessControlCombine.
	/// </summary>
	public class ProcessControlCombine : LASLife.Process.ProcessControlWithSingleViewer
	{
		private IObserver m_Observer;
		private SubjectNode m_ProcessControlCombineSubject;

		private ModuleCombineControl m_ModuleCombineControl;

		/// <summary>
		/// Replaced on every preview run, so Cancel stops whichever instance was created last.
		/// </summary>
		private Combine m_Combine = null;
		
		private ProcessFilterProgressAdapter m_ProgressAdapter = null;
		
		/// <summary>
		/// Name of the first image, cached by OnUpdateObserver; Apply uses it as the base name when
		/// it is not empty.
		/// </summary>
		private string mImageName = "";

		public ProcessControlCombine()
		{
			// Create our custom subject node, filters and a progress adapter
			Name = "ProcessControlCombine";
			m_ProcessControlCombineSubject = new SubjectNode();
			m_Combine            = new Combine();
			m_ProgressAdapter    = new ProcessFilterProgressAdapter( m_Combine, m_ProcessControlCombineSubject.Progress );

			// Create our observer
			m_Observer = SubjectManager.CreateObserver( "ProcessControlCombine" );
			m_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register( m_ProcessControlCombineSubject.CombineParameterSet );
			m_Observer.Register( ExpTreeSubjectNode.Instance.SelectedElementID );

			m_ModuleCombineControl = new ModuleCombineControl(m_ProcessControlCombineSubject.CombineParameterSet,
															  m_ProcessControlCombineSubject.FirstImageID,
															  m_ProcessControlCombineSubject.SecondImageID);
			

			Initialize("ID_Process_Combine", m_ProcessControlCombineSubject, m_ModuleCombineControl, false, true);
			// The control is usable only if the current tree selection passes the 2D,
			// single-channel check.
			Operational = VerifyCurrentlySelectedImage();

		}

		protected override void Dispose( bool disposing )
		{
			// The base is disposed first, then the observer is unhooked and disposed, then the
			// subject.
			base.Dispose( disposing );
			// Release the observer
			if (m_Observer != null)
			{
				m_Observer.UpdateEvent -= new SoftwarePatterns.ObserverUpdateHandler(OnUpdateObserver);
				m_Observer.Dispose();
				m_Observer = null;
			}

			// Release the subject
			if ( m_ProcessControlCombineSubject != null )
			{
				m_ProcessControlCombineSubject.Dispose();
				m_ProcessControlCombineSubject = null;
			}

		}

		// We can only operate on a loaded image
		protected override bool VerifyCurrentlySelectedImage()
		{
			// Requires two dimensions and one channel.
			return VerifyCurrentlySelectedImage(2, 1);
		}
		
		// checks if the image has additional requirements
		protected override bool VerifyCurrentlySelectedImage(int requiredDimensionCount, int requiredChannelCount)
		{
			bool operational = false;
			
			int selectedElementID;
			selectedElementID = ExpTreeSubjectNode.Instance.SelectedElementID.Get();
			
			// Get the currently selected image as a DMImage from the data manager
			DMImage selectedDMImage = DataManager.RetrieveImage( selectedElementID );
			if ( selectedDMImage != null )
			{
				// If no image is retrieved for the selected ID, this check is skipped and the
				// result stays false.
				operational = ImageProcessing.Filter.VerifyImage((IImage)selectedDMImage, requiredDimensionCount, requiredChannelCount);
			}
			return operational;
		}

		// Create the image
		protected override DMImage CreateTempResultImage()
		{	
			CombineTool.ParameterSet combineParam;
			combineParam = m_ProcessControlCombineSubject.CombineParameterSet.Get();

			DMImage tempImage = null;
			DMImage image1 = null;
			DMImage image2 = null;
			// An ID of 0 means no image has been chosen in the module.
			int image1Id = m_ProcessControlCombineSubject.FirstImageID.Get();
			int image2Id = m_ProcessControlCombineSubject.SecondImageID.Get();

			try
			{	
				// get referenced images:
				DMObject objRef1 = DataManager.Instance.Factory.GetElement(image1Id);
				if (objRef1!=null && objRef1 is DMImage)
					image1 = objRef1 as DMImage;
				DMObject objRef2 = DataManager.Instance.Factory.GetElement(image2Id);
				if (objRef2!=null && objRef2 is DMImage)
					image2 = objRef2 as DMImage;


				// at least one image needs to be in any case
				// (at least one means referencing the same image twice is allowed)
				if (image1==null || (image2==null && combineParam.ConstantMode==false))
				{
					// The first image is always required, but the second is optional in constant
					// mode. For example, first=5, second=0 with ConstantMode true continues; the
					// same IDs with ConstantMode false return null.
					return null;
				}

				m_Combine = new Combine();

				m_Combine.SetParameters(combineParam.Operation,
										combineParam.AbsoluteValue,
										combineParam.Output12Bit,
										combineParam.Rescale,
										combineParam.ConstantMode,
										combineParam.ConstantValue );
				
				m_Combine.InputImage = image1;
				// In constant mode the first image also fills the second input slot, and the
				// second image ID is ignored.
				if (combineParam.ConstantMode)
					m_Combine.InputImage_Post = image1;
				else
					m_Combine.InputImage_Post = image2;
				
				// The adapter is rebuilt so progress reports come from this new Combine instance
				// rather than the one created earlier.
				m_ProgressAdapter    = new ProcessFilterProgressAdapter( m_Combine, m_ProcessControlCombineSubject.Progress );

				m_Combine.GenerateOutputData();
				tempImage    = (DMImage)m_Combine.OutputImage;

				// if rescaling is not checked: set fixed channel minimum and maximum
				if (!combineParam.Rescale)
				{
					// The description is edited as a copy and written back per channel, then to
					// the image; without SetImageDescription the new ranges would not apply.
					DMImageDescription imageDescription = tempImage.GetImageDescription();					
					for (int channel=0;channel<imageDescription.NumberOfChannels;channel++)
					{
						DMChannelDescription channelDescription = imageDescription.GetChannelDescription(channel);
						channelDescription.Min = 0;
						// Full range of the channel's bit depth, e.g. Resolution 12 gives 0..4095
						// and 8 gives 0..255.
						channelDescription.Max = (1<<(int)channelDescription.Resolution)-1;
						imageDescription.SetChannelDescription( channelDescription, channel);
					
					}
					tempImage.SetImageDescription(imageDescription);
				}

			}
			catch (DMException DMe)
			{
				// Data-manager errors are only traced, with no message box; tempImage is returned
				// as it stands, possibly null.
				DebugTracer dbg = new DebugTracer();
				dbg.Write(DMe);
				dbg.Trace();		
			}
			catch (Exception e)
			{
				DebugTracer dbg = new DebugTracer();
				dbg.Write(e);
				dbg.Trace();		
				RALVONOMessageBox.Show( "Image processing failed.\r\nDetails: " + e.Message );
			}

			// return result
			return tempImage;
		}

		// Cancel
		protected override void Cancel()
		{
			// Cancel processing
			m_Combine.StopExecution = true;
		}

		protected override void Reset()
		{
			// Stores a default parameter set, then updates the subject manager so observers see
			// the new entry.
			m_ProcessControlCombineSubject.CombineParameterSet.Set(new CombineTool.ParameterSet() );
			SubjectManager.Update();
		}
		
		// Apply
		protected override void Apply()
		{	
			// With a cached first-image name, the result is named after that image plus the
			// suffix; otherwise only the suffix key is passed.
			if (mImageName.Length!=0)
				Apply( mImageName, "ID_ImageSuffix_Combine" );
			else
				Apply( "ID_ImageSuffix_Combine" );
		}

		// Update Observer
		private void OnUpdateObserver( object sender, System.EventArgs e ) 
		{
			bool change_apply =false;
			// The reset state is read here and written back unchanged below; only the apply state
			// is recomputed.
			bool change_reset = m_ProcessControlCombineSubject.ChangeButtons.ResetEnabled.Get();
			
			if (m_Observer.HasEntryChanged(ExpTreeSubjectNode.Instance.SelectedElementID))
			{
				// A new selection invalidates the preview and re-runs the dimension and channel
				// check.
				ResetTempResultImage();
				Operational = VerifyCurrentlySelectedImage();
			}
			if (m_Observer.HasEntryChanged(m_ProcessControlCombineSubject.CombineParameterSet))
			{
				ResetTempResultImage();
			}
			
			// Caches the first image's name on every update so Apply can use it.
			int imageId = m_ProcessControlCombineSubject.FirstImageID.Get();
			if (imageId!=0)
			{
				DMImage image = DataManager.RetrieveImage(imageId);
				if (image != null)
					mImageName = image.GetName();

			}
				
			// && binds tighter than ||, so this is (first≠0 and second≠0) or (first≠0 and constant
			// mode). For example, first=3, second=0 enables Apply only in constant mode.
			change_apply = m_ProcessControlCombineSubject.FirstImageID.Get()!=0 &&
				m_ProcessControlCombineSubject.SecondImageID.Get()!=0 ||
				(m_ProcessControlCombineSubject.FirstImageID.Get()!=0 &&
				m_ProcessControlCombineSubject.CombineParameterSet.Get().ConstantMode);
			
			m_ProcessControlCombineSubject.ChangeButtons.ResetEnabled.Set(change_reset);
			m_ProcessControlCombineSubject.ChangeButtons.ApplyEnabled.Set(change_apply);

			m_Observer.Update();

		}


		// Subject definition
		public class SubjectNode : LASLife.Process.ProcessControl.SubjectNode
		{
			public ITSubjectEntry<ImageConversion.CombineTool.ParameterSet> CombineParameterSet;
			public ITSubjectEntry<int> FirstImageID;
			public ITSubjectEntry<int> SecondImageID;
			
			public SubjectNode() : base("ProcessControlCombine")
			{
				InitializeEntries();
			}
			private void InitializeEntries()
			{
				CombineParameterSet = m_Subject.CreateEntry("CombineParameterSet", new CombineTool.ParameterSet());
				// Both IDs start at 0, which the enable logic treats as no image chosen.
				FirstImageID = m_Subject.CreateEntry("CombineModuleFirstImageID", 0);
				SecondImageID = m_Subject.CreateEntry("CombineModuleSecondImageID", 0);
			}
		}
	}
}
