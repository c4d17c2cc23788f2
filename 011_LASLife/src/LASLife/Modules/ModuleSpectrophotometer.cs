/*
 * Displays the confocal spectral setup as one owner-drawn WinForms control: a spectrum view on top
 * shows laser lines and dye curves, a multi-range bar below shows one bar per SP detector channel,
 * and filled polygons link each bar down to a slot for its channel. A single observer, registered
 * in the constructor, drives OnUpdateObserver, which works out which part to rebuild: the laser
 * line list, single range bars, the lambda step mode, the dye list or the enabled state. Range bar
 * edits (dragging, the end of a stepper drag, the double-click dialog) are written back to
 * detector or lambda nodes, then pushed through SubjectManager and repainted. The constructor must
 * register, create both child controls and fill the qualifier list before the first
 * UpdateLaserLines, because that method uses all of them.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;


using System.Windows.Forms;
using SoftwarePatterns;

using GUISubject;

using HWServerConnection;

using VelmeTro;
using VelmeTro.General;

using BRABETIX;

using CommonDataStructures;

using VelmeTro.Drawing;

using Quantification;

namespace LASLife.Modules
{
	/// <summary>
	/// Summary description for ModuleSpectrophotometer.
	/// </summary>
	public class ModuleSpectrophotometer : System.Windows.Forms.Control
	{
		/// <summary>
		/// The one observer for this control; it is created in the constructor and every
		/// HasEntryChanged check in OnUpdateObserver goes through it.
		/// </summary>
		IObserver m_Observer;

		/// <summary>
		/// Upper child that draws the laser lines in m_LaserLines and the dye curves in
		/// m_displayedDyes; it is created by CreateSpectrumPicture and resized in OnResize.
		/// </summary>
		LASLife.Controls.SpectrumControl m_SpectrumControl;

		/// <summary>
		/// Lower child holding one range bar per SP channel; its Minimum and Maximum set the
		/// world-to-screen scale that DrawRuler and DrawConnectionPolygons both use.
		/// </summary>
		VelmeTro.GUI.LMSMultipleRangeBar m_RangeControl;

		/// <summary>
		/// Cached copy of IsLambdaMode, refreshed only by UpdateLambdaState; OnUpdateObserver reads
		/// it to decide whether lambda range changes are looked at.
		/// </summary>
		bool m_bLambdaStateNormal;

		/// <summary>
		/// Smallest width in world units that a range bar may have; it feeds MinimumWorldRange and
		/// the pixel minimum worked out in OnResize.
		/// </summary>
		double m_MinBandwidth = 5;

		/// <summary>
		/// When set, non-SP detectors also get slots at the bottom, so each connection polygon ends
		/// in a narrower slot.
		/// </summary>
		bool m_bAllChannelsInOneRow;
	
		/// <summary>
		/// Dyes built from DyeDisplayList; each entry owns its excitation and emission graphs,
		/// which ClearDyeGraphs disposes before the list is rebuilt.
		/// </summary>
		private System.Collections.Generic.List<LASLife.Controls.SpectrumControl.DyeInfo> m_displayedDyes = new System.Collections.Generic.List<LASLife.Controls.SpectrumControl.DyeInfo>();

		/// <summary>
		/// Wavelengths as ints, cleared and refilled by each UpdateLaserLines call and then handed
		/// to the spectrum control.
		/// </summary>
		ArrayList m_LaserLines = new ArrayList();

		// Avoid laser line if the according bit value is missing
		System.Collections.ArrayList m_AOTFQualifierList = new System.Collections.ArrayList();
		
		/// <summary>
		/// Laser line nodes that are now registered with the observer, kept so the next
		/// RegisterLaserLines call can unregister exactly these.
		/// </summary>
		ArrayList m_RegisteredLaserLines = new ArrayList();

		/// <summary>
		/// Registers every node whose change can alter the display, then builds the children.
		/// Per-line value nodes, detectors and laser wavelengths are registered only here, once;
		/// only the laser line nodes are re-registered later.
		/// </summary>
		public ModuleSpectrophotometer() : base()
		{
			// There is a lot of drawing in this control that can create flickering.
			// Deactivate the WM_ERASEBKGND with this line.
			this.Text = this.ToString();
			this.ResizeRedraw = true;
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			// WinForms accepts a transparent BackColor only after SupportsTransparentBackColor has
			// been set, so the SetStyle call above must stay first.
			BackColor = System.Drawing.Color.Transparent;			
			// UpdateEvent is wired before any Register call, so a change raised during
			// registration already reaches OnUpdateObserver.
			m_Observer = SubjectManager.CreateObserver( "ModuleSpectrophotometer" );
			m_Observer.UpdateEvent += new ObserverUpdateHandler( OnUpdateObserver );
			m_Observer.Register( GUISubjectNode.Instance.IsLambdaMode );
			m_Observer.Register( GUISubjectNode.Instance.IsLambdaModeLarge );
			m_Observer.Register( GUISubjectNode.Instance.IsLambdaModeSquare);
			m_Observer.Register( GUISubjectNode.Instance.EnableDetectorMethods );
			m_Observer.Register( ServerStateNode_Root.Instance.Confocal.Lambda.LeftBegin );
			m_Observer.Register( ServerStateNode_Root.Instance.Confocal.Lambda.RightEnd );
			m_Observer.Register( ServerStateNode_Root.Instance.Confocal.Lambda.SPChannel );
			m_Observer.Register( ServerStateNode_Root.Instance.Confocal.Lambda.StepCount );
			m_Observer.Register( ServerStateNode_Root.Instance.Confocal.AOTFList.CountEntry );
			m_Observer.Register( ServerStateNode_Root.Instance.Confocal.LambdaExcitation.WavelengthBegin );
			m_Observer.Register( ServerStateNode_Root.Instance.Confocal.LambdaExcitation.WavelengthEnd);
			m_Observer.Register( ServerStateNode_Root.Instance.Confocal.LambdaExcitation.StepCount);
			m_Observer.Register( ServerStateNode_Root.Instance.Confocal.Lambda.LambdaStepSize );
			m_Observer.Register( ServerStateNode_Root.Instance.Confocal.Lambda.BandWidth );
			m_Observer.Register( ServerStateNode_Root.Instance.Confocal.LambdaExcitation.ExcitationGapToSPUnit );
			m_Observer.Register( ServerStateNode_Root.Instance.Confocal.LambdaExcitation.SPUnitMaxLambdaInAutomaticMode );
			m_Observer.Register( ServerStateNode_Root.Instance.Confocal.LambdaExcitation.IsAutomaticSPUnitMovementActive );
			m_Observer.Register( ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectNoOfSteps);
			m_Observer.Register( ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectBegin);
			m_Observer.Register( ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectEnd);
			m_Observer.Register( ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectBandWidth);
			m_Observer.Register( ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectStepSize);

			// Register Shutter
			foreach (ServerStateNode_Shutter shutter in ServerStateNode_Root.Instance.Confocal.ShutterList) 
			{
				m_Observer.Register( shutter.IsShutterActive );;
				m_Observer.Register( shutter.IsShutterBlocked );
				m_Observer.Register( shutter.CanDoShutter );
			}

			m_Observer.Register( GUISubjectNode.Instance.ConfocalShowBackgroundAOTFValues );

			m_Observer.Register( GUISubjectNode.Instance.DyeDisplayList );
			
			// Register all values
			foreach (ServerStateNode_AOTF aotf in ServerStateNode_Root.Instance.Confocal.AOTFList) 
			{
				foreach (ServerStateNode_AOTFLaserLine line in aotf)
				{
					// The first child of each laser line is taken as its value node, which holds
					// Intensity and LowIntensity; OnUpdateObserver and UpdateLaserLines read the
					// same index.
					ServerStateNode_AOTFLaserLineValue lineValue = ( ServerStateNode_AOTFLaserLineValue ) ( line[ 0 ] );
					m_Observer.Register( lineValue );
				}
			}

			foreach (ServerStateNode_Detector detector in ServerStateNode_Root.Instance.Confocal.DetectorList) 
			{
				m_Observer.Register( detector );
			}

			foreach (ServerStateNode_Laser laser in ServerStateNode_Root.Instance.Confocal.LaserList) 
			{
				m_Observer.Register( laser.Wavelength );
			}		

			// Runs before the children exist because it only touches the observer and
			// m_RegisteredLaserLines.
			RegisterLaserLines();

			InitModule();
			// CreateControls must run before UpdateLaserLines, which assigns to m_SpectrumControl
			// and reads Parent.
			CreateControls(); 
			InitAOTFQualifierList();
			// Fills the spectrum control with the starting laser lines, so the view is correct
			// before any change notification comes in.
			UpdateLaserLines();
		}

		/// <summary>
		/// Re-syncs the observer with the present AOTF laser lines. The old set is unregistered
		/// first and the new one recorded, so repeated calls after AOTF count changes never leave
		/// stale nodes registered.
		/// </summary>
		private void RegisterLaserLines()
		{
			// Unregister old ones
			foreach (ServerStateNode_AOTFLaserLine line in m_RegisteredLaserLines) 
			{
				m_Observer.UnRegister(line);
			}

			// Cleared only after the unregister loop, because that loop walks this same list.
			m_RegisteredLaserLines.Clear();

			foreach (ServerStateNode_AOTF aotf in ServerStateNode_Root.Instance.Confocal.AOTFList) 
			{
				foreach (ServerStateNode_AOTFLaserLine line in aotf)
				{
					m_Observer.Register( line );
					m_RegisteredLaserLines.Add( line );
				}
			}
		}
		
		/// <summary>
		/// Fills the base qualifier list; UpdateLaserLines copies it and removes the type of each
		/// AOTF it visits. It is called once, from the constructor, so a second call would add
		/// every entry twice.
		/// </summary>
		private void InitAOTFQualifierList()
		{
			m_AOTFQualifierList.Add( EAotfQualifier.LAMP_ON_OFF_10108 );
			m_AOTFQualifierList.Add( EAotfQualifier.MONO_MONO_FL_10110 );
			m_AOTFQualifierList.Add( EAotfQualifier.MONO_COAX_ILLUM_10111 );
			m_AOTFQualifierList.Add( EAotfQualifier.MONO_COAX_ILLUM_FL_10113);
			m_AOTFQualifierList.Add( EAotfQualifier.MONO_COAX_ILLUM_HG_10112 );
			m_AOTFQualifierList.Add( EAotfQualifier.DIA_LIGHT_FLASH_10107 );
			m_AOTFQualifierList.Add( EAotfQualifier.FB_OPT_COMPONENT_FLUORESCENCE );
			m_AOTFQualifierList.Add( EAotfQualifier.MONO_FILTER_WHEEL_FLUORESCENCE );
			m_AOTFQualifierList.Add( EAotfQualifier.MONO_FILTER_WHEEL_LAMP );
			m_AOTFQualifierList.Add( EAotfQualifier.MONO_FILTER_WHEEL_10115 );
			m_AOTFQualifierList.Add( EAotfQualifier.MONO_LIGHT_PATH_LAMP_FL_10117 );
			m_AOTFQualifierList.Add( EAotfQualifier.MONO_PET_ANA_10122 );
			m_AOTFQualifierList.Add( EAotfQualifier.MONO_MONO_HG_10109 );
			m_AOTFQualifierList.Add( EAotfQualifier.MONO_LIGHT_PATH_LAMP_HG_10116 );
			m_AOTFQualifierList.Add( EAotfQualifier.MONO_PET_10118 );
			m_AOTFQualifierList.Add( EAotfQualifier.MONO_PET_10119 );
			m_AOTFQualifierList.Add( EAotfQualifier.DMS_401_10213 );
		}

		/// <summary>
		/// Disposes both graphs of each displayed dye, skipping null ones, since a dye may have
		/// only one spectrum, then empties the list so it can be filled again.
		/// </summary>
		private void ClearDyeGraphs()
		{
			foreach( LASLife.Controls.SpectrumControl.DyeInfo di in m_displayedDyes )
			{
				if( di.Excitation != null )
					di.Excitation.Dispose();

				if( di.Emission != null )
					di.Emission.Dispose();
			}
			m_displayedDyes.Clear();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The observer is disposed on both paths of Dispose, so no more notifications reach
			// this control once teardown starts.
			if (m_Observer != null)
				m_Observer.Dispose();			
			
			// Dye graphs are managed objects and are released only on the explicit dispose path.
			if( disposing )
				ClearDyeGraphs();

			base.Dispose( disposing );
		}
		
		/// <summary> 
		/// OnUpdateObserver Function,
		/// called when there are changes in the observed subject
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <returns></returns>
		private void OnUpdateObserver(object sender, EventArgs e)
		{
			// Set by any laser line value, wavelength or check-state change; the line loop below
			// uses it to call UpdateLaserLines once instead of once per changed line.
			bool bUpdateLaserLines = false;

			// A change of mode, or of automatic SP unit movement, selects a different branch in
			// UpdateLambdaState, so the bar step mode is rebuilt.
			if ( m_Observer.HasEntryChanged( GUISubjectNode.Instance.IsLambdaMode )
				|| m_Observer.HasEntryChanged( GUISubjectNode.Instance.IsLambdaModeLarge )
				|| m_Observer.HasEntryChanged( GUISubjectNode.Instance.IsLambdaModeSquare)
				|| m_Observer.HasEntryChanged( ServerStateNode_Root.Instance.Confocal.LambdaExcitation.IsAutomaticSPUnitMovementActive )
				)
			{
				UpdateLambdaState();
			}

			// When the AOTF count changes, laser line registrations are rebuilt before the line
			// loop below, so lines that were just added are seen too.
			if ( m_Observer.HasEntryChanged( ServerStateNode_Root.Instance.Confocal.AOTFList.CountEntry ) )
			{
				RegisterLaserLines();
			}

			// Validate laser lines
			foreach( ServerStateNode_AOTF aotf in ServerStateNode_Root.Instance.Confocal.AOTFList )
			{
				foreach( ServerStateNode_AOTFLaserLine line in aotf )
				{
					// Any changes in values?
					ServerStateNode_AOTFLaserLineValue lineValue = ( ServerStateNode_AOTFLaserLineValue ) ( line[ 0 ] );

					// The flag is OR-ed, so once any line has changed it stays true for the
					// remaining checks.
					bUpdateLaserLines |= m_Observer.HasEntryChanged( lineValue.Intensity );
					bUpdateLaserLines |= m_Observer.HasEntryChanged( lineValue.LowIntensity );
					bUpdateLaserLines |= m_Observer.HasEntryChanged( line.WaveLength );
					bUpdateLaserLines |= m_Observer.HasEntryChanged( line.IsLineChecked );

					// One update for all connectors!
					if ( bUpdateLaserLines )
					{
						UpdateLaserLines();
						break;
					}
				}
			}

			// Validate RangeControl settings values
			bool bNeedsUpdate = false;
			// Each detector change updates only the affected side of its bar; an IsActive change
			// updates both sides because the whole bar may appear or vanish.
			foreach (ServerStateNode_Detector detector in ServerStateNode_Root.Instance.Confocal.DetectorList) 
			{
				if (m_Observer.HasEntryChanged (detector.IsActive)) 
				{
					UpdateRangeControl( detector, true );
					UpdateRangeControl( detector, false );
					bNeedsUpdate = true;
				}
				if (m_Observer.HasEntryChanged (detector.LeftWaveLength)) 
				{
					UpdateRangeControl( detector, true );			
					bNeedsUpdate = true;
				}

				if (m_Observer.HasEntryChanged (detector.RightWaveLength)) 
				{
					UpdateRangeControl( detector, false );				
					bNeedsUpdate = true;
				}
			}

			if (bNeedsUpdate) 
			{
				 // Repaints only from the range bar's top to the bottom of the control, which
				 // covers the bar, the ruler ticks just above it and the connection polygons, but
				 // not the spectrum view.
				 Invalidate(new Rectangle(0,m_RangeControl.Location.Y, this.Width,this.Height - m_RangeControl.Location.Y));
				 Update();
			}

			// Validate Laser settings - only one update necessary
			bNeedsUpdate = false;
			// Several laser wavelengths may change at once; the OR collects them so
			// UpdateLaserLines runs once.
			foreach (ServerStateNode_Laser laser in ServerStateNode_Root.Instance.Confocal.LaserList) 
			{
				bNeedsUpdate |= m_Observer.HasEntryChanged (laser.Wavelength);
			}

			if ( bNeedsUpdate || m_Observer.HasEntryChanged( GUISubjectNode.Instance.ConfocalShowBackgroundAOTFValues ) )
			{
				UpdateLaserLines();
			}

			// Lambda range, step and bandwidth changes are looked at only in one of the three
			// lambda modes; in plain mode the bars are not in step mode and these values are
			// ignored.
			if (m_bLambdaStateNormal || GUISubjectNode.Instance.IsLambdaModeLarge.Value || GUISubjectNode.Instance.IsLambdaModeSquare.Value) 
			{
				if (m_Observer.HasEntryChanged (ServerStateNode_Root.Instance.Confocal.Lambda.LeftBegin) || m_Observer.HasEntryChanged (ServerStateNode_Root.Instance.Confocal.LambdaExcitation.WavelengthBegin))
				{
					UpdateLambdaState ();
				}

				if (m_Observer.HasEntryChanged (ServerStateNode_Root.Instance.Confocal.Lambda.RightEnd) || m_Observer.HasEntryChanged (ServerStateNode_Root.Instance.Confocal.LambdaExcitation.WavelengthEnd))
				{
					UpdateLambdaState ();
				}

				if (m_Observer.HasEntryChanged (ServerStateNode_Root.Instance.Confocal.Lambda.SPChannel))
				{
					UpdateLambdaState ();
				}

				if (m_Observer.HasEntryChanged (ServerStateNode_Root.Instance.Confocal.Lambda.StepCount)||m_Observer.HasEntryChanged (ServerStateNode_Root.Instance.Confocal.LambdaExcitation.StepCount))
				{
					UpdateLambdaState ();
				}

				if ( m_Observer.HasEntryChanged( ServerStateNode_Root.Instance.Confocal.Lambda.LambdaStepSize )
					|| m_Observer.HasEntryChanged( ServerStateNode_Root.Instance.Confocal.Lambda.BandWidth ) )
				{
					UpdateLambdaState();
				}

				if ( m_Observer.HasEntryChanged( ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectNoOfSteps)
					|| m_Observer.HasEntryChanged( ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectBegin)
					|| m_Observer.HasEntryChanged( ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectEnd)
					|| m_Observer.HasEntryChanged( ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectBandWidth)
					|| m_Observer.HasEntryChanged( ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectStepSize))
				{
					UpdateLambdaState();
				}

			}

            #region Spectrum
            // The whole dye list is rebuilt from the names in DyeDisplayList, and old graphs are
            // disposed first.
            if (m_Observer.HasEntryChanged(GUISubjectNode.Instance.DyeDisplayList))
            {
                ClearDyeGraphs();
                System.Collections.ArrayList dyeNames = (System.Collections.ArrayList)GUISubjectNode.Instance.DyeDisplayList.Get();
                foreach (string dyeName in dyeNames)
                {
                    try
                    {
                        LASLife.Controls.SpectrumControl.DyeInfo di = new LASLife.Controls.SpectrumControl.DyeInfo();
                        di.NameKey = dyeName;
                        di.Emission = (CommonDataStructures.DataContainerGraph)CommonDataStructures.SpectralDataBaseManager.Instance.GetSpectrum(dyeName, true);
                        di.Excitation = (CommonDataStructures.DataContainerGraph)CommonDataStructures.SpectralDataBaseManager.Instance.GetSpectrum(dyeName, false);
                        // A dye with neither spectrum is dropped; a dye that throws is skipped by
                        // the empty catch, so one bad name does not stop the others.
                        if (di.Emission != null || di.Excitation != null)
                            m_displayedDyes.Add(di);
                    }
                    catch
                    {
                    }
                }
                // Assigned after the loop so the spectrum control gets the full list of dyes that
                // loaded.
                m_SpectrumControl.DisplayedDyes = m_displayedDyes;
            }
            #endregion

            #region OverlayDim

            // Shutter state affects which sources CheckShutter lets through, so any active-state
            // change rebuilds the laser lines.
            bool bShutterActiveStateChanged = false;
            foreach (ServerStateNode_Shutter shutter in ServerStateNode_Root.Instance.Confocal.ShutterList)
            {
                if (m_Observer.HasEntryChanged(shutter.IsShutterActive))
                {
                    bShutterActiveStateChanged = true;
                }
            }
            if (bShutterActiveStateChanged) { UpdateLaserLines(); }


            // Turns range bar editing on or off as a whole; the bars stay visible.
            if (m_Observer.HasEntryChanged(GUISubjectNode.Instance.EnableDetectorMethods))
            {
                m_RangeControl.Enabled = (bool)GUISubjectNode.Instance.EnableDetectorMethods.Get();
            }

            #endregion

		}

		/// <summary>
		/// Opens a dialog for exact limits of the double-clicked bar. The bar index is used as a
		/// position in the full detector list and is checked against its count before any node is
		/// touched.
		/// </summary>
		private void m_RangeControl_EventRangeBarDoubleClick( object sender, EventArgs e )
		{
			VelmeTro.SubControls.RangeBar rangeBar = ( VelmeTro.SubControls.RangeBar )sender;
			int nIndex = rangeBar.Index;

			double leftSpectralBegin = 0;
			double rightSpectralEnd = 100;
			bool bNeedsUpdate = false;

			double spectrumBegin = (double) ServerStateNode_Root.Instance.Confocal.DetectorList.DetectionSpectrumBegin.Get();
			double spectrumEnd = (double) ServerStateNode_Root.Instance.Confocal.DetectorList.DetectionSpectrumEnd.Get();			
			double lambdaLeft = (double) ServerStateNode_Root.Instance.Confocal.Lambda.LeftBegin.Get();			
			double lambdaRight = (double) ServerStateNode_Root.Instance.Confocal.Lambda.RightEnd.Get();			

			int numberOfSPChannels = ServerStateNode_Root.Instance.Confocal.DetectorList.Count;
			
			if ( nIndex >= 0 && nIndex < numberOfSPChannels )
			{
				ServerStateNode_Detector detector = 
					( ServerStateNode_Detector ) ( ServerStateNode_Root.Instance.Confocal.DetectorList[nIndex] );

				leftSpectralBegin = (double) detector.LeftWaveLength.Get();
				rightSpectralEnd = (double) detector.RightWaveLength.Get();	

				// Limits are floored before the dialog shows them, so a detector at 500.7 is shown
				// and later restored as 500.
				leftSpectralBegin = Math.Floor(leftSpectralBegin);
				rightSpectralEnd = Math.Floor(rightSpectralEnd);
				
				// The dialog is modal; the detector nodes are left alone until it closes.
				ModuleSpectrophotometerDialog dlg = new ModuleSpectrophotometerDialog ( leftSpectralBegin, rightSpectralEnd );
				dlg.ShowShadow();
				DialogResult result = dlg.ShowDialog ();

				if ( result == DialogResult.OK )
				{
					double min = dlg.Min;
					double max = dlg.Max;

					// When the dialog returns an empty or inverted range, the detector gets its
					// floored previous limits back.
					if ((max - min) <= 0 && (max - min) < m_MinBandwidth ) //Linear? --> dirty hack
					{
						detector.LeftWaveLength.Set(leftSpectralBegin);
						detector.RightWaveLength.Set(rightSpectralEnd);

						UpdateLambdaBandWidthSize ( max - min );
					}
					else
					{
						// Lets the range control adjust the requested limits for this bar by
						// reference before they are stored, so the detector gets the adjusted
						// pair.
						m_RangeControl.GetValidRange ( nIndex, ref min, ref max );

						detector.LeftWaveLength.Set ( min );
						detector.RightWaveLength.Set ( max );

						UpdateLambdaBandWidthSize ( max - min );
						bNeedsUpdate = true;
					}
				}
				else
				{
					// Cancel still writes the floored limits back, so fractional limits are lost
					// even when nothing was edited.
					detector.LeftWaveLength.Set(leftSpectralBegin);
					detector.RightWaveLength.Set(rightSpectralEnd);

					bNeedsUpdate = false;
				}
			
				// Pushes the node changes to all observers, this one included, so OnUpdateObserver
				// also sees the detector changes.
				SubjectManager.Update();

				if (bNeedsUpdate)
				{
					Invalidate(new Rectangle(0,m_RangeControl.Location.Y,this.Width,this.Height - m_RangeControl.Location.Y));
					Update();
				}
			}
		}

		/// <summary>
		/// Copies a new bar width into the bandwidth node of each lambda mode that is on. Each
		/// check is independent, so if several mode flags are true at once, several nodes are
		/// written.
		/// </summary>
		private void UpdateLambdaBandWidthSize ( double BandWidth )
		{
			// Large mode takes the width only when the SP unit bandwidth mode is variable; in
			// other modes its bandwidth node is left as it is.
			ELambdaBandWidthMode bandWidthMode = ( ELambdaBandWidthMode ) ( int ) ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaBandWithModeForSPUnitMovement.Get();
			if ( bandWidthMode == ELambdaBandWidthMode.eLambdaBandWidthModeVariable && GUISubjectNode.Instance.IsLambdaModeLarge.Value )
			{
				ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaBandWithSize.Set(BandWidth);
			}
			if ( GUISubjectNode.Instance.IsLambdaModeSquare.Value)
			{
				ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectBandWidth.Set(BandWidth);
			}
			if( GUISubjectNode.Instance.IsLambdaMode.Value )
			{
				ServerStateNode_Root.Instance.Confocal.Lambda.BandWidth.Set ( BandWidth );
			}


		}


		// raised when the mouse is up in the control
		private void m_RangeControl_EventWorldDataMouseUp(object sender, EventArgs e)
		{			
		}


		/// <summary>
		/// Updates all clients (observer, connectors) from a RangeData object
		/// </summary>
		/// <param name="args">The RangeData containing the new values.</param>
		private void UpdateFromRangeControl(VelmeTro.GUI.LMSMultipleRangeBar.RangeDataArgs args)
		{			
			// Writes a dragged bar's edges back to its detector. nIndex counts every detector,
			// while only an SP channel whose position equals args.index is changed.
			int nIndex = 0;
			bool bNeedsUpdate = false;
			double left, right;

			foreach( ServerStateNode_Detector detector in ServerStateNode_Root.Instance.Confocal.DetectorList ) 
			{
				if ((bool)detector.IsSPChannel.Get() && nIndex == args.index) 
				{
					left = (double) detector.LeftWaveLength.Get();
					right = (double) detector.RightWaveLength.Get();
					// Values are compared after truncation to int, so a sub-unit move does not
					// write; left 500.3 and X1 500.8 both give 500 and nothing is set.
					if ((int)left != (int)args.X1) 
					{
						detector.LeftWaveLength.Set ( args.X1 );						
						bNeedsUpdate = true;
					}
					if ((int)right != (int)args.X2) 
					{
						detector.RightWaveLength.Set ( args.X2 );						
						bNeedsUpdate = true;
					}
				}
				nIndex++;
			}

			// Only a real change leads to notification and a repaint of the lower area.
			if (bNeedsUpdate) 
			{
				SubjectManager.Update( m_Observer );
				Invalidate(new Rectangle(0,m_RangeControl.Location.Y, this.Width,this.Height - m_RangeControl.Location.Y));
				Update();
			}
		}			

		/// <summary>
		/// The range control sends RangeDataArgs through a plain EventArgs signature, so the cast
		/// recovers the bar index and the new X1 and X2.
		/// </summary>
		private void m_RangeControl_EventWorldDataChanged(object sender, EventArgs e)
		{					
			VelmeTro.GUI.LMSMultipleRangeBar.RangeDataArgs args =
				(VelmeTro.GUI.LMSMultipleRangeBar.RangeDataArgs)e;
			UpdateFromRangeControl ( args );
		}

		/// <summary>
		/// Turns the end of a stepper drag into new lambda limits for whichever lambda modes are
		/// on. Every other action value is ignored, so the nodes are written only once, when the
		/// drag ends.
		/// </summary>
		private void m_RangeControl_EventStepperWorldDataChanged(object sender, EventArgs e) 
		{
			VelmeTro.GUI.LMSMultipleRangeBar.RangeDataArgs args =
				(VelmeTro.GUI.LMSMultipleRangeBar.RangeDataArgs)e;

			// Read once here and used for both edges, so both get the same half-width shift.
			double BandWidthOfEveryChannel = (double) ServerStateNode_Root.Instance.Confocal.Lambda.BandWidth.Value;

			if ( args.Action == VelmeTro.SubControls.ERangeBarAction.raEndLinearAction )
			{
				double spectrumMin = (double) ServerStateNode_Root.Instance.Confocal.DetectorList.DetectionSpectrumBegin.Get();
				double spectrumMax = (double) ServerStateNode_Root.Instance.Confocal.DetectorList.DetectionSpectrumEnd.Get();

				if (args.X1 >= spectrumMin || args.X1 <= spectrumMin)
				{
					// An inverted or empty range (X1 not below X2) writes nothing for either edge.
					if(args.X1 < args.X2)
					{
						if( GUISubjectNode.Instance.IsLambdaMode.Value )
						{
							// Left is included, therefore add 0.5*bandWidth
							ServerStateNode_Root.Instance.Confocal.Lambda.LeftBegin.Set ( args.X1 + BandWidthOfEveryChannel / 2 );
						}

						if( GUISubjectNode.Instance.IsLambdaModeLarge.Value )
						{
							// Large mode stores the edge truncated to a whole number, so 512.7
							// becomes 512, while square mode below keeps the raw double.
							ServerStateNode_Root.Instance.Confocal.LambdaExcitation.WavelengthBegin.Set(( int )args.X1);
						}

						if (GUISubjectNode.Instance.IsLambdaModeSquare.Value)
						{							
							ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectBegin.Set((double)args.X1);
						}
					}
				}

				if (args.X2 >= spectrumMin || args.X2 <= spectrumMax)
				{
					if(args.X1 < args.X2)
					{
						if( GUISubjectNode.Instance.IsLambdaMode.Value )
						{						
							// Right is excluded, therefore sub 0.5*bandWidth
							ServerStateNode_Root.Instance.Confocal.Lambda.RightEnd.Set ( args.X2 - BandWidthOfEveryChannel / 2 );
						}

						if( GUISubjectNode.Instance.IsLambdaModeLarge.Value )
						{
							ServerStateNode_Root.Instance.Confocal.LambdaExcitation.WavelengthEnd.Set (( int )args.X2);
						}

						if ( GUISubjectNode.Instance.IsLambdaModeSquare.Value)
						{
							ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectEnd.Set((double)args.X2);
						}
					}
				}

				// Sends the new limits through this control's observer and repaints the whole
				// control, because both the bars and the polygons depend on them.
				m_Observer.Update();
				
				Invalidate();
				Update();
			}
		}

		/// <summary>
		/// Rebuilds the wavelength list drawn by the spectrum control from four sources, in this
		/// order: visible AOTF lines with intensity, laser fallbacks for AOTFs with no usable line,
		/// sources with their own shutters, and filter wheel lines. Each AOTF is taken only when
		/// CheckShutter reports its shutter active.
		/// </summary>
		private void UpdateLaserLines()
		{
			// The list is rebuilt from scratch on each call, so a source that turns off drops out.
			m_LaserLines.Clear();
			// Avoid laser line if the according bit value is missing
			System.Collections.ArrayList aotfQualifierList = new System.Collections.ArrayList( m_AOTFQualifierList );

			// Lines below this wavelength are neither drawn nor counted as a usable line for the
			// AOTF.
			int nLimitOfWavlength = 350;

			foreach( ServerStateNode_AOTF aotf in ServerStateNode_Root.Instance.Confocal.AOTFList )
			{
				BRABETIX.EAotfQualifier aotfType = ( EAotfQualifier ) ( int ) aotf.AOTFeType.Get();

				// Avoid laser line if the according bit value is missing
				aotfQualifierList.Remove( aotfType );
				// An AOTF whose shutter is not active adds nothing, not even the laser fallback
				// below.
				if ( CheckShutter(aotfType) ) // If Shutter is not Active, dont show Green
				{
					bool bVisibleLineFound = false;

					foreach( ServerStateNode_AOTFLaserLine line in aotf )
					{
						// A line must be both not deactivated and visible to count at all.
						if ( !(bool)line.IsLineDeactivated.Get() && (bool)line.IsLineVisible.Get() )
						{

							//If MONO_FILTER_WHEEL is active, it is not necessary to get the wavelength from the laser. 
							//Instead the wavelength of the visible laser line is used.
							if(false == (aotfType == EAotfQualifier.MONO_FILTER_WHEEL_10115 && !line.IsLineChecked.Value ))
							{						
								int wavelength = (int)line.WaveLength.Get();

							
								Color color =  Draw.getDarkColor(ColorTranslator.FromWin32((int)line.Color.Get()),20);
							
								// get the intensity by using an connector to avoid synchronizing problems
								ServerStateNode_AOTFLaserLineValue lineValue = ( ServerStateNode_AOTFLaserLineValue ) ( line[ 0 ] );

								// Intensity is read from the value node; when the background AOTF
								// values flag is set, the low intensity replaces it for the zero
								// test.
								double Intensity = ( double ) lineValue.Intensity.Get();

							
								if ( GUISubject.GUISubjectNode.Instance.ConfocalShowBackgroundAOTFValues.Value )
									Intensity = lineValue.LowIntensity.Value;


								// A line is drawn only with intensity above zero and wavelength at
								// least 350; the three excluded qualifiers are added, if at all,
								// by the own-shutter loop further down.
								if ( Intensity > 0 && wavelength >= nLimitOfWavlength && ( aotfType != EAotfQualifier.MONO_TRANSMITTED_LIGHT_10114 && aotfType != EAotfQualifier.DIA_LIGHT_FLASH_10107 && aotfType != EAotfQualifier.DMS_10209 ) )
								{
									if( aotfType != EAotfQualifier.MONO_MONO_HG_10109)
									{
										m_LaserLines.Add(wavelength);
									}
									else
									{
										// This qualifier's wavelength is scaled by 0.1 and
										// truncated, so a stored 5460 is drawn at 546.
										int lmbda = (int)(wavelength * 0.1 );
										m_LaserLines.Add (lmbda );
									}
							   
								}

								// Any line at or above the limit counts as usable even with zero
								// intensity, so an AOTF whose lines are all dimmed adds nothing
								// and also skips the laser fallback.
								if ( wavelength >= nLimitOfWavlength )
								{
									bVisibleLineFound = true;
								}
								
							}
						}						
					}

					// No usable AOTF line: take the wavelength of the laser with the same qualifier
					if ( !bVisibleLineFound )
					{
						// Every laser whose type matches the AOTF qualifier by numeric value adds
						// its wavelength, so more than one laser can be added for one AOTF.
						foreach( ServerStateNode_Laser laser in ServerStateNode_Root.Instance.Confocal.LaserList )
						{
							if ( aotfType == ( EAotfQualifier ) laser.LaserType.Get() )
							{
								m_LaserLines.Add((int)laser.Wavelength.Get());
							}
						}
					}
				}					
			}	
			
			// Get hardwired laser wavelength from server state root node
			bool bPetShutterCanDo =  GUISubject.Helper.ShutterHelper.CanDoShutter (BRABETIX.ELightSourceQualifier.MONO_PET_ORTHO); // Photoimager has their own Shutter, not AOTF Shutter
			// The can-do flags are read once, before the laser loop; each laser type below needs
			// its flag and an active shutter from CheckShutter.
			bool bFlashShutterCanDo =  GUISubject.Helper.ShutterHelper.CanDoShutter (BRABETIX.ELightSourceQualifier.DIA_LIGHT_FLASH_10107); // HBO Dimmed has their own Shutter, not AOTF Shutter
			bool bTransmittedShutterCanDo =  GUISubject.Helper.ShutterHelper.CanDoShutter (BRABETIX.ELightSourceQualifier.MONO_TRANSMITTED_LIGHT); // Has their own Shutter, not AOTF Shutter
			bool bDMSShutterCanDo =  GUISubject.Helper.ShutterHelper.CanDoShutter (BRABETIX.ELightSourceQualifier.DMS); //has their own Shutter, not AOTF Shutter

			// The else-if chain gives each laser at most one of these four types; any other type
			// adds nothing here.
			foreach( ServerStateNode_Laser laser in ServerStateNode_Root.Instance.Confocal.LaserList )
			{
				if( EAotfQualifier.MONO_PET_ANA_10122 == ( EAotfQualifier ) laser.LaserType.Get() )
				{
					if ( bPetShutterCanDo && CheckShutter(EAotfQualifier.MONO_PET_ANA_10122) ) 
					{
						m_LaserLines.Add((int)laser.Wavelength.Get());
					}						
				}
				else
				if( EAotfQualifier.DIA_LIGHT_FLASH_10107 == ( EAotfQualifier ) laser.LaserType.Get() )
				{						
					if ( bFlashShutterCanDo && CheckShutter(EAotfQualifier.DIA_LIGHT_FLASH_10107) )
					{					
						m_LaserLines.Add((int)laser.Wavelength.Get());
					}
				}
				else
				if( EAotfQualifier.MONO_TRANSMITTED_LIGHT_10114 == ( EAotfQualifier ) laser.LaserType.Get() )
				{
					if ( bTransmittedShutterCanDo && CheckShutter(EAotfQualifier.MONO_TRANSMITTED_LIGHT_10114) )
					{
						m_LaserLines.Add((int)laser.Wavelength.Get());
					}
				}
				else
				if( EAotfQualifier.DMS_10209 == ( EAotfQualifier ) laser.LaserType.Get() )
				{
					if ( bDMSShutterCanDo && CheckShutter(EAotfQualifier.DMS_10209) ) // If Shutter is not Active, dont show Green
					{
						// The wavelength is truncated to int before scaling and truncated again
						// after: 5465 gives 546.5 and then 546.
						int wavelength = (int)( ( int ) (laser.Wavelength.Get()) * 0.1); // DMS Lambda has to be divided by 10 to get correct Color Display
						m_LaserLines.Add(wavelength);  
					}
				}
			}
			// with all LaserLines add Laser Lines from FilterWheel

			foreach (int FilterWheelLambda in GUISubject.GUISubjectNode.Instance.FilterWheelLaserLines.Value)
			{
				// Filter wheel wavelengths are added without shutter or range checks.
				m_LaserLines.Add(FilterWheelLambda);
			}


			// Hands over the rebuilt list after all sources have been added.
			m_SpectrumControl.LaserLines = m_LaserLines;
			#region Hack to redraw the Polygon
			// The parent draws a polygon that depends on these lines, so it is repainted at once
			// when it is a ModuleBeamPathSettings.
			if (Parent != null)
			{
				ModuleBeamPathSettings moduleBPS = Parent as ModuleBeamPathSettings;
				if (moduleBPS != null)
				{
					moduleBPS.Invalidate();
					moduleBPS.Update();
				}
			}
			#endregion
		}

		/// <summary>
		/// Returns whether the shutter for the qualifier is active, matching the AOTF qualifier to
		/// a light source qualifier by numeric value.
		/// </summary>
		private bool CheckShutter ( BRABETIX.EAotfQualifier eAOTF )
		{
			bool ShutterActive = false;

			// When no can-do node exists for the qualifier, the method returns false and the
			// caller leaves that source out.
			if(GUISubject.Helper.ShutterHelper.GetShutterCanDo((BRABETIX.ELightSourceQualifier)eAOTF) != null)
				// if (module spectrophotometer don't know this shutter) --> no check
			{
				ShutterActive = (bool) GUISubject.Helper.ShutterHelper.GetShutterActive((BRABETIX.ELightSourceQualifier)eAOTF).Get(); // Shutter must be Active to show Laser Line
			}

			return ShutterActive;
		}
		
		/// <summary>
		/// Overrides the default behaviour of the OnResize event.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnResize(EventArgs e) 
		{
			// Lays out both children from the new size: the spectrum view gets all but the bottom
			// 75 pixels, and the range bar sits 16 pixels below it.
			base.OnResize (e);
	
			m_SpectrumControl.Location = new System.Drawing.Point( 0, 0 );
			m_SpectrumControl.Size = new Size( this.Width, this.Height - 75 );
			
			double spectrumBegin = (double) ServerStateNode_Root.Instance.Confocal.DetectorList.DetectionSpectrumBegin.Value;

			// The bar starts at a fraction of the width taken from the detection start: with
			// spectrumBegin 400 and Width 900, posRel is 50/450, so the bar starts at x 100 and is
			// 800 pixels wide.
			double posRel = (spectrumBegin - 350) / 450;

			m_RangeControl.Location = new System.Drawing.Point( (int) (posRel * this.Width), m_SpectrumControl.Bottom + 16);
			m_RangeControl.Size = new Size((int) ((1 - posRel) * this.Width), 20);
			// Keeps 4 pixels as the minimum bar width if the computation below throws.
			float minRange = 4;
			try
			{
				// Turns the minimum world width into pixels: with m_MinBandwidth 5, a world span
				// of 450 and 900 screen pixels, the minimum is 10 pixels.
				minRange = (float) (m_MinBandwidth / (m_RangeControl.Maximum - m_RangeControl.Minimum) 
					* m_RangeControl.MaxScreenRange);
			}
			catch 	{}
			m_RangeControl.SetMinimumScreenRange ( minRange );
		}

		/// <summary>
		/// Overrides the default behaviour of the OnPaint event.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaint(PaintEventArgs e)
		{
			// The ruler is drawn before the polygons, so a polygon overlapping a tick is painted
			// over it.
			Graphics g = e.Graphics;

			DrawRuler(g);
			DrawConnectionPolygons(g);
		}

		#region Initialisation of Controls
		/// <summary> 
		/// InitModule Function
		/// </summary>
		/// <param name="void"></param>
		/// <returns></returns>
		protected void InitModule()
		{
			// Sets only the control name; CreateControls does the layout work.
			this.Name = "ModuleSpectrophotometer";
		}

		/// <summary> 
		/// CreateControls Function
		/// </summary>
		/// <param name="void"></param>
		/// <returns></returns>
		protected void CreateControls()
		{               
			// Order matters: the range control is placed from m_SpectrumControl.Bottom, and
			// InitRangeControl needs the range control to exist.
			CreateSpectrumPicture();

			CreateRangeControl();

            InitRangeControl();
        }

		/// <summary> 
		/// CreateSpectrumPicture Function
		/// </summary>
		/// <param name="void"></param>
		/// <returns></returns>
		protected void CreateSpectrumPicture()
		{
			// The starting height of 90 lasts only until the first OnResize, which sizes the view
			// from the control height.
			m_SpectrumControl = new LASLife.Controls.SpectrumControl();

			m_SpectrumControl.Location = new System.Drawing.Point( 0, 0 );
			m_SpectrumControl.Size = new Size( this.Width, 90 );

			// The spectrum view spans the excitation range from the detector list, while the range
			// bar below begins at the detection start.
			m_SpectrumControl.Minimum = System.Convert.ToInt32( ServerStateNode_Root.Instance.Confocal.DetectorList.ExcitationSpectrumBegin.Get() );
			m_SpectrumControl.Maximum = System.Convert.ToInt32( ServerStateNode_Root.Instance.Confocal.DetectorList.ExcitationSpectrumEnd.Get() );
			m_SpectrumControl.Unit = (string) ServerStateNode_Root.Instance.Confocal.DetectorList.SpectrumUnit.Get();

			Controls.Add( m_SpectrumControl );

		}

		/// <summary> 
		/// CreateRangeControl Function
		/// </summary>
		/// <param name="void"></param>
		/// <returns></returns>
		protected void CreateRangeControl()
		{
			m_RangeControl = new VelmeTro.GUI.LMSMultipleRangeBar();

			m_RangeControl.BackColor = LMSColor.GrayWhite;

			m_RangeControl.Anchor = 
				AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Left;
			// Location and size here are only starting values; OnResize places and sizes the bar
			// from the detection start.
			m_RangeControl.Location = new System.Drawing.Point( 0, m_SpectrumControl.Bottom + 16);
			m_RangeControl.Size = new Size( 200, 20 );

			// Stops the bars from being dragged narrower than m_MinBandwidth world units.
			m_RangeControl.MinimumWorldRange = m_MinBandwidth;
            
			Controls.Add( m_RangeControl );
		}	

        /// <summary> 
		/// InitRangeControl Function
		/// </summary>
		/// <param name="void"></param>
		/// <returns></returns>
		protected void InitRangeControl()
		{			
			// Maximum comes from the excitation range end and Minimum from the detection start, so
			// the bar's world span may differ from the spectrum view above.
			m_RangeControl.Maximum = (double) ServerStateNode_Root.Instance.Confocal.DetectorList.ExcitationSpectrumEnd.Get();
			m_RangeControl.Minimum = (double) ServerStateNode_Root.Instance.Confocal.DetectorList.DetectionSpectrumBegin.Value;
            m_RangeControl.RemoveAllRangeBars();

		    // The first pass adds one bar per SP channel in detector order; non-SP detectors add
		    // none.
		    int i = 0;
			foreach (ServerStateNode_Detector detector in ServerStateNode_Root.Instance.Confocal.DetectorList) 
			{
				if ((bool)detector.IsSPChannel.Get()) 
				{
					m_RangeControl.AddControl((double)detector.LeftWaveLength.Get(),
						(double)detector.RightWaveLength.Get());
				}

				i++;
			}

			// The second pass runs after all bars exist, so the min/max update for each bar can
			// see its neighbours; i counts every detector, SP or not.
			i = 0;
			foreach (ServerStateNode_Detector detector in ServerStateNode_Root.Instance.Confocal.DetectorList) 
			{
				if ((bool)detector.IsSPChannel.Get()) 
				{
					m_RangeControl.UpdateRangeBarMinMax ( i );
				}

				i++;
			}		
						
			// Handlers are attached here and nowhere else, so calling InitRangeControl a second
			// time would attach each one again.
			m_RangeControl.EventStepperWorldDataChanged += new EventHandler(m_RangeControl_EventStepperWorldDataChanged);
			m_RangeControl.EventMouseUp += new System.EventHandler(m_RangeControl_EventWorldDataMouseUp);
			m_RangeControl.EventKeyUp += new System.EventHandler(m_RangeControl_EventKeyUp);
			m_RangeControl.EventDataChanged += new System.EventHandler(m_RangeControl_EventWorldDataChanged);			
			m_RangeControl.EventRangeBarDoubleClick  +=new EventHandler(m_RangeControl_EventRangeBarDoubleClick);

			// With no SP channel there are no bars, so the range control is hidden and DrawRuler
			// draws nothing.
			m_RangeControl.Visible = m_RangeControl.Controls.Count > 0 ;
		}


		/// <summary> 
		/// UpdateRangeControl Function
		/// </summary>
		/// <param name="ServerStateNode_Detector detector">detector that has changed or null</param>
		/// <param name="bool bUpdateLeft">left range value has changed</param>
		/// <returns></returns>
		protected void UpdateRangeControl(ServerStateNode_Detector detector, bool bUpdateLeft) 
		{
			// Pushes a detector's limits into its bar. The detector's position in the full list is
			// used as the bar index, and index stays 0 when the detector is not in the list.
			int i = 0;
			int index = i;
			foreach (ServerStateNode_Detector det in ServerStateNode_Root.Instance.Confocal.DetectorList) 
			{
				if(detector == det) 
				{					
					index = i;
					break;
				}

				++i;
			}
			// Both limits are passed; bUpdateLeft tells the range control which side changed.
			double left = (double)detector.LeftWaveLength.Get();
			double right = (double)detector.RightWaveLength.Get();
			m_RangeControl.SetWorldXDataRange (index, left, right, bUpdateLeft);
		
			// Every SP bar's limits are refreshed afterwards, since moving one bar can change how
			// far its neighbours may go.
			i=0;			
			foreach (ServerStateNode_Detector det in ServerStateNode_Root.Instance.Confocal.DetectorList) 
			{
				if ((bool)det.IsSPChannel.Get()) 
				{
					m_RangeControl.UpdateRangeBarMinMax ( i );
				}

				i++;
			}			
		}
		
		/// <summary>
		/// Draws ticks above the range bar every 10 world units from Minimum to Maximum, taller
		/// where the value is a multiple of 50; with Minimum 405 the ticks fall on 405, 415 and so
		/// on, and none is tall.
		/// </summary>
		protected void DrawRuler(Graphics g)
		{
			try
			{
				// Draw ruler only if component is enabled !!
				if(m_RangeControl.Visible)
				{
					Pen p = new Pen(Color.Black);				
					int start = System.Convert.ToInt32(m_RangeControl.Minimum);
					int finish = System.Convert.ToInt32(m_RangeControl.Maximum);

					// Draw tiny lines every 10 nm and bigger every 50 nm
					for(int i = start; i <= finish; i += 10)
					{
						// Ticks are placed with the range control's own world-to-screen mapping,
						// offset by its left edge, so they line up with the bars.
						int xCoord = m_RangeControl.Left + System.Convert.ToInt32(m_RangeControl.TransWorldToScreen_X(i));
						int heightOfLine = 4;
						if((i % 50) == 0) heightOfLine = 6;
						g.DrawLine(p, new Point(xCoord, m_RangeControl.Top - heightOfLine), new Point(xCoord, m_RangeControl.Top));
					}
				}
			}
				catch(Exception ex) {DebugSystem.Trace(ex.ToString());}				
		}

		/// <summary>
		/// Draws, for each active SP detector, a shape linking its bar to a slot at the bottom of
		/// the control. Detectors are walked in list order and nIndex counts all of them, so a
		/// slot's position follows the detector's place in the full list.
		/// </summary>
		protected void DrawConnectionPolygons(Graphics g)
		{
			try
			{
				g.SmoothingMode = SmoothingMode.AntiAlias;

				// With no SP channel nothing is drawn, which also keeps the width division below
				// from dividing by zero.
				int numberOfChannels = GetCountOfSPChannels();

				if (numberOfChannels <= 0) 
				{
					return;
				}

				if (m_bAllChannelsInOneRow) 
				{
					numberOfChannels += GetCountOfNonSPChannels();
				}

				// Each slot gets an equal share of the width: 600 pixels and 4 channels give 150,
				// and slot n runs from n*150+5 to (n+1)*150-5 at the bottom.
				int width = this.Width / numberOfChannels;

				double left = 0;
				double right = 0;

				// One brush serves all detectors and is disposed after the loop.
				Brush brush = new SolidBrush ( LMSColor.DustyGray );
				int nIndex=0;

				foreach( ServerStateNode_Detector detector in ServerStateNode_Root.Instance.Confocal.DetectorList ) 
				{					

					if ((bool)detector.IsSPChannel.Get() && (bool)detector.IsActive.Get() ) 
					{
						// These values are only starting points; GetXWorldDataRange overwrites
						// them by reference with the bar's own range.
						left = (double) ServerStateNode_Root.Instance.Confocal.Lambda.LeftBegin.Get();
						right = (double) ServerStateNode_Root.Instance.Confocal.Lambda.RightEnd.Get();
						m_RangeControl.GetXWorldDataRange (nIndex, ref left, ref right);

						int leftCoord = m_RangeControl.Left + Convert.ToInt32(m_RangeControl.TransWorldToScreen_X (left));
						int rightCoord = m_RangeControl.Left + Convert.ToInt32(m_RangeControl.TransWorldToScreen_X (right)); 

						// Outside normal lambda mode, or in large mode, one trapezoid joins the
						// bar's two edges to the slot.
						if ( !GUISubjectNode.Instance.IsLambdaMode.Value || GUISubjectNode.Instance.IsLambdaModeLarge.Value)
						{
							Point[] points = 
								{
									new Point (leftCoord, m_RangeControl.Bottom + 4),
									new Point (rightCoord, m_RangeControl.Bottom + 4),
									new Point (width * (nIndex + 1) - 5, ClientRectangle.Bottom),
									new Point (width * (nIndex + 0) + 5, ClientRectangle.Bottom),
									new Point (leftCoord, m_RangeControl.Bottom + 4)
								};
							GraphicsPath gp = new GraphicsPath();
							gp.AddPolygon (points);
							g.FillPath( brush, gp );
						}
						else if(left >=m_RangeControl.Minimum && left <= m_RangeControl.Maximum && right >= m_RangeControl.Minimum && right <= m_RangeControl.Maximum)
						{
							// In lambda mode with both edges inside the range bar's span, two
							// triangles are drawn, one from each edge to the slot.
							leftCoord = m_RangeControl.Left + Convert.ToInt32(m_RangeControl.TransWorldToScreen_X (left));
							rightCoord = m_RangeControl.Left + Convert.ToInt32(m_RangeControl.TransWorldToScreen_X (right)); 
							Point[] pointsA = 
								{
									new Point (leftCoord, m_RangeControl.Bottom + 4),
									new Point (width * (nIndex + 1) - 5, ClientRectangle.Bottom),
									new Point (width * (nIndex + 0) + 5, ClientRectangle.Bottom),
									new Point (leftCoord, m_RangeControl.Bottom + 4)
								};
							// This triangle starts from the right edge; where it overlaps the
							// left-edge triangle, that area is filled again in the dark colour
							// below.
							Point[] pointsB = 
								{
									new Point (rightCoord, m_RangeControl.Bottom + 4),
									new Point (width * (nIndex + 1) - 5, ClientRectangle.Bottom),
									new Point (width * (nIndex + 0) + 5, ClientRectangle.Bottom),
									new Point (rightCoord, m_RangeControl.Bottom + 4)
								};

							GraphicsPath gpA = new GraphicsPath();
							gpA.AddPolygon (pointsA);							
							Region regionA = new Region(gpA);
							g.FillRegion( brush, regionA );

							GraphicsPath gpB= new GraphicsPath();
							gpB.AddPolygon (pointsB);
							Region regionB = new Region(gpB);
							g.FillRegion( brush, regionB );

							// Intersect changes regionA in place, so it must come after regionA
							// has been filled with the grey brush.
							using (Brush brBlack = new SolidBrush ( LMSColor.BlackBlue ))
							{
								regionA.Intersect(regionB);
								g.FillRegion(brBlack , regionA);
							}
						}								
					}				

					nIndex++;
				}

				brush.Dispose();

				g.SmoothingMode = SmoothingMode.Default;
			}
				catch(Exception ex) {DebugSystem.Trace(ex.ToString());}
		}
		#endregion // Initialisation of Controls
		private void m_RangeControl_EventKeyUp(object sender, System.EventArgs e)
		{			
		}
		/// <summary>
		/// Puts the range bar into step mode for the first matching mode in this order: normal
		/// lambda, large with automatic SP unit movement, square, or else leaves step mode. Each
		/// branch passes the channel value minus one and the step count minus one.
		/// </summary>
		protected void UpdateLambdaState()
		{
			// Cached here so OnUpdateObserver can tell whether lambda range changes need handling.
			m_bLambdaStateNormal = ( bool ) GUISubjectNode.Instance.IsLambdaMode.Get();

			double BandWidthOfEveryChannel = (double) ServerStateNode_Root.Instance.Confocal.Lambda.BandWidth.Value;
			
			double scanlStepWith = (double) ServerStateNode_Root.Instance.Confocal.Lambda.LambdaStepSize.Value;

			// Normal lambda stores band centres, so the edges are moved out by half a band:
			// LeftBegin 500 with bandwidth 10 gives a bar edge of 495.
			if ( m_bLambdaStateNormal ) 
			{
				int		stepCount = ( int ) ServerStateNode_Root.Instance.Confocal.Lambda.StepCount.Get();
				double LambdaLeftBegin = ( double ) ServerStateNode_Root.Instance.Confocal.Lambda.LeftBegin.Get();
				double LambdaRightEnd = ( double ) ServerStateNode_Root.Instance.Confocal.Lambda.RightEnd.Get();

				// Subtract the half of the spectral width since the positions are left bound of the bands
				LambdaLeftBegin -= BandWidthOfEveryChannel / 2;
				// Add the half of the spectral width since the positions are left bound of the bands
				LambdaRightEnd += BandWidthOfEveryChannel / 2;

				EChannel channel = (EChannel)ServerStateNode_Root.Instance.Confocal.Lambda.SPChannel.Get();

				// Normal mode also refreshes the range control itself, after the control's own
				// repaint.
				m_RangeControl.SetStepMode ( ((int) channel) - 1, stepCount - 1, LambdaLeftBegin, LambdaRightEnd, BandWidthOfEveryChannel, scanlStepWith, false, true );
				Invalidate();
				Update();
				m_RangeControl.Refresh ();
			}
			else if( GUISubjectNode.Instance.IsLambdaModeLarge.Value && ServerStateNode_Root.Instance.Confocal.LambdaExcitation.IsAutomaticSPUnitMovementActive.Value )
			{
				// Large mode takes its step count and range from the excitation node but its
				// bandwidth and step size from the normal lambda node.
				int		stepCount = ( int ) ServerStateNode_Root.Instance.Confocal.LambdaExcitation.StepCount.Get();
                double LambdaLeftBegin = (double)ServerStateNode_Root.Instance.Confocal.LambdaExcitation.WavelengthBegin.Value;
                double LambdaRightEnd = (double)ServerStateNode_Root.Instance.Confocal.LambdaExcitation.WavelengthEnd.Value;


				// Subtract the half of the spectral width since the positions are left bound of the bands
				LambdaLeftBegin -= BandWidthOfEveryChannel / 2;
				// Add the half of the spectral width since the positions are left bound of the bands
				LambdaRightEnd += BandWidthOfEveryChannel / 2;

				EChannel channel = (EChannel)ServerStateNode_Root.Instance.Confocal.Lambda.SPChannel.Get();
				m_RangeControl.SetStepMode ( ((int) channel) - 1, stepCount - 1, LambdaLeftBegin, LambdaRightEnd, BandWidthOfEveryChannel, scanlStepWith, false, false );
				Invalidate();
				Update();
			}
			else if( GUISubjectNode.Instance.IsLambdaModeSquare.Value)
			{
				// Square mode reads range, bandwidth and step size from its own detect nodes and
				// applies no half-band shift.
				int stepCount = (int)ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectNoOfSteps.Get();
                double LambdaLeftBegin = (double)ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectBegin.Value;
                double LambdaRightEnd = (double)ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectEnd.Value;
                double LambdaBandWidth = (double)ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectBandWidth.Value;

				double LambdaStepSize = (double)ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectStepSize.Value;

				EChannel channel = (EChannel)ServerStateNode_Root.Instance.Confocal.LambdaExcitation.LambdaLambdaDetectSPChannel.Get();
				m_RangeControl.SetStepMode ( ((int) channel) - 1, stepCount - 1, LambdaLeftBegin, LambdaRightEnd, LambdaBandWidth, LambdaStepSize, false, true );
				Invalidate();
				Update();
			}
			else 
			{
				// Used when no lambda mode applies, including large mode without automatic SP unit
				// movement.
				m_RangeControl.ResetStepMode();
				Invalidate();
				Update();
			}
		}

		/// <summary>
		/// Counts detectors flagged as SP channels; DrawConnectionPolygons uses the count to size
		/// its slots.
		/// </summary>
		private int GetCountOfSPChannels()
		{
			int numberOfChannels =0;
			foreach (ServerStateNode_Detector det in ServerStateNode_Root.Instance.Confocal.DetectorList) 
			{
				if ((bool)det.IsSPChannel.Get()) 
				{
					numberOfChannels++;
				}
			}

			return numberOfChannels;
		}

		/// <summary>
		/// Counts the other detectors; these add slots only when AllChannelsInOneRow is set.
		/// </summary>
		private int GetCountOfNonSPChannels()
		{
			int numberOfChannels =0;
			foreach (ServerStateNode_Detector det in ServerStateNode_Root.Instance.Confocal.DetectorList) 
			{
				if (!(bool)det.IsSPChannel.Get()) 
				{
					numberOfChannels++;
				}
			}

			return numberOfChannels;			
		}

		/// <summary>
		/// Setting the flag repaints at once, because slot widths in DrawConnectionPolygons depend
		/// on it.
		/// </summary>
		public bool AllChannelsInOneRow
		{
			set 
			{
				m_bAllChannelsInOneRow = value;
				Invalidate();
				Update();
			}
			
			get 
			{
				return m_bAllChannelsInOneRow;
			}   
		}
	}
}
