/*
 * These tests save experiment files to the temp folder through the data container, open them with
 * the program's load command, and check child names, image bytes, experiment trees and message
 * texts against what the program shows. Each test follows the same order: MakeExperimentFile saves
 * an experiment and deletes it, Open loads the file and finds the new ID by path, the test runs
 * commands, and Close closes the experiment and checks it is gone. Work on the data manager or on
 * controls goes through m_App.Run. Checks that must wait for the trees go through m_App.Pump with
 * a condition. Answering sets the reply to every message box and collects the texts those boxes
 * add to m_App.Messages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using GUISubject;
using GUISubject.Commands;
using GUISubject.ParameterSafes;
using LASLife.Forms;
using LASLife.GUI;
using LASLife.Modules;
using TaldeVel;
using VelmeTro.SubControls;
using Xunit;

namespace LASLife.Tests
{
  /// <summary>
  /// Experiments and data (D1-D4) through the program's commands and experiment trees in the
  /// running Lite program. Each test writes an experiment file of its own (an x-y-z-t image of two
  /// channels with recorded scanner settings, an x-y image of three channels) and opens it as the
  /// command line and the recent files entries do.
  /// </summary>
  [Collection("Application")]
  public class DataTests
  {
    /// <summary>
    /// The running program, handed in by xUnit for the "Application" collection. Every test in that
    /// collection shares it, so each test closes what it opens.
    /// </summary>
    private LASLifeApp m_App;

    public DataTests(LASLifeApp App)
    {
      m_App = App;
    }

    #region Helpers

    /// <summary> Scanner settings as an acquisition records them with its image (voxel sizes in metres). </summary>
    private class HardwareSetting : DMAttachment
    {
      public override string Name { get { return "HardwareSetting"; } }
      public override string Application { get { return "LAS AF"; } }

      /// <summary>
      /// Builds a ScannerSetting node with one ScannerSettingRecord per row of records. Each record
      /// carries an empty unit, Data "0", and its value as text in Variant.
      /// </summary>
      public override XmlElement ToXML()
      {
        XmlElement node = CreateAttachmentNode();
        XmlElement settings = (XmlElement)node.AppendChild(node.OwnerDocument.CreateElement("ScannerSetting"));
        // The voxel width is in metres here. The properties test expects it shown as 120.0 with
        // unit nm.
        string[,] records = { { "dblVoxelX", "Voxel-Width", "1.2E-07" }, { "dblZoom", "Zoom", "2.5" } };
        for (int i = 0; i < records.GetLength(0); i++)
        {
          XmlElement record = (XmlElement)settings.AppendChild(node.OwnerDocument.CreateElement("ScannerSettingRecord"));
          record.SetAttribute("Identifier", records[i, 0]);
          record.SetAttribute("Unit", "");
          record.SetAttribute("Description", records[i, 1]);
          record.SetAttribute("Data", "0");
          record.SetAttribute("Variant", records[i, 2]);
          record.SetAttribute("VariantType", "5");
        }
        return node;
      }

      /// <summary>
      /// Reading back only verifies the node and keeps none of the records, so the records are only
      /// seen through the properties view.
      /// </summary>
      public override bool InitializeFromXML(XmlElement AttachmentNode)
      {
        return VerifyAttachmentNode(AttachmentNode);
      }
    }

    /// <summary> Saves a new experiment Name to the temp folder as the data container does, drops it, and gives the file. </summary>
    private string MakeExperimentFile(string Name)
    {
      string file = Path.Combine(Path.GetTempPath(), Name + ".lif");
      m_App.Run(delegate()
      {
        DMExperiment experiment = DMExperiment.CreateNewExperiment(Name);
        // Series001 is x-y-z-t 64 x 48 x 4 x 3 with two channels and carries the scanner settings.
        // RGB001 is a single 64 x 48 plane with three channels.
        MakeImage("Series001", experiment.ElementID, 2, new ulong[] { 64, 48, 4, 3 }).SetAttachment(new HardwareSetting(), true);
        MakeImage("RGB001", experiment.ElementID, 3, new ulong[] { 64, 48 });
        Assert.True(DataContainerClient.Instance().SaveElement(experiment.ElementID, file, null));
        // The experiment is deleted after saving, so each test starts from the file alone.
        experiment.Delete();
      });
      return file;
    }

    /// <summary>
    /// Dimensions take IDs 1, 2, 3 and so on in the order of Sizes, each 0.12 µm per element in
    /// metres. Pixels are 8-bit and filled with a fixed pattern.
    /// </summary>
    private static DMImage MakeImage(string Name, int ParentID, int Channels, ulong[] Sizes)
    {
      DMImageDescription description = new DMImageDescription();
      ulong increment = 1;
      for (int i = 0; i < Sizes.Length; i++)
      {
        DMDimensionDescription dimension = new DMDimensionDescription();
        dimension.DimID = (EDimIdentifier)(i + 1);
        dimension.NumberOfElements = Sizes[i];
        dimension.Length = Sizes[i] * 0.12e-6;
        dimension.Unit = "m";
        dimension.MemoryIncrement = new DMMemoryIncrement(increment, 0);
        description.AddDimDescription(dimension, true);
        // Each dimension's step is the product of the sizes before it, with the channel count
        // folded in after y. For 64, 48, 4, 3 with two channels this gives x 1, y 64, z 64*48*2 =
        // 6144 and t 6144*4 = 24576, so the channel planes of one z sit next to each other.
        increment *= Sizes[i] * (i == 1 ? (ulong)Channels : 1);
      }
      for (int c = 0; c < Channels; c++)
      {
        DMChannelDescription channel = new DMChannelDescription();
        channel.ChannelTag = (EChannelTag)(c + 1);
        channel.Resolution = 8;
        channel.Max = 255;
        channel.Unit = "";
        channel.NameOfMeasuredQuantity = "";
        channel.LUTName = "Gray";
        // Channel c starts one x-y plane after channel c-1. For a 64 x 48 image this is at byte
        // c*3072, inside the gap that the step of 6144 leaves for both channels.
        channel.MemoryOffset = new DMMemoryIncrement((ulong)c * Sizes[0] * Sizes[1], 0);
        description.AddChannelDescription(channel, false);
      }
      DMImage image = DMImage.CreateNewImage(Name, "", description, description.RequiredMemorySize, ParentID);
      byte[] pixels = new byte[description.RequiredMemorySize];
      // The value i*7 is cut to a byte, so the pattern repeats every 256 bytes. Any reordering of
      // the bytes changes what ImageContents reports.
      for (int i = 0; i < pixels.Length; i++)
        pixels[i] = (byte)(i * 7);
      using (MemoryAccess memory = image.GetMemory(true))
        unsafe { Marshal.Copy(pixels, 0, new IntPtr(memory.GetMemoryPtr()), pixels.Length); }
      return image;
    }

    /// <summary> The open experiment loaded from File; 0 for none. </summary>
    private int OpenExperiment(string File)
    {
      // Searches the children of element 1, skips any that are not experiments, and matches Path
      // to File exactly. The first match wins.
      return m_App.Run(delegate()
      {
        foreach (DMObjectChildInfo info in DataManager.Instance.Factory.GetElement(1).GetChildrenInfo())
        {
          DMExperiment experiment = DataManager.Instance.Factory.GetElement(info.ElementID) as DMExperiment;
          if (experiment != null && experiment.Path == File)
            return info.ElementID;
        }
        return 0;
      });
    }

    /// <summary> Opens File as the command line does; gives its experiment. </summary>
    private int Open(string File)
    {
      // The command must succeed. The new experiment's ID is then looked up by its path.
      m_App.Run(delegate() { Assert.True(new Command_LoadDMExperiment() { preLoadFileName = File }.Do()); });
      return OpenExperiment(File);
    }

    /// <summary>
    /// Only direct children are searched. The first child with exactly that name wins, and 0 means
    /// none.
    /// </summary>
    private int ChildID(int ParentID, string Name)
    {
      return m_App.Run(delegate()
      {
        foreach (DMObjectChildInfo info in DataManager.Instance.Factory.GetElement(ParentID).GetChildrenInfo())
          if (info.Name == Name)
            return info.ElementID;
        return 0;
      });
    }

    /// <summary>
    /// Names come in the container's child order, so the assertions on these lists also check
    /// order.
    /// </summary>
    private List<string> ChildNames(int ElementID)
    {
      return m_App.Run(delegate()
      {
        List<string> names = new List<string>();
        foreach (DMObjectChildInfo info in DataManager.Instance.Factory.GetElement(ElementID).GetChildrenInfo())
          names.Add(info.Name);
        return names;
      });
    }

    /// <summary> Name, sizes and pixels of each image of the experiment. </summary>
    private List<string> ImageContents(int ExperimentID)
    {
      // Each entry reads as name, channel count, every dimension size, then the pixel bytes as
      // Base64. Two lists are equal only when names, shapes and bytes all match. Every child is
      // cast to DMImage, so the experiment must hold only images.
      return m_App.Run(delegate()
      {
        List<string> contents = new List<string>();
        foreach (DMObject child in DataManager.Instance.Factory.GetElement(ExperimentID).GetChildren())
        {
          DMImageDescription description = ((DMImage)child).GetImageDescription();
          string content = child.Name + " " + description.NumberOfChannels;
          for (int i = 0; i < description.NumberOfDimensions; i++)
            content += " " + description.GetDimDescription(i).NumberOfElements;
          byte[] pixels = new byte[description.RequiredMemorySize];
          using (MemoryAccess memory = ((DMImage)child).GetMemory(false))
            unsafe { Marshal.Copy(new IntPtr(memory.GetMemoryPtr()), pixels, 0, pixels.Length); }
          contents.Add(content + " " + Convert.ToBase64String(pixels));
        }
        return contents;
      });
    }

    /// <summary> The nodes of ElementID in the main window's experiment trees. </summary>
    private List<ExpTreeNode> TreeNodes(int ElementID)
    {
      // Gives one entry for each experiment tree module in the main window, searching the first
      // TreeView inside it. An entry is null when that tree lacks the element, and TreesFollow
      // rejects a null entry.
      List<ExpTreeNode> nodes = new List<ExpTreeNode>();
      foreach (ModuleExperimentTree module in Find<ModuleExperimentTree>(MainFrame.Instance))
        nodes.Add(FindNode(Find<TreeView>(module)[0].Nodes, ElementID));
      return nodes;
    }

    /// <summary>
    /// Searches depth first and takes the first node, in pre-order, whose Tag is the element ID as
    /// an int. Every node is cast to ExpTreeNode.
    /// </summary>
    private static ExpTreeNode FindNode(TreeNodeCollection Nodes, int ElementID)
    {
      foreach (ExpTreeNode node in Nodes)
      {
        ExpTreeNode found = node.Tag is int && (int)node.Tag == ElementID ? node : FindNode(node.Nodes, ElementID);
        if (found != null)
          return found;
      }
      return null;
    }

    /// <summary>
    /// Searches every nested control, parents before their children, and returns all that are of
    /// type T.
    /// </summary>
    private static List<T> Find<T>(Control Parent) where T : Control
    {
      List<T> found = new List<T>();
      foreach (Control child in Parent.Controls)
      {
        if (child is T)
          found.Add((T)child);
        found.AddRange(Find<T>(child));
      }
      return found;
    }

    /// <summary> The element and all below it as "name: child child" lines, from the tree node or the data container. </summary>
    private static string Describe(ExpTreeNode Node)
    {
      // Produces one line per element, with its children after the colon, followed by the lines of
      // those children. For example, an experiment holding Series001 and Kept, with Kept holding
      // RGB001, gives "Exp: Series001 Kept\nSeries001:\nKept: RGB001\nRGB001:\n". Both overloads
      // use this format, so the two strings match only when names, nesting and order all agree.
      string text = Node.Name + ":", below = "";
      foreach (ExpTreeNode child in Node.Nodes)
      {
        text += " " + child.Name;
        below += Describe(child);
      }
      return text + "\n" + below;
    }

    private static string Describe(DMObject Element)
    {
      string text = Element.Name + ":", below = "";
      foreach (DMObject child in Element.GetChildren())
      {
        text += " " + child.Name;
        below += Describe(child);
      }
      return text + "\n" + below;
    }

    /// <summary> True once every experiment tree shows ElementID as the data container holds it. </summary>
    private bool TreesFollow(int ElementID)
    {
      // Every check reads both the container and the controls inside Run. It passes only if at
      // least one tree exists and every tree has a node for ElementID with the container's exact
      // shape.
      return m_App.Pump(delegate()
      {
        return m_App.Run(delegate()
        {
          string container = Describe(DataManager.Instance.Factory.GetElement(ElementID));
          List<ExpTreeNode> nodes = TreeNodes(ElementID);
          return nodes.Count > 0 && nodes.TrueForAll(delegate(ExpTreeNode Node) { return Node != null && Describe(Node) == container; });
        });
      });
    }

    /// <summary> Runs Action with every message box answered by Answer; gives the texts shown. </summary>
    private List<string> Answering(DialogResult Answer, Action Action)
    {
      // Counts the messages first, so only the texts added while Action runs are returned.
      int before = m_App.Run(delegate() { return m_App.Messages.Count; });
      m_App.Answer = delegate(string Text) { return Answer; };
      try
      {
        m_App.Run(Action);
      }
      finally
      {
        // The reply is reset to OK even when Action throws, so later steps do not inherit Answer.
        m_App.Answer = delegate(string Text) { return DialogResult.OK; };
      }
      return m_App.Run(delegate() { return m_App.Messages.GetRange(before, m_App.Messages.Count - before); });
    }

    private void Close(int ExperimentID)
    {
      // Answers No so that a question about unsaved changes does not save anything. The element
      // must then be gone from the data manager.
      Answering(DialogResult.No, delegate() { Assert.True(new Command_CloseDMExperiment() { ID = ExperimentID }.Do()); });
      Assert.Null(m_App.Run(delegate() { return DataManager.GetElementWithoutException(ExperimentID); }));
    }

    #endregion

    [Fact]
    public void SavedExperimentOpensWithItsImagesAndAgainFromTheRecentFiles()
    {
      string file = MakeExperimentFile("DataTestsOpen");
      int experiment = Open(file);
      Assert.Equal(new List<string> { "Series001", "RGB001" }, ChildNames(experiment));
      Assert.True(TreesFollow(experiment));
      Close(experiment);

      // The recent files entry of the File menu loads it again.
      m_App.Run(delegate()
      {
        // The File menu is a private field of MainFrame and is read by reflection. Only entries
        // whose Tag is the same path string are clicked.
        MenuCommand menuFile = (MenuCommand)typeof(MainFrame).GetField("menuFile", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(MainFrame.Instance);
        foreach (MenuCommand entry in menuFile.MenuCommands)
          if (file.Equals(entry.Tag))
            entry.PerformClick();
      });
      // The load started by the click is awaited through Pump until the experiment is found by its
      // path.
      Assert.True(m_App.Pump(delegate() { return OpenExperiment(file) != 0; }));
      Close(OpenExperiment(file));
    }

    [Fact]
    public void OpeningWhatIsNoExperimentOrIsOpenGivesTheProgramsMessage()
    {
      string junk = Path.Combine(Path.GetTempPath(), "DataTestsJunk.lif");
      // The .lif file holds only text and the .txt copy has the same text, so the two loads fail
      // for different reasons.
      File.WriteAllText(junk, "no experiment");
      string text = Path.ChangeExtension(junk, ".txt");
      File.WriteAllText(text, "no experiment");
      string file = MakeExperimentFile("DataTestsOpenTwice");
      int experiment = Open(file);

      List<string> messages = Answering(DialogResult.OK, delegate()
      {
        Assert.False(new Command_LoadDMExperiment() { preLoadFileName = junk }.Do());
        Assert.False(new Command_LoadDMExperiment() { preLoadFileName = text }.Do());
        Assert.False(new Command_LoadDMExperiment() { preLoadFileName = file }.Do());
      });
      // The expected texts join message and path with no separator for the first two and with a
      // line break for the third, matching what the program shows.
      Assert.Equal(new List<string> { "Cannot open file." + junk, "Unknown file extension" + text,
        "The experiment is already open.\r\n" + file }, messages);
      Close(experiment);
    }

    [Fact]
    public void SavedExperimentOpensAgainEqualAndClosingAChangedOneAsks()
    {
      string file = MakeExperimentFile("DataTestsSave");
      int experiment = Open(file);
      // The image is shown, as the viewer and the quantification tools hold it.
      m_App.Run(delegate() { ExpTreeSubjectNode.Instance.SelectedElementID.Set(ChildID(experiment, "Series001")); SoftwarePatterns.SubjectManager.Update(); });
      // The condition is never met, so this call only gives the program time to handle the
      // selection, up to the 1500 limit.
      m_App.Pump(delegate() { return false; }, 1500);
      m_App.Run(delegate()
      {
        Assert.True(new Command_RenameDMObject() { ID = ChildID(experiment, "RGB001"), Name = "Colour" }.Do());
        Assert.True(new Command_SaveDMExperiment() { ID = experiment }.Do());
      });
      List<string> saved = ImageContents(experiment);
      // After saving, closing must ask nothing. Any question would show up here as a message and
      // fail Assert.Empty.
      Assert.Empty(Answering(DialogResult.Cancel, delegate() { Assert.True(new Command_CloseDMExperiment() { ID = experiment }.Do()); }));

      // The reopened experiment gets its own ID, so the variable is set again.
      experiment = Open(file);
      Assert.Equal(saved, ImageContents(experiment));
      // A renamed image marks its experiment changed in the trees, and closing it asks.
      m_App.Run(delegate() { new Command_RenameDMObject() { ID = ChildID(experiment, "Colour"), Name = "Changed" }.Do(); });
      // A star right after the experiment's name in every tree's node text marks it as changed.
      Assert.True(m_App.Pump(delegate() { return m_App.Run(delegate() { return TreeNodes(experiment).TrueForAll(delegate(ExpTreeNode Node) { return Node.Text.StartsWith("DataTestsSave*"); }); }); }));
      List<string> questions = Answering(DialogResult.No, delegate() { Assert.True(new Command_CloseDMExperiment() { ID = experiment }.Do()); });
      Assert.Equal(new List<string> { "Save the changes of the experiment \"DataTestsSave\"?" }, questions);
      // The question was answered No, so the file must still hold what was saved before.
      Assert.Equal(saved, ImageContents(Open(file)));
      Close(OpenExperiment(file));
    }

    [Fact]
    public void TreeCommandsChangeTheTreeAndTheDataContainerAlike()
    {
      int experiment = Open(MakeExperimentFile("DataTestsTree"));
      int series = ChildID(experiment, "Series001");
      int collection = 0;
      m_App.Run(delegate()
      {
        // The new collection is found among the experiment's children by its default name. The
        // copy leaves Series001 in the experiment, while the move takes RGB001 out of it.
        new Command_NewDMcollection() { ID = series }.Do();
        collection = ChildID(experiment, "New collection");
        new Command_CopyDMobject() { SourceID = series, DestinationID = collection }.Do();
        new Command_MoveDMobject() { SourceID = ChildID(experiment, "RGB001"), DestinationID = collection }.Do();
        // Renaming keeps the collection's ID, so ChildNames(collection) still finds it.
        new Command_RenameDMObject() { ID = collection, Name = "Kept" }.Do();
      });
      Assert.Equal(new List<string> { "Series001", "Kept" }, ChildNames(experiment));
      Assert.Equal(new List<string> { "Series001", "RGB001" }, ChildNames(collection));
      Assert.True(TreesFollow(experiment));

      List<string> confirm = Answering(DialogResult.Yes, delegate()
      {
        // The delete asks once and Yes confirms it. Only the copy of Series001 inside the
        // collection goes, and the original in the experiment stays.
        new Command_DeleteDMObject() { IDs = new int[] { ChildID(collection, "Series001") } }.Do();
      });
      Assert.Equal(new List<string> { "Delete the selected element?" }, confirm);
      Assert.Equal(new List<string> { "RGB001" }, ChildNames(collection));
      Assert.True(TreesFollow(experiment));
      Close(experiment);
    }

    /// <summary>
    /// Lite starts on the Acquire workflow: the Experiments page of its tool panel takes input as
    /// the Process page's does, while the acquire page, which needs the hardware, stays disabled.
    /// </summary>
    [Fact]
    public void LiteAcquireWorkflowKeepsItsExperimentTreeUsable()
    {
      m_App.Run(delegate()
      {
        // Switching to Process first means Acquire is entered through a workflow change.
        ProcessTools.Workflow(CommonDataStructures.EWorkflowBar.eWFB_Process);
        ProcessTools.Workflow(CommonDataStructures.EWorkflowBar.eWFB_Acquire);
        // Checks the first experiment tree module found inside the Acquire tab control.
        Assert.True(Find<ModuleExperimentTree>(GUIManager.Instance().GetRegisteredControl("TabControlAcquire"))[0].Enabled);
        Assert.False(GUIManager.Instance().GetRegisteredControl("TabPageAcquisition").Enabled);
      });
    }

    [Fact]
    public void RenamingToASiblingsNameGivesTheProgramsMessage()
    {
      int experiment = Open(MakeExperimentFile("DataTestsRename"));
      List<string> messages = Answering(DialogResult.OK, delegate()
      {
        // The command's result is not checked. The unchanged child names below show that the
        // rename was refused.
        new Command_RenameDMObject() { ID = ChildID(experiment, "Series001"), Name = "RGB001" }.Do();
      });
      Assert.Equal(new List<string> { "The name RGB001 is already used here." }, messages);
      Assert.Equal(new List<string> { "Series001", "RGB001" }, ChildNames(experiment));
      Close(experiment);
    }

    [Fact]
    public void PropertiesShowTheImagesDimensionsAndRecordedSettings()
    {
      int experiment = Open(MakeExperimentFile("DataTestsProperties"));
      string shown = m_App.Run(delegate()
      {
        // Takes the last open FormImageProperties. If none is found, the next step throws.
        new Command_ShowDMObjectProperties() { ID = ChildID(experiment, "Series001") }.Do();
        FormImageProperties form = null;
        foreach (Form open in Application.OpenForms)
          if (open is FormImageProperties)
            form = (FormImageProperties)open;
        List<string> lines = new List<string>();
        Lines(form.m_infoBrowser.Nodes, lines);
        form.Close();
        return string.Join("\n", lines);
      });
      // x: 64 pixels over 7.68 µm, 0.12 µm apart, as the recorded voxel width (in nm) says.
      Assert.Contains("DimensionDescription DimID: X NumberOfElements: 64 Origin: 0.00 Length: 7.68 Unit: µm", shown);
      Assert.Contains("LogicalUnit: pixels Voxel: 0.12", shown);
      Assert.Contains("Identifier: dblVoxelX Unit: nm Description: Voxel-Width Data: 0 Variant: 120.0", shown);
      Assert.Contains("Identifier: dblZoom Unit:  Description: Zoom Data: 0 Variant: 2.5", shown);
      Close(experiment);
    }

    /// <summary>
    /// A comment of two lines typed into an image's properties is kept with plain line breaks, so
    /// it comes back as the same two lines when the properties are opened again.
    /// </summary>
    [Fact]
    public void PropertiesKeepATwoLineCommentAsTyped()
    {
      int experiment = Open(MakeExperimentFile("DataTestsComment"));
      int image = ChildID(experiment, "Series001");
      string comment = m_App.Run(delegate()
      {
        new Command_ShowDMObjectProperties() { ID = image }.Do();
        FormImageProperties form = null;
        foreach (Form open in Application.OpenForms)
          if (open is FormImageProperties)
            form = (FormImageProperties)open;
        form.UserComment = "first\nsecond";
        // Calls the form's private Close button handler through reflection, as a click would,
        // before the element's stored comment is read back.
        typeof(FormImageProperties).GetMethod("btnClose_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
        return DataManager.Instance.Factory.GetElement(image).Comment;
      });
      Assert.Equal("first\nsecond", comment);
      Close(experiment);
    }

    /// <summary> Each node of the properties view as one line: its text and its leaves' texts. </summary>
    private static void Lines(TreeNodeCollection Nodes, List<string> Output)
    {
      // Each node becomes one line: its own text, then the texts of those children that have no
      // children. The recursion then adds lines for the children, so leaves also get lines of
      // their own.
      foreach (TreeNode node in Nodes)
      {
        string line = node.Text;
        foreach (TreeNode child in node.Nodes)
          if (child.Nodes.Count == 0)
            line += " " + child.Text;
        Output.Add(line);
        Lines(node.Nodes, Output);
      }
    }
  }
}
