/*
 * Wraps the class factory's datasource metadata in TSClassInfo objects for SDK callers. The public
 * indexers and List pass each ClassInfo through DropRestricted, so restricted entries come back as
 * null or are left out of the list. The internal Get and GetByID overloads skip that filter and
 * return whatever the factory finds. No state is held, and every call reads ClassFactory afresh.
 */
using System;

using TeamServer.Classes;
using TeamServer.Configuration;
using TeamServer.Client.Core;
using TeamServer.Classes.Factory;
using TeamServer.Interfaces;

namespace TeamServer.Client.SDK
{
///<summary>Provides access to information about server datasources</summary>
	public class TSClasses
	{
		/// <summary>
		/// Only code in this assembly can create instances.
		/// </summary>
		internal TSClasses(){}

		/// <summary>Returns information about the specified datasource</summary>
		public TSClassInfo this[int index]
		{
			get
			{
				ClassInfo cinfo = DropRestricted(TeamServer.Classes.Factory.ClassFactory.GetClassInfo(index));
				if(cinfo != null)
				{
					return new TSClassInfo(cinfo);
				}
				return null;
			}
		}

		/// <summary>Returns information about the specified datasource</summary>
		public TSClassInfo this[Guid guid]
		{
			get
			{
				ClassInfo cinfo = DropRestricted(TeamServer.Classes.Factory.ClassFactory.GetClassInfo(guid));
				if(cinfo != null)
				{
					return new TSClassInfo(cinfo);
				}
				return null;
			}
		}

		/// <summary>Returns information about the datasource with the specified system name</summary>
		public TSClassInfo this[Class clss]
		{
			get
			{
				// The enum value is cast to int and passed to the same int overload the index
				// indexer uses.
				ClassInfo cinfo = DropRestricted(TeamServer.Classes.Factory.ClassFactory.GetClassInfo((int)clss));
				if(cinfo != null)
				{
					return new TSClassInfo(cinfo);
				}
				return null;
			}
		}


		/// <summary>
		/// Unlike the public indexers, these internal lookups skip DropRestricted, so private,
		/// non-item and Event classes are still returned.
		/// </summary>
		internal TSClassInfo Get(int index)
		{
			ClassInfo cinfo = TeamServer.Classes.Factory.ClassFactory.GetClassInfo(index);
			if(cinfo != null)
			{
				return new TSClassInfo(cinfo);
			}
			return null;
		}

		internal TSClassInfo Get(Guid guid)
		{
			ClassInfo cinfo = TeamServer.Classes.Factory.ClassFactory.GetClassInfo(guid);
			if(cinfo != null)
			{
				return new TSClassInfo(cinfo);
			}
			return null;
		}

		internal TSClassInfo Get(Class clss)
		{
			ClassInfo cinfo = TeamServer.Classes.Factory.ClassFactory.GetClassInfo((int)clss);
			if(cinfo != null)
			{
				return new TSClassInfo(cinfo);
			}
			return null;
		}

		/// <summary>
		/// Performs the same lookup as Get(int).
		/// </summary>
		internal TSClassInfo GetByID(int id)
		{
			ClassInfo cinfo = TeamServer.Classes.Factory.ClassFactory.GetClassInfo(id);
			if(cinfo != null)
			{
				return new TSClassInfo(cinfo);
			}
			return null;
		}

		/// <summary>
		/// Returns null for a missing entry, ClassID -1, the Event class, private classes and
		/// non-item classes. Any other entry is returned unchanged.
		/// </summary>
		ClassInfo DropRestricted(ClassInfo cinfo)
		{
			if(cinfo == null)
			{
				return null;
			}
			if(cinfo.ClassID == -1)
			{
				return null;
			}
			if(cinfo.ClassID == (int)Class.Event)
			{
				return null;
			}
			if(cinfo.IsPrivate)
			{
				return null;
			}
			if(!cinfo.IsItemClass)
			{
				return null;
			}
			return cinfo;
		}

		/// <summary>Returns list of datasources</summary>
		/// <returns>Returns <code>TSClassesList</code> instance with list of datasources</returns>
		public TSClassesList List()
		{
			ClassCollection classes = TeamServer.Classes.Factory.ClassFactory.RegisteredClasses;
			TSClassesList list = new TSClassesList();
			// Only entries that pass DropRestricted are wrapped, and an empty registry gives an
			// empty list.
			foreach(ClassInfo ci in classes)
			{
				if(DropRestricted(ci) != null)
				{
					list.Add(new TSClassInfo(ci));
				}
			}
			return list;
		}
	}
}
