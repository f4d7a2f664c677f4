using System;
using TeamServer.Classes;
using TeamServer.Classes.Factory;

namespace TeamServer.Client.SDK
{
	/// <summary>
	/// Describes TeamServer class.
	/// </summary>
	public class TSClass
	{
		#region Private members
		/// <summary>
		/// Zero means the class has not yet been stored. UniqID can only be changed while this is
		/// zero.
		/// </summary>
		int id;
		TSClassInfo baseClass;
		Guid uniqID;
		string name;
		TSFieldsList fields;
		bool isContainer;
		bool allowRevision;
		string description;
		#endregion

		#region Public properties
		/// <summary>
		/// Gets or sets ID of the class.
		/// </summary>
		public int ID {
			get { return id; }
			internal set { id = value; }
		}

		/// <summary>
		/// Gets base class of a class.
		/// </summary>
		public TSClassInfo BaseClass {
			get { return baseClass; }
		}

		/// <summary>
		/// Gets or sets globally unique id of the class. 
		/// This ID MUST be unique in the TeamServer database.
		/// </summary>
		public System.Guid UniqID {
			get { return uniqID; }
			// Once an ID is assigned, new values are ignored silently without an error.
			set { 
				if(id == 0)
					uniqID = value; 
			}
		}

		/// <summary>
		/// Gets or sets name of the class. 
		/// </summary>
		public string Name {
			get { return name; }
			set { name = value; }
		}

		/// <summary>
		/// Gets fields of the class.
		/// </summary>
		public TSFieldsList Fields {
			get { 
				if(fields == null) initFields();
				return fields; }
		}

		/// <summary>
		/// Indicates whether the class is containter or not.
		/// </summary>
		public bool IsContainer {
			get { return isContainer; }
			// A class with a base class always takes IsContainer from its base, and the value
			// given is ignored.
			set {
				if(baseClass == null)
					isContainer = value;
				else isContainer = baseClass.IsContainer;
			}
		}

		/// <summary>
		/// Indicates whether the class is versioned or not.
		/// </summary>
		public bool AllowRevision {
			get { return allowRevision; }
			// A derived class may turn revisions on at any time, but can turn them off only if its
			// base class does not use revisions.
			set {
				if(baseClass == null)
					allowRevision = value;
				else
				{
					if(value == true)
						allowRevision = value;
					else
					{
						if(baseClass.AllowRevision == true)
							throw new Exception("Could not set AllowRevision to false: parent class supports revisions.");
						else allowRevision = value;
					}
				}
			}			
		}

		/// <summary>
		/// Sets or gets description of the class.
		/// </summary>
		public string Description {
			get { return description; }
			set { description = value; }
		}
		#endregion

		#region Constructors
		internal TSClass() { }
		#endregion

		#region Constructors for insertion
		internal TSClass(Guid uniqID)
		{
			this.uniqID = uniqID;
		}

		internal TSClass(Guid uniqID, int baseClassID, string name)
		{
			this.uniqID = uniqID;
			initBaseClass(baseClassID);
			this.name = name;
		}
		internal TSClass(Guid uniqID, Guid baseClassUniqID, string name)
		{
			this.uniqID = uniqID;
			initBaseClass(baseClassUniqID);
			this.name = name;
		}
		#endregion

		#region Private methods
		/// <summary>
		/// Setting the base by ID also copies the container and revision settings from the base.
		/// </summary>
		private void initBaseClass(int baseID)
		{
			baseClass = new TSClassInfo(ClassFactory.GetClassInfo(baseID));

			isContainer = baseClass.IsContainer;
			allowRevision = baseClass.AllowRevision;
		}

		/// <summary>
		/// Like the ID overload, this one copies IsContainer and AllowRevision from the
		/// base class.
		/// </summary>
		private void initBaseClass(Guid baseUniqID)
		{
			baseClass = new TSClassInfo(ClassFactory.GetClassInfo(baseUniqID));

			isContainer = baseClass.IsContainer;
			allowRevision = baseClass.AllowRevision;
		}

		private void initFields()
		{
			fields = new TSFieldsList(this);
		}
		#endregion

		#region Public methods
		/// <summary>
		/// Assing base class to the object. 
		/// Before saving it in TeamServer class MUST have a base class assigned.
		/// </summary>
		/// <param name="baseClassID">ID of a class which will be
		/// base class of <c>this</c> class.</param>
		public void SetBaseClass(int baseClassID)
		{
			initBaseClass(baseClassID);
		}

		public void SetBaseClass(Guid baseClassUniqID)
		{
			initBaseClass(baseClassUniqID);
		}

		#endregion
	}
}
