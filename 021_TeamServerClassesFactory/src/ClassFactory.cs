/*
 * Keeps the process-wide registry of class metadata (ClassInfo), creates class objects and data
 * adapters by loading the assembly and type named in a TypeAndAssembly, and builds SQL select and
 * update text from field names. InitializeClassFactory must run first, because it sets the class
 * collection that nearly every other member reads. ConfigureClasses then fills registered classes
 * from the class-builder adapter and adds built-in entries (attachments, custom properties, user
 * profiles) that carry ClassID -1. Registering or removing a class updates the in-memory
 * collection, the class's XML schema files, and the classes configuration file, in that order. The
 * flags UseLocalData, Online, WorkOffline and WorkDisconnected choose local or remote adapters and
 * decide whether class details may be fetched from the server.
 */
using System;

using System.Data;
using System.Xml.Schema;
using System.Reflection;

using System.IO;
using System.IO.IsolatedStorage;

using System.Collections;
using System.Text;

using TeamServer.Configuration;
using TeamServer.Classes.Factory.Properties;

using TeamServer.Logger;

using TeamServer.Interfaces;

namespace TeamServer.Classes.Factory
{
	/// <summary>
	/// All state is static and shared by the whole process; apart from OnlineSubmit, no member
	/// takes a lock, so the mode flags and caches are read and written without synchronization.
	/// </summary>
	public static class ClassFactory
	{
		#region Initialization
		/// <summary>
		/// Sets up the shared tables and the class collection; every lookup, creation and adapter
		/// method depends on it having run.
		/// </summary>
		public static void InitializeClassFactory()
		//========================================================================================
		{
			// Calling initialization again replaces both tables, so every client and service
			// registered before that is dropped.
			clients = new Hashtable();
			services = new Hashtable();
			
			string schemasDir = TSSettings.XmlSchemasPath;
			// An empty or missing setting keeps the current value: on the first call that is the
			// field default "DataSets", on later calls whatever an earlier call stored.
			if(false == string.IsNullOrEmpty(schemasDir)) schemasPath = schemasDir;
			// Until this assignment runs, GetClassInfo returns null, and members that use the
			// collection directly (CreateClass(Guid), ConfigureServerClasses, the Make* builders)
			// fail on the null reference.
			ClassFactory.classes = ClassConfiguration.RegisteredClasses;
		}
		/// <summary>
		///	Initialize class factory
		/// </summary>
		/// <param name="useLocalData">The parameter that indicates whether use locally cached data or access data adapters through WebServices</param>
		public static void InitializeClassFactory(bool useLocalData)
		//========================================================================================
		{
			// The flag is stored before the parameterless initialization runs; it later decides
			// whether DataAdapter and GetDataAdapter(ClassInfo) use the local or the remote
			// adapter entry of a class.
			ClassFactory.useLocalData = useLocalData;
			InitializeClassFactory();
		}
		#endregion Iitialization

		#region Forward class declarations

