/*
 * Builds a reduced XY-scan control panel on top of ModuleXYScan that keeps only the zoom, panning
 * and image-size readouts in use. The constructor hides the inherited scan-format, speed,
 * rotation, pinhole-activator and bidirectional controls and turns off separator lines. OnResize
 * then places the remaining controls in fixed rows. When the panel is floating, it also shrinks
 * the panel's height to end 10 pixels below the panning toolbar and reports the size change.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LASLife.Modules;

namespace LASLife.FRETWizard
{
	public class ModuleFRETSEXYScan : ModuleXYScan
	{
        public ModuleFRETSEXYScan()
        {
            m_LabelScanFormat.Visible = false;
            m_ComboBoxScanFormat.Visible = false;
            m_LabelSpeed.Visible = false;
            m_ComboBoxSpeed.Visible = false;
            m_LabelRotation.Visible = false;
            m_UpDownRotation.Visible = false;
            m_TrackBarRotation.Visible = false;
			m_CheckActivatorPinnhole.Visible = false;
            m_CheckBoxBiDirX.Visible = false;

            DrawSeparatorLines = false;
            m_CheckBoxZoomIn.Text = "Zoom In";
        }

        protected override void OnResize(System.EventArgs e)
        {

            // The zoom row sits at y=25. The label spans x 10 to 72, so the track bar starts at
            // 77. The text box is right-aligned with a 10 pixel margin.
            m_LabelZoomFactor.Location = new System.Drawing.Point(10, 25);
            m_LabelZoomFactor.Size = new System.Drawing.Size(62, 20);
            m_TrackBarZoom.Location = new System.Drawing.Point(m_LabelZoomFactor.Right + 5, 25);
            m_TrackBarZoom.Size = new System.Drawing.Size(160, 45);
            m_TextBoxZoomFactor.Size = new System.Drawing.Size(40, 20);
            m_TextBoxZoomFactor.Location = new System.Drawing.Point(ClientRectangle.Right - m_TextBoxZoomFactor.Width - 10, 25);
            // Each later row reads the Top, Bottom or Right of a control already placed, so these
            // assignments must keep their order.
            m_ToolBarPanning.Location = new System.Drawing.Point(ClientRectangle.Right - m_ToolBarPanning.Width - 10, m_TextBoxZoomFactor.Bottom + 10);

            m_CheckBoxZoomIn.Location = new System.Drawing.Point(10, m_ToolBarPanning.Top);
            m_CheckBoxZoomIn.Size = new System.Drawing.Size(75, 25);
            m_LabelImageDimensions.Location = new System.Drawing.Point(10, m_CheckBoxZoomIn.Bottom + 7);
            m_LabelImageDimensions.Size = new System.Drawing.Size(60, 20);
            m_LabelImageDimValue.Location = new System.Drawing.Point(m_LabelImageDimensions.Right + 5, m_CheckBoxZoomIn.Bottom + 7);
            m_LabelImageDimValue.Size = new System.Drawing.Size(150, 20);
            m_LabelPixelSize.Location = new System.Drawing.Point(10, m_LabelImageDimensions.Bottom + 2);
            m_LabelPixelSize.Size = new System.Drawing.Size(60, 20);
            m_LabelPixelSizeValue.Location = new System.Drawing.Point(m_LabelPixelSize.Right + 5, m_LabelImageDimensions.Bottom + 2);
            m_LabelPixelSizeValue.Size = new System.Drawing.Size(150, 20);

            // Setting Height raises another resize. The inequality guard makes that second pass
            // skip this block, because Height then already equals the target.
            if (Height != m_ToolBarPanning.Bottom + 10 && PanelState == VelmeTro.GUI.ControlPanelState.Floating)
            {
                Height = m_ToolBarPanning.Bottom + 10;
                SendSizeChangedEvent();
            }


        }
	}
}
