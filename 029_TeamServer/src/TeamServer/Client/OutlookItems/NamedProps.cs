using System;
using System.Runtime.Serialization.Formatters.Binary;
using TeamServer.Client.SDK;
using TeamServer.Logger;
using TeamServer.Client.OutlookItems.Synchronization;
using TeamServer.Utils;
using OutlookProvider;
using Exception = System.Exception;
using System.Windows.Forms;
using TalleLix.Images;
using OutShare.OlItems.Common;


namespace TeamServer.Client.OutlookItems
{
    ///http://msdn.microsoft.com/en-us/library/ms526709%28EXCHG.10%29.aspx
    ///http://social.msdn.microsoft.com/Forums/en-US/exchangesvrdevelopment/thread/a44e35a4-5067-4109-8907-8ae8847dd89a
    ///http://msdn.microsoft.com/en-us/library/ms527791.aspx
    ///http://msdn.microsoft.com/en-us/library/ms529865.aspx
    ///http://support.microsoft.com/kb/207629
    public static class PropertyTypes
    {
        #region Constants
        public static readonly int PT_UNSPECIFIED = 0x0000;
        public static readonly int PT_NULL = 0x0001;
        public static readonly int PT_I2 = 0x0002;
        public static readonly int PT_SHORT = 0x0002;
        public static readonly int PT_I4 = 0x0003;
        public static readonly int PT_LONG = 0x0003;
        public static readonly int PT_R4 = 0x0004;
        public static readonly int PT_FLOAT = 0x0004;
        public static readonly int PT_R8 = 0x0005;
        public static readonly int PT_DOUBLE = 0x0005;
        public static readonly int PT_CURRENCY = 0x0006;
        public static readonly int PT_APPTIME = 0x0007;
        public static readonly int PT_ERROR = 0x000a;
        public static readonly int PT_BOOLEAN = 0x000b;
        public static readonly int PT_OBJECT = 0x000d;
        public static readonly int PT_I8 = 0x0014;
        public static readonly int PT_LONGLONG = 0x0014;
        public static readonly int PT_STRING8 = 0x001E;
        public static readonly int PT_UNICODE = 0x001F;
        public static readonly int PT_SYSTIME = 0x0040;
        public static readonly int PT_CLSID = 0x0048;
        public static readonly int PT_BINARY = 0x0102;
        #endregion Constants
    }
    public static class NamedProps
    {

        #region Helper Methods

