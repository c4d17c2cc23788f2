/*
 * Builds small 8 bit images in memory and checks what each image filter makes of them, usually at
 * a few pixels whose expected value is worked out by hand. NewImage stores samples with x fastest,
 * then y, then each channel as a whole plane, then z, and writes the matching strides and channel
 * offsets into the description. Pixel reads a sample back through the description the output image
 * carries, so it also reads outputs with another layout or 16 bit samples. Each test sets a
 * filter's parameters and input, calls GenerateOutputData and reads OutputImage; some run a filter
 * or a parameter set a second time. All tests use the data container set up in the constructor.
 */
using System;
using System.Linq;
using CommonDataStructures.ROIs;
using ImageProcessing;
using TaldeVel;
using Xunit;

namespace LASAF.Tests
{
  /// <summary>
  /// The image filters on small 8 bit images made here: x, y, the channels as planes, then z.
  /// </summary>
  [Collection("DataContainer")]
  public class ImageProcessingTests
  {
    /// <summary>
    /// xUnit makes a new instance for every test, so the data container is initialised before each
    /// one; the collection attribute keeps these tests from running in parallel with others of the
    /// same collection.
    /// </summary>
    public ImageProcessingTests()
    {
      Assert.True(DataContainerClient.CreateAndInitInstance());
    }

    /// <summary>
    /// Describes one dimension of Count samples 1 µm apart, so Length spans Count - 1 gaps in
    /// metres; Stride is the step in bytes to the next sample, the value Pixel reads back through
    /// BytesInc.
    /// </summary>
    private static DMDimensionDescription Dim(EDimIdentifier ID, int Count, ulong Stride)
    {
      DMDimensionDescription Dim = new DMDimensionDescription();
      Dim.DimID = ID;
      Dim.NumberOfElements = (ulong)Count;
      Dim.Length = 1e-6 * (Count - 1);
      Dim.Unit = "m";
      Dim.MemoryIncrement = new DMMemoryIncrement(Stride, 0);
      return Dim;
    }

    /// <summary> Width x Height (x Depth slices when Depth > 0) with Channels channels; Value(x, y, z, c). </summary>
    private static unsafe DMImage NewImage(int Width, int Height, int Depth, int Channels, Func<int, int, int, int, int> Value)
    {
      DMImageDescription Desc = new DMImageDescription();
      // Plane is the byte size of one channel of one slice: a 5 x 5 image has Plane 25, so channel
      // 1 starts at byte 25 and, with 2 channels, slice 1 starts at byte 50.
      ulong Plane = (ulong)(Width * Height);
      Desc.AddDimDescription(Dim(EDimIdentifier.eDim_x, Width, 1), true);
      Desc.AddDimDescription(Dim(EDimIdentifier.eDim_y, Height, (ulong)Width), true);
      if (Depth > 0)
        Desc.AddDimDescription(Dim(EDimIdentifier.eDim_z, Depth, Plane * (ulong)Channels), true);
      for (int c = 0; c < Channels; ++c)
      {
        DMChannelDescription Chan = new DMChannelDescription();
        Chan.DataType = EDataType.eInteger;
        Chan.Resolution = 8;
        Chan.Max = 255;
        Chan.NameOfMeasuredQuantity = "Intensity";
        Chan.Unit = "";
        Chan.LUTName = "Gray";
        Chan.MemoryOffset = new DMMemoryIncrement(Plane * (ulong)c, 0);
        Desc.AddChannelDescription(Chan, false);
      }
      DMImage Image = DMImage.CreateNewImage("Test", "", Desc);
      MemoryAccess Access = Image.GetMemory(true);
      byte* p = (byte*)Access.GetMemoryPtr();
      // Math.Max lets a 2D image (Depth 0) still fill its one slice. The index matches the strides
      // above: x = 1, y = 2, z = 1, c = 0 in a 5 x 5 one-channel stack lands at (1 * 1 + 0) * 25 +
      // 2 * 5 + 1 = 36.
      for (int z = 0; z < Math.Max(1, Depth); ++z)
        for (int c = 0; c < Channels; ++c)
          for (int y = 0; y < Height; ++y)
            for (int x = 0; x < Width; ++x)
              p[(ulong)(z * Channels + c) * Plane + (ulong)(y * Width + x)] = (byte)Value(x, y, z, c);
      Access.Dispose();
      return Image;
    }

