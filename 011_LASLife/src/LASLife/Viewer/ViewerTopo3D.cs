/*
 * Shows a two-dimensional, non-RGB image as a 3D surface inside a WinForms panel, drawn by a
 * Topo3Dview renderer that is bound to the panel's window handle. Four shared subject entries
 * supply the image ID, rotation, zoom and Z stretch. An observer registered on the non-null
 * entries pushes any changed values to the renderer and then repaints at once. Dragging with the
 * right mouse button writes a new zoom back into its entry. The panel also raises decorator
 * callbacks after each resize and can return a bitmap snapshot of itself.
 */
namespace LASLife.Viewer {
	#region using

	using System;
	using System.Windows.Forms;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using System.Drawing;
	using System.Drawing.Imaging;
	using TaldeVel;
	using ImageProcessing;
	using SoftwarePatterns;
	using GUISubject;
	#endregion

	#region Initialisation parameter class

	/// <summary>
	/// Holds the shared entries that drive the viewer; any of them may be null, and a null entry is
	/// neither observed nor, for zoom, changed by the mouse.
	/// </summary>
	public class Topo3DInitParams {
		public ITSubjectEntry<int> Topo3DInputImageID;
		public ITSubjectEntry<Rotation3D> Rotation;
		public ITSubjectEntry<double> StretchFactorZ;
		public ITSubjectEntry<double> Zoom;
	}
	#endregion

	public class ViewerTopo3D : Panel, IViewerDecoratable, IViewerSnapshootable {
		Topo3DInitParams m_InitParams;
		IObserver m_Observer;
		Topo3Dview m_Topo3D=null;
		/// <summary>
		/// Mouse position and zoom value when the right button went down; the drag is measured
		/// against these, not against the previous move.
		/// </summary>
		Point m_startPoint;
		double m_initialZoom;

		void ViewerTopo3D_MouseDown(object sender, MouseEventArgs e) {
			if (e.Button == MouseButtons.Right && m_InitParams.Zoom != null) {
				m_startPoint = e.Location;
				m_initialZoom = m_InitParams.Zoom.Value;
			}
		}

		void ViewerTopo3D_MouseMove(object sender, MouseEventArgs e) {
			if (e.Button == MouseButtons.Right && m_InitParams.Zoom != null) {
				// Each 100 pixels of vertical drag changes zoom by 1; for example, starting at 2
				// and dragging down 150 px gives 3.5, while dragging up 300 px gives -1, which
				// Math.Max raises to 1.
				double diffY = ((double)(e.Location.Y - m_startPoint.Y))/100;
				m_InitParams.Zoom.Value = Math.Max(1,m_initialZoom + diffY);
				// Notifies observers, including this viewer's own, so the new zoom reaches the
				// renderer through OnUpdateObserver.
				SubjectManager.Update();
			}
		}

		void ViewerTopo3D_MouseWheel(object sender, MouseEventArgs e) {
		}

		public ViewerTopo3D(Topo3DInitParams InitParams) {
			m_InitParams = InitParams;
			m_Topo3D = new Topo3Dview();
			// Reading Handle forces WinForms to create the window now, so the renderer receives a
			// real window handle during construction.
			m_Topo3D.OnCreate(this.Handle);

			m_Observer = SubjectManager.CreateObserver("ViewerTopo3D");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			
			if (m_InitParams.Topo3DInputImageID != null) {
				m_Observer.Register(m_InitParams.Topo3DInputImageID);
				// An ID of 0 means no image, and nothing is loaded; otherwise only a non-RGB image
				// with exactly the X and Y dimensions is handed to the renderer.
				if (m_InitParams.Topo3DInputImageID.Get() != 0) {
					try {
						DMImage image = DataManager.RetrieveImage(m_InitParams.Topo3DInputImageID.Get(), 2);
						bool isTopoImage = image != null
							&& !image.GetImageDescription().IsRGBImage()
							&& image.GetImageDescription().HasDimension(EDimIdentifier.X)
							&& image.GetImageDescription().HasDimension(EDimIdentifier.Y)
							&& image.GetImageDescription().NumberOfDimensions == 2;
						if( isTopoImage ) {
							m_Topo3D.SetImage(image);
						}
					}catch(DMException de) {
						if(de.ErrorCode == 1012) {
							VelmeTro.GUI.RALVONOMessageBox.Show("Large image stacks are not yet supported. Please use crop tool to reduce size.");
						}
					}
					catch(Exception e)  {
						DebugTracer tracer = new DebugTracer();
						tracer.Write(e);
						tracer.Trace();
					}

				}
			}

			if (m_InitParams.Rotation != null) {
				m_Observer.Register(m_InitParams.Rotation);
			}
			if (m_InitParams.Zoom != null) {
				m_Observer.Register(m_InitParams.Zoom);
			}

			if (m_InitParams.StretchFactorZ != null) {
				m_Observer.Register(m_InitParams.StretchFactorZ);
			}
			MouseWheel += new MouseEventHandler(ViewerTopo3D_MouseWheel);
			MouseDown += new MouseEventHandler(ViewerTopo3D_MouseDown);
			MouseMove += new MouseEventHandler(ViewerTopo3D_MouseMove);

		}

