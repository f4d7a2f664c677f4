/*
 * Keeps a DataSet of dictionary entries in the table tsDictionaries, keyed by EntryID, together
 * with fields describing one current dictionary: ID, friendly name, description and referenced
 * dictionary ID. Get and GetDictionaryRef fill those fields from an entry row. Update sends them
 * to a dictionary-builder adapter from ClassFactory and writes them back to the local row.
 * CreateNew and Remove call the adapter first and then bring the local table in line. The table's
 * schema comes from a schema file when one exists, or from an embedded schema otherwise.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Xml;
using TeamServer.Interfaces;
using TeamServer.Classes.Factory;
using TeamServer.Configuration;

namespace TeamServer.Classes
{
	public class TSDictionaryBuilder : System.ComponentModel.Component , IListSource
	{
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Names both the schema file, DictionaryBuilderClass.xsd, and the design-time DataSet.
    /// </summary>
    private string tableName = "DictionaryBuilder";
		protected DataRow currentRow = null;

		public TSDictionaryBuilder()
		{
			InitializeComponent();
			CreateDataSet();
		}

		public IList GetList()
		{
			return dataSet.DefaultViewManager;
		}

		public bool ContainsListCollection
		{
			get { return true; }
		}

		public TSDictionaryBuilder(System.ComponentModel.IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			InitializeComponent();
			CreateDataSet();
		}
		private string xml_DicBuilderSchema = @"<?xml version=""1.0"" encoding=""utf-8""?> <xs:schema id=""DictionaryBuilderClass"" targetNamespace=""http://tempuri.org/XMLSchema.xsd"" xmlns:mstns=""http://tempuri.org/XMLSchema.xsd"" xmlns=""http://tempuri.org/XMLSchema.xsd"" xmlns:xs=""http://www.w3.org/2001/XMLSchema"" xmlns:msdata=""urn:schemas-microsoft-com:xml-msdata"" attributeFormDefault=""qualified"" elementFormDefault=""qualified"">
			<xs:element name=""DictionaryBuilderClass"" msdata:IsDataSet=""true"">
			<xs:complexType>
			  <xs:choice minOccurs=""0"" maxOccurs=""unbounded"">
				 <xs:element name=""tsDictionaries"">
						<xs:complexType>
						  <xs:sequence>
							<xs:element name=""EntryID"" type=""xs:int"" />
							<xs:element name=""TableName"" type=""xs:string"" />
							<xs:element name=""FriendlyName"" type=""xs:string"" />
							<xs:element name=""OwnerID"" type=""xs:int"" />
							<xs:element name=""Description"" type=""xs:string"" minOccurs=""0"" />
							<xs:element name=""RefID"" type=""xs:int"" minOccurs=""0"" />
						  </xs:sequence>
						</xs:complexType>
					  </xs:element>
					</xs:choice>
				  </xs:complexType>
				  <xs:unique name=""Constraint1"" msdata:PrimaryKey=""true"">
					<xs:selector xpath="".//mstns:tsDictionaries"" />
					<xs:field xpath=""mstns:EntryID"" />
				  </xs:unique>
				</xs:element>
			  </xs:schema>";

		protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if (components != null) 
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

	
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
    }

		// to allow removal of the previus DataSet
		private DataSet _dataSet;
		/// <summary>
		/// The setter disposes the DataSet it replaces, so assigning through the public DataSet
		/// property disposes the one held before.
		/// </summary>
		private DataSet dataSet
		{
			get { return _dataSet; }
			set 
			{
				if (_dataSet != null)
					_dataSet.Dispose();
				_dataSet = value; 
			}

		}
		

		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DataSet DataSet
		{
			get	{ return dataSet;}
			set {dataSet = value;}
		}
	

		[Browsable(false)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public DataTable DataTable
		{
			get
			{
				// The first table is treated as the dictionary table; null is returned when there
				// are no tables.
				if (dataSet != null && dataSet.Tables.Count > 0)
					return dataSet.Tables[0];
				return null;
			}			
		}
		
		int dictionaryID;
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public int DictionaryID
		{
			get { return dictionaryID; }
			set { dictionaryID = value; }
		}


		/// <summary>
		/// Holds the name the dictionary had when loaded. Update sends it as the identifier, so a
		/// changed FriendlyName can be applied on the server.
		/// </summary>
		string startName;
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public string StartName
		{
			get { return startName; }
		}

		string friendlyName;
		[Browsable(false)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public string FriendlyName
		{
			get { return friendlyName; }
			set { friendlyName = value; }
		}

		int refferedDictionary;
		[Browsable(false)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public int RefferedDictionary
		{
			get { return refferedDictionary; }
			set {refferedDictionary = value; }
		}

		IDictionaryBuilderAdapter buildAdapter;
		[Browsable(false)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public IDictionaryBuilderAdapter DictionaryBuilderAdapter
		{
			get 
			{ 
				if (buildAdapter == null)
				{
					buildAdapter = 
						(IDictionaryBuilderAdapter)ClassFactory.GetDataAdapter (ClassGUID.DictionaryBuilder) ;
					if (buildAdapter == null)
						throw new Exception ("Your application is not configured to work with Dictionary Builder.") ;
				}
				return buildAdapter; 
			}
			set { buildAdapter = value; }
		}


		string description;
		[Browsable(false)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public string Description
		{
			get { return description; }
			set { description = value; }
		}


		public void GetDictionaryRef (string dicName)
		{
			DataTable CurDT = DictionaryBuilderAdapter.GetDicList(dicName, null);
			if (CurDT.Rows.Count > 0)
			{
				// Tables are cleared first so that DataTable, which is table 0, holds only the
				// lookup result; its first row becomes the current dictionary. If nothing is
				// found, all fields keep their previous values.
				dataSet.Tables.Clear () ;
				TSBasic.MergeDataSet (dataSet, CurDT) ;
				DataRow drDic = DataTable.Rows[0];
				// The ID is read from the first column of the adapter's result.
				dictionaryID = (int)drDic[0];
				this.Description = drDic["Description"] == DBNull.Value ? null : (string)drDic["Description"];
				this.FriendlyName = (string)drDic["FriendlyName"];
				this.refferedDictionary = 
					drDic["RefID"] == DBNull.Value ? 0 : Convert.ToInt32 (drDic["RefID"]) ;
				startName = friendlyName;
			}
		}
		public int CreateNew (DataSet data, string friendlyName, string dicDescription, string refDicName)
		{
			int newDicID = 0;
			// The existence check uses the DataSet's name, not friendlyName. A null refDicName
			// selects the ID overload with 0.
			if (!DictionaryBuilderAdapter.IsDictionaryExist(data.DataSetName))
			{
				if (refDicName == null)
					newDicID = CreateNew(friendlyName,dicDescription,0);
				else
					newDicID = CreateNew(friendlyName,dicDescription,refDicName);
			}
			else
			{
				throw new Exception ("A dictionary with such name already exists.");
			}
			return newDicID;
		}

		public int CreateNew (string dicFriendlyName,string description, string refDicName)
		{
			DictionaryBuilderAdapter.CreateNew(dicFriendlyName,description,refDicName);
			// Reloads by name to pick up the assigned ID. If that lookup finds nothing, the
			// previous dictionaryID is returned.
			GetDictionaryRef(dicFriendlyName);
			return dictionaryID;
		}


		public int CreateNew (string dicFriendlyName, string description, int refDicID)
		{
			DictionaryBuilderAdapter.CreateNew(dicFriendlyName,description,refDicID); 
			GetDictionaryRef(dicFriendlyName);
			return dictionaryID;
		}

		public void Remove(int dicID)
		{
			// The server removal comes first; the local row is then deleted and accepted so no
			// pending delete remains.
			DictionaryBuilderAdapter.Remove(dicID);
			DataRow[] foundRows = DataTable.Select("EntryID = " + dicID);
			if (foundRows == null || foundRows.Length == 0)
				return;
			foundRows[0].Delete();
			foundRows[0].AcceptChanges () ;
		}

		public void Remove(string dicName)
		{
			DictionaryBuilderAdapter.Remove(dicName);
			// Single quotes are doubled for the filter, and a null name is treated as empty.
			DataRow[] foundRows = DataTable.Select("FriendlyName = '" + (dicName ?? "").Replace("'", "''") + "'");
			if (foundRows == null || foundRows.Length == 0)
				return;
			foundRows[0].Delete();
			foundRows[0].AcceptChanges () ;
		}

		public void Update()
		{
			// The old name identifies the dictionary on the server. The local row is found by
			// DictionaryID, and startName then moves to the new name so a later rename is keyed
			// correctly.
			DictionaryBuilderAdapter.Update (startName,friendlyName,description,refferedDictionary);
			DataRow[] foundRows = DataTable.Select("EntryID = " + DictionaryID );
			if (foundRows == null || foundRows.Length == 0)
				return;
			foundRows[0]["FriendlyName"] = FriendlyName ;
			foundRows[0]["Description"] = Description ;
			foundRows[0]["RefID"] = refferedDictionary ;
			foundRows[0].AcceptChanges () ;
			startName = friendlyName ;
		}

		public DataSet GetDictionaries()
		{
			// Merges the full list into the held DataSet and returns that same instance.
			DataTable dicDT = DictionaryBuilderAdapter.GetDicList(null, null);
			TSBasic.MergeDataSet(dataSet, dicDT);
			return dataSet;
		}


		/// <summary>
		/// Loads the current-dictionary fields from a locally loaded row, or returns null. A DBNull
		/// Description becomes an empty string here, whereas GetDictionaryRef gives null, and a
		/// DBNull RefID becomes 0.
		/// </summary>
		public DataRow Get(int DictionaryID)
		{
			DataRow[] foundRows = DataTable.Select("EntryID = " + DictionaryID);
			if (foundRows == null || foundRows.Length == 0)
				return null;
			startName = Convert.ToString(foundRows[0]["FriendlyName"]);
			friendlyName = startName;
			description = Convert.ToString (foundRows[0]["Description"]);
			dictionaryID = Convert.ToInt32 (foundRows[0]["EntryID"]);
			refferedDictionary = foundRows[0]["RefID"] == DBNull.Value ? 
				0 : Convert.ToInt32 (foundRows[0]["RefID"]);
			return foundRows[0]; 
		}


		private void CreateDataSet()
		{
			dataSet = new DataSet();
			string schemaPath;
			string tableNm = tableName;

			// In both modes the schema file is tried first, with the embedded schema as the
			// fallback.
			if (DesignMode)
			{
				// Replacing the DataSet here disposes the one created above, through the dataSet
				// setter.
				dataSet = new DataSet(tableName);
				schemaPath = ClassFactory.SchemaFilePath(tableNm);
				if (File.Exists(schemaPath)) 
				{
					dataSet.ReadXmlSchema(schemaPath);
				}
				else
				{
					dataSet.ReadXmlSchema(new XmlTextReader(new StringReader(xml_DicBuilderSchema)));
				}
			}
			else
			{
				schemaPath = ClassFactory.SchemasPath;
				schemaPath  = Path.Combine(schemaPath, tableNm + "Class.xsd");
				if (File.Exists(schemaPath)) 
				{
					dataSet.ReadXmlSchema(schemaPath);
				}
				else
				{
					dataSet.ReadXmlSchema(new XmlTextReader(new StringReader(xml_DicBuilderSchema)));
				}
			}
		}
	}
}