    /// <summary> Sample x, y of channel c in slice (or frame) z, read through the image's own description. </summary>
    private static unsafe int Pixel(IImage Image, int x, int y, int z = 0, int c = 0)
    {
      DMImageDescription Desc = Image.GetImageDescription();
      // The offset is the channel's start plus each coordinate times its stride, taken from
      // dimensions 0 and 1 in that order, so x and y must come first, as NewImage adds them.
      ulong Offset = Desc.GetChannelDescription(c).MemoryOffset.BytesInc
        + (ulong)x * Desc.GetDimDescription(0).MemoryIncrement.BytesInc
        + (ulong)y * Desc.GetDimDescription(1).MemoryIncrement.BytesInc;
      if (z > 0)
        Offset += (ulong)z * Desc.GetDimDescription(2).MemoryIncrement.BytesInc;
      MemoryAccess Access = Image.GetMemory(false);
      byte* p = (byte*)Access.GetMemoryPtr() + Offset;
      // Channels of more than 8 bits are read as one 16 bit word, which the product test needs for
      // its 12 bit output.
      int Value = (Desc.GetChannelDescription(c).Resolution > 8) ? *(ushort*)p : *p;
      Access.Dispose();
      return Value;
    }

    /// <summary>
    /// A cube of Radius 1 reaches one pixel each way, a 3 x 3 neighbourhood in the plane, as the
    /// blur test shows; Depth sets its extent along z.
    /// </summary>
    private static KernelFilter.ParameterSet Kernel(int Radius, int Depth)
    {
      KernelFilter.ParameterSet Params = new KernelFilter.ParameterSet();
      Params.KernelShape = EKernelShape.eCube;
      Params.KernelSize3D = new Size3D(Radius, Radius, Depth);
      Params.Iterations = 1;
      return Params;
    }

    [Fact]
    public void BlurSpreadsAPointEvenlyOverTheKernel()
    {
      LinearFilter Blur = new LinearFilter(ELinearTransformationType.BasisMatrix);
      Blur.Parameters = Kernel(1, 1);
      Blur.InputImage = NewImage(5, 5, 0, 1, (x, y, z, c) => (x == 2 && y == 2) ? 90 : 0);
      Blur.GenerateOutputData();

      // The single 90 spread over the 3 x 3 kernel gives 90 / 9 = 10 at every pixel within one
      // step of (2, 2), and 0 two steps away.
      Assert.Equal(10, Pixel(Blur.OutputImage, 1, 1));
      Assert.Equal(10, Pixel(Blur.OutputImage, 3, 2));
      Assert.Equal(0, Pixel(Blur.OutputImage, 0, 2));
      Assert.Equal(0, Pixel(Blur.OutputImage, 4, 4));
    }

    [Fact]
    public void SharpenAndHighPassSubtractTheNeighbourhoodMean()
    {
      // A step from 30 to 120: sharpening overshoots at the edge, high pass keeps only the edge.
      Func<int, int, int, int, int> Step = (x, y, z, c) => (x < 2) ? 30 : 120;
      LinearFilter Sharpen = new LinearFilter(ELinearTransformationType.Sharpen);
      Sharpen.Parameters = Kernel(1, 1);
      Sharpen.InputImage = NewImage(4, 3, 0, 1, Step);
      Sharpen.GenerateOutputData();
      LinearFilter HighPass = new LinearFilter(ELinearTransformationType.LaPlaceNormalized);
      HighPass.Parameters = Kernel(1, 1);
      HighPass.InputImage = NewImage(4, 3, 0, 1, Step);
      HighPass.GenerateOutputData();

      // At (2, 1) the 3 x 3 neighbourhood holds three 30s and six 120s, mean 90, so sharpening
      // gives 120 + (120 - 90) = 150; at (1, 1) the mean is (6 * 30 + 3 * 120) / 9 = 60 and 30 +
      // (30 - 60) = 0.
      Assert.Equal(150, Pixel(Sharpen.OutputImage, 2, 1));
      Assert.Equal(0, Pixel(Sharpen.OutputImage, 1, 1));
      // High pass keeps only the difference to the mean: 120 - 90 = 30 at (2, 1), and 0 at (3, 1),
      // where every pixel of the image around it holds 120.
      Assert.Equal(30, Pixel(HighPass.OutputImage, 2, 1));
      Assert.Equal(0, Pixel(HighPass.OutputImage, 3, 1));

      // The weight factor scales what sharpening adds: 120 + 2 * (120 - 90).
      Sharpen.Parameters.WeightFactor = 2f;
      // The weight is changed on the filter's own parameter set, and the same filter runs again on
      // the same input.
      Sharpen.GenerateOutputData();
      Assert.Equal(180, Pixel(Sharpen.OutputImage, 2, 1));
    }

