using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.GUI;

using SoftwarePatterns;
using HWServerConnection;
using CommonDataStructures;
using CommonDataStructures.ROIs;
using CommonDataStructures.Attachments;
using GUISubject;
using TaldeVel;
using MultipleViewerSubjectNode = LASLife.Viewer.ViewerControlMultiple.SubjectNode;
using EROIType = TaldeVel.EROIType;
using ROISet = CommonDataStructures.ROIs.ROISet;

namespace LASLife.Modules
{
	/// <summary>
	/// The point list of a multi point FCS measurement. Each point is taken at the viewer's
	/// crosshair and the current z position, listed here, and kept as a point ROI with its bleach
	/// point attachment (z position, scan orientation) in the beam park ROI set, which the FCS
	/// measurement runs through.
	/// </summary>
	public class ModuleFCSpointFunctions : LMSControlPanel
	{
		#region PointData

		/// <summary>
		/// One measurement point: its pixel position in the image, the frame it was taken in, the
		/// z actuator position in metres, whether the image is an xy image, and its list text.
		/// </summary>
		public class PointData
		{
			public Point position;
			public int frameNumber;
			public double z_ActuatorPositionMeter;
			public bool IsXY = true;
			public string Text = "";
		}

		#endregion

		#region Singleton

		private static ModuleFCSpointFunctions m_Instance = null;

		/// <summary>
		/// The point list shared by the FCS pages; made on first use.
		/// </summary>
		public static ModuleFCSpointFunctions Instance
		{
			get
			{
				if (m_Instance == null)
				{
					m_Instance = new ModuleFCSpointFunctions();
				}
				return m_Instance;
			}
		}

		#endregion

		#region local members

		/// <summary>
		/// Set while the FCS wizard runs. Only then the list follows changes of the beam park ROI
		/// set made elsewhere; outside the wizard that set belongs to the bleach point modules.
		/// </summary>
		public bool m_fcsactive = false;

		private List<PointData> m_Points = new List<PointData>();
		private List<SingleROI> m_PointROIs = new List<SingleROI>();
		private ROISet m_BleachROISet;
		private IObserver m_Observer;

		private LMSListBox m_ListBoxPoints;
		private LMSButton m_ButtonAdd;
		private LMSButton m_ButtonRemove;
		private LMSButton m_ButtonRemoveAll;

		#endregion

		#region Construction

		public ModuleFCSpointFunctions()
		{
			this.Name = "ModuleFCSpointFunctions";
			this.Text = "FCS Points";

			m_BleachROISet = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_BeamparkROIScan);

			CreateControls();

