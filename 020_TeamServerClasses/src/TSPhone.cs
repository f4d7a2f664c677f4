/*
 * Keeps an item's detail rows (phones, addresses and e-mail addresses) in ADO.NET DataTables and
 * converts phone numbers between text forms. TSPhone wraps the tsPhones table as an entry list,
 * and its handler stamps each newly created row with a temporary EntryID and, when it is bound to
 * an item, with that item's ItemID and Revision. TSItemDetails builds or extends a DataSet from
 * the ItemDetails schema, then wraps its three detail tables as Phones, Addresses and EMails, and
 * its Add methods create entries through those wrappers. A phone number comes in either as one
 * display string, which ParseOutlookPhone splits into country, area, number and extension, or as
 * an array of parts that ConvertTo4ElementArray pads and CombineNumber joins with semicolons for
 * storage.
 */
using System;
using System.Data;

using TeamServer.Configuration;

namespace TeamServer.Classes
{
	public class TSPhone : TSEntryList {
		/// <summary>
		/// Writes the row index into data before returning it cast to TSPhoneData, so the returned
		/// accessor reads and writes row idx.
		/// </summary>
		public TSPhoneData this[Int32 idx] { get { data.idx = idx; return (TSPhoneData) data; } }
	    /// <summary>
	    /// Null when the list is built from a bare DataTable; new rows then get only an EntryID.
	    /// </summary>
	    private TSItem tsItem;

	    /// <summary>
	    /// Creates the phone accessor over this list's table.
	    /// </summary>
	    protected override TSEntryData createEntryData() {
		return new TSPhoneData(table);
	    }
	
		public TSPhone(DataTable table) : base(table) {
	    // DataTable.NewRow raises TableNewRow, so each row created on this table passes through
	    // table_TableNewRow before the caller sees it.
	    table.TableNewRow += new DataTableNewRowEventHandler(table_TableNewRow);
		}
	
		/// <summary>
		/// The handler is attached in the chained constructor before tsItem is assigned. That order
		/// is harmless because the handler reads tsItem only when a row is created.
		/// </summary>
		public TSPhone(TSItem item) : this(	item.DataSet.Tables["tsPhones"] ) {
		    tsItem = item;
		}

	    private void table_TableNewRow(object sender, DataTableNewRowEventArgs e) 
	    {
		// TempID is read once into a local, so the row's EntryID and the MoveTo target are the
		// same value.
		int tempId = TempID;
		e.Row["EntryID"] = tempId;
		if (tsItem != null) {
		    e.Row["ItemID"] = tsItem.ItemID;
		    e.Row["Revision"] = tsItem.Revision;
		}
		MoveTo( tempId );
	    }

		/// <summary>
		/// Splits a display phone string into {country, area, number, extension}. For example, "+1
		/// (425) 555-0100 x123" gives country "1" (the text up to the first space), area "425"
		/// (inside the parentheses), number "555-0100" and extension "123" (after the last
		/// lower-case x).
		/// </summary>
		public static string[] ParseOutlookPhone( string phone )
		{
			string[] items = new string[4];
			string ph = phone.Trim();
			int pos=0;
			int pos1;
			if(ph.StartsWith("+"))
			{
				pos = ph.IndexOf(' ');
				// With no space after the plus sign, pos1 covers the whole rest of the string, so
				// all of it becomes the country.
				pos1 = (pos > 0) ? pos-1 : ph.Length -1;
				items[0] = ph.Substring(1, pos1).Trim();
				// When no space was found, pos1 + 2 is Length + 1, which is past the end, so ph is
				// cleared instead of being cut with Substring.
				if(ph.Length > (pos1 + 2))
				{
					ph = ph.Substring(pos1 + 2).Trim();
				}
				else
				{
					ph="";
				}
			}
			else
			{
				items[0]="";
			}

			if(ph.StartsWith("(")==true)
			{
				pos = ph.IndexOf(")");
				if(pos > 0)
				{
					// pos1 is the length of the text between the parentheses, and ph resumes after
					// the closing one.
					pos1 = pos - 1;
					items[1] = ph.Substring(1, pos1).Trim();
					ph = ph.Substring(pos1 + 2).Trim();
				}
			}
			else
			{
				items[1]="";
			}

			// LastIndexOf is used so that only the final x marks the extension. With no x,
			// everything left is the number.
			pos = ph.LastIndexOf("x");
			if(pos >= 0)
			{
				items[2] = ph.Substring(0, pos).Trim();
				items[3] = ph.Substring(pos+1, ph.Length - (pos+1)).Trim();
			}
			else
			{
				items[2] = ph;
				items[3] = "";
			}
			// If no number is left, the parse is discarded and the original untrimmed input goes
			// into the number slot. For example, "+44" first yields country "44" and an empty ph,
			// then ends up as {"", "", "+44", ""}.
			if(string.IsNullOrEmpty(items[2]))
			{
				items[0]="";
				items[1]="";
				items[2] = phone;
				items[3] = "";
			}
			return items;
		}

