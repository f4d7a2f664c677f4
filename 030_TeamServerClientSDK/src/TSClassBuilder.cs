using System;
using TeamServer.Interfaces;
using TeamServer.Configuration;
using TeamServer.Classes.Factory;
using System.Windows;
using System.Data;

namespace TeamServer.Client.SDK
{
	/// <summary>
	/// Creates, validates and registers class structures in the remote and local databases.
	/// </summary>
	public abstract class TSClassBuilder
	{
		//~ class members 
		static TeamServer.Interfaces.IClassBuilderAdapter classLocalAdapter = null;
		/// <summary>
		/// Both adapters are created on first use and cached for the process; a failed lookup is
		/// retried on the next access.
		/// </summary>
		static TeamServer.Interfaces.IClassBuilderAdapter classRemoteAdapter = null;
		/// Returns the local data adapter.
		static private TeamServer.Interfaces.IClassBuilderAdapter ClassLocalAdapter  {
			get {
				if (classLocalAdapter == null)
                {
					classLocalAdapter = ClassFactory.GetLocalDataAdapter(TeamServer.Configuration.ClassGUID.ClassBuilder) as TeamServer.Interfaces.IClassBuilderAdapter;

                }
				// A missing or wrong-typed adapter is reported as UnauthorizedAccessException, so
				// callers see a configuration error rather than a null reference.
				if(classLocalAdapter == null)
					throw new UnauthorizedAccessException("Application is not configured properly");
				return classLocalAdapter;
			}
		}
		/// Returns the remote data adapter.
		static private TeamServer.Interfaces.IClassBuilderAdapter ClassRemoteAdapter {
			get {
				if(classRemoteAdapter == null)
					classRemoteAdapter = ClassFactory.GetRemoteDataAdapter(TeamServer.Configuration.ClassGUID.ClassBuilder) as TeamServer.Interfaces.IClassBuilderAdapter;
				if(classRemoteAdapter == null)
					throw new UnauthorizedAccessException("Application is not configured properly");
				return classRemoteAdapter;
			}
		}

		//~ methods
		/// <summary>
		/// Creates TSClass instance 
		/// </summary>
		public static TSClass Create() {
			return new TSClass();
		}

		/// <summary>
		/// Creates TSClass instance
		/// </summary>
		/// <param name="uniqID">Unique identifier</param>
		public static TSClass Create(Guid uniqID)
		{
			return new TSClass(uniqID);
		}
	
		/// <summary>
		/// Creates TSClass instance
		/// </summary>
		/// <param name="uniqID">Unique identifier</param>
		/// <param name="baseID">Identifier of base class</param>
		/// <param name="name">Class name</param>
		public static TSClass Create(Guid uniqID, int baseID, string name)
		{
			return new TSClass(uniqID,baseID,name);
		}

		/// <summary>
		/// Creates TSClass instance
		/// </summary>
		/// <param name="uniqID">Unique identifier</param>
		/// <param name="baseUniqID">Unique identifier of base class</param>
		/// <param name="name">Class name</param>
		public static TSClass Create(Guid uniqID, Guid baseUniqID, string name)
		{
			return new TSClass(uniqID,baseUniqID,name);
		}
		
		/// <summary>
		/// Writes builder information into the local DB
		/// </summary>
		static bool RegisterLocally(TeamServer.Classes.TSClassBuilder builder)
		{
			// Local registration is best effort: any failure is swallowed and true is returned
			// regardless, so the remote copy stays authoritative.
			try {
				builder.DataAdapter = ClassLocalAdapter;
				builder.SetNew();
				builder.Update();
			}
			catch (Exception)
			{
			}
			return true;
		}
		/// <summary>
		/// Loads class structure into the local DB
		/// </summary>
		internal static bool Load(int classID)
		{
			// Offline sessions return false without touching either database.
			if (TSSession.CurrentSession.ConnectionState != ConnectionStateEnum.Online) return false; //just do nothing in "offline" mode
			TeamServer.Classes.TSClassBuilder builder = new TeamServer.Classes.TSClassBuilder();
			builder.DataAdapter = ClassRemoteAdapter;
			builder.GetClass(classID);
			// Missing ancestors are loaded first by recursion, so a base class is registered
			// locally before the class that derives from it.
			if (ClassFactory.GetClassInfo(builder.SuperClassID) == null) Load(builder.SuperClassID);
			builder.GetFields(classID);
			builder.DataAdapter = ClassLocalAdapter;
			
			// With local data enabled the structure is written to the local database; otherwise
			// only the in-memory factory registration is made.
			if (ClassFactory.UseLocalData && builder.DataAdapter != null) 
			{
				builder.SetNew();
				// A failed local write is ignored and Load still returns true.
				try{builder.Update();}catch{}
			}
			else
			{
				ClassFactory.RegisterClass(builder.ClassID ,builder.ClassName , builder.SuperClassID, builder.ClassGUID);
			}
			return true;
		}
		
		
		/// <summary>
		/// Gets class structure from remote DB and writes builder information into the local DB
		/// </summary>
		static public void Load(Guid uniqID)
		{
			TeamServer.Classes.TSClassBuilder builder = new TeamServer.Classes.TSClassBuilder();
			builder.DataAdapter = ClassRemoteAdapter;
			builder.GetClass(uniqID);
			builder.GetFields(builder.ClassID);
			RegisterLocally(builder);
		}
	