    [Fact]
    public void SeedingGrowsTheConnectedRegionInRangeAndBinaryOutputMarksItAtFullScale()
    {
      SeedingFilter Seeding = new SeedingFilter();
      SeedingFilter.ParameterSet Params = Seeding.Parameters;
      Params.LowerThreshold = 40;
      Params.UpperThreshold = 100;
      Seeding.Parameters = Params;
      Seeding.InputImage = NewImage(4, 1, 0, 1, (x, y, z, c) => new[] { 50, 60, 10, 55 }[x]);
      Seeding.GenerateOutputData();
      // 50 and 60 lie in 40..100 and touch; 10 is out of range, so 55 beyond it is not connected
      // to them and comes out 0 although it is in range.
      Assert.Equal(new[] { 50, 60, 0, 0 }, new[] { 0, 1, 2, 3 }.Select(x => Pixel(Seeding.OutputImage, x, 0)));

      Params.BinaryOutput = true;
      // The set is assigned to the filter again after BinaryOutput is changed, and the same filter
      // and input run a second time, now writing 255 wherever the region was kept.
      Seeding.Parameters = Params;
      Seeding.GenerateOutputData();
      Assert.Equal(new[] { 255, 255, 0, 0 }, new[] { 0, 1, 2, 3 }.Select(x => Pixel(Seeding.OutputImage, x, 0)));
    }

    [Fact]
    public void MorphologyErodesDilatesAndTakesTheMedian()
    {
      Func<int, int, int, int, int> Dot = (x, y, z, c) => (x == 2 && y == 2) ? 200 : 10;
      MorphologicalFilter Dilate = new MorphologicalFilter(EMorphTransformationType.Dilate);
      KernelFilter.ParameterSet Cross = Kernel(1, 1);
      Cross.KernelShape = EKernelShape.eCross;
      Dilate.Parameters = Cross;
      Dilate.InputImage = NewImage(5, 5, 0, 1, Dot);
      Dilate.GenerateOutputData();
      MorphologicalFilter Median = new MorphologicalFilter(EMorphTransformationType.EMorphMedian);
      Median.Parameters = Kernel(1, 1);
      Median.InputImage = NewImage(5, 5, 0, 1, Dot);
      Median.GenerateOutputData();

      // Dilation with a cross takes the maximum over the centre and its four direct neighbours:
      // (2, 1) lies right above the 200 and gets it, (1, 1) is only a diagonal neighbour and keeps
      // 10.
      Assert.Equal(200, Pixel(Dilate.OutputImage, 2, 1));
      Assert.Equal(10, Pixel(Dilate.OutputImage, 1, 1));
      // The cube median at the dot sees eight 10s and one 200, so the 200 is removed.
      Assert.Equal(10, Pixel(Median.OutputImage, 2, 2));
    }

