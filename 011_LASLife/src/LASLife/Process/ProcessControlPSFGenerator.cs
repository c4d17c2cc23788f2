/*
 * Generates a PSF image from the image selected in the experiment tree. A nested subject node
 * holds the generator's parameter set, and ModulePSFGenerator edits that parameter set through the
 * entry it is given. CreateTempResultImage loads the selected element, takes the objective
 * numerical aperture from the image's hardware settings and runs the generator, which reports
 * progress through the adapter to the node's Progress entry. When the selection changes, the
 * observer drops the preview, rechecks whether the control is operational and writes the objective
 * refractive index into the parameter entry. Any change to the parameters also drops the preview.
 */
namespace LASLife.Process
{
	using System;
	using System.Resources;


	using SoftwarePatterns;										// SubjectNode, ITSubjectEntry<>,IObserver
	using VelmeTro.GUI;								// LMSControlPanel
	using LASLife.Modules;										// ModulePSFGenerator

	using GUISubject.SubjectNodes;
	using ImageConversion;							// ProcessFilterProgressAdapter
	using ImageProcessing;										// PSFGenerator

	using System.Diagnostics; 
	using ResLibrary;
	using TaldeVel;

	public class ProcessControlPSFGenerator : ProcessControlWithViewer
	{
		/// <summary>
		/// Implements the subject node of the PSF Generator process control.
		/// </summary>
		public class SubjectNode : ProcessControl.SubjectNode
		{
			/// <summary>
			/// Contains the parameter set of the PSF generator.
			/// </summary>
			public ITSubjectEntry< ImageProcessing.PSFGenerator.ParameterSet > PSFGeneratorParameterSet;

			/// <summary>
			/// Creates a new instance.
			/// </summary>
			public SubjectNode() : base( "ProcessControlPSFGenerator" )
			{
				InitializeEntries();
			}

			private void InitializeEntries()
			{
				// A default-constructed parameter set; Reset writes a fresh default back into this
				// entry.
				PSFGenerator.ParameterSet sParameterSet = new PSFGenerator.ParameterSet();
				PSFGeneratorParameterSet = m_Subject.CreateEntry( "PSFGeneratorParameterSet", sParameterSet );
			}
		}

		private IObserver m_Observer;

		private SubjectNode m_ProcessControlPSFGeneratorSubject;

		private ModulePSFGenerator m_ModulePSFGenerator;

		private PSFGenerator m_PSFGenerator;

		private ProcessFilterProgressAdapter m_ProgressAdapter;

		public ProcessControlPSFGenerator()
		{
			this.Name = "ProcessControlPSFGenerator";

			m_ProcessControlPSFGeneratorSubject = new SubjectNode();

			m_PSFGenerator = new PSFGenerator();
			m_ProgressAdapter = new ProcessFilterProgressAdapter( m_PSFGenerator, m_ProcessControlPSFGeneratorSubject.Progress );

			m_Observer = SubjectManager.CreateObserver( "ProcessControlPSFGenerator" );
			m_Observer.UpdateEvent += new ObserverUpdateHandler( OnUpdateObserver );
			m_Observer.Register( m_ProcessControlPSFGeneratorSubject.PSFGeneratorParameterSet);
			m_Observer.Register( GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID );
			// The module receives the parameter-set entry itself, so edits made in the module land
			// in the entry that the observer watches.
			m_ModulePSFGenerator = new ModulePSFGenerator( m_ProcessControlPSFGeneratorSubject.PSFGeneratorParameterSet );

			// Initialize runs with no preview button and with cancellation allowed. It comes
			// before the Operational check and before m_Viewer is used on the next lines.
			Initialize( "ID_Process_PSFGenerator", m_ProcessControlPSFGeneratorSubject, m_ModulePSFGenerator, false, true );
			Operational = VerifyCurrentlySelectedImage();

			m_Viewer.DisplayMode = EnumDisplayMode.eSingleLeft;
		}


