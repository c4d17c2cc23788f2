/*
 * Adapts the general beam-path setup panel for the FRET SE wizard. It hides the spectrometer
 * button and the multifunction-port row, and keeps only the objective and microscope-control rows,
 * stacked at fixed offsets.
 */
#region Using directives
using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;
using System.Xml.XPath;
using System.Xml.Xsl;
using VelmeTro.GUI;
using HWServerConnection;
using SoftwarePatterns;
using BRABETIX;
#endregion

namespace LASLife.FRETWizard
{
	/// <summary>
	/// Beam path setup panel for the FRET SE wizard.
	/// </summary>
	public class ModuleFRETSESetupBeampath : LASLife.Modules.ModuleSetupBeampath
	{
		public ModuleFRETSESetupBeampath() : base()
		{
			// These controls are created by the base constructor, so they can be hidden here.
			this.m_ButtonSpectrometer.Visible = false;
			this.m_ComboMultiPort.Visible = false;
			this.m_LabelMultiPort.Visible = false;
		}

		#region Overrides
		protected override void OnResize(EventArgs e)
		{
            this.m_LabelObjectives.Location = new System.Drawing.Point( 8, 25 );
            this.m_ComboObjectives.Location = new System.Drawing.Point( 80, 25 );

            this.m_LabelMicControl.Location = new System.Drawing.Point(8, m_ComboObjectives.Bottom + 4 );
            this.m_ComboBoxMicControl.Location = new System.Drawing.Point(80, m_ComboObjectives.Bottom + 4);
            // The height is written only when it differs. A changed Height re-enters OnResize, and
            // that second pass finds the height equal and stops. For example, if each combo is 23
            // high, the objectives combo ends at 48, the mic-control combo spans 52 to 75, and the
            // panel settles at 85.
            if ( this.Height != this.m_ComboBoxMicControl.Bottom + 10) 
            {
                this.Height =  this.m_ComboBoxMicControl.Bottom + 10;
                this.SendSizeChangedEvent();
            }
		}
        #endregion overrides
	}
}