    [Fact]
    public void ThresholdKeepsValuesInRangeAndBinaryMakesThemFullScale()
    {
      ThresholdFilter Filter = new ThresholdFilter();
      ThresholdFilter.ParameterSet Params = new ThresholdFilter.ParameterSet();
      // One threshold per channel; both channels get the same samples and the same range, and only
      // channel 1 is binary.
      Params.ThresholdArray = new ThresholdFilter.Threshold[2];
      Params.ThresholdArray[0].Lower = 50;
      Params.ThresholdArray[0].Upper = 200;
      Params.ThresholdArray[1].Lower = 50;
      Params.ThresholdArray[1].Upper = 200;
      Params.ThresholdArray[1].Binary = true;
      Filter.Parameters = Params;
      Filter.InputImage = NewImage(3, 1, 0, 2, (x, y, z, c) => new[] { 20, 100, 250 }[x]);
      Filter.GenerateOutputData();

      // 20 and 250 lie outside 50..200 and become 0; channel 1 (c = 1 in Pixel) shows the kept 100
      // as 255.
      Assert.Equal(new[] { 0, 100, 0 }, new[] { Pixel(Filter.OutputImage, 0, 0), Pixel(Filter.OutputImage, 1, 0), Pixel(Filter.OutputImage, 2, 0) });
      Assert.Equal(new[] { 0, 255, 0 }, new[] { Pixel(Filter.OutputImage, 0, 0, 0, 1), Pixel(Filter.OutputImage, 1, 0, 0, 1), Pixel(Filter.OutputImage, 2, 0, 0, 1) });
    }

    [Fact]
    public void ProjectionTakesTheMaximumOrMeanAlongZ()
    {
      // Samples grow by 10 per x and by 40 per slice, so the largest always lies in slice 2.
      Func<int, int, int, int, int> Stack = (x, y, z, c) => 10 * (x + 1) + 40 * z;
      ProjectionFilter Max = new ProjectionFilter();
      ProjectionFilter.ParameterSet Params = new ProjectionFilter.ParameterSet();
      Params.SliceThickness = 1.0;
      Max.Parameters = Params;
      Max.InputImage = NewImage(3, 2, 3, 1, Stack);
      Max.GenerateOutputData();
      ProjectionFilter Mean = new ProjectionFilter();
      ProjectionFilter.ParameterSet MeanParams = (ProjectionFilter.ParameterSet)Params.Clone();
      MeanParams.ProjectionMethod = EProjectionMethod.eAveProjection;
      Mean.Parameters = MeanParams;
      Mean.InputImage = NewImage(3, 2, 3, 1, Stack);
      Mean.GenerateOutputData();

      // The projection removes z, leaving only x and y.
      Assert.Equal(2, Max.OutputImage.GetImageDescription().NumberOfDimensions);
      // Maximum at (0, 1): slice 2 gives 10 + 80 = 90; at (2, 0): 30 + 80 = 110. Mean at (2, 1):
      // (30 + 70 + 110) / 3 = 70.
      Assert.Equal(90, Pixel(Max.OutputImage, 0, 1));
      Assert.Equal(110, Pixel(Max.OutputImage, 2, 0));
      Assert.Equal(70, Pixel(Mean.OutputImage, 2, 1));
    }

    [Fact]
    public void HeightCodedProjectionTurnedHalfAroundSeesTheStackFromBehind()
    {
      // The bright slice z = 0 is the nearest one seen from the front and the farthest from behind.
      int[] Heights = new int[2];
      for (int i = 0; i < 2; ++i)
      {
        ProjectionFilter Filter = new ProjectionFilter();
        ProjectionFilter.ParameterSet Params = new ProjectionFilter.ParameterSet();
        Params.SliceThickness = 1.0;
        Params.Threshold = 100;
        Params.ProjectionMethod = EProjectionMethod.HColorCoded;
        // Only the bright slice passes the threshold of 100; the second angle of the rotation is 0
        // on the first pass and 180 on the second.
        Params.ViewingAngle = new Rotation3D(0, 180 * i, 0);
        Filter.Parameters = Params;
        Filter.InputImage = NewImage(3, 1, 3, 1, (x, y, z, c) => (z == 0) ? 200 : 20);
        Filter.GenerateOutputData();
        // The expected 191 and 64 are 255 * 3 / 4 and 255 * 1 / 4 rounded, i.e. 255 * (4 - step) /
        // 4 for the steps 1 and 3 at which the bright slice is met.
        Heights[i] = Pixel(Filter.OutputImage, 1, 0);
      }

      // Rays of 5 steps through the 3 slices: the bright slice is met at step 1 of 4 from the front,
      // at step 3 from behind.
      Assert.Equal(new[] { 191, 64 }, Heights);
    }

