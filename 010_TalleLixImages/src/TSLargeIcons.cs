/*
 * Wraps one ImageList holding thirteen folder images, keyed by file name at positions 0 through
 * 12, loaded from this class's resource stream. Both constructors build it through
 * InitializeComponent, and the ImageList property exposes it.
 */
using System.ComponentModel;
using System.Windows.Forms;
using OutShare.OlItems.Common;

namespace TalleLix.Images
{
    public class TSLargeIcons : Component
    {
        /// <summary>
        /// This container owns imageList1, so disposing the component also disposes the list.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TSLargeIcons));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Calendar32.gif");
            this.imageList1.Images.SetKeyName(1, "contacts32.gif");
            this.imageList1.Images.SetKeyName(2, "deleted_items.ico");
            this.imageList1.Images.SetKeyName(3, "drafts32.gif");
            this.imageList1.Images.SetKeyName(4, "folder32.gif");
            this.imageList1.Images.SetKeyName(5, "Inbox32.gif");
            this.imageList1.Images.SetKeyName(6, "journal.ico");
            this.imageList1.Images.SetKeyName(7, "junkEmail.ico");
            this.imageList1.Images.SetKeyName(8, "notes.ico");
            this.imageList1.Images.SetKeyName(9, "outbox32.gif");
            this.imageList1.Images.SetKeyName(10, "search_folders.ico");
            this.imageList1.Images.SetKeyName(11, "Sent32.gif");
            this.imageList1.Images.SetKeyName(12, "tasks32.gif");

        }

        /// <summary>
        /// Returns the same instance on every call, so all callers share one list.
        /// </summary>
        public System.Windows.Forms.ImageList ImageList
        {
            get
            {
                return imageList1;
            }
        }

        #endregion


        public TSLargeIcons()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Adds itself to the container first, so disposing the container also disposes this
        /// component.
        /// </summary>
        public TSLargeIcons(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }
    }

}
