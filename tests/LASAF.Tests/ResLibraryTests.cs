/*
 * Checks that the shared ResObj.Instance returns strings, bitmaps and icons by name, and that two
 * cursors embedded in its assembly load at 32 pixels wide. An unknown name, or a name asked for as
 * the wrong kind of resource, gives an empty string or null and never an exception.
 */
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ResLibrary;
using Xunit;

namespace LASAF.Tests
{
    /// <summary>
    /// Strings, pictures and cursors of 005_ResLibrary, looked up by name as the program does.
    /// </summary>
    public class ResLibraryTests
    {
        [Fact]
        public void StringIsLookedUpByName()
        {
            // Texts are compared exactly, including the embedded newline, so any change to the
            // resource text fails this test.
            Assert.Equal("AF6000 LX", ResObj.Instance.GetString("eAF6000LX"));
            Assert.Equal("File already exists.\nChoose a different file or delete the old one.",
                ResObj.Instance.GetString("ID_AviExportFilter_MsgBox_FileExist"));
        }

        [Fact]
        public void PicturesAreLookedUpByName()
        {
            Bitmap bitmap = ResObj.Instance.GetBitmap("ID_ICON_ZOOM_OUT_24x24");
            Icon icon = ResObj.Instance.GetIcon("ID_ICON_LASAF");

            Assert.Equal(new Size(24, 24), bitmap.Size);
            Assert.Equal(32, icon.Width);
        }

        [Fact]
        public void HandCursorsLoadFromTheLibraryAssembly()
        {
            // Cursors are read as manifest resources of the assembly that defines ResObj's runtime
            // type, so these names must match the embedded resource names exactly.
            Assembly assembly = Assembly.GetAssembly(ResObj.Instance.GetType());
            foreach (string name in new[] { "ResLibrary.HandOpen.cur", "ResLibrary.HandClosed.cur" })
            {
                using (Stream stream = assembly.GetManifestResourceStream(name))
                using (Cursor cursor = new Cursor(stream))
                {
                    Assert.Equal(32, cursor.Size.Width);
                }
            }
        }

        [Fact]
        public void UnknownNameGivesEmptyStringAndNoPicture()
        {
            Assert.Equal(string.Empty, ResObj.Instance.GetString("ID_NoSuchResource"));
            Assert.Null(ResObj.Instance.GetBitmap("ID_NoSuchResource"));
            Assert.Null(ResObj.Instance.GetIcon("ID_NoSuchResource"));
            Assert.Null(ResObj.Instance.GetObject("ID_NoSuchResource"));
        }

        [Fact]
        public void NameOfAnotherKindGivesNoValue()
        {
            // Lookups are typed: a string asked for as a bitmap or an icon asked for as a bitmap
            // gives null, and a bitmap name asked for as a string gives an empty string, just as
            // an unknown name does.
            Assert.Null(ResObj.Instance.GetBitmap("eAF6000LX"));
            Assert.Null(ResObj.Instance.GetIcon("ID_ICON_ZOOM_OUT_24x24"));
            Assert.Null(ResObj.Instance.GetBitmap("ID_ICON_LASAF"));
            Assert.Equal(string.Empty, ResObj.Instance.GetString("ID_ICON_ZOOM_OUT_24x24"));
        }
    }
}