    [Fact]
    public void DeconvolutionRestoresABlurredPoint()
    {
      // The weights sum to 16, so the PSF holds 10 to 40 and sums to 160; both images get Depth 1,
      // a z dimension of a single slice.
      double[] Weights = { 1, 2, 1, 2, 4, 2, 1, 2, 1 };
      DMImage PSF = NewImage(3, 3, 1, 1, (x, y, z, c) => 10 * (int)Weights[y * 3 + x]);
      // A point of 160 blurred with the PSF: 40 in the centre, 20 at the sides, 10 at the corners.
      DMImage Blurred = NewImage(7, 7, 1, 1, (x, y, z, c) =>
        (Math.Abs(x - 3) <= 1 && Math.Abs(y - 3) <= 1) ? 10 * (int)Weights[(y - 2) * 3 + x - 2] : 0);
      Deconvolution3DFilter Filter = new Deconvolution3DFilter();
      Deconvolution3DFilter.ParameterSet Params = new Deconvolution3DFilter.ParameterSet();
      // With this flag false, the PSF given in PSFArray is the one the filter gets.
      Params.PsfGuessMethIsPGM_THEORETICAL_EST = false;
      Params.PSFArray = new IImage[] { PSF };
      Params.DeconvMethod = EDeconvolutionMethod.CMLE;
      Params.Iterations = 50;
      Filter.Parameters = Params;
      Filter.InputImage = Blurred;
      Filter.GenerateOutputData();

      // After 50 iterations the test expects the signal pulled back into the centre pixel (above
      // 100 of the 160), its neighbours almost empty, and the image corner, never touched by the
      // blur, still 0.
      Assert.True(Pixel(Filter.OutputImage, 3, 3) > 100);
      Assert.True(Pixel(Filter.OutputImage, 2, 2) < 10);
      Assert.Equal(0, Pixel(Filter.OutputImage, 0, 0));
    }

    [Fact]
    public void FRETEfficiencyFollowsTheChosenMethod()
    {
      // Donor 40, FRET 80, acceptor 100; the second pixel has too little FRET signal.
      Func<int, int, int, int, int> Channels = (x, y, z, c) => new[] { 40, (x == 0) ? 80 : 10, 100 }[c];
      FRETFilter Wouters = new FRETFilter();
      FRETFilter.ParameterSet Params = Wouters.Parameters;
      // Params is the filter's own set; the same set, with its method switched, is then given to
      // the second filter, after the first has already made its output.
      Params.Beta = 0.5;
      Params.Gamma = 0.2;
      Params.Method = FRETMethod.WOUTER;
      Wouters.Parameters = Params;
      Wouters.InputImage = NewImage(2, 1, 0, 3, Channels);
      Wouters.GenerateOutputData();
      FRETFilter Ratio = new FRETFilter();
      Params.Method = FRETMethod.JAPAN;
      // Max sets the top of the ratio range: 80 / 40 = 2 is half of 4, 127.5 of 255, which the
      // test expects as 128.
      Params.Max = 4.0;
      Ratio.Parameters = Params;
      Ratio.InputImage = NewImage(2, 1, 0, 3, Channels);
      Ratio.GenerateOutputData();

      // (80 - 0.5 * 40 - 0.2 * 100) / 100 = 0.4 of the range 0...1.
      Assert.Equal(102, Pixel(Wouters.OutputImage, 0, 0));
      // The second pixel gives (10 - 0.5 * 40 - 0.2 * 100) / 100 = -0.3, below the range, and the
      // test expects 0.
      Assert.Equal(0, Pixel(Wouters.OutputImage, 1, 0));
      // 80 / 40 = 2 of the range 0...4.
      Assert.Equal(128, Pixel(Ratio.OutputImage, 0, 0));
      // The three input channels, donor, FRET and acceptor, become one efficiency channel.
      Assert.Equal(1, Wouters.OutputImage.GetImageDescription().NumberOfChannels);
    }

