using OutShare.OlItems.Common;
using TalleLix.Images;
using Xunit;

namespace Images.Tests
{
    public class ImagesTests
    {
        /// <summary>
        /// A folder kind's icon index picks its icon in both lists (the shared variant 13 further on
        /// in the small one); shortcuts have none.
        /// </summary>
        [Fact]
        public void FolderKindsPickTheirIconsFromBothLists()
        {
            var small = ImageList.olImages.Images.Keys;
            var large = ImageList.olImages32.Images.Keys;
            Assert.Equal(28, small.Count);
            Assert.Equal(13, large.Count);
            Assert.Equal("inbox.ico", small[TSIcons.GetOlIconIndex(OlFolderType.Inbox)]);
            Assert.Equal("Inbox32.gif", large[TSIcons.GetOlIconIndex(OlFolderType.Inbox)]);
            Assert.Equal("inbox_shared.ico", small[TSIcons.GetOlIconIndex(OlFolderType.Inbox) + 13]);
            Assert.Equal("folder.ico", small[TSIcons.GetOlIconIndex(OlFolderType.olMailFolder)]);
            Assert.Equal("sent_items.ico", small[TSIcons.GetOlIconIndex(OlFolderType.Sent)]);
            Assert.Equal("tasks32.gif", large[TSIcons.GetOlIconIndex(OlFolderType.TASK_FOLDER)]);
            Assert.Equal(-1, TSIcons.GetOlIconIndex(OlFolderType.ProxyContactsShortCut));
        }
    }
}
