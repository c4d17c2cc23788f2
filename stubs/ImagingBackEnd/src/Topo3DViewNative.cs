// Stand-in for the native 3D surface view of the imaging back end (Topo3DViewNative and
// LCSImagingWrapper Topo3DViewWrapper): shows a height image as a rotated, shaded point surface in
// a window.
using System;
using System.Drawing;
using System.Runtime.InteropServices;

/// <summary>
/// Native window handle.
/// </summary>
public struct HWND__
{
}

/// <summary>
/// Global functions of the native 3D surface view.
/// </summary>
public static unsafe class Topo3DViewNative
{
	/// <summary>
	/// Allocates a view.
	/// </summary>
	public static LCSImagingWrapper.Topo3DViewWrapper* Create()
	{
		LCSImagingWrapper.Topo3DViewWrapper* pView = (LCSImagingWrapper.Topo3DViewWrapper*)Marshal.AllocHGlobal(sizeof(LCSImagingWrapper.Topo3DViewWrapper));
		*pView = new LCSImagingWrapper.Topo3DViewWrapper();
		pView->m_Zoom = 1.0f;
		pView->m_StretchZ = 1.0f;
		return pView;
	}

	/// <summary>
	/// Frees a view and its height map.
	/// </summary>
	public static void Delete(LCSImagingWrapper.Topo3DViewWrapper* pView)
	{
		SetHeightMap(pView, null, 0, 0, 0.0f);
		Marshal.FreeHGlobal((IntPtr)pView);
	}

	/// <summary>
	/// Sets the rotation in degrees.
	/// </summary>
	public static void SetRotation(LCSImagingWrapper.Topo3DViewWrapper* pView, float xAngle, float yAngle, float zAngle)
	{
		pView->m_AngleX = xAngle;
		pView->m_AngleY = yAngle;
		pView->m_AngleZ = zAngle;
	}

	/// <summary>
	/// Sets the zoom factor (1 fits the surface into the window).
	/// </summary>
	public static void SetZoom(LCSImagingWrapper.Topo3DViewWrapper* pView, float zoom)
	{
		pView->m_Zoom = zoom;
	}

	/// <summary>
	/// Sets the factor that scales the heights.
	/// </summary>
	public static void SetStretchFactorZ(LCSImagingWrapper.Topo3DViewWrapper* pView, float stretch)
	{
		pView->m_StretchZ = stretch;
	}

	/// <summary>
	/// Sets the size of the drawing area.
	/// </summary>
	public static void SetClientSize(LCSImagingWrapper.Topo3DViewWrapper* pView, int width, int height)
	{
		pView->m_Width = width;
		pView->m_Height = height;
	}

	/// <summary>
	/// Copies the heights (0...1, width*height values, row by row) shown by the view; null clears it.
	/// </summary>
	/// <param name="heightScale">Height of the value 1 in units of the pixel spacing.</param>
	public static void SetHeightMap(LCSImagingWrapper.Topo3DViewWrapper* pView, float[] heights, int width, int height, float heightScale)
	{
		if (pView->m_pHeights != null)
			Marshal.FreeHGlobal((IntPtr)pView->m_pHeights);
		pView->m_pHeights = null;
		pView->m_MapWidth = 0;
		pView->m_MapHeight = 0;
		if (heights == null)
			return;
		pView->m_pHeights = (float*)Marshal.AllocHGlobal(heights.Length * sizeof(float));
		Marshal.Copy(heights, 0, (IntPtr)pView->m_pHeights, heights.Length);
		pView->m_MapWidth = width;
		pView->m_MapHeight = height;
		pView->m_HeightScale = heightScale;
	}

	/// <summary>
	/// Attaches the view to a window.
	/// </summary>
	public static void OnCreate(LCSImagingWrapper.Topo3DViewWrapper* pView, HWND__* hWnd)
	{
		pView->m_hWnd = (IntPtr)hWnd;
	}

	/// <summary>
	/// Detaches the view from its window.
	/// </summary>
	public static void OnDestroy(LCSImagingWrapper.Topo3DViewWrapper* pView)
	{
		pView->m_hWnd = IntPtr.Zero;
	}

	/// <summary>
	/// Draws the surface into the attached window.
	/// </summary>
	public static void OnPaint(LCSImagingWrapper.Topo3DViewWrapper* pView)
	{
		if (pView->m_hWnd == IntPtr.Zero || pView->m_Width <= 0 || pView->m_Height <= 0)
			return;
		using (Bitmap bitmap = Render(pView))
		using (Graphics graphics = Graphics.FromHwnd(pView->m_hWnd))
			graphics.DrawImageUnscaled(bitmap, 0, 0);
	}

	/// <summary>
	/// Renders the surface: every height sample is rotated, projected orthographically and drawn
	/// with its height as grey level, nearer points covering farther ones.
	/// </summary>
	public static Bitmap Render(LCSImagingWrapper.Topo3DViewWrapper* pView)
	{
		int width = Math.Max(1, pView->m_Width), height = Math.Max(1, pView->m_Height);
		Bitmap bitmap = new Bitmap(width, height);
		int mapWidth = pView->m_MapWidth, mapHeight = pView->m_MapHeight;
		if (pView->m_pHeights == null || mapWidth == 0 || mapHeight == 0)
			return bitmap;
		double a = pView->m_AngleX * Math.PI / 180.0, b = pView->m_AngleY * Math.PI / 180.0, c = pView->m_AngleZ * Math.PI / 180.0;
		double scale = pView->m_Zoom * Math.Min(width, height) / (double)Math.Max(mapWidth, mapHeight);
		double[] depth = new double[width * height];
		for (int i = 0; i < depth.Length; ++i)
			depth[i] = double.MaxValue;
		for (int y = 0; y < mapHeight; ++y)
			for (int x = 0; x < mapWidth; ++x)
			{
				float h = pView->m_pHeights[y * mapWidth + x];
				double px = x - mapWidth / 2.0, py = y - mapHeight / 2.0, pz = h * pView->m_HeightScale * pView->m_StretchZ;
				// rotation about x, then y, then z
				double y1 = py * Math.Cos(a) - pz * Math.Sin(a), z1 = py * Math.Sin(a) + pz * Math.Cos(a);
				double x2 = px * Math.Cos(b) + z1 * Math.Sin(b), z2 = -px * Math.Sin(b) + z1 * Math.Cos(b);
				double x3 = x2 * Math.Cos(c) - y1 * Math.Sin(c), y3 = x2 * Math.Sin(c) + y1 * Math.Cos(c);
				int u = (int)(width / 2.0 + x3 * scale), v = (int)(height / 2.0 + y3 * scale);
				if (u < 0 || v < 0 || u >= width || v >= height || -z2 >= depth[v * width + u])
					continue;
				depth[v * width + u] = -z2;
				int grey = Math.Max(0, Math.Min(255, (int)(h * 255.0)));
				bitmap.SetPixel(u, v, Color.FromArgb(grey, grey, grey));
			}
		return bitmap;
	}
}

namespace LCSImagingWrapper
{
	using System;

	/// <summary>
	/// State of a native 3D surface view.
	/// </summary>
	public unsafe struct Topo3DViewWrapper
	{
		public IntPtr	m_hWnd;
		public int		m_Width, m_Height;
		public float	m_AngleX, m_AngleY, m_AngleZ, m_Zoom, m_StretchZ, m_HeightScale;
		public float*	m_pHeights;
		public int		m_MapWidth, m_MapHeight;
	}
}
