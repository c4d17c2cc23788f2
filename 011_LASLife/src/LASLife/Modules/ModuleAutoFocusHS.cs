/*
 * Keeps a panel of numeric boxes and two drop-downs in step with the camera's high speed autofocus
 * node, and writes each user change straight to it. The constructor builds the controls, registers
 * one observer on every node value shown, and fills the controls once; after that, every change
 * the observer reports refills them through UpdateControls. Filling uses the WithoutEvent setters,
 * so showing server values never triggers the handlers that write back. All numeric boxes share
 * one handler that picks the server entry by sender, while each drop-down has its own handler that
 * also enables or disables its iterator box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.GUI;
using SoftwarePatterns;
using HWServerConnection;
using BRABETIX;

namespace LASLife.Modules
{
	/// <summary>
	/// Settings of the high speed autofocus of the camera (Camera.AutoFocusHSChannel): the
	/// precision, the local and global search range, and when the autofocus runs in a tile or
	/// position scan and in a time lapse (first, every, or every n-th position or cycle). The
	/// controls follow the server; a change is written back at once.
	/// </summary>
	public class ModuleAutoFocusHS : LMSControlPanel
	{
		#region local members

		/// <summary>
		/// Watches every autofocus value shown here; it is created in the constructor and released
		/// in Dispose.
		/// </summary>
		private IObserver m_Observer;

		private LMSLabel m_LabelPrecision;
		private LMSNumericUpDown m_NumericPrecision;
		private LMSLabel m_LabelRangeLocal;
		private LMSNumericUpDown m_NumericRangeLocal;
		private LMSLabel m_LabelRangeGlobal;
		private LMSNumericUpDown m_NumericRangeGlobal;
		private LMSLabel m_LabelWorkflowXY;
		private LMSComboBox m_ComboBoxWorkflowXY;
		private LMSNumericUpDown m_NumericWorkflowXYIterator;
		private LMSLabel m_LabelWorkflowTimelapse;
		private LMSComboBox m_ComboBoxWorkflowTimelapse;
		private LMSNumericUpDown m_NumericWorkflowTimelapseIterator;

		#endregion

		#region Construction

		public ModuleAutoFocusHS()
		{
			this.Name = "ModuleAutoFocusHS";
			this.Text = "Highspeed Autofocus";
			this.Size = new Size(300, 180);

			CreateControls();

			// The bounds PrecisionMin and PrecisionMax are registered too, because a change to
			// either one changes the range of the precision box.
			ServerStateNode_AutoFocusHSChannel autoFocusHS = ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel;
			m_Observer = SubjectManager.CreateObserver("ModuleAutoFocusHS");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(autoFocusHS.Precision);
			m_Observer.Register(autoFocusHS.PrecisionMin);
			m_Observer.Register(autoFocusHS.PrecisionMax);
			m_Observer.Register(autoFocusHS.RangeLocal);
			m_Observer.Register(autoFocusHS.RangeGlobal);
			m_Observer.Register(autoFocusHS.WorkflowXY);
			m_Observer.Register(autoFocusHS.WorkflowXYIterator);
			m_Observer.Register(autoFocusHS.WorkflowTimelapse);
			m_Observer.Register(autoFocusHS.WorkflowTimelapseIterator);

			// Fills the controls now, because the observer reports only later changes.
			UpdateControls();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && m_Observer != null)
			{
				// Nulling the field keeps a second Dispose call from releasing the observer twice.
				m_Observer.Dispose();
				m_Observer = null;
			}
			base.Dispose(disposing);
		}

		private LMSLabel CreateLabel(string sText, int nTop)
		{
			LMSLabel label = new LMSLabel();
			label.Text = sText;
			label.TextAlign = ContentAlignment.MiddleLeft;
			label.Location = new Point(8, nTop);
			label.Size = new Size(110, 23);
			this.Controls.Add(label);
			return label;
		}

		/// <summary>
		/// Every box made here is whole-numbered and reports to OnNumericValueChanged, which tells
		/// the boxes apart by sender, so a new box needs its own branch there.
		/// </summary>
		private LMSNumericUpDown CreateNumeric(int nLeft, int nTop, int nWidth, decimal dMinimum, decimal dMaximum)
		{
			LMSNumericUpDown numeric = new LMSNumericUpDown();
			numeric.DecimalPlaces = 0;
			numeric.Increment = 1;
			numeric.Minimum = dMinimum;
			numeric.Maximum = dMaximum;
			numeric.Location = new Point(nLeft, nTop);
			numeric.Size = new Size(nWidth, 23);
			numeric.ValueChanged += new EventHandler(OnNumericValueChanged);
			this.Controls.Add(numeric);
			return numeric;
		}

		private void CreateControls()
		{
			// Rows are stacked 28 pixels apart below the caption, and nTop ends below the last row
			// so that the panel height can be set from it.
			int nTop = CaptionHeight + 8;

			m_LabelPrecision = CreateLabel("Precision", nTop);
			// The range 1 to 5 holds only until UpdateControls replaces it with the server's
			// PrecisionMin and PrecisionMax.
			m_NumericPrecision = CreateNumeric(120, nTop, 70, 1, 5);
			nTop += 28;

			m_LabelRangeLocal = CreateLabel("Local range [µm]", nTop);
			m_NumericRangeLocal = CreateNumeric(120, nTop, 70, 0, int.MaxValue);
			nTop += 28;

			m_LabelRangeGlobal = CreateLabel("Global range [µm]", nTop);
			m_NumericRangeGlobal = CreateNumeric(120, nTop, 70, 0, int.MaxValue);
			nTop += 28;

			m_LabelWorkflowXY = CreateLabel("Positions", nTop);
			m_ComboBoxWorkflowXY = new LMSComboBox();
			m_ComboBoxWorkflowXY.ReadOnly = true;
			m_ComboBoxWorkflowXY.Location = new Point(120, nTop);
			m_ComboBoxWorkflowXY.Size = new Size(110, 23);
			// Each item carries its enum value as ID; SelectComboItem and the change handler match
			// on that ID, not on the position in the list.
			m_ComboBoxWorkflowXY.Items.Add(new ComboItem("None", (int)EAutoFocusHSWorkflowXY.eWorkflowXYNoUse));
			m_ComboBoxWorkflowXY.Items.Add(new ComboItem("First only", (int)EAutoFocusHSWorkflowXY.eWorkflowXYFirstPos));
			m_ComboBoxWorkflowXY.Items.Add(new ComboItem("Every", (int)EAutoFocusHSWorkflowXY.eWorkflowXYAllPos));
			m_ComboBoxWorkflowXY.Items.Add(new ComboItem("Every n-th", (int)EAutoFocusHSWorkflowXY.eWorkflowXYEveryNPos));
			m_ComboBoxWorkflowXY.SelectedIndexChanged += new EventHandler(m_ComboBoxWorkflowXY_SelectedIndexChanged);
			this.Controls.Add(m_ComboBoxWorkflowXY);
			// The iterator cannot go below 1, which is why UpdateControls raises an unset value of
			// -1 to 1.
			m_NumericWorkflowXYIterator = CreateNumeric(235, nTop, 55, 1, int.MaxValue);
			nTop += 28;

			m_LabelWorkflowTimelapse = CreateLabel("Time points", nTop);
			m_ComboBoxWorkflowTimelapse = new LMSComboBox();
			m_ComboBoxWorkflowTimelapse.ReadOnly = true;
			m_ComboBoxWorkflowTimelapse.Location = new Point(120, nTop);
			m_ComboBoxWorkflowTimelapse.Size = new Size(110, 23);
			m_ComboBoxWorkflowTimelapse.Items.Add(new ComboItem("None", (int)EAutoFocusHSWorkflowTimelapse.eWorkflowTimelapseNoUse));
			m_ComboBoxWorkflowTimelapse.Items.Add(new ComboItem("First only", (int)EAutoFocusHSWorkflowTimelapse.eWorkflowTimelapseFirstTime));
			m_ComboBoxWorkflowTimelapse.Items.Add(new ComboItem("Every", (int)EAutoFocusHSWorkflowTimelapse.eWorkflowTimelapseAllTime));
			m_ComboBoxWorkflowTimelapse.Items.Add(new ComboItem("Every n-th", (int)EAutoFocusHSWorkflowTimelapse.eWorkflowTimelapseEveryNTime));
			m_ComboBoxWorkflowTimelapse.SelectedIndexChanged += new EventHandler(m_ComboBoxWorkflowTimelapse_SelectedIndexChanged);
			this.Controls.Add(m_ComboBoxWorkflowTimelapse);
			m_NumericWorkflowTimelapseIterator = CreateNumeric(235, nTop, 55, 1, int.MaxValue);
			nTop += 28;

			// The loop height plus a 5-pixel margin gives the panel height, for example 5 rows
			// times 28 plus the caption offset.
			this.Height = nTop + 5;
		}

		#endregion

		#region Update

		/// <summary>
		/// Shows the server's settings without writing them back. An iterator of -1 (not set) is
		/// shown as 1; the iterator boxes are usable only for "every n-th".
		/// </summary>
		private void UpdateControls()
		{
			ServerStateNode_AutoFocusHSChannel autoFocusHS = ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel;

			int nPrecisionMin = autoFocusHS.PrecisionMin.Value;
			// Keeps the maximum at least as large as the minimum, so a server minimum of 3 with a
			// maximum of 2 gives the range 3 to 3.
			int nPrecisionMax = Math.Max(autoFocusHS.PrecisionMax.Value, nPrecisionMin);
			m_NumericPrecision.Minimum = nPrecisionMin;
			m_NumericPrecision.Maximum = nPrecisionMax;
			// Clamps the precision into the range before it is shown: a server value of 7 in the
			// range 1 to 5 shows as 5, and 0 shows as 1.
			m_NumericPrecision.ValueWithoutEvent = Math.Min(Math.Max(autoFocusHS.Precision.Value, nPrecisionMin), nPrecisionMax);

			// Negative ranges from the server are shown as 0, the box's minimum.
			m_NumericRangeLocal.ValueWithoutEvent = Math.Max(autoFocusHS.RangeLocal.Value, 0);
			m_NumericRangeGlobal.ValueWithoutEvent = Math.Max(autoFocusHS.RangeGlobal.Value, 0);

			SelectComboItem(m_ComboBoxWorkflowXY, autoFocusHS.WorkflowXY.Value);
			m_NumericWorkflowXYIterator.ValueWithoutEvent = Math.Max(autoFocusHS.WorkflowXYIterator.Value, 1);
			// Only "every n-th" uses the iterator, so the box is editable only for that workflow.
			m_NumericWorkflowXYIterator.Enabled = autoFocusHS.WorkflowXY.Value == (int)EAutoFocusHSWorkflowXY.eWorkflowXYEveryNPos;

			SelectComboItem(m_ComboBoxWorkflowTimelapse, autoFocusHS.WorkflowTimelapse.Value);
			m_NumericWorkflowTimelapseIterator.ValueWithoutEvent = Math.Max(autoFocusHS.WorkflowTimelapseIterator.Value, 1);
			m_NumericWorkflowTimelapseIterator.Enabled = autoFocusHS.WorkflowTimelapse.Value == (int)EAutoFocusHSWorkflowTimelapse.eWorkflowTimelapseEveryNTime;
		}

		private void SelectComboItem(LMSComboBox comboBox, int nValue)
		{
			// Stays -1 when no item has the server's value, which leaves the drop-down with
			// nothing selected.
			int nSelection = -1;
			for (int i = 0; i < comboBox.Items.Count; i++)
			{
				if ((int)((ComboItem)comboBox.Items[i]).ID == nValue)
				{
					nSelection = i;
					break;
				}
			}
			// Selecting without an event keeps the change handler from writing the same value back
			// to the server.
			comboBox.SelectedIndexWithoutEvent = nSelection;
		}

		#endregion

		#region Event handlers

		private void OnUpdateObserver(object sender, EventArgs e)
		{
			UpdateControls();
		}

		/// <summary>
		/// Writes the value of the numeric box that changed to its server entry.
		/// </summary>
		private void OnNumericValueChanged(object sender, EventArgs e)
		{
			ServerStateNode_AutoFocusHSChannel autoFocusHS = ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel;
			// The boxes have no decimal places, so their value converts to the whole number the
			// server entries take.
			int nValue = Convert.ToInt32(((LMSNumericUpDown)sender).Value);

			if (sender == m_NumericPrecision)
				autoFocusHS.Precision.Set(nValue);
			else if (sender == m_NumericRangeLocal)
				autoFocusHS.RangeLocal.Set(nValue);
			else if (sender == m_NumericRangeGlobal)
				autoFocusHS.RangeGlobal.Set(nValue);
			else if (sender == m_NumericWorkflowXYIterator)
				autoFocusHS.WorkflowXYIterator.Set(nValue);
			else if (sender == m_NumericWorkflowTimelapseIterator)
				autoFocusHS.WorkflowTimelapseIterator.Set(nValue);

			m_Observer.Update();
		}

		private void m_ComboBoxWorkflowXY_SelectedIndexChanged(object sender, EventArgs e)
		{
			ComboItem item = m_ComboBoxWorkflowXY.SelectedItem as ComboItem;
			// Skips the write when nothing is selected.
			if (item != null)
			{
				ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WorkflowXY.Set((int)item.ID);
				// Enables or disables the iterator box at once, without waiting for the server's
				// reply to reach UpdateControls.
				m_NumericWorkflowXYIterator.Enabled = (int)item.ID == (int)EAutoFocusHSWorkflowXY.eWorkflowXYEveryNPos;
				m_Observer.Update();
			}
		}

		private void m_ComboBoxWorkflowTimelapse_SelectedIndexChanged(object sender, EventArgs e)
		{
			ComboItem item = m_ComboBoxWorkflowTimelapse.SelectedItem as ComboItem;
			if (item != null)
			{
				ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WorkflowTimelapse.Set((int)item.ID);
				m_NumericWorkflowTimelapseIterator.Enabled = (int)item.ID == (int)EAutoFocusHSWorkflowTimelapse.eWorkflowTimelapseEveryNTime;
				m_Observer.Update();
			}
		}

		#endregion
	}
}
