/*
 * Holds the common fields of a shared Outlook item (body, importance, type, categories,
 * sensitivity, size, links, subject, read state, binary content, times and subject prefix) on top
 * of the team-server item. Data comes in by two paths: the deserializing constructor reads a
 * SerializationInfo, and InitializeProperties reads the property bag of GenItem. It goes out by
 * two matching paths: GetObjectData and SaveProperties. Save and GetDataSetAndPrepare both call
 * SaveProperties first, so GenItem carries the current field values before the base stores it or
 * builds an update DataSet. Bin travels only through the GenItem path, never through
 * serialization.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using System.IO;
using OutShare.OlItems.Common;
using TeamServer.Client.SDK;
using TeamServer.Classes;
using TeamServer.Interfaces;
using TeamServer.Client;
using TeamServer.Logger;

namespace TeamServer.Client.OutlookItems
{
  /// <summary>
  /// Serialization is custom: the protected SerializationInfo constructor and GetObjectData read
  /// and write the same keys.
  /// </summary>
  [Serializable]

  public class OlItem: TeamServer.Client.SDK.TSItem
  {

    #region "Constants"

    private static readonly string classGUID = "6A7E713E-709C-476a-83A6-E8E847CFFDDB";
    private static readonly int classID = 22;
    
    #endregion

    #region "Properties"

      // Correction for time box on TS server (min/max allowable times on SQL server 
      // and .Net are different)
      public static readonly DateTime OutlookWrongDate = new DateTime(4501, 1, 1);

      /// <summary>
      /// DateTime.MaxValue.Date is 9999-12-31 at midnight; the load paths use this same value as
      /// the "no date" fallback.
      /// </summary>
      public static readonly DateTime MaxDate = DateTime.MaxValue.Date;

      protected string body = "";
      protected string categories = "";

      /// <summary>
      /// These names are the keys in both the SerializationInfo and the GenItem property bag, so
      /// renaming one makes stored data under the old key fall back to its default on load.
      /// </summary>
      public static readonly string NameColName = "Name";
      public static readonly string BodyColName = "Body";

      public static readonly string CategoriesColName = "Categories";

      public static readonly string OlItemSizeColName = "OlItemSize";
      public static readonly string ImportanceColName = "Importance";
      public static readonly string ItemTypeColName = "ItemType";
      public static readonly string SensitivityColName = "Sensitivity";
      public static readonly string SubjectColName = "Subject";
      public static readonly string UnReadColName = "UnRead";
      public static readonly string BinColName = "ItemBin";
      public static readonly string CreationTimeColName = "CreationTime";
      public static readonly string LastModificationTimeColName = "LastModificationTime";
      public static readonly string LinksColName = "Links";
      public static readonly string SharedOnColName = "Shared";
      public static readonly string SubjectPrefixColName = "SubjectPrefix";
      public static readonly string AttachmentsExcludedPropName = "AttsExcluded";
      public static readonly string PropsChanged = "PropsChanged";

      protected int olItemSize;

	    protected OutlookImportance importance;

      /// <summary>
      /// Local zone offset from UTC in hours, including fractional hours for half-hour zones.
      /// </summary>
      public static double UTCDiff
      {
          // Evaluated against DateTime.Now on every read, so the value follows daylight-saving
          // changes, e.g. 5.5 for a zone at UTC+5:30.
          get
          {
              return TimeZone.CurrentTimeZone.GetUtcOffset(System.DateTime.Now).TotalHours;
          }
      }
		  
  		
      public string Body
      {
          get { return this.body; }
      }

		  public OutlookImportance Importance
		  {
			  get 
			  {
				  return this.importance;
			  }
			  set 
			  {
				  this.importance = value;
			  }
		  }

		  protected OutlookItemType itemType;
		  public OutlookItemType ItemType
		  {
			  get 
			  {
				  return this.itemType;
			  }
			  set 
			  {
				  this.itemType = value;
			  }
		  }

		  /// <summary>
		  /// Stored form is wrapped as "; a; b; " and the getter strips one leading and one
		  /// trailing "; " from a copy, leaving the stored field wrapped.
		  /// </summary>
		  public string Categories
		  {
			  get
			  {
          // A null value, which happens after a failed load in either path, reads as "".
          if(this.categories == null) return "";
          string res = this.categories;
          // Example: "; a; b; " loses "; " at each end and yields "a; b"; a value with no wrapping
          // passes through unchanged.
          if(res.StartsWith("; "))
            res = res.Substring(2);
          if(res.EndsWith("; "))
            res = res.Substring(0, res.Length-2);
				  return res;
			  }
			  set		
			  {
				  this.categories = value;
          // Null and "" are stored as they are, with no wrapping; the getter then returns "" for
          // both.
          if(!String.IsNullOrEmpty(this.categories))
          {
            // The original value is checked at each end, so "x" becomes "; x" and then "; x; ",
            // while "; x" only gains the tail.
            if(!value.StartsWith("; "))
              this.categories = "; " + this.categories;
            if(!value.EndsWith("; "))
              this.categories = this.categories + "; ";
          }
			  }
		  }


	    protected OutlookSensitivity sensitivity;
		  public OutlookSensitivity Sensitivity
		  {
			  get 
			  {
				  return this.sensitivity;
			  }
			  set
			  {
				  this.sensitivity = value;
			  }
		  }



		  public int OlItemSize
		  {
			  get 
			  {
				  return this.olItemSize;
			  }
			  set 
			  {
				  this.olItemSize = value;
			  }
		  }

		  protected string subject = "";
		  public string Subject
		  {
			  get 
			  {
				  return this.subject;
			  }
			  set 
			  {
				  this.subject = value;
			  }
		  }

		  protected bool unRead = true;
		  public bool UnRead
		  {
			  get 
			  {
				  return this.unRead;
			  }
			  set 
			  {
				  this.unRead = value;
			  }
		  }
		  
		  protected byte[] bin;
		  public byte[] Bin
		  {
			  get 
			  {
				  return this.bin;
			  }
			  set 
			  {
				  this.bin = value;
			  }
		  }

		  /// <summary>
		  /// MaxValue.Date marks "not set"; the load paths use the same fallback.
		  /// </summary>
		  protected DateTime creationTime = DateTime.MaxValue.Date;
		  public DateTime CreationTime
		  {
			  get 
			  {
				  return this.creationTime;
			  }
		  }

		  protected DateTime lastModificationTime = DateTime.MaxValue.Date;
		  public DateTime LastModificationTime
		  {
			  get 
			  {
				  return this.lastModificationTime;
			  }
		  }

      protected String links = "";
      public String Links
      {
        get
        {
          // Null and "" both read as "".
          if (String.IsNullOrEmpty(this.links)) return "";
          string res = this.links;

          if (res.StartsWith("; ")) res = res.Substring(2);
          if (res.EndsWith("; ")) res = res.Substring(0, res.Length - 2);
          return res;
        }
        set
        {
          // Unlike Categories, an empty or null value is normalised to "", so links is never null
          // after a set; it can still be null after a failed load.
          this.links = value;
          if (!String.IsNullOrEmpty(this.links))
          {
            if (!value.StartsWith("; ")) this.links = "; " + this.links;
            if (!value.EndsWith("; ")) this.links = this.links + "; ";
          }
          else this.links = "";
        }
      }
      
      protected string subjectPrefix = "";
      public string SubjectPrefix
      {
          get { return this.subjectPrefix; }
          set
          {
              this.subjectPrefix = value;
          }
      }

    public string TmpDir
    {
        get
        {
            // Path.GetTempPath returns the system temporary folder with a trailing directory
            // separator.
            return Path.GetTempPath();
        }
    }

    #endregion

    #region "Construction"

        /// <summary>
        /// Each field is read on its own; a missing or mistyped entry falls back to a default, so
        /// data written with fewer keys still loads. String fields fall back to null.
        /// </summary>
        protected OlItem(SerializationInfo si, StreamingContext context)
			: base(si, context)
		{
            // Each key has its own try, so one missing entry does not stop the others from
            // loading.
            try
            {
                this.body = si.GetString(BodyColName);
            }
            catch
            {
                this.body = null;
            }
			try
			{
				// GetObjectData writes enums as single bytes, so they are read back with GetByte
				// and cast.
				this.importance = (OutlookImportance)si.GetByte(ImportanceColName);
			}
			catch
			{
				this.importance = OutlookImportance.ImportanceNormal;
			}
			try
			{
				this.itemType = (OutlookItemType)si.GetByte(ItemTypeColName);
			}
			catch
			{
				this.itemType = OutlookItemType.TaskItem;
			}
			try
			{
                this.categories = si.GetString(CategoriesColName);
			}
			catch
			{
                this.categories = null;
			}
			try
			{
				this.sensitivity = (OutlookSensitivity)si.GetByte(SensitivityColName);
			}
			catch
			{
				this.sensitivity = OutlookSensitivity.NormalSensitivity;
			}
			try
			{
				this.olItemSize = si.GetInt32(OlItemSizeColName);
			}
			catch
			{
				this.olItemSize = 0;
			}
      try
      {
        this.links = si.GetString(LinksColName);
      }
      catch
      {
        this.links = null;
      }
			try
			{
				this.subject = si.GetString(SubjectColName);
			}
			catch
			{
                this.subject = null;
			}
			try
			{
				this.unRead = si.GetBoolean(UnReadColName);
			}
			catch
			{
				this.unRead = true;
			}

			try
			{
				// Falls back to the same "not set" value as the field initializer.
				this.creationTime = si.GetDateTime(CreationTimeColName);
			}
			catch
			{
				this.creationTime = DateTime.MaxValue.Date;
			}
            try
            {
                this.lastModificationTime = si.GetDateTime(LastModificationTimeColName);
            }
            catch
            {
                this.lastModificationTime = DateTime.MaxValue.Date;
            }
			try
			{
				this.subjectPrefix = si.GetString(SubjectPrefixColName);
			}
			catch
			{
				this.subjectPrefix = null;
			}
		}

        /// <summary>
        /// These constructors only pass through to the base; unlike OlMailItem's, they do not call
        /// InitializeProperties.
        /// </summary>
        protected internal OlItem(DataSet ds)
            : base(ds) { }

        protected internal OlItem(int id)
            : base(id) { }

        protected internal OlItem(int id, int revision)
            : base(id, revision) { }

        protected internal OlItem(TSItemHeader header)
            : base(header) { }

        protected internal OlItem(TSItemHeader header, int revision)
            : base(header, revision) { }

        protected internal OlItem(TeamServer.Classes.TSItem GenItem)
            : base(GenItem) { }

        protected internal OlItem(String name, int classID, TSItemHeader header)
            : base(name, classID, header) { }

        protected internal OlItem(String name, int classID, int parentID)
            : base(name, classID, parentID) { }

	    #endregion "Construction"


		#region "Public Methods"

		/// <summary>
		/// A LinkDemand for SerializationFormatter permission applies to the immediate caller only.
		/// </summary>
		[System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, SerializationFormatter=true)]
		public override void GetObjectData(SerializationInfo si, StreamingContext context)
		{
			// The base writes its keys first; the keys below are added to the same
			// SerializationInfo.
			base.GetObjectData (si, context);
			
			// Name is written here, but the deserializing constructor above does not read it back.
			si.AddValue(NameColName, this.Name);
			// Body and categories may be written as null, while subject and subject prefix are
			// written as "" when null.
			si.AddValue(BodyColName, this.body);
			si.AddValue(ImportanceColName, (byte)this.importance);
			si.AddValue(ItemTypeColName, (byte)this.itemType);
            si.AddValue(CategoriesColName, this.categories);
			si.AddValue(SensitivityColName, (byte)this.sensitivity);

			si.AddValue(OlItemSizeColName, this.olItemSize);

            si.AddValue(LinksColName, this.links);
            si.AddValue(SubjectColName, this.subject == null?"":this.subject);
			si.AddValue(UnReadColName, this.unRead);

			si.AddValue(CreationTimeColName, this.creationTime);
			si.AddValue(LastModificationTimeColName, this.lastModificationTime);
            si.AddValue(SubjectPrefixColName, this.subjectPrefix == null ? "" : this.subjectPrefix);
        }


        public virtual void InitializeProperties()
        {
            try
            {
                // Convert.ToString(null) returns "", so a missing property gives "" rather than
                // the null from the catch; only an exception reaches the catch.
                this.body = Convert.ToString(base.GenItem.GetProperty(BodyColName));
            }
            catch
            {
                this.body = null;
            }
            try
            {
                // Convert.ToInt32(null) returns 0, so a null property becomes enum value 0, not
                // ImportanceNormal; the catch default applies only when the lookup or conversion
                // throws.
                this.importance = (OutlookImportance)Convert.ToInt32(base.GenItem.GetProperty(ImportanceColName));
            }
            catch
            {
                this.importance = OutlookImportance.ImportanceNormal;
            }
            try
            {
                this.itemType = (OutlookItemType)Convert.ToInt32(base.GenItem.GetProperty(ItemTypeColName));
            }
            catch
            {
                this.itemType = OutlookItemType.TaskItem;
            }
            try
            {
                this.categories = Convert.ToString(base.GenItem.GetProperty(CategoriesColName));
            }
            catch
            {
                this.categories = null;
            }
            try
            {
                this.sensitivity = (OutlookSensitivity)Convert.ToInt32(base.GenItem.GetProperty(SensitivityColName));
            }
            catch
            {
                this.sensitivity = OutlookSensitivity.NormalSensitivity;
            }
            try
            {
                this.olItemSize = Convert.ToInt32(base.GenItem.GetProperty(OlItemSizeColName));
            }
            catch
            {
                this.olItemSize = 0;
            }
            try
            {
                this.links = Convert.ToString(base.GenItem.GetProperty(LinksColName));
            }
            catch
            {
                this.links = null;
            }
            try
            {
                this.subject = Convert.ToString(base.GenItem.GetProperty(SubjectColName));
            }
            catch
            {
                this.subject = null;
            }
            try
            {
                this.unRead = Convert.ToBoolean(base.GenItem.GetProperty(UnReadColName));
            }
            catch
            {
                this.unRead = true;
            }

            try
            {
                // A direct cast: a null value stays null, and a value that is not a byte array
                // throws and falls back to null.
                this.bin = (byte[])base.GenItem.GetProperty(BinColName);
            }
            catch
            {
                this.bin = null;
            }

            try
            {
                // Convert.ToDateTime(null) returns DateTime.MinValue, not the MaxValue.Date "not
                // set" value used in the catch.
                this.creationTime = Convert.ToDateTime(base.GenItem.GetProperty(CreationTimeColName));
            }
            catch
            {
                this.creationTime = DateTime.MaxValue.Date;
            }
            try
            {
                this.lastModificationTime = Convert.ToDateTime(base.GenItem.GetProperty(LastModificationTimeColName));
            }
            catch
            {
                this.lastModificationTime = DateTime.MaxValue.Date;
            }
            try
            {
                this.subjectPrefix = Convert.ToString(base.GenItem.GetProperty(SubjectPrefixColName));
            }
            catch
            {
                this.subjectPrefix = null;
            }

        }

        public virtual void SaveProperties()
        {
            try
            {
                base.GenItem.SetProperty(BodyColName, this.body);
                // Convert.ToByte throws OverflowException for an enum value above 255. The
                // properties set before it stay set on GenItem.
                base.GenItem.SetProperty(ImportanceColName, Convert.ToByte(this.importance));
                base.GenItem.SetProperty(ItemTypeColName, Convert.ToByte(this.itemType));
                // Null strings are written as "", while body and bin are written as they are.
                base.GenItem.SetProperty(CategoriesColName, this.categories == null ? "" : this.categories);
                base.GenItem.SetProperty(SensitivityColName, Convert.ToByte(this.sensitivity));
                base.GenItem.SetProperty(OlItemSizeColName, this.olItemSize);
                base.GenItem.SetProperty(LinksColName, this.links == null ? "" : this.links);
                base.GenItem.SetProperty(SubjectColName, this.subject == null ? "" : this.subject);
                base.GenItem.SetProperty(UnReadColName, this.unRead);
                base.GenItem.SetProperty(BinColName, this.bin);
                base.GenItem.SetProperty(CreationTimeColName, this.creationTime);
                base.GenItem.SetProperty(LastModificationTimeColName, this.lastModificationTime);
                base.GenItem.SetProperty(SubjectPrefixColName, this.subjectPrefix == null ? "" : this.subjectPrefix);
            }
            catch (Exception exc)
            {
                // Logs the failure with the item name, then rethrows, so Save and
                // GetDataSetAndPrepare do not continue.
                TSLogger.LogError("TeamServer.Client.OutlookItems::OlItem::Save;" + this.Name, exc);
                throw exc;
            }
        }

        public override void Save()
        {
            // Fields must reach GenItem before the base stores it; reversing these calls would
            // save the previous values.
            SaveProperties();
            base.Save();
        }

        public override string ToString()
        {
            // Example: subject "Hi" gives "Subject: Hi " with a trailing space.
            return "Subject: " + this.Subject + " ";
        }

        public void ChangeInOutlook(TSGenericObject itemNew, DataSet changes)
        {
        }

        /// <summary>
        /// No-op at this level; OlMailItem overrides it to delete the matching Outlook item.
        /// </summary>
        public virtual void DeleteFromOutlook()
        {
        }
       		
		#endregion "Public Methods"


		#region "Private/Protected Methods"
        internal DataSet GetDataSetAndPrepare(IFileAdapter fileAdapter)
        {
            // Pushes the fields into GenItem and sets the attachment adapter before the update
            // DataSet is built; otherwise the DataSet would reflect stale values.
            SaveProperties();
            this.GenItem.AttachmentFileAdapter = fileAdapter;
            return (this.GenItem.PrepareDataSetForUpdate());
        }

		#endregion "Private/Protected Methods"
   }
}
