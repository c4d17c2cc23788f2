namespace VelmeTro.General
{
 using System;
 using System.IO;
 using System.Reflection;
 using System.Drawing;
 using System.Drawing.Text;
 using System.Runtime.InteropServices;

 // specifies the methods of text output for the brand design
 public class FontHelper
 {
  // private members	
  private static PrivateFontCollection	m_PFC = null;
  private static readonly bool s_bMono = Type.GetType("Mono.Runtime") != null;
  /// <summary>
  /// Name of a font expected to be installed; the embedded fonts are loaded separately.
  /// </summary>
  private static string m_FontName = "UniversCond";
  private static Font m_DefaultFont = new Font(m_FontName, 8);

  // shared properties
  public static Font DefaultFont
  {
   get{return m_DefaultFont;}
  }

  /// <summary>
  /// The default font of the controls.
  /// </summary>
  public static Font GetDefaultFont()
  {
   return m_DefaultFont;
  }

  /// <summary>
  /// Makes the installed font family before the default font's (in name order, the last after
  /// the first) the default font, at the same size.
  /// </summary>
  public static void PrevFont()
  {
   FontFamily[] families = new InstalledFontCollection().Families;
   if (families.Length == 0)
    return;
   int nIndex = Array.FindIndex(families, f => f.Name == m_DefaultFont.FontFamily.Name);
   int nPrev = nIndex <= 0 ? families.Length - 1 : nIndex - 1;
   m_DefaultFont = new Font(families[nPrev], m_DefaultFont.Size);
   m_FontName = families[nPrev].Name;
  }

  /// <summary>
  /// Makes the default font one point smaller, down to one point.
  /// </summary>
  public static void DecreaseFontSize()
  {
   float fSize = Math.Max(1f, m_DefaultFont.Size - 1f);
   m_DefaultFont = new Font(m_DefaultFont.FontFamily, fSize, m_DefaultFont.Style);
  }

  public static string FontName
  {
   get{return m_FontName;}
   set{m_FontName=value;}
  }

  // shared methods
  // Returns a Font Univers 57
  public static Font GetUnivers57Font(float size, FontStyle style)
  {
   // The embedded fonts are loaded once, on first request, and shared by every later call.
   if (m_PFC == null)
    GetFont();
   // Family 0 is the first embedded file loaded and family 1 the second; this relies on the
   // collection keeping load order.
   // Mono's GDI+ cannot measure or draw with a font held in memory; there the font is made by
   // its family's name.
   if (s_bMono)
    return new Font(m_PFC.Families[0].Name, size, style);
   return new Font(m_PFC.Families[0], size, style);
  }

  // Returns a Font Univers B67
  public static Font GetUniversB67Font(float size, FontStyle style)
  {
   if (m_PFC == null)
    GetFont();
   if (s_bMono)
    return new Font(m_PFC.Families[1].Name, size, style);
   return new Font(m_PFC.Families[1], size, style);
  }

  private static void GetFont()
  {
   m_PFC = new PrivateFontCollection();
   // retreive the resource stream with the embedded font file
   Stream fontStream = Assembly.GetExecutingAssembly().GetManifestResourceStream ("VelmeTro.Resources.Unic57.ttf");
   
   // read the resource stream into a byte array 
   byte[] fontdata = new byte[fontStream.Length];
   // Assumes one Read call fills the whole buffer.
   fontStream.Read(fontdata, 0, (int)fontStream.Length);

   // create a buffer to read in to
   IntPtr fontstreamptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(byte)) * fontdata.Length);
   // copy the byte array into the unmanaged buffer
   Marshal.Copy(fontdata, 0, fontstreamptr, fontdata.Length);
   // add the font buffer to the collection
   m_PFC.AddMemoryFont(fontstreamptr, fontdata.Length);   

   // we cant free the buffer because the PrivateFontCollection object needs it


   fontStream = Assembly.GetExecutingAssembly().GetManifestResourceStream ("VelmeTro.Resources.Unicb67.ttf");
   fontdata = new byte[fontStream.Length];
   fontStream.Read(fontdata, 0, (int)fontStream.Length);
   fontstreamptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(byte)) * fontdata.Length);
   Marshal.Copy(fontdata, 0, fontstreamptr, fontdata.Length);
   m_PFC.AddMemoryFont(fontstreamptr, fontdata.Length);   
  }
 }
}
