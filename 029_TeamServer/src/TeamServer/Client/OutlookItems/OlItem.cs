/*
 * Maps an Outlook item onto a TSItem whose fields live in named DataSet columns read and written
 * through the base indexer, with typed properties converting each column value. The static
 * CreateItem overloads funnel into one method that either reloads the local copy found by entry
 * and store id or resolves the right folder and builds the subclass matching the Outlook object's
 * runtime type. CreateAndSave and GetItemForResend then apply the folder's synchronization filter
 * and save or return the result. Categories and Links are stored wrapped in "; " delimiters. The
 * adapters are created lazily and rebound to the item's Connection on each access.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Globalization;
using System.Threading;
using System.Runtime.Serialization;
using OutlookProvider;
using Exception = System.Exception;
using Redemption;
using OutShare.OlItems.Common;
using TeamServer.Utils;
using TeamServer.Utils.SystemMonitor;
using TeamServer.Logger;
using TeamServer.Client.OutlookItems.OlData;
using TeamServer.Client.SDK;
using TeamServer.Configuration;
using TeamServer.Classes.Factory;
using TSClasses = TeamServer.Classes;
using TeamServer.Data;
using TeamServer.DataAdapters;
using TeamServer.Interfaces;

namespace TeamServer.Client.OutlookItems
{
  [Serializable()] 
  public class OlItem : TSItem
  {
    /// <summary>
    /// Class id of a plain OlItem; EntryID and StoreID compare ClassID against it, and any other
    /// class id makes them use the "A7_"-prefixed column instead.
    /// </summary>
    private static readonly string classGUID = "6A7E713E-709C-476a-83A6-E8E847CFFDDB";
    private static readonly int    classID   = 22;

    public readonly static DateTime OutlookWrongDate = new DateTime(4501, 1, 1);
    /// <summary>
    /// The last day DateTime can represent, at midnight, with the time of day dropped by .Date.
    /// </summary>
    public readonly static DateTime MaxDate          = DateTime.MaxValue.Date;

    /// <summary>
    /// These names serve both as DataSet column keys for the indexer and as SerializationInfo keys
    /// in GetObjectData and the serialization constructor, so renaming one changes stored data and
    /// the serialized form together.
    /// </summary>
    public readonly static string ItemIDColName = "ItemID";
    public readonly static string DateCreatedColName = "DateCreated";
    public readonly static string NameColName = "Name";
    public readonly static string BodyColName = "Body";
    public readonly static string CategoriesColName = "Categories";
    public readonly static string OlItemSizeColName = "OlItemSize";
    public readonly static string ImportanceColName = "Importance";
    public readonly static string ItemTypeColName = "ItemType";
    public readonly static string SensitivityColName = "Sensitivity";
    public readonly static string SubjectColName = "Subject";
    public readonly static string UnReadColName = "UnRead";
    public readonly static string BinColName = "ItemBin";
    public readonly static string CreationTimeColName = "CreationTime";
    public readonly static string LastModificationTimeColName = "LastModificationTime";
    public readonly static string LinksColName = "Links";
    public readonly static string SharedOnColName = "Shared";
    public readonly static string SubjectPrefixColName = "SubjectPrefix";
    public readonly static string EntryIDColName = "OlEntryID";
    public readonly static string StoreIDColName = "OlStoreID";

    /// <summary>
    /// CustomFields key that SetAttachments sets to true.ToString() when the folder's
    /// synchronization filter excludes attachments and at least one was dropped.
    /// </summary>
    public readonly static string AttachmentsExcludedPropName = "AttsExcluded";
    public readonly static string PropsChanged = "PropsChanged";
    /// <summary>
    /// Computed on every read for the current moment, so the value follows daylight-saving changes
    /// rather than being fixed at startup.
    /// </summary>
    public static double UTCDiff
    {
      get 
      {
        // Local zone offset from UTC in hours; a +5:30 offset yields 5.5.
        return TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).TotalHours;
      }
    }

    /// <summary>
    /// Cache for the ids, filled either by the setters or by one GetEntryIDAndStoreID call when the
    /// column is empty; that call fills both fields at once.
    /// </summary>
    private string entryID;
    private string storeID;

    /// <summary>
    /// Adapters are not serialized; the getters below create fresh ones on first use after
    /// deserialization.
    /// </summary>
    [NonSerialized]
    private OlItemAdapter	olItemAdapter;
    [NonSerialized]
    private OlFolderAdapter	olFolderAdapter;

    /// <summary>
    /// The setter writes the id both to the base item and to the "A7_ItemID" column so the two
    /// copies stay equal.
    /// </summary>
    public override int ItemID
    {
      get
      {  
        return Convert.ToInt32(base.ItemID);
      }
      protected set
      {
        base.ItemID = value;
        this["A7_" + ItemIDColName] = value;
      }
    }

    /// <summary>
    /// Like ItemID, the value is written to the plain column and to its "A7_" copy; the getter
    /// reads only the plain one.
    /// </summary>
    public DateTime DateCreated
    {
      get
      {  
        return Convert.ToDateTime(this[DateCreatedColName]);
      }
      protected set
      {
        this[DateCreatedColName] = value;
        this["A7_" + DateCreatedColName] = value;
      }
    }
    /// <summary>
    /// The setter silently drops the value when the item belongs to another user and the parent
    /// folder's sharing filter excludes the body. The owner test runs first, so for the current
    /// user's own items Parent is never cast to OlFolder.
    /// </summary>
    public string Body
    {
      get
      {  
        return Convert.ToString(this[BodyColName]);
      }
      set
      {
        if (base.Owner != TSSession.CurrentSession.CurrentUserID && ((OlFolder)Parent).SharingFilterOn && ((OlFolder)Parent).SharingFilter.filter.body)
          return;
        this[BodyColName] = value;
      }
    }
    /// <summary>
    /// Stored form is "; Red; Blue; ", and the getter strips one leading and one trailing "; ",
    /// returning "Red; Blue". A null column comes back as "" because Convert.ToString turns null
    /// into an empty string.
    /// </summary>
    public string Categories
    {
      get
      {  
        string tmp = Convert.ToString(this[CategoriesColName]);
        if (tmp.StartsWith("; "))
          tmp = tmp.Substring(2);
        if (tmp.EndsWith("; "))
          tmp = tmp.Substring(0, tmp.Length - 2);
        return tmp;
      }
      // Wraps non-empty input so the stored text always starts and ends with "; ": "Red; Blue"
      // becomes "; Red; Blue; ", while a value already wrapped is kept as is. Null or "" is stored
      // unchanged.
      set
      {
        string tmp = value;
        if (string.IsNullOrEmpty(tmp) == false)
        {
          if (tmp.StartsWith("; ") == false)
            tmp = "; " + tmp;
          if (tmp.EndsWith("; ") == false)
            tmp = tmp + "; ";
        }
        this[CategoriesColName] = tmp;
      }
    }
    public int OlItemSize
    {
      get
      {  
        return Convert.ToInt32(this[OlItemSizeColName]);
      }
      set
      {
        this[OlItemSizeColName] = value;
      }
    }
    /// <summary>
    /// Enum properties store the enum value and read it back through Convert.ToInt32, so the column
    /// may hold either the enum or a plain integer.
    /// </summary>
    public OutlookImportance Importance
    {
      get
      {  
        return (OutlookImportance)Convert.ToInt32(this[ImportanceColName]);
      }
      set
      {
        this[ImportanceColName] = value;
      }
    }
    public OutlookItemType ItemType
    {
      get
      {  
        return (OutlookItemType)Convert.ToInt32(this[ItemTypeColName]);
      }
      set
      {
        this[ItemTypeColName] = value;
      }
    }
    public OutlookSensitivity Sensitivity
    {
      get
      {  
        return (OutlookSensitivity)Convert.ToInt32(this[SensitivityColName]);
      }
      set
      {
        this[SensitivityColName] = value;
      }
    }
    public string Subject
    {
      get
      {  
        return Convert.ToString(this[SubjectColName]);
      }
      set
      {
        this[SubjectColName] = value;
      }
    }
    public string SubjectPrefix
    {
      get
      {  
        return Convert.ToString(this[SubjectPrefixColName]);
      }
      set
      {
        this[SubjectPrefixColName] = value;
      }
    }
    public bool UnRead
    {
      get
      {  
        return Convert.ToBoolean(this[UnReadColName]);
      }
      set
      {
        this[UnReadColName] = value;
      }
    }
    /// <summary>
    /// Cast without conversion: the column must hold a byte array or null, and any other value such
    /// as DBNull makes the cast throw.
    /// </summary>
    public  byte[] Bin
    {
      get
      {  
        return (byte[])this[BinColName];
      }
      set
      {
        this[BinColName] = value;
      }
    }
    public DateTime CreationTime
    {
      get
      {  
        return Convert.ToDateTime(this[CreationTimeColName]);
      }
      set
      {
        this[CreationTimeColName] = value;
      }
    }
    public DateTime LastModificationTime
    {
      get
      {  
        return Convert.ToDateTime(this[LastModificationTimeColName]);
      }
      set
      {
        this[LastModificationTimeColName] = value;
      }
    }
    /// <summary>
    /// Same "; "-wrapped format as Categories, except that an empty column reads as "" and an empty
    /// value is written as "" rather than null.
    /// </summary>
    public string Links
    {
      get
      {  
        string tmpLinks = Convert.ToString(this[LinksColName]);
        if (string.IsNullOrEmpty(tmpLinks))
          return "";

        string strLinks = tmpLinks;

        if (strLinks.StartsWith("; "))
          strLinks = strLinks.Substring(2);
        if (strLinks.EndsWith("; "))
          strLinks = strLinks.Substring(0, strLinks.Length - 2);

        return strLinks;
      }
      set
      {
        // Example: "a" gets "; " in front and, since the original value lacks the trailing "; ",
        // one appended, giving "; a; ".
        string tmp = value;
        if (string.IsNullOrEmpty(tmp) == false)
        {
          if (value.StartsWith("; ") == false)
            tmp = "; " + tmp;
          if (value.EndsWith("; ") == false)
            tmp = tmp + "; ";
        }
        else
          tmp = "";
          
        this[LinksColName] = tmp;
      }
    }
    /// <summary>
    /// Reads the plain column for class id 22 and the "A7_" column otherwise. When that is empty it
    /// falls back to the cached field, and when the cache is empty too and the item has an id, it
    /// fetches both ids from the database. Any exception, such as a missing column, is swallowed
    /// and the value reached so far, usually null, is returned.
    /// </summary>
    public virtual string EntryID
    {
      get
      {  
        string val = null;
        try
        {
          string colName = EntryIDColName;
          //outlook items
          if (ClassID != classID)
            colName = "A7_" + colName;
          val = Convert.ToString(this[colName]);
          if (string.IsNullOrEmpty(val))
          {
            if (string.IsNullOrEmpty(entryID))
              if (ItemID != 0)
                OlItemAdapter.GetEntryIDAndStoreID(ItemID, ref entryID, ref storeID);
            val = entryID;
          }
        }
        catch (Exception) 
        {
          // do nothing, if entryID is not in dataset's rows
        }
        return val;
      }
      // The cache is updated only after the column write succeeds, so a failing write leaves the
      // cached id as it was.
      set
      {
        try
        {
          string colName = EntryIDColName;
          //outlook items
          if (ClassID != classID)
            colName = "A7_" + colName;
          this[colName] = value;
          entryID = value;
        }
        catch (Exception)
        {
          // do nothing, if entryID is not in dataset's rows
        }
      }
    }

    /// <summary>
    /// Mirror of EntryID. Because the fallback lookup fills both caches, reading EntryID and then
    /// StoreID hits the database at most once.
    /// </summary>
    public virtual string StoreID
    {
      get
      {
        string val = null;
        try
        {
          string colName = StoreIDColName;
          //outlook items
          if (ClassID != classID)
            colName = "A7_" + colName;
          val = Convert.ToString(this[colName]);
          if (string.IsNullOrEmpty(val))
          {
            if (string.IsNullOrEmpty(storeID))
              if (ItemID != 0)
                OlItemAdapter.GetEntryIDAndStoreID(ItemID, ref entryID, ref storeID);
            val = storeID;
          }
        }
        catch (Exception)
        {
          // do nothing, if entryID is not in dataset's rows
        }
        return val;
      }
      set
      {
        try
        {
          string colName = StoreIDColName;
          //outlook items
          if (ClassID != classID)
            colName = "A7_" + colName;
          this[colName] = value;
          storeID = value;
        }
        catch (Exception)
        {
          // do nothing, if entryID is not in dataset's rows
        }
      }
    }

    /// <summary>
    /// Connection is reassigned on every read, so even an adapter injected through the setter ends
    /// up using this item's current connection.
    /// </summary>
    public OlItemAdapter OlItemAdapter
    {
      get
      {
        if (olItemAdapter == null)
          olItemAdapter = new OlItemAdapter();
            
        olItemAdapter.Connection = Connection;
        return olItemAdapter;
      }
      set
      {
        olItemAdapter = value;
      }
    }

    public OlFolderAdapter OlFolderAdapter
    {
      get
      {
        if (olFolderAdapter == null)
          olFolderAdapter = new OlFolderAdapter();
            
        olFolderAdapter.Connection = Connection;
        return olFolderAdapter;
      }
      set
      {
        olFolderAdapter = value;
      }
    }

    /// <summary>
    /// System temp folder; attachment copies in AddAttachment go under TSSettings.TempFilesPath
    /// instead.
    /// </summary>
    public string TmpDir
    {
      get
      {
        return Path.GetTempPath();
      }
    }

    /// <summary>
    /// Each value sits in its own try block, so a missing or mistyped entry falls back to a default
    /// instead of failing the whole object. The defaults are normal importance and sensitivity,
    /// unknown type, size 0, UnRead true, both dates MaxValue.Date, and null strings. Values pass
    /// through the property setters, so Categories and Links are re-wrapped in "; ".
    /// </summary>
    protected OlItem (SerializationInfo si, StreamingContext context) : base (si, context)
    {
      try
      {
        Body = si.GetString(BodyColName);
      }
      catch
      {
        Body = null;
      }
      try
      {
        Importance = (OutlookImportance)si.GetByte(ImportanceColName);
      }
      catch
      {
        Importance = OutlookImportance.olImportanceNormal;        
      }
      try
      {
        ItemType = (OutlookItemType)si.GetByte(ItemTypeColName);
      }
      catch
      {
        ItemType = OutlookItemType.olUnknown;        
      }
      try
      {
        Categories = si.GetString(CategoriesColName);
      }
      catch
      {
        Categories = null;
      }
      try
      {
        Sensitivity = (OutlookSensitivity)si.GetByte(SensitivityColName);
      }
      catch
      {
        Sensitivity = OutlookSensitivity.olNormal;
      }
      try
      {
        OlItemSize = si.GetInt32(OlItemSizeColName);
      }
      catch
      {
        OlItemSize = 0;
      }
      try
      {
        Links = si.GetString(LinksColName);
      }
      catch
      {
        Links = null;
      }
      try
      {
        Subject = si.GetString(SubjectColName);
      }
      catch
      {
        Subject = null;
      }
      try
      {
        UnRead = si.GetBoolean(UnReadColName);
      }
      catch
      {
        UnRead = true;
      }
      try
      {
        CreationTime = si.GetDateTime(CreationTimeColName);
      }
      catch
      {
        CreationTime = DateTime.MaxValue.Date;
      }
      try
      {
        LastModificationTime = si.GetDateTime(LastModificationTimeColName);
      }
      catch
      {
        LastModificationTime = DateTime.MaxValue.Date;
      }
      try
      {
        SubjectPrefix = si.GetString(SubjectPrefixColName);
      }
      catch
      {
        SubjectPrefix = null;
      }
    }

    protected internal OlItem (DataSet ds) : base (ds)
    {
    }

    /// <summary>
    /// Uses this class's own id with revision -1; the overload taking classID lets subclasses
    /// supply theirs.
    /// </summary>
    public OlItem(int itemID) : base(itemID, -1, classID)
    {
    }

    public OlItem(int itemID, int revision) : base(itemID, revision, classID)
    {
    }
    public OlItem(int itemID, int revision, int classID) : base(itemID, revision, classID)
    {
    }

    protected internal OlItem(TSItemHeader header) : base(header)
    {
    }

    protected internal OlItem(TSItemHeader header, int revision) : base(header, revision)
    {
    }

    protected internal OlItem(TSClasses.TSItem genItem) : base(genItem)
    {
    }

    protected internal OlItem(string name, int classID, TSItemHeader header) :
      base(name, classID, header)
    {
    }

    public OlItem(string name, int classID, int parentID) : base(name, classID, parentID)
    {
    }

    /// <summary>
    /// Parent is set right after the base constructor so later setters that read it, such as Body,
    /// find the folder; parent must be non-null because parent.ID is read first.
    /// </summary>
    protected internal OlItem(string name, int classID, OlFolder parent) : base(name, classID, parent.ID)
    {
      Parent = parent;
    }

    /// <summary>
    /// Enums are written as bytes to match the GetByte reads in the serialization constructor. A
    /// null Subject or SubjectPrefix is written as "", so after a round trip they come back as ""
    /// rather than null. Categories and Links are written in stripped form and re-wrapped on read.
    /// </summary>
    public override void GetObjectData(SerializationInfo si, StreamingContext context)
    {
      base.GetObjectData (si, context);

      si.AddValue(NameColName, Name);
      si.AddValue(BodyColName, Body);
			si.AddValue(ImportanceColName, (byte)Importance);
      si.AddValue(ItemTypeColName, (byte)ItemType);
      si.AddValue(CategoriesColName, Categories);

      si.AddValue(SensitivityColName, (byte)Sensitivity);
      si.AddValue(OlItemSizeColName, OlItemSize);
      si.AddValue(LinksColName, Links);
      si.AddValue(SubjectColName, (Subject == null ? "" : Subject));
      si.AddValue(UnReadColName, UnRead);
      si.AddValue(CreationTimeColName, CreationTime);
      si.AddValue(LastModificationTimeColName, LastModificationTime);
      si.AddValue(SubjectPrefixColName, (SubjectPrefix == null ? "" : SubjectPrefix));
    }
    
    /// <summary>
    /// Empty hook for subclasses.
    /// </summary>
    public virtual void InitializeProperties()
    {
    }

    /// <summary>
    /// Turns an Outlook-style list into the stored form, using the first character of the current
    /// culture's list separator. With separator "," the input "Red, Blue" becomes "; Red; Blue; ".
    /// The result is already wrapped, so passing it to the Categories setter changes nothing
    /// further.
    /// </summary>
    public string GetCategories(string cats)
    {
      string categories = "";
      if (string.IsNullOrEmpty(cats))
        categories = "";
      else
      {
        //replace <character><space> with "; "
        categories = cats.Replace(CultureInfo.CurrentCulture.TextInfo.ListSeparator.Substring(0, 1) + " ", "; ");
        //add "; " at the begin and at the end
        categories = "; " + categories + "; ";
      }
      return categories;
    }

    /// <summary>
    /// Inverse of GetCategories on the stripped Categories value: with separator "," the value
    /// "Red; Blue" becomes "Red, Blue".
    /// </summary>
    public string GetOlCategories()
    {
      if (string.IsNullOrEmpty(Categories))
        return "";

      //replace "; " with <character>
      return Categories.Replace("; ", CultureInfo.CurrentCulture.TextInfo.ListSeparator.Substring(0, 1) + " ");
    }

    /// <summary>
    /// Always clears the current attachments first, even when null is passed, by removing index 0
    /// until none remain. Outlook collections are indexed from 1, hence the 1..Count loops below. A
    /// non-null attachments argument needs a non-null parent.
    /// </summary>
    public virtual void SetAttachments(Attachments attachments, OlFolder parent)
    {
      while (Attachments.Count != 0)
        Attachments.Remove(0);

      if (attachments == null)
        return;

      //exclude attachments prop
      if (parent.SynchFilterOn && parent.SynchFilter.Attachment)
      {
        if (attachments.Count > 0)
          CustomFields[AttachmentsExcludedPropName] = true.ToString();
          //itemSize
        int itemSize = OlItemSize;
        for (int i = 1; i <= attachments.Count; i++)
          itemSize -= attachments[i].Size;

        if (itemSize < 0)
          itemSize = 0;

        OlItemSize = itemSize;
        return;
      }

      // The excluded flag is removed only when attachments exist, so an item with none keeps
      // whatever flag it had.
      if (attachments.Count > 0)
        CustomFields.Remove(AttachmentsExcludedPropName);

      for (int i = 1; i <= attachments.Count; i++)
      {
        Attachment attachment = attachments[i];
        // The type is compared as a decimal string; only type 0 is skipped and logged, and every
        // other type is copied.
        string attType = ((int)attachment.Type).ToString();
        if (string.Compare(attType, "0", StringComparison.InvariantCultureIgnoreCase) != 0)
          AddAttachment(attachment);
        else
          if (TSSettingsEx.LogEnabled)
            TSLogger.LogData("TeamServer.Client.OutLookItems.OlItem::SetAttachments(...)",
              "Attachment type not set (=\"0\"). ignoring...");
      }
    }

    /// <summary>
    /// Skips null attachments and those without a file name. Each copy goes into a new GUID-named
    /// folder under TempFilesPath, retried while the name exists, so attachments with equal file
    /// names do not overwrite each other. CustomInfo records "position;type", and embedded items
    /// are recorded with the by-value type.
    /// </summary>
    public virtual void AddAttachment(Attachment att)
    {
      if (att == null)
        return;

      if (string.IsNullOrEmpty(att.FileName))
      {
        if (TSSettingsEx.LogEnabled)
          TSLogger.LogData("OlItem.AddAttachment",
            "attachment fileName is null or empty");
        return;
      }

      string dirName = "";
      do
      {
        dirName = Path.Combine(TSSettings.TempFilesPath, Guid.NewGuid().ToString());
      }
      while (Directory.Exists(dirName));
      

      Directory.CreateDirectory(dirName);
      dirName = Path.Combine(dirName, Path.GetFileName(att.FileName));
      att.SaveAsFile(dirName);
      TSAttachment newAttach = Attachments.Add(dirName);
      OlAttachmentType attType = att.Type == OlAttachmentType.olEmbeddeditem ?
        OlAttachmentType.olByValue : att.Type;
      newAttach.CustomInfo = Convert.ToString(att.Position) + ";" +
        ((int)attType).ToString();
    }

    /// <summary>
    /// Builds the stored "; A; B; " form from a Links collection indexed 1..Count; an empty
    /// collection yields "".
    /// </summary>
    public string GetLinks(Links links)
    {
      string result = "";
      for (int i = 1; i <= links.Count; i++)
        result = result + OlUtils.GetItem(links, i).Name + "; ";

      if (string.IsNullOrEmpty(result) == false)
        result = "; " + result;

      return result;
    }

    /// <summary>
    /// Appends one recipient to two running lists: emails end in "; " and display names end in a
    /// tab, and each field falls back to the other when empty. With Address "" and Name "Ann",
    /// email gains "Ann; " and the display list gains "Ann\t". Recipients with both fields empty
    /// are skipped.
    /// </summary>
    protected void AddRecipient(Recipient recipient, ref string email, ref string diplayName)
    {
      if (string.IsNullOrEmpty(recipient.Address) && string.IsNullOrEmpty(recipient.Name))
        return;

      if (string.IsNullOrEmpty(recipient.Address))
        email = email + recipient.Name + "; ";
      else
        email = email + recipient.Address + "; ";

      if (string.IsNullOrEmpty(recipient.Name))
        diplayName = diplayName + recipient.Address + "\t";
      else
        diplayName = diplayName + recipient.Name + "\t";
    }

    /// <summary>
    /// Same rules as the overload above, for a Redemption recipient.
    /// </summary>
    protected void AddRecipient(RDORecipient recipient, ref string email, ref string diplayName)
    {
      if (string.IsNullOrEmpty(recipient.Address) && string.IsNullOrEmpty(recipient.Name))
        return;

      if (string.IsNullOrEmpty(recipient.Address))
        email = email + recipient.Name + "; ";
      else
        email = email + recipient.Address + "; ";

      if (string.IsNullOrEmpty(recipient.Name))
        diplayName = diplayName + recipient.Address + "\t";
      else
        diplayName = diplayName + recipient.Name + "\t";
    }

    /// <summary>
    /// Prefers the address, then the name, each followed by "; "; returns "" when both are empty.
    /// </summary>
    protected string GetNotEmptyRecipient(Recipient recipient)
    {
      if (string.IsNullOrEmpty(recipient.Address) == false)
        return recipient.Address + "; ";
      else if (string.IsNullOrEmpty(recipient.Name) == false)
        return recipient.Name + "; ";

      return "";
    }

    /// <summary>
    /// Same choice as the overload above, for a Redemption recipient.
    /// </summary>
    protected string GetNotEmptyRecipient(RDORecipient recipient)
    {
      if (string.IsNullOrEmpty(recipient.Address) == false)
        return recipient.Address + "; ";
      else if (string.IsNullOrEmpty(recipient.Name) == false)
        return recipient.Name + "; ";

      return "";
    }

    /// <summary>
    /// Loads the whole file into Bin. FileMode.Open makes a missing file throw, and the array
    /// length is taken from the stream length.
    /// </summary>
    protected void SetBin(string fileName)
    {
    	// load into dataset
      byte[] bin = null;
      using (FileStream fs = new FileStream(fileName, FileMode.Open))
      {
        bin = new byte[fs.Length];
        for (int i = 0; i < fs.Length; i++)
          bin[i] = (byte)fs.ReadByte();  
      }
      
      Bin = bin;
    }

    /// <summary>
    /// Default copies the base properties with attachments excluded and the body kept, and reports
    /// false; subclasses override it.
    /// </summary>
    public virtual bool SetProperties(OdItem odItem, object outlookItem)
    {
      SetBaseProperties(odItem, true, false);
      return false;
    }
    /// <summary>
    /// Builds the list of property tags handed to odItem from the two flags, covering all four
    /// combinations so excludedProps is never null. It then copies the entry id, store id and
    /// binary after the list has been set. Returns false for a null odItem and false otherwise as
    /// well.
    /// </summary>
    protected bool SetBaseProperties(OdItem odItem, bool excludeAtts, bool excludeBody)
    {
      if (odItem == null)
        return false;
    
      Array excludedProps = null;
			if (excludeAtts && excludeBody)
				excludedProps = new object[] 
        {
          CDOConstants.CdoPR_MESSAGE_ATTACHMENTS, 
          CDOConstants.CdoPR_RTF_COMPRESSED, 
          CDOConstants.CdoPR_RTF_SYNC_BODY_TAG, 
          CDOConstants.PR_BODY1, 
          CDOConstants.CdoPR_BODY, 
          CDOConstants.PR_BODY2, 
          CDOConstants.PR_HTML, 
        };
      else if (excludeAtts && !excludeBody)
        excludedProps = new object[] 
        {
          CDOConstants.CdoPR_MESSAGE_ATTACHMENTS, 
        };
      else if (!excludeAtts && excludeBody)
        excludedProps = new object[] 
        {
          CDOConstants.CdoPR_RTF_COMPRESSED, 
          CDOConstants.CdoPR_RTF_SYNC_BODY_TAG, 
          CDOConstants.PR_BODY1, 
          CDOConstants.CdoPR_BODY, 
          CDOConstants.PR_BODY2, 
          CDOConstants.PR_HTML, 
        };
      else if (!excludeAtts && !excludeBody)
        excludedProps = new object[0];

      odItem.SetExcludedProps(ref excludedProps);
      EntryID = odItem.EntryID;
      StoreID = odItem.StoreID;
      Bin = odItem.Bin;
      return false;
    }

    /// <summary>
    /// Default does nothing and returns false; ReplaceWith relies on subclasses overriding it.
    /// </summary>
    public virtual bool CreateInOutlook()
    {
      return false;
    }
    public virtual bool CreateInOutlook(bool temporary)
    {
      return false;
    }

    public virtual bool CheckForDuplicates()
    {
      return false;
    }

    /// <summary>
    /// Points GenItem at the local data adapter for this class and the local file adapter for class
    /// id 4, both on this item's connection, then saves while holding the lock. A
    /// PermissionException or ItemNotExistsException triggers a re-parent to the folder found by
    /// the given ids and one retry. Other errors are logged and rethrown, and the lock is released
    /// in finally.
    /// </summary>
    public void SaveLocal(string parentEntryID, string parentStoreID)
    {
      GenItem.DataAdapter = (IItemAdapter)ClassFactory.GetLocalDataAdapter(ClassID);
      ((ItemAdapter)GenItem.DataAdapter).Connection = Connection;
      GenItem.AttachmentFileAdapter = (IFileAdapter)ClassFactory.GetLocalDataAdapter(4);
      ((ItemAdapter)GenItem.AttachmentFileAdapter).Connection = Connection;

      if (Lock(true))
      {
        try
        {
          Save();
        }
        catch (Exception e)
        {
          if (e is PermissionException || e is ItemNotExistsException)
          {
            SetParentID(parentEntryID, parentStoreID);
            Save();
          }
          else
          {
            TSLogger.LogError("TeamServer.Client.OutlookItems.OlData.OdSession.OlDataEvents_ItemResend", e);
            throw e;
          }
        }
        finally
        {
          Lock(false);
        }
      }
      if (TSSettingsEx.LogEnabled)
        TSLogger.LogDebug("TeamServer.Client.OutlookItems::OlItem::SaveLocal",
          Name + "(" + EntryID + ") in " + parentEntryID + ") - Succeed");
    }

    public virtual void SaveProperties()
    {
    }

    /// <summary>
    /// SaveProperties runs first so subclasses can push their fields into the DataSet before the
    /// base saves it.
    /// </summary>
    public override void Save()
    {
      SaveProperties();
      base.Save();
    }

    /// <summary>
    /// Looks up the folder's item id from its Outlook ids and writes it into the first row of the
    /// "tsItems" table; whatever id the lookup returns, including 0, is written.
    /// </summary>
    public void SetParentID(string parentEntryID, string parentStoreID)
    {
      int parentID = OlFolderAdapter.GetItemID(parentEntryID, parentStoreID);

      GenItem.DataSet.Tables["tsItems"].Rows[0]["ParentID"] = parentID;
    }

    public override string ToString()
    {
      return "Subject: " + Subject +
        " ";
    }

    public static List<OlLink> ConstructLinks(Links links)
    {
      List<OlLink> linkList = new List<OlLink>();
      return linkList;
    }

    /// <summary>
    /// Case-insensitive prefix match where the first hit wins, so "IPM.Note.SMIME" maps to olMail.
    /// Unrecognised classes give olUnknown, and a null argument throws.
    /// </summary>
    public static OutlookItemType GetItemType(string messageClass)
  	{
      if (messageClass.StartsWith("IPM.Appointment", StringComparison.OrdinalIgnoreCase))
        return OutlookItemType.olAppointment;
      else if (messageClass.StartsWith("IPM.Contact", StringComparison.OrdinalIgnoreCase))
        return OutlookItemType.olContact;
      else if (messageClass.StartsWith("IPM.Note", StringComparison.OrdinalIgnoreCase))
        return OutlookItemType.olMail;
      else if (messageClass.StartsWith("IPM.Schedule.Meeting.Request", StringComparison.OrdinalIgnoreCase))
        return OutlookItemType.olMeetingRequest;
      else if (messageClass.StartsWith("IPM.Schedule.Meeting.Resp.Pos", StringComparison.OrdinalIgnoreCase))
        return OutlookItemType.olMeetingResponsePositive;
      else if (messageClass.StartsWith("IPM.Schedule.Meeting.Resp.Neg", StringComparison.OrdinalIgnoreCase))
        return OutlookItemType.olMeetingResponseNegative;
      else if (messageClass.StartsWith("IPM.Schedule.Meeting.Resp.Tent", StringComparison.OrdinalIgnoreCase))
        return OutlookItemType.olMeetingResponseTentative;
      else if (messageClass.StartsWith("IPM.Schedule.Meeting.Canceled", StringComparison.OrdinalIgnoreCase))
        return OutlookItemType.olMeetingCancelled;
      else if (messageClass.StartsWith("IPM.Task", StringComparison.OrdinalIgnoreCase))
        return OutlookItemType.olTask;

      return OutlookItemType.olUnknown;
    }

    /// <summary>
    /// One-to-one mapping, except that olMeetingCancellation maps to olMeetingCancelled; every
    /// other class gives olUnknown.
    /// </summary>
    public static OutlookItemType GetItemType(OlObjectClass objectClass)
  	{
  	  if (objectClass == OlObjectClass.olAppointment)
        return OutlookItemType.olAppointment;
  	  else if (objectClass == OlObjectClass.olContact)
        return OutlookItemType.olContact;
  	  else if (objectClass == OlObjectClass.olMail)
        return OutlookItemType.olMail;
  	  else if (objectClass == OlObjectClass.olMeetingRequest)
        return OutlookItemType.olMeetingRequest;
  	  else if (objectClass == OlObjectClass.olMeetingResponsePositive)
        return OutlookItemType.olMeetingResponsePositive;
  	  else if (objectClass == OlObjectClass.olMeetingResponseNegative)
        return OutlookItemType.olMeetingResponseNegative;
  	  else if (objectClass == OlObjectClass.olMeetingResponseTentative)
        return OutlookItemType.olMeetingResponseTentative;
  	  else if (objectClass == OlObjectClass.olMeetingCancellation)
        return OutlookItemType.olMeetingCancelled;
  	  else if (objectClass == OlObjectClass.olTask)
        return OutlookItemType.olTask;

      return OutlookItemType.olUnknown;
    }

    /// <summary>
    /// Inverse of the string overload of GetItemType for the nine known types; every other value,
    /// olUnknown included, returns null.
    /// </summary>
    public static string GetMessageClass(OutlookItemType itemType)
    {
      switch (itemType)
      {
        case OutlookItemType.olAppointment:
     		  return "IPM.Appointment";

        case OutlookItemType.olContact:
     		  return "IPM.Contact";

        case OutlookItemType.olMail:
     		  return "IPM.Note";

        case OutlookItemType.olMeetingRequest:
     		  return "IPM.Schedule.Meeting.Request";

        case OutlookItemType.olMeetingResponsePositive:
     		  return "IPM.Schedule.Meeting.Resp.Pos";

        case OutlookItemType.olMeetingResponseNegative:
     		  return "IPM.Schedule.Meeting.Resp.Neg";

        case OutlookItemType.olMeetingResponseTentative:
     		  return "IPM.Schedule.Meeting.Resp.Tent";

        case OutlookItemType.olMeetingCancelled:
     		  return "IPM.Schedule.Meeting.Canceled";

        case OutlookItemType.olTask:
     		  return "IPM.Task";

        default:
          return null;
      }

    }

    /// <summary>
    /// Finds the item and class ids through a short-lived connection disposed in finally, and
    /// returns null when either id is 0. A class mismatch throws, and the catch disposes the item
    /// and rethrows. If CreateInstance returns null, reading it.ClassID throws inside the try, the
    /// catch does not rethrow because it is null, and null is returned. Failures while logging are
    /// swallowed.
    /// </summary>
    public static OlItem GetItem(string entryID, string storeID)
    {
      int itemID = 0;
      int classID = 0;

      if (TSSettingsEx.LogEnabled)
        TSLogger.LogDebug("TeamServer.Client.OutlookItems::OlItem:GetItem()",
          "Getting item");
      DBConnection conn = DBConnection.CreateConnection();
      try
      {
        OlItemAdapter olItemAdapter = new OlItemAdapter(conn);
      
        olItemAdapter.GetItemIDAndClassID(entryID, storeID, ref itemID, ref classID);
      }
      finally
      {
        conn.Dispose();
        conn = null;
      }

      if (itemID == 0 || classID == 0)
        return null;

      OlItem it = CreateInstance(classID, itemID);
      try
      {
        if (it.ClassID != classID)
        {
          throw new Exception("TeamServer.Client.OutlookItems.OlItem::GetItem: " + it.Name +
            ", ItemID: " + it.ItemID.ToString() +
            ", item.ClassID: " + it.ClassID +
            ", classID: " + classID +
            ", Table: " + it.GenItem.DataSet.Tables[1].TableName +
            ", EntryID: " + entryID);
        }
        if (TSSettingsEx.LogEnabled)
        {
          try
          {
            TSLogger.LogDebug("TeamServer.Client.OutlookItems.OlItem::GetItem ",
              it.Name + ", ItemID: " + it.ItemID.ToString() +
              ", ClassID: " + classID +
              ", Table: " + it.GenItem.DataSet.Tables[1].TableName +
              ", EntryID: " + entryID);
          }
          catch
          {
          }
        }
      }
      catch
      {
        if (it != null)
        {
          it.Dispose();
    			it = null;
          throw;
        }
      }

      return it;
    }

    public static OlItem CreateInstance(int classID)
    {
      // The as cast yields null when the created item is not an OlItem.
      return TSItem.CreateInstance(classID) as OlItem;
    }

    public static OlItem CreateInstance(int classID, int itemID)
    {
      OlItem result = null;

      result = TSItem.CreateInstance(classID, itemID) as OlItem;
      
      return result;
    }

    /// <summary>
    /// Releases handlers, rereads the data for the given id and re-initialises this object from it,
    /// in that order.
    /// </summary>
    private void Load(int itemID)
    {
      DisposeHandlers();
      GenItem.Read(itemID);
      InitFromGenItem(GenItem);
    }
 
    /// <summary>
    /// Runs the factory with parentID 0 on a new connection that is disposed when it returns.
    /// </summary>
    public static OlItem CreateItem(OdItem odItem)
    {
      DBConnection conn = null;
      try
      {
        conn = DBConnection.CreateConnection();
        return CreateItem(odItem, 0, conn);
      }
      finally
      {
        conn.Dispose();
        conn = null;
      }
    }

    /// <summary>
    /// Builds both adapters on the caller's connection and loads the parent folder by id before
    /// delegating.
    /// </summary>
    public static OlItem CreateItem(OdItem odItem, int parentID,
      DBConnection conn)
    {
      OlItemAdapter olItemAdapter = new OlItemAdapter(conn);
      OlFolderAdapter olFolderAdapter = new OlFolderAdapter();
      olFolderAdapter.Connection = conn;
      return CreateItem(odItem, OlFolder.GetFolder(parentID, conn),
        olItemAdapter, olFolderAdapter);
    }

    public static OlItem CreateItem(OdItem odItem, OlFolder parent,
      OlItemAdapter olItemAdapter, OlFolderAdapter olFolderAdapter)
    {
      return CreateItem(odItem, parent, null, olItemAdapter, olFolderAdapter);
    }

    public static OlItem CreateItem(OdItem odItem, OlFolder parent, object outlookItem,
      OlItemAdapter olItemAdapter, OlFolderAdapter olFolderAdapter)
    {
      bool hasChanges = false;
      return CreateItem(odItem, parent, outlookItem, out hasChanges, olItemAdapter, olFolderAdapter);
    }
    
    /// <summary>
    /// hasChanges starts true, so new items always count as changed. When no Outlook object is
    /// passed, it is fetched through OdSession by the item's ids. The returned item belongs to the
    /// caller, which disposes it.
    /// </summary>
    public static OlItem CreateItem(OdItem odItem, OlFolder parent, object outlookItem, out bool hasChanges, OlItemAdapter olItemAdapter, OlFolderAdapter olFolderAdapter)
    {
      OlItem result = null;
      hasChanges = true;

      if (outlookItem == null)
        outlookItem = OdSession.OlNS.GetItemFromID(odItem.EntryID, odItem.StoreID);

      //try to find local item
      bool exists = olItemAdapter.ItemExists(odItem.EntryID, odItem.StoreID);
      // An existing local copy is refreshed only when HasChanges says so, and is returned either
      // way. If GetItem returns null despite the id existing, control falls through and a new item
      // is built.
      if (exists)
      {
        result = GetItem(odItem.EntryID, odItem.StoreID);
        if (result != null)
        {
          hasChanges = result.HasChanges(odItem, outlookItem, parent);
          if (hasChanges)
          {
            result.Parent = parent;
            result.SetProperties(odItem, outlookItem);
          }
          return result;
        }
      }

      //item doesn't exist - create new one
      Thread.Sleep(TSSystemTimeMonitor.Delay);
      // ownsParent marks a folder this method loaded itself, so the existing comment below
      // disposes only that folder and never one passed in.
      bool ownsParent = false;
      if (parent == null)
      {
        int parentID = olFolderAdapter.GetItemID(odItem.Folder.EntryID, odItem.Folder.StoreID);
        parent = OlFolder.GetFolder(parentID);
        ownsParent = true;
        Thread.Sleep(TSSystemTimeMonitor.Delay);
      }
      // When the given parent is not the item's actual folder, the mismatch is logged. The item is
      // dropped if that folder is not synchronizable; otherwise the actual folder is loaded and
      // used in its place.
      if (odItem.Folder.EntryID != parent.EntryID)
      {
        if (TSSettingsEx.LogEnabled)
        {
          try
          {
            TSLogger.LogError("TeamServer.Client.OutlookItems::OlItem::CreateItem",
              new Exception("odItem.Folder.EntryID: " + odItem.Folder.EntryID +
              " != parent.EntryID: " + parent.EntryID +
              ", Item.EntryID: " + odItem.EntryID));
          }
          catch
          {
          }
        }
        bool isSynchronizable = olFolderAdapter.IsSynchronizable(odItem.Folder.EntryID, odItem.Folder.StoreID);
        if (isSynchronizable == false)
        {
          Thread.Sleep(TSSystemTimeMonitor.Delay);
          return null;
        }

        // The item's actual folder replaces the parent. A folder passed in by the caller stays
        // with the caller. If no folder is found for it, no item is built.
        if (parent != null && ownsParent)
          parent.Dispose();
        parent = null;
            
        int parentID = olFolderAdapter.GetItemID(odItem.Folder.EntryID, odItem.Folder.StoreID);
        if (parentID != 0)
          parent = OlFolder.GetFolder(parentID, olFolderAdapter.Connection);
        Thread.Sleep(TSSystemTimeMonitor.Delay);
      }

      if (parent == null)
        return null;

      string className = Convert.ToString(odItem.GetProperty(CDOConstants.CdoPR_MESSAGE_CLASS));
      // Name is message class plus a GUID, cut to its last 255 characters so the unique GUID tail
      // survives. "IPM.Note" plus a 36-character GUID is 44 characters, so nothing is cut.
      string itemName = className + Guid.NewGuid().ToString();
      if (itemName.Length > 255)
        itemName = itemName.Substring(itemName.Length - 255);

      // The subclass is chosen by the Outlook object's runtime type; any other type is logged and
      // yields null.
      if (outlookItem is AppointmentItem)
        result = new OlAppointmentItem(odItem, outlookItem, itemName, parent);
      else if (outlookItem is ContactItem)
        result = new OlContactItem(odItem, outlookItem, itemName, parent);
      else if (outlookItem is MailItem)
        result = new OlMailItem(odItem, outlookItem, itemName, parent);
      else if (outlookItem is MeetingItem)
        result = new OlMeetingItem(odItem, outlookItem, itemName, parent);
      else if (outlookItem is TaskItem)
        result = new OlTaskItem(odItem, outlookItem, itemName, parent);
      else
      {
        if (TSSettingsEx.LogEnabled)
        {
          try
          {
              TSLogger.LogData("Resend.CreateItem Warning", "Not supported item type in " + parent.ID);
          }
          catch
          {
          }
        }
        return null;
      }
      Thread.Sleep(TSSystemTimeMonitor.Delay);
      if (TSSettingsEx.LogEnabled)
      {
        try
        {
          TSLogger.LogDebug("TeamServer.Client.OutlookItems::OlItem::CreateItem",
            result.Name + ", ClassID: " + result.ClassID +
            ", Table: " + result.GenItem.DataSet.Tables[1].TableName +
            ", EntryID: " + result.EntryID +
            ", in " + parent.Name + "(" + parent.ID +
            "\\" + parent.EntryID + ") - Succeed");
        }
        catch
        {
        }
      }
      
      return result;
    }

    /// <summary>
    /// Creates or refreshes the item, then stops when it is null, when the folder has
    /// synchronization off, or when the folder filter rejects it. A rejected item that already has
    /// an id is removed from synchronization. Only changed items are saved, with one retry after
    /// re-parenting on PermissionException or ItemNotExistsException. The item is always disposed
    /// in finally.
    /// </summary>
    public static void CreateAndSave(OdItem odItem, OlFolder parent, object outlookItem, 
      OlItemAdapter olItemAdapter, OlFolderAdapter olFolderAdapter)
    {
      bool hasChanges = true;
      OlItem item = null;
      try
      {
        item = CreateItem(odItem, parent, outlookItem, out hasChanges, olItemAdapter, olFolderAdapter);
        if (item == null)
        {
          if (TSSettingsEx.LogEnabled)
            TSLogger.LogData("TeamServer.Client.OutlookItems::OlItem::CreateAndSave", "CreateItem returned null");
          return;
        }

        // A null parent is resolved from the item's own folder; GetFolder's result is dereferenced
        // next, so the folder must exist.
        if (parent == null)
        {
          int parentID = olFolderAdapter.GetItemID(odItem.Folder.EntryID, odItem.Folder.StoreID);
          parent = OlFolder.GetFolder(parentID);
          Thread.Sleep(TSSystemTimeMonitor.Delay);
        }
        if (parent.SynchronizationOn == false)
        {
          return;
        }

        if (parent.SynchFilterOn)
        {
          if (parent.SynchFilter.Check(item) == false)
          {
            if (item.ItemID != 0)
              olItemAdapter.RemoveFromSynchronization(item.ItemID, parent.ID);
            return;
          }
        }

        if (hasChanges)
        {
          try
          {
            item.ItemAdapter = olItemAdapter.ItemAdapter;
            item.Save();
          }
          catch (Exception e)
          {
            if (e is PermissionException || e is ItemNotExistsException)
            {
              item.SetParentID(odItem.Folder.EntryID, odItem.Folder.StoreID);
              item.Save();
            }
            else
            {
              TSLogger.LogError("TeamServer.Client.OutlookItems::OlItem::CreateAndSave item.Save()", e);
              throw e;
            }
          }
        }
      }
      finally
      {
        if (item != null)
        {
          if (TSSettingsEx.LogEnabled)
            TSLogger.LogDebug("TeamServer.Client.OutlookItems::OlItem::CreateAndSave success itemID = ",
              item.ItemID.ToString() + " entryID = " + odItem.EntryID);
          item.Dispose();
          item = null;
        }
      }
    }

    /// <summary>
    /// Default always reports changes, so the base class refreshes an existing item every time.
    /// </summary>
    public virtual bool HasChanges(OdItem odItem, object outlookItem, OlFolder parent)
    {
      return true;
    }

    /// <summary>
    /// Attaches the thread to the current session before touching data. It applies the same filter
    /// rule as CreateAndSave to the given folder, which must be non-null. An item is returned only
    /// when it changed, and the caller then owns it; unchanged items are disposed and null is
    /// returned.
    /// </summary>
    public static OlItem GetItemForResend(OlFolder folder, OdItem data, object outlookItem,
      OlItemAdapter olItemAdapter, OlFolderAdapter olFolderAdapter)
    {
      OlItem item = null;

      if (TSSettingsEx.LogEnabled)
        TSLogger.LogDebug("TeamServer.Client.OutlookItems::OlData::OlDataEvents_ItemResend",
        "Resend " + data.EntryID);
      TSSession.CurrentSession.AttachThreadToSession();
      bool hasChanges = true;

      item = CreateItem(data, folder, outlookItem, out hasChanges, olItemAdapter, olFolderAdapter);
      if (item == null)
      {
        return null;
      }

      if (folder.SynchFilterOn)
      {
        if (folder.SynchFilter.Check(item) == false)
        {
          string alreadySynchronized = "";
          if (item.ItemID != 0)
          {
            olItemAdapter.RemoveFromSynchronization(item.ItemID, folder.ID);
            alreadySynchronized = " (item already synchronized - remove it)";
          }
          if (TSSettingsEx.LogEnabled)
            TSLogger.LogData("TeamServer.Client.OutlookItems::OlData::OlDataEvents_ItemResend",
            "Resend " + data.EntryID + " - doesn't meet the filter" + alreadySynchronized);
          return null;
        }
      }

      if (hasChanges)
        return item;

      if (item != null)
  		{
        item.Dispose();
				item = null;
      }

      return null;
    }

    /// <summary>
    /// Keeps the date down to whole seconds, so 10:15:30.750 becomes 10:15:30.000; the new value's
    /// Kind is Unspecified whatever dt had.
    /// </summary>
    public static DateTime GetDateTimeWithoutMillisecs(DateTime dt)
    {
      return new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
    }

    public void ChangeInOutlook(TSGenericObject itemNew, DataSet changes)
    {
    }

    /// <summary>
    /// Hook used by CheckShared; does nothing here.
    /// </summary>
    public virtual void DeleteFromOutlook()
    {
    }

    /// <summary>
    /// Order matters: GenItem.New creates fresh data, parent and name are set on it, and the object
    /// is initialised from it before SetProperties writes into that data.
    /// </summary>
    private void Create(OdItem odItem, object outlookItem, string itemName, int parentID)
    {
      GenItem.New();
      GenItem.ParentID = parentID;
      GenItem.ItemName = itemName;
      InitFromGenItem(GenItem);
      SetProperties(odItem, outlookItem);
    }
    /// <summary>
    /// Parent is assigned before SetProperties so setters that read it, such as Body's sharing
    /// check, see the folder.
    /// </summary>
    private void Create(OdItem odItem, object outlookItem, string itemName, OlFolder parent)
    {
      GenItem.New();
      GenItem.ParentID = parent.ID;
      GenItem.ItemName = itemName;
      InitFromGenItem(GenItem);
      Parent = parent;
      SetProperties(odItem, outlookItem);
    }

    /// <summary>
    /// A missing Shared value converts to false. An unshared item is deleted from Outlook and
    /// removed from synchronization with its parent, while a shared item is left alone.
    /// </summary>
    public void CheckShared()
    {
      object oShared = GenItem.GetProperty(SharedOnColName);
      bool newShared = Convert.ToBoolean(oShared);
      if (newShared == false)
      {
        DeleteFromOutlook();
        OlItemAdapter.RemoveFromSynchronization(ItemID, GenItem.ParentID);
        return;
      }
    }

    /// <summary>
    /// Merges the other item's data into this one, records this item's Outlook ids against its id,
    /// and then takes over the other item's DataSet. The parent id and item id are captured before
    /// the swap because reads after it come from the new data. A negative id on the other item is
    /// treated as temporary and rewritten in every row alongside ParentID; otherwise only ParentID
    /// is rewritten. CreateInOutlook runs last, on the swapped data.
    /// </summary>
    public void ReplaceWith(OlItem olItem)
    {
      int localItemID = olItem.ItemID;
      using (ConflictAdapter gda = new ConflictAdapter(Connection))
      {
        gda.ReplaceLocal(GenItem, olItem.GenItem);
      }
      OlItemAdapter.SetEntryIDAndStoreID(ItemID, EntryID, StoreID);
      int parentID = GenItem.ParentID;
      int itemID = ItemID;
      GenItem.DataSet = olItem.GenItem.DataSet;

      if (localItemID < 0)
      {
        foreach (DataTable tbl in GenItem.DataSet.Tables)
        {
          foreach (DataRow row in tbl.Rows)
          {
            //replace tempID by itemID
            if (tbl.Columns.Contains("ItemID"))
              row["ItemID"] = itemID;
            if (tbl.Columns.Contains("ParentID"))
              row["ParentID"] = parentID;
          }
        }
      }
      else
      {
        foreach (DataTable tbl in GenItem.DataSet.Tables)
        {
          foreach (DataRow row in tbl.Rows)
          {
            //set new parentID for new items
            if (tbl.Columns.Contains("ParentID"))
              row["ParentID"] = parentID;
          }
        }
      }
      //tables are created into dataset
      CreateInOutlook();
    }

    /// <summary>
    /// Saves attachment i into subfolder "i" of tempFolder, so equal file names do not collide, and
    /// records path, name, type and position; a position below 1 is raised to 1, so 0 becomes 1.
    /// Count is read once before the loop.
    /// </summary>
    internal void SaveAttsInList(List<AttachmentInfo> attsList, Attachments atts,
      string tempFolder)
		{
			int attsCount = atts.Count;
      for (int i = 1; i <= attsCount; i++)
      {
        string newDir = Path.Combine(tempFolder, i.ToString());
        Directory.CreateDirectory(newDir);
        newDir = Path.Combine(newDir, Path.GetFileName(atts[i].FileName));
        atts[i].SaveAsFile(newDir);
        AttachmentInfo newAttInfo = new AttachmentInfo();
        newAttInfo.Path = newDir;
        newAttInfo.DisplayName = atts[i].DisplayName;
        newAttInfo.Position = atts[i].Position;
        if (newAttInfo.Position < 1)
          newAttInfo.Position = 1;
        newAttInfo.Type = atts[i].Type;
        attsList.Add(newAttInfo);
      }
    }

    /// <summary>
    /// Same steps as the overload above, for Redemption attachments.
    /// </summary>
    internal void SaveAttsInList(List<AttachmentInfo> attsList, RDOAttachments atts,
      string tempFolder)
    {
			int attsCount = atts.Count;
      for (int i = 1; i <= attsCount; i++)
      {
        string newDir = Path.Combine(tempFolder, i.ToString());
        Directory.CreateDirectory(newDir);
        newDir = Path.Combine(newDir, Path.GetFileName(atts[i].FileName));
        atts[i].SaveAsFile(newDir);
        AttachmentInfo newAttInfo = new AttachmentInfo();
        newAttInfo.Path = newDir;
        newAttInfo.DisplayName = atts[i].DisplayName;
        newAttInfo.Position = atts[i].Position;
        if (newAttInfo.Position < 1)
          newAttInfo.Position = 1;
        newAttInfo.Type = atts[i].Type;
        attsList.Add(newAttInfo);
      }
    }
    
    /// <summary>
    /// Quotes a value for a filter string by doubling single quotes: O'Brien becomes 'O''Brien'. A
    /// null argument throws.
    /// </summary>
    public string NormalizeForRestrict(string str)
    {
      return "'" + str.Replace("'", "''") + "'";
    }

    /// <summary>
    /// Strips the subject prefix only when the subject starts with it, then quotes as
    /// NormalizeForRestrict does: Subject "RE: Plan" with prefix "RE: " gives 'Plan'.
    /// </summary>
    public string NormalizedSubject()
    {
      string subj = Subject;
      string subjPrefix = SubjectPrefix;
      if (string.IsNullOrEmpty(subjPrefix) == false)
        if (subj.StartsWith(subjPrefix))
          subj = subj.Remove(0, subjPrefix.Length);

      subj = "'" + subj.Replace("'", "''") + "'";
      return subj;
    }

    /// <summary>
    /// The file adapter is set before the data set is prepared, and the prepared GenItem.DataSet is
    /// returned.
    /// </summary>
    internal DataSet GetDataSetAndPrepare(IFileAdapter fileAdapter)
    {
      GenItem.AttachmentFileAdapter = fileAdapter;
      GenItem.PrepareDataSetForUpdate();
      return GenItem.DataSet;
    }
  }
}
