using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CommonDataStructures.License;
using GUISubject;
using HWServerConnection;
using LASLife.Forms;
using SoftwarePatterns;
using TaldeVel;
using VelmeTro.SubControls;
using Xunit;

namespace LASLife.Tests
{
  /// <summary>
  /// Export and print (E1-E4) from the main window's File menu. Export stops at its full base
  /// licence (its entry disabled) and the Data Exporter at its own (its entry hidden); each test
  /// begins behind the gate with the menu entry's own handler, on an image made in the data
  /// container and chosen in the experiment tree, and answers the export dialog as a user.
  /// </summary>
  [Collection("Application")]
  public class ExportTests : IDisposable
  {
    private LASLifeApp m_App;
    private string m_Folder;

    public ExportTests(LASLifeApp App)
    {
      m_App = App;
      m_Folder = Path.Combine(Path.GetTempPath(), "LASLifeExport" + Guid.NewGuid().ToString("N"));
      Directory.CreateDirectory(m_Folder);
    }

    public void Dispose()
    {
      Directory.Delete(m_Folder, true);
    }

    private static MenuCommand Menu(string Name)
    {
      return (MenuCommand)typeof(MainFrame).GetField(Name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(MainFrame.Instance);
    }

    /// <summary> The handler the menu entry calls when the user chooses it. </summary>
    private void Choose(string Handler)
    {
      m_App.Run(delegate() { typeof(MainFrame).GetMethod(Handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(MainFrame.Instance, new object[] { null, EventArgs.Empty }); });
    }

    private static T Field<T>(object Owner, string Name)
    {
      return (T)Owner.GetType().GetField(Name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Owner);
    }

    /// <summary>
    /// A series of Frames 8 bit frames of 64 x 48 pixels (1 µm each) in a new experiment, the
    /// value of a pixel x + y + 10 * frame; it is chosen in the experiment tree and shown.
    /// </summary>
    private unsafe int MakeImage(string Name, int Frames)
    {
      return m_App.Run(delegate()
      {
        DMImageDescription Desc = new DMImageDescription();
        int[] Counts = { 64, 48, Frames };
        EDimIdentifier[] IDs = { EDimIdentifier.eDim_x, EDimIdentifier.eDim_y, EDimIdentifier.eDim_t };
        ulong Stride = 1;
        for (int i = 0; i < (Frames > 1 ? 3 : 2); ++i)
        {
          DMDimensionDescription Dim = new DMDimensionDescription();
          Dim.DimID = IDs[i];
          Dim.NumberOfElements = (ulong)Counts[i];
          Dim.Length = 1e-6 * (Counts[i] - 1);
          Dim.Unit = i < 2 ? "m" : "s";
          Dim.MemoryIncrement = new DMMemoryIncrement(Stride, 0);
          Desc.AddDimDescription(Dim, true);
          Stride *= (ulong)Counts[i];
        }
        DMChannelDescription Chan = new DMChannelDescription();
        Chan.ChannelTag = EChannelTag.eChan_void;
        Chan.Resolution = 8;
        Chan.Max = 255;
        Chan.NameOfMeasuredQuantity = "Intensity";
        Chan.Unit = "";
        Chan.LUTName = "Gray";
        Chan.MemoryOffset = new DMMemoryIncrement(0, 0);
        Desc.AddChannelDescription(Chan, true);
        DMExperiment Experiment = DMExperiment.CreateNewExperiment("Export " + Name);
        DMImage Image = DMImage.CreateNewImage(Name, "", Desc, Desc.RequiredMemorySize, Experiment.ElementID);
        MemoryAccess Access = Image.GetMemory(true);
        byte* p = (byte*)Access.GetMemoryPtr();
        for (int f = 0; f < Frames; ++f)
          for (int y = 0; y < 48; ++y)
            for (int x = 0; x < 64; ++x)
              p[(f * 48 + y) * 64 + x] = (byte)(x + y + 10 * f);
        Access.Dispose();
        int ID = Image.ElementID;
        SubjectManager.Update();
        ExpTreeSubjectNode.Instance.SelectedElementIDs.Set(new int[] { ID });
        ExpTreeSubjectNode.Instance.SelectedElementID.Set(ID);
        ExpTreeSubjectNode.Instance.HighlightedElementID.Set(ID);
        SubjectManager.Update();
        return ID;
      });
    }

    private T WaitForDialog<T>() where T : Form
    {
      Assert.True(m_App.Pump(delegate() { return WizardSteps.OpenForm<T>() != null; }), typeof(T).Name + " did not open");
      return m_App.Run(delegate() { return WizardSteps.OpenForm<T>(); });
    }

    /// <summary>
    /// E1: File -> Export is offered with the full base licence only. Behind it, TIFF with the
    /// micron marker writes the image, the marker drawn over it.
    /// </summary>
    [Fact]
    public void ExportTiffWritesTheImageWithItsMarker()
    {
      m_App.Run(delegate()
      {
        Assert.Contains(Menu("menuExport"), Menu("menuFile").MenuCommands.Cast<MenuCommand>());
        Assert.False(BaseLicenseHelper.HasFullBaseLicense());
        Assert.False(Menu("menuExport").Enabled);
      });
      MakeImage("Tiff", 1);
      Choose("menuExportTiff_Click");
      DialogExportImage Dialog = WaitForDialog<DialogExportImage>();
      m_App.Run(delegate()
      {
        Dialog.OutputFolder = m_Folder;
        Field<CheckBox>(Dialog, "btnAddMicronMarker").Checked = true;
        Field<Button>(Dialog, "btnOK").PerformClick();
      });
      Assert.True(m_App.Pump(delegate() { return Directory.GetFiles(m_Folder, "*.tif", SearchOption.AllDirectories).Length > 0; }));
      string File = Directory.GetFiles(m_Folder, "*.tif", SearchOption.AllDirectories)[0];
      // Pictures are read on the program's thread, as all its drawing is done.
      m_App.Run(delegate()
      {
        using (Bitmap Picture = new Bitmap(new MemoryStream(System.IO.File.ReadAllBytes(File))))
        {
          Assert.Equal(new Size(64, 48), Picture.Size);
          // the image's grey values above, the micron marker (a scale bar on black) below
          for (int x = 0; x < 64; x += 7)
            Assert.InRange(Picture.GetPixel(x, 5).G, x + 5 - 2, x + 5 + 2);
          int Marked = 0;
          for (int y = 24; y < 48; ++y)
            for (int x = 0; x < 56; ++x)
              Marked += Math.Abs(Picture.GetPixel(x, y).R - (x + y)) > 2 ? 1 : 0;
          Assert.True(Marked > 24 * 56 / 2, "no marker");
        }
      });
    }

    /// <summary> The dialog refuses an output folder that does not exist, with its message. </summary>
    [Fact]
    public void ExportRefusesAFolderThatDoesNotExist()
    {
      MakeImage("Jpeg", 1);
      Choose("menuExportJpeg_Click");
      DialogExportImage Dialog = WaitForDialog<DialogExportImage>();
      string Missing = Path.Combine(m_Folder, "missing");
      m_App.Run(delegate() { Dialog.OutputFolder = Missing; Field<Button>(Dialog, "btnOK").PerformClick(); });
      Assert.True(m_App.Pump(delegate() { return m_App.Messages.Contains("The folder " + Missing + " does not exist."); }));
      m_App.Run(delegate() { Assert.True(Dialog.Visible); Dialog.OutputFolder = m_Folder; Field<Button>(Dialog, "btnOK").PerformClick(); });
      Assert.True(m_App.Pump(delegate() { return Directory.GetFiles(m_Folder, "*.jpg", SearchOption.AllDirectories).Length > 0; }));
    }

    /// <summary> E2: an AVI movie of the series has one frame per image. </summary>
    [Fact]
    public void ExportAviWritesOneFramePerImage()
    {
      MakeImage("Movie", 5);
      Choose("menuExportAvi_Click");
      DialogExportAvi Dialog = WaitForDialog<DialogExportAvi>();
      string File = Path.Combine(m_Folder, "Movie.avi");
      m_App.Run(delegate() { Field<TextBox>(Dialog, "m_fileName").Text = File; Field<Button>(Dialog, "btnOk").PerformClick(); });
      Assert.True(m_App.Pump(delegate() { return System.IO.File.Exists(File) && WizardSteps.OpenForm<DialogExportAvi>() == null; }));
      byte[] Avi = System.IO.File.ReadAllBytes(File);
      // the main header's total frames (avih: the 5th DWORD after its size)
      int Header = IndexOf(Avi, "avih") + 8;
      Assert.Equal(5, BitConverter.ToInt32(Avi, Header + 16));
    }

    /// <summary> E2: the QuickTime movie of the series, through the QuickTime dialog of its command. </summary>
    [Fact]
    public void ExportQuickTimeWritesOneFramePerImage()
    {
      MakeImage("QtMovie", 4);
      Choose("menuExportQt_Click");
      DialogExportQuickTime Dialog = WaitForDialog<DialogExportQuickTime>();
      string File = Path.Combine(m_Folder, "QtMovie.mov");
      m_App.Run(delegate() { Field<TextBox>(Dialog, "m_fileName").Text = File; Field<Button>(Dialog, "btnOk").PerformClick(); });
      Assert.True(m_App.Pump(delegate() { return System.IO.File.Exists(File) && WizardSteps.OpenForm<DialogExportQuickTime>() == null; }));
      byte[] Movie = System.IO.File.ReadAllBytes(File);
      // the sample size table (stsz) lists one size per frame: its count is the 3rd DWORD
      int Table = IndexOf(Movie, "stsz") + 4;
      Assert.Equal(4, (Movie[Table + 8] << 24) | (Movie[Table + 9] << 16) | (Movie[Table + 10] << 8) | Movie[Table + 11]);
    }

    /// <summary>
    /// E3: the Data Exporter entry is hidden while the server's Data Exporter is not loaded
    /// (without its licence the configuration never loads it); when the server has it, the entry
    /// shows and hands the chosen element to it.
    /// </summary>
    [Fact]
    public void DataExporterEntryFollowsTheServersExporter()
    {
      m_App.Run(delegate() { Assert.False(Menu("menuExportDataExporter").Visible); });
      HWServer.ServerNodeTree Server = m_App.StartServer();
      Server.SetValue("Acquire/AutoExporterDLLState", true);
      Assert.True(m_App.Pump(delegate() { SubjectManager.Update(); return Menu("menuExportDataExporter").Visible; }));
      Server.SetValue("Acquire/AutoExporterDLLState", false);
      Assert.True(m_App.Pump(delegate() { SubjectManager.Update(); return !Menu("menuExportDataExporter").Visible; }));
    }

    /// <summary>
    /// E4: the print document draws the image the viewer shows, under its caption. No printer is
    /// installed on this machine (the program's print and preview say so), so the page is drawn
    /// as a printer's print controller has it drawn: the document's print events on a page of
    /// US letter size, here a picture.
    /// </summary>
    [Fact]
    public void PrintDocumentDrawsTheShownImage()
    {
      int ID = MakeImage("Print", 1);
      Assert.True(m_App.Pump(delegate() { return (int)LASLife.Viewer.ViewerControlMultiple.SubjectNode.Instance.CurrentImageID.Get() == ID; }));
      Bitmap Page = null;
      bool More = m_App.Run(delegate()
      {
        Page = new Bitmap(850, 1100);
        TextFilePrintDocument Document = new TextFilePrintDocument();
        using (Graphics g = Graphics.FromImage(Page))
        {
          g.Clear(Color.White);
          PrintPageEventArgs Args = new PrintPageEventArgs(g, new Rectangle(100, 100, 650, 900), new Rectangle(0, 0, 850, 1100), new PageSettings());
          MethodInfo Begin = typeof(PrintDocument).GetMethod("OnBeginPrint", BindingFlags.NonPublic | BindingFlags.Instance);
          Begin.Invoke(Document, new object[] { new PrintEventArgs() });
          typeof(PrintDocument).GetMethod("OnPrintPage", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Document, new object[] { Args });
          return Args.HasMorePages;
        }
      });
      Assert.False(More);
      // the caption's text above, the image's grey ramp below it
      Assert.True(m_App.Run(() => Dark(Page, new Rectangle(100, 100, 650, 20))) > 0, "no caption");
      int Image = m_App.Run(() => Dark(Page, new Rectangle(100, 130, 650, 870)));
      Assert.True(Image > 1000, "no image");
    }

    private static int Dark(Bitmap Page, Rectangle Area)
    {
      int Count = 0;
      for (int y = Area.Top; y < Area.Bottom; ++y)
        for (int x = Area.Left; x < Area.Right; ++x)
          Count += Page.GetPixel(x, y).R < 200 ? 1 : 0;
      return Count;
    }

    private static int IndexOf(byte[] Data, string Tag)
    {
      byte[] Key = System.Text.Encoding.ASCII.GetBytes(Tag);
      for (int i = 0; i + Key.Length <= Data.Length; ++i)
        if (Data.Skip(i).Take(Key.Length).SequenceEqual(Key))
          return i;
      throw new Exception("no " + Tag);
    }
  }
}
