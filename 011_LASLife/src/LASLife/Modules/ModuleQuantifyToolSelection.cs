/*
 * Builds a panel for choosing a quantification mode (intensity, motion or colocalization) and a
 * tool within it. The panel keeps the shared quantification entries and its controls in step in
 * both directions. User actions in the combo boxes and toolbars write to those entries and then
 * call the observer's Update. Changes to the registered entries come back through
 * OnUpdateObserver, which refreshes the selections, panel visibility and caption. The constructor
 * must build the controls before the Update* helpers run, because every helper reads or writes
 * those control fields. A license-change message rebuilds the mode list.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using VelmeTro.GUI;
using VelmeTro;
using VelmeTro.SubControls;
using VelmeTro.General;
using ResLibrary;
using Quantification;
using LASLife.Commands;
using CommonDataStructures.MessageNotification;
using SoftwarePatterns;
using CommonDataStructures.License;
using LASAF.Common;

namespace LASLife.Modules
{
	/// <summary>
	/// Implements a quantification tool selection module to set the current intensity tool
	/// </summary>
	public class ModuleQuantifyToolSelection : LMSControlPanel
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ModuleQuantifyToolSelection"/> class.
		/// </summary>
		public ModuleQuantifyToolSelection()
		{
			// Attaches the help page for this panel before anything else is set up.
			base.LinkHelp( "DLG_quantify_tool.html" );
			
			// Sets the caption to the bare header; UpdateToolDescription later appends the tool
			// name to this same resource string.
			Text = ResObj.Instance.GetString( "ID_ModuleQuantifyToolSelection_Header" );

			// The observer exists before the controls, so CreateControls and the handlers can rely
			// on m_Observer being set.
			CreateObserver();
			CreateControls();
			// These refreshes read the current entry values into controls that CreateControls has
			// just built. The oversampling list is filled before its selection is chosen, because
			// UpdateOversamplingSelUI can only select text that is already in the list.
			UpdateUIIntensityToolBar();
			UpdateUIMotionToolBar();
			UpdateToolsComboBoxUI();
			UpdateOversamplingUI();
			UpdateOversamplingSelUI();
			// Subscribes to license changes so the mode list can gain or lose the Motion and
			// Colocalization items; Dispose removes this handler again.
			PostMessage_LicenseChanged.GetHandler().Event +=
				new PostMessageChangeHandler( OnLicense_Changed );
			// Runs after CreateControls because it writes to m_ButtonReport.
			Check_ButtonReportVisiblety();
		}

		/// <summary>
		/// Called when the license state has changed
		/// </summary>
		private void OnLicense_Changed( object source, PostMessageArgs Args )
		{
			// Rebuilding the list ends by selecting index 0, which is always Intensity.
			UpdateToolsComboBoxUI();
		}

		/// <summary>
		/// Register observers to be informed about changes of subject node entries
		/// </summary>
		private void CreateObserver()
		{
			// Registers the seven entries that OnUpdateObserver tests with HasEntryChanged; an
			// entry missing here would never reach that handler.
			m_Observer = SubjectManager.CreateObserver( "ModuleQuantifyToolTypeSelection" );
			m_Observer.UpdateEvent +=
				new ObserverUpdateHandler( OnUpdateObserver );

			m_Observer.Register( QuanificationLogic.Instance.QuantifyEntries.CurrentIntensityTool );
			m_Observer.Register( QuanificationLogic.Instance.QuantifyEntries.CurrentMotionTool );
			m_Observer.Register( QuanificationLogic.Instance.QuantifyEntries.StackDimensionArray );
			m_Observer.Register( QuanificationLogic.Instance.QuantifyEntries.WorkingStackDimension );
			m_Observer.Register( QuanificationLogic.Instance.QuantifyEntries.QuantificationType );
			m_Observer.Register( QuanificationLogic.Instance.QuantifyEntries.LineProfileEntries.ListOversampling );
			m_Observer.Register( QuanificationLogic.Instance.QuantifyEntries.LineProfileEntries.Oversampling );
			
			// Runs an update right after registration, so the panel starts from the current entry
			// values.
			m_Observer.Update();
		}

		/// <summary>
		/// Called when the observers update message has come in
		/// </summary>
		protected void OnUpdateObserver( object sender, EventArgs e )
		{
			// The report button depends only on QuantificationType, so it is checked on every
			// update no matter which entry changed.
			Check_ButtonReportVisiblety();

			// Maps the quantification type back to the text of a combo item. IndexOf returns -1
			// when that text is absent, for example Motion without its license, and that -1 is
			// then assigned. A type other than the three listed leaves the index at 0, which is
			// Intensity.
			if ( m_Observer.HasEntryChanged(
				QuanificationLogic.Instance.QuantifyEntries.QuantificationType ) )
			{
				int nCBoxIndex = 0;
				switch ( QuanificationLogic.Instance.QuantifyEntries.QuantificationType.Value )
				{
					case EQuantification.Colocalization:
						nCBoxIndex = m_ComboBoxQuantifyToolSelection.Items.IndexOf( "Colocalization" );
						break;
					case EQuantification.Intensity:
						nCBoxIndex = m_ComboBoxQuantifyToolSelection.Items.IndexOf( "Intensity" );
						break;
					case EQuantification.Motion:
						nCBoxIndex = m_ComboBoxQuantifyToolSelection.Items.IndexOf( "Motion" );
						break;
				}
				m_ComboBoxQuantifyToolSelection.SelectedIndex = nCBoxIndex;
			}

			// Also runs when only the quantification type changed, so switching modes refreshes
			// the intensity tool controls.
			if ( m_Observer.HasEntryChanged(
				QuanificationLogic.Instance.QuantifyEntries.CurrentIntensityTool ) || m_Observer.HasEntryChanged( 
				QuanificationLogic.Instance.QuantifyEntries.QuantificationType ) )
			{
				EQuantifyIntensityToolType eIntensityToolType =
					(EQuantifyIntensityToolType) QuanificationLogic.Instance.QuantifyEntries.CurrentIntensityTool.Get();

				UpdateUIIntensityTools( eIntensityToolType );
				UpdateUIIntensityToolBar();
				UpdateToolDescription( QuanificationLogic.GetIntensityToolName( eIntensityToolType ) );
			}

			// When QuantificationType changed, this block runs after the intensity block, so the
			// motion tool name replaces the intensity name in the caption.
			if ( m_Observer.HasEntryChanged(
				QuanificationLogic.Instance.QuantifyEntries.CurrentMotionTool ) || m_Observer.HasEntryChanged(
				QuanificationLogic.Instance.QuantifyEntries.QuantificationType ) )
			{
				EQuantifyMotionToolType eMotionToolType =
					(EQuantifyMotionToolType) QuanificationLogic.Instance.QuantifyEntries.CurrentMotionTool.Get();

				UpdateToolDescription( QuanificationLogic.GetMotionToolName( eMotionToolType ) );
			}

			if ( m_Observer.HasEntryChanged(
				QuanificationLogic.Instance.QuantifyEntries.StackDimensionArray ) )
			{
				// Builds two parallel arrays, the enum values and their display tags, at the same
				// indices. OnComboBoxSelectedDimensionChanged relies on the combo index matching
				// an index into m_CurrentDimensions.
				m_CurrentDimensions = (EStackProfileDimIdentifier[])
					QuanificationLogic.Instance.QuantifyEntries.StackDimensionArray.Get();

				m_DimArray = new string[m_CurrentDimensions.GetLength( 0 )];
				for ( int i = 0; i < m_CurrentDimensions.GetLength( 0 ); i++ )
				{
					m_DimArray[i] = QuantifyStackProfile.GetDimensionTagFor(
						m_CurrentDimensions[i] );
				}

				EStackProfileDimIdentifier eDim = (EStackProfileDimIdentifier)
					QuanificationLogic.Instance.QuantifyEntries.WorkingStackDimension.Get();
	
				// Remembers the tag of the working dimension so UpdateDimSelectionUI can preselect
				// the matching item.
				m_SelDim = QuantifyStackProfile.GetDimensionTagFor( eDim );

				//set dimension selection UI
				UpdateDimSelectionUI();
			}

			// Only the remembered tag is updated here; the dimension combo is rebuilt and
			// reselected only when the dimension array itself changes.
			if ( m_Observer.HasEntryChanged( QuanificationLogic.Instance.QuantifyEntries.WorkingStackDimension ) )
			{
				EStackProfileDimIdentifier eDim = (EStackProfileDimIdentifier)(EStackProfileDimIdentifier)
					QuanificationLogic.Instance.QuantifyEntries.WorkingStackDimension.Get();
	
				m_SelDim = QuantifyStackProfile.GetDimensionTagFor( eDim );
			}

			if ( m_Observer.HasEntryChanged(
				QuanificationLogic.Instance.QuantifyEntries.LineProfileEntries.ListOversampling ) )
			{
				// A new oversampling list clears the combo, so the selection is restored from the
				// Oversampling entry right afterwards.
				UpdateOversamplingUI();
				UpdateOversamplingSelUI();
			}

			if ( m_Observer.HasEntryChanged(
				QuanificationLogic.Instance.QuantifyEntries.LineProfileEntries.Oversampling ) )
			{
				UpdateOversamplingSelUI();
			}
		}

		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="ModuleQuantifyToolSelection"/> class and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		protected override void Dispose( bool disposing )
		{
			// m_Observer is null only if construction failed before CreateObserver finished.
			if ( m_Observer != null )
			{
				m_Observer.Dispose();
			}

			// Removing a newly built delegate works because C# compares delegates by target and
			// method, so it matches the one added in the constructor.
			PostMessage_LicenseChanged.GetHandler().Event -=
				new PostMessageChangeHandler( OnLicense_Changed );
			base.Dispose( disposing );
		}

		/// <summary>
		/// Raises the <see cref="E:Resize"/> event.
		/// </summary>
		/// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
		protected override void OnResize( EventArgs e )
		{
			base.OnResize( e );
		}

		/// <summary>
		/// Set intensity tools
		/// </summary>
		private void m_ToolBarQuantifyIntensityTool_ButtonClick( object sender, EventArgs e )
		{
			// The toolbar raises this event with its own argument type; the cast throws if any
			// other EventArgs type arrives.
			LMSToolBar.ToolBarBtnClickEventArgs arg2 = 
				(LMSToolBar.ToolBarBtnClickEventArgs)e;
			ToolBarBtn btn = arg2.Button;

			// Each button's Tag holds its tool enum, assigned in CreateIntensityToolbar.
			EQuantifyIntensityToolType eType = (EQuantifyIntensityToolType)btn.Tag;
			UpdateUIIntensityTools( eType );
			QuanificationLogic.Instance.QuantifyEntries.CurrentIntensityTool.Set( eType );
			// Switching intensity tools turns off the range marker.
			QuantificationSubjectNode.Instance.RangeMarkerActiveState.Set( false );

			// The change is handed to the subject manager with this panel's observer passed in;
			// the description is then set directly.
			SubjectManager.Update( m_Observer );

			UpdateToolDescription( QuanificationLogic.GetIntensityToolName( eType ) );
		}

		/// <summary>
		/// Set motion tools
		/// </summary>
		private void m_ToolBarQuantifyMotionTools_ButtonClick( object sender, EventArgs e )
		{
			LMSToolBar.ToolBarBtnClickEventArgs arg2 = 
				(LMSToolBar.ToolBarBtnClickEventArgs)e;
			ToolBarBtn btn = arg2.Button;

			// Tags are set in CreateMotionToolbar to Object or Vector.
			EQuantifyMotionToolType eType = (EQuantifyMotionToolType)btn.Tag;
			QuanificationLogic.Instance.QuantifyEntries.CurrentMotionTool.Set( eType );

			SubjectManager.Update( m_Observer );
			
			UpdateToolDescription( QuanificationLogic.GetMotionToolName( eType ) );
		}

		/// <summary>
		/// Create the control elements on the module
		/// </summary>
		protected void CreateControls()
		{
			m_ToolTip = new ToolTip();

			// The initial 25 is replaced once the combo exists. Its Bottom is 25 + 23 = 48, so the
			// tool panels start at 48 + 8 = 56.
			int nCurrentPosY = 25;
			int nYOffset = 8;

			#region [Quantify tool selection]

			// Read-only, so the user picks from the list; the items are filled later by
			// UpdateToolsComboBoxUI.
			m_ComboBoxQuantifyToolSelection = new LMSComboBox();
			m_ComboBoxQuantifyToolSelection.Name = "QuantificationToolSelection";
			m_ComboBoxQuantifyToolSelection.ReadOnly = true;
			m_ComboBoxQuantifyToolSelection.Location = new Point( 8, 25 );
			m_ComboBoxQuantifyToolSelection.Size = new Size( 180, 23 );
			m_ComboBoxQuantifyToolSelection.SelectedIndexChanged +=
				new EventHandler( OnToolsComboBoxSelectedIndexChanged );
			m_ComboBoxQuantifyToolSelection.Visible = true;

			nCurrentPosY = m_ComboBoxQuantifyToolSelection.Bottom;

			#endregion //[Quantify tool selection]

			#region [Intensity Tool]

			//-- Create intensity tool controls
			m_IntensityToolPanel = new RALVONOPanel();
			// The three tool panels share one location, and only one of them is visible at a time.
			// OnToolsComboBoxSelectedIndexChanged switches between them.
			m_IntensityToolPanel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			m_IntensityToolPanel.Location = new Point( 8, nCurrentPosY + nYOffset );
			// The width comes from the panel's width at construction time, with 8 pixels left on
			// each side.
			m_IntensityToolPanel.Size = new Size( Width - 16, 60 );
			m_IntensityToolPanel.Visible = true;

			#endregion //[Intensity Tool]

			#region [Motion Tool]
			//-- Create motion tool controls
			m_MotionToolPanel = new RALVONOPanel();
			m_MotionToolPanel.Location = new Point( 8, nCurrentPosY + nYOffset );
			m_MotionToolPanel.Size = new Size( Width - 16, 40 );
			m_MotionToolPanel.Visible = false;
			#endregion //Motion Tool

			#region [Colocalization Tool]
			//-- Create colocalization tool controls
			m_ColocalizationToolPanel = new RALVONOPanel();
			m_ColocalizationToolPanel.Location = new Point( 8, nCurrentPosY + nYOffset );
			m_ColocalizationToolPanel.Size = new Size( Width - 16, 40 );
			m_ColocalizationToolPanel.Visible = false;
			#endregion

			#region [ButtonReport]
			// The report button is created before the toolbars because CreateIntensityToolbar
			// positions the dimension combo from this button's location.
			m_ButtonReport = new LMSButton();
			m_ButtonReport.Name = "m_ButtonReport";
			m_ButtonReport.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_ButtonReport.FixButtonSize  = ButtonSize.Large;
			m_ButtonReport.Width = 80;
			m_ButtonReport.Text = ResObj.Instance.GetString( "ID_ModuleQuantifyToolSelection_Report" );
			// Sits 8 pixels right of the mode combo at the same top, at x = 8 + 180 + 8 = 196.
			m_ButtonReport.Location = new Point( m_ComboBoxQuantifyToolSelection.Right + 8, m_ComboBoxQuantifyToolSelection.Top );
			m_ButtonReport.Visible = true;
			m_ButtonReport.Enabled = true;
			m_ButtonReport.Click += new EventHandler( m_ButtonReport_Click );

			#endregion //[ButtonReport]

			//-- Create intensity tool controls
			CreateIntensityToolbar();

			//-- Create motion tool controls
			CreateMotionToolbar();

			//-- Create colocalization tool controls
			CreateColocalizationToolbar();

			//-- Add all Controls
			Controls.Add( m_ComboBoxQuantifyToolSelection );
			Controls.Add( m_IntensityToolPanel );
			Controls.Add( m_MotionToolPanel );
			Controls.Add( m_ColocalizationToolPanel );
			Controls.Add( m_ButtonReport );

			// The height fits the intensity panel, 56 + 60 + 10 = 126 with the values above. The
			// motion and colocalization panels are shorter and fit in the same space.
			Height = m_IntensityToolPanel.Bottom + 10;
			SendSizeChangedEvent();
		}

		/// <summary>
		/// Create the controls for the intensity tools
		/// </summary>
		protected void CreateIntensityToolbar()
		{
			// Each button's Tag carries the tool enum that the click handler and
			// UpdateUIIntensityToolBar cast back from.
			ToolBarBtn btnLineProfile = new ToolBarBtn();
			btnLineProfile.Style = ToolBarBtnStyle.FlatImage;
			btnLineProfile.Index = 0;
			btnLineProfile.Image = ResObj.Instance.GetBitmap( "ID_IconQuantifyLine" );
			btnLineProfile.DisabledImage = ResObj.Instance.GetBitmap( "ID_IconQuantifyLineDisabled" );
			btnLineProfile.Tag = EQuantifyIntensityToolType.LineProfile;
			m_ToolTip.SetToolTip( btnLineProfile, "Line Profile" );

			ToolBarBtn btnStackProfile = new ToolBarBtn();
			btnStackProfile.Style = ToolBarBtnStyle.FlatImage;
			btnStackProfile.Index = 1;
			btnStackProfile.Image = ResObj.Instance.GetBitmap( "ID_IconQuantifyStack" );
			btnStackProfile.DisabledImage = ResObj.Instance.GetBitmap( "ID_IconQuantifyStackDisabled" );
			btnStackProfile.Tag = EQuantifyIntensityToolType.StackProfile;
			m_ToolTip.SetToolTip( btnStackProfile, "Stack Profile" );

			ToolBarBtn btnHistogram = new ToolBarBtn();
			btnHistogram.Style = ToolBarBtnStyle.FlatImage;
			btnHistogram.Index = 2;
			btnHistogram.Image = ResObj.Instance.GetBitmap( "ID_IconQuantifyHistogram" );
			btnHistogram.DisabledImage = ResObj.Instance.GetBitmap( "ID_IconQuantifyHistogramDisabled" );
			btnHistogram.Tag = EQuantifyIntensityToolType.Histogram;
			m_ToolTip.SetToolTip( btnHistogram, "Histogram" );

			ToolBarBtn btnPSF = new ToolBarBtn();
			btnPSF.Style = ToolBarBtnStyle.FlatImage;
			btnPSF.Index = 2;
			btnPSF.Image = ResObj.Instance.GetBitmap( "ID_ICON_QUANTIFY_PSF" );
			btnPSF.DisabledImage = ResObj.Instance.GetBitmap( "ID_ICON_QUANTIFY_PSF_D" );
			btnPSF.Tag = EQuantifyIntensityToolType.ePSF;
			m_ToolTip.SetToolTip( btnPSF, "Determine FWHM" );

			m_ToolBarQuantifyIntensityTool = new LMSToolBar();
			m_ToolBarQuantifyIntensityTool.DarkShadow = true;
			m_ToolBarQuantifyIntensityTool.Name = "m_ToolBarQuantifyIntensityTool";
			// The buttons are added both as toolbar buttons and as child controls of the toolbar.
			// UpdateUIIntensityToolBar walks the Buttons collection.
			m_ToolBarQuantifyIntensityTool.Buttons.AddRange
				( new ToolBarBtn[] { btnLineProfile, btnStackProfile, btnHistogram, btnPSF } );
			m_ToolBarQuantifyIntensityTool.Controls.AddRange
				( new ToolBarBtn[] { btnLineProfile, btnStackProfile, btnHistogram, btnPSF } );
			m_ToolBarQuantifyIntensityTool.Font = 
				FontHelper.GetUnivers57Font( 8, FontStyle.Bold );
			m_ToolBarQuantifyIntensityTool.Location = new Point( 0, 0 );
			m_ToolBarQuantifyIntensityTool.Size = new Size( 80, 37 );
			// Four columns in one row hold the four intensity buttons side by side.
			m_ToolBarQuantifyIntensityTool.Columns = 4;
			m_ToolBarQuantifyIntensityTool.Rows = 1;
			m_ToolBarQuantifyIntensityTool.ButtonClick +=
				new EventHandler( m_ToolBarQuantifyIntensityTool_ButtonClick );

			#region [Dimension selection for stack intensity profile]

			// Converts the report button location to screen coordinates and back into panel
			// coordinates. This lines the dimension controls up horizontally with the report
			// button.
			Point calcPoint = this.PointToScreen( m_ButtonReport.Location );

			m_ComboBoxDimSelection = new LMSComboBox();
			m_ComboBoxDimSelection.Name = "m_ComboBoxDimSelection";
			m_ComboBoxDimSelection.ReadOnly = true;
			m_ComboBoxDimSelection.Size = new Size( 80, 23 );
			// Bottom-aligned with the toolbar: the toolbar height is 37 and the combo height 23,
			// so y = 14.
			m_ComboBoxDimSelection.Location = new Point(
				m_IntensityToolPanel.PointToClient ( calcPoint ).X,
				m_ToolBarQuantifyIntensityTool.Bottom - m_ComboBoxDimSelection.Height
				);
			m_ComboBoxDimSelection.SelectedIndexChanged += new EventHandler( OnComboBoxSelectedDimensionChanged );

			#endregion //[Dimension selection for stack intensity profile]

			#region [Dimension selection label]
			m_LabelDimSelect = new LMSLabel();
			m_LabelDimSelect.Name = "m_LabelDimSelect";
			m_LabelDimSelect.Size = new Size(
				m_ComboBoxDimSelection.Width,
				15 );
			// The label sits directly above the combo with a 1-pixel gap, and its text aligns to
			// the bottom.
			m_LabelDimSelect.Location = new Point(
				m_IntensityToolPanel.PointToClient ( calcPoint ).X,
				m_ComboBoxDimSelection.Top - 1 - m_LabelDimSelect.Height );
			m_LabelDimSelect.TextAlign = ContentAlignment.BottomLeft;
			m_LabelDimSelect.Text = ResObj.Instance.GetString( "ID_ModuleQuantifyToolSelection_Dimension" );
			#endregion //[Dimension selection label]

			#region [Oversampling selection]

			m_ComboBoxOversamplingSel = new LMSComboBox();
			m_ComboBoxOversamplingSel.Name = "m_ComboBoxOversamplingSel";
			m_ComboBoxOversamplingSel.ReadOnly = true;
			// The oversampling controls take exactly the place of the dimension controls.
			// UpdateUIIntensityTools never shows both pairs at once.
			m_ComboBoxOversamplingSel.Size = m_ComboBoxDimSelection.Size;
			m_ComboBoxOversamplingSel.Location = m_ComboBoxDimSelection.Location;
			m_ComboBoxOversamplingSel.SelectedIndexChanged +=
				new EventHandler( OnComboBoxSelectedOversamplingChanged );

			#endregion //[Oversampling selection]

			#region [Oversampling label]

			m_LabelOversamplingSel = new LMSLabel();
			m_LabelOversamplingSel.Name = "m_LabelOversamplingSel";
			m_LabelOversamplingSel.Size = m_LabelDimSelect.Size;
			m_LabelOversamplingSel.Location = m_LabelDimSelect.Location;
			m_LabelOversamplingSel.TextAlign = m_LabelDimSelect.TextAlign;
			m_LabelOversamplingSel.Text = ResObj.Instance.GetString( "ID_ModuleQuantifyToolSelection_Oversampling" );

			#endregion //[Oversampling label]
		
			// All five controls go into the intensity panel, so hiding that panel hides them all.
			m_IntensityToolPanel.Controls.Add( m_ComboBoxDimSelection );
			m_IntensityToolPanel.Controls.Add( m_LabelDimSelect );
			m_IntensityToolPanel.Controls.Add( m_ComboBoxOversamplingSel );
			m_IntensityToolPanel.Controls.Add( m_LabelOversamplingSel );
			m_IntensityToolPanel.Controls.Add( m_ToolBarQuantifyIntensityTool );
		}

		/// <summary>
		/// Create the controls for the motion tools
		/// </summary>
		protected void CreateMotionToolbar()
		{
			ToolBarBtn btnMotionObject = new ToolBarBtn();
			ToolBarBtn btnMotionVector = new ToolBarBtn();

			// The motion toolbar is built before its buttons are configured. Because the buttons
			// are reference objects, the settings below still apply after AddRange.
			m_ToolBarQuantifyMotionTool = new LMSToolBar();
			m_ToolBarQuantifyMotionTool.DarkShadow = true;
			m_ToolBarQuantifyMotionTool.Name = "m_ToolBarQuantifyMotionTools";
			m_ToolBarQuantifyMotionTool.Buttons.AddRange
				( new ToolBarBtn[] { btnMotionObject, btnMotionVector } );
			m_ToolBarQuantifyMotionTool.Controls.AddRange
				( new ToolBarBtn[] { btnMotionObject, btnMotionVector } );
			m_ToolBarQuantifyMotionTool.Font = 
				FontHelper.GetUnivers57Font( 8, FontStyle.Bold );
			m_ToolBarQuantifyMotionTool.Location = new Point( 0, 0 );
			m_ToolBarQuantifyMotionTool.Size = new Size( 180, 37 );
			m_ToolBarQuantifyMotionTool.Columns = 4;
			m_ToolBarQuantifyMotionTool.Rows = 1;
			m_ToolBarQuantifyMotionTool.ButtonClick +=
				new EventHandler( m_ToolBarQuantifyMotionTools_ButtonClick );

			btnMotionObject.Style = ToolBarBtnStyle.FlatImage;
			btnMotionObject.Index = 0;
			// Motion buttons show the tool name as text, taken from the same name source used for
			// the caption.
			btnMotionObject.Text = QuanificationLogic.GetMotionToolName(EQuantifyMotionToolType.Object);
			btnMotionObject.Tag = EQuantifyMotionToolType.Object;
			m_ToolTip.SetToolTip( btnMotionObject, "Object" );

			btnMotionVector.Style = ToolBarBtnStyle.FlatImage;
			btnMotionVector.Index = 1;
			btnMotionVector.Text = QuanificationLogic.GetMotionToolName(EQuantifyMotionToolType.Vector);
			btnMotionVector.Tag = EQuantifyMotionToolType.Vector;
			m_ToolTip.SetToolTip( btnMotionVector, "Vector" );

			m_MotionToolPanel.Controls.Add( m_ToolBarQuantifyMotionTool );
			
		}

		/// <summary>
		/// Creates the colocalization toolbar.
		/// </summary>
		private void CreateColocalizationToolbar()
		{
		}

		private void m_ButtonReport_Click( object sender, EventArgs e )
		{
			// The report request is sent as a message; this panel does no further work on the
			// click.
			PostMessage_QuantifyReport message = new PostMessage_QuantifyReport();
			message.Fire();
		}

		/// <summary>
		/// Update the user interface of the intensity tool bar
		/// </summary>
		private void UpdateUIIntensityToolBar()
		{
			EQuantifyIntensityToolType eType =
				(EQuantifyIntensityToolType)QuanificationLogic.Instance.QuantifyEntries.CurrentIntensityTool.Get();
			
			// Checks the one button whose tag equals the current tool and unchecks all the others.
			// Buttons without a tag are left untouched.
			foreach ( ToolBarBtn ctrl in m_ToolBarQuantifyIntensityTool.Buttons)
			{
				if ( ctrl.Tag != null )
				{
					ctrl.CheckState = ( ( EQuantifyIntensityToolType ) ctrl.Tag == eType );
				}
			}
			// Also brings the dimension and oversampling controls in line with the current tool.
			UpdateUIIntensityTools( eType );
		}

		/// <summary>
		/// Update the user interface of the motion tool bar
		/// </summary>
		private void UpdateUIMotionToolBar()
		{
			EQuantifyMotionToolType eType =
				(EQuantifyMotionToolType)QuanificationLogic.Instance.QuantifyEntries.CurrentMotionTool.Get();
			
			foreach ( ToolBarBtn ctrl in m_ToolBarQuantifyMotionTool.Buttons)
			{
				if ( ctrl.Tag != null )
				{
					ctrl.CheckState = ( ( EQuantifyMotionToolType ) ctrl.Tag == eType );
				}
			}
		}

		/// <summary>
		/// Set the user interface according to the current intensity tool type
		/// </summary>
		private void UpdateUIIntensityTools( EQuantifyIntensityToolType eIntensityToolType )
		{
			// LineProfile shows the oversampling choice and StackProfile shows the dimension
			// choice. All other tools, such as Histogram, show neither.
			if ( eIntensityToolType == EQuantifyIntensityToolType.LineProfile )
			{
				SetDimSelectionVisible( false );
				SetOversamplingSelectionVisible( true );
			}
			else if ( eIntensityToolType == EQuantifyIntensityToolType.StackProfile )
			{
				SetDimSelectionVisible( true );
				SetOversamplingSelectionVisible( false );
			}
			else
			{
				SetDimSelectionVisible( false );
				SetOversamplingSelectionVisible( false );
			}
		}

		/// <summary>
		/// Update the user interface of the dimension selection box
		/// </summary>
		private void UpdateDimSelectionUI()
		{
			// Clearing and refilling drops any old selection. If no tag equals m_SelDim, nothing
			// is selected afterwards.
			m_ComboBoxDimSelection.Items.Clear();
			int nCounter = 0;
			foreach ( string sDim in m_DimArray)
			{
				m_ComboBoxDimSelection.Items.Add( sDim );
				if ( sDim == m_SelDim )
				{
					m_ComboBoxDimSelection.SelectedIndex = nCounter;
				}
				nCounter++;
			}
		}

		/// <summary>
		/// Update the user interface of the oversampling selection box
		/// </summary>
		private void UpdateOversamplingSelUI()
		{
			// Looks up the oversampling value as decimal text, so a value of 4 selects the item
			// "4". A value not in the list leaves the current selection as it was.
			uint uiOversampling = (uint)QuanificationLogic.Instance.QuantifyEntries.LineProfileEntries.Oversampling.Get();

			int nIndex = m_ComboBoxOversamplingSel.FindStringExact( uiOversampling.ToString() );
			if ( nIndex >= 0)
			{
				m_ComboBoxOversamplingSel.SelectedIndex = nIndex;
			}
		}

		/// <summary>
		/// Update the list of the oversampling selection box
		/// </summary>
		private void UpdateOversamplingUI()
		{
			// Items are stored as the ToString text of each array element. The selection lookup
			// and Convert.ToUInt32 in the change handler both work on that same text.
			Array arr = (Array)QuanificationLogic.Instance.QuantifyEntries.LineProfileEntries.ListOversampling.Get();

			m_ComboBoxOversamplingSel.Items.Clear();
			for ( int i = 0; i < arr.GetLength( 0 ); i++ )
			{
				m_ComboBoxOversamplingSel.Items.Add( arr.GetValue( i ).ToString() );
			}
		}

		/// <summary>
		/// Set the visibility of the dimension selection
		/// </summary>
		private void SetDimSelectionVisible( bool bVisible )
		{
			m_LabelDimSelect.Visible = bVisible;
			m_ComboBoxDimSelection.Visible = bVisible;
		}

		/// <summary>
		/// Set the visibility of the oversampling selection
		/// </summary>
		private void SetOversamplingSelectionVisible( bool bVisible )
		{
			m_LabelOversamplingSel.Visible = bVisible;
			m_ComboBoxOversamplingSel.Visible = bVisible;
		}

		/// <summary>
		/// Handles changing of the combobox
		/// of the dimension selection box
		/// </summary>
		private void OnComboBoxSelectedDimensionChanged( object sender, EventArgs e )
		{
			try
			{
				// SelectedIndex is -1 while nothing is selected, for example right after the list
				// is cleared.
				if ( m_ComboBoxDimSelection.SelectedIndex >= 0 )
				{
					string selDim = m_DimArray[m_ComboBoxDimSelection.SelectedIndex];
					// m_CurrentDimensions stays null until the first StackDimensionArray update,
					// so before that a selection is not written back.
					if ( m_CurrentDimensions != null )
					{
						QuanificationLogic.Instance.QuantifyEntries.WorkingStackDimension.Set(
							m_CurrentDimensions[m_ComboBoxDimSelection.SelectedIndex] );
						// Runs the observer update after writing the entry.
						m_Observer.Update();
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Handles changing of the combobox
		/// of the oversampling selection box
		/// </summary>
		private void OnComboBoxSelectedOversamplingChanged( object sender, EventArgs e )
		{
			// A cleared list gives -1 and is ignored. Otherwise the item text is parsed back to
			// the number it came from, so "2" becomes 2.
			if ( m_ComboBoxOversamplingSel.SelectedIndex >= 0 )
			{
				UInt32 uiOversampling = System.Convert.ToUInt32( m_ComboBoxOversamplingSel.SelectedItem.ToString() );
				QuanificationLogic.Instance.QuantifyEntries.LineProfileEntries.Oversampling.Set( uiOversampling );
				m_Observer.Update();
			}
		}

		/// <summary>
		/// Updates the UI of the Tools drop down box
		/// </summary>
		private void UpdateToolsComboBoxUI()
		{
			// Intensity is always added first, so index 0 always means Intensity. The handlers and
			// OnUpdateObserver depend on that.
			m_ComboBoxQuantifyToolSelection.Items.Clear();
			m_ComboBoxQuantifyToolSelection.Items.Add( "Intensity" );

			LMSLicense aColocalizationLicense =
				LMSLicense.GetCachedLicense( ProductCodes.VispMorphoPlus );
			LMSLicense aMotionLicense =
				LMSLicense.GetCachedLicense( ProductCodes.LASAFServerMotionTracking );
			// Motion is offered only with a valid motion license. Without it the item is left out
			// entirely.
			bool bMotionValid = aMotionLicense.IsValid();

			if ( bMotionValid )
			{
				m_ComboBoxQuantifyToolSelection.Items.Add( "Motion" );
			}

			// Colocalization is always listed. Without a license the item text changes, and
			// choosing it only shows a message.
			if ( aColocalizationLicense.IsValid() )
			{
				m_ComboBoxQuantifyToolSelection.Items.Add( "Colocalization" );
			}
			else
			{
				m_ComboBoxQuantifyToolSelection.Items.Add( "Colocalization  NO LICENSE" );
			}

			// Rebuilding the list always ends on Intensity, including after a license change.
			m_ComboBoxQuantifyToolSelection.SelectedIndex = 0;
		}

		private void Check_ButtonReportVisiblety()
		{
			EQuantification eQuantification =
				(EQuantification)QuanificationLogic.Instance.QuantifyEntries.QuantificationType.Get();

			// The button is shown only for the three known quantification types.
			bool bVisible =
				( eQuantification == EQuantification.Intensity )
				|| ( eQuantification == EQuantification.Colocalization )
				|| ( eQuantification == EQuantification.Motion );

			// The property is written only when the value actually differs.
			if ( m_ButtonReport.Visible != bVisible )
			{
				m_ButtonReport.Visible = bVisible;
			}
		}

		/// <summary>
		/// Called when the user changes the selection in the tool selection combo box
		/// </summary>
		private void OnToolsComboBoxSelectedIndexChanged( object sender, EventArgs e )
		{
			try
			{
				if ( m_ComboBoxQuantifyToolSelection.SelectedIndex >= 0 )
				{
					string sMenuePointName =
						(string)m_ComboBoxQuantifyToolSelection.SelectedItem;

					// The item text decides the mode. Each case shows one tool panel, writes the
					// quantification type and sets that mode's default tool: LineProfile for
					// Intensity and Vector for Motion.
					switch ( sMenuePointName) 
					{
						case "Intensity":
							m_MotionToolPanel.Visible = false;
							m_ColocalizationToolPanel.Visible = false;
							m_IntensityToolPanel.Visible = true;
							QuanificationLogic.Instance.QuantifyEntries.QuantificationType.Set( EQuantification.Intensity );
							QuanificationLogic.Instance.QuantifyEntries.CurrentIntensityTool.Set( EQuantifyIntensityToolType.LineProfile );
							UpdateUIIntensityToolBar();
							UpdateToolDescription( QuanificationLogic.GetIntensityToolName( EQuantifyIntensityToolType.LineProfile ) );
							break;
						case "Motion":
							m_MotionToolPanel.Visible = true;
							m_ColocalizationToolPanel.Visible = false;
							m_IntensityToolPanel.Visible = false;
							QuanificationLogic.Instance.QuantifyEntries.QuantificationType.Set( EQuantification.Motion );
							QuanificationLogic.Instance.QuantifyEntries.CurrentMotionTool.Set( EQuantifyMotionToolType.Vector );
							UpdateUIMotionToolBar();
							UpdateToolDescription( QuanificationLogic.GetMotionToolName( EQuantifyMotionToolType.Vector ) );
							break;
						case "Colocalization":
							m_MotionToolPanel.Visible = false;
							m_ColocalizationToolPanel.Visible = true;
							m_IntensityToolPanel.Visible = false;
							// Colocalization sets no tool, and the caption comes from a resource
							// string instead of a tool name.
							QuanificationLogic.Instance.QuantifyEntries.QuantificationType.Set( EQuantification.Colocalization ); 
							UpdateToolDescription( ResObj.Instance.GetString( "ID_QuantificationTool_Colocalization" ) );
							break;
						// The unlicensed item only shows a message. The panels and the
						// quantification type keep their previous state.
						case "Colocalization  NO LICENSE":
							RALVONOMessageBox.Show( "No License for Colocalization!" );
							break;
						default:
							break;
					}
					// Runs for every case, including the unlicensed one and unknown text.
					Check_ButtonReportVisiblety();
					m_Observer.Update();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Update the texts of the tool group and tool description with the selected tool name
		/// </summary>
		private void UpdateToolDescription( string sToolName )
		{
			// The caption becomes the header followed by a space and the tool name. The
			// constructor sets the header alone.
			string sGroupName = ResObj.Instance.GetString( "ID_ModuleQuantifyToolSelection_Header" );
            Text = sGroupName + " " + sToolName;
		}

		/// <summary>
		/// Created in CreateObserver and disposed in Dispose; it reports which registered entries
		/// changed to OnUpdateObserver.
		/// </summary>
		private IObserver m_Observer = null;

		/// <summary>
		/// Display tags at the same indices as m_CurrentDimensions. m_SelDim is the tag of the
		/// working dimension, used to preselect the matching item.
		/// </summary>
		private string[] m_DimArray = null;
		private string m_SelDim = null;
		
		/// <summary>
		/// The combobox control to set the working stack dimension
		/// </summary>
		private LMSComboBox m_ComboBoxDimSelection = null;

		/// <summary>
		/// The combobox control to set the oversampling
		/// </summary>
		private LMSComboBox m_ComboBoxOversamplingSel = null;

		/// <summary>
		/// The combobox control to set the quantification tool type: intensity, motion or colocalization
		/// </summary>
		private LMSComboBox m_ComboBoxQuantifyToolSelection = null;

		/// <summary>
		/// The label of the dimension selection combobox
		/// </summary>
		private LMSLabel m_LabelDimSelect = null;

		/// <summary>
		/// The label to show oversampling combobox
		/// </summary>
		private LMSLabel m_LabelOversamplingSel = null;

		/// <summary>
		/// The toolbar to set the intensity tool
		/// </summary>
		private LMSToolBar m_ToolBarQuantifyIntensityTool = null;

		/// <summary>
		/// The toolbar to set the motion tool
		/// </summary>
		private LMSToolBar m_ToolBarQuantifyMotionTool = null;

		/// <summary>
		/// The panel control to show the intensity tool controls
		/// </summary>
		private RALVONOPanel m_IntensityToolPanel = null;

		/// <summary>
		/// The panel control to show the motion tool controls
		/// </summary>
		private RALVONOPanel m_MotionToolPanel = null;

		/// <summary>
		/// The Panel control to show the colocalization tool controls
		/// </summary>
		private RALVONOPanel m_ColocalizationToolPanel = null;

		/// <summary>
		/// Shared by the intensity and motion toolbar buttons for their tooltips.
		/// </summary>
		private ToolTip m_ToolTip = null;
		private LMSButton m_ButtonReport;

		/// <summary>
		/// Enum values of the stack dimensions, in combo order. It is null until the first
		/// StackDimensionArray update.
		/// </summary>
		private EStackProfileDimIdentifier[] m_CurrentDimensions;
	}
	
}