    [Fact]
    public void MergePutsTheSecondImageBehindTheFirst()
    {
      // Both inputs go to the constructor; slice or channel 0 comes from the first image (10 + x),
      // slice or channel 1 from the second (50 + y).
      MergeFilter Stack = new MergeFilter(NewImage(2, 2, 0, 1, (x, y, z, c) => 10 + x),
                                          NewImage(2, 2, 0, 1, (x, y, z, c) => 50 + y));
      MergeFilter.ParameterSet Params = new MergeFilter.ParameterSet();
      Params.MergeDimension = EDimIdentifier.eDim_z;
      Stack.Parameters = Params;
      Stack.GenerateOutputData();
      MergeFilter Channels = new MergeFilter(NewImage(2, 2, 0, 1, (x, y, z, c) => 10 + x),
                                             NewImage(2, 2, 0, 1, (x, y, z, c) => 50 + y));
      // The same set, still naming z, now also asks for a channel merge, and the test expects two
      // channels.
      Params.ChannelMerge = true;
      Channels.Parameters = Params;
      Channels.GenerateOutputData();

      // (1, 0) in slice 0 is 10 + 1 = 11; (1, 1) in slice 1 is 50 + 1 = 51, from the second image.
      Assert.Equal(11, Pixel(Stack.OutputImage, 1, 0, 0));
      Assert.Equal(51, Pixel(Stack.OutputImage, 1, 1, 1));
      Assert.Equal(2, Channels.OutputImage.GetImageDescription().NumberOfChannels);
      // Channel 1 at (0, 1) is 50 + 1 = 51.
      Assert.Equal(51, Pixel(Channels.OutputImage, 0, 1, 0, 1));
    }

    [Fact]
    public void HistogramCountsTheValuesOfAChannelAndFrame()
    {
      HistogramFilter Filter = new HistogramFilter();
      // Only channel 1 of slice 1 varies; every other sample is 128. With four bins of 64 values
      // each, 0 and 10 fall in bin 0 and 200 and 255 in bin 3, while a wrong channel or frame
      // would put all counts in bin 2.
      Filter.InputImage = NewImage(4, 1, 2, 2, (x, y, z, c) => (c == 1 && z == 1) ? new[] { 0, 10, 200, 255 }[x] : 128);
      HistogramFilter.ParameterSet Params = new HistogramFilter.ParameterSet();
      Params.HistogramArray = new HistogramFilter.HistoValue[4];
      Params.NumElementsInArray = 4;
      Params.ChannelNum = 1;
      Params.FrameNum = 1;
      Filter.Parameters = Params;
      Filter.GenerateOutputData();

      // The counts are read back from Params.HistogramArray after the run, where the filter leaves
      // them.
      Assert.Equal(new[] { 2, 0, 0, 2 }, Array.ConvertAll(Params.HistogramArray, h => h.HistValue));
    }

    [Fact]
    public void FilterChainFeedsEachStageWithThePreviousOutput()
    {
      ThresholdFilter Threshold = new ThresholdFilter();
      ThresholdFilter.ParameterSet Params = new ThresholdFilter.ParameterSet();
      Params.ThresholdArray = new ThresholdFilter.Threshold[1];
      Params.ThresholdArray[0].Lower = 100;
      Params.ThresholdArray[0].Upper = 255;
      Threshold.Parameters = Params;
      LinearFilter Blur = new LinearFilter(ELinearTransformationType.eBlur);
      Blur.Parameters = Kernel(1, 1);
      // Threshold is the first stage; AddFilter appends the blur, which then gets the thresholded
      // image as its input.
      ImageToImageFilterChain Chain = new ImageToImageFilterChain(Threshold);
      Chain.AddFilter(Blur);
      // The threshold keeps the centre 180 and sets the 90s to 0, so the blur gives 180 / 9 = 20
      // at the corner (0, 0).
      Chain.InputImage = NewImage(3, 3, 0, 1, (x, y, z, c) => (x == 1 && y == 1) ? 180 : 90);
      Chain.GenerateOutputData();

      // Only the centre passes the threshold; the blur spreads it.
      Assert.Equal(20, Pixel(Chain.OutputImage, 0, 0));
    }

