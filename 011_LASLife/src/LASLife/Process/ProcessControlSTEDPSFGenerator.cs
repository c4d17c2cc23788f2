/*
 * Runs a STED PSF generator as a process step with a viewer, taking its parameters from a subject
 * entry and its input from the image selected in the experiment tree. An observer on that entry
 * and on the selected element ID resets the temporary result when either changes, and re-checks
 * whether the selected image is usable when the selection changes. CreateTempResultImage hands the
 * selected image and the stored parameters to the generator and returns its output, Apply stores
 * the result under a name built from the PSF type and width, Cancel asks the generator to stop,
 * and Reset restores a default parameter set.
 */
using System;
using SoftwarePatterns;
using GUISubject;
using VelmeTro.GUI;
using TaldeVel;
using ImageProcessing;
using System.Windows.Forms;
using ImageConversion;

using LASLife.Modules;

using CommonDataStructures;

namespace LASLife.Process
{
	/// <summary>
	/// ProcessControlSTEDPSFGenerator
	/// </summary>
	///
	/// 
	public class ProcessControlSTEDPSFGenerator : ProcessControlWithViewer
	{
		private IObserver								m_Observer;
		private SubjectNode								m_ProcessControlSTEDPSFGeneratorSubject;
		private ModuleSTEDPSFGenerator					m_ModuleSTEDPSFGenerator;
		private STEDPSFGenerator					    m_STEDPSFGenerator;
		private ProcessFilterProgressAdapter            m_ProgressAdapter;

		//---------------------------------------------------------------------------
		public class SubjectNode : ProcessControl.SubjectNode
		{
			/// <summary>
			/// The one entry of this node; the module edits it, and CreateTempResultImage and Apply
			/// read it.
			/// </summary>
			public ITSubjectEntry<STEDPSFGenerator.ParameterSet>			STEDPSFGeneratorParameterSet;
			
			public SubjectNode()
				: base("ProcessControlSTEDPSFGenerator")
			{
				InitializeEntries();
			}

			private void InitializeEntries()
			{
				// A newly constructed parameter set is the starting value, the same value Reset
				// writes back later.
				STEDPSFGenerator.ParameterSet tfset = new STEDPSFGenerator.ParameterSet();

				STEDPSFGeneratorParameterSet				 =
					m_Subject.CreateEntry<STEDPSFGenerator.ParameterSet>("STEDPSFGeneratorParameterSet", tfset);
				
			}
		}
		//---------------------------------------------------------------------------
		//---------------------------------------------------------------------------
		public ProcessControlSTEDPSFGenerator()
		{
			this.Name = "ProcessControlSTEDPSFGenerator";

			m_ProcessControlSTEDPSFGeneratorSubject	= new SubjectNode();

			m_STEDPSFGenerator = new STEDPSFGenerator();
			// Created after the subject node so its Progress entry exists; it links the generator
			// to that entry.
			m_ProgressAdapter = new ProcessFilterProgressAdapter(m_STEDPSFGenerator, m_ProcessControlSTEDPSFGeneratorSubject.Progress);
			
			////do the changing and evaluation events
			m_Observer = SubjectManager.CreateObserver(Name);
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			// Both the parameter entry and the global selected element are watched;
			// OnUpdateObserver tells them apart with HasEntryChanged.
			m_Observer.Register(m_ProcessControlSTEDPSFGeneratorSubject.STEDPSFGeneratorParameterSet);
			m_Observer.Register(ExpTreeSubjectNode.Instance.SelectedElementID);
			
			// The module receives the same entry object, so its edits are what
			// CreateTempResultImage reads.
			m_ModuleSTEDPSFGenerator = new ModuleSTEDPSFGenerator(m_ProcessControlSTEDPSFGeneratorSubject.STEDPSFGeneratorParameterSet);
			Initialize("ID_Process_STEDPSFGenerator",	m_ProcessControlSTEDPSFGeneratorSubject, m_ModuleSTEDPSFGenerator, true, true);
			
			// Operational reflects whether the image selected at construction passes the check;
			// OnUpdateObserver recomputes it on each selection change.
			Operational = VerifyCurrentlySelectedImage();
			m_Viewer.DisplayMode = EnumDisplayMode.eDouble;
			
		}
		//---------------------------------------------------------------------------
		//---------------------------------------------------------------------------
		protected override void Dispose(bool disposing)
		{
			base.Dispose (disposing);

			if(m_Observer != null)
			{
				// The handler is detached before the observer is disposed, and both fields are
				// nulled so a second Dispose does nothing here.
				m_Observer.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);
				m_Observer.Dispose();
				m_Observer = null;
			}
			if(m_ProcessControlSTEDPSFGeneratorSubject != null)
			{
				m_ProcessControlSTEDPSFGeneratorSubject.Dispose();
				m_ProcessControlSTEDPSFGeneratorSubject = null;
			}
		}
		#region Filter specific