			m_Observer = SubjectManager.CreateObserver("ModuleFCSpointFunctions");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(m_BleachROISet.SubjectEntry);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (m_Observer != null)
				{
					m_Observer.Dispose();
					m_Observer = null;
				}
				if (m_Instance == this)
				{
					m_Instance = null;
				}
			}
			base.Dispose(disposing);
		}

		private void CreateControls()
		{
			m_ListBoxPoints = new LMSListBox();
			m_ListBoxPoints.Name = "m_ListBoxPoints";
			m_ListBoxPoints.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			m_ListBoxPoints.Location = new Point(8, 30);
			m_ListBoxPoints.Size = new Size(Width - 130, Height - 38);

			m_ButtonAdd = new LMSButton();
			m_ButtonAdd.Name = "m_ButtonAdd";
			m_ButtonAdd.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			m_ButtonAdd.Text = "Add";
			m_ButtonAdd.Size = new Size(105, 25);
			m_ButtonAdd.Location = new Point(Width - 113, 30);
			m_ButtonAdd.Click += new EventHandler(m_ButtonAdd_Click);

			m_ButtonRemove = new LMSButton();
			m_ButtonRemove.Name = "m_ButtonRemove";
			m_ButtonRemove.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			m_ButtonRemove.Text = "Remove";
			m_ButtonRemove.Size = new Size(105, 25);
			m_ButtonRemove.Location = new Point(Width - 113, m_ButtonAdd.Bottom + 5);
			m_ButtonRemove.Click += new EventHandler(m_ButtonRemove_Click);

			m_ButtonRemoveAll = new LMSButton();
			m_ButtonRemoveAll.Name = "m_ButtonRemoveAll";
			m_ButtonRemoveAll.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			m_ButtonRemoveAll.Text = "Remove all";
			m_ButtonRemoveAll.Size = new Size(105, 25);
			m_ButtonRemoveAll.Location = new Point(Width - 113, m_ButtonRemove.Bottom + 5);
			m_ButtonRemoveAll.Click += new EventHandler(m_ButtonRemoveAll_Click);

			this.Controls.Add(m_ListBoxPoints);
			this.Controls.Add(m_ButtonAdd);
			this.Controls.Add(m_ButtonRemove);
			this.Controls.Add(m_ButtonRemoveAll);
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Adds a point at the crosshair of the viewer, with the current z position and frame.
		/// </summary>
		public void AddPoint()
		{
			PointData point = new PointData();
			point.position = MultipleViewerSubjectNode.Instance.CrosshairPosition.Value;
			point.frameNumber = MultipleViewerSubjectNode.Instance.CurrentImageFrameIndex.Value;
			point.z_ActuatorPositionMeter = ServerStateNode_Root.Instance.Acquire.ZPosition.Value;
			point.IsXY = ServerStateNode_Root.Instance.Acquire.ActiveScanMode.Value.StartsWith("xy");
			point.Text = "Point " + (m_Points.Count + 1).ToString() + ": x " + point.position.X.ToString() + ", y " + point.position.Y.ToString() +
				", z " + point.z_ActuatorPositionMeter.ToString("G4");

			ScaleTransform transform = GetImageTransform();
			SingleROI roi = new SingleROI(EROIType.ROI_Point, EROIAction.ROIs_none, EROITransformationType.eWorldCoordinates);
			roi.Vertices = new PointF[] { new PointF((float)transform.TransScreenToWorld_X(point.position.X), (float)transform.TransScreenToWorld_Y(point.position.Y)) };
			m_BleachROISet.Add(roi);
			SetPointAttachment(roi, point);

			m_Points.Add(point);
			m_PointROIs.Add(roi);
			UpdatePointList();
			m_Observer.Update();
		}

		/// <summary>
		/// Removes the point selected in the list, or the last point when none is selected.
		/// </summary>
		public void RemovePoint()
		{
			if (m_Points.Count == 0)
				return;

			int nIndex = m_ListBoxPoints.SelectedIndex;
			if (nIndex < 0 || nIndex >= m_Points.Count)
			{
				nIndex = m_Points.Count - 1;
			}

			m_BleachROISet.Remove(m_PointROIs[nIndex]);
			m_Points.RemoveAt(nIndex);
			m_PointROIs.RemoveAt(nIndex);
			UpdatePointList();
			m_Observer.Update();
		}

		/// <summary>
		/// Removes all points.
		/// </summary>
		public void RemoveAll()
		{
			foreach (SingleROI roi in m_PointROIs)
			{
				m_BleachROISet.Remove(roi);
			}
			m_Points.Clear();
			m_PointROIs.Clear();
			UpdatePointList();
			m_Observer.Update();
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Lists the points; points whose ROI was removed from the beam park set elsewhere are
		/// dropped first.
		/// </summary>
		private void UpdatePointList()
		{
			for (int i = m_PointROIs.Count - 1; i >= 0; i--)
			{
				if (!m_BleachROISet.Contains(m_PointROIs[i]))
				{
					m_PointROIs.RemoveAt(i);
					m_Points.RemoveAt(i);
				}
			}

			m_ListBoxPoints.Items.Clear();
			foreach (PointData point in m_Points)
			{
				m_ListBoxPoints.Items.Add(point.Text);
			}
			m_ButtonRemove.Enabled = m_ButtonRemoveAll.Enabled = m_Points.Count > 0;
		}

		/// <summary>
		/// Writes the point's z position, as the hardware reports it, and its scan orientation into
		/// the bleach point attachment of its ROI, as the FCS setup does for its single point.
		/// </summary>
		private void SetPointAttachment(SingleROI roi, PointData point)
		{
			if (roi.DataManagerROI == null)
				return;

			DMObject o = roi.DataManagerROI;
			BleachPointAttachment attachment = new BleachPointAttachment();
			o.GetAttachment(attachment);
			attachment.ZPosition = point.z_ActuatorPositionMeter;
			attachment.IsXY = point.IsXY;
			o.SetAttachment(attachment, true);
		}

		/// <summary>
		/// Maps the pixel grid of the viewer's current image onto its world rectangle, which is
		/// centred on the image origin; without an image the transform is the identity.
		/// </summary>
		private ScaleTransform GetImageTransform()
		{
			ScaleTransform transform = new ScaleTransform();

			DMObject dataobject = null;
			try
			{
				dataobject = DataManager.Instance.Factory.GetElement(MultipleViewerSubjectNode.Instance.CurrentImageID.Value);
			}
			catch (DMException ex)
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write(ex);
				tracer.Trace();
			}

			DMImage image = dataobject as DMImage;
			if (image != null)
			{
				DMImageDescription description = image.GetImageDescription();
				transform.DrawingArea = new RectangleF(0, 0, description.GetDimDescription(0).NumberOfElements, description.GetDimDescription(1).NumberOfElements);
				transform.YStart = EnumYOrigin.Top;
				transform.WorldCoordinates = new RectangleF((float)(-description.GetDimDescription(0).Origin - (description.GetDimDescription(0).Length / 2)),
					(float)(description.GetDimDescription(1).Origin - (description.GetDimDescription(1).Length / 2)),
					(float)description.GetDimDescription(0).Length,
					(float)description.GetDimDescription(1).Length);
			}
			return transform;
		}

		#endregion

		#region Event handlers

		private void OnUpdateObserver(object sender, EventArgs e)
		{
			if (m_fcsactive && m_Observer.HasEntryChanged(m_BleachROISet.SubjectEntry))
			{
				UpdatePointList();
			}
		}

		private void m_ButtonAdd_Click(object sender, EventArgs e)
		{
			AddPoint();
		}

		private void m_ButtonRemove_Click(object sender, EventArgs e)
		{
			RemovePoint();
		}

		private void m_ButtonRemoveAll_Click(object sender, EventArgs e)
		{
			RemoveAll();
		}

		#endregion
	}
}
