namespace TalleLix.Images
{
    /// <summary>
    /// The Outlook folder icons the dialogs share, each list made once: olImages the small icons
    /// (TSSmallIcons), olImages32 the large ones (TSLargeIcons).
    /// </summary>
    public static class ImageList
    {
        private static TSSmallIcons smallIcons;
        private static TSLargeIcons largeIcons;

        public static System.Windows.Forms.ImageList olImages
        {
            get
            {
                if (smallIcons == null)
                    smallIcons = new TSSmallIcons();
                return smallIcons.ImageList;
            }
        }

        public static System.Windows.Forms.ImageList olImages32
        {
            get
            {
                if (largeIcons == null)
                    largeIcons = new TSLargeIcons();
                return largeIcons.ImageList;
            }
        }
    }
}