    [Fact]
    public void WrongChannelCountGivesNoOutput()
    {
      // FRET gets two channels where the efficiency needs three, and the colour filter has
      // parameters for one channel of a two-channel image; both leave OutputImage null rather than
      // throwing.
      FRETFilter Fret = new FRETFilter();
      Fret.InputImage = NewImage(2, 2, 0, 2, (x, y, z, c) => 50);
      Fret.GenerateOutputData();
      AdjustColorsFilter Colours = new AdjustColorsFilter();
      AdjustColorsFilter.ParameterSet Params = new AdjustColorsFilter.ParameterSet();
      Params.ChannelParamsArray = new AdjustColorsFilter.ChannelParams[] { new AdjustColorsFilter.ChannelParams() };
      Colours.Parameters = Params;
      Colours.InputImage = NewImage(2, 2, 0, 2, (x, y, z, c) => 50);
      Colours.GenerateOutputData();

      Assert.Null(Fret.OutputImage);
      Assert.Null(Colours.OutputImage);
    }

    [Fact]
    public void ScatterplotCountsTheRegionOrTheWholePlaneWhenTheRegionIsEmpty()
    {
      // Pixel 0 has the values (255, 0), pixels 1 to 3 (0, 255).
      DMImage Image = NewImage(4, 1, 0, 2, (x, y, z, c) => ((x == 0) == (c == 0)) ? 255 : 0);
      // Whole has no run table; Region counts only the run starting at pixel 1 with length 2, i.e.
      // pixels 1 and 2.
      ScatterplotFilter Whole = new ScatterplotFilter();
      Whole.InputImage = Image;
      Whole.GenerateOutputData();
      ScatterplotFilter Region = new ScatterplotFilter();
      ScatterplotFilter.ParameterSet Params = Region.Parameters;
      PixelRun Run = new PixelRun();
      Run.Start = new System.Drawing.Point(1, 0);
      Run.RunLength = 2;
      Params.RunTable = new PixelRun[] { Run };
      Region.Parameters = Params;
      Region.InputImage = Image;
      Region.GenerateOutputData();

      // The value pair (i, j) is drawn at (i, 255 - j); the most frequent pair is full scale.
      Assert.True(Pixel(Whole.OutputImage, 255, 255) > 0);
      // Whole: the pair (255, 0) of pixel 0 lands at (255, 255) with count 1; the pair (0, 255),
      // seen three times, lands at (0, 0) and is scaled to 255.
      Assert.Equal(255, Pixel(Whole.OutputImage, 0, 0));
      // Region sees only the pair (0, 255), so (255, 255) stays empty.
      Assert.Equal(0, Pixel(Region.OutputImage, 255, 255));
      Assert.Equal(255, Pixel(Region.OutputImage, 0, 0));
    }

    [Fact]
    public void StoppingDuringProgressDropsTheOutputAndTheNextRunStartsAfresh()
    {
      DMImage Stack = NewImage(4, 4, 3, 1, (x, y, z, c) => 40);
      LinearFilter Blur = new LinearFilter(ELinearTransformationType.eBlur);
      Blur.Parameters = Kernel(1, 1);
      Blur.InputImage = Stack;
      double Last = 0.0;
      // The handler stops the filter at its first progress report, so the run ends without output.
      ProgressHandler.ProgressEventHandler Cancel = (Progress, Message) => Blur.StopExecution = true;
      Blur.ProgressInterface.Progress += Cancel;
      Blur.GenerateOutputData();
      Assert.Null(Blur.OutputImage);

      // With the stopping handler removed, the test expects the next run to ignore the earlier
      // stop; the new handler keeps the last progress value.
      Blur.ProgressInterface.Progress -= Cancel;
      Blur.ProgressInterface.Progress += (Progress, Message) => Last = Progress;
      Blur.GenerateOutputData();
      Assert.NotNull(Blur.OutputImage);
      // A uniform 40 stays 40 under the blur at an inner pixel of the last slice.
      Assert.Equal(40, Pixel(Blur.OutputImage, 1, 1, 2));
      // The last report of a finished run is exactly 1.0.
      Assert.Equal(1.0, Last);
    }

