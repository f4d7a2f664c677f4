using System;

namespace TeamServer.Client.SDK
{
	/// <summary>
	/// Summary description for TSClassInfo.
	/// </summary>
	public class TSClassInfo
	{
		/// <summary>
		/// Every accessor below throws when this is null, except BaseClass and ToString.
		/// </summary>
		internal TeamServer.Classes.Factory.ClassInfo genInfo = null;
		
		public int ID
		{
			get
			{
				if (genInfo == null)
					throw new Exception("Info is not initialized.");
				return genInfo.ClassID;
			}
		}
		
		public Guid UniqID
		{
			get
			{
				if (genInfo == null)
					throw new Exception("Info is not initialized.");
				return genInfo.ClassGUID;
			}
		}
		
		public String Name
		{
			get
			{
				if (genInfo == null)
					throw new Exception("Info is not initialized.");
				return genInfo.ClassName;
			}
		}
		
		public string Description
		{
			get
			{
				if (genInfo == null)
					throw new Exception("Info is not initialized.");
				return genInfo.Description;
			}
			set
			{
				if (genInfo == null)
					throw new Exception("Info is not initialized.");
				genInfo.Description = value;
			}
		}
		/// <summary>
		/// Gets value indicating whether the item is container (Folder, ...)
		/// </summary>
		public bool IsContainer
		{
			get
			{
				if (genInfo == null)
					throw new Exception("Info is not initialized.");
				return genInfo.IsContainer;
			}
		}
		/// <summary>
		/// Gets value indicating whether the item provides revisions (File, ...)
		/// </summary>
		public bool AllowRevision
		{
			get
			{
				if (genInfo == null)
					throw new Exception("Info is not initialized.");
				return genInfo.AllowRevisions;
			}
		}
		/// <summary>
		/// Gets value indicating whether the item is user defined or specified by TeamServer.
		/// </summary>
		public bool IsBuiltIn
		{
			get
			{
				if (genInfo == null)
					throw new Exception("Info is not initialized.");
				return genInfo.IsBuiltin;
			}
		}
		/// <summary>
		/// Returns base class information.
		/// </summary>
		public TSClassInfo BaseClass
		{
			// Resolved on first access. A null result is not cached, so the lookup is repeated on
			// every call while no base class exists.
			get { if (baseClass == null) {initBaseClass();} return baseClass; }
		}

		private TSClassInfo baseClass = null;
        internal TSClassInfo(TeamServer.Classes.Factory.ClassInfo genInfo)
		{
			this.genInfo = genInfo;
		}

		private void initBaseClass()
		{
			if (genInfo == null)
			{
				baseClass = null;
				return;
			}

			TeamServer.Classes.Factory.ClassInfo receivedBaseClass = TeamServer.Classes.Factory.ClassFactory.GetClassInfo(genInfo.BaseClassID);
			if (receivedBaseClass == null)
			{
				baseClass = null;
				return;
			}

			baseClass = new TSClassInfo(receivedBaseClass);
		}

		/// <summary>
		/// Gets specified field info.
		/// </summary>
		/// <param name="name">Name of requested field.</param>
		/// <returns>Field information of specified field.</returns>
        public string Field(string name)
		{
			if (genInfo == null)
				throw new Exception("Info is not initialized.");
			return genInfo.Field(name);
		}

		/// <summary>
		/// Gets all defined fields.
		/// </summary>
		/// <returns>Collection of the defined fields.</returns>
		public TSFieldInfo[] Fields()
		{
			if (genInfo == null)
				throw new Exception("Info is not initialized.");
			
            TeamServer.Classes.Factory.FieldCollection fields = genInfo.ClassFields;
			if (fields == null)
				return null;
			
			// The array is sized from the count and filled in enumeration order. Null is returned,
			// not an empty array, when no field collection exists.
			TSFieldInfo[] flds = new TSFieldInfo[fields.Count];
			int i = 0;
			foreach (TeamServer.Classes.Factory.FieldInfo fi in fields)
				flds[i++] = new TSFieldInfo(this, fi);
			return flds;
		}

        /// <summary>
        /// Tells if class contains the field
        /// </summary>
        /// <param name="fieldName">Name of the field.</param>
        /// <returns>true if class contains the fieldname</returns>
        public bool ContainsField(string fieldName)
        {
           
            // Matching is case-insensitive and ignores everything up to and including the first
            // underscore; for example "a_Name" is compared as "name".
            string fn = fieldName.ToLower();
            if (fn.Contains("_"))
            {
                int i = fn.IndexOf("_") + 1;
                fn  = fn.Substring(i, fn.Length - i);
            }
            // Unlike the other members, this does not check genInfo for null first.
            if (genInfo.ClassFields == null)
                return false;
            foreach (TeamServer.Classes.Factory.FieldInfo fi in genInfo.ClassFields)
                if (fn.CompareTo(fi.FieldName.ToLower()) == 0)
                    return true;  
            return false;

        }
		/// <summary>
		/// Returns items' full name.
		/// </summary>
		/// <returns>Full name of the item.</returns>
		public override string ToString()
		{
			if (genInfo == null)
				return "<Class info not initialized>";
			else
				return this.Name + "(" + this.ID + ")";
		}
	}
}
