namespace LASLife.Viewer {
	#region using

	using System;
	using System.Windows.Forms;
	using System.Runtime.CompilerServices;
	using System.Drawing;
	using TaldeVel;
	using ImageProcessing;
	using SoftwarePatterns;
	using GUISubject;
	#endregion

	#region Initialisation parameter class

	/// <summary>
	/// The subject entries the 3D preview follows: the image, the viewing rotation and the
	/// stretch of the z axis.
	/// </summary>
	public class OpenGL3DPreviewInitParams {
		public ITSubjectEntry<int> OpenGLPreviewInputImageID;
		public ITSubjectEntry<Rotation3D> Rotation;
		public ITSubjectEntry<double> StretchFactorZ;
	}
	#endregion

	/// <summary>
	/// 3D preview of a z stack: the maximum projection of the volume seen from the current
	/// rotation, with the z spacing multiplied by the stretch factor, drawn to fit the panel. It is
	/// computed again whenever the image, the rotation or the stretch changes.
	/// </summary>
	public class ViewerOpenGL3DPreview : Panel, IViewerDecoratable, IViewerSnapshootable {
		OpenGL3DPreviewInitParams m_InitParams;
		IObserver m_Observer;
		ProjectionFilter m_ProjectionFilter = new ProjectionFilter();
		Bitmap m_Projection = null;

		public ViewerOpenGL3DPreview(OpenGL3DPreviewInitParams InitParams) {
			m_InitParams = InitParams;
			BackColor = Color.Black;
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);

			m_Observer = SubjectManager.CreateObserver("ViewerOpenGL3DPreview");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			if (m_InitParams.OpenGLPreviewInputImageID != null) {
				m_Observer.Register(m_InitParams.OpenGLPreviewInputImageID);
			}
			if (m_InitParams.Rotation != null) {
				m_Observer.Register(m_InitParams.Rotation);
			}
			if (m_InitParams.StretchFactorZ != null) {
				m_Observer.Register(m_InitParams.StretchFactorZ);
			}
			RenderProjection();
		}

		protected override void Dispose(bool disposing) {
			if (m_Observer != null) {
				m_Observer.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);
				m_Observer.Dispose();
				m_Observer = null;
			}
			if (m_Projection != null) {
				m_Projection.Dispose();
				m_Projection = null;
			}
			if (m_EventProxy != null) {
				m_EventProxy.Dispose();
				m_EventProxy = null;
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Projects the image for the current rotation and stretch; an image without a z stack or
		/// no image leaves the preview empty.
		/// </summary>
		private void RenderProjection() {
			if (m_Projection != null) {
				m_Projection.Dispose();
				m_Projection = null;
			}
			if (m_InitParams.OpenGLPreviewInputImageID == null) {
				return;
			}
			try {
				DMImage image = DataManager.RetrieveImage(m_InitParams.OpenGLPreviewInputImageID.Value);
				if (image == null || !image.GetImageDescription().HasDimension(EDimIdentifier.edimZ)) {
					return;
				}

				ProjectionFilter.ParameterSet parameters = new ProjectionFilter.ParameterSet();
				parameters.ProjectionMethod = EProjectionMethod.eMaximum;
				if (m_InitParams.Rotation != null && m_InitParams.Rotation.Value != null) {
					parameters.ViewingAngle = (Rotation3D)m_InitParams.Rotation.Value.Clone();
				}
				double stretch = (m_InitParams.StretchFactorZ != null) ? m_InitParams.StretchFactorZ.Value : 1.0;
				// A slice thickness of 0 lets the filter take the z spacing from the image, so only a
				// stretch other than 1 sets it.
				if (stretch != 1.0) {
					parameters.SliceThickness = stretch * SliceSpacingInPixels(image.GetImageDescription());
				}
				m_ProjectionFilter.Parameters = parameters;
				m_ProjectionFilter.InputImage = image;
				m_ProjectionFilter.GenerateOutputData();

				using (BitmapFilter bitmapFilter = new BitmapFilter()) {
					bitmapFilter.InputImage = m_ProjectionFilter.OutputImage;
					m_Projection = bitmapFilter.GetBitmap();
				}
			}
			catch (Exception ex) {
				DebugTracer tracer = new DebugTracer();
				tracer.Write(ex);
				tracer.Trace();
			}
		}

		/// <summary>
		/// The distance of the z slices in units of the x pixel size, e.g. 1 µm slices of 0.25 µm
		/// pixels give 4.
		/// </summary>
		private static double SliceSpacingInPixels(DMImageDescription description) {
			double pixelSize = 0;
			double sliceSize = 0;
			for (int i = 0; i < description.NumberOfDimensions; i++) {
				DMDimensionDescription dimension = description.GetDimDescription(i);
				double spacing = (dimension.NumberOfElements > 1) ? dimension.Length / (dimension.NumberOfElements - 1) : 0;
				if (dimension.DimID == EDimIdentifier.edimX) {
					pixelSize = spacing;
				}
				else if (dimension.DimID == EDimIdentifier.edimZ) {
					sliceSize = spacing;
				}
			}
			return (pixelSize > 0 && sliceSize > 0) ? sliceSize / pixelSize : 1.0;
		}

		private void OnUpdateObserver(object sender, EventArgs e) {
			RenderProjection();
			Invalidate();
			Update();
		}

		/// <summary>
		/// Draws the projection as large as fits with its aspect ratio kept, centred, then lets the
		/// decorators draw on top.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e) {
			Graphics g = e.Graphics;
			g.Clear(BackColor);
			if (m_Projection != null && m_Projection.Width > 0 && m_Projection.Height > 0) {
				float scale = Math.Min((float)ClientSize.Width / m_Projection.Width, (float)ClientSize.Height / m_Projection.Height);
				float width = m_Projection.Width * scale;
				float height = m_Projection.Height * scale;
				g.DrawImage(m_Projection, (ClientSize.Width - width) / 2f, (ClientSize.Height - height) / 2f, width, height);
			}
			if (cb != null) {
				cb(this, g);
			}
		}

		#region Decoration support, required by IViewerDecoratble Interface

		DecoratorPaintHandler cb;
		public event DecoratorPaintHandler DecoratorPaint {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				cb+=value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				cb-=value;
			}
		}

		ViewerEventProxy m_EventProxy;

		public ViewerEventProxy EventProxy {
			get {
				if (m_EventProxy == null) {
					m_EventProxy = new ViewerEventProxy(this);
				}
				return m_EventProxy;
			}
		}
		#endregion

		#region Snapshot support, required by IViewerSnapshootable Interface
		/// <summary>
		/// The panel as shown, with the decorations.
		/// </summary>
		public Bitmap Snapshot() {
			Bitmap bitmap = new Bitmap(Math.Max(1, ClientSize.Width), Math.Max(1, ClientSize.Height));
			DrawToBitmap(bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
			return bitmap;
		}
		#endregion
	}
}
