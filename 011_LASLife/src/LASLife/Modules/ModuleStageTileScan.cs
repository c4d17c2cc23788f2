/*
 * Shows the tile scan node of the stage and writes user changes back to it: field counts from two
 * up-down boxes, overlaps typed in percent and stored as fractions, and two flags from check
 * boxes. An observer on these node values, including the minimum overlaps, calls UpdateControls,
 * which fills the controls without writing back. The up-down boxes use their WithoutEvent setter,
 * while the check boxes have their handlers detached for that. Overlap text is sent only when
 * submitted, is checked and clamped by ParseOverlap, and is then redrawn from the server.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using SoftwarePatterns;
using VelmeTro.GUI;
using HWServerConnection;

namespace LASLife.Modules
{
	/// <summary>
	/// Settings of the stage tile scan (Stage/StageTileScan): how many scan fields are taken in x
	/// and y, how much neighbouring tiles overlap, and whether the tiles are merged into one image;
	/// its button opens the uniform random sampling of the tiles. The controls are locked while a
	/// scan runs.
	/// </summary>
	public class ModuleStageTileScan : LMSControlPanel
	{
		#region Fields

		private IObserver				m_Observer;

		private LMSLabel				m_LabelScanFields;
		private LMSNumericUpDown		m_UpDownFieldsX;
		private LMSLabel				m_LabelTimes;
		private LMSNumericUpDown		m_UpDownFieldsY;

		private LMSLabel				m_LabelOverlap;
		private RALVONOTextBox			m_TextBoxOverlapX;
		private LMSLabel				m_LabelOverlapUnitX;
		private RALVONOTextBox			m_TextBoxOverlapY;
		private LMSLabel				m_LabelOverlapUnitY;

		private LMSCheckBox				m_CheckBoxMergeImages;
		private LMSCheckBox				m_CheckBoxKeepImages;
		private LMSButton				m_ButtonRandomSampling;

		/// <summary>
		/// Holds the controls that follow the scan state; the random sampling button is not added,
		/// so it stays usable during a scan.
		/// </summary>
		private ScanDependentEnabler	m_Enabler;

		#endregion

		/// <summary>
		/// Constructor
		/// </summary>
		public ModuleStageTileScan()
		{
			this.Name = "ModuleStageTileScan";
			this.Text = "Tile Scan";

			CreateControls();

			ServerStateNode_StageTileScan node = ServerStateNode_Root.Instance.Stage.TileScan;
			m_Observer = SubjectManager.CreateObserver("ModuleStageTileScan");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(node.ScanFieldX);
			m_Observer.Register(node.ScanFieldY);
			// The minimum overlaps are registered because ParseOverlap clamps typed values to
			// them.
			m_Observer.Register(node.SetPercentageOverlapX);
			m_Observer.Register(node.SetPercentageOverlapY);
			m_Observer.Register(node.MinimumPercentageOverlapX);
			m_Observer.Register(node.MinimumPercentageOverlapY);
			m_Observer.Register(node.MergeImages);
			m_Observer.Register(node.KeepImages);

			// Shows the server state at once, not only after the next change.
			UpdateControls();
		}

		protected override void Dispose(bool disposing)
		{
			// Both fields are nulled after release, so a second Dispose call does nothing more
			// with them.
			if (m_Observer != null)
			{
				m_Observer.Dispose();
				m_Observer = null;
			}
			if (m_Enabler != null)
			{
				m_Enabler.Dispose();
				m_Enabler = null;
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Smallest size that shows all controls of the panel.
		/// </summary>
		public Size GetDefaultMinSize()
		{
			// The y overlap unit label is the rightmost control and the sampling button the
			// lowest, so these two set the size, with margins of 10 and 8 pixels.
			return new Size(m_LabelOverlapUnitY.Right + 10, m_ButtonRandomSampling.Bottom + 8);
		}

		#region Controls

		private void CreateControls()
		{
			// Each control is placed from the right or bottom edge of the one before it, so a
			// changed width shifts everything after it: the scan fields label spans 10 to 80, the
			// x box 85 to 135, the "x" label 137 to 149, and the y box 151 to 201.
			int y = CaptionHeight + 6;

			// Labels sit 2 pixels lower than their row so that the 18-pixel label lines up with
			// the 20-pixel box beside it.
			m_LabelScanFields = CreateLabel("Scan fields:", new Point(10, y + 2), 70);
			m_UpDownFieldsX = CreateUpDown(new Point(m_LabelScanFields.Right + 5, y));
			m_LabelTimes = CreateLabel("x", new Point(m_UpDownFieldsX.Right + 2, y + 2), 12);
			m_UpDownFieldsY = CreateUpDown(new Point(m_LabelTimes.Right + 2, y));
			m_UpDownFieldsX.ValueChanged += new EventHandler(m_UpDownFieldsX_ValueChanged);
			m_UpDownFieldsY.ValueChanged += new EventHandler(m_UpDownFieldsY_ValueChanged);

			y = m_UpDownFieldsX.Bottom + 6;
			m_LabelOverlap = CreateLabel("Overlap x / y:", new Point(10, y + 2), 70);
			m_TextBoxOverlapX = CreateTextBox(new Point(m_LabelOverlap.Right + 5, y));
			m_LabelOverlapUnitX = CreateLabel("%", new Point(m_TextBoxOverlapX.Right + 2, y + 2), 14);
			m_TextBoxOverlapY = CreateTextBox(new Point(m_LabelOverlapUnitX.Right + 4, y));
			m_LabelOverlapUnitY = CreateLabel("%", new Point(m_TextBoxOverlapY.Right + 2, y + 2), 14);
			m_TextBoxOverlapX.TextSubmitted += new EventHandler(m_TextBoxOverlapX_TextSubmitted);
			m_TextBoxOverlapY.TextSubmitted += new EventHandler(m_TextBoxOverlapY_TextSubmitted);

			y = m_TextBoxOverlapX.Bottom + 6;
			m_CheckBoxMergeImages = CreateCheckBox("Merge images", new Point(10, y));
			m_CheckBoxKeepImages = CreateCheckBox("Keep single images", new Point(10, m_CheckBoxMergeImages.Bottom + 2));
			m_CheckBoxMergeImages.CheckedChanged += new EventHandler(m_CheckBoxMergeImages_CheckedChanged);
			m_CheckBoxKeepImages.CheckedChanged += new EventHandler(m_CheckBoxKeepImages_CheckedChanged);

			// The uniform random sampling of the tiles is chosen in its own window.
			m_ButtonRandomSampling = new LMSButton();
			m_ButtonRandomSampling.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_ButtonRandomSampling.FixButtonSize = ButtonSize.Fix;
			m_ButtonRandomSampling.Location = new Point(10, m_CheckBoxKeepImages.Bottom + 4);
			m_ButtonRandomSampling.Size = new Size(160, 25);
			m_ButtonRandomSampling.Text = "Uniform Random Sampling...";
			m_ButtonRandomSampling.Click += new EventHandler(m_ButtonRandomSampling_Click);
			this.Controls.Add(m_ButtonRandomSampling);

			// The enabler receives every input control except the sampling button.
			m_Enabler = new ScanDependentEnabler();
			m_Enabler.Add(m_UpDownFieldsX);
			m_Enabler.Add(m_UpDownFieldsY);
			m_Enabler.Add(m_TextBoxOverlapX);
			m_Enabler.Add(m_TextBoxOverlapY);
			m_Enabler.Add(m_CheckBoxMergeImages);
			m_Enabler.Add(m_CheckBoxKeepImages);
		}

		private LMSLabel CreateLabel(string sText, Point location, int nWidth)
		{
			LMSLabel label = new LMSLabel();
			label.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			label.TextAlign = ContentAlignment.MiddleLeft;
			label.Location = location;
			label.Size = new Size(nWidth, 18);
			label.Text = sText;
			this.Controls.Add(label);
			return label;
		}

		private LMSNumericUpDown CreateUpDown(Point location)
		{
			LMSNumericUpDown upDown = new LMSNumericUpDown();
			upDown.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			upDown.Location = location;
			upDown.Size = new Size(50, 20);
			upDown.Minimum = 1;
			// A server field count outside 1 to 1000 is clamped into this range when shown by
			// UpdateControls.
			upDown.Maximum = 1000;
			this.Controls.Add(upDown);
			return upDown;
		}

		private RALVONOTextBox CreateTextBox(Point location)
		{
			RALVONOTextBox textBox = new RALVONOTextBox();
			textBox.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			textBox.Location = location;
			textBox.Size = new Size(45, 20);
			textBox.TextAlign = HorizontalAlignment.Right;
			textBox.AutoSubmit = false;
			this.Controls.Add(textBox);
			return textBox;
		}

		private LMSCheckBox CreateCheckBox(string sText, Point location)
		{
			LMSCheckBox checkBox = new LMSCheckBox();
			checkBox.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			checkBox.Location = location;
			checkBox.Size = new Size(160, 20);
			checkBox.Text = sText;
			this.Controls.Add(checkBox);
			return checkBox;
		}

		/// <summary>
		/// Shows the server values without sending them back. The overlaps are fractions of a tile
		/// on the server and percent here (0.1 is 10 %).
		/// </summary>
		private void UpdateControls()
		{
			ServerStateNode_StageTileScan node = ServerStateNode_Root.Instance.Stage.TileScan;

			// Clamps before showing, so a server value of 0 shows as 1 and 5000 as 1000.
			m_UpDownFieldsX.ValueWithoutEvent = Math.Max(m_UpDownFieldsX.Minimum, Math.Min(m_UpDownFieldsX.Maximum, node.ScanFieldX.Value));
			m_UpDownFieldsY.ValueWithoutEvent = Math.Max(m_UpDownFieldsY.Minimum, Math.Min(m_UpDownFieldsY.Maximum, node.ScanFieldY.Value));
			// A server fraction of 0.125 becomes 12.5 and shows as "12.5"; the text uses the
			// current culture, the same culture that double.TryParse reads it back with.
			m_TextBoxOverlapX.Text = Math.Round(node.SetPercentageOverlapX.Value * 100.0, 1).ToString();
			m_TextBoxOverlapY.Text = Math.Round(node.SetPercentageOverlapY.Value * 100.0, 1).ToString();

			// Setting Checked raises CheckedChanged, which would write the value straight back to
			// the server, so the handlers are detached around these two assignments.
			m_CheckBoxMergeImages.CheckedChanged -= new EventHandler(m_CheckBoxMergeImages_CheckedChanged);
			m_CheckBoxKeepImages.CheckedChanged -= new EventHandler(m_CheckBoxKeepImages_CheckedChanged);
			m_CheckBoxMergeImages.Checked = node.MergeImages.Value;
			m_CheckBoxKeepImages.Checked = node.KeepImages.Value;
			m_CheckBoxMergeImages.CheckedChanged += new EventHandler(m_CheckBoxMergeImages_CheckedChanged);
			m_CheckBoxKeepImages.CheckedChanged += new EventHandler(m_CheckBoxKeepImages_CheckedChanged);
		}

		/// <summary>
		/// Reads a typed overlap in percent and returns it as a fraction, at least the server's
		/// minimum and below one whole tile; false when the text is no number.
		/// </summary>
		private bool ParseOverlap(RALVONOTextBox textBox, double dMinimumFraction, out double dFraction)
		{
			dFraction = 0.0;
			double dPercent;
			// On text that is not a number, dFraction stays 0.0, a message is shown and nothing is
			// written.
			if (!double.TryParse(textBox.Text, out dPercent))
			{
				textBox.ShowValidationMessage("Sorry, this is not a valid number.");
				return false;
			}
			// Divides by 100 and clamps to the minimum and 0.99: typed "150" gives 0.99, and "5"
			// with a minimum of 0.1 gives 0.1, as does any negative value.
			dFraction = Math.Max(dMinimumFraction, Math.Min(0.99, dPercent / 100.0));
			return true;
		}

		#endregion

		#region Events

		private void OnUpdateObserver(object sender, EventArgs e)
		{
			UpdateControls();
		}

		private void m_UpDownFieldsX_ValueChanged(object sender, EventArgs e)
		{
			// The box has no decimal places, so the cast to int drops nothing.
			ServerStateNode_Root.Instance.Stage.TileScan.ScanFieldX.Set((int)m_UpDownFieldsX.Value);
			m_Observer.Update();
		}

		private void m_UpDownFieldsY_ValueChanged(object sender, EventArgs e)
		{
			ServerStateNode_Root.Instance.Stage.TileScan.ScanFieldY.Set((int)m_UpDownFieldsY.Value);
			m_Observer.Update();
		}

		private void m_TextBoxOverlapX_TextSubmitted(object sender, EventArgs e)
		{
			ServerStateNode_StageTileScan node = ServerStateNode_Root.Instance.Stage.TileScan;
			double dFraction;
			if (ParseOverlap(m_TextBoxOverlapX, node.MinimumPercentageOverlapX.Value, out dFraction))
			{
				node.SetPercentageOverlapX.Set(dFraction);
				m_Observer.Update();
			}
			// Refills all controls from the server even when parsing failed, so text that is not a
			// number does not stay in the box.
			UpdateControls();
		}

		private void m_TextBoxOverlapY_TextSubmitted(object sender, EventArgs e)
		{
			ServerStateNode_StageTileScan node = ServerStateNode_Root.Instance.Stage.TileScan;
			double dFraction;
			if (ParseOverlap(m_TextBoxOverlapY, node.MinimumPercentageOverlapY.Value, out dFraction))
			{
				node.SetPercentageOverlapY.Set(dFraction);
				m_Observer.Update();
			}
			UpdateControls();
		}

		private void m_CheckBoxMergeImages_CheckedChanged(object sender, EventArgs e)
		{
			// Not called while UpdateControls sets the box, because the handler is detached then,
			// so only user clicks reach the server.
			ServerStateNode_Root.Instance.Stage.TileScan.MergeImages.Set(m_CheckBoxMergeImages.Checked);
			m_Observer.Update();
		}

		private void m_CheckBoxKeepImages_CheckedChanged(object sender, EventArgs e)
		{
			ServerStateNode_Root.Instance.Stage.TileScan.KeepImages.Set(m_CheckBoxKeepImages.Checked);
			m_Observer.Update();
		}

		private void m_ButtonRandomSampling_Click(object sender, EventArgs e)
		{
			// Opens a new sampling window only when none is open, so one click cannot create a
			// second window.
			if (!LASLife.Forms.FormUniformRandomSampling.IsOpen)
			{
				new LASLife.Forms.FormUniformRandomSampling().Show();
			}
		}

		#endregion
	}
}
