/*
 * Hosts one quantification calculator panel at a time, chosen by the CurrentCalculator entry. The
 * constructor builds the panel for the current setting, then registers an observer whose updates
 * rebuild the choice when that entry changes. Calculator modules are created lazily, kept for
 * reuse and hidden when not selected. Dispose releases the observer, then every created
 * calculator, and unregisters from the GUI manager when registration was requested.
 */
namespace LASLife.TabPages
{
	/// <summary>
	/// Summary description for ModuleRepositoryQuantifyCalculators.
	/// </summary>
	public class ModuleRepositoryQuantifyCalculators : VelmeTro.GUI.RALVONOControlPanelContainer
	{
		/// <summary>
		/// The register flag is stored so that Dispose unregisters only a control that was
		/// registered. The results collection is passed to every calculator created later.
		/// UpdateCalculator runs before the observer exists, so the first panel comes from a direct
		/// read of CurrentCalculator.
		/// </summary>
		public ModuleRepositoryQuantifyCalculators( bool bRegister, Quantification.QuantificationResultsCollection ResultsCollection ) 
		{
			m_bRegisterGUIManager = bRegister;
			m_ResultsCollection = ResultsCollection;
			
			Name = "ModuleRepositoryQuantifyCalculators";
			
			if ( bRegister )
			{
				LASLife.GUI.GUIManager.Instance().RegisterGUIElement( this );
			}

			AutomaticCollapsing = true;

			UpdateCalculator();

			// Init Observer
			m_Observer = SoftwarePatterns.SubjectManager.CreateObserver( "ModuleRepositoryQuantifyCalculators" );
			m_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler( this.OnUpdateObserver );
			// Two entries are registered, but OnUpdateObserver reacts only to changes in
			// CurrentCalculator.
			m_Observer.Register( GUISubject.GUISubjectNode.Instance.QuantifyTabControlType );
			m_Observer.Register( Quantification.QuanificationLogic.Instance.QuantifyEntries.CurrentCalculator );
		}


		/// <summary>
		/// The observer is disposed first so no update can rebuild a calculator during teardown.
		/// The calculators are disposed whatever the value of disposing, while GUI manager
		/// unregistration needs both disposing and the register flag.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if ( m_Observer != null )
			{
				m_Observer.Dispose();
				m_Observer = null;
			}

			if ( m_RoiChannelCalculator != null )
			{
				m_RoiChannelCalculator.Dispose();
				m_RoiChannelCalculator = null;
			}
			if ( m_ImageRatioCalculator != null )
			{
				m_ImageRatioCalculator.Dispose();
				m_ImageRatioCalculator = null;
			}
			if ( m_EPhysCalciumConcentrationCalculator != null )
			{
				m_EPhysCalciumConcentrationCalculator.Dispose();
				m_EPhysCalciumConcentrationCalculator = null;
			}

			if ( disposing && m_bRegisterGUIManager )
			{
				LASLife.GUI.GUIManager.Instance().UnRegisterGUIElement( this );
			}

			base.Dispose( disposing );
		}

		#region Observer Methods and Members
		private void OnUpdateObserver(object sender, System.EventArgs e)
		{
			if (m_Observer.HasEntryChanged(Quantification.QuanificationLogic.Instance.QuantifyEntries.CurrentCalculator))
			{
				UpdateCalculator();
			}
		}
		#endregion
		
		#region Events, Methods - GUI events