		//========================================================================================
		public static string SchemasPath
		{
			// Either a directory path (a relative path is combined with TSCommon.AllUsersDir when
			// schemas are read or written) or the exact literal "IsolatedStorage", which moves
			// schema files into the per-user isolated store under IsolatedStoragePath.
			get
			//========================================================================================
			{
				return schemasPath;
			}
		}
		/// <summary>
		/// The only flag guarded by OnlineSubmitLock; because that lock object is public, other
		/// code can hold it to make a read and a later write of this flag one step.
		/// </summary>
		public static bool OnlineSubmit
		//========================================================================================
		{
			get
			//========================================================================================
			{
				bool b;
				// While another thread holds OnlineSubmitLock, this read waits until the lock is
				// released, so it sees the value that thread left.
				lock(OnlineSubmitLock)
				{
					b = onlineSubmit;
				}
				return b;
			}
			set
			//========================================================================================
			{
				lock(OnlineSubmitLock)
				{
					onlineSubmit = value;
				}
			}
		}
		/// <summary>
		/// Defaults to false and has no lock. GetClassInfoFromServer returns false while it is
		/// false, and AutoSaveLocal sets it to false when the remote adapter raises a
		/// ConnectionException.
		/// </summary>
		public static bool Online
		//========================================================================================
		{
			get
			//========================================================================================
			{
				return workOnline;
			}
			set
			//========================================================================================
			{
				workOnline = value;
			}
		}
		/// <summary>
		/// Defaults to true; while it is true, ConfigureClasses and both ReadDbClassInfo overloads
		/// return at once, so class details are read only after a caller clears it.
		/// </summary>
		public static bool WorkDisconnected
		//========================================================================================
		{
			get
			//========================================================================================
			{
				return workDisconnected;
			}
			set
			//========================================================================================
			{
				workDisconnected = value;
			}
		}
		/// <summary>
		/// Defaults to true; while it is true, GetClassInfoFromServer and AutoSaveLocal return
		/// false without contacting the remote adapter.
		/// </summary>
		public static bool WorkOffline
		//========================================================================================
		{
			get
			//========================================================================================
			{
				return workOffline;
			}
			set
			{
				workOffline = value;
			}
		}
		//========================================================================================
		public static string SchemaFilePath(Class cls)
		//========================================================================================
		{
			// The enum member name plus "Class.xsd" under Resources.SchemasPath, not under the
			// SchemasPath property; for example Class.Item gives the file name "ItemClass.xsd" in
			// that folder.
			string schemaName = cls.ToString() + "Class.xsd";
			string schemaPath = Resources.SchemasPath;
			schemaName = Path.Combine(schemaPath, schemaName);
			return schemaName;
		}
		//========================================================================================
		public static string SchemaFilePath(string className)
		//========================================================================================
		{
			// Same naming rule for a name given as text; "Item" gives "ItemClass.xsd". The name is
			// not checked against the registered classes.
			string schemaName = className + "Class.xsd";
			string schemaPath = Resources.SchemasPath;
			schemaName = Path.Combine(schemaPath, schemaName);
			return schemaName;
		}
		//========================================================================================
		public static string IsolatedStoragePath
		//========================================================================================
		{
			get
			//========================================================================================
			{
				// Fixed folder inside the isolated store; every isolated-storage read, write and
				// delete of schema files combines file names with this path.
				return isolatedStoragePath;
			}
		}
		#region Properties for non-registered classes
		#region ItemClassInfo
		//========================================================================================
		public static ClassInfo ItemClassInfo
		//========================================================================================
		{
			get
			//========================================================================================
			{
				// Lazy cache: the lookup is retried on each access until it finds the Item class,
				// and is kept after that; MakeItemClassInfo also stores into this field.
				// RemoveClass does not clear it.
				if(itemClassInfo == null)
				{
					ClassCollection classCollection = ClassFactory.RegisteredClasses;
					if(classCollection != null) itemClassInfo = classCollection[ClassGUID.Item];
				}
				return itemClassInfo;
			}
		}
		#endregion ItemClassInfo
		#region FolderClassInfo
		//========================================================================================
		public static ClassInfo FolderClassInfo
		//========================================================================================
		{
			get
			//========================================================================================
			{
				// Same lazy lookup as ItemClassInfo, keyed by ClassGUID.Folder; it stays null
				// while the collection lacks that GUID and is retried on the next access.
				if(folderClassInfo == null)
				{
					ClassCollection classCollection = ClassFactory.RegisteredClasses;
					if(classCollection != null) folderClassInfo = classCollection[ClassGUID.Folder];
				}
				return folderClassInfo;
			}
		}
		#endregion FolderClassInfo
		#region FileClassInfo
		//========================================================================================
		public static ClassInfo FileClassInfo
		//========================================================================================
		{
			get
			//========================================================================================
			{
				// Same lazy lookup, keyed by ClassGUID.File; once found, the reference is kept
				// even if the class is later removed.
				if(fileClassInfo == null)
				{
					ClassCollection classCollection = ClassFactory.RegisteredClasses;
					if(classCollection != null) fileClassInfo = classCollection[ClassGUID.File];
				}
				return fileClassInfo;
			}
		}
		#endregion FileClassInfo
		#region AttachmentClassInfo
		//========================================================================================
		public static ClassInfo AttachmentClassInfo
		//========================================================================================
		{
			get
			//========================================================================================
			{
				// Unlike the item, folder and file getters, a missing registration is filled by
				// building the built-in attachment definition, so once the class collection is
				// loaded this getter does not return null.
				if(attachmentClassInfo == null)
				{
					ClassCollection classCollection = ClassFactory.RegisteredClasses;
					if(classCollection != null) attachmentClassInfo = classCollection[ClassGUID.Attachment];
					// MakeAttachmentClassInfo reads the collection directly and sets
					// attachmentClassInfo itself, which is why the field is not assigned here.
					if(attachmentClassInfo == null) MakeAttachmentClassInfo();
				}
				return attachmentClassInfo;
			}
		}
		#endregion AttachmentClassInfo
		#region CustomPropertiesClassInfo
		//========================================================================================
		public static ClassInfo CustomPropertiesClassInfo
		//========================================================================================
		{
			get
			//========================================================================================
			{
				// Same fallback as AttachmentClassInfo: when no registered class has
				// ClassGUID.CustomProperties, a built-in definition is created, added to the
				// collection and cached.
				if(customPropertiesClassInfo == null)
				{
					ClassCollection classCollection = ClassFactory.RegisteredClasses;
					if(classCollection != null) customPropertiesClassInfo = classCollection[ClassGUID.CustomProperties];
					if(customPropertiesClassInfo == null) MakeCustomPropertiesClassInfo();
				}
				return customPropertiesClassInfo;
			}
		}
		#endregion CustomPropertiesClassInfo
		#region ClassBuilder
		//========================================================================================
		internal static IClassBuilderAdapter DataAdapter
		//========================================================================================
		{
			get
			//========================================================================================
			{
				// Created once and cached; the local or remote entry is chosen by useLocalData at
				// the first successful access, so changing UseLocalData later does not replace the
				// cached adapter. While the class builder is unknown or its type data is
				// incomplete, this stays null and is retried on the next access.
				if(dataAdapter == null)
				{
					ClassInfo adapterClassInfo = ClassFactory.GetClassInfo(ClassGUID.ClassBuilder);
					if(adapterClassInfo != null)
					{
						TypeAndAssembly adapterTypeAndAssembly = null;
						if(useLocalData)
						{
							adapterTypeAndAssembly = adapterClassInfo.LocalDataAdapterTypeAndAssembly;
						}
						else
						{
							adapterTypeAndAssembly = adapterClassInfo.RemoteDataAdapterTypeAndAssembly;
						}
						
						// All three parts must be present; a class builder with only an assembly
						// name gives no adapter, and ReadDbClassInfo then returns without reading
						// anything.
						if(adapterTypeAndAssembly != null && adapterTypeAndAssembly.AssemblyName != null && adapterTypeAndAssembly.TypeName != null)
						{
							Assembly asm = Assembly.Load(adapterTypeAndAssembly.AssemblyName);
							// Assembly.CreateInstance returns null when the type is not in the
							// assembly, leaving the cache empty; an object that does not implement
							// IClassBuilderAdapter makes the cast throw InvalidCastException.
							dataAdapter = (IClassBuilderAdapter)asm.CreateInstance(adapterTypeAndAssembly.TypeName);
						}
					}
				}
				return dataAdapter;
			}
		}
		#endregion ClassBuilder
		#endregion Properties for non-registered classes
		#region Simple properties
		//========================================================================================
		public static ClassCollection RegisteredClasses
		//========================================================================================
		{
			get
			//========================================================================================
			{
				// The same object as the classes field, not a copy; changes made through it (Add,
				// Remove) change the shared registry. It is null before initialization.
				return ClassFactory.classes;
			}
		}
		//========================================================================================
		public static void Reset()
		//========================================================================================
		{
		}
		#region ComponentUpdataClassInfo
		//========================================================================================
		internal static ClassInfo ComponentUpdateClass
		//========================================================================================
		{
			get
			//========================================================================================
			{
				// Looked up in the registered collection first; only when it is absent and remote
				// data is in use is an entry named "Updates" built and filled from the class
				// builder. In local mode a missing entry stays null and the lookup repeats on each
				// access.
				if(cuClass == null)
				{
					// The collection is called directly because ClassFactory.GetClassInfo(int)
					// sends this class ID back to this property, which would recurse without end.
					cuClass = classes.GetClassInfo((int)Class.ComponentsUpdate);
					if(cuClass == null && UseLocalData == false)
					{
						// The new entry is cached but never added to the collection, so it is
						// reachable only through this property and GetClassInfo(int).
						cuClass = new ClassInfo((int)Class.ComponentsUpdate, "Updates", ClassGUID.ComponentsUpdate);
						ReadDbClassInfo(cuClass);
					}
				}
				return cuClass;
			}
		}
		#endregion ComponentUpdataClassInfo
		#region ClassInformation
		//========================================================================================
		public static ClassInfo GetClassInfo(Guid classGUID)
		//========================================================================================
		{
			// Returns null both before initialization and for an unknown GUID, so callers cannot
			// tell those two cases apart.
			ClassCollection registeredClasses = ClassFactory.RegisteredClasses;
			if(registeredClasses == null) return null;

			return registeredClasses[classGUID];
		}
		//========================================================================================
		public static ClassInfo GetClassInfo(Class classType)
		//========================================================================================
		{
			return ClassFactory.GetClassInfo((int)classType);
		}
		//========================================================================================
		public static ClassInfo GetClassInfo(int classID)
		//========================================================================================
		{
			// The ComponentsUpdate ID is served by the ComponentUpdateClass property, which can
			// build an entry that the collection does not contain.
			if(classID == (int)Class.ComponentsUpdate)
			{
				return ComponentUpdateClass;
			}
			ClassCollection registeredClasses = ClassFactory.RegisteredClasses;
			if(registeredClasses == null) return null;
			return registeredClasses.GetClassInfo(classID);
		}
		//========================================================================================
		public static ClassInfo GetClassInfoByAlias(string tableAlias)
		//========================================================================================
		{
			// Linear scan with a case-insensitive compare, returning the first class whose
			// TableAlias matches; there is no null check on the collection, so it needs
			// InitializeClassFactory to have run.
			foreach(ClassInfo classInfo in RegisteredClasses)
			{
				if(string.Compare(tableAlias, classInfo.TableAlias, true) == 0) return classInfo;
			}
			return null;
		}
		//========================================================================================
		public static ClassInfo GetClassInfoByTableName(string tableName)
		//========================================================================================
		{
			// Same first-match, case-insensitive scan over TableName, reading the classes field
			// directly.
			foreach(ClassInfo classInfo in classes)
			{
				if(string.Compare(tableName, classInfo.TableName, true) == 0) return classInfo;
			}
			return null;
		}
		#endregion ClassInformation
		//========================================================================================
		public static bool UseLocalData
		//========================================================================================
		{
			// Defaults to true. Besides choosing adapters, it controls whether ReadDbClassInfo
			// refills classes on every call and whether server fallbacks are allowed at all.
			get
			//========================================================================================
			{
				return ClassFactory.useLocalData;
			}
			set
			//========================================================================================
			{
				ClassFactory.useLocalData = value;
			}
		}
		#endregion Forward class declarations
		#region CreateClass
		//========================================================================================
		public static IGenericClass CreateClass(TypeAndAssembly typeAndAssembly)
		//========================================================================================
		{
			// Loads the assembly by name and calls the public parameterless constructor. Every
			// failure, including a null argument or an object that is not an IGenericClass,
			// reaches the caller as a FileNotFoundException with the same message; a type name not
			// found in the assembly yields null instead of an exception.
			try
			{
				Assembly asm = Assembly.Load(typeAndAssembly.AssemblyName);
					
				return (IGenericClass)asm.CreateInstance(typeAndAssembly.TypeName);
			}
			catch
			{
				// The caught exception is not attached, so the message is the only information the
				// caller receives.
				throw new FileNotFoundException("Cannot create instance of the class: some dlls are missing.");
			}
		}
		//========================================================================================
		public static object CreateInstance(int classID)
		//========================================================================================
		{
			// A null argument list selects the parameterless constructor in the overload below.
			return ClassFactory.CreateInstance(classID, null);
		}
		//========================================================================================
		public static object CreateInstance(int classID, object[] args)
		//========================================================================================
		{
			// An unknown class ID gives null instead of an exception; the ComponentsUpdate ID is
			// resolved through ComponentUpdateClass like every GetClassInfo(int) call.
			ClassInfo classInfo = ClassFactory.GetClassInfo(classID);
			if(classInfo == null) return null;
			return ClassFactory.CreateInstance(classInfo.ClassTypeAndAssembly, args);
		}
		//========================================================================================
		public static object CreateInstance(TypeAndAssembly typeAndAssembly)
		//========================================================================================
		{
			return ClassFactory.CreateInstance(typeAndAssembly, null);
		}
		//========================================================================================
		public static object CreateInstance(TypeAndAssembly typeAndAssembly, object[] args)
		//========================================================================================
		{
			try
			{
				Assembly asm = Assembly.Load(typeAndAssembly.AssemblyName);
				// Because NonPublic is included, internal and private constructors can be
				// selected; the args array decides which overload is matched. If the type name is
				// not in the assembly, GetType returns null and Activator throws
				// ArgumentNullException.
				return Activator.CreateInstance(asm.GetType(typeAndAssembly.TypeName), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
			}
			catch(Exception e)
			{
				throw e;
			}
		}
		//========================================================================================
		public static IGenericClass CreateClass(Guid classGUID)
		//========================================================================================
		{
			IGenericClass loadedClass = null;
			// Reads the collection directly and, unlike the int overload, does not copy ClassID or
			// TableName onto the new object.
			ClassInfo classInfo = classes[classGUID];
			if(classInfo == null) return null;
			loadedClass = ClassFactory.CreateClass(classInfo.ClassTypeAndAssembly);
			return loadedClass;
		}
		//========================================================================================
		public static IGenericClass CreateClass(Class classType)
		//========================================================================================
		{
			return ClassFactory.CreateClass((int)classType);
		}
		//========================================================================================
		public static IGenericClass CreateClass(int classID)
		//========================================================================================
		{
			// After creation, the registered ClassID and TableName are written onto the instance,
			// so one type such as TSGenericClass (the default set by RegisterClass) can serve
			// several classes with different tables.
			ClassInfo classInfo = ClassFactory.GetClassInfo(classID);
			if(classInfo == null) return null;
			IGenericClass loadedClass = ClassFactory.CreateClass(classInfo.ClassTypeAndAssembly);
			loadedClass.ClassID = classInfo.ClassID;
			loadedClass.TableName = classInfo.TableName;
			return loadedClass;
		}
		#endregion CreateClass

		#region GetDataAdapter
		#region GetDataAdapter(Class)
		//========================================================================================
		public static IGenericAdapter GetDataAdapter(Class classType)
		//========================================================================================
		{
			// The mode is taken from UseLocalData through GetDataAdapter(ClassInfo).
			return GetDataAdapter((int)classType);
		}
		//========================================================================================
		public static IGenericAdapter GetDataAdapter(int classID)
		//========================================================================================
		{
			// An unknown ID yields a null ClassInfo, and the ClassInfo overload turns that into a
			// null adapter.
			ClassInfo classInfo = GetClassInfo(classID);
			return GetDataAdapter(classInfo);
		}
		#endregion GetDataAdapter(Class)
		#region GetDataAdapter(Class, bool)
		//========================================================================================
		public static IGenericAdapter GetDataAdapter(Class classType, bool local)
		//========================================================================================
		{
			return GetDataAdapter((int)classType, local);
		}
		//========================================================================================
		public static IGenericAdapter GetDataAdapter(int classID, bool local)
		//========================================================================================
		{
			// The explicit flag overrides UseLocalData; the selected overload returns null for an
			// unknown class.
			ClassInfo classInfo = GetClassInfo(classID);
			if(local)
			{
				return GetLocalDataAdapter(classInfo);
			}
			else
			{
				return GetRemoteDataAdapter(classInfo);
			}
		}
		#endregion GetDataAdapter(Class, bool)
		#region GetDataAdapter (Guid)
		//========================================================================================
		public static IGenericAdapter GetDataAdapter(Guid classGUID)
		//========================================================================================
		{
			// Reads the classes field with its own null guard; an unknown GUID passes null on,
			// which gives a null adapter.
			ClassCollection classCollection = classes;
			if(classCollection == null) return null;
			return GetDataAdapter(classCollection[classGUID]);
		}
		#endregion GetDataAdapter (Guid)
		#region GetDataAdapter(Guid, bool)
		//========================================================================================
		public static IGenericAdapter GetDataAdapter(Guid classGUID, bool local)
		//========================================================================================
		{
			// Same local/remote choice as the int overload, with the null check done here instead
			// of in the selected overload.
			ClassInfo classInfo = GetClassInfo(classGUID);
			if (classInfo == null) return null;
			if(local)
			{
				return GetLocalDataAdapter(classInfo);
			}
			else
			{
				return GetRemoteDataAdapter(classInfo);
			}
		}
		#endregion GetDataAdapter(Guid, bool)
		#region GetDataAdapter(ClassInfo)
		//========================================================================================
		public static IGenericAdapter GetDataAdapter(ClassInfo classInfo)
		//========================================================================================
		{
			// Central dispatch: every call loads the assembly again and returns a new adapter
			// instance, unlike the cached DataAdapter property.
			if(classInfo == null) return null;
			if(UseLocalData == true)
			{
				return GetLocalDataAdapter(classInfo);
			}
			else
			{
				return GetRemoteDataAdapter(classInfo);
			}
		}
		#endregion GetDataAdapter(ClassInfo)
		#endregion GetDataAdapter

		#region GetLocalDataAdapter
		#region GetLocalDataAdapter(ClassInfo)
		//========================================================================================
		public static IGenericAdapter GetLocalDataAdapter(ClassInfo classInfo)
		//========================================================================================
		{
			// Uses only this class's own local adapter entry; the int overload is the one that
			// falls back to base classes.
			if(classInfo == null) return null;
			return GetDataAdapter(classInfo.LocalDataAdapterTypeAndAssembly);
		}
		#endregion GetLocalDataAdapter(ClassInfo)
		#region GetLocalDataAdapter(Class classType)
		//========================================================================================
		public static IGenericAdapter GetLocalDataAdapter(Class classType)
		//========================================================================================
		{
			return GetLocalDataAdapter((int)classType);
		}
		#endregion GetLocalDataAdapter(Class classType)
		#region GetLocalDataAdapter(int classID)
		//========================================================================================
		public static IGenericAdapter GetLocalDataAdapter(int classID)
		//========================================================================================
		{
			// If the class has no usable local adapter, the base classes are tried in collection
			// order and the first adapter found is returned. For example, a class without local
			// adapter data whose first base class has one receives that base class's adapter.
			ClassInfo classInfo = GetClassInfo(classID);
			IGenericAdapter genericAdapter = GetLocalDataAdapter(GetClassInfo(classID));
			if(genericAdapter != null) return genericAdapter;
			// Reached only when the class's own entry gave no adapter; if no base class has one
			// either, the result is null.
			foreach(ClassInfo baseClassInfo in classInfo.BaseClasses)
			{
				genericAdapter = GetLocalDataAdapter(baseClassInfo);
				if(genericAdapter != null) break;
			}
			return genericAdapter;
		}
		#endregion GetLocalDataAdapter(int classID)
		#region GetLocalDataAdapter(Guid classGUID)
		//========================================================================================
		public static IGenericAdapter GetLocalDataAdapter(Guid classGUID)
		//========================================================================================
		{
			// Unlike the other local-adapter overloads, this one returns null whenever
			// UseLocalData is false.
			if(UseLocalData == false) return null;
			ClassInfo classInfo = GetClassInfo(classGUID);
			if(classInfo == null) return null;
			return GetDataAdapter(classInfo.LocalDataAdapterTypeAndAssembly);
		}
		#endregion GetLocalDataAdapter(Guid classGUID)
		#endregion GetLocalDataAdapter

		#region GetRemoteDataAdapter
		#region GetRemoteDataAdapter(Class classType)
		//========================================================================================
		public static IGenericAdapter GetRemoteDataAdapter(Class classType)
		//========================================================================================
		{
			return GetRemoteDataAdapter((int)classType);
		}
		#endregion GetRemoteDataAdapter(Class classType)
		#region GetRemoteDataAdapter(int classID)
		//========================================================================================
		public static IGenericAdapter GetRemoteDataAdapter(int classID)
		//========================================================================================
		{
			// No base-class fallback here, unlike GetLocalDataAdapter(int).
			return GetRemoteDataAdapter(GetClassInfo(classID));
		}
		#endregion GetRemoteDataAdapter(int classID)
		#region GetRemoteDataAdapter(ClassInfo classInfo)
		//========================================================================================
		public static IGenericAdapter GetRemoteDataAdapter(ClassInfo classInfo)
		//========================================================================================
		{
			// Returns a new instance on each call, built from the class's remote adapter entry.
			if(classInfo == null) return null;
			return GetDataAdapter(classInfo.RemoteDataAdapterTypeAndAssembly);
		}
		#endregion GetRemoteDataAdapter(ClassInfo classInfo)
		#region GetRemoteDataAdapter(Guid classGUID)
		//========================================================================================
		public static IGenericAdapter GetRemoteDataAdapter(Guid classGUID)
		//========================================================================================
		{
			ClassInfo classInfo = GetClassInfo(classGUID);
			if(classInfo == null) return null;
			return GetDataAdapter(classInfo.RemoteDataAdapterTypeAndAssembly);
		}
		#endregion GetRemoteDataAdapter(Guid classGUID)
		#endregion GetRemoteDataAdapter

		#region GetDataAdapter(assemblyName, typeName)
		//========================================================================================
		public static IGenericAdapter GetDataAdapter(TypeAndAssembly typeAndAssembly)
		//========================================================================================
		{
			// Returns null when the entry or either name is missing; Assembly.Load errors
			// propagate, and a type not found in the assembly makes CreateInstance return null.
			if(typeAndAssembly == null) return null;
			if(typeAndAssembly.AssemblyName == null || typeAndAssembly.TypeName == null) return null;
			// The assembly is loaded on every call; the runtime keeps a loaded assembly, but a new
			// adapter object is created each time.
			Assembly asm = Assembly.Load(typeAndAssembly.AssemblyName);
				
			return (IGenericAdapter)asm.CreateInstance(typeAndAssembly.TypeName);
		}
		#endregion GetDataAdapter(assemblyName, typeName)

		#region Configuring the ClassFactory
		//========================================================================================
		public static void ConfigureServerClasses()
		//========================================================================================
		{
			// Reads every class row from the class-builder adapter and registers each row whose
			// positive ClassID is not yet known. A failing registration is swallowed, so one bad
			// row does not stop the rest.
			int classID;
			Guid classGUID;
			IClassBuilderAdapter adapter = (IClassBuilderAdapter)GetDataAdapter(ClassFactory.GetClassInfo(ClassGUID.ClassBuilder));
			// The parameterless Fill returns all class rows; the ClassGUID column must hold GUID
			// text, because it is cast to string and parsed below.
			DataTable classTable = adapter.Fill();
			foreach(DataRow row in classTable.Rows)
			{
				classID = (int)row["ClassID"];
				classGUID = new Guid((string)row["ClassGUID"]);
				// Rows with ID 0 or below are skipped, which matches the built-in entries that
				// carry IDs 0 or -1.
				if(classID > 0 && classes.GetClassInfo(classID) == null)
				{
					try
					{
						// The four-argument RegisterClass also returns silently when the GUID is
						// already registered or the base ID is not positive, so those rows are
						// skipped as well.
						ClassFactory.RegisterClass(classID, (string)row["ClassName"], (int)row["BaseClassID"] , classGUID);
					}
					catch
					{}
				}
			}
		}
		//========================================================================================
		public static void ConfigureClasses()
		//========================================================================================
		{
			// Runs once: isConfigured is set only at the end, so a call that returns because
			// WorkDisconnected is set, or that throws part-way, leaves the next call free to
			// configure again.
			if(isConfigured) return;

			if(WorkDisconnected) return;

			// Registered classes are filled from the database first, so the Item class has its
			// fields before MakeItemClassInfo builds its DataTable; the built-in entries added
			// afterwards carry ClassID -1 and are skipped by ReadDbClassInfo anyway.
			ReadDbClassInfo();
			MakeItemClassInfo();
			MakeAttachmentClassInfo();
			MakeCustomPropertiesClassInfo();
			MakeUserDataClassInfo();

			isConfigured = true;
		}
		#endregion Configuring the ClassFactory
		#region Working with XML schemas of classes. Reading, writing and deleting
		//========================================================================================
		private static void ReadXmlSchemas()
		//========================================================================================
		{
			// Loads stored schema texts for every registered class once per process, from a
			// directory or from isolated storage depending on SchemasPath.
			if(classes == null) return;
			if(readConfigOK) return;
			// The flag is set before any work, so a missing directory or a failure below still
			// counts as done, and nothing in this class resets it.
			readConfigOK = true;
			string schemasDir = SchemasPath;
			// Only the exact, case-sensitive text "IsolatedStorage" selects the isolated store;
			// any other value is treated as a directory path.
			bool storageMode = schemasDir.Equals("IsolatedStorage");
			
			// Check whether we will use Isolated Storage or physical directory to store XML schemes of classes
			// If the location specified isn't equal to "IsolatedStorage" we use directory instead.
			
			IsolatedStorageFile isoFile = null;
			if(storageMode)
			{
				try
				{
					isoFile = IsolatedStorageFile.GetUserStoreForDomain();
				}
				catch
				{
					throw;
				}
			}
			else
			{
				// A relative path such as the default "DataSets" is combined with
				// TSCommon.AllUsersDir.
				if(!Path.IsPathRooted(schemasDir))
				{
					string configDir = TSCommon.AllUsersDir;
					schemasDir = Path.Combine(configDir, schemasDir);
				}
				// A missing directory is not an error: no schema is loaded and classes keep
				// whatever schema text they already hold.
				if(!Directory.Exists(schemasDir)) return;
			}

			// process every class. load and process schema of every class
			foreach(ClassInfo classInfo in classes)
			{
				// Built-in entries with ClassID 0 or -1 are skipped; their schemas come from
				// CreateDataTable instead of stored files.
				if(classInfo.ClassID > 0)
				{
					if(storageMode == false)
					{
						ReadXmlSchemas(classInfo, schemasDir);
					}
					else if(storageMode == true)
					{
						ReadXmlSchemas(classInfo, isoFile);
					}
				}
			}
		}
		//========================================================================================
		private static void ReadXmlSchemas(ClassInfo classInfo, string schemasPath)
		//========================================================================================
		{
			// Reads both the DataTable and the DataSet schema as UTF-8 text when each file exists;
			// a missing file leaves that property as it was.
			if(TSSettingsEx.LogEnabled) TSLogger.LogDebug(String.Format("XML: ReadXmlSchemas:: {0} ({1}), schemasPath: {2}", classInfo.ClassName, classInfo.ClassID, schemasPath));

			// read DataTable schema from disk
			string tableSchemaPath = Path.Combine(schemasPath, classInfo.DataTableXmlSchemaName);
			if(File.Exists(tableSchemaPath))
				classInfo.DataTableXmlSchema = File.ReadAllText(tableSchemaPath, Encoding.UTF8);

			// read DataSet schema from disk
			string setSchemaPath = Path.Combine(schemasPath, classInfo.DataSetXmlSchemaName);
			if(File.Exists(setSchemaPath))
				classInfo.DataSetXmlSchema = File.ReadAllText(setSchemaPath, Encoding.UTF8);
		}
		//========================================================================================
		private static void ReadXmlSchemas(ClassInfo classInfo, IsolatedStorageFile isoFile)
		//========================================================================================
		{
			// The isolated-storage variant loads only the DataTable schema; the DataSet schema is
			// left untouched.
			if(TSSettingsEx.LogEnabled) TSLogger.LogDebug(String.Format("XML: ReadXmlSchemas:: {0} ({1}), isoFile: {2}", classInfo.ClassName, classInfo.ClassID, isoFile.ToString()));

			// read DataTable schema from Isolated Storage
			string tableSchemaPath = Path.Combine(isolatedStoragePath, classInfo.DataTableXmlSchemaName);

			try
			{
				// GetFileNames with the full path works as an existence check: exactly one match
				// means the file is present. Any error in the block below is swallowed, and the
				// class keeps its earlier schema.
				string[] fileNames = isoFile.GetFileNames(tableSchemaPath);
				if(fileNames.Length == 1)
				{
					IsolatedStorageFileStream isoFileStream = new IsolatedStorageFileStream(tableSchemaPath, FileMode.Open, FileAccess.Read, isoFile);
					Encoding encoding = new UTF8Encoding();
					byte[] buffer = new byte[isoFileStream.Length];
					isoFileStream.Read(buffer, 0, buffer.Length);
					isoFileStream.Close();
					isoFileStream = null;
					classInfo.DataTableXmlSchema = encoding.GetString(buffer);
				}
			}
			catch{}
		}
		//========================================================================================
		private static void WriteXmlSchemas()
		//========================================================================================
		{
			// Writes schemas for every class with a positive ID; each per-class call resolves, and
			// if needed creates, the storage location again.
			ClassCollection classCollection = classes;

			// processes a list of classes
			foreach(ClassInfo classInfo in classCollection)
			{
				if(classInfo.ClassID > 0) WriteXmlSchemas(classInfo);
			}
		}
		//========================================================================================
		private static void WriteXmlSchemas(ClassInfo classInfo)
		//========================================================================================
		{
			// Resolves the storage location the same way ReadXmlSchemas does, creating it when
			// missing, then writes both schema files for one class.
			if(classInfo == null) return;
			string schemasDir = SchemasPath;

			bool storageMode = schemasDir.Equals("IsolatedStorage");
			
			// Check whether we will use Isolated Storage or physical directory to store XML schemes of classes
			// If the location specified isn't equal to "IsolatedStorage" we use directory instead.
			
			IsolatedStorageFile isoFile = null;

			if(storageMode == false)
			{
				if(!Path.IsPathRooted(schemasDir))
				{
					string configDir = TSCommon.AllUsersDir;
					schemasDir = Path.Combine(configDir, schemasDir);
				}
				// Directory.CreateDirectory also creates missing parent folders, so a new relative
				// path under AllUsersDir works on first use.
				if(!Directory.Exists(schemasDir))
				{
					Directory.CreateDirectory(schemasDir);
				}
			}
			else if(storageMode == true)
			{
				try
				{
					isoFile = IsolatedStorageFile.GetUserStoreForDomain();
					try
					{
						// An empty result means the folder does not exist yet. If the query itself
						// throws, the catch below tries to create the folder anyway.
						string[] directoryNames = isoFile.GetDirectoryNames(isolatedStoragePath);
						if(directoryNames.Length == 0)
						{
							isoFile.CreateDirectory(isolatedStoragePath);
						}
					}
					catch
					{
						isoFile.CreateDirectory(isolatedStoragePath);
					}
				}
				catch
				{
					throw;
				}
			}

			// Save new XML schemas to the specified location. It could be Isolated Storage or physical directory
			// processing a class. Writing its schemas under the class
			if(storageMode == false)
			{
				WriteXmlSchemas(classInfo, schemasDir);
			}
			else if(storageMode == true)
			{
				WriteXmlSchemas(classInfo, isoFile);
			}
		}
		//========================================================================================
		private static void WriteXmlSchemas(ClassInfo classInfo, string schemaPath)
		//========================================================================================
		{
			// When a schema text is null, CreateDataTable or CreateDataSet is called to produce
			// it, and the text is checked again before writing; if it is still null, that file is
			// not written. Existing files are overwritten.
			if(TSSettingsEx.LogEnabled) TSLogger.LogDebug(String.Format("XML: WriteXmlSchemas:: {0} ({1}), schemaPath: {2}", classInfo.ClassName, classInfo.ClassID, schemaPath));

			// write DataTable schema to disk
			if(classInfo.DataTableXmlSchema == null)
				classInfo.CreateDataTable();
			// The second null check matters: CreateDataTable may leave the schema text unset, and
			// WriteAllText is skipped in that case.
			if(classInfo.DataTableXmlSchema != null)
			{
				string tableSchemaPath = Path.Combine(schemaPath, classInfo.DataTableXmlSchemaName);
				File.WriteAllText(tableSchemaPath, classInfo.DataTableXmlSchema, Encoding.UTF8);
			}

			// write DataSet schema to disk
			if(classInfo.DataSetXmlSchema == null)
				classInfo.CreateDataSet();
			if(classInfo.DataSetXmlSchema != null)
			{
				string setSchemaPath = Path.Combine(schemaPath, classInfo.DataSetXmlSchemaName);
				File.WriteAllText(setSchemaPath, classInfo.DataSetXmlSchema, Encoding.UTF8);
			}
		}
		//========================================================================================
		private static void WriteXmlSchemas(ClassInfo classInfo, IsolatedStorageFile isoFile)
		//========================================================================================
		{
			// Same regenerate-then-write rule as the directory variant, but both schema files are
			// written into the isolated store.
			if(TSSettingsEx.LogEnabled) TSLogger.LogDebug(String.Format("XML: WriteXmlSchemas:: {0} ({1}), isoFile: {2}", classInfo.ClassName, classInfo.ClassID, isoFile.ToString()));

			if(classInfo.DataTableXmlSchema == null) classInfo.CreateDataTable();
			if(classInfo.DataTableXmlSchema != null)
			{
				// write DataTable schema to Isolated Storage
				string tableSchemaPath = Path.Combine(isolatedStoragePath, classInfo.DataTableXmlSchemaName);
				// FileMode.Create truncates an existing file, so a shorter new schema leaves no
				// trailing bytes from the old one.
				IsolatedStorageFileStream isoFileStream = new IsolatedStorageFileStream(tableSchemaPath, FileMode.Create, FileAccess.Write, isoFile);
				Encoding encoding = new UTF8Encoding();
				byte[] buffer = encoding.GetBytes(classInfo.DataTableXmlSchema);
				isoFileStream.Write(buffer, 0, buffer.Length);
				isoFileStream.Close();
				isoFileStream = null;
			}
			if(classInfo.DataSetXmlSchema == null) classInfo.CreateDataSet();
			if(classInfo.DataSetXmlSchema != null)
			{
				// write DataSet schema to Isolated Storage
				string setSchemaPath = Path.Combine(isolatedStoragePath, classInfo.DataSetXmlSchemaName);
				IsolatedStorageFileStream isoFileStream = new IsolatedStorageFileStream(setSchemaPath, FileMode.Create, FileAccess.Write, isoFile);
				Encoding encoding = new UTF8Encoding();
				byte[] buffer = encoding.GetBytes(classInfo.DataSetXmlSchema);
				isoFileStream.Write(buffer, 0, buffer.Length);
				isoFileStream.Close();
				isoFileStream = null;
			}
		}
		#endregion
		#region DeleteXmlSchemas
		//========================================================================================
		public static void DeleteXmlSchemas(ClassInfo classInfo)
		//========================================================================================
		{
			// Deletes a class's schema files; it returns without error when the store folder or
			// the directory does not exist.
			if(classInfo == null) return;
			string schemaDir = schemasPath;
			bool storageMode = schemaDir.Equals("IsolatedStorage");
			IsolatedStorageFile isoFile = null;

			if(storageMode == true)
			{
				try
				{
					isoFile = IsolatedStorageFile.GetUserStoreForDomain();
					try
					{
						string[] directoryNames = isoFile.GetDirectoryNames(isolatedStoragePath);
						// No folder, or a failed folder query, is treated as nothing to delete.
						if(directoryNames.Length == 0) return;
					}
					catch
					{
						return;
					}
				}
				catch
				{
					throw;
				}
			}
			else
			{
				// Here a relative path is combined with TSCommon.ConfigDir.
				if(!Path.IsPathRooted(schemaDir))
				{
					string configDir = TSCommon.ConfigDir;
					schemaDir = Path.Combine(configDir, schemaDir);
				}
				if(!Directory.Exists(schemaDir)) return;
			}

			if(storageMode == false)
			{
				DeleteXmlSchemas(classInfo, schemaDir);
			}
			else if(storageMode == true)
			{
				DeleteXmlSchemas(classInfo, isoFile);
			}
		}
		//========================================================================================
		private static void DeleteXmlSchemas(ClassInfo classInfo, string schemaPath)
		//========================================================================================
		{
			// Each file is deleted only when it exists, so a class that never had schemas written
			// causes no error.
			string tableSchemaPath = Path.Combine(schemaPath, classInfo.DataTableXmlSchemaName);
			if(File.Exists(tableSchemaPath)) File.Delete(tableSchemaPath);
			string setSchemaPath = Path.Combine(schemaPath, classInfo.DataSetXmlSchemaName);
			if(File.Exists(setSchemaPath)) File.Delete(setSchemaPath);
		}
		//========================================================================================
		private static void DeleteXmlSchemas(ClassInfo classInfo, IsolatedStorageFile isoFile)
		//========================================================================================
		{
			// Deletes both files without an existence check; errors raised by the store reach the
			// caller.
			string tableSchemaPath = Path.Combine(isolatedStoragePath, classInfo.DataTableXmlSchemaName);
			isoFile.DeleteFile(tableSchemaPath);
			string setSchemaPath = Path.Combine(isolatedStoragePath, classInfo.DataSetXmlSchemaName);
			isoFile.DeleteFile(setSchemaPath);
		}
		#endregion DeleteXmlSchemas

		#region class registration
		// check register class
		//========================================================================================
		public static bool ContainsClass(Guid classGUID)
		//========================================================================================
		{
			// Both lookups go straight to the collection and need InitializeClassFactory to have
			// run.
			return classes.Contains(classGUID);
		}
		//========================================================================================
		public static int GetClassID(Guid classGUID)
		//========================================================================================
		{
			return classes.GetClassID(classGUID);
		}
		//========================================================================================
		public static void RegisterClass(DataRow classInfo, DataRow[] fieldInfo)
		//========================================================================================
		{
			// FillClassInfo sets ClassFields, so the ReadDbClassInfo call inside RegisterClass
			// returns at once and the data from these rows is kept as given.
			ClassInfo newClassInfo = new ClassInfo();
			ClassFactory.FillClassInfo(newClassInfo, classInfo, fieldInfo);
			ClassFactory.RegisterClass(newClassInfo);
		}
		//========================================================================================
		public static void RegisterClass(int classID, string className, int baseClassID, Guid classGUID)
		//========================================================================================
		{
			// Both early returns are silent, so a caller cannot tell an existing class from a
			// rejected base ID.
			if(GetClassInfo(classGUID) != null) return; // class already registered
			if(baseClassID <= 0) return; // Non-registered class type specified
			ClassInfo newClassInfo = new ClassInfo(classID, className, classGUID);
			newClassInfo.BaseClassID = baseClassID;
			// Fields are read from the class builder before registration; if this leaves
			// ClassFields null, RegisterClass tries the same read once more.
			if(newClassInfo.ClassFields == null) ReadDbClassInfo(newClassInfo); // Fill ClassInfo completely: fields, etc
			RegisterClass(newClassInfo);
		}
		//========================================================================================
		public static void RegisterClass(ClassInfo classInfo)
		//========================================================================================
		{
			// Completes missing adapter and class-type data from the base class or from defaults,
			// fills the fields, adds the class to the collection, writes its schemas and records
			// it in the configuration file. The base class must already be registered, otherwise
			// ArgumentException is thrown.
			ClassInfo baseClassInfo = GetClassInfo(classInfo.BaseClassID);
			if(baseClassInfo == null) throw new ArgumentException("The class specified as Parent class does not exist in the server.");
			ClassInfo classBuilderClassInfo = GetClassInfo(Class.Item); // Default GenericClass
			string generiClassAssembly = null;
			string remoteClassGenericAssembly = null;
			string localClassGenericAssembly = null;
			if(classBuilderClassInfo.ClassTypeAndAssembly != null)
				generiClassAssembly = classBuilderClassInfo.ClassTypeAndAssembly.AssemblyName;
			if(classBuilderClassInfo.RemoteDataAdapterTypeAndAssembly != null)
				remoteClassGenericAssembly = classBuilderClassInfo.RemoteDataAdapterTypeAndAssembly.AssemblyName;
			if(classBuilderClassInfo.LocalDataAdapterTypeAndAssembly != null)
				localClassGenericAssembly = classBuilderClassInfo.LocalDataAdapterTypeAndAssembly.AssemblyName;
			// A base that is an item class passes its own adapter data down. Any other base gets
			// the generic extension adapters, placed in the same assemblies as the Item class's
			// adapters.
			if(baseClassInfo.IsItemClass == true)
			{
				if(classInfo.LocalDataAdapterInfo == null) classInfo.LocalDataAdapterInfo = baseClassInfo.LocalDataAdapterInfo;
				if(classInfo.RemoteDataAdapterInfo == null) classInfo.RemoteDataAdapterInfo = baseClassInfo.RemoteDataAdapterInfo;
			}
			else
			{
				// Example: if the Item class's local adapter sits in assembly X, the value becomes
				// "TeamServer.DataAdapters.GenericExtensionAdapter, X"; without Item adapter data
				// the assembly falls back to "TeamServer.DataAdapters".
				if(classInfo.LocalDataAdapterInfo == null)
					classInfo.LocalDataAdapterInfo = ("TeamServer.DataAdapters.GenericExtensionAdapter, " + (localClassGenericAssembly == null ? "TeamServer.DataAdapters" : localClassGenericAssembly));
				if(classInfo.RemoteDataAdapterInfo == null)
					classInfo.RemoteDataAdapterInfo = ("TeamServer.RemoteDataAdapters.RemoteGenericExtensionAdapter, " + (remoteClassGenericAssembly == null ? "TeamServer.RemoteDataAdapters" : remoteClassGenericAssembly));
			}
			// Only a class without its own type data is completed. A class derived directly from
			// Item gets TSGenericClass; a class derived from any other class takes over that
			// base's type string.
			if(classInfo.ClassTypeAndAssembly == null)
			{
				if(baseClassInfo.ClassID != (int)Class.Item)
					classInfo.ClassTypeAndAssemblyInfo = baseClassInfo.ClassTypeAndAssemblyInfo;
				else
					classInfo.ClassTypeAndAssemblyInfo = ("TeamServer.Classes.TSGenericClass, " + (generiClassAssembly == null ? "TeamServer.Classes" : generiClassAssembly));
			}
		
			// Fill ClassInfo completely: fields, etc
			ReadDbClassInfo(classInfo);
			// Collection first, then schema files, then the configuration file; WriteXmlSchemas
			// regenerates schema texts that are still null, which needs the fields read just
			// before.
			RegisteredClasses.Add(classInfo);
			WriteXmlSchemas(classInfo);

			// Update the classes.xml file
			ClassConfiguration configuration = new ClassConfiguration();
			configuration.Load(); // Load classes from server if there are any changes
			configuration.AddClass(classInfo);
			configuration.Save();
			configuration = null;
		}
		//========================================================================================
		public static void UpdateClassRegistration(int classID)
		//========================================================================================
		{
			UpdateClassRegistration(GetClassInfo(classID));
		}
		//========================================================================================
		public static void UpdateClassRegistration(ClassInfo classInfo)
		//========================================================================================
		{
			// Re-reads a class's fields, rebuilds its table and set schemas and writes them to
			// storage.
			if(classInfo == null) return; // Non-registered class type specified
			FieldCollection oldFields = classInfo.ClassFields;
			// ReadDbClassInfo returns at once when ClassFields is set, so the fields are cleared
			// to force a fresh read.
			classInfo.ClassFields = null;
			ReadDbClassInfo(classInfo); // Fill ClassInfo completely: fields, etc
			// If the read produced nothing (disconnected, no adapter, no rows), the earlier fields
			// are put back so the class is never left without them.
			if(classInfo.ClassFields == null) classInfo.ClassFields = oldFields;
			// Both schema texts are rebuilt from the current fields before WriteXmlSchemas, so
			// stored files match the new field list.
			classInfo.CreateDataTable();
			classInfo.CreateDataSet();
			WriteXmlSchemas(classInfo);
		}
		//========================================================================================
		public static void RemoveClass(int classID)
		//========================================================================================
		{
			// The class is resolved by ID and then removed by its GUID; the ID must be registered.
			ClassInfo classInfo = ClassFactory.GetClassInfo(classID);
			RemoveClass(classInfo.ClassGUID);
		}
		//========================================================================================
		public static void RemoveClass(Guid classGUID)
		//========================================================================================
		{
			// Removes the class from the collection, deletes its schema files and records the
			// removal in the configuration file.
			if(RegisteredClasses == null) return;

			ClassInfo classInfo = GetClassInfo(classGUID);
			if(classInfo == null) return; // Class not registered

			// Cached references such as itemClassInfo or attachmentClassInfo are not cleared by
			// this removal.
			RegisteredClasses.Remove(classGUID);
			DeleteXmlSchemas(classInfo);

			// Update the classes.xml file
			ClassConfiguration configuration = new ClassConfiguration();
			configuration.Load(); // Load classes from server if there are any changes
			configuration.RemoveClass(classInfo);
			configuration.Save();
			configuration = null;
		}
		#endregion class registration
		#region Automatic read class info from DB
		//========================================================================================
		public static void ReadDbClassInfo()
		//========================================================================================
		{
			// Batch fill of all registered classes from the class builder, with a per-class server
			// fallback for classes missing from the batch result.
			if(WorkDisconnected) return;
			if(classes == null) return;
			if(DataAdapter == null) return;
			// The done flag only stops repeats in remote mode; in local mode every call reads all
			// classes again.
			if(readDBInfoOK && (UseLocalData == false)) return;
			if(classes.ClassesByClassID.Count == 0) return;

			#region Read classes list from the source
			// The IDs are copied from the collection's ID index and passed to the adapter in one
			// array; for example, classes 1, 2 and 5 give a single Fill call for all three.
			int[] classIDs = new int[classes.ClassesByClassID.Count];
			classes.ClassesByClassID.Keys.CopyTo(classIDs, 0);
			DataTable classTable = null;
			DataTable fieldsTable = null;

			// Both tables come from the same cached DataAdapter; the fields table is filtered per
			// class further down.
			classTable = DataAdapter.Fill(classIDs);
			try
			{
				// The primary key lets Rows.Find look rows up by ClassID below. A failure to add
				// it is ignored; without a primary key, Find throws MissingPrimaryKeyException.
				classTable.Constraints.Add("PK", classTable.Columns["ClassID"], true);
			}
			catch{}
			fieldsTable = DataAdapter.FillFields(classIDs);
			#endregion Read classes list from the source

			// Set before the loop, so an exception while filling still marks the remote-mode read
			// as done.
			readDBInfoOK = true;
			foreach(ClassInfo classInfo in classes)
			{
				// In remote mode, a class that already has a TableAlias is treated as filled and
				// left unchanged; local mode refills every class.
				if(UseLocalData == false && classInfo.TableAlias != null) continue; //do not leave info filling to server!
				if(classInfo.ClassID <= 0) continue; // type not registered
				DataRow classRow = classTable.Rows.Find(classInfo.ClassID);
				// The filter is built from the integer ID, for example "ClassID = 5", so no
				// quoting is needed.
				DataRow[] fieldRows = fieldsTable.Select("ClassID = " + classInfo.ClassID);
				// A class missing from the batch result is fetched alone from the server, which is
				// allowed only in local mode while Online is true and WorkOffline is false; if
				// that fails or returns no rows, the class is left as it was.
				if(classRow == null)
				{
					DataTable newClassTable = null;
					DataTable newFieldsTable = null;
					if(GetClassInfoFromServer(classInfo.ClassID, ref newClassTable, ref newFieldsTable) == false) continue;
					if(newClassTable.Rows.Count == 0) continue;
					classRow = newClassTable.Rows[0];
					fieldRows = new DataRow[newFieldsTable.Rows.Count];
					newFieldsTable.Rows.CopyTo(fieldRows, 0);
				}
				FillClassInfo(classInfo, classRow, fieldRows);
			}
			// delete obsolete data
			classTable.Clear();
			// The tables are cleared and disposed after every class has been filled; FillClassInfo
			// copies values out of the rows, so the ClassInfo objects do not depend on these
			// tables.
			classTable.Dispose();
			classTable = null;
			fieldsTable.Clear();
			fieldsTable.Dispose();
			fieldsTable = null;
		}
		//========================================================================================
		internal static void ReadDbClassInfo(ClassInfo classInfo)
		//========================================================================================
		{
			// Fills one class only while its fields are still null, so a class that already has
			// fields is never overwritten here.
			if(WorkDisconnected) return;
			if(classInfo.ClassFields != null) return; //already read
			if(DataAdapter == null) return;
			int classID = classInfo.ClassID;
			if(classID <= 0) return; // type not registered

			#region Read info classInfo from the source
			IClassBuilderAdapter adapter = DataAdapter;
			DataTable classTable = adapter.Fill(classID);
			DataTable fieldsTable = adapter.FillFields(classID);
			// A missing or empty class result is retried against the server under the same mode
			// conditions as in the batch read.
			if(classTable == null || classTable.Rows.Count == 0)
			{
				if(GetClassInfoFromServer(classID, ref classTable, ref fieldsTable) == false) return;
			}
			// A class row with no field rows is not applied; ClassFields stays null, so the next
			// call tries the read again.
			if(classTable.Rows.Count == 0 || fieldsTable.Rows.Count == 0) return;
			#endregion Read info classInfo from the source

			// The field rows are copied into an array because FillClassInfo takes a DataRow array.
			DataRowCollection rows = fieldsTable.Rows;
			if(rows == null) return;
			DataRow[] tsClassFieldS = new DataRow[rows.Count];
			rows.CopyTo(tsClassFieldS, 0);
			DataRow row = classTable.Rows[0];
			FillClassInfo(classInfo, row, tsClassFieldS);
		}
		//========================================================================================
		private static bool GetClassInfoFromServer(int classID, ref DataTable classTable, ref DataTable fieldsTable)
		//========================================================================================
		{
			// Fetches one class from the remote class-builder adapter; it refuses in remote mode,
			// offline, or while Online is false. Any exception gives false.
			if((UseLocalData == false) || (WorkOffline == true)) return false;
			if(Online == false) return false;
			IClassBuilderAdapter remoteAdapter = (IClassBuilderAdapter)GetRemoteDataAdapter((int)Class.ClassBuilder);
			try
			{
				// If FillFields throws after Fill succeeded, classTable already holds the new
				// result even though the method returns false.
				classTable = remoteAdapter.Fill(classID);
				fieldsTable = remoteAdapter.FillFields(classID);
				return true;
			}
			catch(Exception)
			{
				return false;
			}
			finally
			{
				remoteAdapter = null;
			}
		}
		//========================================================================================
		private static bool AutoSaveLocal(int classID, ref DataTable classTable, ref DataTable fieldsTable)
		//========================================================================================
		{
			// Fetches a class from the server, merges it into the class builder's DataSet, marks
			// every row as Added and submits it through the local adapter's CreateItem. It returns
			// true once the fetch has succeeded, even if that submit fails.
			if((UseLocalData == false) || (WorkOffline == true)) return false;
			IClassBuilderAdapter remoteAdapter = (IClassBuilderAdapter)GetRemoteDataAdapter((int)Class.ClassBuilder);
			DataSet ds = GetClassInfo(Class.ClassBuilder).DataSet;
			try
			{
				// The check sits inside the try, so the finally block disposes the DataSet on this
				// early return too.
				if(Online == false) return false;
				try
				{
					classTable = remoteAdapter.Fill(classID);
					fieldsTable = remoteAdapter.FillFields(classID);
					// Merging both tables into the class builder's DataSet lets the single
					// CreateItem call below submit class and field rows together.
					ds.Merge(classTable);
					ds.Merge(fieldsTable);
				}
				catch(TeamServer.Interfaces.ConnectionException)
				{
					Online = false;
					return false;
				}
				#region Submit the updated information about base classes to offline database
				// SetAdded works only on rows in the Unchanged state; any exception in this block
				// is swallowed, so the submit is skipped without an error.
				try
				{
					// Mark added rows as Added to save to DB
					foreach(DataRow row in ds.Tables["tsClasses"].Rows)
					{
						row.SetAdded();
					}
					foreach(DataRow row in ds.Tables["tsClassFields"].Rows)
					{
						row.SetAdded();
					}

					((IGenericAdapter)DataAdapter).CreateItem(ds);
				}
				catch(Exception)
				{}
				#endregion Submit the updated information about base classes to offline database

				// The result only reports that the server fetch succeeded; it does not report
				// whether the rows were saved.
				return true;
			}
			catch
			{
				throw;
			}
			finally
			{
				// The DataSet is cleared and disposed on every path, including the rethrow.
				if(ds != null)
				{
					ds.Clear();
					ds.Dispose();
					ds = null;
				}
			}
		}
		#endregion Automatic read class info from DB
		#region ClassInfo
		//========================================================================================
		public static void FillClassInfo(ClassInfo classInfo, DataRow classRow, DataRow[] fieldRows)
		//========================================================================================
		{
			#region Class information
			// Copies every scalar class property from the row. Description is the only class
			// column checked for DBNull; a null in one of the integer or boolean columns makes
			// Convert throw.
			classInfo.ClassName = Convert.ToString(classRow["ClassName"]);
			classInfo.ClassID = Convert.ToInt32(classRow["ClassID"]);
			classInfo.AllowRevisions = Convert.ToBoolean(classRow["AllowRevisions"]);
			classInfo.BaseClassID = Convert.ToInt32(classRow["BaseClassID"]);
			classInfo.OwnerID = Convert.ToInt32(classRow["OwnerID"]);
			classInfo.TableName = Convert.ToString(classRow["TableName"]);
			classInfo.TableAlias = Convert.ToString(classRow["TableAlias"]);
			classInfo.IsBuiltin = Convert.ToBoolean(classRow["Builtin"]);
			classInfo.IsItemClass = Convert.ToBoolean(classRow["IsItemClass"]);
			classInfo.IsContainer = Convert.ToBoolean(classRow["IsContainer"]);
			// ClassGUID must be GUID text; other formats make the Guid constructor throw.
			classInfo.ClassGUID = new Guid(Convert.ToString(classRow["ClassGUID"]));
			classInfo.IsPrivate = Convert.ToBoolean(classRow["IsPrivate"]);
			// A null Description keeps whatever value the ClassInfo already had.
			if(!classRow.IsNull("Description"))
				classInfo.Description = Convert.ToString(classRow["Description"]);
			#endregion Class information

			#region Class fields
			// A new field collection is built on every call and replaces the old one entirely,
			// keyed by FieldName.
			FieldCollection fieldCollection = new FieldCollection();
			for(int field_i = 0; field_i < fieldRows.Length; field_i++)
			{
				FieldInfo field = new FieldInfo();
				DataRow row = fieldRows[field_i];
				field.FieldID = Convert.ToInt32(row["FieldID"]);
				field.FieldName = Convert.ToString(row["FieldName"]);
				field.IsBuiltin = Convert.ToBoolean(row["Builtin"]);
				field.AllowNull = Convert.ToBoolean(row["AllowNull"]);
				if(!row.IsNull("FriendlyName"))
				{
					field.FriendlyName = Convert.ToString(row["FriendlyName"]);
				}
				// DataType is set before DefaultValue is read, because the default is converted
				// through GetDataType, which depends on it.
				if(!row.IsNull("DataTypeID"))
					field.DataType = Convert.ToInt32(row["DataTypeID"]);
				field.Description = Convert.ToString(row["Description"]);
				try
				{
					// Any conversion error sets the default to null instead of failing the whole
					// class.
					if(!row.IsNull("DefaultValue"))
					{
						Type dataType = field.GetDataType();
						// it needs special handling if the data type is bool
						if(dataType == typeof(bool))
						{
							// Boolean defaults are lower-cased and compared as text: "1", "true"
							// and "yes" give true, while an empty value or anything else, such as
							// "0" or "no", gives false; "Yes" becomes "yes" and so gives true.
							string defValue = Convert.ToString(row["DefaultValue"]).ToLower();
							if(defValue.Length == 0)
							{
								field.DefaultValue = false;
							}
							else if(defValue == "1" || defValue == "true" || defValue == "yes")
							{
								field.DefaultValue = true;
							}
							else
							{
								field.DefaultValue = false;
							}
						}
						else
						{
							// For other types, non-empty text is converted to the field's type and
							// empty text gives null; for an integer field "42" gives 42, while
							// "abc" throws and the catch sets null.
							field.DefaultValue = (Convert.ToString(row["DefaultValue"]).Length > 0) ? Convert.ChangeType(row["DefaultValue"], field.GetDataType()) : null;
						}
					}
				}
				catch (Exception)  { field.DefaultValue = null; }
				// A null Length keeps the field's current FieldLength; the value is stored as
				// text.
				if(!row.IsNull("Length"))
					field.FieldLength = Convert.ToString(row["Length"]);
				// The field name is the collection key, so ClassFields.Contains(name) works in
				// GetFieldNames and GetSelectCommandText.
				fieldCollection.Add(field.FieldName, field);
			}
			classInfo.ClassFields = fieldCollection;
			#endregion Class fields
		}
		//========================================================================================
		public static void FillClassInfo(ClassInfo classInfo, DataRow row)
		//========================================================================================
		{
			// Fields are fetched for the ClassInfo's current ClassID, not the ID in the given row;
			// when no field rows come back, the ClassInfo is left unchanged.
			int classID = classInfo.ClassID;
			DataTable fieldsTable = DataAdapter.FillFields(classID);
			if(fieldsTable == null || fieldsTable.Rows.Count == 0) return;
			DataRowCollection rows = fieldsTable.Rows;
			if(rows == null) return;
			DataRow[] tsClassFieldS = new DataRow[rows.Count];
			rows.CopyTo(tsClassFieldS, 0);
			FillClassInfo(classInfo, row, tsClassFieldS);
		}
		#endregion ClassInfo

		#region MakeClassInfo
		//========================================================================================
		private static void MakeItemClassInfo()
		//========================================================================================
		{
			// The Item class must already be registered; its cache is refreshed and its DataTable
			// built from the fields read just before.
			itemClassInfo = classes[ClassGUID.Item];
			itemClassInfo.CreateDataTable();
		}
		//========================================================================================
		private static void MakeAttachmentClassInfo()
		//========================================================================================
		{
			// Skipped when the GUID is already present, whether it came from configuration or an
			// earlier call, so the built-in definition never replaces a registered one.
			if(classes.ClassesByClassGUID.ContainsKey(ClassGUID.Attachment) == true) return;
			ClassInfo AttachmentClassInfo = new ClassInfo(0, "Attachment", ClassGUID.Attachment);

			AttachmentClassInfo.AllowRevisions		= false;
			AttachmentClassInfo.BaseClassID			= 0;
			AttachmentClassInfo.OwnerID				= 2;
			AttachmentClassInfo.TableName			= "tsAttachments";
			AttachmentClassInfo.IsBuiltin			= true;
			AttachmentClassInfo.IsItemClass			= false;
			AttachmentClassInfo.IsContainer			= false;
			// The ID -1 keeps this entry out of every loop that handles only positive IDs: schema
			// reading and writing, database fill and server registration.
			AttachmentClassInfo.ClassID = -1; // Not registered class type

			// Nine fixed fields are defined; the collection must be assigned before
			// CreateDataTable, which builds the table from it.
			FieldCollection FieldList = new FieldCollection();
			FieldInfo EntryID = new FieldInfo(0, "EntryID", true, false, (int)TSDataTypes.dtInteger);
			FieldList.Add(EntryID.FieldName, EntryID);
			FieldInfo ItemID = new FieldInfo(0, "ItemID", true, false, (int)TSDataTypes.dtInteger);
			FieldList.Add(ItemID.FieldName, ItemID);
			FieldInfo Revision = new FieldInfo(0, "Revision", true, false, (int)TSDataTypes.dtInteger);
			FieldList.Add(Revision.FieldName, Revision);
			FieldInfo Encoding = new FieldInfo(0, "Encoding", true, true, (int)TSDataTypes.dtText);
			FieldList.Add(Encoding.FieldName, Encoding);
			FieldInfo Body = new FieldInfo(0, "BodyID", true, true, (int)TSDataTypes.dtInteger);
			FieldList.Add(Body.FieldName, Body);
			FieldInfo DateModified = new FieldInfo(0, "DateModified", true, true, (int)TSDataTypes.dtDateTime);
			FieldList.Add(DateModified.FieldName, DateModified);
			FieldInfo CustomInfo = new FieldInfo(0, "CustomInfo", true, true, (int)TSDataTypes.dtImage);
			FieldList.Add(CustomInfo.FieldName, CustomInfo);
			FieldInfo FileName = new FieldInfo(0, "FileName", true, true, (int)TSDataTypes.dtImage);
			FieldList.Add(FileName.FieldName, FileName);
			FieldInfo AttachmentSize = new FieldInfo(0, "AttachmentSize", true, true, (int)TSDataTypes.dtInteger);
			FieldList.Add(AttachmentSize.FieldName, AttachmentSize);
			AttachmentClassInfo.ClassFields = FieldList;
			// PrimaryKey is set after the table is built, naming EntryID as the key column.
			AttachmentClassInfo.CreateDataTable();
			AttachmentClassInfo.PrimaryKey = new String []{"EntryID"};
			classes.Add(AttachmentClassInfo);
			attachmentClassInfo = AttachmentClassInfo;
		}
		//========================================================================================
		private static void MakeCustomPropertiesClassInfo()
		//========================================================================================
		{
			// Same pattern as the attachment definition, with AllowRevisions set to true and seven
			// fields including the RevisionFrom and RevisionTill pair.
			if(classes.ClassesByClassGUID.ContainsKey(ClassGUID.CustomProperties) == true) return;
			ClassInfo classInfo = new ClassInfo(0, "CustomProperties", ClassGUID.CustomProperties);

			// Unlike attachments, this entry allows revisions; GetSelectCommandText uses that flag
			// when deciding whether to join on Revision.
			classInfo.AllowRevisions		= true;
			classInfo.BaseClassID			= 0;
			classInfo.OwnerID				= 2;
			classInfo.TableName			= "tsCustomProperties";
			classInfo.IsBuiltin			= true;
			classInfo.IsItemClass			= false;
			classInfo.IsContainer			= false;
			classInfo.ClassID = -1; // Not registered class type

			FieldCollection FieldList = new FieldCollection();
			FieldInfo EntryID = new FieldInfo(0, "EntryID", true, false, (int)TSDataTypes.dtInteger);
			FieldList.Add(EntryID.FieldName, EntryID);
			FieldInfo ItemID = new FieldInfo(0, "ItemID", true, false, (int)TSDataTypes.dtInteger);
			FieldList.Add(ItemID.FieldName, ItemID);
			FieldInfo RevisionFrom = new FieldInfo(0, "RevisionFrom", true, false, (int)TSDataTypes.dtInteger);
			FieldList.Add(RevisionFrom.FieldName, RevisionFrom);
			FieldInfo RevisionTill = new FieldInfo(0, "RevisionTill", true, true, (int)TSDataTypes.dtInteger);
			FieldList.Add(RevisionTill.FieldName, RevisionTill);
			FieldInfo Name = new FieldInfo(0, "Name", true, true, (int)TSDataTypes.dtText);
			FieldList.Add(Name.FieldName, Name);
			FieldInfo Value = new FieldInfo(0, "CPValue", true, true, (int)TSDataTypes.dtText);
			FieldList.Add(Value.FieldName, Value);
			FieldInfo DateCreated = new FieldInfo(0, "DateCreated", true, true, (int)TSDataTypes.dtDateTime);
			FieldList.Add(DateCreated.FieldName, DateCreated);
			classInfo.ClassFields = FieldList;
			classInfo.CreateDataTable();
			classInfo.PrimaryKey = new String []{"EntryID"};
			classes.Add(classInfo);
			customPropertiesClassInfo = classInfo;
		}
		//========================================================================================
		private static ClassInfo MakeClassInfo(Guid classGUID, string className, FieldCollection fields)
		//========================================================================================
		{
			// An existing class with this GUID is returned unchanged, and the given fields are
			// ignored.
			ClassInfo classInfo = GetClassInfo(classGUID);
			if(classInfo != null) return classInfo;
			classInfo = new ClassInfo(0, className, classGUID);

			classInfo.AllowRevisions		= false;
			classInfo.BaseClassID			= 0;
			classInfo.IsBuiltin				= true;
			classInfo.IsItemClass			= false;
			// The class name is also the table name, so MakeUserDataClassInfo's "tsUserProfiles"
			// is used as given in SQL.
			classInfo.TableName				=  className;
			classInfo.IsContainer			= false;
			classInfo.ClassID = -1; // Not registered class type

			classInfo.ClassFields = fields;
			classInfo.CreateDataTable();
			classInfo.PrimaryKey = new String []{"EntryID"};
			classes.Add(classInfo);

			return classInfo;
		}
		//========================================================================================
		private static void MakeUserDataClassInfo()
		//========================================================================================
		{
			// The GUID check here means the field list is not built at all once the class exists;
			// MakeClassInfo checks again.
			if(classes.ClassesByClassGUID.ContainsKey(ClassGUID.UserProfile) == true) return;

			FieldCollection fieldList = new FieldCollection();

			FieldInfo EntryID = new FieldInfo(0, "EntryID", true, false, (int)TSDataTypes.dtInteger);
			fieldList.Add("EntryID", EntryID);
			FieldInfo ItemID = new FieldInfo(0, "ItemID", true, false, (int)TSDataTypes.dtInteger);
			fieldList.Add("ItemID", ItemID);
			FieldInfo ProfileName = new FieldInfo(0, "ProfileName", true, false, (int)TSDataTypes.dtText);
			fieldList.Add("ProfileName", ProfileName);
			FieldInfo XML = new FieldInfo(0, "XMLDescription", true, true, (int)TSDataTypes.dtText);
			fieldList.Add("XMLDescription", XML);
			// Four fields, with EntryID as the key set inside MakeClassInfo.
			MakeClassInfo(ClassGUID.UserProfile, "tsUserProfiles", fieldList);
		}
		#endregion MakeClassInfo

		#region CopyDataTable
		/// <summary>
		/// Marked obsolete with error set to true, so any call from non-obsolete code fails to
		/// compile; the two SplitJoinedDataTable methods can still call it because they are
		/// obsolete themselves.
		/// </summary>
		[Obsolete("Use TeamServer.DataAdapters.ItemAdapter.CopyDataTable(...) instead", true)]
		//========================================================================================
		public static void CopyDataTable(ClassInfo classInfo, ref DataTable srcTable, ref DataTable dstTable)
		//========================================================================================
		{
			// check arguments first
			if(dstTable == null || dstTable.Columns.Count == 0) return;
			// An empty source returns before the destination is touched.
			if(srcTable == null || srcTable.Columns.Count == 0 || srcTable.Rows.Count == 0) return;

			// prepare data we need
			DataColumnCollection srcColumns = srcTable.Columns;
			DataRowCollection srcRows = srcTable.Rows;
			DataColumnCollection dstColumns = dstTable.Columns;
			DataRowCollection dstRows = dstTable.Rows;
			// The ItemID and Revision columns are copied by plain name, without the class prefix.
			DataColumn itemIDColumn = srcColumns["ItemID"];
			DataColumn revisionColumn = srcColumns["Revision"];
			// The prefix is joined to each destination column name; with a prefix "doc_", the
			// destination column "Title" is read from the source column "doc_Title".
			string classPrefix = classInfo.ColumnPrefix;
			foreach(DataRow srcRow in srcRows)
			{
				// Make sure that deleted rows are normal rows now
				DataRowState currRowState = srcRow.RowState;
				if(currRowState == DataRowState.Deleted) srcRow.AcceptChanges();

				DataRow dstRow = dstTable.NewRow();
				for(int dstColumnIndex = 0; dstColumnIndex < dstColumns.Count; dstColumnIndex++)
				{
					DataColumn dstColumn = dstColumns[dstColumnIndex];
					string colName = classPrefix + dstColumn.ColumnName;
					// Order of lookup: ItemID and Revision by plain name, then the prefixed name,
					// then the plain name; a null source value leaves the destination's default in
					// place.
					if(string.Compare(dstColumn.ColumnName, "ItemID", true) == 0 && srcTable.Columns.Contains("ItemID"))
					{
						dstRow[dstColumnIndex] = srcRow["ItemID"];
					}
					else if(string.Compare(dstColumn.ColumnName, "Revision", true) == 0 && srcTable.Columns.Contains("Revision"))
					{
						dstRow[dstColumnIndex] = srcRow["Revision"];
					}
					else if(srcColumns.Contains(colName))
					{
						if(!srcRow.IsNull(colName)) dstRow[dstColumnIndex] = srcRow[colName];
					}
					else if(srcColumns.Contains(dstColumn.ColumnName))
					{
						if(!srcRow.IsNull(dstColumn.ColumnName)) dstRow[dstColumnIndex] = srcRow[dstColumn.ColumnName];
					}
					else
					{
						// A destination column found in neither form is removed from the table,
						// and the index is stepped back so the loop does not skip the column that
						// moves into its slot.
						dstTable.Columns.RemoveAt(dstColumnIndex--); // Remove the missing columns
					}
				}
				dstTable.Rows.Add(dstRow);
				// AcceptChanges sets the new row to Unchanged, and the switch then reapplies the
				// source row's Added or Modified state, so an adapter sees the original change
				// state.
				dstRow.AcceptChanges();
				switch(currRowState)
				{
					case DataRowState.Added:
						dstRow.SetAdded();
						break;
					case DataRowState.Modified:
						dstRow.SetModified();
						break;
					case DataRowState.Deleted:
						srcRow.Delete();
						dstRow.Delete();
						break;
				}
			}
		}
		#endregion CopyDataTable

		#region FilterDataTablesByClass
		#region SplitJoinedDataTable
		[Obsolete("Use TeamServer.DataAdapters.ItemAdapter.SplitJoinedDataTable(...) instead", true)]
		//========================================================================================
		public static ClassCollection SplitJoinedDataTable(DataTable joinedTable)
		//========================================================================================
		{
			// Splits a joined table into one table per class, taken from the classes whose columns
			// it contains.
			if(joinedTable == null) return null;
			if(joinedTable.Columns == null) return null;

			// A table whose name matches a registered class is split through that class and its
			// base classes.
			foreach(ClassInfo classInfo in classes)
			{
				if(classInfo.TableName == joinedTable.TableName)
				{
					return SplitJoinedDataTable(joinedTable, classInfo.ClassID);
				}
			}
			// Otherwise the classes are inferred from column prefixes; null is returned when no
			// prefix matches.
			ClassCollection dtClasses = ClassFactory.GetBaseClasses(joinedTable);
			if(dtClasses == null) return null;
			// Deep clones are filled so the registered ClassInfo objects and their tables are not
			// changed.
			dtClasses = dtClasses.DeepClone();
			DataTable newTable = null;
			foreach(ClassInfo ci in dtClasses)
			{
				newTable = ci.DataTable;
				// A failing copy is ignored, and that class gets a partly filled or empty table.
				try
				{
					ClassFactory.CopyDataTable(ci, ref joinedTable, ref newTable);
				}
				catch{}
				ci.DataTableWithData = newTable;
			}
			return dtClasses;
		}
		#endregion SplitJoinedDataTable

		#region SplitJoinedDataTable
		[Obsolete("Use TeamServer.DataAdapters.ItemAdapter.SplitJoinedDataTable(...) instead", true)]
		//========================================================================================
		public static ClassCollection SplitJoinedDataTable(DataTable joinedTable, int classID)
		//========================================================================================
		{
			// Returns clones of the class's base classes, each filled from the joined table,
			// followed by the class itself; for example, a class with two bases gives a
			// three-entry collection with the class last.
			ClassInfo cInfo = ClassFactory.GetClassInfo(classID);
			if(cInfo == null) return null;
			// Working on a clone keeps the registered ClassInfo and its DataTable unchanged.
			ClassInfo cInfoClone = cInfo.Clone();
			ClassCollection cInfoClones = cInfoClone.BaseClasses;
			DataTable newTable = null;
			if(cInfoClones != null)
			{
				cInfoClones = cInfoClones.DeepClone();
				foreach(ClassInfo ci in cInfoClones)
				{
					newTable = ci.DataTable;
					try
					{
						ClassFactory.CopyDataTable(ci, ref joinedTable, ref newTable);
					}
					catch{}
					ci.DataTableWithData = newTable;
				}
			}
			else
			{
				cInfoClones = new ClassCollection();
			}
			newTable = cInfoClone.DataTable;
			// Unlike the base-class copies, a failure here is not caught and reaches the caller.
			ClassFactory.CopyDataTable(cInfoClone, ref joinedTable, ref newTable);
			cInfoClone.DataTableWithData = newTable;

			// The class itself is always appended last, after its base classes.
			cInfoClones.Add(cInfoClone);
			return cInfoClones;
		}
		#endregion SplitJoinedDataTable

		#region GetBaseClasses
		//========================================================================================
		public static ClassCollection GetBaseClasses(DataTable table)
		//========================================================================================
		{
			// Finds registered classes from column-name prefixes; returns null when the table, its
			// columns or the registry is missing, or when nothing matches.
			if(table == null) return null;
			if(table.Columns == null) return null;
			ClassCollection classCollection = RegisteredClasses;
			if(classCollection == null) return null;

			// Get list of registered types
			DataColumnCollection columns = table.Columns;
			ClassCollection rClasses = null;
			foreach(DataColumn column in columns)
			{
				// A prefix counts only if the underscore sits at index 1 to 3, and it includes the
				// underscore: "doc_Title" gives "doc_", while "Title" or "ItemID_x" (underscore at
				// index 6) give none.
				int dotPos = column.ColumnName.IndexOf('_');
				if(dotPos > 0 && dotPos <= 3)
				{
					string prefix = column.ColumnName.Substring(0, dotPos + 1);
					foreach(ClassInfo classInfo in classCollection)
					{
						// Every class with that prefix is collected, each only once.
						if(classInfo.ColumnPrefix.Equals(prefix))
						{
							if(rClasses == null) rClasses = new ClassCollection();
							if(rClasses.Contains(classInfo) == false) rClasses.Add(classInfo);
						}
					}
				}
			}
			return rClasses;
		}
		//========================================================================================
		public static ClassCollection GetBaseClasses(string fieldList)
		//========================================================================================
		{
			// The text is split by GetFieldNames, which cuts each entry at its first space, so
			// "doc_Title AS T" gives "doc_Title".
			return GetBaseClasses(ClassFactory.GetFieldNames(fieldList));
		}
		//========================================================================================
		public static ClassCollection GetBaseClasses(string[] fieldNames)
		//========================================================================================
		{
			// Like the DataTable overload, but a name with no underscore prefix may use a dot
			// instead: "doc.Title" gives the prefix "doc_".
			if(fieldNames == null || fieldNames.Length == 0) return null;
			ClassCollection classCollection = RegisteredClasses;
			if(classCollection == null) return null;

			ClassCollection classes = null;
			foreach(string fieldName in fieldNames)
			{
				int dotPos = fieldName.IndexOf('_');
				string prefix;
				if(dotPos <= 0 || dotPos > 3)
				{
					// The same 1-to-3 position rule applies to the dot; "Title" with neither
					// character is skipped.
					dotPos = fieldName.IndexOf('.');
					if(dotPos <= 0 || dotPos > 3) continue;
					prefix = fieldName.Substring(0, dotPos) + '_';
				}
				else
				{
					prefix = fieldName.Substring(0, dotPos + 1);
				}
				foreach(ClassInfo classInfo in classCollection)
				{
					if(classInfo.ColumnPrefix.Equals(prefix))
					{
						if(classes == null) classes = new ClassCollection();
						if(classes.Contains(classInfo) == false)
						{
							classes.Add(classInfo);
							// After adding a class, the scan goes to the next field; when the
							// class is already present, the remaining classes are still checked.
							break;
						}
					}
				}
			}
			return classes;
		}
		#endregion GetBaseClasses

		#region GetFieldList
		//========================================================================================
		public static string GetFieldList(string[] fieldNames)
		//========================================================================================
		{
			// Null for a null or empty array; otherwise the names joined with commas and no
			// spaces.
			if(fieldNames == null || fieldNames.Length == 0) return null;
			return String.Join(",", fieldNames);
		}
		#endregion GetFieldList

		#region GetFieldNames
		//========================================================================================
		public static string[] GetFieldNames(string fieldList)
		//========================================================================================
		{
			// Splits on commas, trims each entry and cuts it at its first space, so " doc_Title AS
			// T , ItemID" gives "doc_Title" and "ItemID".
			string[] fieldNames = fieldList.Split(',');
			for(int i = 0; i < fieldNames.Length; i++)
			{
				string name = fieldNames[i].Trim();
				int wsPos = name.IndexOf(' ');
				// The cut uses the first space after trimming, so any alias or expression text
				// after the column name is dropped.
				if(wsPos > 0) name = name.Substring(0, wsPos);
				fieldNames[i] = name;
			}
			return fieldNames;
		}
		//========================================================================================
		public static string[] GetFieldNames(string fieldList, int classID)
		//========================================================================================
		{
			return GetFieldNames(fieldList, GetClassInfo(classID));
		}
		//========================================================================================
		public static string[] GetFieldNames(string fieldList, ClassInfo cInfo)
		//========================================================================================
		{
			// Dots become underscores before splitting, so "doc.Title" is checked and returned as
			// "doc_Title".
			string[] fieldNames = GetFieldNames(fieldList.Replace('.', '_'));
			ArrayList arrayList = new ArrayList();
			foreach(string fn in fieldNames)
			{
				int dotPos = fn.IndexOf("_");
				bool isReal = false;
				// When there is no underscore, IndexOf gives -1 and Math.Max makes the prefix
				// empty and the field name the whole entry; a name with an underscore is split at
				// its first one, so "Due_Date" has the prefix "Due".
				string tablePrefix = fn.Substring(0, Math.Max(0, dotPos));
				string fieldName = fn.Substring(Math.Max(0, dotPos + 1));
				// A field belongs to the class when its name is in ClassFields and the prefix is
				// empty or equals the TableAlias ignoring case; with alias "doc", both "Title" and
				// "DOC_Title" pass.
				if(cInfo.ClassFields.Contains(fieldName))
				{
					if(string.IsNullOrEmpty(tablePrefix) || string.Compare(tablePrefix, cInfo.TableAlias, StringComparison.InvariantCultureIgnoreCase) == 0)
					{
						isReal = true;
					}
				}
				// Otherwise each base class is checked by the same rule against its own alias.
				if(isReal == false) // it could be as base class field
				{
					foreach(ClassInfo baseClass in cInfo.BaseClasses)
					{
						if(baseClass.ClassFields.Contains(fieldName))
						{
							if(string.IsNullOrEmpty(tablePrefix) || string.Compare(tablePrefix, baseClass.TableAlias, StringComparison.InvariantCultureIgnoreCase) == 0)
							{
								isReal = true;
								break;
							}
						}
					}
				}
				// Names that match no class are dropped; the kept ones are returned in their
				// underscore form and original order.
				if(isReal == true) arrayList.Add(fn);
			}
			string[] ret = new string[arrayList.Count];
			arrayList.CopyTo(ret);
			return ret;
		}
		#endregion GetFieldNames

		#region GetSelectCommandText (ISQLSelect)
		//========================================================================================
		public static ISQLSelect GetSelectCommandText(string fieldList, bool isLastRevision)
		//========================================================================================
		{
			// Splits the field text and builds a select without a class hint.
			return GetSelectCommandText(GetFieldNames(fieldList), isLastRevision);
		}
		//========================================================================================
		public static ISQLSelect GetSelectCommandText(string[] fieldNames, bool isLastRevision)
		//========================================================================================
		{
			// The cast picks the ClassInfo overload and not the Class enum one.
			return GetSelectCommandText(fieldNames, (ClassInfo)null, isLastRevision);
		}
		//========================================================================================
		public static ISQLSelect GetSelectCommandText(string fieldList, ClassInfo info, bool isLastRevision)
		//========================================================================================
		{
			return GetSelectCommandText(GetFieldNames(fieldList), info, isLastRevision);
		}
		//========================================================================================
		public static ISQLSelect GetSelectCommandText(string[] fieldNames, ClassInfo info, bool isLastRevision)
		//========================================================================================
		{
			// Builds a multi-table select from field names: the classes come from the name
			// prefixes, or from the given class and its bases, and the Item class is always added;
			// each class after the first is joined to the previous one on ItemID.
			if(fieldNames == null || fieldNames.Length == 0) return null;
			// Classes are found from the "xx_" or "xx." prefixes; null means no name carried a
			// recognized prefix.
			var baseClasses = ClassFactory.GetBaseClasses(fieldNames);
			ISQLSelect select = ProviderFactory.CreateSQLSelect();
			if(baseClasses == null)
			{
				// Without prefixes and without a class, a single-table select on the Item class is
				// built through the int overload.
				if(info == null)
				{
					// Base class = tsItems, fields not specified explicitly
					return GetSelectCommandText(fieldNames, Class.Item);
				}
				else
				{
					if(info.BaseClasses != null)
					{
						baseClasses = info.BaseClasses;
					}
					else
					{
						baseClasses = new ClassCollection();
					}
					baseClasses.Add(info);
				}
			}
			// The given class and the Item class are added when absent, so a select with fields
			// from one class still includes the Item table.
			if(info != null && baseClasses.Contains(info) == false) baseClasses.Add(info);
			// Item is appended at the end when missing, so it is joined last.
			if(baseClasses.Contains(ItemClassInfo) == false) baseClasses.Add(ItemClassInfo);
			string allFields = null;
			foreach(string fieldName in fieldNames)
			{
				string curName = fieldName.Trim();
				int pos = curName.IndexOf('_');
				int absPos = curName.IndexOf('.');
				// A name with a dot is used as written for the column expression and aliased with
				// the part after the dot: "doc.Title" gives "doc.Title AS Title".
				if(absPos > 0)
				{
					allFields = curName;
					curName = curName.Substring(absPos + 1);
				}
				else if(pos <= 0)
				{
					// For a plain name, the first class whose FieldList contains "alias.name"
					// gives the table; if none does, the name is skipped unless it is a "NULL AS"
					// expression.
					info = null;
					foreach(ClassInfo ci in baseClasses)
					{
						// The check looks for "alias.name" followed by a comma, or at the very end
						// of the list, so "doc.Title" does not match "doc.TitleEx,".
						string testName = ci.TableAlias + '.' + curName;
						if(ci.FieldList.Contains(testName + ",") || ci.FieldList.EndsWith(testName))
						{
							info = ci;
							break;
						}
					}
					if(info == null)
					{
						// Unmatched names are left out of the select, except "NULL AS ..."
						// placeholders, which are added as written below.
						if(curName.ToUpper().StartsWith("NULL AS ") == false) continue;
					}
					else
					{
						allFields = info.TableAlias + '.' + curName;
					}
				}
				else
				{
					// For a prefixed name, the underscore prefix becomes a table alias:
					// "doc_Title" gives "doc.Title AS doc_Title".
					string classPrefix = curName.Substring(0, pos + 1);
					string tablePrefix = classPrefix.Replace('_', '.');
					allFields = curName.Replace(classPrefix, tablePrefix);
				}
				// The check is case-insensitive, since the name is upper-cased before StartsWith.
				if(curName.ToUpper().StartsWith("NULL AS "))
				{
					select.AddField(curName);
				}
				else
				{
					select.AddField(allFields + " AS " + curName);
				}
			}
			// The first class in collection order becomes the driving table, written as "tableName
			// alias".
			select.AddTable(baseClasses[0].TableName + ' ' + baseClasses[0].TableAlias);
			int classesCount = baseClasses.Count;
			for(int classIdx = 1; classIdx < classesCount; classIdx++)
			{
				ClassInfo prevClass = baseClasses[classIdx - 1];
				ClassInfo currClass = baseClasses[classIdx];
				FieldCollection prevClassFields = prevClass.ClassFields;
				FieldCollection currClassFields = currClass.ClassFields;
				// A class is joined only when it and the class before it both have an ItemID
				// field; otherwise it is left out of the FROM list.
				if(prevClassFields.Contains("ItemID") && currClassFields.Contains("ItemID"))
				{
					select.AddTable(currClass.TableName + ' ' + currClass.TableAlias);
					select.AddCondition(prevClass.TableAlias + ".ItemID = " + currClass.TableAlias + ".ItemID");
					// The Revision condition is added when the latest revision is requested or
					// both classes keep revisions; for aliases "doc" and "it" this gives
					// "doc.Revision = it.Revision".
					if(isLastRevision || (prevClass.AllowRevisions && currClass.AllowRevisions))
					{
						select.AddCondition(prevClass.TableAlias + ".Revision = " + currClass.TableAlias + ".Revision");
					}
				}
			}
			return select;
		}
		//========================================================================================
		public static ISQLSelect GetSelectCommandText(string[] fieldNames, Class classType)
		//========================================================================================
		{
			return GetSelectCommandText(fieldNames, (int)classType);
		}
		//========================================================================================
		private static string SetAlias(string field, string alias)
		//========================================================================================
		{
			// Leaves a field unchanged when it already contains the alias text anywhere.
			if(field.Contains(alias)) return field;
			// Otherwise the alias goes in front of the name, or just after the first "(": "Title"
			// gives "doc.Title" and "COUNT(ItemID)" gives "COUNT(doc.ItemID)".
			var pos = field.IndexOf('(');
			if(pos < 0) return alias + field;
			return field.Insert(pos + 1, alias);
		}
		//========================================================================================
		public static ISQLSelect GetSelectCommandText(string[] fieldNames, int classID)
		//========================================================================================
		{
			// Single-table select: every name is qualified with this class's alias, without any
			// join; null for an unknown class.
			ClassInfo classInfo = GetClassInfo(classID);
			if(classInfo == null) return null;
			string aliasPrefix = classInfo.TableAlias + ".";
			ISQLSelect select = ProviderFactory.CreateSQLSelect();

			// The table is added as "tableName alias" so the qualified names resolve against it.
			select.AddTable(classInfo.TableName + ' ' + classInfo.TableAlias);
			foreach(string fieldName in fieldNames)
			{
				select.AddField(SetAlias(fieldName, aliasPrefix));
			}
			return select;
		}
		//========================================================================================
		public static ISQLSelect GetSelectCommandText(string fieldList, Class classType)
		//========================================================================================
		{
			return GetSelectCommandText(fieldList, (int)classType);
		}
		//========================================================================================
		public static ISQLSelect GetSelectCommandText(string fieldList, int classID)
		//========================================================================================
		{
			// Null for a null list, an ID of 0 or below, or an unknown class.
			if(fieldList == null || classID <= 0) return null;
			ClassInfo classInfo = GetClassInfo(classID);
			if(classInfo == null) return null;
			// If the text contains no "alias." anywhere, it is split and each name qualified; if
			// any entry already has "alias.", the whole text is used as written.
			if(!fieldList.Contains(classInfo.TableAlias + "."))
			{
				return GetSelectCommandText(GetFieldNames(fieldList), classID);
			}
			// The raw path builds "SELECT <list> FROM <table> <alias>" with the list unchanged,
			// for example "SELECT doc.Title FROM tsDocs doc".
			StringBuilder strBuilder = new StringBuilder("SELECT ");
			strBuilder.Append(fieldList);
			strBuilder.Append(" FROM ");
			strBuilder.Append(classInfo.TableName);
			strBuilder.Append(' ');
			strBuilder.Append(classInfo.TableAlias);

			ISQLSelect select = ProviderFactory.CreateSQLSelect();
			// The finished statement text goes to the provider object through AddSelect instead of
			// separate fields and tables.
			select.AddSelect(strBuilder.ToString());

			return select;
		}
		#endregion GetSelectCommandText

		#region GetUpdateCommandText
		//========================================================================================
		public static string GetUpdateCommandText(string fieldList, Class classType)
		//========================================================================================
		{
			// Both Class overloads only cast the enum to its class ID.
			return GetUpdateCommandText(fieldList, (int)classType);
		}
		//========================================================================================
		public static string GetUpdateCommandText(string fieldList, int classID)
		//========================================================================================
		{
			return GetUpdateCommandText(GetFieldNames(fieldList), classID);
		}
		//========================================================================================
		public static string GetUpdateCommandText(string[] fieldNames, Class classType)
		//========================================================================================
		{
			return GetUpdateCommandText(fieldNames, (int)classType);
		}
		//========================================================================================
		public static string GetUpdateCommandText(string[] fieldNames, int classID)
		//========================================================================================
		{
			// Null for an ID of 0 or below, an empty name list, or an unknown class.
			if(classID <= 0 || fieldNames == null || fieldNames.Length == 0) return null;
			ClassInfo classInfo = GetClassInfo(classID);
			if(classInfo == null) return null;
			// For registered classes the key column is ItemID, so it is left out of the SET list.
			return GetUpdateCommandText(fieldNames, "ItemID", classInfo.TableName);
		}
		//========================================================================================
		public static string GetUpdateCommandText(string[] fieldNames, string primariKey, string tableName)
		//========================================================================================
		{
			// Builds "UPDATE table SET a=?,b=?" with positional placeholders and no WHERE part;
			// ["ItemID","Title","Size"] with key "ItemID" and table "tsDocs" gives "UPDATE tsDocs
			// SET Title=?,Size=?".
			StringBuilder strBuilder = new StringBuilder("UPDATE " + tableName + " SET ");
			int prefixLength = strBuilder.Length;
			for(int i = 0; i < fieldNames.Length; i++)
			{
				// The key is skipped by an exact, case-sensitive compare, so "itemid" would stay
				// in the list.
				if(fieldNames[i] == primariKey) continue;
				if(strBuilder.Length > prefixLength) strBuilder.Append(',');
				strBuilder.Append(fieldNames[i] + "=?");
			}
			return strBuilder.ToString();
		}
		//========================================================================================
		public static string GetUpdateCommandText(DataColumn[] columns, string tableName)
		//========================================================================================
		{
			// Column names are taken in array order, so the placeholder order follows the given
			// columns.
			string[] fieldNames = new string[columns.Length];
			for(int i = 0; i < columns.Length; i++) fieldNames[i] = columns[i].ColumnName;
			// With a plain table name the key column is EntryID, the key used by the built-in
			// entry tables.
			return GetUpdateCommandText(fieldNames, "EntryID", tableName);
		}
		//========================================================================================
		public static string GetUpdateCommandText(DataColumn[] columns, Class classType)
		//========================================================================================
		{
			return GetUpdateCommandText(columns, (int)classType);
		}
		//========================================================================================
		public static string GetUpdateCommandText(DataColumn[] columns, int classID)
		//========================================================================================
		{
			// With a class ID the call goes through the int overload, where the key is ItemID.
			string[] fieldNames = new string[columns.Length];
			for(int i = 0; i < columns.Length; i++) fieldNames[i] = columns[i].ColumnName;
			return GetUpdateCommandText(fieldNames, classID);
		}
		#endregion GetUpdateCommandText
		#endregion filtering classes tables

		#region Services and clients
		//========================================================================================
		public static bool ContainsClient(string clientName)
		//========================================================================================
		{
			// Needs InitializeClassFactory to have created the table; the lookup is by exact key.
			return clients.Contains(clientName);
		}
		//========================================================================================
		public static void RegisterClient(int classID, string className, string typeName, string assemblyName, System.Type objectType, string objectUrl, string applicationUrl)
		//========================================================================================
		{
			ClientInfo clientInfo = new ClientInfo(classID, className, typeName, assemblyName, objectType, objectUrl, applicationUrl);
			// Hashtable.Add throws ArgumentException for a name that is already registered, so
			// each client name can be registered once.
			clients.Add(className, clientInfo);
		}
		//========================================================================================
		public static bool ContainsService(string serviceName)
		//========================================================================================
		{
			// Keyed by service name, in the table created at initialization.
			return services.Contains(serviceName);
		}
		//========================================================================================
		public static void RegisterService(int classID, string className, string typeName, string assemblyName, System.Type objectType, Object objectMode, string objectUri)
		//========================================================================================
		{
			ServiceInfo serviceInfo = new ServiceInfo(classID, className, typeName, assemblyName, objectType, objectMode, objectUri);
			// As with clients, adding a second service with the same name throws
			// ArgumentException.
			services.Add(className, serviceInfo);
		}
		//========================================================================================
		public struct ServiceInfo
		//========================================================================================
		{
			/// <summary>
			/// Value type: reading it from the table gives a copy, so changing its fields does not
			/// change the stored entry.
			/// </summary>
			public int ClassID;
			public string ServiceName;
			public string TypeName;
			public string AssemblyName;
			public System.Type ObjectType;
			public Object ObjectMode;
			public string ObjectUri;
			public ServiceInfo(int classID, string serviceName, string typeName, string assemblyName, System.Type objectType, Object objectMode, string objectUri)
			{
				ClassID = classID;
				ServiceName = serviceName;
				TypeName = typeName;
				AssemblyName = assemblyName;
				ObjectType = objectType;
				ObjectMode = objectMode;
				ObjectUri = objectUri;
			}
		}
		//========================================================================================
		public struct ClientInfo
		//========================================================================================
		{
			/// <summary>
			/// Also a value type; the stored entry is changed only by replacing it in the table.
			/// </summary>
			public int ClassID;
			public string ClientName;
			public string TypeName;
			public string AssemblyName;
			public System.Type ObjectType;
			public string ObjectUrl;
			public string ApplicationUrl;
			public ClientInfo(int classID, string clientName, string typeName, string assemblyName, System.Type objectType, string objectUrl, string applicationUrl)
			{
				ClassID = classID;
				ClientName = clientName;
				TypeName = typeName;
				AssemblyName = assemblyName;
				ObjectType = objectType;
				ObjectUrl = objectUrl;
				ApplicationUrl = applicationUrl;
			}
		};
		#endregion Services and clients

		#region UpdateID
		//========================================================================================
		public static void UpdateID(int oldID, int newID, DataSet resDS)
		//========================================================================================
		{
			// Forwards an ID change to the local item adapter's CheckForID; in remote mode, or
			// without a local adapter, nothing happens.
			if(UseLocalData == false) return;// irrelevant for non-local use
			// The int overload also tries base classes when the Item class has no local adapter; a
			// result that is not an IItemAdapter makes the cast throw.
			IItemAdapter itemAdapter = (IItemAdapter)GetLocalDataAdapter((int)Class.Item);
			if(itemAdapter == null) return;

			// The old ID, the new ID and the result DataSet are passed on together in one call.
			itemAdapter.CheckForID(oldID, newID, resDS);
		}
		//========================================================================================
		#endregion UpdateID
		#endregion method members

		#region Fields
		private static bool useLocalData = true;
		/// <summary>
		/// Starting value true: configuration and database reads are skipped until this flag is
		/// cleared.
		/// </summary>
		private static bool workDisconnected = true;
		/// <summary>
		/// Starting value false: server fallbacks stay off until Online is set.
		/// </summary>
		private static bool workOnline = false;
		/// <summary>
		/// Starting value true: server fetches are refused until WorkOffline is cleared.
		/// </summary>
		private static bool workOffline = true;
		/// <summary>
		/// Read and written only under OnlineSubmitLock.
		/// </summary>
		private static bool onlineSubmit = true;
		/// <summary>
		/// Set at the end of ConfigureClasses only, so a failed configuration can be run again.
		/// </summary>
		private static bool isConfigured = false;
		private static ClassInfo itemClassInfo = null;
		private static ClassInfo folderClassInfo = null;
		private static ClassInfo fileClassInfo = null;
		private static ClassInfo userClassInfo = null;
		private static ClassInfo attachmentClassInfo = null;
		private static ClassInfo customPropertiesClassInfo = null;
		/// <summary>
		/// Filled by the DataAdapter property on first success and then reused for every
		/// class-builder read.
		/// </summary>
		private static IClassBuilderAdapter dataAdapter = null;
		/// <summary>
		/// Relative default path; schema reads and writes combine it with TSCommon.AllUsersDir.
		/// </summary>
		private static string schemasPath = "DataSets";
		/// <summary>
		/// Path inside the isolated store, used when SchemasPath is "IsolatedStorage".
		/// </summary>
		private static readonly string isolatedStoragePath = "\\TeamServer\\DataSets";
		/// <summary>
		/// Shared registry; null until InitializeClassFactory sets it.
		/// </summary>
		private static ClassCollection classes = null;
		/// <summary>
		/// Created at initialization; services and clients are keyed by name.
		/// </summary>
		private static Hashtable services = null;
		private static Hashtable clients = null;
		/// <summary>
		/// Public so outside code can lock it together with OnlineSubmit.
		/// </summary>
		public static object OnlineSubmitLock = new object();
		/// <summary>
		/// Cache behind ComponentUpdateClass; it may hold an entry that is not in the collection.
		/// </summary>
		private static ClassInfo cuClass = null;
		/// <summary>
		/// One-shot flag for ReadXmlSchemas; nothing in this class sets it back to false.
		/// </summary>
		private static bool readConfigOK = false;
		/// <summary>
		/// Stops repeated batch reads in remote mode only; nothing in this class sets it back to
		/// false.
		/// </summary>
		private static bool readDBInfoOK = false;
		#endregion Fields
	}
}
