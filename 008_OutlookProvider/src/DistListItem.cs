using System;

namespace OutlookProvider
{
    public class DistListItem : BaseItem
    {
        private MOM.DistListItem momDistListItem;

        internal DistListItem(object obj)
        {
            momDistListItem = (MOM.DistListItem)obj;
        }

        protected override object momObject
        {
            get { return momDistListItem; }
            set { momDistListItem = (MOM.DistListItem)value; }
        }

        public override string Subject
        {
            get { return ((MOM._DistListItem)momDistListItem).Subject; }
            set { ((MOM._DistListItem)momDistListItem).Subject = value; }
        }

        public override string Body
        {
            get { return ((MOM._DistListItem)momDistListItem).Body; }
            set { ((MOM._DistListItem)momDistListItem).Body = value; }
        }

        public override DateTime CreationTime
        {
            get { return ((MOM._DistListItem)momDistListItem).CreationTime; }
        }

        public override DateTime LastModificationTime
        {
            get { return ((MOM._DistListItem)momDistListItem).LastModificationTime; }
        }

        public override void Save()
        {
            ((MOM._DistListItem)momDistListItem).Save();
        }

        public override void SaveAs(string Path, object varType)
        {
            ((MOM._DistListItem)momDistListItem).SaveAs(Path, varType);
        }

        public override object get_Fields(int PropTag)
        {
            return ((MOM._DistListItem)momDistListItem).get_Fields(PropTag);
        }

        public override void set_Fields(int PropTag, object Value)
        {
            ((MOM._DistListItem)momDistListItem).set_Fields(PropTag, Value);
        }

        public override int GetIDsFromNames(string GUID, object ID)
        {
            return ((MOM._DistListItem)momDistListItem).GetIDsFromNames(GUID, ID);
        }
    }
}
