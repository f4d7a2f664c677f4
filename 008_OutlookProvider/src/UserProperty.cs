/*
 * Wraps one MOM user property and forwards each member to its MOM._UserProperty interface.
 * Formula, the validation members and Value are read-write. Name, Type, Parent and IsUserProperty
 * are read-only, and Delete forwards removal to MOM.
 */
using System;



namespace OutlookProvider
{
    public class UserProperty
    {

        private bool disposed = false;
       
        private  MOM.UserProperty momUserProperty;

        internal UserProperty(object obj)
        {
            momUserProperty = (MOM.UserProperty)obj;
        }

        public string Formula
        {
            set { ((MOM._UserProperty)momUserProperty).Formula = value; }
            get { return ((MOM._UserProperty)momUserProperty).Formula; }
        }

        public string ValidationFormula
        {
            set { ((MOM._UserProperty)momUserProperty).ValidationFormula = value; }
            get { return ((MOM._UserProperty)momUserProperty).ValidationFormula; }
        }

        public string ValidationText
        {
            set { ((MOM._UserProperty)momUserProperty).ValidationText = value; }
            get { return ((MOM._UserProperty)momUserProperty).ValidationText; }
        }

        /// <summary>
        /// Typed object and passed to MOM unchanged; this wrapper does no conversion against Type.
        /// </summary>
        public object Value
        {
            set { ((MOM._UserProperty)momUserProperty).Value = value; }
            get { return ((MOM._UserProperty)momUserProperty).Value;}
        }

        public object Parent
        {
            get { return NameSpace.WrapObject(((MOM._UserProperty)momUserProperty).Parent); }
        }

        public string Name
        {
            get { return ((MOM._UserProperty)momUserProperty).Name; }
        }

        public OlUserPropertyType Type
        {
            // Reads MOM's momType and casts it numerically to OlUserPropertyType, so a number with
            // no matching member is returned as is, not rejected.
            get { return (OlUserPropertyType)((MOM._UserProperty)momUserProperty).momType; }
        }

        public bool IsUserProperty
        {
            get { return ((MOM._UserProperty)momUserProperty).IsUserProperty; }
        }

        public void Delete()
        {
            ((MOM._UserProperty)momUserProperty).Delete();
        }
    }
}