        /// <summary>
        /// To Save a Named prop you have to first Create the named prop
        /// by calling GetIDsFromNames Method from the item.
        /// After creating the prop the property id will be Combination or the guidProps+lIDPropName+PropType
        /// The guidProps+lIDPropName is Short Int ID created by the system using the SetIDsFromNames
        /// The PropType is one of the the PropertyTypes Class constant that have the ID of each type.
        /// </summary>
        public static void SetNamedPropValue(string strGuid, int paramType, object id, AppointmentItem safeObject, object value)
        {
            try
            {
                   int lngProp = 0;
                   ServiceBase.Instance.Debug("Before GetIDsFromNames* : "+id.ToString());
                  lngProp = safeObject.GetIDsFromNames(strGuid, id);
                  ServiceBase.Instance.Debug("After GetIDsFromNames* : " + id.ToString());
                  lngProp = lngProp | paramType;
                  safeObject.set_Fields(lngProp, value);
            }
            catch (Exception ex)
            {
                 ServiceBase.Instance.Error("Set Named Property (" + strGuid + "," + paramType + "," + id + ") Error :" + ex.Message);
                 ServiceBase.Instance.StackTrace(ex);
            }
        }
        public static void SetNamedPropValue(string strGuid, int paramType, object id, ContactItem safeObject, object value)
        {
            try
            {
                int lngProp = 0;
                  ServiceBase.Instance.Debug("Before GetIDsFromNames** : " + id.ToString());
                lngProp = safeObject.GetIDsFromNames(strGuid, id);
                ServiceBase.Instance.Debug("After GetIDsFromNames** : " + id.ToString());
                lngProp = lngProp | paramType;
                safeObject.set_Fields(lngProp, value);
            }
            catch (Exception ex)
            {
                 ServiceBase.Instance.Error("Set Named Property (" + strGuid + "," + paramType + "," + id + ") Error :" + ex.Message);
                 ServiceBase.Instance.StackTrace(ex);;
            }
        }
        /// <summary>
        /// To Get a named Property.
        /// First Get the prop id using the Safe get_IDsFromNames
        /// Second join the proper id with the prop type
        /// Then Call get_Fields using the Safe Object.
        /// In all case use the Properties defined in constants
        /// </summary>
        public static object GetNamedPropValue(string strGuid, int paramType, object id, AppointmentItem safeObject)
        {
            try
            {
                int lngProp = 0;
                lngProp = safeObject.GetIDsFromNames(strGuid, id);
                lngProp = lngProp | paramType;
                return safeObject.get_Fields(lngProp);
            }
            catch (Exception ex)
            {
                ServiceBase.Instance.Error("Get Named Property (" + strGuid + "," + paramType + "," + id + ") Error :" + ex.Message);
                ServiceBase.Instance.StackTrace(ex);
                return null;
            }
        }
        public static object GetNamedPropValue(string strGuid, int paramType, object id, ContactItem safeObject)
        {
            try
            {
                int lngProp = 0;
                lngProp = safeObject.GetIDsFromNames(strGuid, id);
                lngProp = lngProp | paramType;
                return safeObject.get_Fields(lngProp);
            }
            catch (Exception ex)
            {
                ServiceBase.Instance.Error("Get Named Property (" + strGuid + "," + paramType + "," + id + ") Error :" + ex.Message);
                ServiceBase.Instance.StackTrace(ex);
                return null;
            }
        }
        public static object GetNamedPropValue(string strGuid, int paramType, object id, MeetingItem safeObject)
        {
            try
            {
                int lngProp = 0;
                lngProp = safeObject.GetIDsFromNames(strGuid, id);
                lngProp = lngProp | paramType;
                return safeObject.get_Fields(lngProp);
            }
            catch (Exception ex)
            {
                 ServiceBase.Instance.Error("Get Named Property (" + strGuid + "," + paramType + "," + id + ") Error :" + ex.Message);
                 ServiceBase.Instance.StackTrace(ex);
                return null;
            }
        }
        public static object GetNamedPropValue(string strGuid, int paramType, object id, TaskItem safeObject)
        {
            try
            {
                int lngProp = 0;
                lngProp = safeObject.GetIDsFromNames(strGuid, id);
                lngProp = lngProp | paramType;
                return safeObject.get_Fields(lngProp);
            }
            catch (Exception ex)
            {
                ServiceBase.Instance.Error("Get Named Property (" + strGuid + "," + paramType + "," + id + ") Error :" + ex.Message);
                ServiceBase.Instance.StackTrace(ex);
                return null;
            }
        }

        #endregion Helper Methods

       

        // NAMED PROPERTIES
        
        public static void SetAppointmentLabel(AppointmentItem safeObject, int value)
        {
            NamedProps.SetNamedPropValue(NamedPropsGUIDs.APPOINTMENT_LABEL, PropertyTypes.PT_LONG, NamedPropsIDs.APPOINTMENT_LABEL, safeObject, value);
        }
        public static void SetContactFlagDueBy(ContactItem safeObject, DateTime value)
        {
            /*No Value*/
            if (value.Date == OlItem.MaxDate)
            {
                value = OlItem.OutlookWrongDate;
            }
            else
            {
                value = value.AddHours(-OlItem.UTCDiff);
            }
            NamedProps.SetNamedPropValue(NamedPropsGUIDs.CONTACT_FLAG_DUE_BY, PropertyTypes.PT_SYSTIME, NamedPropsIDs.CONTACT_FLAG_DUE_BY, safeObject, value);
        }
        public static void SetContactFlagRequest(ContactItem safeObject, string value)
        {
            NamedProps.SetNamedPropValue(NamedPropsGUIDs.CONTACT_FLAG_REQUEST, PropertyTypes.PT_STRING8, NamedPropsIDs.CONTACT_FLAG_REQUEST, safeObject, value);
        }

