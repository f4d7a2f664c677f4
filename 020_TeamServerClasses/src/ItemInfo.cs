namespace TeamServer.Classes
{
	using System;
	using System.Collections;
	using System.Data;
	using System.Xml.Serialization;

	using TeamServer.Classes.Factory;
	using TeamServer.Configuration;

	/// <summary>
	/// Used for creating instances of various items in the tree
	/// </summary>
	[XmlRoot("item")]
	public class ItemInfo
	{
		/// <summary>
		/// ID of the item in repository
		/// </summary>
		private int				itemID=0;

		/// <summary>
		/// Parent ID of the item
		/// </summary>
		private int				parentID=0;

		/// <summary>
		/// Class ID of the item
		/// </summary>
		private int				classID=0;
		private Guid			classGUID;
		private string			name;
		private UpdatedItemStatus changed; 

		private int				accessMask = 0;

		private TSItem			item;
		
		private Hashtable		properties = new Hashtable();

		public void Set(string property, object value)
		{
			// A key stored with a null value still exists, so it is updated rather than added again.
			if (!this.properties.ContainsKey(property))
				this.properties.Add(property, value);
			else
				this.properties[property] = value;
		}

		public object Get(string property)
		{
			return this.properties[property];
		}

		public static TSItem GetItem(ItemInfo info)
		{
			// The loaded item is cached on the info so the factory and read run only once.
			if (info.Item!=null) return info.Item;
			TSItem item = (TSItem)ClassFactory.CreateClass(info.ClassID);
			item.GetItem(info.ItemID);
			info.Item = item;
			return item;
		}

		public ItemInfo(int itemID, int parentID, string name)
		{
			this.itemID = itemID;
			this.parentID = parentID;
			this.name = name;
			// Class ID 1 is the default when none is given.
			this.classID = 1;
		}

		public ItemInfo(int itemID, int parentID, string name, int classID)
		{
			this.itemID = itemID;
			this.parentID = parentID;
			this.name = name;
			this.classID = classID;
			this.accessMask = 0;
		}

		public ItemInfo(int itemID, int parentID, string name, int classID, int access)
		{
			this.itemID = itemID;
			this.parentID = parentID;
			this.name = name;
			this.classID = classID;
			this.accessMask = access;
		}

		public ItemInfo()
		{
			this.itemID = 0;
		}

		public ItemInfo(DataRow row)
		{
			this.itemID = (int)row["ItemID"];
			// Optional columns are read only when present, so partial query results still build an
			// info.
			if (row.Table.Columns.Contains("ParentID"))
				this.parentID = (int)row["ParentID"];
			if (row.Table.Columns.Contains("Name"))
				this.name = (string)row["Name"];
			if (row.Table.Columns.Contains("ClassID"))
				this.classID = (int)row["ClassID"];
			else 
				this.classID = 1;
			if (row.Table.Columns.Contains("ACL"))
				this.accessMask = (int)row["ACL"];
			else
				this.accessMask = 0;
		}

		public ItemInfo(TSItem item)
		{
			this.ItemID = item.ItemID;
			this.classID = item.ClassID;
			this.parentID = item.ParentID;
			this.Name = item.ItemName;
			this.item = item;
		}

		/// <summary>
		/// Identify the item with in the repository
		/// </summary>
		[XmlAttribute("id")]
		public int ItemID
		{
			get { return itemID; }
			set { itemID = value; }
		}

		/// <summary>
		/// Identify the parent of this item
		/// </summary>
		[XmlAttribute("parent")]
		public int ParentID
		{
			get { return parentID; }
			set { parentID = value; }
		}
	
		/// <summary>
		/// Item name (mostly for xml support)
		/// </summary>
		[XmlAttribute("name")]
		public string Name
		{
			get { return name; }
			set { name = value; }
		}
	
		/// <summary>
		/// Item type, how it is represented in the tree 
		/// </summary>
		[XmlAttribute("classID")]
		public int ClassID
		{
			get { return classID; }
			set { classID = value; }
		}
		
		[XmlAttribute("classGUID")]
		public Guid ClassGUID
		{
			get { return classGUID; }
			set { classGUID = value; }
		}

		[XmlIgnore]
		public string ClassName
		{
			get { return ClassFactory.GetClassInfo(classID).ClassName; }
		}
		
		/// <summary>
		/// ACLs for this item.
		/// </summary>
		[XmlAttribute("acl")]
		public int AccessMask
		{
			get { return accessMask; }
			internal set { accessMask = value; }
		}

		/// <summary>
		/// The item instance of the item
		/// </summary>
		[XmlElement("i")]
		public TSItem Item
		{
			get { return item;}
			set { item = value; }
		}

		[XmlElement("data")]
		public DataSet ItemData
		{
			get { return (item!=null) ? item.DataSet : null; }
			// Setting the data replaces the item with one created from the dataset.
			set { item = TSItem.Create(value); }
		}

		/// <summary>
		/// Is this item being changed? Blocks and stores changes.
		/// </summary>
		[XmlIgnore]
		public UpdatedItemStatus IsChanged
		{		
			get { return changed; }
			set { changed = value; }
		}
	}
}