		#region Resizing
		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize( e );
			ResizeModules();
		}
		#endregion
		#endregion

		#region System Members
		// Members for observer
		private SoftwarePatterns.IObserver m_Observer;
		// Members for LifeManager GUI Guard
		private bool m_bRegisterGUIManager;
		#endregion
		#region Module Members
		/// <summary>
		/// Calculator modules, each created on first selection and kept afterwards. Null means that
		/// calculator has not been shown yet.
		/// </summary>
		private LASLife.Modules.ModuleImageRatioCalculator m_ImageRatioCalculator;
		private LASLife.Modules.ModuleEPCalciumConcentrationCalculator m_EPhysCalciumConcentrationCalculator;
		private LASLife.Modules.ModuleROIChannelCalculator m_RoiChannelCalculator;
		#endregion
		#region Quantification Members
		private Quantification.QuantificationResultsCollection m_ResultsCollection;
		/// <summary>
		/// Last calculator type read from CurrentCalculator. UpdateCalculator overwrites it on
		/// every call.
		/// </summary>
		private Quantification.EROIChannelCalculatorType m_eCalculationType;
		#endregion
		#region Methods - Calculator changes

		/// <summary>
		/// Hides every existing calculator, then shows the one matching the current type and
		/// creates it if needed. A type matching none of the three cases leaves all of them hidden.
		/// </summary>
		private void UpdateCalculator ()
		{
			m_eCalculationType = (Quantification.EROIChannelCalculatorType)Quantification.QuanificationLogic.Instance.QuantifyEntries.CurrentCalculator.Get();
			if (m_ImageRatioCalculator != null)
			{
				m_ImageRatioCalculator.Visible = false;
			}
			if (m_EPhysCalciumConcentrationCalculator != null)
			{
				m_EPhysCalciumConcentrationCalculator.Visible = false;
			}
			if (m_RoiChannelCalculator != null)
			{
				m_RoiChannelCalculator.Visible = false;
			}

			if (m_eCalculationType == Quantification.EROIChannelCalculatorType.eImageRatioCalculator)
			{
				if (m_ImageRatioCalculator == null)
				{
					m_ImageRatioCalculator = new LASLife.Modules.ModuleImageRatioCalculator( m_ResultsCollection );
					m_ImageRatioCalculator.Anchor = System.Windows.Forms.AnchorStyles.Top |
										   System.Windows.Forms.AnchorStyles.Bottom | 
										   System.Windows.Forms.AnchorStyles.Left | 
										   System.Windows.Forms.AnchorStyles.Right;
					m_ImageRatioCalculator.CaptionLine = true;		// show caption line
					m_ImageRatioCalculator.Location = new System.Drawing.Point(8, 8);
					// New calculators fill the container with an 8 px margin. For example, a 500
					// by 300 container gives a 484 by 284 module at (8, 8).
					m_ImageRatioCalculator.Size = new System.Drawing.Size(Width-16, Height-16);
					m_ImageRatioCalculator.Floating = false;	// not floating
					m_ImageRatioCalculator.Visible = true;		// make control visible
					m_ImageRatioCalculator.Text = ResLibrary.ResObj.Instance.GetString("ID_QuantificationCalculator_CalciumImaging");
					this.Controls.Add(m_ImageRatioCalculator); 
				}
				m_ImageRatioCalculator.Visible = true;
			}

			if (m_eCalculationType == Quantification.EROIChannelCalculatorType.eChannelRoiCalculator)
			{
				if (m_RoiChannelCalculator == null)
				{
					m_RoiChannelCalculator = new LASLife.Modules.ModuleROIChannelCalculator( m_ResultsCollection );
					m_RoiChannelCalculator.Anchor = System.Windows.Forms.AnchorStyles.Top |
										   System.Windows.Forms.AnchorStyles.Bottom | 
										   System.Windows.Forms.AnchorStyles.Left | 
										   System.Windows.Forms.AnchorStyles.Right;
					m_RoiChannelCalculator.CaptionLine = true;		// show caption line
					m_RoiChannelCalculator.Location = new System.Drawing.Point(8, 8);
					m_RoiChannelCalculator.Size = new System.Drawing.Size(Width-16, Height-16);
					m_RoiChannelCalculator.Floating = false;	// not floating
					m_RoiChannelCalculator.Visible = true;		// make control visible
					m_RoiChannelCalculator.Text = ResLibrary.ResObj.Instance.GetString("ID_QuantificationRoiChannelCalculator_Header");
					this.Controls.Add(m_RoiChannelCalculator); 
				}
				m_RoiChannelCalculator.Visible = true;
			}

			if (m_eCalculationType == Quantification.EROIChannelCalculatorType.eImageRatioEPhysCalculator)
			{
				if (m_EPhysCalciumConcentrationCalculator == null)
				{
					// The EPhys calculator is created without setting CaptionLine or Text, unlike
					// the other two.
					m_EPhysCalciumConcentrationCalculator = new LASLife.Modules.ModuleEPCalciumConcentrationCalculator( m_ResultsCollection );
					m_EPhysCalciumConcentrationCalculator.Anchor = System.Windows.Forms.AnchorStyles.Top |
										   System.Windows.Forms.AnchorStyles.Bottom | 
										   System.Windows.Forms.AnchorStyles.Left | 
										   System.Windows.Forms.AnchorStyles.Right;
					m_EPhysCalciumConcentrationCalculator.Location = new System.Drawing.Point(8, 8);
					m_EPhysCalciumConcentrationCalculator.Size = new System.Drawing.Size(Width-16, Height-16);
					m_EPhysCalciumConcentrationCalculator.Floating = false;	// not floating
					m_EPhysCalciumConcentrationCalculator.Visible = true;// make control visible
					this.Controls.Add(m_EPhysCalciumConcentrationCalculator); 
				}
				m_EPhysCalciumConcentrationCalculator.Visible = true;
			}
		}

		/// <summary>
		/// Only the image ratio calculator is repositioned and resized here. The other two keep the
		/// size given at creation, and their four-sided Anchor stretches them with the container.
		/// </summary>
		private void ResizeModules()
		{
			if (m_ImageRatioCalculator != null)
			{
				m_ImageRatioCalculator.Location = new System.Drawing.Point(8, 8);
				m_ImageRatioCalculator.Size = new System.Drawing.Size(Width-16, Height-16);
			}
		}
		#endregion
	}
}