		/// <summary>
		/// Checks, if class structure is legal, registers class and writes builder information into the local DB
		/// </summary>
		/// <param name="classs"> TSClass to be registered </param>
		/// 
		public static void Register(TSClass classs)
		{
			if (classs == null) throw new Exception("Parameter class cannot be null.");
			// The false results are discarded here; the checks fail by throwing, which stops
			// registration before anything is written.
			CheckLegality(classs);
			TeamServer.Classes.TSClassBuilder builder = new TeamServer.Classes.TSClassBuilder();
			// A class without a base is stored with base ID 0. Field default values are stored as
			// strings, so a null default becomes an empty string.
			classs.ID = builder.AddClass (classs.BaseClass!=null?classs.BaseClass.ID:0, classs.UniqID, classs.Name, classs.AllowRevision, classs.Description, classs.IsContainer);
			foreach(TSField fld in classs.Fields)
			builder.AddField (classs.ID,fld.Name ,fld.DataType,fld.FieldLength, fld.AllowNull,Convert.ToString(fld.DefaultValue),fld.Description); 
			builder.DataAdapter = ClassRemoteAdapter;
			builder.Update();
			// The ID is read back after Update, because the remote database assigns it.
			classs.ID = builder.ClassID;
			// The data set is cleared and reloaded from the remote database, so the local copy
			// matches what the server stored, not the values submitted.
			builder.DataSet.Clear();
			builder.GetClass(classs.ID);
			builder.GetFields(classs.ID);
			RegisterLocally(builder);
		}

		/// <summary>
		/// Checks all parameters of TSClass (describing the class structure)
		/// </summary>
		/// <param name="classs"></param>
		/// <remarks>
		/// 1.class name and field names must be alphanumeric
		/// 
		/// 2.duplicate class name must not exist in a parent class names
		/// 
		/// 3.duplicate field names must not exist in a whole chain of parent classes
		/// 
		/// 4.isContainer parameter must correspond to one of the parent classes
		/// 
		/// 5.allowRevision parameter must correspond to one of the parent classes
		/// 
		/// 6.allowNull parameter: if allowNull = false defaultValue must not be null
		/// </remarks>
		public static bool CheckLegality(TSClass classs)
		{
			if (classs == null) throw new Exception("Parameter class cannot be null.");
			// The base class is checked first; later checks use BaseClass.genInfo and assume a
			// base is present.
			if (!CheckBaseClassValidity(classs)) return false;
			if (!CheckClassNameValidity(classs)) return false;
			if (!CheckDuplicateClassName(classs)) return false;
			if (!CheckDuplicateFieldNames(classs)) return false;
			if (!CheckContainerValidity(classs)) return false;
			if (!CheckAllowRevisionValidity(classs)) return false;
			if (!CheckAllowNullValidity(classs)) return false;
			if (!CheckDefaultValuesValidity(classs)) return false;
			return true;
		}

		/// <summary>
		/// This method checks whether field and class names contain alphanumeric characters only.
		/// </summary>
		/// <param name="classs"></param>
		/// <returns> returns true if class is correct, otherwise throws an exception. </returns>
		public static bool CheckClassNameValidity(TSClass classs)
		{
			if(!_checkNameValidity(classs.Name))
				throw new Exception(string.Format("Class name '{0}' is invalid: A letter should go first, followed by letters or digits.", classs.Name));
			for(int i = 0; i < classs.Fields.Count; i++)
			{
				TSField fld = classs.Fields[i];
				if(!_checkNameValidity(fld.Name))
					throw new Exception(string.Format("Field name '{0}' is invalid: A letter should go first, followed by letters or digits.", fld.Name));
			}
			return true;
		}

