using System;
using TeamServer.Client.SDK;
using Microsoft.Win32;
using System.IO;
using TeamServer.Logger;
using OutShare.OlItems.Common;
using OutlookProvider;



namespace TeamServer.Client.OutlookItems
{
    [Serializable]
    public class OlException
    {
        private bool deleted;
        public bool Deleted
        {
            get { return deleted; }
            set { deleted = value; }
        }

        private DateTime originalDate;
        public DateTime OriginalDate
        {
            get { return (originalDate.Date == OlItem.MaxDate) ? OlItem.MaxDate : originalDate.AddHours(-timeZoneDiff); }
            set { originalDate = (value.Date == OlItem.MaxDate) ? OlItem.MaxDate : value.AddHours(timeZoneDiff); }
        }
        
       private byte[] item;

        int timeZoneDiff = (int)Math.Round((DateTime.Now.ToUniversalTime() - DateTime.Now).TotalHours);

        public OlException() { }
        public OlException(OutlookProvider.Exception ex)
        {
            Deleted = ex.Deleted;
            OriginalDate = (ex.OriginalDate != OlItem.OutlookWrongDate) ? ex.OriginalDate : OlItem.MaxDate ;
            if (deleted)
                return;

            AppointmentItem aItem = ex.AppointmentItem;
            if ((object)aItem == null)
                return;

            string itemClass = OlItem.GetMessageClass(OutlookItemType.Meeting) + Guid.NewGuid() ;
            if (itemClass.Length > 255)
                itemClass = itemClass.Substring(itemClass.Length - 255);

            TSFolder mf = TSSession.CurrentSession.RootFolder.PrivateFolder;
            OlAppointmentItem oItem = (OlAppointmentItem)mf.Items.Add(itemClass, 24).Item;

            //Set Params
            oItem.SetProps(aItem, aItem);

            oItem.End = oItem.End.AddHours(timeZoneDiff);
            oItem.RecurrenceEndTime = oItem.RecurrenceEndTime.AddHours(timeZoneDiff);
            oItem.RecurrenceStartTime = oItem.RecurrenceStartTime.AddHours(timeZoneDiff);
            oItem.ReplyTime = oItem.ReplyTime.AddHours(timeZoneDiff);
            oItem.Start = oItem.Start.AddHours(timeZoneDiff);

            using (MemoryStream ms = new MemoryStream())
            {
                var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                formatter.Serialize(ms, oItem);
                item = ms.GetBuffer();
            }
            mf.Dispose(true);
            mf = null;
        }

        /// <summary>
        /// Gets the item's parameters for this exception
        /// </summary>
        /// <returns>item's parameters for this exception</returns>
        public OlAppointmentItem GetItem()
        {
            if (item != null)
            {
                using (MemoryStream ms = new MemoryStream(item))
                {
                    var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    formatter.Binder = new OlRecurrencePatternBinder();
                    OlAppointmentItem oItem = (OlAppointmentItem)formatter.Deserialize(ms);

                    oItem.End = oItem.End.AddHours(-timeZoneDiff);
                    oItem.RecurrenceEndTime = oItem.RecurrenceEndTime.AddHours(-timeZoneDiff);
                    oItem.RecurrenceStartTime = oItem.RecurrenceStartTime.AddHours(-timeZoneDiff);
                    oItem.ReplyTime = oItem.ReplyTime.AddHours(-timeZoneDiff);
                    oItem.Start = oItem.Start.AddHours(-timeZoneDiff);

                    return oItem;
                }
            }
            return null;
        }
    }
}