		/// <summary>
		/// Releases the observer, the renderer and the lazily made event proxy, whatever the value
		/// of disposing, then lets the Panel clean up.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (m_Observer != null) {
				m_Observer.Dispose();
				m_Observer = null;
			}

			if (m_Topo3D != null) {
				m_Topo3D.Dispose();
				m_Topo3D = null;
			}
		
			if (m_EventProxy != null) {
				m_EventProxy.Dispose();
				m_EventProxy = null;
			}

			base.Dispose(disposing);
		}

		private void OnUpdateObserver(object sender, EventArgs e) {
			
			// Unlike the constructor, an image that fails the topography test clears the renderer,
			// while an ID of 0 leaves the previous image in place.
			if (m_Observer.HasEntryChanged(m_InitParams.Topo3DInputImageID) == true) {
				if (m_InitParams.Topo3DInputImageID.Get() != 0) {
					try {
						DMImage image = DataManager.RetrieveImage(m_InitParams.Topo3DInputImageID.Get(), 2);
						bool isTopoImage = image != null
							&& !image.GetImageDescription().IsRGBImage()
							&& image.GetImageDescription().HasDimension(EDimIdentifier.X)
							&& image.GetImageDescription().HasDimension(EDimIdentifier.Y)
							&& image.GetImageDescription().NumberOfDimensions == 2;
						if( isTopoImage ) {		
							m_Topo3D.SetImage(image);
						} else {
							m_Topo3D.SetImage(null);
						}
					}
					catch(Exception ex)  {
						DebugTracer tracer = new DebugTracer();
						tracer.Write(ex);
						tracer.Trace();
					}
				} 
			}
			
			if (m_Observer.HasEntryChanged(m_InitParams.Rotation) == true) {
				Rotation3D rotation = m_InitParams.Rotation.Get();
				// X is negated before reaching the renderer, so the renderer's X rotation runs
				// opposite to the stored value; Y and Z pass through unchanged.
				m_Topo3D.SetRotation((float)-rotation.X, (float)rotation.Y, (float)rotation.Z);
			}

			if (m_Observer.HasEntryChanged(m_InitParams.Zoom) == true) {
				double zoom = (double)m_InitParams.Zoom.Get();
				m_Topo3D.SetZoom((float)zoom);
			}

			if (m_Observer.HasEntryChanged(m_InitParams.StretchFactorZ) == true) {

				try {
					// The stored value is unboxed as double before the float cast, so the entry
					// must hold a double.
					m_Topo3D.SetStretchFactorZ((float)(double)m_InitParams.StretchFactorZ.Get());
				}
				catch(Exception ex)  {
					DebugTracer tracer = new DebugTracer();
					tracer.Write(ex);
					tracer.Trace();
				}
			}

            
			// Update after Invalidate paints synchronously, so the new state is drawn before this
			// handler returns.
			Invalidate();
			Update();
			
		}

		protected override void OnResize(EventArgs e) {
			base.OnResize(e);
			try {
				// Keeps the renderer's drawing area equal to the panel size; any failure is traced
				// rather than thrown out of the resize.
				m_Topo3D.SetClientSize(Width, Height);
			}
			catch(Exception ex)  {
				DebugTracer tracer = new DebugTracer();
				tracer.Write(ex);
				tracer.Trace();
			}
			// Decorators are called here, after a resize, with null paint arguments rather than a
			// PaintEventArgs.
			if (cb != null) {
				cb(this, null);
			}
		}

		protected override void OnPaint(PaintEventArgs e) {
			try {
				// All drawing goes to the renderer; the Graphics in e is not used.
				m_Topo3D.OnPaint();
			}
			catch(Exception ex)  {
				DebugTracer tracer = new DebugTracer();
				tracer.Write(ex);
				tracer.Trace();
			}
		}

		protected override void OnPaintBackground(PaintEventArgs pevent) {
			//nothing should be painted when system erase background!
		}
	
		#region Decoration support, required by IViewerDecoratble Interface

		/// <summary>
		/// Backing delegate for DecoratorPaint; the add and remove accessors are synchronized on
		/// the instance.
		/// </summary>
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
				// Created on first access and disposed with the viewer.
				if (m_EventProxy == null) {
					m_EventProxy = new ViewerEventProxy(this);
				}
				return m_EventProxy;
			}
		}
		#endregion

		//For snapshot support
		#region Snapshot support, required by IViewerSnapshootable Interface
		public Bitmap Snapshot() {
			// Without Win32 the window's pixels are copied from the screen.
			if (!VelmeTro.Win32.WindowsAPI.IsWin32) {
				// Bitmap rejects a zero width or height, so an empty panel still produces a 1 by 1
				// image.
				Bitmap screen = new Bitmap(Math.Max(1, Width), Math.Max(1, Height));
				using (Graphics graphics = Graphics.FromImage(screen))
					graphics.CopyFromScreen(PointToScreen(Point.Empty), Point.Empty, screen.Size);
				return screen;
			}
			// This path captures the window DC and window rectangle, so it includes any non-client
			// area, whereas the branch above copies only the client area from the screen.
			IntPtr hDesk = User32.GetWindowDC(this.Handle);
			User32.RECT r = new User32.RECT();
			User32.GetWindowRect(this.Handle,ref r);
			int width = r.right - r.left;
			int height = r.bottom - r.top;
			IntPtr hSrc = GDI32.CreateCompatibleDC(hDesk);
			IntPtr hBmp = GDI32.CreateCompatibleBitmap(hDesk, width, height);
			IntPtr hOldObject = GDI32.SelectObject(hSrc, hBmp);
			GDI32.BitBlt(hSrc, 0, 0, width, height, hDesk, 0, 0, GDI32.SRCCOPY);
			// The bitmap is selected out of the memory DC before that DC is deleted and before
			// FromHbitmap reads it.
			GDI32.SelectObject(hSrc, hOldObject);
			GDI32.DeleteDC(hSrc);
			User32.ReleaseDC(this.Handle,hDesk);
			Bitmap bitmap = System.Drawing.Image.FromHbitmap(hBmp);
			// FromHbitmap returns a GDI+ copy, so the GDI bitmap is deleted here and the caller
			// owns only the returned Bitmap.
			GDI32.DeleteObject(hBmp);
			return bitmap;
		} 
		#region User32 declarations
		private class User32
		{ 
			[DllImport("user32.dll")]
			public static extern System.IntPtr GetDesktopWindow();
			[DllImport("user32.dll")]
			public static extern System.IntPtr GetWindowDC(System.IntPtr hWnd);
			[DllImport("user32.dll")]
			public static extern System.IntPtr ReleaseDC(System.IntPtr hWnd, System.IntPtr hDC);
			[DllImport("user32.dll")]
			public static extern System.IntPtr GetWindowRect(System.IntPtr hWnd, ref RECT rect);

			/// <summary>
			/// Window edges in screen coordinates as GetWindowRect fills them; width and height
			/// come from right minus left and bottom minus top.
			/// </summary>
			public struct RECT 
			{ 
				public int left; 
				public int top; 
				public int right; 
				public int bottom; 
			}
		}
		#endregion

		#region GDI32 declarations
		private class GDI32
		{ 
			/// <summary>
			/// Raster operation code passed to BitBlt for a straight copy of the source pixels.
			/// </summary>
			public const int SRCCOPY = 0x00CC0020; 
			[DllImport("gdi32.dll")] 
			public static extern bool BitBlt(IntPtr hObject,int nXDest,int nYDest,
				int nWidth,int nHeight,IntPtr hObjectSource, 
				int nXSrc,int nYSrc,int dwRop); 
			[DllImport("gdi32.dll")]
			public static extern IntPtr CreateCompatibleBitmap( IntPtr hDC, int nWidth, int nHeight); 
			[DllImport("gdi32.dll")]
			public static extern IntPtr CreateCompatibleDC( IntPtr hDC); 
			[DllImport("gdi32.dll")]
			public static extern bool DeleteDC(IntPtr hDC); 
			[DllImport("gdi32.dll")]
			public static extern bool DeleteObject(IntPtr hObject); 
			[DllImport("gdi32.dll")]
			public static extern IntPtr SelectObject( IntPtr hDC, IntPtr hObject); 
		} 
		#endregion
		#endregion
	}
}