        //GET
        public static int GetAppointmentLabel(AppointmentItem safeObject)
        {
            return Convert.ToInt32(NamedProps.GetNamedPropValue(NamedPropsGUIDs.APPOINTMENT_LABEL, PropertyTypes.PT_LONG, NamedPropsIDs.APPOINTMENT_LABEL, safeObject));
        }
        public static string GetAppointmentRecurrencePatternStr(AppointmentItem safeObject)
        {
            return Convert.ToString(NamedProps.GetNamedPropValue(NamedPropsGUIDs.APPOINTMENT_RECURRENCE_PATTERN_STR, PropertyTypes.PT_STRING8, NamedPropsIDs.APPOINTMENT_RECURRENCE_PATTERN_STR, safeObject));
        }
        public static DateTime GetMeetingStart(MeetingItem safeObject)
        {
            object dtm = NamedProps.GetNamedPropValue(NamedPropsGUIDs.APPOINTMENT_START, PropertyTypes.PT_SYSTIME, NamedPropsIDs.APPOINTMENT_START, safeObject);
            if (dtm == null || Convert.ToDateTime(dtm).Date == OlItem.OutlookWrongDate) //if the object is null then the date is invalid
                return OlItem.MaxDate;
            else
                return Convert.ToDateTime(dtm).AddHours(OlItem.UTCDiff);
        }
        public static DateTime GetMeetingEnd(MeetingItem safeObject)
        {
            object dtm = NamedProps.GetNamedPropValue(NamedPropsGUIDs.APPOINTMENT_END, PropertyTypes.PT_SYSTIME, NamedPropsIDs.APPOINTMENT_END, safeObject);
            if (dtm == null || Convert.ToDateTime(dtm).Date == OlItem.OutlookWrongDate) //if the object is null then the date is invalid
                return OlItem.MaxDate;
            else
                return Convert.ToDateTime(dtm).AddHours(OlItem.UTCDiff);
        }
        public static bool GetMeetingAllDayEvent(MeetingItem safeObject)
        {
            return Convert.ToBoolean(NamedProps.GetNamedPropValue(NamedPropsGUIDs.APPOINTMENT_ALL_DAY_EVENT, PropertyTypes.PT_BOOLEAN, NamedPropsIDs.APPOINTMENT_ALL_DAY_EVENT, safeObject));
        }
        public static int GetMeetingDuration(MeetingItem safeObject)
        {
            return Convert.ToInt32(NamedProps.GetNamedPropValue(NamedPropsGUIDs.APPOINTMENT_DURATION, PropertyTypes.PT_LONG, NamedPropsIDs.APPOINTMENT_DURATION, safeObject));
        }
        public static bool GetMeetingIsRecurring(MeetingItem safeObject)
        {
            return Convert.ToBoolean(NamedProps.GetNamedPropValue(NamedPropsGUIDs.APPOINTMENT_IS_RECURRING, PropertyTypes.PT_BOOLEAN, NamedPropsIDs.APPOINTMENT_IS_RECURRING, safeObject));
        }
        public static string GetMeetingLocation(MeetingItem safeObject)
        {
            return Convert.ToString(NamedProps.GetNamedPropValue(NamedPropsGUIDs.APPOINTMENT_LOCATION, PropertyTypes.PT_STRING8, NamedPropsIDs.APPOINTMENT_LOCATION, safeObject));
        }
        public static OutlookMeetingStatus GetMeetingStatus(MeetingItem safeObject)
        {
            return (OutlookMeetingStatus)Convert.ToInt32(NamedProps.GetNamedPropValue(NamedPropsGUIDs.MEETING_STATUS, PropertyTypes.PT_LONG, NamedPropsIDs.MEETING_STATUS, safeObject));
        }
        public static DateTime GetContactFlagDueBy(ContactItem safeObject)
        {
            object dtm = NamedProps.GetNamedPropValue(NamedPropsGUIDs.CONTACT_FLAG_DUE_BY, PropertyTypes.PT_SYSTIME, NamedPropsIDs.CONTACT_FLAG_DUE_BY, safeObject);
            if (dtm == null || Convert.ToDateTime(dtm).Date == OlItem.OutlookWrongDate) //if the object is null then the date is invalid
                return OlItem.MaxDate;
            else
                return Convert.ToDateTime(dtm).AddHours(OlItem.UTCDiff);
        }
        public static string GetContactFlagRequest(ContactItem safeObject)
        {
            return Convert.ToString(NamedProps.GetNamedPropValue(NamedPropsGUIDs.CONTACT_FLAG_REQUEST, PropertyTypes.PT_STRING8, NamedPropsIDs.CONTACT_FLAG_REQUEST, safeObject));
        }



    }
}
