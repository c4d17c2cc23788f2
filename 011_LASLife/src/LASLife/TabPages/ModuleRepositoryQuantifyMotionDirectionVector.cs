/*
 * Fills a control-panel container with one motion chart module that shows direction results from
 * the quantification logic singleton. The constructor can register the container with GUIManager
 * and remembers whether it did, so that Dispose unregisters only in that case. It then builds the
 * chart and starts observing QuantifyTabControlType. The chart keeps an 8-pixel margin on every
 * side, set when it is created and again after each resize.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


using CommonDataStructures;
using VelmeTro.GUI;

namespace LASLife.TabPages
{
public class ModuleRepositoryQuantifyMotionDirectionVector : RALVONOControlPanelContainer
    {
#region Private members
		private SoftwarePatterns.IObserver	m_Observer;

		private LASLife.Modules.ModuleQuantifyMotionChartDisplay  m_ModuleMotionChart;

		/// <summary>
		/// Copy of the constructor argument, read in Dispose to decide whether to unregister.
		/// </summary>
		private	bool m_bRegisterGUIManager;

#endregion Private members

#region Construction/Destruction


		public ModuleRepositoryQuantifyMotionDirectionVector( bool bRegister): base() {
			this.Name = "ModuleRepositoryQuantifyMotionDirectionVector";
			this.Dock = System.Windows.Forms.DockStyle.Fill;

			m_bRegisterGUIManager = bRegister;

			if( bRegister )
				GUI.GUIManager.Instance().RegisterGUIElement(this);

			AutomaticCollapsing = true;

			// The chart is sized from the container's Width and Height at this point; OnResize
			// corrects it later.
			CreateModules();

			m_Observer = SoftwarePatterns.SubjectManager.CreateObserver( "ModuleRepositoryQuantifyMotionDirectionVector" );
			m_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(  GUISubject.GUISubjectNode.Instance.QuantifyTabControlType );

		}

		/// <summary>
		/// The observer is disposed even when disposing is false. Unregistering from GUIManager
		/// happens only on an explicit dispose of a registered instance.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( m_Observer != null ) {
				m_Observer.Dispose();
			}

			if( disposing ) {
				if(m_bRegisterGUIManager) {
					GUI.GUIManager.Instance().UnRegisterGUIElement(this);
				}
			}
				
			base.Dispose( disposing );
		}



		void OnUpdateObserver( object sender, EventArgs e ) {
		}
#endregion Construction/Destruction

#region Private methods

		protected void CreateModules()
		{
			Quantification.IQuantificationResults results = Quantification.QuanificationLogic.Instance.DirectionResults;
			Quantification.ChartSubjectEntries entries = Quantification.QuanificationLogic.Instance.QuantifyEntries.MotionVectorDirectionEntries;

			// Range markers are turned off in the direction entries before the chart module
			// receives them.
			entries.CanDoRangeMarkerEntry.Set( false );

			m_ModuleMotionChart = new LASLife.Modules.ModuleQuantifyMotionChartDisplay( results, entries, "QuantifyDirections" );
			m_ModuleMotionChart.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_ModuleMotionChart.CaptionLine = true;
			m_ModuleMotionChart.Location = new System.Drawing.Point( 8, 8 );
			// A 400x300 container gives a 384x284 chart at (8,8).
			m_ModuleMotionChart.Size = new System.Drawing.Size( this.Width - 16, this.Height - 16 );
			m_ModuleMotionChart.Floating = false;
			m_ModuleMotionChart.Visible = true;
			m_ModuleMotionChart.Text = "Directions";

			Controls.Add( m_ModuleMotionChart as Control );

		}


		/// <summary>
		/// The anchor does not include Bottom, so the chart's height is recomputed here on every
		/// resize.
		/// </summary>
		protected override void OnResize( System.EventArgs e ) {
			base.OnResize(e);
			m_ModuleMotionChart.Location = new System.Drawing.Point( 8, 8 );
			m_ModuleMotionChart.Size = new System.Drawing.Size( this.Width - 16, this.Height - 16 );
		}

#endregion Private methods


	}
}
