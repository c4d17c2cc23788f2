/*
 * Exercises the shared data structures through xUnit facts grouped by area: licence checks with no
 * dongle attached, ROI geometry and numbering, scale transforms, quantity formatting, attachment
 * XML round trips, a folder-backed spectral database, data-container nodes with hardware-setting
 * analysis, and the per-user paths. Several facts change process-wide state: the static
 * LicenseHelper.IsFreeVersion switch, the licence checkers' Init/Exit, the user data path and an
 * environment variable. The licence and path facts therefore set the switch they depend on first
 * and restore shared state in finally blocks. CreateRectangle, AssertRect and NewImage build the
 * inputs that the ROI and container facts share.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Xml;
using Xunit;
using TaldeVel;
using CommonDataStructures;
using CommonDataStructures.Attachments;
using CommonDataStructures.License;
using CommonDataStructures.ROIs;
using CommonDataStructures.SISystem;
using CommonDataStructures.SpectralDataBase;
using CommonDataStructures.XMLDataBase;

namespace LASAF.Tests
{
	/// <summary>
	/// Licences, ROIs, units, attachments, the spectral database and the user paths of
	/// CommonDataStructures. One collection, since the free-version switch and the paths are static.
	/// </summary>
	[Collection("CommonDataStructures statics")]
	public class CommonDataStructuresTests
	{
		#region Licences

		[Fact]
		public void ModuleLicencesAreNotGrantedWithoutADongle()
		{
			// The switch is static and shared with the Lite fact, which sets it true, so it is set
			// explicitly here rather than assumed.
			LicenseHelper.IsFreeVersion = false;
			LMSLicense frap = LMSLicense.GetCachedLicense(ProductCodes.FRAP_MODULE);

			Assert.False(frap.IsValid());
			// One licence object per product code, whichever name asks for it.
			Assert.Same(frap, LMSLicense.GetCachedLicense((uint)ProductCodes.LASAFFRAP));
			// Each query route must agree on false with no box attached: the static IsValid,
			// dongle presence, product availability and each base-licence helper.
			Assert.False(LMSLicense.IsValid(ProductCodes.ScanLmsLic));
			Assert.False(LMSLicense.IsHardwareDongle);
			Assert.False(new LicenseHelper().CheckProductCodeAvailable((uint)ProductCodes.DYE_SEP));
			Assert.False(BaseLicenseHelper.HasMinimalBaseLicense());
			Assert.False(BaseLicenseHelper.HasFullBaseLicense());
			Assert.False(BaseLicenseHelper.HasAcquisition());
			Assert.False(BaseLicenseHelper.HasMatrixLicense(false));
			Assert.False(BaseLicenseHelper.HasValidMSLicense(ProductCodes.CanDoCAM));
			Assert.False(BaseLicenseHelper.HasLDMSupportInMatrixScreener());

			// A reset reads the boxes again and still finds nothing.
			frap.Reset();
			frap.PerodicCheck();
			Assert.False(frap.IsValid());
		}

		[Fact]
		public void DecryptAndEncryptFailWithoutALicenceAndLeaveTheDataAlone()
		{
			LicenseHelper.IsFreeVersion = false;
			LicenseHelper helper = new LicenseHelper();
			byte[] data = { 1, 2, 3 };
			uint crc = 7;

			// The same buffer and crc go to both calls. The asserts after them show that a failed
			// call leaves the bytes {1, 2, 3} and the crc 7 unchanged, including through the ref
			// parameter.
			Assert.False(helper.Decrypt((uint)ProductCodes.LASAF3D, 42, data, 0));
			Assert.False(helper.Encrypt((uint)ProductCodes.LASAF3D, 42, data, ref crc));
			Assert.Equal(new byte[] { 1, 2, 3 }, data);
			Assert.Equal(7u, crc);
		}

		[Fact]
		public void LicenceKeysAreKnownOnlyAfterInitAndNoneWithoutABox()
		{
			LicenseHelper.IsFreeVersion = false;
			// Exit comes first so the fact starts un-initialised whatever an earlier fact left.
			// The key query must answer false in that state too.
			MainLicenseChecker.Exit();
			Assert.False(MainLicenseChecker.HasLicenseKey("RemoteStiching"));

			MainLicenseChecker.Init();
			Assert.False(MainLicenseChecker.HasLicenseKey("RemoteStiching"));
			// Leaves the checker un-initialised again for the facts that follow.
			MainLicenseChecker.Exit();
		}

		[Fact]
		public void OpeningLifFilesIsNotLicensedAndNoSecuredPathIsPermittedWithoutABox()
		{
			LicenseHelper.IsFreeVersion = false;
			// Init is paired with Exit in finally, so a failing assert cannot leave the checker
			// initialised for the rest of the collection.
			MainLicenseChecker.Init();
			try
			{
				ParameterSafe_LASLicense license = LicenseHelper.GetActiveLicense();
				Assert.False(license.IsValidLicense(EProductCode.eLasRelease));
				Assert.False(license.IsValidLicense(EProductCode.eLasToGo));
				Assert.False(license.HasSecuredFolder);
				// An existing, readable folder is still not permitted without the licence.
				Assert.False(LicenseHelper.GetActiveProtection().CheckPermissionSecurePath(Path.GetTempPath(), false));
				// No password is known for a protected experiment that nobody gave one for.
				string file = Path.Combine(Path.GetTempPath(), "protected.lif");
				Assert.False(LifPasswordStore.Instance.CheckPassword(file));
				Assert.Null(LifPasswordStore.Instance.GetPassword(file));
			}
			finally
			{
				MainLicenseChecker.Exit();
			}
		}

		[Fact]
		public void TheStartsLicenceCheckFindsNoStickAndShutsDown()
		{
			LicenseHelper.IsFreeVersion = false;
			LicenseLiveTimeChecker.Init();
			try
			{
				LicenseLiveTimeChecker checker = LicenseLiveTimeChecker.Instance();
				Assert.NotNull(checker);
				Assert.Empty(checker.ExpiredStickInfo);
				uint[] serials;
				// The count comes back as the return value and the serials through the out array.
				// With no stick the count is 0 and the array is empty but not null, since
				// Assert.Empty throws on null.
				Assert.Equal(0u, checker.GetSerialNumbers(out serials));
				Assert.Empty(serials);
			}
			finally
			{
				LicenseLiveTimeChecker.Exit();
			}
			// After Exit the accessor returns null, so Instance() can only be used between Init
			// and Exit.
			Assert.Null(LicenseLiveTimeChecker.Instance());
		}

		[Fact]
		public void TheLiteProgramTouchesNoDongleAndKeepsItsOwnRule()
		{
			// The switch is set inside try so that finally restores false even when an assert
			// fails.
			LicenseHelper.IsFreeVersion = true;
			try
			{
				LicenseLiveTimeChecker.Init();
				Assert.Empty(LicenseLiveTimeChecker.Instance().ExpiredStickInfo);
				// In the free version no licence string is built.
				Assert.Equal("", LicenseLiveTimeChecker.Instance().CreateLicenseString());
				LicenseLiveTimeChecker.Exit();

				// No licence is granted to Lite either; Lite runs because its callers test
				// IsFreeVersion, which stays set.
				Assert.False(new LMSLicense((uint)ProductCodes.LASAFBaseLicense).IsValid());
				// This is a caller-style guard. It is false because HasMinimalBaseLicense is
				// false, which leaves the switch alone to decide whether Lite runs.
				Assert.False(BaseLicenseHelper.HasMinimalBaseLicense() && !LicenseHelper.IsFreeVersion);
				Assert.True(LicenseHelper.IsFreeVersion);
			}
			finally
			{
				LicenseHelper.IsFreeVersion = false;
			}
		}

		#endregion

		#region ROIs

		/// <summary>
		/// Builds a rectangle ROI with every action and transformation allowed. The corners are
		/// listed from top-left, going right and then down in screen terms. Once Vertices is set,
		/// the ROI reports them relative to their centre, with the centre held as the translation.
		/// </summary>
		private static SingleROI CreateRectangle(float Left, float Top, float Right, float Bottom)
		{
			SingleROI roi = new SingleROI(EROIType.eROIRectangle, EROIAction.eROIAllActions, EROITransformationType.eROIAllTransformations);
			roi.Vertices = new PointF[] { new PointF(Left, Top), new PointF(Right, Top), new PointF(Right, Bottom), new PointF(Left, Bottom) };
			return roi;
		}

		/// <summary>
		/// Compares each field to 3 decimal places, because rotated bounds need not come out exact
		/// in float.
		/// </summary>
		private static void AssertRect(RectangleF Expected, RectangleF Actual)
		{
			Assert.Equal(Expected.X, Actual.X, 3);
			Assert.Equal(Expected.Y, Actual.Y, 3);
			Assert.Equal(Expected.Width, Actual.Width, 3);
			Assert.Equal(Expected.Height, Actual.Height, 3);
		}

		[Fact]
		public void ARoiIsStoredAboutItsCentreAndReportsItsTransformedBounds()
		{
			SingleROI roi = CreateRectangle(2, 2, 6, 4);

			Assert.True(roi.IsClosed);
			// Worked example: corners (2,2)-(6,4) have centre ((2+6)/2, (2+4)/2) = (4,3). The
			// stored vertices lie within x -2..2 and y -1..1, and translating them back gives the
			// 4 x 2 box at (2,2).
			Assert.Equal(new PointF(4, 3), roi.Transformation.Translation);
			AssertRect(new RectangleF(-2, -1, 4, 2), roi.InitialBounds.BoundingRect);
			AssertRect(new RectangleF(2, 2, 4, 2), roi.TransformedBounds.BoundingRect);

			// Turned by 90 degrees about its centre, the 4 x 2 box stands 2 x 4.
			ROITransformation t = roi.Transformation;
			// The transformation is read, changed and assigned back through the property before
			// the bounds are read again.
			t.Rotation = 90;
			roi.Transformation = t;
			// Rotation is in degrees about the centre (4,3). Width 2 gives x = 4 - 1 = 3, and
			// height 4 gives y = 3 - 2 = 1.
			AssertRect(new RectangleF(3, 1, 2, 4), roi.TransformedBounds.BoundingRect);

			// Doubled in x (before the turn), it stands 2 x 8.
			t.Scaling.XScale = 2;
			roi.Transformation = t;
			// Scaling applies before the turn, so the initial width of 4 becomes 8. The turn then
			// makes that the height: the box is 2 wide and 8 tall about (4,3), so y = 3 - 4 = -1.
			AssertRect(new RectangleF(3, -1, 2, 8), roi.TransformedBounds.BoundingRect);
			Assert.Equal(4, roi.TransformedVertices.Length);
		}

		[Fact]
		public void ACompositeInvertsTheRoiItHoldsInsideAndGivesBothBackInPlace()
		{
			SingleROI outer = CreateRectangle(0, 0, 10, 10);
			SingleROI inner = CreateRectangle(4, 4, 6, 6);
			// Building the composite from both ROIs marks the one lying inside the other as
			// inverted and as a composite child. The outer ROI keeps its flags.
			CompositeROI composite = new CompositeROI(new ArrayList { outer, inner });

			Assert.True(inner.Inverted);
			Assert.False(outer.Inverted);
			Assert.True(inner.ParentIsComposite);
			AssertRect(new RectangleF(0, 0, 10, 10), composite.TransformedBounds.BoundingRect);
			AssertRect(new RectangleF(4, 4, 2, 2), inner.TransformedBounds.BoundingRect);

			// Moving the composite moves its children with it.
			ROITransformation t = composite.Transformation;
			t.Translation.X += 5;
			composite.Transformation = t;
			// Adding 5 to the composite's x translation moves the inner box from x 4 to 9, while y
			// stays at 4.
			AssertRect(new RectangleF(9, 4, 2, 2), inner.TransformedBounds.BoundingRect);

			// Destroy hands back both members and clears the inverted and composite-parent flags.
			// The inner ROI keeps the shifted position (9,4) it had inside the composite.
			ArrayList parts = composite.Destroy();
			Assert.Equal(2, parts.Count);
			Assert.False(inner.Inverted);
			Assert.False(inner.ParentIsComposite);
			AssertRect(new RectangleF(9, 4, 2, 2), inner.TransformedBounds.BoundingRect);
		}

		[Fact]
		public void ARoiSetNumbersItsMembersReusesFreedNumbersAndReportsTheirChanges()
		{
			// The repository is a shared singleton, and the set is registered under its ID, so the
			// lookup returns the same instance.
			ROISet set = ROIRepository.Instance.CreateROISet();
			Assert.Same(set, ROIRepository.Instance.GetROISet(set.ID));
			SingleROI first = CreateRectangle(0, 0, 1, 1);
			SingleROI second = CreateRectangle(0, 0, 1, 1);
			SingleROI third = CreateRectangle(0, 0, 1, 1);

			set.Add(first);
			set.Add(second);
			// Names follow the number given on Add, starting at 1.
			Assert.Equal("ROI1", first.Name);
			Assert.Equal("ROI2", second.Name);

			// Removing first frees number 1 and the next Add reuses it. Third therefore gets index
			// 1 and is returned by the indexer at position 0, ahead of second.
			set.Remove(first);
			set.Add(third);
			Assert.Equal(1, third.index);
			Assert.Same(third, set[0]);

			// A change of a member counts as a change of the set.
			uint before = set.SubjectEntry.Value.ChangeCount;
			second.ROIColor = Color.Fuchsia;
			Assert.True(set.SubjectEntry.Value.ChangeCount > before);

			// Adding a set to a set throws. Assert.Throws matches the exact type, so only a plain
			// Exception passes here.
			Assert.Throws<Exception>(() => set.Add(ROIRepository.Instance.CreateROISet()));
		}

		[Fact]
		public void ACloneOfATransformKeepsItsOriginCorner()
		{
			// World 0..100 on 200 x 100 pixels, counted from the right and from the top.
			ScaleTransform transform = new ScaleTransform();
			transform.DrawingArea = new RectangleF(0, 0, 200, 100);
			transform.XStart = EnumXOrigin.Right;
			transform.YStart = EnumYOrigin.Top;

			// Only the clone is queried, so these values show that XStart and YStart are copied
			// along with the drawing area.
			ScaleTransform copy = (ScaleTransform)transform.Clone();
			// 200 pixels span 100 world units, giving 2 px per unit. Counted from the right, x =
			// 200 - 25 * 2 = 150. The height is 100 px for 100 units, so from the top y = 25.
			Assert.Equal(150, copy.TransWorldToScreen_X(25), 3);
			Assert.Equal(25, copy.TransWorldToScreen_Y(25), 3);
		}

		[Fact]
		public void ALogLengthOfATransformIsCountedInDecades()
		{
			// x and y 1..1000 on 300 x 300 pixels: a decade is 100 pixels.
			ScaleTransform transform = new ScaleTransform();
			transform.DrawingArea = new RectangleF(0, 0, 300, 300);
			transform.SetWorldCoordinates(1, 1000, 1, 1000);

			// Three decades span 300 px. Forward, the argument is a ratio: 10 is one decade (100
			// px) and 100 is two (200 px). The reverse call returns decades, so 100 px gives 1.
			Assert.Equal(100, transform.TransLogWorldToScreenLenght_DX(10), 3);
			Assert.Equal(200, transform.TransLogWorldToScreenLenght_DY(100), 3);
			Assert.Equal(1, transform.TransLogScreenToWorldLenght_DY(100), 3);
		}

		[Fact]
		public void AMatrixComparedWithNullIsNotEqualToIt()
		{
			CommonDataStructures.Mathematics.LMSMatrix matrix = new CommonDataStructures.Mathematics.LMSMatrix(2, 2);
			CommonDataStructures.Mathematics.LMSMatrix none = null;

			// Compares a matrix with a null literal and with a null variable, and a null with
			// null. Any equality operator the type declares must therefore handle null on either
			// side without throwing.
			Assert.False(matrix == null);
			Assert.True(matrix != none);
			Assert.True(none == null);
		}

		#endregion

		#region Units

		[Fact]
		public void AQuantityIsShownWithTheFittingSIPrefix()
		{
			// In each case the prefix brings the number into the 1..1000 range: 2.5e-6 m becomes
			// 2.5 µm, 2.5e6 Hz becomes 2.5 MHz and 488e-9 m becomes 488 nm.
			Assert.Equal("2.5 \u00b5m", new LMSQuantity(0.0000025, "m").ToString());
			Assert.Equal("2.5 MHz", new LMSQuantity(2.5e6, "Hz").ToString());
			Assert.Equal("488 nm", new LMSQuantity(488e-9, "m").ToString());
		}

		[Fact]
		public void AQuantityRoundsToItsPrecisionAndKeepsZerosOnlyWhenAsked()
		{
			LMSQuantity q = new LMSQuantity(0.00123456, "s");
			// The precision counts decimals of the prefixed value, so 1.23456 ms rounds to 1.235
			// ms.
			Assert.Equal("1.235 ms", q.ToStringPrecision(3));
			q = new LMSQuantity(0.002, "s");
			// By default, trailing zeros after rounding are dropped. With ShowRoundedZeroDigits
			// set they stay, and "2.00" shows the default precision here is two decimals.
			Assert.Equal("2 ms", q.ToString());
			q.ShowRoundedZeroDigits = true;
			Assert.Equal("2.00 ms", q.ToString());
		}

		#endregion

		#region Attachments

		[Fact]
		public void LaserLinesSurviveTheirXmlAndAnotherAttachmentsNodeIsRefused()
		{
			AOTFAttachment aotf = new AOTFAttachment();
			// The indexer takes a wavelength in nm and says whether that line is on. A line set
			// false is still stored, as the read-back list shows.
			aotf[488] = true;
			aotf[405] = false;
			XmlElement node = aotf.ToXML();

			AOTFAttachment read = new AOTFAttachment();
			Assert.True(read.InitializeFromXML(node));
			// The list comes back ascending even though 488 was set first. A wavelength that was
			// never set reads false.
			Assert.Equal(new ushort[] { 405, 488 }, read.WavelengthList);
			Assert.True(read[488]);
			Assert.False(read[405]);
			Assert.False(read[561]);

			AOBSAttachment aobs = new AOBSAttachment();
			// The AOBS attachment refuses a node written by the AOTF attachment and takes no lines
			// from it.
			Assert.False(aobs.InitializeFromXML(node));
			Assert.Empty(aobs.WavelengthList);

			XmlElement broken = new AOTFAttachment().ToXML();
			XmlElement line = broken.OwnerDocument.CreateElement("LaserLine");
			line.SetAttribute("WaveLength", "not a number");
			broken.AppendChild(line);
			// A LaserLine whose WaveLength is not numeric makes reading return false instead of
			// throwing.
			Assert.False(read.InitializeFromXML(broken));
		}

		/// <summary>
		/// A bleach point of an older file version has no IsXY: it is read with its last unit
		/// index and counts as an xy point.
		/// </summary>
		[Fact]
		public void ABleachPointOfAnOlderFileWithoutIsXYIsRead()
		{
			BleachPointAttachment saved = new BleachPointAttachment();
			saved.Duration = 20;
			saved.ZPosition = 1.5;
			saved.LastUnitIndex = 7;
			XmlElement node = saved.ToXML();
			// Removing IsXY imitates the older format. The reader starts with IsXY false, so a
			// true result afterwards must come from reading the node.
			node.RemoveAttribute("IsXY");

			BleachPointAttachment read = new BleachPointAttachment();
			read.IsXY = false;
			Assert.True(read.InitializeFromXML(node));
			Assert.Equal(20u, read.Duration);
			Assert.Equal(7u, read.LastUnitIndex);
			Assert.True(read.IsXY);
		}

		#endregion

		#region Spectral database

		[Fact]
		public void ASpectrumIsSavedFoundByTypeAndNameAndReadBack()
		{
			// A unique folder keeps each run's database apart, and finally deletes it with its
			// contents.
			string folder = Path.Combine(Path.GetTempPath(), "cds-spectra-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			try
			{
				DataBaseManager dbm = new DataBaseManager("Spectrum", "Name", ".lsf");
				// Entries are keyed as "database/name", for example "User/FITC", as the query
				// result and Open show.
				dbm.AddDataBase(folder, "User");

				Spectrum fitc = new Spectrum(dbm.Create("User", "FITC"));
				fitc.Type = SpecrumType.Dye;
				fitc.Emission = 520;
				fitc.Save();
				Spectrum cube = new Spectrum(dbm.Create("User", "I3"));
				cube.Type = SpecrumType.FilterCube;
				cube.Save();

				SpectrumQuery query = new SpectrumQuery();
				query.AddType(SpecrumType.Dye);
				// An empty database name queries every database. The result maps the key to the
				// entry's name, and only the dye matches.
				Hashtable found = dbm.Query("", query.Selection);
				Assert.Single(found);
				Assert.Equal("FITC", found["User/FITC"]);

				// AddName narrows the same selection. Type Dye and name I3 together match nothing,
				// because I3 was saved as a filter cube.
				query.AddName("I3");
				Assert.Empty(dbm.Query("User", query.Selection));

				Spectrum read = new Spectrum(dbm.Open("User/FITC"));
				Assert.Equal(SpecrumType.Dye, read.Type);
				Assert.Equal(520, read.Emission);

				// Each of these throws: Open without a database part, Create of an existing name,
				// and Open in a database that was never added.
				Assert.Throws<Exception>(() => dbm.Open("FITC"));
				Assert.Throws<Exception>(() => dbm.Create("User", "FITC"));
				Assert.Throws<Exception>(() => dbm.Open("Other", "FITC"));
			}
			finally
			{
				Directory.Delete(folder, true);
			}
		}

		#endregion

		#region Data container nodes

		/// <summary>
		/// Builds a 2 x 2 image with one 8-bit green channel. x has stride 1 and y stride 2, each
		/// dimension is 1e-6 m long, and the image is created under ParentID with the memory size
		/// the description computes.
		/// </summary>
		private static DMImage NewImage(string Name, int ParentID)
		{
			DMImageDescription desc = new DMImageDescription();
			EDimIdentifier[] ids = { EDimIdentifier.eDim_x, EDimIdentifier.eDim_y };
			ulong[] strides = { 1, 2 };
			for (int i = 0; i < 2; ++i)
			{
				DMDimensionDescription dim = new DMDimensionDescription();
				dim.DimID = ids[i];
				dim.NumberOfElements = 2;
				dim.Length = 1e-6;
				dim.Unit = "m";
				dim.MemoryIncrement = new DMMemoryIncrement(strides[i], 0);
				desc.AddDimDescription(dim, true);
			}
			DMChannelDescription chan = new DMChannelDescription();
			chan.ChannelTag = EChannelTag.eChan_G;
			chan.Resolution = 8;
			chan.Max = 255;
			chan.NameOfMeasuredQuantity = "Intensity";
			chan.Unit = "";
			chan.LUTName = "Green";
			chan.MemoryOffset = new DMMemoryIncrement(0, 0);
			desc.AddChannelDescription(chan, true);
			return DMImage.CreateNewImage(Name, "", desc, desc.RequiredMemorySize, ParentID);
		}

		[Fact]
		public void TheExperimentManagerListsTheImagesOfAnElementAndFollowsItsChanges()
		{
			Assert.True(DataContainerClient.CreateAndInitInstance());
			DataContainerClient.Instance().LogOn("tester", "LAS AF");
			ExperimentManager.Init();
			DMExperiment experiment = DMExperiment.CreateNewExperiment("Nodes");
			DMCollection series = DMCollection.CreateNewCollection("Series", DMObject.EDMObjectChildTypeTest.KindOf);
			experiment.AddChild(series);
			DMImage first = NewImage("First", series.ElementID);
			NewImage("Second", series.ElementID);
			try
			{
				DCNode seriesNode = ExperimentManager.Instance.GetNode(series.ElementID);
				Assert.Equal("Series", seriesNode.Name);
				Assert.Equal(typeof(DMCollection), seriesNode.Type);
				Assert.Equal(experiment.ElementID, seriesNode.Parent.ElementID);

				// With false, only direct image children are listed: two for the series and none
				// for the experiment. With true the list descends and finds both.
				System.Collections.Generic.List<DCNode> images = ExperimentManager.CreateInputList(series.ElementID, typeof(DMImage), false);
				Assert.Equal(new[] { "First", "Second" }, images.ConvertAll(n => n.Name).ToArray());
				Assert.Equal(1, images[0].ImageDescription.NumberOfChannels);
				Assert.Empty(ExperimentManager.CreateInputList(experiment.ElementID, typeof(DMImage), false));
				Assert.Equal(2, ExperimentManager.CreateInputList(experiment.ElementID, typeof(DMImage), true).Count);
				// For an image ID the list holds the image itself, as the same node object reached
				// through the series.
				Assert.Same(images[0], ExperimentManager.CreateInputList(first.ElementID, typeof(DMImage), false)[0]);
				// An ID that no element has gives null rather than throwing.
				Assert.Null(ExperimentManager.Instance.GetNode(int.MaxValue));

				// A reported change of the series brings its new child in.
				int childrenState = seriesNode.ChildrenState.Value;
				NewImage("Third", series.ElementID);
				Hashtable changed = new Hashtable();
				changed[series.ElementID] = series.ElementID;
				// Firing the change message with the series ID in the table makes the node reload
				// its children. There are three afterwards, and ChildrenState takes a new value.
				new PostMessage_DataContainerChange(changed).Fire();
				Assert.Equal(3, seriesNode.Children.Count);
				Assert.NotEqual(childrenState, seriesNode.ChildrenState.Value);
			}
			finally
			{
				experiment.Delete();
			}
		}

		/// <summary>
		/// Hardware settings as the acquisition stores them with an image.
		/// </summary>
		private class HardwareSettingAttachment : DMAttachment
		{
			public override string Name { get { return "HardwareSetting"; } }
			public override string Application { get { return "LAS AF"; } }
			public override bool InitializeFromXML(XmlElement AttachmentNode) { return true; }
			/// <summary>
			/// Returns a fixed settings tree. It holds a user-name record with GFP, an objective
			/// with NA 1.40 and index 1.518, and two confocal blocks. Their active detectors are
			/// channel 2 (band 500..550) and channel 3 (600..680).
			/// </summary>
			public override XmlElement ToXML()
			{
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(
					"<HardwareSetting>" +
					"<ScannerSetting><ScannerSettingRecord Identifier=\"eDataSource\" Variant=\"0\"/>" +
					"<ScannerSettingRecord Identifier=\"sWFC1UserDefName\" Variant=\"GFP\"/></ScannerSetting>" +
					"<FilterSetting><FilterSettingRecord Attribute=\"NumericalAperture\" Variant=\"1.40\"/>" +
					"<FilterSettingRecord Attribute=\"RefractionIndex\" Variant=\"1.518\"/>" +
					"<FilterSettingRecord Attribute=\"ObjectiveName\" Variant=\"HCX PL APO 63x/1.40 OIL\"/></FilterSetting>" +
					"<ATLConfocalSettingDefinition><DetectorList><Detector IsActive=\"0\" Channel=\"1\"/><Detector IsActive=\"1\" Channel=\"2\"/></DetectorList>" +
					"<Spectro><Band Channel=\"2\" LeftWorld=\"500\" RightWorld=\"550\"/></Spectro></ATLConfocalSettingDefinition>" +
					"<ATLConfocalSettingDefinition><DetectorList><Detector IsActive=\"1\" Channel=\"3\"/></DetectorList>" +
					"<Spectro><Band Channel=\"3\" LeftWorld=\"600\" RightWorld=\"680\"/></Spectro></ATLConfocalSettingDefinition>" +
					"</HardwareSetting>");
				return doc.DocumentElement;
			}
		}

		[Fact]
		public void AnImagesHardwareSettingsGiveObjectiveSystemAndDetectorBands()
		{
			Assert.True(DataContainerClient.CreateAndInitInstance());
			DataContainerClient.Instance().LogOn("tester", "LAS AF");
			DMExperiment experiment = DMExperiment.CreateNewExperiment("Settings");
			try
			{
				DMImage image = NewImage("Image", experiment.ElementID);
				// Without the attachment the aperture reads 0.
				Assert.Equal(0.0, new XMLAnalysator_HardwareSettings(image).GetObjectiveNumAperture());
				image.SetAttachment(new HardwareSettingAttachment(), true);

				XMLAnalysator_HardwareSettings settings = new XMLAnalysator_HardwareSettings(image);
				Assert.Equal(1.40, settings.GetObjectiveNumAperture(), 6);
				Assert.Equal(1.518, settings.GetObjectiveRefractiveIndex(), 6);
				// The magnification is taken from the objective name, which contains 63x.
				Assert.Equal(63.0, settings.GetObjectiveMagnification(settings.GetObjectiveName()));
				Assert.Equal(EGUISystemType.eConfocal, settings.GetSystemType());
				// The only user-name record answers for index 1, and index 0 answers with an empty
				// string.
				Assert.Equal("GFP", settings.GetUserDefName(1));
				Assert.Equal("", settings.GetUserDefName(0));
				// With two confocal setting blocks the settings count as sequential.
				Assert.True(settings.GetIsSequential());

				// Channels count the active detectors of all settings in order.
				XMLAnalysator_HardwareSettings.WaveLengthData first = settings.GetEmmissionWavelengths(0);
				// Channel 0 is the first active detector: band 500..550, average 525. Channel 1 is
				// the next one: 600..680, average 640. The inactive detector is skipped, and index
				// 2 has none, so its average is 0.
				Assert.Equal(525.0, first.AverageWaveLenth());
				Assert.Equal(640.0, settings.GetEmmissionWavelengths(1).AverageWaveLenth());
				Assert.Equal(0.0, settings.GetEmmissionWavelengths(2).AverageWaveLenth());
				// The averages differ by 115 nm, which is inside a tolerance of 120 and outside
				// one of 50.
				Assert.True(first.IsInToleranceLimit(settings.GetEmmissionWavelengths(1), 120));
				Assert.False(first.IsInToleranceLimit(settings.GetEmmissionWavelengths(1), 50));
				first.OverwriteWaveLengthWithUserValue(520);
				Assert.Equal("520 nm", first.ToString());
			}
			finally
			{
				experiment.Delete();
			}
		}

		#endregion

		#region User paths

		[Fact]
		public void TheUserAndLogPathsAreThoseOfTheFullOrTheLiteProgram()
		{
			string home = Path.Combine(Path.GetTempPath(), "cds-home-" + Guid.NewGuid().ToString("N"));
			string oldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
			Directory.CreateDirectory(home);
			// On Unix, ApplicationData follows XDG_CONFIG_HOME, so the fact uses a fresh folder
			// and restores the old value in finally.
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
			try
			{
				string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

				LicenseHelper.IsFreeVersion = false;
				// Null resets the path to the default of the current edition, so it is called
				// after each change of the switch.
				AppEnvironment.SetUserDataPath(null);
				Assert.Equal(appData + @"\VelmeTro\LAS AF", AppEnvironment.GetUserDataPath());
				Assert.Equal(appData + @"\VelmeTro\LAS AF\Instrument Parameter Settings", AppEnvironment.GetUserSettingsPath());
				Assert.True(AppEnvironment.IsCurrentPathDefaultPath());
				// The subject-analyse log sits next to the executable, not in the user folder.
				Assert.Equal(AppEnvironment.GetExePath() + @"\SubjectManagerDump.log", AppEnvironment.GetDefaultSubjectAnalyseLogfileName());

				LicenseHelper.IsFreeVersion = true;
				AppEnvironment.SetUserDataPath(null);
				Assert.Equal(appData + @"\VelmeTro\LAS AF Lite", AppEnvironment.GetUserDataPath());
				// Only the end is compared; the file lies in the Lite user folder.
				Assert.EndsWith(@"\VelmeTro\LAS AF Lite\" + UserPathDiversionFile.FileName, AppEnvironment.GetUserPathDiversionFileName());
				// In the Lite edition this path is empty.
				Assert.Equal("", AppEnvironment.GetAlrinorSpectralDatabasePath());

				// A path set by hand is kept until the default is asked for again.
				AppEnvironment.SetUserDataPath(home);
				Assert.Equal(home, AppEnvironment.GetUserDataPath());
				Assert.False(AppEnvironment.IsCurrentPathDefaultPath());
			}
			finally
			{
				// The switch is restored before the reset, so that SetUserDataPath(null) picks the
				// full edition's default again.
				LicenseHelper.IsFreeVersion = false;
				AppEnvironment.SetUserDataPath(null);
				Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfig);
				Directory.Delete(home, true);
			}
		}

		#endregion
	}
}
