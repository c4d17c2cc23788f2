/*
 * Abstract process control that shows a chart of lambda channel profiles, measured on the
 * crosshair ROI set, beside an image viewer. The constructor first picks the viewer subject with
 * SetViewer, saves that viewer's current ROI set ID, and builds a QuantifyLambdaChannelProfile fed
 * by the viewer's input element, current image, dim positions and the crosshair ROI set, plus a
 * validator over the chart's selection entries. Subclasses call Initialize2 and then CreateChart,
 * and RearrangeChildControls lays out the chart on the left and the viewer on the right. Dispose
 * restores the saved ROI set ID and resets the ROI mode that Initialize2 switched to edit.
 */
namespace LASLife.Process
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	using SoftwarePatterns;                                    
	using VelmeTro.GUI;                              
	using ImageProcessing;                               
	using CommonDataStructures;

	using GUISubject;
	using LASLife.Viewer.Decorator;
	using GUISubject.SubjectNodes;
	using Quantification;
	using CommonDataStructures.ROIs;

	using HWServerConnection;
	using ImageConversion;
	using LASLife.Modules;
	using TaldeVel;
	using ViewerSubjectNode = LASLife.Viewer.ViewerControl.SubjectNode;
	using DoubleViewerSubjectNode = LASLife.Viewer.ViewerControlDouble.SubjectNode;
	using MultipleViewerSubjectNode = LASLife.Viewer.ViewerControlMultiple.SubjectNode;

	/// <summary>
	/// Basic Dye Sep Processing Menu Item
	/// </summary>
	public abstract class ProcessControlDyeSepWithViewer : ProcessControlWithViewer
	{
		/// <summary>
		/// When true, ResetTempResultImage leaves the viewer input as it is instead of switching it
		/// back to m_OriginalImageElementID.
		/// </summary>
		private bool								m_bWithLivePreview;
		private IObserver                       m_Observer;

		private QuantifyChannnelROIValidator		m_StackProfileValidator;
		private ChartSubjectEntries				m_ChartSubjectEntries;
		protected ModuleQuantifySingleChartDisplay  m_ChartDisplay;

		protected ROISet							m_RoiSet;
		protected int								m_OriginalImageElementID;
		protected QuantifyLambdaChannelProfile		m_StkProfile;
		protected bool								m_BarChart;

		/// <summary>
		/// Read in the constructor and written back to the viewer subject in Dispose.
		/// </summary>
		private ulong								m_PreviousROISetID;
		protected bool								m_ShowViewer = true;
		protected ViewerSubjectNode					m_ViewerSubject;


		public ProcessControlDyeSepWithViewer()
		{
			// Must run first: m_ViewerSubject is null until SetViewer assigns it, and it is read a
			// few lines below.
			SetViewer();

			m_Observer = SubjectManager.CreateObserver( "ProcessControlDyeSepWithViewer" );
			m_Observer.UpdateEvent += new ObserverUpdateHandler( OnUpdateObserver );
			m_Observer.Register( GUISubjectNode.Instance.IsOneMonitorSolution );
			m_Observer.Register( GUISubjectNode.Instance.SecondMonitorSystem );

			// Saved so that Dispose can give the viewer back the ROI set it had before this
			// control existed.
			m_PreviousROISetID = m_ViewerSubject.CurrentROISetID.Get();

			m_ChartSubjectEntries = new ChartSubjectEntries( "Dye Seperation Chart" );
			m_ChartSubjectEntries.CanDoRangeMarkerEntry.Set( false );

			m_RoiSet = ROIRepository.Instance.GetROISet( ROIRepository.ROISetID_Crosshair );		
			
			// Only the viewer entries and the crosshair ROI set drive the profile calculation; the
			// enable, live-image and acquisition entries are left null.
			CalculatorSourceData sourceData = new CalculatorSourceData();
			sourceData.ViewerInputElementID         = m_ViewerSubject.InputElementID;
			sourceData.ViewerCurrentImage			= m_ViewerSubject.CurrentImageID;				
			sourceData.ViewerDimPositions			= m_ViewerSubject.CurrentDimPositions;				
			sourceData.ROISetEntry					= m_RoiSet.SubjectEntry;
			sourceData.CalculationEnabledEntry      = null;
			sourceData.LiveImageDataCangendEntry	= null;
			sourceData.AcquisitionCurrentInFramePos	= null;
			sourceData.AcquisitionCurrentFrameNr	= null;
			sourceData.AcquisitionCurrentDCImageID	= null;
			sourceData.AcquisitionCurrentChannelMask= null;
			m_StkProfile = new QuantifyLambdaChannelProfile( sourceData, HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentDCImageID ); 

			// The validator works on the chart's sorting and selection entries together with the
			// profile's ROIChannelResults; the last two arguments are null.
			m_StackProfileValidator = new QuantifyChannnelROIValidator(
											m_ChartSubjectEntries.Sorting, 
											m_ChartSubjectEntries.ROISelection, 
											m_ChartSubjectEntries.ChannelSelection,
											m_ChartSubjectEntries.OtherGraphSelection,
											m_ChartSubjectEntries.GlobalChartDimensionEntry,
											m_ChartSubjectEntries.XAutoScalingTypeEntry,
											m_StkProfile.ROIChannelResults,
											null,
											null);
			
			Width = 800;
			Height = 800;
		}

		protected override void Dispose( bool disposing )
		{
			// The base is disposed first; the ROI set restore and the switch to eNone run even
			// when disposing is false, which undoes the eEdit mode set in Initialize2.
			base.Dispose( disposing );

			m_ViewerSubject.CurrentROISetID.Set( m_PreviousROISetID );
			m_ViewerSubject.RoiButtons.CurrentRoiAction.Set( EViewerROIMode.eNone );

			if ( disposing )
			{
				m_ChartSubjectEntries.Dispose();
				m_StackProfileValidator.Dispose();
				m_StkProfile.Dispose();

				if (m_Module != null )
				{
					m_Module.Dispose();
				}

				if ( m_Observer != null )
				{
					m_Observer.Dispose();
					m_Observer = null;
				}
			}
		}


		protected void Initialize2( string toolNameResourceID, ProcessControl.SubjectNode processControlSubject, VelmeTro.GUI.LMSControlPanel module, bool bWithPreviewButton, bool bAllowCancellation, bool bLivePreview)
		{
			try
			{
				m_bWithLivePreview = bLivePreview;
				base.Initialize( toolNameResourceID, processControlSubject, module, bWithPreviewButton, bAllowCancellation );
				// The single-left display mode is set before RearrangeChildControls, which reads
				// the viewer's size.
				m_Viewer.DisplayMode = EnumDisplayMode.eSingleLeft;
				RearrangeChildControls();
			}
			catch (Exception e)
			{
				throw e;
			}
			// Runs after the try block, so the viewer enters ROI edit mode only when
			// initialization succeeded.
			m_ViewerSubject.RoiButtons.CurrentRoiAction.Set( EViewerROIMode.eEdit );
			SubjectManager.Update();
		}

		public override bool Operational
		{
			get
			{
				return base.Operational;
			}
			set
			{
				base.Operational = value;
				// Keeps the viewer's preview flag in step with Operational; this is skipped while
				// m_Viewer is null.
				if ( m_Viewer != null )
				{
					m_Viewer.PreviewEnabled = value;
				}
			}
		}

		protected override void ResetTempResultImage()
		{
			if (!m_bWithLivePreview)
			{
				m_ViewerSubject.InputElementID.Set( m_OriginalImageElementID );
				SubjectManager.Update();
			}
			base.ResetTempResultImage();
		}

		protected override void Preview()
		{
			// A null result changes nothing. Otherwise the viewer is pointed at the new image
			// before the old temp image is deleted, and the buttons switch to Preview off, Reset
			// and Apply on.
			DMImage imgNewTmp = CreateTempResultImage();
			if ( imgNewTmp != null )
			{
				m_ViewerSubject.InputElementID.Set( imgNewTmp.ElementID );

				if ( m_TempResultImage != null )
				{
					m_TempResultImage.Delete();
				}
				m_TempResultImage = imgNewTmp;

				ProcessControl.m_ProcessControlSubject.ChangeButtons.PreviewEnabled.Set( false );
				ProcessControl.m_ProcessControlSubject.ChangeButtons.ResetEnabled.Set( true );
				ProcessControl.m_ProcessControlSubject.ChangeButtons.ApplyEnabled.Set( true );
				SubjectManager.Update();
			}
		}

		protected override void RearrangeChildControls()
		{
			base.RearrangeChildControls();
			try
			{
				// Layout only happens once the module, viewer and chart all exist. Example with
				// Width 800 and the viewer shown: the chart is (800-30)/2 = 385 wide at x=4, and
				// the viewer starts at 4+385+4 = 393. With the viewer hidden, the chart is 770
				// wide.
				if (m_Module != null && m_Viewer != null && m_ChartDisplay != null)
				{
					// The viewer stays hidden while it is moved and resized; it is shown again
					// only if m_ShowViewer is set, though its bounds are updated either way.
					m_Viewer.Visible = false;		
					m_ChartDisplay.Location = new Point( 4, 4 );
					if (m_ShowViewer)
					{
						m_ChartDisplay.Size = new Size( (this.Size.Width - 30) / 2, m_Viewer.Size.Height);
					}
					else
					{
						m_ChartDisplay.Size = new Size( (this.Size.Width - 30), m_Viewer.Size.Height);
					}
			
					m_ChartDisplay.Anchor = AnchorStyles.Top;
					m_ChartDisplay.CaptionLine = false;
					m_ChartDisplay.Floating = false;
					m_ChartDisplay.Visible = true;
			
					m_Viewer.Location = new Point( m_ChartDisplay.Location.X + m_ChartDisplay.Width + 4, m_Viewer.Location.Y );	
					m_Viewer.Size = new Size( ( this.Size.Width - 30 ) / 2, m_Viewer.Size.Height );	
					if (m_ShowViewer)
					{
						m_Viewer.Visible = true;
					}
					else
					{
						m_Viewer.Visible = false;
					}
				}
			}
			catch (Exception e)
			{
				throw e;
			}
		}

		protected bool ShowViewer
		{
			get { return m_ShowViewer; }
			set { m_ShowViewer = value; }
		}

		protected void CreateChart( EGraphAppearance view )
		{
			// The old chart is taken out of Controls and disposed before a replacement is built.
			if ( m_ChartDisplay != null )
			{
				this.Controls.Remove( m_ChartDisplay );
				m_ChartDisplay.Dispose();
			}

			// Any appearance other than eLine or eBar leaves m_ChartDisplay as the
			// disposed old chart.
			if ( EGraphAppearance.eLine == view )
			{
				m_ChartSubjectEntries.DataAppearanceEntry.Set( EGraphAppearance.eLine );
				m_ChartDisplay = new ModuleQuantifySingleChartDisplay( m_ChartSubjectEntries, m_StkProfile.ResultsCollection );
			}
			else if ( EGraphAppearance.eBar == view )
			{
				m_ChartSubjectEntries.DataAppearanceEntry.Set( EGraphAppearance.eBar );
				m_ChartDisplay = new ModuleQuantifySingleChartDisplay( m_ChartSubjectEntries, m_StkProfile.ResultsCollection );
			}

			// The new chart is added and the layout is redone so that it takes the left slot next
			// to the viewer.
			this.Controls.Add( m_ChartDisplay );
			RearrangeChildControls();
		}

		protected void SetViewer()
		{
			// Worked cases: on a one-monitor solution, the double viewer is used and shown. With
			// no one-monitor solution but a second-monitor system, the multiple viewer is used and
			// the local viewer is hidden. With neither, the double viewer is shown.
			bool isOneMonitorSolution = GUISubjectNode.Instance.IsOneMonitorSolution.Get();
			bool isSecondMonitorSystem = GUISubjectNode.Instance.SecondMonitorSystem.Get();

			m_ViewerSubject = DoubleViewerSubjectNode.Instance;
			m_ShowViewer = true;
			if (!isOneMonitorSolution)
			{
				if (isSecondMonitorSystem)
				{
					m_ViewerSubject = MultipleViewerSubjectNode.Instance;
					m_ShowViewer = false;
				}
			}
		}

		protected void SetCrosshairDiameter( int nNewArea, IObserver observer)
		{
			// The measurement area is only pushed when the local viewer is hidden, that is, when
			// the multiple viewer subject is in use; the caller's observer is passed to Update.
			if (!m_ShowViewer)
			{
				m_ViewerSubject.MeasurementArea.Set(nNewArea);
				SubjectManager.Update(observer);
			}
		}

		private void OnUpdateObserver( object sender, EventArgs e )
		{
			// A change to either monitor setting picks the viewer subject again and redoes the
			// layout; m_PreviousROISetID still refers to the subject chosen in the constructor.
			if ( m_Observer.HasEntryChanged( GUISubjectNode.Instance.IsOneMonitorSolution ) || m_Observer.HasEntryChanged( GUISubjectNode.Instance.SecondMonitorSystem ) )
			{
				SetViewer();
				RearrangeChildControls();
			}
		}
	}
}