		/// <summary>
		/// Pads a part array to {country, area, number, extension}, filling leftward from the
		/// number slot. One element is the number, two are area and number, three add the country,
		/// and only four or more set the extension; elements past the fourth are dropped. Null or
		/// empty input gives four empty strings.
		/// </summary>
		public static string[] ConvertTo4ElementArray( string[] strs)
		{
			string[] tmp;
			if(strs != null)
			{
				int count = strs.Length;
				switch(count)
				{
					case 0:
						tmp = new string[]{ "", "", "", "" };
						break;

					case 1: 
						tmp = new string[]{ "", "", strs[0], "" };
						break;

					case 2: 
						tmp = new string[]{ "", strs[0], strs[1], "" };
						break;

					case 3: 
						tmp = new string[]{ strs[0], strs[1], strs[2], "" };
						break;

					default: 
						tmp = new string[]{ strs[0], strs[1], strs[2], strs[3] };
						break;
				}
			}
			else
			{
				tmp = new string[] { "", "", "", "" };
			}
			return tmp;
		}

		public static string CombineNumber( string country, string area, string number, string ext)
		{
			// The separator is passed as format argument 4. For example, ("1", "425", "555-0100",
			// "123") gives "1;425;555-0100;123", and empty parts leave adjacent semicolons.
			return String.Format( "{0}{4}{1}{4}{2}{4}{3}", country, area, number, ext, ';');
		}
	}

	/// <summary>
	/// Component that owns the detail DataSet and exposes its phone, address and e-mail tables
	/// through list wrappers.
	/// </summary>
	public class TSItemDetails : System.ComponentModel.Component
	{
		/// <summary>
		/// Null in both parentless constructors; AddEMail checks it before copying the item name.
		/// </summary>
		private TSItem parentItem;
		private DataSet dataSet;
	
		public TSPhone Phones;
		public TSAddress Addresses;
		public TSMailAddress EMails;

		public DataSet DataSet {get { return dataSet; } }

