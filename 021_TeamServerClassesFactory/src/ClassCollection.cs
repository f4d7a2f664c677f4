using System;
using System.Collections;
using System.Collections.Generic;
using TeamServer.Classes;
using TeamServer.Interfaces;

namespace TeamServer.Classes.Factory
{
	/// <summary>
	/// Keeps classes in list order and mirrors them in two lookup dictionaries; only classes with
	/// ClassID &gt; 0 or a non-empty ClassGUID get an entry in the matching dictionary.
	/// </summary>
	public class ClassCollection : CollectionBase
	{
		private Dictionary<int, ClassInfo> classesByClassID;
		private Dictionary<Guid, ClassInfo> classesByClassGUID;
		
		public Dictionary<int, ClassInfo> ClassesByClassID
		{
			get { return classesByClassID; }
		}

		public Dictionary<Guid, ClassInfo> ClassesByClassGUID
		{
			get { return classesByClassGUID; }
		}

		public ClassCollection()
		{
			classesByClassID = new Dictionary<int, ClassInfo>();
			classesByClassGUID = new Dictionary<Guid, ClassInfo>();
		}

		/// <summary>
		/// deep clone
		/// </summary>
		/// <returns></returns>
		public ClassCollection DeepClone()
		{
			ClassCollection clonedCollection = new ClassCollection();

			ClassInfo clonedClass;
			foreach(ClassInfo curClass in this)
			{
				// Each clone is added through Add, which already fills both dictionaries, so the
				// following two assignments write the same entries again.
				clonedClass = curClass.Clone();
				clonedCollection.Add(clonedClass);
				if(clonedClass.ClassID > 0)
				{
					clonedCollection.classesByClassID[clonedClass.ClassID] = clonedClass;
				}
				if(clonedClass.ClassGUID != Guid.Empty)
				{
					clonedCollection.classesByClassGUID[clonedClass.ClassGUID] = clonedClass;
				}
			}
			
			return clonedCollection;
		}

		/// <summary>
		/// shallow clone
		/// </summary>
		/// <returns></returns>
		public ClassCollection Clone()
		{
			ClassCollection clonedCollection = new ClassCollection();
			// GetAll returns null for an empty collection and AddRange ignores null, so cloning an
			// empty collection gives an empty one.
			clonedCollection.AddRange(GetAll());
			return clonedCollection;
		}

		public ClassInfo this[int index]
		{
			get
			{
				return (ClassInfo) List[index];
			}
			set
			{
				// The list slot is replaced and the dictionaries are moved from the old class to the new one.
				ClassInfo oldClass = (ClassInfo) List[index];
				List[index] = value;
				ClassInfo mapped;
				if(oldClass != null && classesByClassID.TryGetValue(oldClass.ClassID, out mapped) && ReferenceEquals(mapped, oldClass))
				{
					classesByClassID.Remove(oldClass.ClassID);
				}
				if(oldClass != null && classesByClassGUID.TryGetValue(oldClass.ClassGUID, out mapped) && ReferenceEquals(mapped, oldClass))
				{
					classesByClassGUID.Remove(oldClass.ClassGUID);
				}
				if(value.ClassID > 0)
				{
					classesByClassID[value.ClassID] = value;
				}
				if(value.ClassGUID != Guid.Empty)
				{
					classesByClassGUID[value.ClassGUID] = value;
				}
			}
		}

		public ClassInfo this[Guid classGuid]
		{
			get
			{
				ClassInfo result = null;
				classesByClassGUID.TryGetValue(classGuid, out result);
				return result;
			}
		}

		/// <summary>
		/// The passed class will be removed
		/// </summary>
		/// <param name="classInfo"></param>
		public void Remove(ClassInfo classInfo)
		{
            if (classInfo != null)
			{
				// If the class is not in the list, IndexOf gives -1 and RemoveAt throws before
				// either dictionary is touched.
				RemoveAt(List.IndexOf(classInfo));

				// Keys are removed by value, so if another class was later added with the same ID
				// or GUID, that newer entry is removed instead.
				classesByClassID.Remove(classInfo.ClassID);
				classesByClassGUID.Remove(classInfo.ClassGUID);
			}
		}

        public void Remove(int classID)
		{
			Remove(GetClassInfo(classID));
		}

		public void Remove(Guid classGuid)
		{
			Remove(this[classGuid]);
		}

		public ClassInfo GetClassInfo(int classID)
		{
            if (classID <= 0)
			{
				return null;
			}
            ClassInfo result = null;
            classesByClassID.TryGetValue(classID, out result);
            return result;
		}