		  //---------------------------------------------------------------------------
		protected override bool VerifyCurrentlySelectedImage()
		{
			return VerifyCurrentlySelectedImage(2, 1);
		}
		//---------------------------------------------------------------------------
		protected override DMImage CreateTempResultImage()
		{
			// Stays null when the lookup throws or the element is not a DMImage, and null is then
			// returned.
			DMImage						 outimage= null;
			//get and supply the currently selected image

			DMObject inputDMImage = null;
			try 
			{
				// A DMException from the lookup is only traced; execution continues with a null
				// input.
				inputDMImage= DataManager.Instance.Factory.GetElement(ExpTreeSubjectNode.Instance.SelectedElementID.Get());
			}
			catch(DMException ex)
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write(ex);
				tracer.Trace();
			}
			if (inputDMImage != null  && inputDMImage is DMImage)
			{

				m_STEDPSFGenerator.InputImage = (DMImage)inputDMImage;


				//get image's hardware settings
				XMLAnalysator_HardwareSettings inputHardwareSettings = new XMLAnalysator_HardwareSettings((DMImage) inputDMImage);
				// Parameters are read at run time, so edits made since the last run take effect in
				// this one.
				STEDPSFGenerator.ParameterSet psfgenParam = m_ProcessControlSTEDPSFGeneratorSubject.STEDPSFGeneratorParameterSet.Get();
				// Apply PSFGen settings from module to the internal PSFGenerator object
				m_STEDPSFGenerator.Parameters = psfgenParam;
				//do the filtering
				m_STEDPSFGenerator.GenerateOutputData();
				// The generator output is cast to DMImage and becomes the temporary result.
				outimage				 = (DMImage)(m_STEDPSFGenerator.OutputImage);
			}
			//return the result
			return outimage;
		}
		//---------------------------------------------------------------------------
		protected override void Cancel()
		{
			// Only raises the generator's stop flag; nothing is waited for here.
			m_STEDPSFGenerator.StopExecution = true;
		}
		//---------------------------------------------------------------------------
		protected override void Reset()
		{
			// Writes a fresh default set, followed by SubjectManager.Update to propagate the
			// change.
			m_ProcessControlSTEDPSFGeneratorSubject.STEDPSFGeneratorParameterSet.Set
				(new STEDPSFGenerator.ParameterSet());
			SubjectManager.Update();
		}
		//---------------------------------------------------------------------------
		protected override void Preview()
		{
			base.Preview();
			
			// After the base preview, the preview flag is set to true and published with
			// SubjectManager.Update.
			m_ProcessControlSubject.ChangeButtons.PreviewEnabled.Set(true);
			
			SubjectManager.Update();
		}
		//---------------------------------------------------------------------------
		protected override void Apply()
		{
			//evaluate some general settings:
			STEDPSFGenerator.ParameterSet psfgenParam = m_ProcessControlSTEDPSFGeneratorSubject.STEDPSFGeneratorParameterSet.Get();
			//is the wished result to be handled as resource file?
			IsResourceString = false;
			// Builds the name suffix from prefix, PSF type and width in nanometres; for a Lorentz
			// PSF with FWHM 250.7e-9 the scaled 250.7 truncates to 250, giving _PSFLorentz_250nm.
			string addString = "_PSF";
			// Any type other than Lorentz is named Gauss.
			if(psfgenParam.Type == ESTEDPSFGenType.Lorentz)
				addString += "Lorentz_";
			else
				addString += "Gauss_";
			addString += ((int)(psfgenParam.FWHM * 1.0e9)).ToString() + "nm";
			Apply(addString);
		}
		//---------------------------------------------------------------------------
		#endregion Filter specific

		//---------------------------------------------------------------------------
		//---------------------------------------------------------------------------
		private void OnUpdateObserver(object sender, System.EventArgs e)
		{
			//user selected new image --> evaluate image type
			if(m_Observer.HasEntryChanged(ExpTreeSubjectNode.Instance.SelectedElementID))
			{
				// A new selection drops the previous temporary result before re-checking whether
				// the new image can be processed.
				ResetTempResultImage();
				Operational = VerifyCurrentlySelectedImage();
				
				DMObject inputDMImage = null;
				try 
				{
					inputDMImage= DataManager.Instance.Factory.GetElement(ExpTreeSubjectNode.Instance.SelectedElementID.Get());
				}
				catch(DMException ex)
				{
					DebugTracer tracer = new DebugTracer();
					tracer.Write(ex);
					tracer.Trace();
				}
				if (inputDMImage != null  && inputDMImage is DMImage)
				{	
					//get image's hardware settings
					XMLAnalysator_HardwareSettings inputHardwareSettings = new XMLAnalysator_HardwareSettings((DMImage) inputDMImage);
					
					// Reads the stored set and writes it straight back, then calls
					// SubjectManager.Update, so observers of this entry are reached after a
					// selection change.
					STEDPSFGenerator.ParameterSet psfgenParam = m_ProcessControlSTEDPSFGeneratorSubject.STEDPSFGeneratorParameterSet.Get();
					
					m_ProcessControlSTEDPSFGeneratorSubject.STEDPSFGeneratorParameterSet.Set(psfgenParam);
    				SubjectManager.Update();
				}
			}
			
			//user changed/selected new base object --> reset the temporary result image, that is acting as source now and has to be adjusted now
			if(m_Observer.HasEntryChanged(m_ProcessControlSTEDPSFGeneratorSubject.STEDPSFGeneratorParameterSet))
			{
				// Any change to the parameters also discards the temporary result, so it is
				// rebuilt with the new values.
				ResetTempResultImage(); 
			}
		}
		//---------------------------------------------------------------------------
		//---------------------------------------------------------------------------
	}
}
