using System;

namespace OutlookProvider
{
    public class PostItem : BaseItem
    {
        private MOM.PostItem momPostItem;

        internal PostItem(object obj)
        {
            momPostItem = (MOM.PostItem)obj;
        }

        protected override object momObject
        {
            get { return momPostItem; }
            set { momPostItem = (MOM.PostItem)value; }
        }

        public override string Subject
        {
            get { return ((MOM._PostItem)momPostItem).Subject; }
            set { ((MOM._PostItem)momPostItem).Subject = value; }
        }

        public override string Body
        {
            get { return ((MOM._PostItem)momPostItem).Body; }
            set { ((MOM._PostItem)momPostItem).Body = value; }
        }

        public override DateTime CreationTime
        {
            get { return ((MOM._PostItem)momPostItem).CreationTime; }
        }

        public override DateTime LastModificationTime
        {
            get { return ((MOM._PostItem)momPostItem).LastModificationTime; }
        }

        public override void Save()
        {
            ((MOM._PostItem)momPostItem).Save();
        }

        public override void SaveAs(string Path, object varType)
        {
            ((MOM._PostItem)momPostItem).SaveAs(Path, varType);
        }

        public override object get_Fields(int PropTag)
        {
            return ((MOM._PostItem)momPostItem).get_Fields(PropTag);
        }

        public override void set_Fields(int PropTag, object Value)
        {
            ((MOM._PostItem)momPostItem).set_Fields(PropTag, Value);
        }

        public override int GetIDsFromNames(string GUID, object ID)
        {
            return ((MOM._PostItem)momPostItem).GetIDsFromName(GUID, ID);
        }
    }
}
