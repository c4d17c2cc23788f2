namespace VelmeTro.Drawing
{
 using System;
 using System.Drawing;
 using System.Drawing.Drawing2D;
 using VelmeTro.General;

 /// <summary>
 /// Create light and dark shadow of the specified graphic path
 /// </summary>
 /// <remarks>documented</remarks>
 public class Shadow : IDisposable
 {

  #region ShadowStyle
  /// <summary>
  /// enum ShadowStyle
  /// </summary>
  /// <remarks>documented</remarks>
  public enum ShadowStyle
  {
   /// <summary>TopLeft</summary>
   /// <remarks>documented</remarks>
   TopLeft,
   /// <summary>TopRight</summary>
   /// <remarks>documented</remarks>
   TopRight,
   /// <summary>BottomLeft</summary>
   /// <remarks>documented</remarks>
   BottomLeft,
   /// <summary>BottomRight</summary>
   /// <remarks>documented</remarks>
   BottomRight,
   /// <summary>Right</summary>
   /// <remarks>documented</remarks>
   Right,
   // Other spellings: the drop shadows fall to the bottom right.
   Bottom = BottomRight,
   OutBottomRight = BottomRight,
   Soft = BottomRight,
   OuterGlow = BottomRight,
   LargeFlat = BottomRight,
   FadeRect = BottomRight,
   LightOffset = BottomRight,
   RectBigExtraDark = BottomRight
  }
  #endregion

  #region Member variables
  private GraphicsPath	            m_OriginalGP;
  private GraphicsPath              m_DarkGP;
  private GraphicsPath              m_LightGP;
  private ShadowStyle				m_ShadowStyle;
  #endregion

  #region Peroperties

  public bool Enabled 
  {
   get {return m_bEnabled;}
   set {m_bEnabled = value;}
  }

  public float LightOffset
  {
   get {return m_nTransLight;}
   set
   {
    // Changing an offset rebuilds both shadow paths straight away.
    m_nTransLight = value;
    CreateShadowPaths();
   }
  }

  public float DarkOffset
  {
   get {return m_nTransDark;}
   set
   {
    m_nTransDark = value;
    CreateShadowPaths();
   }
  }

  #endregion

  #region member variables

  // Members
  private bool m_bEnabled = true;
  private float m_nTransDark = 1;
  private float m_nTransLight = 2;
  #endregion

  #region Constructors

  /// <summary>
  /// Constructor
  /// </summary>
  /// <remarks>documented</remarks>
  public Shadow (GraphicsPath gp, ShadowStyle style)
  {
   m_OriginalGP = gp;
   m_ShadowStyle = style;
   CreateShadowPaths();
  }
  #endregion

  #region rendering
  /// <summary>
  /// Render (light, dark: default)
  /// </summary>
  /// <remarks>documented</remarks>
  public void Render (Graphics g)
  {
   // Returns without drawing while this shadow or all shadows are switched off.
   if (!UseShadow)
   {
    return;
   }

   LMSColor col = new LMSColor(Enabled);
   Render (g, col.GetSignalGray(), col.GetBlackGray());
  }
  
  /// <summary>
  /// Render (light, dark: custom)
  /// </summary>
  /// <remarks>documented</remarks>
  public void Render (Graphics g, Color cLight, Color cDark)
  {
   if (!UseShadow)
   {
    return;
   }

   LMSColor col = new LMSColor(Enabled);

   // Anti-aliasing is turned on only for the fill, then the caller's smoothing mode is restored.
   SmoothingMode sm = g.SmoothingMode;
   g.SmoothingMode = SmoothingMode.AntiAlias;
   using (Brush bLight = new SolidBrush(col.GetColor(cLight)))
   {
    using (Brush bDark = new SolidBrush(col.GetColor(cDark)))
    {
     // draw light and dark shadow
     if (m_LightGP == null || m_DarkGP == null)
      CreateShadowPaths();
     g.FillPath(bLight, m_LightGP);
     g.FillPath(bDark, m_DarkGP);
    }
   }
   g.SmoothingMode = sm;
  }

  private static bool m_systemEnabled = true;

  private bool UseShadow
  {
   get
   {
    return (Enabled && SystemEnabled);
   }
  }

  /// <summary>
  /// Static switch that turns off every Shadow at once.
  /// </summary>
  public static bool SystemEnabled
  {
   get
   {
    return m_systemEnabled;
   }
   set
   {
    m_systemEnabled = value;
   }
  }


  #endregion

  /// <summary>
  /// Dispose members
  /// </summary>
  /// <remarks>documented</remarks>
  public void Dispose()
  {
   // The original path belongs to the caller and is not disposed here.
   if (m_DarkGP != null)
    m_DarkGP.Dispose();
   if (m_LightGP != null)
    m_LightGP.Dispose();
  }

  #region Private methods

  /// <summary>
  /// Create shadow GraphicsPaths (light and dark)
  /// </summary>
  /// <remarks>documented</remarks>
  private void CreateShadowPaths ()
  { 
   // While disabled no paths are built; Render builds them once the shadow is switched on.
   if (!UseShadow)
   {
    return;
   }

   // Clone original GraphicsPath
   m_LightGP = (GraphicsPath) m_OriginalGP.Clone ();
   m_DarkGP = (GraphicsPath) m_OriginalGP.Clone ();
   // Apply translation transformation
   Matrix matrixL = new Matrix();
   Matrix matrixD = new Matrix();
   switch (m_ShadowStyle)
   {
    case ShadowStyle.TopLeft:
     // Offsets are in path units; with the defaults the light copy moves 2 and the dark copy 1.
     matrixL.Translate (-m_nTransLight, -m_nTransLight);
     matrixD.Translate (-m_nTransDark, -m_nTransDark);
     break;
    case ShadowStyle.TopRight:
     matrixL.Translate (+m_nTransLight, -m_nTransLight);
     matrixD.Translate (+m_nTransDark, -m_nTransDark);
     break;
    case ShadowStyle.BottomLeft:
     matrixL.Translate (-m_nTransLight, +m_nTransLight);
     matrixD.Translate (-m_nTransDark, +m_nTransDark);
     break;
    case ShadowStyle.BottomRight:
     matrixL.Translate (+m_nTransLight, +m_nTransLight);
     matrixD.Translate (+m_nTransDark, +m_nTransDark);
     break;
    case ShadowStyle.Right:
     matrixL.Translate (+m_nTransLight, 0);
     matrixD.Translate (+m_nTransDark, 0);
     break;
   }
   m_LightGP.Transform (matrixL);
   m_DarkGP.Transform (matrixD);
  }
  
  #endregion
 }
}