    [Fact]
    public void CancelTestRoutineCanStopADeconvolution()
    {
      Deconvolution3DFilter Filter = null;
      // Filter is declared first so the lambda can refer to it; the routine passed to the
      // constructor sets StopExecution when called, and the run with default parameters ends
      // without output.
      Filter = new Deconvolution3DFilter(() => Filter.StopExecution = true);
      Filter.InputImage = NewImage(4, 4, 2, 1, (x, y, z, c) => 40);
      Filter.GenerateOutputData();

      Assert.Null(Filter.OutputImage);
    }

    [Fact]
    public void SubProgressAveragesAndOnlyFinalizingReachesOne()
    {
      ProgressHandler Handler = new ProgressHandler();
      double Reported = -1.0;
      Handler.Progress += (Progress, Message) => Reported = Progress;
      Handler.CreateSubProgressList(2);
      // Two sub-progresses at 0.5 and 1.0 have the plain mean 0.75, yet the reported value is
      // 0.745; only FinalizeProgress reports 1.0.
      Handler.SubProgressList[0].SetProgress(0.5);
      Handler.SubProgressList[1].SetProgress(1.0);
      Assert.Equal(0.745, Reported, 6);

      Handler.FinalizeProgress();
      Assert.Equal(1.0, Reported);
    }

    [Fact]
    public void CombineWorksPixelByPixelAndClipsRescalesOrWidensTheResult()
    {
      DMImage First = NewImage(4, 2, 0, 1, (x, y, z, c) => 10 * x + 100 * y);
      DMImage Second = NewImage(4, 2, 0, 1, (x, y, z, c) => 25);
      Combine Subtract = new Combine();
      // The first argument picks the operation: 0 here, 1 for the two sums and 2 for the product;
      // the other arguments change how the result is kept.
      Subtract.SetParameters(0, true, false, false, false, 0);
      Subtract.InputImage = First;
      Subtract.InputImage_Post = Second;
      Subtract.GenerateOutputData();
      // 0 - 25 is expected as 25 at (0, 0), the size of the difference; 30 - 25 = 5 and 130 - 25 =
      // 105 at the other two pixels.
      Assert.Equal(25, Pixel(Subtract.OutputImage, 0, 0));
      Assert.Equal(5, Pixel(Subtract.OutputImage, 3, 0));
      Assert.Equal(105, Pixel(Subtract.OutputImage, 3, 1));

      // 230 + 25 is clipped to 8 bit; with Rescale the sums 25..155 span 0..255.
      Combine Add = new Combine();
      // First plus itself gives 110 + 110 = 220 at (1, 1), which the test expects as 255.
      Add.SetParameters(1, false, false, false, true, 200);
      Add.InputImage = First;
      Add.InputImage_Post = First;
      Add.GenerateOutputData();
      Assert.Equal(255, Pixel(Add.OutputImage, 1, 1));
      // Now with Rescale: First plus 25 spans 25 at (0, 0) to 155 at (3, 1); (1, 0) holds 35, and
      // (35 - 25) * 255 / 130 = 19.6 is expected as 20.
      Add.SetParameters(1, false, false, true, false, 0);
      Add.InputImage_Post = Second;
      Add.GenerateOutputData();
      Assert.Equal(0, Pixel(Add.OutputImage, 0, 0));
      Assert.Equal(255, Pixel(Add.OutputImage, 3, 1));
      Assert.Equal(20, Pixel(Add.OutputImage, 1, 0));

      Combine Multiply = new Combine();
      Multiply.SetParameters(2, false, true, false, false, 0);
      Multiply.InputImage = First;
      Multiply.InputImage_Post = Second;
      Multiply.GenerateOutputData();
      // The product widens the output to 12 bits, and 130 * 25 = 3250 at (3, 1) fits below 4096;
      // Pixel reads it as a 16 bit word.
      Assert.Equal(12u, Multiply.OutputImage.GetImageDescription().GetChannelDescription(0).Resolution);
      Assert.Equal(3250, Pixel(Multiply.OutputImage, 3, 1));
    }
  }
}
