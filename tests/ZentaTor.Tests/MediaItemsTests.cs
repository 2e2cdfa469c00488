/*
 * Tests the built-in demo clip list, the mapping from profile name to number, and XML round trips.
 * A list is saved with SaveObjToString, written to a temp file and read back with LoadObj, which
 * gives null for unreadable input instead of throwing.
 */
using System.IO;
using Xunit;

namespace ZentaTor.Tests
{
    public class MediaItemsTests
    {
        [Fact]
        public void BuiltInListHasTheDemoClipWithTheMovieProfile()
        {
            MediaItems items = MediaItems.LoadInStoreDemoContent();

            MediaItemInfo clip = Assert.Single(items.ItemsGroup);
            Assert.Equal("Demo-Content.wmv", clip.MediaFile);
            Assert.Equal(1, clip.Index);
            Assert.Equal(3, clip.ProfileValue);
        }

        [Fact]
        public void ProfileValueIgnoresCaseAndGivesZeroForAnUnknownName()
        {
            // Mixed case still matches, so "vOICE" maps to 5.
            Assert.Equal(5, new MediaItemInfo { Profile = "vOICE" }.ProfileValue);
            Assert.Equal(0, new MediaItemInfo { Profile = "Concert" }.ProfileValue);
        }

        [Fact]
        public void ClipListRoundTripsThroughXmlAndRejectsWhatIsNotOne()
        {
            string file = Path.GetTempFileName();
            try
            {
                File.WriteAllText(file, MediaItems.SaveObjToString(MediaItems.LoadInStoreDemoContent()));
                MediaItemInfo clip = Assert.Single(MediaItems.LoadObj(file).ItemsGroup);
                Assert.Equal("Demo-Content.wmv", clip.MediaFile);
                Assert.Equal("01:08", clip.Duration);
                Assert.Equal("Movie", clip.Profile);

                // Valid XML with a different root element is not a clip list.
                File.WriteAllText(file, "<Other/>");
                Assert.Null(MediaItems.LoadObj(file));
            }
            finally
            {
                // Deleting in finally removes the temp file even when an assertion fails.
                File.Delete(file);
            }
            Assert.Null(MediaItems.LoadObj(""));
        }
    }
}