		/// <summary>
		/// Returns the index of a class with this classID or -1
		/// </summary>
        /// <param name="classID"></param>
		/// <returns></returns>
        public int IndexOf(int classID)
		{
            if (classID <= 0)
			{
				return -1;
			}

			int countClasses = Count;
			ClassInfo curClass;
			for(int i = 0; i < countClasses; i++)
			{
				curClass = this[i];
                if (curClass.ClassID == classID)
				{
					return i;
				}
			}

			return -1;
		}

		/// <summary>
		/// Adds a class
		/// </summary>
		/// <param name="classInfo"></param>
		/// <returns>Index the element has been added</returns>
		public int Add(ClassInfo classInfo)
		{
			// A later class with the same ID or GUID overwrites the earlier dictionary entry,
			// while both stay in the list.
			if(classInfo.ClassID > 0)
			{
				classesByClassID[classInfo.ClassID] = classInfo;
			}
			if (classInfo.ClassGUID != Guid.Empty)
			{
				classesByClassGUID[classInfo.ClassGUID] = classInfo;
			}

			// Goes through InnerList so the base class's OnInsert and OnInsertComplete hooks are
			// not called.
			return InnerList.Add(classInfo);
		}

		/// <summary>
		/// Adds the classes to the collection
		/// </summary>
		/// <param name="classInfos"></param>
		public void AddRange(ClassInfo[] classInfos)
		{
			if(classInfos == null)
			{
				return;
			}
			
			// The array is added to the list first; a null element then throws in the index loops,
			// and the classes before it and all list entries remain.
			InnerList.AddRange(classInfos);
			
			AddRangeToClassesByID(classInfos);
			AddRangeToClassesByGUID(classInfos);
		}

		private void AddRangeToClassesByID(ClassInfo[] classInfos)
		{
			foreach(ClassInfo curClass in classInfos)
			{
				if(curClass.ClassID > 0)
				{
					classesByClassID[curClass.ClassID] = curClass;
				}
			}
		}

		private void AddRangeToClassesByGUID(ClassInfo[] classInfos)
		{
			foreach(ClassInfo curClass in classInfos)
			{
				if(curClass.ClassGUID != Guid.Empty)
				{
					classesByClassGUID[curClass.ClassGUID] = curClass;
				}
			}
		}

		/// <summary>
		/// inserts a new class to the collection
		/// </summary>
		/// <param name="classInfo"></param>
		/// <param name="index"></param>
		public void Insert(ClassInfo classInfo, int index)
		{
			InnerList.Insert(index, classInfo);
			if(classInfo.ClassID > 0)
			{
				classesByClassID[classInfo.ClassID] = classInfo;
			}
			if (classInfo.ClassGUID != Guid.Empty)
			{
				classesByClassGUID[classInfo.ClassGUID] = classInfo;
			}

		}

		/// <summary>
		/// Inserts classes into the collection
		/// </summary>
		/// <param name="classInfos"></param>
		/// <param name="index"></param>
		public void InsertRange(ClassInfo[] classInfos, int index)
		{
			// Index values above Count throw here before any dictionary entry is written.
			InnerList.InsertRange(index, classInfos);

			AddRangeToClassesByID(classInfos);
			AddRangeToClassesByGUID(classInfos);
		}

		/// <summary>
		/// Does an element with this ClassInfo value exist?
		/// </summary>
		/// <param name="classInfo"></param>
		/// <returns>true when exists</returns>
		public bool Contains(ClassInfo classInfo)
		{
			return InnerList.Contains(classInfo);
		}

		/// <summary>
		/// Does an element with this class guid exist?
		/// </summary>
		/// <param name="classGuid"></param>
		/// <returns></returns>
		public bool Contains(Guid classGuid)
		{
			return (this[classGuid] != null);
		}

		/// <summary>
		/// Returns the ClassID or 0 if not available
		/// </summary>
		/// <param name="classGuid"></param>
		/// <returns></returns>
		public int GetClassID(Guid classGuid)
		{
			ClassInfo classInfo = this[classGuid];
			if (classInfo == null)
			{
				return 0;
			}
			return classInfo.ClassID;
		}

		/// <summary>
		/// Returns an array of all contained classes
		/// </summary>
		/// <returns></returns>
		public ClassInfo[] GetAll()
		{
			int classesCount = InnerList.Count;
			if(classesCount == 0)
			{
				// Returns null rather than an empty array when the collection is empty.
				return null;
			}
			ClassInfo[] result = new ClassInfo[classesCount];
			InnerList.CopyTo(result);
			return result;
		}

		public void DeepDispose()
		{
		}
	}
}