		protected override void Dispose( bool disposing )
		{
			// The base is disposed first, then the observer is unhooked and disposed, then the
			// subject node is disposed; both are nulled so a second call skips them.
			base.Dispose( disposing );
			if ( m_Observer != null )
			{
				m_Observer.UpdateEvent -= new ObserverUpdateHandler( OnUpdateObserver );
				m_Observer.Dispose();
				m_Observer = null;
			}
			if ( m_ProcessControlPSFGeneratorSubject != null )
			{
				m_ProcessControlPSFGeneratorSubject.Dispose();
				m_ProcessControlPSFGeneratorSubject = null;
			}
		}


		protected override bool VerifyCurrentlySelectedImage()
		{
			return VerifyCurrentlySelectedImage( 3, 1 );
		}

		/// <summary>
		/// This should create the m_TempResultImage
		/// </summary>
		protected override DMImage CreateTempResultImage()
		{
			DMImage imgRet = null;
			DMObject dmSelected = null;
			try
			{
				// A DMException is only traced, and dmSelected stays null, so the method returns
				// null; Preview treats a null result as nothing to show.
				dmSelected = GUISubject.DataManager.Instance.Factory.GetElement( GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Get() );
			}
			catch ( DMException e )
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write( e );
				tracer.Trace();
			}
			if ( dmSelected != null && dmSelected is DMImage )
			{
				m_PSFGenerator.InputImage = (IImage)((DMImage)dmSelected);  
        
				CommonDataStructures.XMLAnalysator_HardwareSettings analysator = new CommonDataStructures.XMLAnalysator_HardwareSettings( (DMImage)( dmSelected ) );
				PSFGenerator.ParameterSet parameterSet = m_ProcessControlPSFGeneratorSubject.PSFGeneratorParameterSet.Get();
				// The aperture is set on the parameters handed to the generator and is not written
				// back to the entry with Set.
				parameterSet.NumericalAperture = analysator.GetObjectiveNumAperture();
				m_PSFGenerator.Parameters = parameterSet;

				// Generation runs in this call; Cancel stops it by setting StopExecution.
				m_PSFGenerator.GenerateOutputData();
				imgRet = (DMImage)( m_PSFGenerator.OutputImage );
			}
			return imgRet;
		}

		protected override void Cancel()
		{
			m_PSFGenerator.StopExecution = true;
		}

		protected override void Reset()
		{
			m_ProcessControlPSFGeneratorSubject.PSFGeneratorParameterSet.Set( new PSFGenerator.ParameterSet() );
			SubjectManager.Update();
		}

		protected override void Apply()
		{
			Apply( "ID_ImageSuffix_PSFGenerator" );
		}

		private void OnUpdateObserver( object sender, EventArgs e )
		{
			if ( m_Observer.HasEntryChanged( GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID ) )
			{
				// Any preview of the previous selection is discarded before anything else.
				ResetTempResultImage();

				// Update preview button
				Operational = VerifyCurrentlySelectedImage();

				// update the ref index

				DMObject dmSelected = null;
				try
				{
					dmSelected = GUISubject.DataManager.Instance.Factory.GetElement( GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Get() );
				}
				catch ( DMException exc )
				{
					DebugTracer tracer = new DebugTracer();
					tracer.Write( exc );
					tracer.Trace();
				}
				if ( dmSelected != null && dmSelected is DMImage)
				{
					CommonDataStructures.XMLAnalysator_HardwareSettings analysator = new CommonDataStructures.XMLAnalysator_HardwareSettings( (DMImage)( dmSelected ) );
					PSFGenerator.ParameterSet parameterSet = m_ProcessControlPSFGeneratorSubject.PSFGeneratorParameterSet.Get();
					// Unlike the aperture, the refractive index is stored back into the entry with
					// Set and published with Update.
					parameterSet.RefractiveIndex = analysator.GetObjectiveRefractiveIndex();
					m_ProcessControlPSFGeneratorSubject.PSFGeneratorParameterSet.Set( parameterSet );
					SubjectManager.Update();
				}
			}
			if ( m_Observer.HasEntryChanged( m_ProcessControlPSFGeneratorSubject.PSFGeneratorParameterSet ) )
			{
				// Any parameter change invalidates the current preview image.
				ResetTempResultImage();
			}
		}
	}
}
