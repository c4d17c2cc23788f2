/*
 * Tests the image export filters (TIFF, JPEG, AVI, QuickTime, DICOM) and the crop, resize and
 * contour plot tools on small synthetic series whose grey values follow a known formula. Series
 * and Measurement build images in the data container below a fresh experiment and collection, and
 * each test runs a filter or tool on them. The results are read back by decoding bitmaps or by
 * walking the raw bytes of RIFF chunks, QuickTime atoms and DICOM elements, then compared with
 * Value. The constructor must run first in every test: it sets up the data container, logs on,
 * initialises the experiment manager, creates the shared progress entry once and makes a unique
 * temporary root. Dispose removes that root again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using CommonDataStructures;
using ImageConversion;
using SoftwarePatterns;
using TaldeVel;
using Xunit;

namespace LASAF.Tests
{
  /// <summary>
  /// Tests in the same xUnit collection are not run in parallel with each other, so they take turns
  /// on the one data container instance.
  /// </summary>
  [Collection("DataContainer")]
  public class ImageConversionTests : IDisposable
  {
    /// <summary>
    /// Static because xUnit builds a new instance for each test; the constructor creates the entry
    /// only for the first one, and later tests reuse it.
    /// </summary>
    private static ITSubjectEntry<double> s_Progress;
    /// <summary>
    /// The GUID gives each test instance its own folder, so the file counts and names that tests
    /// assert cannot include files from other tests.
    /// </summary>
    private readonly string m_Root = Path.Combine(Path.GetTempPath(), "ImageConversionTests-" + Guid.NewGuid().ToString("N"));

    public ImageConversionTests()
    {
      // The tests cannot run without a data container, so a failed initialisation fails the test
      // here rather than later in a filter.
      Assert.True(DataContainerClient.CreateAndInitInstance());
      DataContainerClient.Instance().LogOn("tester", "LAS AF");
      ExperimentManager.Init();
      if (s_Progress == null)
        s_Progress = SubjectManager.CreateSubject("ImageConversionTests").CreateEntry<double>("Progress", 0.0);
      Directory.CreateDirectory(m_Root);
    }

    public void Dispose()
    {
      // The recursive delete removes everything the filters wrote, including subfolders such as
      // "out", "raw" or "folders".
      Directory.Delete(m_Root, true);
    }

    /// <summary> Grey value of pixel (x, y) in frame f of channel c in the test series. </summary>
    private static byte Value(int x, int y, int f, int c)
    {
      // Each frame adds 40, each row 10, each column 1 and channel 1 adds 100. For example,
      // Value(2, 1, 2, 0) = 80 + 10 + 2 = 92. In the default unchecked context the cast wraps:
      // frame 18 gives 720, stored as 208.
      return (byte)(40 * f + 10 * y + x + 100 * c);
    }

    /// <summary>
    /// An 8 bit series of Width x Height, Counts[i] elements in the dimensions IDs[i] above X and Y,
    /// channels interleaved per pixel, made below Parent as an acquisition makes it.
    /// </summary>
    private static unsafe DMImage Series(string Name, int Width, int Height, int Channels, DMObject Parent, EDimIdentifier[] IDs, int[] Counts)
    {
      DMImageDescription Desc = new DMImageDescription();
      List<EDimIdentifier> AllIDs = new List<EDimIdentifier> { EDimIdentifier.eDim_x, EDimIdentifier.eDim_y };
      List<int> AllCounts = new List<int> { Width, Height };
      AllIDs.AddRange(IDs);
      AllCounts.AddRange(Counts);
      // The stride starts at the channel count because the channels of a pixel lie next to each
      // other. For 6 x 4 pixels and 2 channels, x steps 2 bytes, y 12 and z 48.
      ulong Stride = (ulong)Channels;
      for (int i = 0; i < AllIDs.Count; ++i)
      {
        DMDimensionDescription Dim = new DMDimensionDescription();
        Dim.DimID = AllIDs[i];
        Dim.NumberOfElements = (ulong)AllCounts[i];
        // The spacing is 1 µm per element, so 6 elements span 5e-6. The crop tests compare against
        // this spacing.
        Dim.Length = 1e-6 * (AllCounts[i] - 1);
        // Only x and y are in metres; every extra dimension, z included, is given in seconds.
        Dim.Unit = i < 2 ? "m" : "s";
        Dim.MemoryIncrement = new DMMemoryIncrement(Stride, 0);
        Desc.AddDimDescription(Dim, true);
        Stride *= (ulong)AllCounts[i];
      }
      for (int c = 0; c < Channels; ++c)
      {
        DMChannelDescription Chan = new DMChannelDescription();
        Chan.ChannelTag = EChannelTag.eChan_void;
        Chan.Resolution = 8;
        Chan.Max = 255;
        Chan.NameOfMeasuredQuantity = "Intensity";
        Chan.Unit = "";
        Chan.LUTName = "";
        // Channel c is the c-th byte of each pixel, matching the stride that starts at Channels.
        Chan.MemoryOffset = new DMMemoryIncrement((ulong)c, 0);
        Desc.AddChannelDescription(Chan, true);
      }
      DMImage Image = DMImage.CreateNewImage(Name, "", Desc, Desc.RequiredMemorySize, Parent.ElementID);
      MemoryAccess Access = Image.GetMemory(true);
      byte* p = (byte*)Access.GetMemoryPtr();
      // Every position in the extra dimensions is one frame. Counts { 11, 2 } gives 22 frames.
      int Frames = Counts.Aggregate(1, (a, b) => a * b);
      for (int f = 0; f < Frames; ++f)
        for (int y = 0; y < Height; ++y)
          for (int x = 0; x < Width; ++x)
            for (int c = 0; c < Channels; ++c)
              p[((f * Height + y) * Width + x) * Channels + c] = Value(x, y, f, c);
      Access.Dispose();
      return Image;
    }

    private static DMImage ZStack(string Name, int Width, int Height, int Frames, int Channels, DMObject Parent)
    {
      // z is the only dimension above X and Y, with Frames elements.
      return Series(Name, Width, Height, Channels, Parent, new[] { EDimIdentifier.eDim_z }, new[] { Frames });
    }

    private static DMCollection NewCollection(string Name)
    {
      // Each collection gets its own new experiment, so images from different tests never share a
      // parent.
      DMExperiment Experiment = DMExperiment.CreateNewExperiment("Experiment");
      DMCollection Collection = DMCollection.CreateNewCollection(Name, DMObject.EDMObjectChildTypeTest.KindOf);
      Experiment.AddChild(Collection);
      return Collection;
    }

    /// <summary>
    /// Files below the root ending in Extension, as names relative to the root with "\" between
    /// folders, as the exporters write them.
    /// </summary>
    private string[] Files(string Extension)
    {
      // Cutting off the root and its separator gives relative names. Replacing "/" makes them
      // match the expected names on any platform. Ordinal sorting fixes the order the tests index
      // into, e.g. "Series_Frame_0_Z0.jpg" before "Series_Frame_Z0.jpg" because '0' sorts before
      // 'Z'.
      return Directory.GetFiles(m_Root, "*" + Extension, SearchOption.AllDirectories)
        .Select(f => f.Substring(m_Root.Length + 1).Replace('/', '\\')).OrderBy(f => f, StringComparer.Ordinal).ToArray();
    }

    /// <summary> Reads a picture of a name that Files gave (through a managed file, so the name maps). </summary>
    private Bitmap Picture(string Name)
    {
      // Decoding from an in-memory copy leaves no handle on the file, so Dispose can delete the
      // folder while a bitmap is still alive.
      return new Bitmap(new MemoryStream(File.ReadAllBytes(Path.Combine(m_Root, Name))));
    }

    private static int Grey(Bitmap Bmp, int x, int y)
    {
      Color c = Bmp.GetPixel(x, y);
      // Both checks demand a grey pixel (R = G = B), so R alone stands for the value.
      Assert.Equal(c.R, c.G);
      Assert.Equal(c.G, c.B);
      return c.R;
    }

    #region AVI reading

    /// <summary> The parts of an AVI file a player reads: frame size and count, the frames, the index. </summary>
    private class AviFile
    {
      /// <summary>
      /// Width, Height and TotalFrames come from the main header, StreamLength from the stream
      /// header, and IndexEntries is the number of 16-byte entries in the index chunk.
      /// </summary>
      public int Width, Height, TotalFrames, StreamLength, IndexEntries;
      public List<byte[]> Frames = new List<byte[]>();

      public AviFile(string FileName)
      {
        using (BinaryReader r = new BinaryReader(File.OpenRead(FileName)))
        {
          Assert.Equal("RIFF", Code(r));
          // The RIFF size counts every byte after the "RIFF" code and the size field itself, hence
          // file length minus 8.
          Assert.Equal(r.BaseStream.Length - 8, r.ReadUInt32());
          Assert.Equal("AVI ", Code(r));
          // Top-level chunks are read up to the end of the file; LIST chunks recurse with their
          // own end.
          Read(r, r.BaseStream.Length);
        }
      }

      private static string Code(BinaryReader r)
      {
        return Encoding.ASCII.GetString(r.ReadBytes(4));
      }

      private void Read(BinaryReader r, long End)
      {
        while (r.BaseStream.Position < End)
        {
          string Id = Code(r);
          uint Size = r.ReadUInt32();
          // Chunk data is padded to an even length, so an odd Size skips one extra byte. A size of
          // 5 moves on by 6.
          long Next = r.BaseStream.Position + Size + (Size & 1);
          if (Id == "LIST")
          {
            Code(r);
            // The LIST size includes the four-byte list type just read, so its children end 4
            // bytes earlier than position + Size.
            Read(r, r.BaseStream.Position + Size - 4);
          }
          else if (Id == "avih")
          {
            // After four 32-bit fields comes the total frame count. After three more come the
            // width and height.
            r.ReadBytes(16);
            TotalFrames = r.ReadInt32();
            r.ReadBytes(12);
            Width = r.ReadInt32();
            Height = r.ReadInt32();
          }
          else if (Id == "strh")
          {
            // The stream must be a video stream; 28 bytes of other header fields then lie before
            // the stream length.
            Assert.Equal("vids", Code(r));
            r.ReadBytes(28);
            StreamLength = r.ReadInt32();
          }
          else if (Id == "strf")
          {
            // Skips the header size, width, height and plane count (14 bytes) to reach the bit
            // count, which must be 24 bits per pixel.
            r.ReadBytes(14);
            Assert.Equal(24, r.ReadUInt16());
          }
          else if (Id == "00db")
            Frames.Add(r.ReadBytes((int)Size));
          else if (Id == "idx1")
            IndexEntries = (int)Size / 16;
          // Jumping to Next skips any part of a chunk that was not read. After a LIST, this lands
          // where the recursion stopped.
          r.BaseStream.Position = Next;
        }
      }

      /// <summary> Grey value of pixel (x, y) of frame f: rows bottom-up, B G R, rows padded to four bytes. </summary>
      public int Grey(int f, int x, int y)
      {
        // Rows are padded to a multiple of four bytes. Width 6 gives 18 bytes, rounded up to 20.
        // Pixel (4, 3) of a height-4 frame is at 0 * 20 + 12 = 12.
        int Offset = (Height - 1 - y) * ((Width * 3 + 3) & ~3) + 3 * x;
        Assert.Equal(Frames[f][Offset], Frames[f][Offset + 1]);
        Assert.Equal(Frames[f][Offset + 1], Frames[f][Offset + 2]);
        return Frames[f][Offset];
      }
    }

    #endregion

    [Fact]
    public void TiffExportWritesOneFilePerFrameThatReadsBack()
    {
      DMImage Image = ZStack("Stack", 6, 4, 3, 1, NewCollection("Series"));
      using (TiffExportFilter Filter = new TiffExportFilter(Path.Combine(m_Root, "out"), ""))
      {
        Filter.ImageSource = Image;
        Filter.Save(s_Progress);
      }

      // Ordinal order puts the frames in order, so Tiffs[2] is frame 2 and its pixel (2, 1) is
      // expected to be 92.
      string[] Tiffs = Directory.GetFiles(Path.Combine(m_Root, "out"), "*.tif").OrderBy(f => f, StringComparer.Ordinal).ToArray();
      Assert.Equal(3, Tiffs.Length);
      // Besides the three frames, the export writes exactly one XML file next to them.
      Assert.Single(Directory.GetFiles(Path.Combine(m_Root, "out"), "*.xml"));
      using (Bitmap Last = new Bitmap(Tiffs[2]))
      {
        Assert.Equal(new Size(6, 4), Last.Size);
        Assert.Equal(Value(2, 1, 2, 0), Grey(Last, 2, 1));
      }
      // The progress entry must end at exactly 1.0 after the save.
      Assert.Equal(1.0, s_Progress.Value);
    }

    [Fact]
    public void JpegExportWritesFramesOfTheImageSize()
    {
      DMImage Image = ZStack("Stack", 8, 8, 2, 1, NewCollection("Series"));
      using (JpegExportFilter Filter = new JpegExportFilter(m_Root, "", 100))
      {
        Filter.ImageSource = Image;
        Filter.Save(s_Progress);
      }

      string[] Jpegs = Files(".jpg");
      Assert.Equal(2, Jpegs.Length);
      using (Bitmap Second = Picture(Jpegs[1]))
      {
        Assert.Equal(new Size(8, 8), Second.Size);
        // JPEG is lossy even at quality 100, so the green value may be off by up to 6 from 75,
        // i.e. 69 to 81.
        Assert.InRange(Second.GetPixel(5, 3).G, Value(5, 3, 1, 0) - 6, Value(5, 3, 1, 0) + 6);
      }
    }

    [Fact]
    public void AviExportWritesARiffMovieOfAllFrames()
    {
      DMImage Image = ZStack("Stack", 6, 4, 3, 1, NewCollection("Series"));
      string Movie = Path.Combine(m_Root, "movie.avi");
      using (AviExportFilter Filter = new AviExportFilter(Movie))
      {
        Filter.ImageSource = Image;
        // Asserts the frame count in four places: the main header, the stream header, the frame
        // chunks and the index entries.
        Filter.Save(true, false, 5.0, s_Progress);
      }

      AviFile Avi = new AviFile(Movie);
      Assert.Equal(6, Avi.Width);
      Assert.Equal(4, Avi.Height);
      Assert.Equal(3, Avi.TotalFrames);
      Assert.Equal(3, Avi.StreamLength);
      Assert.Equal(3, Avi.Frames.Count);
      Assert.Equal(3, Avi.IndexEntries);
      for (int f = 0; f < 3; ++f)
        Assert.Equal(Value(4, 3, f, 0), Avi.Grey(f, 4, 3));
    }

    /// <summary> Big-endian 32-bit number at At, as QuickTime atoms hold their numbers. </summary>
    private static int BigEndian(byte[] Movie, int At)
    {
      // The bytes 00 00 01 02 give 258.
      return Movie[At] << 24 | Movie[At + 1] << 16 | Movie[At + 2] << 8 | Movie[At + 3];
    }

    /// <summary> Where the data of each leaf atom between Start and End begins, by type; containers are walked into. </summary>
    private static void Atoms(byte[] Movie, int Start, int End, Dictionary<string, int> Found)
    {
      // Each atom starts with its 32-bit size, which counts its 8-byte header, followed by its
      // four-letter type. Adding the size reaches the next sibling.
      for (int At = Start; At < End; At += BigEndian(Movie, At))
      {
        string Type = Encoding.ASCII.GetString(Movie, At + 4, 4);
        if (new[] { "moov", "trak", "mdia", "minf", "stbl" }.Contains(Type))
          Atoms(Movie, At + 8, At + BigEndian(Movie, At), Found);
        else
          Found[Type] = At + 8;
      }
    }

    [Fact]
    public void QuickTimeExportWritesAMovieOfOneFramePerImageOfTheImagesSize()
    {
      DMImage Image = ZStack("Stack", 6, 4, 3, 1, NewCollection("Series"));
      string Movie = Path.Combine(m_Root, "movie.mov");
      using (QuickTimeExportFilter Filter = new QuickTimeExportFilter(Movie))
      {
        Filter.ImageSource = Image;
        Filter.Save(true, false, 5.0, s_Progress);
      }

      byte[] Bytes = File.ReadAllBytes(Movie);
      Dictionary<string, int> At = new Dictionary<string, int>();
      Atoms(Bytes, 0, Bytes.Length, At);
      // In "stsz", after version and flags, +4 holds the common sample size and +8 the sample
      // count. In "stts", +8 is the sample count of the first time-to-sample entry.
      Assert.Equal(3, BigEndian(Bytes, At["stsz"] + 8));
      Assert.Equal(3, BigEndian(Bytes, At["stts"] + 8));
      // The track width and height are 16.16 fixed-point numbers at +76 and +80, so shifting by 16
      // keeps the integer part.
      Assert.Equal(new Size(6, 4), new Size(BigEndian(Bytes, At["tkhd"] + 76) >> 16, BigEndian(Bytes, At["tkhd"] + 80) >> 16));
      // In "stsd", +12 is the format of the first sample description; "raw " ends with a space.
      Assert.Equal("raw ", Encoding.ASCII.GetString(Bytes, At["stsd"] + 12, 4));
      // The description holds 16-bit width and height at +40 and +42. Reading 32 bits and shifting
      // by 16 takes just the first 16-bit field.
      Assert.Equal(new Size(6, 4), new Size(BigEndian(Bytes, At["stsd"] + 40) >> 16, BigEndian(Bytes, At["stsd"] + 42) >> 16));
      int FrameSize = BigEndian(Bytes, At["stsz"] + 4);
      // Uncompressed frames take 3 bytes per pixel with no row padding: 6 * 4 * 3 = 72.
      Assert.Equal(6 * 4 * 3, FrameSize);
      for (int f = 0; f < 3; ++f)
        Assert.Equal(Value(4, 3, f, 0), Bytes[BigEndian(Bytes, At["stco"] + 8) + f * FrameSize + (3 * 6 + 4) * 3]);
    }

    [Fact]
    public void DicomExportWritesAllFramesInOneFile()
    {
      DMImage Image = ZStack("Stack", 8, 4, 3, 1, NewCollection("Series"));
      using (DICOMExportFilter Filter = new DICOMExportFilter(m_Root, ""))
      {
        Filter.ImageSource = Image;
        Filter.Save(s_Progress);
      }

      string[] Files = this.Files(".dcm");
      Assert.Single(Files);
      Dictionary<uint, byte[]> Elements = new Dictionary<uint, byte[]>();
      byte[] Pixels = null;
      using (BinaryReader r = new BinaryReader(File.OpenRead(Path.Combine(m_Root, Files[0]))))
        while (Pixels == null)
        {
          // Each element is a little-endian group and element number followed by a 32-bit length,
          // as in implicit VR. They are packed into one tag value such as 0x00280010.
          uint Tag = (uint)r.ReadUInt16() << 16 | r.ReadUInt16();
          int Length = r.ReadInt32();
          // Reading stops at Pixel Data, which is taken as the rest of the file whatever its
          // length field says.
          if (Tag == 0x7FE00010)
            Pixels = r.ReadBytes((int)(r.BaseStream.Length - r.BaseStream.Position));
          else
            Elements[Tag] = r.ReadBytes(Length);
        }
      // Number of Frames is stored as text, Rows and Columns as 16-bit numbers: 3 frames of 4 rows
      // and 8 columns.
      Assert.Equal("3", Encoding.ASCII.GetString(Elements[0x00280008]));
      Assert.Equal(4, BitConverter.ToUInt16(Elements[0x00280010], 0));
      Assert.Equal(8, BitConverter.ToUInt16(Elements[0x00280011], 0));
      // Three samples per pixel: 3 frames * 8 * 4 pixels * 3 = 288 bytes.
      Assert.Equal(3 * 8 * 4 * 3, Pixels.Length);
      // Frame 2, row 3, column 5: (11 * 8 + 5) * 3 = 279. All three samples must hold 80 + 30 + 5
      // = 115.
      int Offset = ((2 * 4 + 3) * 8 + 5) * 3;
      Assert.Equal(new[] { Value(5, 3, 2, 0), Value(5, 3, 2, 0), Value(5, 3, 2, 0) }, Pixels.Skip(Offset).Take(3).ToArray());
    }

    [Fact]
    public void DicomFilesDeclareTheImplicitVRTransferSyntaxTheyAreWrittenIn()
    {
      // Every element is written as tag, 4-byte length and value, with no VR: the transfer
      // syntax must be implicit VR little endian, its UID padded to an even length with a NUL.
      DMImage Image = ZStack("Stack", 6, 4, 2, 1, NewCollection("Series"));
      // Each mode writes into its own folder, and its file is found by the folder prefix of the
      // relative name.
      foreach (string Mode in new[] { "overlay", "raw", "rendered" })
      {
        string Folder = Path.Combine(m_Root, Mode);
        Directory.CreateDirectory(Folder);
        using (DICOMExportFilter Filter = new DICOMExportFilter(Folder, ""))
        {
          Filter.ImageSource = Image;
          Filter.UseOverlay = Mode == "overlay";
          Filter.RAWImage = Mode == "raw";
          Filter.Save(s_Progress);
        }
        string File0 = Files(".dcm").First(f => f.StartsWith(Mode));
        using (BinaryReader r = new BinaryReader(File.OpenRead(Path.Combine(m_Root, File0))))
        {
          Assert.Equal(0x00020000u, (uint)r.ReadUInt16() << 16 | r.ReadUInt16());
          // The group length element holds a 4-byte value: the byte count of the rest of group
          // 0002.
          Assert.Equal(4, r.ReadInt32());
          int Group2 = r.ReadInt32();
          Assert.Equal(0x00020010u, (uint)r.ReadUInt16() << 16 | r.ReadUInt16());
          int Length = r.ReadInt32();
          // The UID has 17 characters, so with the NUL the value is 18 bytes long.
          Assert.Equal("1.2.840.10008.1.2\0", Encoding.ASCII.GetString(r.ReadBytes(Length)));
          // Group 0002 holds only the transfer syntax: 4 bytes of tag, 4 of length and 18 of value
          // give 26.
          Assert.Equal(8 + Length, Group2);
          // Group 0028 follows directly, so no other meta element may sit between them.
          Assert.Equal(0x00280000u, (uint)r.ReadUInt16() << 16 | r.ReadUInt16());
        }
      }
    }

    [Fact]
    public void RawDicomOfTwoChannelsWritesEachChannelsOwnSamples()
    {
      // The channels lie interleaved per pixel; each file must hold its channel's grey values only.
      DMImage Image = ZStack("Two", 6, 4, 2, 2, NewCollection("Series"));
      using (DICOMExportFilter Filter = new DICOMExportFilter(m_Root, ""))
      {
        Filter.ImageSource = Image;
        Filter.UseOverlay = false;
        Filter.RAWImage = true;
        Filter.Save(s_Progress);
      }

      string[] Files = this.Files(".dcm");
      Assert.Equal(2, Files.Length);
      // Ordinal order puts channel 01 second.
      Assert.EndsWith("_ch01.dcm", Files[1]);
      byte[] Bytes = File.ReadAllBytes(Path.Combine(m_Root, Files[1]));
      // One byte per pixel, so the pixel data is the last 2 frames * 6 * 4 = 48 bytes of the file.
      byte[] Pixels = Bytes.Skip(Bytes.Length - 2 * 6 * 4).ToArray();
      // Channel 1 values carry the extra 100: row 2, column 3 of frame 0 is 123, and at index 39
      // in frame 1 it is 163.
      Assert.Equal(Value(3, 2, 0, 1), Pixels[2 * 6 + 3]);
      Assert.Equal(Value(3, 2, 1, 1), Pixels[(4 + 2) * 6 + 3]);
    }

    [Fact]
    public void DicomOfACollectionWritesEachImageUnderItsOwnNameWithTheLengthsItDeclares()
    {
      DMCollection Collection = NewCollection("Series");
      ZStack("First", 6, 4, 2, 1, Collection);
      ZStack("Second", 6, 4, 2, 1, Collection);
      using (DICOMExportFilter Filter = new DICOMExportFilter(m_Root, ""))
      {
        Filter.ImageSource = Collection;
        // Without directories, each file name starts with the collection name followed by the
        // image name.
        Filter.UseDirectories = false;
        Filter.Save(s_Progress);
      }

      Assert.Equal(new[] { "Series_First.dcm", "Series_Second.dcm" }, Files(".dcm"));
      int Group28 = 0, Declared28 = 0;
      byte[] Pixels = null;
      using (BinaryReader r = new BinaryReader(File.OpenRead(Path.Combine(m_Root, "Series_Second.dcm"))))
        while (Pixels == null)
        {
          uint Tag = (uint)r.ReadUInt16() << 16 | r.ReadUInt16();
          int Length = r.ReadInt32();
          if (Tag == 0x7FE00010)
          {
            Pixels = r.ReadBytes((int)(r.BaseStream.Length - r.BaseStream.Position));
            // The length declared for Pixel Data must equal the bytes that actually follow.
            Assert.Equal(Pixels.Length, Length);
          }
          else if (Tag == 0x00280000)
            Declared28 = r.ReadInt32();
          else
          {
            // Every other group 0028 element adds its tag and length fields (8 bytes) plus its
            // value, so the total must equal the declared group length.
            Group28 += Tag >> 16 == 0x0028 ? 8 + Length : 0;
            r.ReadBytes(Length);
          }
        }
      Assert.Equal(Group28, Declared28);
      Assert.Equal(2 * 6 * 4 * 3, Pixels.Length);
      // Frame 1, row 3, column 5 of a 6-wide image: (7 * 6 + 5) * 3 = 141, expected 40 + 30 + 5 =
      // 75 in every sample.
      int Offset = ((1 * 4 + 3) * 6 + 5) * 3;
      Assert.Equal(new[] { Value(5, 3, 1, 0), Value(5, 3, 1, 0), Value(5, 3, 1, 0) }, Pixels.Skip(Offset).Take(3).ToArray());
    }

    [Fact]
    public void CropToolCopiesTheChosenRangeOfEveryDimension()
    {
      DMImage Image = ZStack("Stack", 6, 4, 3, 1, NewCollection("Series"));
      CropTool Tool = new CropTool(s_Progress);
      Tool.InputImage = Image;
      Tool.ParamSet.UseChannel = new[] { true };
      // As the expected values show, start and stop are inclusive positions counted from one. x 2
      // to 4 keeps input columns 1 to 3 (3 elements), y 2 to 3 keeps rows 1 and 2, and z 2 to 3
      // keeps frames 1 and 2.
      Tool.ParamSet.StartDim = new ulong[] { 2, 2, 2 };
      Tool.ParamSet.StopDim = new ulong[] { 4, 3, 3 };
      Tool.ParamSet.EveryDim = new ulong[] { 1, 1, 1 };
      Tool.ParamSet.UseEveryDim = new[] { false, false, false };

      Tool.GenerateOutputData();

      DMImageDescription Desc = Tool.OutputImage.GetImageDescription();
      Assert.Equal(new ulong[] { 3, 2, 2 }, Enumerable.Range(0, 3).Select(i => Desc.GetDimDescription(i).NumberOfElements).ToArray());
      ImageProcessing.FrameFilter Frames = new ImageProcessing.FrameFilter();
      Frames.InputImage = Tool.OutputImage;
      using (ImageProcessing.BitmapFilter Bitmaps = new ImageProcessing.BitmapFilter())
      {
        Bitmaps.InputImage = Frames.GetFrame(1);
        // Output frame 1 is input frame 2, and output pixel (2, 0) is input pixel (3, 1), so the
        // grey must be 80 + 10 + 3 = 93.
        Assert.Equal(Value(1 + 2, 0 + 1, 1 + 1, 0), Grey(Bitmaps.GetBitmap(), 2, 0));
      }
    }

    [Fact]
    public void CropToolWithEveryStepSwitchedOffKeepsThePixelSpacing()
    {
      DMImage Image = ZStack("Stack", 6, 4, 3, 1, NewCollection("Series"));
      CropTool Tool = new CropTool(s_Progress);
      Tool.InputImage = Image;
      Tool.ParamSet.UseChannel = new[] { true };
      Tool.ParamSet.StartDim = new ulong[] { 2, 1, 1 };
      Tool.ParamSet.StopDim = new ulong[] { 4, 4, 3 };
      // A step of 2 is given for x but switched off, so x 2 to 4 keeps all 3 columns.
      Tool.ParamSet.EveryDim = new ulong[] { 2, 1, 1 };
      Tool.ParamSet.UseEveryDim = new[] { false, false, false };

      Tool.GenerateOutputData();

      DMDimensionDescription X = Tool.OutputImage.GetImageDescription().GetDimDescription(0);
      Assert.Equal(3UL, X.NumberOfElements);
      // Three columns 1 µm apart span 2e-6, the input spacing. The check is to 12 decimal places.
      Assert.Equal(2e-6, X.Length, 12);
    }

    [Fact]
    public void ResizeToolScalesEveryFrameAndKeepsAnImageOfTheAskedSize()
    {
      DMImage Image = ZStack("Stack", 8, 4, 2, 1, NewCollection("Series"));
      ResizeTool Tool = new ResizeTool(s_Progress);
      Tool.InputImage = Image;
      ResizeTool.ParameterSet Params = new ResizeTool.ParameterSet();
      Params.NewWidth = 4;
      Params.NewHeight = 2;
      Params.NewBitDepth = 8;
      Tool.ParamSet = Params;

      Tool.GenerateOutputData();
      DMImage Resized = (DMImage)Tool.OutputImage;
      Assert.NotSame(Image, Resized);
      Assert.Equal(new Rectangle(0, 0, 4, 2), Resized.FrameRectangle);
      // Resizing changes only the frame size; the z dimension still has its 2 elements.
      Assert.Equal(2UL, Resized.GetImageDescription().GetDimDescription(2).NumberOfElements);

      // The same size and depth give back the input image itself.
      Tool.InputImage = Image;
      Params.NewWidth = 8;
      Params.NewHeight = 4;
      Tool.ParamSet = Params;
      Tool.GenerateOutputData();
      Assert.Same(Image, Tool.OutputImage);
    }

    [Fact]
    public void FileNamesCountTheHighestDimensionFirstWithZeroPaddedPositions()
    {
      // z has 11 positions, so its positions in file names take two digits, while t with 2 takes
      // one.
      DMImage Image = Series("Cells", 6, 4, 1, NewCollection("Series"), new[] { EDimIdentifier.eDim_z, EDimIdentifier.eDim_t }, new[] { 11, 2 });
      using (TiffExportFilter Filter = new TiffExportFilter(m_Root, ""))
      {
        Filter.ImageSource = Image;
        Filter.Save(s_Progress);
      }

      string Z = DMDimensionDescription.GetDimensionNameTagFor(EDimIdentifier.eDim_z);
      string T = DMDimensionDescription.GetDimensionNameTagFor(EDimIdentifier.eDim_t);
      string[] Tiffs = Files(".tif");
      // 11 z positions * 2 time points = 22 files.
      Assert.Equal(22, Tiffs.Length);
      string Name = "Cells_" + T + "1_" + Z + "07.tif";
      Assert.Contains(Name, Tiffs);
      using (Bitmap Frame = Picture(Name))
        Assert.Equal(Value(0, 0, 11 + 7, 0), Grey(Frame, 0, 0));
    }

    [Fact]
    public void CollectionChildrenOfOneNameGetNumberedNamesInFoldersOrAsPrefix()
    {
      DMCollection Collection = NewCollection("Series");
      ZStack("Frame", 8, 8, 1, 1, Collection);
      // Both children have the same name, so the export has to tell their files apart.
      ZStack("Frame", 8, 8, 1, 1, Collection);

      using (JpegExportFilter Filter = new JpegExportFilter(m_Root, "", 90))
      {
        Filter.ImageSource = Collection;
        Filter.UseDirectories = false;
        Filter.Save(s_Progress);
      }
      // One of the two names gets "_0" after the image name. "Z0" is the only z position.
      Assert.Equal(new[] { "Series_Frame_0_Z0.jpg", "Series_Frame_Z0.jpg" }, Files(".jpg"));

      using (JpegExportFilter Filter = new JpegExportFilter(Path.Combine(m_Root, "folders"), "", 90))
      {
        Filter.ImageSource = Collection;
        Filter.Save(s_Progress);
      }
      // With directories, which is the default here, the collection becomes a folder holding the
      // image names.
      Assert.Equal(new[] { "folders\\Series\\Frame_0_Z0.jpg", "folders\\Series\\Frame_Z0.jpg" }, Files(".jpg").Where(f => f.StartsWith("folders")).ToArray());
    }

    [Fact]
    public void WithoutOverlaysEveryChannelGetsItsOwnFileRawOrRendered()
    {
      DMImage Image = ZStack("Two", 6, 4, 2, 2, NewCollection("Series"));
      foreach (bool Raw in new[] { true, false })
      {
        string Folder = Path.Combine(m_Root, Raw ? "raw" : "rendered");
        Directory.CreateDirectory(Folder);
        using (TiffExportFilter Filter = new TiffExportFilter(Folder, ""))
        {
          Filter.ImageSource = Image;
          Filter.UseOverlay = false;
          Filter.RAWImage = Raw;
          Filter.Save(s_Progress);
        }
        string[] Tiffs = Files(".tif").Where(f => f.StartsWith(Raw ? "raw" : "rendered")).ToArray();
        // Two channels times two frames give four files in each mode.
        Assert.Equal(4, Tiffs.Length);
        // In ordinal order the last file is channel 01 of the last frame, whose pixel (3, 2) must
        // be 100 + 40 + 20 + 3 = 163, raw or rendered alike.
        Assert.EndsWith("_ch01.tif", Tiffs[3]);
        using (Bitmap Channel1 = Picture(Tiffs[3]))
          Assert.Equal(Value(3, 2, 1, 1), Grey(Channel1, 3, 2));
      }
    }

    [Fact]
    public void AviWithoutOverlaysWritesEachChannelsFramesOnceInItsOwnMovie()
    {
      DMImage Image = ZStack("Two", 6, 4, 3, 2, NewCollection("Series"));
      using (AviExportFilter Filter = new AviExportFilter(Path.Combine(m_Root, "movie.avi")))
      {
        Filter.ImageSource = Image;
        Filter.Save(false, false, 10.0, s_Progress);
      }

      for (int c = 0; c < 2; ++c)
      {
        // The channel suffix is inserted before the extension of the given file name, one movie
        // per channel.
        AviFile Avi = new AviFile(Path.Combine(m_Root, "movie_chan0" + c + ".avi"));
        Assert.Equal(3, Avi.Frames.Count);
        Assert.Equal(3, Avi.TotalFrames);
        for (int f = 0; f < 3; ++f)
          Assert.Equal(Value(1, 2, f, c), Avi.Grey(f, 1, 2));
      }
    }

    [Fact]
    public void AviOfACollectionJoinsItsImagesAtTheFirstImagesSize()
    {
      DMCollection Collection = NewCollection("Series");
      ZStack("Big", 8, 4, 2, 1, Collection);
      ZStack("Small", 4, 2, 3, 1, Collection);
      string Movie = Path.Combine(m_Root, "joined.avi");
      using (AviExportFilter Filter = new AviExportFilter(Movie))
      {
        Filter.ImageSource = Collection;
        Filter.Save(true, false, 5.0, s_Progress);
      }

      AviFile Avi = new AviFile(Movie);
      // Big's 2 frames and Small's 3 frames make 5, and frame 1 is still Big's last frame.
      Assert.Equal(5, Avi.Frames.Count);
      Assert.Equal(new Size(8, 4), new Size(Avi.Width, Avi.Height));
      Assert.Equal(Value(7, 3, 1, 0), Avi.Grey(1, 7, 3));
      // Every frame, Small's included, has the first image's 8 x 4 size: rows of 24 bytes (already
      // a multiple of four) times 4 rows.
      Assert.All(Avi.Frames, f => Assert.Equal(((8 * 3 + 3) & ~3) * 4, f.Length));
    }

    [Fact]
    public void AviOfAViewFiltersTheFramesOfEveryImageAlsoThoseScaledToTheFirstImagesSize()
    {
      DMCollection Collection = NewCollection("Series");
      ZStack("Big", 8, 4, 2, 1, Collection);
      ZStack("Small", 4, 2, 3, 1, Collection);
      ImageProcessing.ThresholdFilter Threshold = new ImageProcessing.ThresholdFilter();
      ImageProcessing.ThresholdFilter.ParameterSet Params = new ImageProcessing.ThresholdFilter.ParameterSet();
      Params.ThresholdArray = new ImageProcessing.ThresholdFilter.Threshold[1];
      // Upper is set to 255 with binary output; the test expects every checked pixel to turn 255.
      Params.ThresholdArray[0].Upper = 255;
      Params.ThresholdArray[0].Binary = true;
      Threshold.Parameters = Params;
      using (AviExportFilter Filter = new AviExportFilter(Path.Combine(m_Root, "joined.avi")))
      {
        Filter.ImageSource = Collection;
        // The file with the filtered frames gets the plugin's "_View" suffix, which is the file
        // read below.
        Filter.FilterPlugins.Add(new ImageProcessing.FilterPlugin(Threshold, true, "_View"));
        Filter.Save(true, false, 5.0, s_Progress);
      }

      AviFile Avi = new AviFile(Path.Combine(m_Root, "joined_View.avi"));
      Assert.Equal(5, Avi.Frames.Count);
      for (int f = 0; f < 5; ++f)
        Assert.Equal(255, Avi.Grey(f, 4, 2));
    }

    [Fact]
    public void AviOfASeriesWithoutAnImageFailsBeforeAnyFileIsMade()
    {
      DMCollection Empty = NewCollection("Empty");
      string Movie = Path.Combine(m_Root, "none.avi");
      using (AviExportFilter Filter = new AviExportFilter(Movie))
      {
        Filter.ImageSource = Empty;
        // An empty collection ends the save with this exception, and no movie file may exist
        // afterwards.
        Assert.Throws<IndexOutOfRangeException>(() => Filter.Save(true, false, 5.0, s_Progress));
      }
      Assert.False(File.Exists(Movie));
    }

    /// <summary> A 2 x 2 image of grey Grey below Parent, excited at Ex and emitting at Em (nm). </summary>
    private static unsafe void Measurement(DMObject Parent, int Ex, int Em, byte Grey)
    {
      DMImageDescription Desc = new DMImageDescription();
      EDimIdentifier[] IDs = { EDimIdentifier.eDim_x, EDimIdentifier.eDim_y, EDimIdentifier.eDim_lambda_excitation, EDimIdentifier.eDim_lambda };
      // Wavelengths come in nm and are stored as the origins of one-element dimensions, in metres.
      double[] Origins = { 0, 0, Ex * 1e-9, Em * 1e-9 };
      for (int i = 0; i < IDs.Length; ++i)
      {
        DMDimensionDescription Dim = new DMDimensionDescription();
        Dim.DimID = IDs[i];
        Dim.NumberOfElements = (ulong)(i < 2 ? 2 : 1);
        Dim.Origin = Origins[i];
        Dim.Unit = "m";
        // x steps 1 byte and y 2 bytes; the one-element wavelength dimensions step the whole
        // 4-byte frame.
        Dim.MemoryIncrement = new DMMemoryIncrement(i == 1 ? 2ul : (i == 0 ? 1ul : 4ul), 0);
        Desc.AddDimDescription(Dim, true);
      }
      DMChannelDescription Chan = new DMChannelDescription();
      Chan.Resolution = 8;
      Chan.Max = 255;
      Chan.NameOfMeasuredQuantity = "Intensity";
      Chan.Unit = "";
      Chan.LUTName = "";
      Chan.MemoryOffset = new DMMemoryIncrement(0, 0);
      Desc.AddChannelDescription(Chan, true);
      // Each image is named by its excitation and emission, e.g. "500/520".
      DMImage Image = DMImage.CreateNewImage(Ex + "/" + Em, "", Desc, Desc.RequiredMemorySize, Parent.ElementID);
      MemoryAccess Access = Image.GetMemory(true);
      for (int i = 0; i < 4; ++i)
        ((byte*)Access.GetMemoryPtr())[i] = Grey;
      Access.Dispose();
    }

    [Fact]
    public void ContourPlotLaysTheMeansOfAnExcitationEmissionScanOnAnInterpolatedGrid()
    {
      DMCollection Scan = NewCollection("Lambda-Lambda");
      // Three of the four pairs of excitations 500 and 510 with emissions 520 and 530 are
      // measured; 510/520 is not.
      Measurement(Scan, 500, 520, 10);
      Measurement(Scan, 500, 530, 30);
      Measurement(Scan, 510, 530, 50);
      List<double> Progress = new List<double>();
      ContourPlotFilter Filter = new ContourPlotFilter();
      Filter.ProgressEvent += (sender, pe) => Progress.Add(pe.progress);
      DMImage Contour = Filter.GetContourImage(Scan);

      CommonDataStructures.Attachments.ContourPlotAttachment Grid = new CommonDataStructures.Attachments.ContourPlotAttachment();
      Assert.True(Contour.GetAttachment(Grid));
      Assert.Equal(new[] { 500, 510 }, Grid.m_Excitation);
      Assert.Equal(new[] { 520, 530 }, Grid.m_Emission);
      // Values are ordered by excitation, then emission. The unmeasured 510/520 holds
      // uint.MaxValue.
      Assert.Equal(new uint[] { 10, 30, uint.MaxValue, 50 }, Grid.m_Values);
      Assert.Equal(1.0, Progress.Last());

      // One pixel per nm: emission to the right, excitation rising bottom-up.
      using (ImageReader Reader = new ImageReader(Contour))
      {
        // Emissions 520 to 530 and excitations 500 to 510 span 10 nm each, giving 11 pixels per
        // axis.
        Assert.Equal(11, Reader.Width);
        Assert.Equal(11, Reader.Height);
        // Row 10 is excitation 500 and column 0 emission 520, so it holds 10. Column 5 (emission
        // 525) lies halfway between 10 and 30, giving 20.
        Assert.Equal(10, Reader.GetPixel(0, 10));
        Assert.Equal(20, Reader.GetPixel(5, 10));
        Assert.Equal(50, Reader.GetPixel(10, 0));
        // Column 10 is emission 530. Row 5 (excitation 505) lies halfway between 30 and 50, giving
        // 40.
        Assert.Equal(40, Reader.GetPixel(10, 5));
      }
      Filter.m_Interpolation = ContourPlotFilter.EInterpolation.NearestNeighbor;
      Filter.Interpolate(Contour);
      using (ImageReader Reader = new ImageReader(Contour))
        Assert.Equal(50, Reader.GetPixel(7, 2));
      // The one grid cell lacks a corner, so nothing lies between measured points.
      Filter.m_Interpolation = ContourPlotFilter.EInterpolation.BetweenPoints;
      Filter.Interpolate(Contour);
      using (ImageReader Reader = new ImageReader(Contour))
        Assert.Equal(0, Reader.GetPixel(5, 10));
    }
  }
}
