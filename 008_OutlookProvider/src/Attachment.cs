namespace OutlookProvider
{
    public class Attachment
    {
        private MOM.Attachment momAttachment;

        internal Attachment(object obj)
        {
            momAttachment = (MOM.Attachment)obj;
        }

        public string DisplayName
        {
            get { return momAttachment.DisplayName; }
        }

        public string FileName
        {
            get { return momAttachment.FileName; }
        }

        public int Position
        {
            get { return momAttachment.Position; }
        }

        public int Size
        {
            get { return momAttachment.Size; }
        }

        /// <summary>
        /// MOM names this property momType.
        /// </summary>
        public OlAttachmentType Type
        {
            get { return (OlAttachmentType)momAttachment.momType; }
        }

        public void SaveAsFile(string Path)
        {
            momAttachment.SaveAsFile(Path);
        }
    }
}