		/// <summary>
		/// This method checks whether the string contains alphanumeric characters only.
		/// </summary>
		/// <param name="str"></param>
		/// <returns> returns true if strint is correct, otherwise false. </returns>
		private static bool _checkNameValidity(string str)
		{
			// An empty name passes, because the loop never runs. Char.IsLetter accepts any Unicode
			// letter, not only ASCII, so "Ünit1" is valid.
			for(int i = 0; i < str.Length; i++)
			{
				if(i == 0)
				{
					if(!Char.IsLetter(str[i])) return false;
				}
				else if(!Char.IsLetterOrDigit(str[i])) return false;
			}
			return true;
		}
		/// <summary>
		/// This method checks, whether duplicate class name exists in a whole chain of parent classes or not.
		/// </summary>
		/// <param name="classs"></param>
		/// <remarks>If such name exists, exception is thrown.</remarks>
		public static bool CheckDuplicateClassName(TSClass classs)
		{
			if (classs == null) throw new Exception("Parameter class cannot be null.");
			if (classs.BaseClass == null) return true;
			ClassInfo ci= classs.BaseClass.genInfo;
			ClassCollection classes = ci.BaseClasses;
			// The base itself is added to its own ancestor list so its name is compared too. Names
			// are compared ignoring case, so "Folder" clashes with "folder".
			classes.Add(ci);
			foreach (ClassInfo  info in classes)
				if (String.Compare(info.ClassName, classs.Name,true) == 0)
					throw new Exception(string.Format("Class name '{0}' matches the name of one of the parent classes.",classs.Name));
			return true;
		}

		/// <summary>
		/// This method checks, whether duplicate field names exist in a whole chain of parent classes or not.
		/// </summary>
		/// <param name="classs"></param>
		/// <remarks>If duplicate names exist, exception is thrown.</remarks>
		public static bool CheckDuplicateFieldNames(TSClass classs)
		{
			if (classs == null) throw new Exception("Parameter class cannot be null.");
			ClassInfo ci= null;
			ClassCollection classes = null;
			if (classs.BaseClass != null)
			{
				ci= classs.BaseClass.genInfo;
				classes = ci.BaseClasses;
				classes.Add(ci);
			}

			for (int j=0;j<classs.Fields.Count;j++) 
			{
				TSField fld = classs.Fields[j];
				// Each pair of fields is compared once, ignoring case: with fields A, b, B, the
				// b/B pair is reported.
				for (int i=j+1;i<classs.Fields.Count;i++)
					if (fld.Name.ToLower().CompareTo(classs.Fields[i].Name.ToLower()) == 0)
						throw new Exception(string.Format("Field {0} appears more than once in a class.",fld.Name));
				if (classes == null) continue;
				// Field names are compared against the data-table columns of every ancestor and of
				// the base itself, ignoring case.
				foreach (ClassInfo info in classes)
					foreach (DataColumn iCol in info.DataTable.Columns)
						if (fld.Name.ToLower().CompareTo(iCol.ColumnName.ToLower()) == 0)
							throw new Exception(string.Format("Field {0} already exists in one of the parent classes: {1}({2}).",fld.Name, info.ClassName, info.ClassID));
			} 
			return true;
		}

		/// <summary>
		/// This method checks validity of the field <see cref="TSClass.IsContainer"/>. <br>
		/// If this field is true, then <see cref="TSClass.BaseClass"/> must be a child of Folder class. </br>
		/// </summary>
		/// <param name="classs"></param>
		public static bool CheckContainerValidity(TSClass classs)
		{
			if (classs == null) throw new Exception("Parameter class cannot be null.");
			if (classs.BaseClass == null) 
			{
				if(classs.IsContainer)
					throw new Exception(string.Format("Class '{0}' cannot be a container, because it is not a folder's child.", classs.Name));
			}
			else if(classs.BaseClass.IsContainer != classs.IsContainer)
				throw new Exception(string.Format("IsContainer value of class '{0}' must correspond to IsContainer value of it's parent class.",classs.Name));
			return true;
		}