		/// <summary>
		/// Schema read by LoadFromXML when no schema file exists. tsAddresses, tsMailAddresses and
		/// tsPhones are each unique on EntryID, and their ItemID columns refer to ItemID in
		/// tsItems. tsPhones requires ItemID, while the other two tables leave it optional.
		/// </summary>
		private string xml_detailsSchema = @"<?xml version=""1.0"" encoding=""utf-8""?> 
<xs:schema targetNamespace=""http://tempuri.org/XMLSchema.xsd"" elementFormDefault=""qualified"" xmlns=""http://tempuri.org/XMLSchema.xsd"" xmlns:mstns=""http://tempuri.org/XMLSchema.xsd"" xmlns:xs=""http://www.w3.org/2001/XMLSchema"" xmlns:msdata=""urn:schemas-microsoft-com:xml-msdata"">
   <xs:element name=""ItemDetails"" >
      <xs:complexType>
            <xs:choice minOccurs=""0"" maxOccurs=""unbounded"">
               <xs:element name=""tsItems"">
                    <xs:complexType>
                        <xs:sequence>
                            <xs:element name=""ItemID"" type=""xs:int"" />
                        </xs:sequence>
                    </xs:complexType>
                </xs:element>
               <xs:element name=""tsAddresses"">
                    <xs:complexType>
                        <xs:sequence>
                            <xs:element name=""EntryID"" type=""xs:int"" />
                            <xs:element name=""ItemID"" type=""xs:int"" minOccurs=""0"" />
                            <xs:element name=""Revision"" type=""xs:int"" minOccurs=""0"" />
                            <xs:element name=""AddrTypeID"" type=""xs:int"" minOccurs=""0"" />
                            <xs:element name=""CountryID"" type=""xs:int"" minOccurs=""0"" />
                            <xs:element name=""StateID"" type=""xs:int"" minOccurs=""0"" />
                            <xs:element name=""City"" type=""xs:string"" minOccurs=""0"" />
                            <xs:element name=""Street"" type=""xs:string"" minOccurs=""0"" />
                            <xs:element name=""PostalCode"" type=""xs:string"" minOccurs=""0"" />
                            <xs:element name=""POBox"" type=""xs:string"" minOccurs=""0"" />
                            <xs:element name=""HomePage"" type=""xs:string"" minOccurs=""0"" />
                        </xs:sequence>
                    </xs:complexType>
                </xs:element>
               <xs:element name=""tsMailAddresses"">
                    <xs:complexType>
                        <xs:sequence>
                            <xs:element name=""EntryID"" type=""xs:int"" />
                            <xs:element name=""ItemID"" type=""xs:int"" minOccurs=""0"" />
                            <xs:element name=""Revision"" type=""xs:int"" minOccurs=""0"" />
                            <xs:element name=""EAddress"" type=""xs:string"" />
                            <xs:element name=""DisplayAs"" type=""xs:string"" minOccurs=""0"" />
                            <xs:element name=""AddrType"" type=""xs:int"" minOccurs=""0"" />
                            <xs:element name=""Active"" type=""xs:boolean"" minOccurs=""0"" />
                        </xs:sequence>
                    </xs:complexType>
                </xs:element>
               <xs:element name=""tsPhones"">
                    <xs:complexType>
                        <xs:sequence>
                            <xs:element name=""EntryID"" type=""xs:int"" />
                            <xs:element name=""ItemID"" type=""xs:int"" />
                            <xs:element name=""Revision"" type=""xs:int"" minOccurs=""0"" />
                            <xs:element name=""Phone"" type=""xs:string"" minOccurs=""0""/>
                            <xs:element name=""PhoneType"" type=""xs:int"" minOccurs=""0"" />
                        </xs:sequence>
                    </xs:complexType>
                </xs:element>
           </xs:choice>
        </xs:complexType>
        <xs:unique name=""DocumentKey1"" msdata:PrimaryKey=""true"">
            <xs:selector xpath="".//mstns:tsAddresses"" />
            <xs:field xpath=""mstns:EntryID"" />
        </xs:unique>
        <xs:keyref name=""tsAddresses"" refer=""DocumentKey3"" msdata:AcceptRejectRule=""None"">
            <xs:selector xpath="".//mstns:tsAddresses"" />
            <xs:field xpath=""mstns:ItemID"" />
        </xs:keyref>
        <xs:key name=""PK"" msdata:PrimaryKey=""true"">
            <xs:selector xpath="".//mstns:tsItems"" />
            <xs:field xpath=""mstns:ItemID"" />
        </xs:key>
        <xs:unique name=""DocumentKey2"" msdata:PrimaryKey=""true"">
            <xs:selector xpath="".//mstns:tsMailAddresses"" />
            <xs:field xpath=""mstns:EntryID"" />
        </xs:unique>
        <xs:key name=""DocumentKey3"">
            <xs:selector xpath="".//mstns:tsItems"" />
            <xs:field xpath=""mstns:ItemID"" />
        </xs:key>
        <xs:key name=""DocumentKey4"">
            <xs:selector xpath="".//mstns:tsItems"" />
            <xs:field xpath=""mstns:ItemID"" />
        </xs:key>
        <xs:keyref name=""tsMailAddresses"" refer=""DocumentKey4"" msdata:AcceptRejectRule=""None"">
            <xs:selector xpath="".//mstns:tsMailAddresses"" />
            <xs:field xpath=""mstns:ItemID"" />
        </xs:keyref>
        <xs:unique name=""DocumentKey5"" msdata:PrimaryKey=""true""><xs:selector xpath="".//mstns:tsPhones"" />
            <xs:field xpath=""mstns:EntryID"" />
        </xs:unique>
        <xs:key name=""DocumentKey6"">
            <xs:selector xpath="".//mstns:tsItems"" />
            <xs:field xpath=""mstns:ItemID"" />
        </xs:key>
        <xs:keyref name=""tsPhones"" refer=""DocumentKey6"" msdata:AcceptRejectRule=""None"">
            <xs:selector xpath="".//mstns:tsPhones"" />
            <xs:field xpath=""mstns:ItemID"" />
        </xs:keyref>
    </xs:element></xs:schema>";

