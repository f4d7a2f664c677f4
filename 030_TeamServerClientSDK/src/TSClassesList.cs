/*
 * Holds class descriptions looked up by name. The indexer and IndexOf scan linearly and stop at
 * the first Name that compares equal, returning null or -1 when none does.
 */
using System;
using TeamServer.Interfaces;
using TeamServer.Client.DataSynchronization;
using DS = System.Data;

namespace TeamServer.Client.SDK
{
	public class TSClassesList : TSBaseList<TSClassInfo, TSClassInfo>
	{
		#region Constructors
		public TSClassesList() :base(null){}
		#endregion

		#region Indexers
        public virtual TSClassInfo this[string name]
        {
		    get
            {
				foreach(TSClassInfo ci in List)
                    if (ci.Name.CompareTo(name) == 0)
                        return ci;
                return null;
			}
        }
		#endregion

		#region Public Methods
		public int IndexOf(string name)
		{
			for(int i = 0; i < List.Count; i++)
				if ( ((TSClassInfo)List[i]).Name.CompareTo(name) == 0)				
					return i;
			
			return -1;
		}

		public int IndexOf(TSClassInfo classInfo)
		{
			return IndexOf(classInfo.Name);			
		}
		#endregion

		/// <summary>
		/// There is no duplicate check, so a second entry with the same name is stored but never
		/// found by name lookups.
		/// </summary>
		internal TSClassInfo Add(TSClassInfo classInfo)
		{
			List.Add((object)classInfo);
			return classInfo;
		}

		internal void Remove(TSClassInfo classInfo)
		{
			// The lookup goes by name, so this removes the first entry with that name, which may
			// be a different instance.
			int i = IndexOf(classInfo);
			if(i >= 0 && i < List.Count)
				RemoveAt(i);
		}

		internal void RemoveAt(int index)//throws ArgumentOutOfRangeException
		{
			List.RemoveAt(index);
		}
	}
}