		/// <summary>
		/// This method checks validity of the field <see cref="TSClass.AllowRevision"/>. <br>
		/// If this field is true, then <see cref="TSClass.BaseClass"/> must be a child of <see cref="ItemsList.Item"/>. </br>
		/// </summary>
		/// <param name="classs"></param>
		public static bool CheckAllowRevisionValidity(TSClass classs)
		{
			if (classs == null) throw new Exception("Parameter class cannot be null.");
			if (classs.BaseClass == null)
			{
				if(classs.AllowRevision)
					throw new Exception(string.Format("Class '{0}' cannot allow revision, because it is not a child of Item class.", classs.Name));
				return true;
			}
			// A direct child of Item may set AllowRevision either way; deeper descendants must
			// match their base.
			if(classs.BaseClass.ID == (int)Class.Item) return true;
			if(classs.BaseClass.AllowRevision != classs.AllowRevision)
				throw new Exception(string.Format("AllowRevision value of class '{0}' must correspond to AllowRevision value of it's parent class.", classs.Name));
			return true;
		}

		/// <summary>
		/// This method checks field validity. <br>
		/// If <see cref="TSField.AllowNull"/> is false, then <see cref=" TSField.DefaultValue "/> must be not empty. </br>
		/// </summary>
		/// <param name="classs">Descendant of <see cref="TSClass"/>.</param>
		public static bool CheckAllowNullValidity(TSClass classs)
		{
			if(classs == null) throw new Exception("Parameter class cannot be null.");
			for(int i = 0; i < classs.Fields.Count; i++)
			{
				TSField fld = classs.Fields[i];
				// Only a null default is rejected; an empty string passes.
				if(!fld.AllowNull && fld.DefaultValue == null)
					throw new Exception(string.Format("Field {0} allows null, but default value is not set.", fld.Name));
			}
			return true;
		}

		/// <summary>
		/// This method checks wether base class provided is a descendant from Item class.(We don't allow to create classs which are not descendants of Item class).
		/// </summary>
		/// <param name="classs"></param>
		/// <returns> returns true if class is correct, otherwise throws an exception. </returns>
		public static bool CheckBaseClassValidity(TSClass classs)
		{
			if(classs == null) throw new Exception("Parameter class cannot be null.");
			if(classs.BaseClass == null)
				throw new Exception("Cannot create a class that is not descendant from Item-class.");
			ClassInfo ci= classs.BaseClass.genInfo;
			ClassCollection classes = ci.BaseClasses;
			classes.Add(ci);
			// This relies on BaseClasses being ordered root first, so index 0 is the topmost
			// ancestor. For a base that is Item itself, index 0 is Item once it has been appended.
			if(classes[0].ClassID != (int)Class.Item)
				throw new Exception("Cannot create a class that is not descendant from Item-class.");
			return true;
		}
		/// <summary>
		/// This method checks wether default values of the fields are provided with legal values (datatime<minimal_date)
		/// </summary>
		/// <param name="classs"></param>
		/// <returns> returns true if default values are correct, otherwise throws an exception. </returns>
		public static bool CheckDefaultValuesValidity(TSClass classs)
		{
			if(classs == null) throw new Exception("Parameter class cannot be null.");
			for(int i = 0; i < classs.Fields.Count; i++)
			{
				TSField fld = classs.Fields[i];
				// DataType is matched on its string form, so only the exact name System.DateTime
				// is checked.
				if(String.Compare(fld.DataType.ToString(), "System.DateTime") == 0)
				{
					if(fld.DefaultValue == null)
					{
						throw new Exception(string.Format("Field {0} is of DateTime type, and cannot have the default value 'null'", fld.Name));
					}
					// Convert.ToDateTime throws on a default that cannot be read as a date, so an
					// unparsable value also stops registration.
					if(Convert.ToDateTime(fld.DefaultValue) < TSCommon.MinimalDate)
					{
						throw new Exception(string.Format("Field {0} is of DateTime type, and cannot have the default value smaller than {1}.", fld.Name, TSCommon.MinimalDate.ToString()));
					}
				}
			}
			return true;	
		}

		/// <summary>
		/// Checks, whether class with defined UniqID already exists in a database
		/// </summary>
		/// <param name="uniqID"></param>
		public static bool Exists(Guid uniqID)
		{
			// Existence is checked against the remote database only.
			return ClassRemoteAdapter.CheckExistance(uniqID);
		}
		//~ fields :

		/// <summary>System data types</summary>
		public static DataTable DataTypes { get { return TeamServer.Classes.Factory.DataTypes.DataTypesTable; } }
	}
}