		public TSItemDetails()
		{
			InitializeComponent();
			// Builds a fresh DataSet with no parent and binds the wrappers straight to its tables,
			// so phone rows created here get an EntryID but no ItemID or Revision.
			dataSet = LoadFromXML();
			Phones = new TSPhone(dataSet.Tables["tsPhones"]);
			Addresses = new TSAddress(dataSet.Tables["tsAddresses"]);
			EMails = new TSMailAddress(dataSet.Tables["tsMailAddresses"]);
		}

		/// <summary>
		/// Releases the designer container only on the explicit-dispose path, where disposing is
		/// true.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
		}

		#region Component Designer generated code
		/// <summary>
		/// Created by InitializeComponent. The DataSet constructor never calls that method, so this
		/// field stays null there, which the null check in Dispose covers.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion

		public TSItemDetails(System.ComponentModel.IContainer container)
		{
			InitializeComponent();
			// Builds the same parentless DataSet and wrappers as the parameterless constructor.
			dataSet = LoadFromXML();
			Phones = new TSPhone(dataSet.Tables["tsPhones"]);
			Addresses = new TSAddress(dataSet.Tables["tsAddresses"]);
			EMails = new TSMailAddress(dataSet.Tables["tsMailAddresses"]);
		}
	
		public TSItemDetails(DataSet ds, TSItem parent)
		{
			parentItem = parent;
			dataSet = ds;

			// Merges a freshly loaded schema into the caller's DataSet through
			// TSBasic.MergeDataSetSchema before any wrapper is built.
			TSBasic.MergeDataSetSchema(dataSet,LoadFromXML());

			// TSPhone(parent) looks up tsPhones on parent.DataSet, not on ds, so that table must
			// exist there when this runs.
			Phones = new TSPhone(parent);
			Addresses = new TSAddress(parent);
			EMails = new TSMailAddress(parent);
		}
	    
		private DataSet LoadFromXML() 
		{
			// Each call returns a new DataSet named ItemDetails.
			DataSet data = new DataSet( "ItemDetails" );
			string schemaFName;
			string schemaName = "ItemDetails";
			
			schemaFName = TeamServer.Classes.Factory.ClassFactory.SchemasPath;
			schemaFName = System.IO.Path.Combine(schemaFName, schemaName+ "Class.xsd" );
			// A file named ItemDetailsClass.xsd under ClassFactory.SchemasPath takes precedence
			// over the embedded xml_detailsSchema text.
			if(System.IO.File.Exists(schemaFName))
			{
				data.ReadXmlSchema(schemaFName);
			}
			else
			{
				data.ReadXmlSchema(new System.Xml.XmlTextReader(new System.IO.StringReader(xml_detailsSchema)));
			}
			return data;
		}
		
		//--------------------------------------------------------------------
		public TSPhoneData AddPhone( string phone, PhoneTypesEnum type ) {
			// The phone string is stored as given, not split into parts, and the enum is stored as
			// its integer value.
			TSPhoneData data = (TSPhoneData) Phones.Add();
			data.Phone = phone;
			data.Type = (Int32) type;
			return data;
		}

		//--------------------------------------------------------------------
		public TSPhoneData AddPhone( string[] phone, PhoneTypesEnum type ) {
			TSPhoneData data = (TSPhoneData)Phones.Add();
			// The parts are normalized and then joined. For example, {"425", "5550100"} becomes
			// {"", "425", "5550100", ""} and is stored as ";425;5550100;".
			string[] items = TSPhone.ConvertTo4ElementArray(phone);
			data.Phone = TSPhone.CombineNumber(items[0], items[1], items[2], items[3]);
			data.Type = (Int32) type;
			return data;
		}

		//--------------------------------------------------------------------
		public TSAddressData AddAddress() {
			// No fields are set here; the caller fills in the returned entry.
			return (TSAddressData)Addresses.Add();
		}

		//--------------------------------------------------------------------
		public TSMailData AddEMail( string address ) {
			// The cast relies on EMails.Add returning a TSMailData entry.
			TSMailData data = (TSMailData) EMails.Add();
			data.EMailAddress = address;
			// The display name is copied from the parent item, when the details have one.
			if(parentItem != null)
				data.DisplayAs = parentItem.ItemName;
			return data;
		}
	}
}
