/*
 * Drives the data container through its managed wrappers: a client instance is created and logged
 * on, then experiments, collections, images, ROI sets and event lists are built, linked, filled
 * through raw memory pointers, saved, reloaded and deleted. Client is called at the start of every
 * test because the container is a single instance per process, and one test disposes it and
 * creates it again; the collection defined below keeps these tests from running in parallel with
 * other users of it. NewTree and Description build the shared two-channel 4 x 3 image, and Fill
 * and Read move its bytes. Tests delete what they create so that elements do not pile up under the
 * root.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml;
using RALVONODataContainer;
using TaldeVel;
using Xunit;

namespace LASAF.Tests
{
  /// <summary>
  /// The data container is one per process; every test class that uses it joins this collection so
  /// that none runs while another drops the container.
  /// </summary>
  [CollectionDefinition("DataContainer")]
  public class DataContainerCollection
  {
  }

  /// <summary>
  /// Joining the collection above means xUnit never runs these tests in parallel with other classes
  /// in the same collection.
  /// </summary>
  [Collection("DataContainer")]
  public class TaldeVelTests
  {
    /// <summary> An attachment holding one text, as the program's attachments hold their settings. </summary>
    private class NoteAttachment : DMAttachment
    {
      /// <summary>
      /// Stored as an XML attribute. The container finds an attachment by the pair Name and
      /// Application, as the HasAttachment calls below show.
      /// </summary>
      public string Text = "";

      public override string Name { get { return "Note"; } }

      public override string Application { get { return "LAS AF"; } }

      /// <summary>
      /// Builds the node in a document of its own. InitializeFromXML reads the same Text attribute
      /// back, so a round trip restores Text, and a missing attribute reads back as an empty
      /// string.
      /// </summary>
      public override XmlElement ToXML()
      {
        XmlDocument Document = new XmlDocument();
        XmlElement Node = Document.CreateElement("Note");
        Node.SetAttribute("Text", Text);
        return Node;
      }

      public override bool InitializeFromXML(XmlElement AttachmentNode)
      {
        Text = AttachmentNode.GetAttribute("Text");
        return true;
      }
    }

    private static DataContainerClient Client()
    {
      // Every test calls this, so CreateAndInitInstance is expected to return true even when an
      // instance already exists. Elements created after LogOn report the given application as
      // their owner, as GetOwnerApplicationName checks.
      Assert.True(DataContainerClient.CreateAndInitInstance());
      DataContainerClient.Instance().LogOn("tester", "LAS AF");
      return DataContainerClient.Instance();
    }

    /// <summary> An 8 bit image of Width x Height with Channels channels, interleaved per pixel. </summary>
    private static DMImageDescription Description(ulong Width, ulong Height, int Channels)
    {
      DMImageDescription Desc = new DMImageDescription();
      EDimIdentifier[] IDs = { EDimIdentifier.eDim_x, EDimIdentifier.eDim_y };
      // Strides are in bytes: x steps by Channels bytes and y by one row of Channels * Width. For
      // 4 x 3 with 2 channels that is 2 and 8, or 24 bytes in all.
      ulong[] Counts = { Width, Height }, Strides = { (ulong)Channels, (ulong)Channels * Width };
      for (int i = 0; i < 2; ++i)
      {
        DMDimensionDescription Dim = new DMDimensionDescription();
        Dim.DimID = IDs[i];
        Dim.NumberOfElements = Counts[i];
        // Length spans from the first element to the last at one micrometre per step, so 4
        // elements give 3e-6 m.
        Dim.Length = 1e-6 * (Counts[i] - 1);
        Dim.Unit = "m";
        Dim.MemoryIncrement = new DMMemoryIncrement(Strides[i], 0);
        Desc.AddDimDescription(Dim, true);
      }
      EChannelTag[] Tags = { EChannelTag.eChan_R, EChannelTag.eChan_G, EChannelTag.eChan_B };
      for (int c = 0; c < Channels; ++c)
      {
        DMChannelDescription Chan = new DMChannelDescription();
        Chan.ChannelTag = Tags[c];
        Chan.Resolution = 8;
        Chan.Max = 255;
        Chan.NameOfMeasuredQuantity = "Intensity";
        Chan.Unit = "";
        Chan.LUTName = Tags[c].ToString();
        // Channel c starts at byte c within each pixel, so the channels of a two-channel image
        // alternate byte by byte.
        Chan.MemoryOffset = new DMMemoryIncrement((ulong)c, 0);
        Desc.AddChannelDescription(Chan, true);
      }
      return Desc;
    }

    private static unsafe void Fill(DMImage Image, Func<int, byte> Value)
    {
      // Writes every byte of the image, with i as the byte offset; this helper passes true for
      // writing and Read passes false for reading. Dispose releases the access.
      MemoryAccess Access = Image.GetMemory(true);
      byte* p = (byte*)Access.GetMemoryPtr();
      for (int i = 0; i < (int)Access.GetSize(); ++i)
        p[i] = Value(i);
      Access.Dispose();
    }

    private static unsafe byte[] Read(IImage Image)
    {
      MemoryAccess Access = Image.GetMemory(false);
      byte[] Ret = new byte[Access.GetSize()];
      // The bytes are copied into a managed array before the access is released, so the result
      // stays usable afterwards.
      System.Runtime.InteropServices.Marshal.Copy((IntPtr)Access.GetMemoryPtr(), Ret, 0, Ret.Length);
      Access.Dispose();
      return Ret;
    }

    /// <summary> Experiment, collection and image below it, as an acquisition makes them. </summary>
    private static DMImage NewTree(out DMExperiment Experiment, out DMCollection Collection)
    {
      Experiment = DMExperiment.CreateNewExperiment("Experiment");
      // The KindOf collection accepts the image created below, and AddChild puts the collection
      // under the new experiment.
      Collection = DMCollection.CreateNewCollection("Series", DMObject.EDMObjectChildTypeTest.KindOf);
      Experiment.AddChild(Collection);
      // A second description is built only for its RequiredMemorySize, which is 24 bytes for 4 x 3
      // x 2. The last argument makes the collection the image's parent.
      return DMImage.CreateNewImage("Image", "two channels", Description(4, 3, 2), Description(4, 3, 2).RequiredMemorySize, Collection.ElementID);
    }

    [Fact]
    public void ExperimentCollectionAndImageFormATreeOfTheirOwnClasses()
    {
      DMObjectFactory Factory = Client().GetFactory();
      DMExperiment Experiment;
      DMCollection Collection;
      DMImage Image = NewTree(out Experiment, out Collection);

      // Element 1 is the root; the new experiment appears among its children without any explicit
      // AddChild.
      DMObject Root = Factory.GetElement(1);
      Assert.Contains(Experiment.ElementID, IDs(Root.GetChildren()));
      Assert.IsType<DMCollection>(Factory.GetElement(Collection.ElementID));
      DMImage Found = Assert.IsType<DMImage>(Factory.GetElement(Image.ElementID));
      Assert.Equal(Collection.ElementID, Found.GetParentElement().ElementID);
      Assert.Equal(Experiment.ElementID, DMExperiment.GetParentExperiment(Found).ElementID);
      // FrameRectangle is the x by y extent of the description, 4 by 3.
      Assert.Equal(new Rectangle(0, 0, 4, 3), Found.FrameRectangle);
      Assert.Equal(2, Found.GetImageDescription().NumberOfChannels);
      Assert.Equal("LAS AF", Found.GetOwnerApplicationName());
      // GetChildrenInfo gives summary entries, whose name and memory size must match the image
      // itself.
      DMObjectChildInfo Info = (DMObjectChildInfo)Collection.GetChildrenInfo()[0];
      Assert.Equal("Image", Info.Name);
      Assert.Equal(Found.GetMemorySize(), Info.MemorySize);
      Experiment.Delete();
    }

    [Fact]
    public unsafe void PixelsWrittenThroughMemoryAccessAreReadBackPerChannel()
    {
      Client();
      DMExperiment Experiment;
      DMCollection Collection;
      DMImage Image = NewTree(out Experiment, out Collection);
      // Because of the interleaving, even bytes are channel 0 and odd bytes channel 1: byte 0 is
      // 10, byte 1 is 200, byte 2 is 11 and byte 3 is 199.
      Fill(Image, i => (byte)(i % 2 == 0 ? 10 + i / 2 : 200 - i / 2));

      // Channel 1 alone, as a sub image from its offset.
      DMImageDescription Desc = Image.GetImageDescription();
      // The sub image keeps the dimensions and strides but holds only a clone of channel 1, with
      // its offset set to 0, because the sub image itself starts at channel 1's offset of 1 byte.
      DMImageDescription One = (DMImageDescription)Desc.Clone();
      One.RemoveAllChannelDescriptions();
      DMChannelDescription Green = (DMChannelDescription)Desc.GetChannelDescription(1).Clone();
      Green.MemoryOffset.BytesInc = 0;
      One.AddChannelDescription(Green, true);
      SubImage Sub = Image.GetSubImage(Desc.GetChannelDescription(1).MemoryOffset.BytesInc, One);
      MemoryAccess Access = Sub.GetMemory(false);
      byte* p = (byte*)Access.GetMemoryPtr();
      // p[0] is byte 1 of the parent, 200, and one x step of 2 bytes further on is byte 3, 199.
      // The parent still reads 10 at byte 0.
      Assert.Equal(200, p[0]);
      Assert.Equal(199, p[Desc.GetDimDescription(0).MemoryIncrement.BytesInc]);
      Access.Dispose();
      Assert.Equal(10, Read(Image)[0]);
      Assert.Same(Image, Sub.Parent);
      Experiment.Delete();
    }

    [Fact]
    public void XmlAttachmentIsStoredAndReadBackByNameAndApplication()
    {
      Client();
      DMExperiment Experiment = DMExperiment.CreateNewExperiment("Attachments");
      NoteAttachment Note = new NoteAttachment();
      Note.Text = "objective 63x";
      // The second argument decides overwriting: with true the note is stored, and with false an
      // existing Note for the same application is kept and the call returns false.
      Assert.True(Experiment.SetAttachment(Note, true));

      NoteAttachment Back = new NoteAttachment();
      Assert.True(Experiment.HasAttachment("Note", "LAS AF"));
      Assert.True(Experiment.GetAttachment(Back));
      Assert.Equal("objective 63x", Back.Text);

      Note.Text = "objective 20x";
      Assert.False(Experiment.SetAttachment(Note, false));
      Assert.True(Experiment.GetAttachment(Back));
      Assert.Equal("objective 63x", Back.Text);
      // The application is part of the key, so the same name under another application is not
      // found.
      Assert.False(Experiment.HasAttachment("Note", "Other"));
      Assert.True(Experiment.RemoveAttachment("Note", "LAS AF"));
      Assert.False(Experiment.GetAttachment(Back));
      Experiment.Delete();
    }

    [Fact]
    public void SavedExperimentLoadsIntoAFreshContainerEqual()
    {
      DMExperiment Experiment;
      DMCollection Collection;
      Client();
      DMImage Image = NewTree(out Experiment, out Collection);
      Fill(Image, i => (byte)(3 * i + 1));
      NoteAttachment Note = new NoteAttachment();
      Note.Text = "saved";
      Image.SetAttachment(Note, true);
      DateTime Stamp = new DateTime(2020, 5, 4, 3, 2, 1);
      // One timestamp for the image's single frame; after reloading, it must come back equal.
      Image.SetTimeStampList(new ArrayList { Stamp });
      byte[] Pixels = Read(Image);
      DMImageDescription Desc = Image.GetImageDescription();
      string File = Path.Combine(Path.GetTempPath(), "taldevel-" + Guid.NewGuid().ToString("N") + ".lif");
      List<int> Progress = new List<int>();
      // The estimate must cover at least the pixel memory, which is 24 bytes here.
      Assert.True(DataContainerClient.Instance().EstimateSaveElementSize(Experiment.ElementID) >= Image.GetMemorySize());
      try
      {
        // The callback records a running element number; the test expects three calls, numbered 1
        // to 3, for the three-level tree of experiment, collection and image.
        Assert.True(DataContainerClient.Instance().SaveElement(Experiment.ElementID, File, (n, nr, count, pct) => Progress.Add(nr)));
        Assert.Equal(new List<int> { 1, 2, 3 }, Progress);
        Assert.True(Experiment.GetIsSavedFlag());
        Assert.Equal(File, Experiment.Path);

        // Disposing the client drops the whole container. Client then creates a new one whose root
        // has no children, so everything found afterwards must come from the file.
        DataContainerClient.Instance().Dispose();
        DataContainerClient Fresh = Client();
        Assert.Equal(0, Fresh.GetFactory().GetElement(1).GetNumberOfChildren());
        int Loaded = 0;
        // LoadElement puts the file's experiment under element 1 and returns its new ID in Loaded.
        Assert.True(Fresh.LoadElement(1, File, null, ref Loaded));

        DMExperiment LoadedExperiment = Assert.IsType<DMExperiment>(Fresh.GetFactory().GetElement(Loaded));
        Assert.Equal("Experiment", LoadedExperiment.Name);
        // A freshly loaded tree counts as unchanged, and its names, comment, description, pixel
        // bytes, attachment and timestamp must all match what was saved.
        Assert.False(LoadedExperiment.GetChangeFlagRecursive());
        DMCollection LoadedCollection = Assert.IsType<DMCollection>(LoadedExperiment.GetChild(0));
        Assert.Equal("Series", LoadedCollection.Name);
        DMImage LoadedImage = Assert.IsType<DMImage>(LoadedCollection.GetChild(0));
        Assert.Equal("two channels", LoadedImage.Comment);
        Assert.True(LoadedImage.GetImageDescription().Equals(Desc));
        Assert.Equal(Pixels, Read(LoadedImage));
        NoteAttachment Back = new NoteAttachment();
        Assert.True(LoadedImage.GetAttachment(Back));
        Assert.Equal("saved", Back.Text);
        Assert.Equal(Stamp, (DateTime)LoadedImage.GetTimeStampList()[0]);
        LoadedExperiment.Delete();
      }
      finally
      {
        // The file is deleted even when an assert fails; the loaded experiment is deleted only
        // when the test reaches its end.
        System.IO.File.Delete(File);
      }
    }

    [Fact]
    public void MovedElementChangesParentAndDeletedElementsAreGone()
    {
      DataContainerClient Container = Client();
      DMExperiment Experiment;
      DMCollection Collection;
      DMImage Image = NewTree(out Experiment, out Collection);
      DMCollection Other = DMCollection.CreateNewCollection("Other", DMObject.EDMObjectChildTypeTest.KindOf);
      Experiment.AddChild(Other);

      // Moving the image to another collection takes it out of its old one. Moving it to ID 0
      // leaves it with no parent, after which it is deleted on its own.
      Assert.True(Container.MoveElement(Image.ElementID, Other.ElementID));
      Assert.Equal(0, Collection.NumberOfChildren);
      Assert.Equal(Other.ElementID, Image.GetParentElement().ElementID);
      Assert.True(Container.MoveElement(Image.ElementID, 0));
      Assert.Null(Image.GetParentElement());
      Image.Delete();

      int CollectionID = Collection.ElementID;
      // Deleting the experiment removes its children too, so the collection's ID no longer
      // resolves. GetElement throws DMException for such IDs instead of returning null.
      Experiment.Delete();
      Assert.Throws<DMException>(() => Container.GetFactory().GetElement(CollectionID));
      Assert.Throws<DMException>(() => Container.GetFactory().GetElement(Image.ElementID));
    }

    [Fact]
    public void UnknownElementIDThrowsDMExceptionWithTheContainersText()
    {
      // No element has this ID. The exception carries the container's error code, and its Message
      // is the same text as GetDescription.
      DMException e = Assert.Throws<DMException>(() => Client().GetFactory().GetElement(987654));
      Assert.Equal(DCError.DC_ERR_UNKNOWN_ELEMENT, e.ErrorCode);
      Assert.Equal("The element does not exist.", e.GetDescription());
      Assert.Equal(e.GetDescription(), e.Message);
    }

    [Fact]
    public void ChangesAreReportedToTheCallbackWithTheElementIDs()
    {
      DataContainerClient Container = Client();
      DMExperiment Experiment = DMExperiment.CreateNewExperiment("Callback");
      List<Hashtable> Reports = new List<Hashtable>();
      // The callback receives a Hashtable of changed element IDs. It is reset in finally so that
      // later changes do not add to this list.
      Container.SetChangeCallback(Table => Reports.Add(Table));
      try
      {
        Experiment.Name = "Renamed";
        DMCollection Collection = DMCollection.CreateNewCollection("C", DMObject.EDMObjectChildTypeTest.eDMCTTAcceptAll);
        Experiment.AddChild(Collection);
      }
      finally
      {
        Container.SetChangeCallback(null);
      }
      // The test expects one report for each step, the rename, the creation of the collection and
      // the AddChild, and expects the first and third reports to name the experiment.
      Assert.Equal(3, Reports.Count);
      Assert.True(Reports[0].Contains(Experiment.ElementID));
      Assert.True(Reports[2].Contains(Experiment.ElementID));
      Experiment.Delete();
    }

    [Fact]
    public void TempDirectoryDiskSpaceAndSocketPortComeFromThisMachine()
    {
      DataContainerClient Container = Client();
      string Old = Container.GetTempDirPath();
      // A new GUID path does not exist, so SetTempDirPath refuses it and keeps the old path; the
      // existing temp directory is accepted.
      Assert.False(Container.SetTempDirPath(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))));
      Assert.Equal(Old, Container.GetTempDirPath());
      Assert.True(Container.SetTempDirPath(Path.GetTempPath()));
      Assert.Equal(Path.GetTempPath(), Container.GetTempDirPath());
      Assert.True(Container.GetFreeDiskSpace() > 0);
      using (System.Net.Sockets.TcpClient Socket = new System.Net.Sockets.TcpClient())
      {
        // The container listens on the loopback address at GetSocketPort, so a plain TCP
        // connection there succeeds.
        Socket.Connect(System.Net.IPAddress.Loopback, Container.GetSocketPort());
        Assert.True(Socket.Connected);
      }
    }

    [Fact]
    public void AddChildFollowsTheChildTypeTestAndRefusesCyclesAndTheRoot()
    {
      DMObjectFactory Factory = Client().GetFactory();
      DMExperiment Experiment = DMExperiment.CreateNewExperiment("Rules");
      DMCollection Outer = DMCollection.CreateNewCollection("Outer", DMObject.EDMObjectChildTypeTest.KindOf);
      DMCollection Inner = DMCollection.CreateNewCollection("Inner", DMObject.EDMObjectChildTypeTest.KindOf);
      DMCollection Closed = DMCollection.CreateNewCollection("Closed", DMObject.EDMObjectChildTypeTest.eDMCTTNoChildren);
      Experiment.AddChild(Outer);
      Outer.AddChild(Inner);

      DMExperiment Another = DMExperiment.CreateNewExperiment("Another");
      // Each refusal throws with its own code: a KindOf collection refuses an experiment, adding
      // an ancestor such as Experiment or Outer under Inner makes a cycle, a NoChildren collection
      // refuses everything, and the root can neither be added as a child nor deleted.
      Assert.Equal(DCError.DC_ERR_CHILD_REFUSED, Assert.Throws<DMException>(() => Inner.AddChild(Another)).ErrorCode);
      Assert.Equal(DCError.DC_ERR_CYCLE, Assert.Throws<DMException>(() => Inner.AddChild(Experiment)).ErrorCode);
      Assert.Equal(DCError.DC_ERR_CHILD_REFUSED, Assert.Throws<DMException>(() => Closed.AddChild(Inner)).ErrorCode);
      Assert.Equal(DCError.DC_ERR_CYCLE, Assert.Throws<DMException>(() => Inner.AddChild(Outer)).ErrorCode);
      Assert.Equal(DCError.DC_ERR_ROOT, Assert.Throws<DMException>(() => Inner.AddChild(Factory.GetElement(1))).ErrorCode);
      Assert.Equal(DCError.DC_ERR_ROOT, Assert.Throws<DMException>(() => Factory.GetElement(1).Delete()).ErrorCode);
      // The refused calls leave the tree unchanged, so Inner is still under Outer.
      Assert.Equal(Outer.ElementID, Inner.GetParentElement().ElementID);
      Closed.Delete();
      Another.Delete();
      Experiment.Delete();
    }

    [Fact]
    public void ROISetWithItsROIsGoesThroughXmlAndBadXmlIsRefused()
    {
      DataContainerClient Container = Client();
      DMROISetDescription Desc = new DMROISetDescription();
      Desc.PossibleChildROITypes = EROIType.eROIAllAreaTypes;
      Desc.PossibleROIActions = EROIAction.E_ROIACTION_FLIP_HORIZ | EROIAction.E_ROIACTION_FLIP_VERT;
      Desc.PossibleROITransforms = EROITransformationType.E_ROITRANS_ANY_ALL;
      Desc.ROISetType = EROISetType.E_ROISETTYPE_CHANNEL;
      DMROISet Set = DMROISet.CreateNewROISet("Save", Desc);
      DMROISingleDescription Single = new DMROISingleDescription();
      Single.Color = 0xFF00FF00;
      Single.ROIType = EROIType.eROIPolygon;
      Single.Vertices = new[] { new System.Drawing.PointF(0.5f, -1.25f), new System.Drawing.PointF(3e-6f, 2f) };
      // Reset gives a known starting point before the rotation and translation are set; the whole
      // transformation must compare equal after the XML round trip.
      Single.Transformation.Reset();
      Single.Transformation.Rotation = 30f;
      Single.Transformation.Translation = new System.Drawing.PointF(7f, 0.1f);
      Set.AddChild(DMROISingle.CreateNewROISingle("ROI1", Single));
      // A ROI set takes only ROIs, so adding a collection throws.
      Assert.Throws<DMException>(() => Set.AddChild(DMCollection.CreateNewCollection("No ROI", DMObject.EDMObjectChildTypeTest.KindOf)));

      int NewID = 0;
      // Saving to XML and loading back creates a new element with a new ID instead of replacing
      // the set. Vertices, including the small and negative floats, must come back exactly.
      Assert.True(Container.LoadElementFromXML(Container.SaveElementToXML(Set.ElementID), ref NewID));
      DMROISet Copy = Assert.IsType<DMROISet>(Container.GetFactory().GetElement(NewID));
      Assert.NotEqual(Set.ElementID, NewID);
      Assert.Equal(Desc.PossibleChildROITypes, Copy.ROISetDescription.PossibleChildROITypes);
      Assert.Equal(Desc.PossibleROIActions, Copy.ROISetDescription.PossibleROIActions);
      Assert.Equal(Desc.ROISetType, Copy.ROISetDescription.ROISetType);
      DMROISingle ROI = Assert.IsType<DMROISingle>(Copy.GetChild(0));
      Assert.Equal("ROI1", ROI.Name);
      Assert.Equal(0xFF00FF00, ROI.ROISingleDescription.Color);
      Assert.Equal(EROIType.eROIPolygon, ROI.ROISingleDescription.ROIType);
      Assert.Equal(Single.Vertices, ROI.ROISingleDescription.Vertices);
      Assert.Equal(Single.Transformation, ROI.ROISingleDescription.Transformation);

      int Unchanged = -1;
      // Both documents are refused, and the ref argument keeps its -1 in both cases.
      Assert.False(Container.LoadElementFromXML("<Other/>", ref Unchanged));
      Assert.False(Container.LoadElementFromXML("<DCFile><DCElement Type=\"ROISet\"><Memory Size=\"1\">AAAA</Memory></DCElement></DCFile>", ref Unchanged));
      Assert.Equal(-1, Unchanged);
      Set.Delete();
      Copy.Delete();
    }

    [Fact]
    public void TimeStampListsFollowTheFrameDimensions()
    {
      Client();
      DMImageDescription Desc = Description(2, 2, 1);
      EDimIdentifier[] IDs = { EDimIdentifier.DimZ, EDimIdentifier.DimT };
      // Stride starts at 4 bytes, the size of one 2 x 2 frame of one channel. z then steps 4 and t
      // steps 8, giving 2 x 3 = 6 frames and 24 bytes.
      ulong Stride = 4;
      foreach (EDimIdentifier ID in IDs)
      {
        DMDimensionDescription Dim = new DMDimensionDescription();
        Dim.DimID = ID;
        Dim.NumberOfElements = (ID == EDimIdentifier.DimZ) ? 2UL : 3UL;
        Dim.Unit = "";
        Dim.MemoryIncrement = new DMMemoryIncrement(Stride, 0);
        Stride *= Dim.NumberOfElements;
        Desc.AddDimDescription(Dim, true);
      }
      DMImage Image = DMImage.CreateNewImage("Stack", "", Desc);
      DateTime Start = new DateTime(2021, 1, 1);
      ArrayList Stamps = new ArrayList();
      // One stamp per frame in memory order, one second apart, so the frame index is z + 2 * t.
      for (int Frame = 0; Frame < 6; ++Frame)
        Stamps.Add(Start.AddSeconds(Frame));
      Image.SetTimeStampList(Stamps);

      Hashtable AtZ1 = new Hashtable();
      AtZ1.Add(EDimIdentifier.DimZ, 1);
      // Fixing z at 1 and walking along time picks frames 1, 3 and 5.
      ArrayList AlongT = Image.GetTimeStampList(0, AtZ1, EDimIdentifier.DimTime);
      Assert.Equal(new object[] { Start.AddSeconds(1), Start.AddSeconds(3), Start.AddSeconds(5) }, AlongT.ToArray());
      // With no fixed dimensions and DimensionNone, the full list of 6 stamps comes back.
      Assert.Equal(6, Image.GetTimeStampList(0, new Hashtable(), EDimIdentifier.DimensionNone).Count);
      // For t at 1, the reduced list gives frames 2 and 3, the two z planes of that time point.
      Assert.Equal(new object[] { Start.AddSeconds(2), Start.AddSeconds(3) }, Image.GetReducedTimeStampList(0, EDimIdentifier.DimT, 1).ToArray());
      Image.Delete();
    }

    [Fact]
    public void MemoryRangesAreCheckedAndLockedImagesCannotBeDeleted()
    {
      Client();
      DMImage Image = DMImage.CreateNewImage("Locked", "", Description(4, 4, 1));
      // 4 x 4 pixels of one 8 bit channel take 16 bytes. A range from offset 8 of size 9 would end
      // at 17 and is refused, while 8 + 8 ends exactly at 16 and is allowed.
      Assert.Equal(16UL, Image.GetMemorySize());
      Assert.Equal(DCError.DC_ERR_OUT_OF_RANGE, Assert.Throws<DMException>(() => Image.GetMemory(8, 9, false)).ErrorCode);
      Image.GetMemory(8, 8, false).Dispose();

      // Delete throws DC_ERR_LOCKED while the lock is held; disposing the lock is what lets the
      // delete below succeed.
      MemoryLock Lock = Image.LockMemory(false);
      Assert.Equal(DCError.DC_ERR_LOCKED, Assert.Throws<DMException>(() => Image.Delete()).ErrorCode);
      Lock.Dispose();
      Image.Delete();
    }

    [Fact]
    public void ChangeFlagsFollowChangesAndResets()
    {
      Client();
      DMExperiment Experiment = DMExperiment.CreateNewExperiment("Flags");
      DMCollection Collection = DMCollection.CreateNewCollection("C", DMObject.EDMObjectChildTypeTest.KindOf);
      Experiment.AddChild(Collection);
      Experiment.ResetChangeFlagRecursive();
      Assert.False(Experiment.GetChangeFlagRecursive());
      Collection.Comment = "changed";
      Assert.True(Experiment.GetChangeFlagRecursive());
      Assert.False(Experiment.GetIsSavedFlag());

      DMObject Copy = Experiment.Clone(true);
      Assert.Null(Copy.GetParentElement());
      Assert.Equal("changed", Copy.GetChild(0).Comment);
      Copy.Delete();
      Experiment.Delete();
    }

    [Fact]
    public void BitmapImageKeepsThePixelsInBitmapLayout()
    {
      Client();
      // A 3 x 2 bitmap at 3 bytes per pixel has 9 bytes per row, padded to 12, so the image memory
      // is 24 bytes.
      Bitmap Picture = new Bitmap(3, 2, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
      Picture.SetPixel(0, 0, Color.FromArgb(255, 10, 20, 30));
      Picture.SetPixel(2, 1, Color.FromArgb(255, 200, 100, 50));
      DMImage Image = DMImage.CreateNewImage("Snapshot", "", Picture);
      Assert.True(Image.GetImageDescription().IsRGBImage());

      // Rows lie in memory as a 24 bit bitmap keeps them, padded to 4 bytes.
      byte[] Memory = Read(Image);
      byte[] Rows = new byte[18];
      // Padding bytes 9 to 11 and 21 to 23 are left out before the comparison with the bitmap's
      // own pixel bytes.
      Array.Copy(Memory, 0, Rows, 0, 9);
      Array.Copy(Memory, 12, Rows, 9, 9);
      Assert.Equal(24, Memory.Length);
      Assert.Equal(Pixels(Picture), Rows);
      Image.Delete();
    }

    /// <summary> The blue, green and red bytes of each pixel, row by row. </summary>
    private static byte[] Pixels(Bitmap Picture)
    {
      // Copies Width * 3 bytes from each row start at Scan0 + y * Stride and skips the row
      // padding, so 3 x 2 gives 18 bytes.
      Rectangle All = new Rectangle(0, 0, Picture.Width, Picture.Height);
      System.Drawing.Imaging.BitmapData Data = Picture.LockBits(All, System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
      byte[] Ret = new byte[Picture.Width * 3 * Picture.Height];
      for (int y = 0; y < Picture.Height; ++y)
        System.Runtime.InteropServices.Marshal.Copy(Data.Scan0 + y * Data.Stride, Ret, y * Picture.Width * 3, Picture.Width * 3);
      Picture.UnlockBits(Data);
      return Ret;
    }

    [Fact]
    public unsafe void GISTEventsAreFilteredMergedAndDrawn()
    {
      Client();
      DMExperiment Experiment;
      DMCollection Collection;
      DMImage Source = NewTree(out Experiment, out Collection);
      DMGISTEventList List = DMGISTEventList.CreateNewGISTEventList(Source.ElementID);
      // The list's name is the source image's name followed by _Events.
      Assert.Equal("Image_Events", List.Name);

      // The detection server writes events (frame, x, y, intensity) into the list's memory.
      double[] Events = { 0, 1.0, 1.0, 100, 1, 1.1, 1.0, 50, 5, 3.0, 2.0, 10 };
      CDCObject* pList;
      CDCMemoryAccess* pAccess;
      // The list's memory is filled through the unmanaged client object directly, and each call
      // returns 0 on success. The access is released before the event count is stored as a key and
      // value string.
      Assert.Equal(0, DCClient.GetElement(List.ElementID, &pList));
      Assert.Equal(0, pList->AllocateMemory((ulong)Events.Length * 8));
      Assert.Equal(0, pList->GetMemoryAccess(0, (ulong)Events.Length * 8, true, &pAccess));
      System.Runtime.InteropServices.Marshal.Copy(Events, 0, (IntPtr)pAccess->GetMemoryPtr(), Events.Length);
      CDCMemoryAccess.Release(pAccess);
      fixed (char* pKey = "NumberOfEvents", pValue = "3")
        Assert.Equal(0, pList->SetValue(pKey, pValue));

      // For frame 0 the analysis returns the x and y of the single event there, 1.0 and 1.0.
      Assert.Equal(new List<double> { 1.0, 1.0 }, List.GetAnalyseGISTEvents(0));
      // The filtered list holds one event at the mean of the two close events: (1.0 + 1.1) / 2 =
      // 1.05 in x and 1.0 in y.
      DMGISTEventList Merged = DMGISTEventList.CreateNewFilteredGISTEventListFromGISTEventList("Merged", List,
        new ArrayList { 0.0, 10.0 }, new ArrayList { 20.0, 1000.0 }, 0.5, 10, 0, true, false);
      Assert.Equal(1UL, Merged.GetGISTEventListDescription().NumberOfEvents);
      List<double> Place = Merged.GetAnalyseGISTEvents(0);
      Assert.Equal(2, Place.Count);
      Assert.Equal(1.05, Place[0], 10);
      Assert.Equal(1.0, Place[1], 10);

      Assert.True(Merged.isMergeable(List));
      // Merge appends the three events of List to the one already there, giving 4.
      Merged.Merge(List);
      Assert.Equal(4UL, Merged.GetGISTEventListDescription().NumberOfEvents);

      // Half the pixel size doubles the resolution, so the 4 x 3 source becomes an 8 x 6 drawing,
      // named after the list with _HighRes appended.
      DMImageDescription HighRes = List.CalculateHightresImageDesc(List.GetGISTEventListDescription().PixelSize / 2);
      DMImage Drawn = DMImage.CreateNewImage(List.GetNewHighresImageName(), "", HighRes, HighRes.RequiredMemorySize, Collection.ElementID);
      Assert.Equal(new Rectangle(0, 0, 8, 6), Drawn.FrameRectangle);
      Assert.Equal("Image_Events_HighRes", Drawn.Name);
      Assert.True(List.DrawHighresImage(Drawn, 0, ulong.MaxValue, EDrawMode.DM_HISTOGRAM_MODE));
      // Drawn pixels are 16 bit counts at byte offset (y * 8 + x) * 2. The two events near (1,1)
      // both land in pixel (2,2) with a count of 2, and the event at (3,2) lands in pixel (6,4).
      byte[] Pixels = Read(Drawn);
      Assert.Equal(2, BitConverter.ToUInt16(Pixels, (2 * 8 + 2) * 2));
      Assert.Equal(1, BitConverter.ToUInt16(Pixels, (4 * 8 + 6) * 2));
      // The source image is refused as a drawing target; the call returns false rather than
      // throwing.
      Assert.False(List.DrawHighresImage(Source, 0, ulong.MaxValue, EDrawMode.DM_HISTOGRAM_MODE));
      Merged.Delete();
      Experiment.Delete();
    }

    /// <summary>
    /// Collects the ElementID of each element so that Assert.Contains can look for one ID.
    /// </summary>
    private static List<int> IDs(ArrayList Elements)
    {
      List<int> Ret = new List<int>();
      foreach (DMObject Element in Elements)
        Ret.Add(Element.ElementID);
      return Ret;
    }
  }
}
