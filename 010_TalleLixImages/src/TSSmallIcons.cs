/*
 * Wraps one ImageList of twenty-eight images loaded from this class's resource stream. Positions 0
 * to 12 follow the large list's folder order, and 13 to 25 hold the shared variants offset by 13,
 * for example inbox 5 and inbox_shared 18.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace TalleLix.Images
{
    public class TSSmallIcons : Component
    {
        /// <summary>
        /// Owns imageList1, so disposing it also disposes the list.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList imageList1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TSSmallIcons));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "calendar.ico");
            this.imageList1.Images.SetKeyName(1, "contacts.ico");
            this.imageList1.Images.SetKeyName(2, "deleted_items.ico");
            this.imageList1.Images.SetKeyName(3, "drafts.ico");
            this.imageList1.Images.SetKeyName(4, "folder.ico");
            this.imageList1.Images.SetKeyName(5, "inbox.ico");
            this.imageList1.Images.SetKeyName(6, "journal.ico");
            this.imageList1.Images.SetKeyName(7, "junkEmail.ico");
            this.imageList1.Images.SetKeyName(8, "notes.ico");
            this.imageList1.Images.SetKeyName(9, "outbox.ico");
            this.imageList1.Images.SetKeyName(10, "search_folders.ico");
            this.imageList1.Images.SetKeyName(11, "sent_items.ico");
            this.imageList1.Images.SetKeyName(12, "tasks.ico");
            this.imageList1.Images.SetKeyName(13, "calendar_shared.ico");
            this.imageList1.Images.SetKeyName(14, "contacts_shared.ico");
            this.imageList1.Images.SetKeyName(15, "deleted_items_shared.bmp");
            this.imageList1.Images.SetKeyName(16, "drafts_shared.ico");
            this.imageList1.Images.SetKeyName(17, "folder_shared.ico");
            this.imageList1.Images.SetKeyName(18, "inbox_shared.ico");
            this.imageList1.Images.SetKeyName(19, "journal_shared.bmp");
            this.imageList1.Images.SetKeyName(20, "junkEmail_shared.bmp");
            this.imageList1.Images.SetKeyName(21, "notes_shared.bmp");
            this.imageList1.Images.SetKeyName(22, "outbox_shared.bmp");
            this.imageList1.Images.SetKeyName(23, "search_folders_shared.bmp");
            this.imageList1.Images.SetKeyName(24, "sent_items_shared.ico");
            this.imageList1.Images.SetKeyName(25, "tasks_shared.ico");
            this.imageList1.Images.SetKeyName(26, "pst.bmp");
            this.imageList1.Images.SetKeyName(27, "sharedUse.bmp");

        }

        public System.Windows.Forms.ImageList ImageList
        {
            get
            {
                return imageList1;
            }
        }
        #endregion

        public TSSmallIcons()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Adds itself to the container before building the list.
        /// </summary>
        public TSSmallIcons(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }
    }
}
