/*
 * Exposes IClassBuilderAdapter through a stub. Each public method passes the interface type, the
 * method name and its arguments to the inherited Invoke, then casts the result to the declared
 * return type. The overridden InvokeMethod picks the route from the ServerSide field. On the
 * server side it calls InvokeServer. On the client side it calls InvokeLocal only when
 * ClassFactory.UseLocalData is set, and otherwise yields null. Both routes pass along whether the
 * method carries TSSubmitAttribute, inherited ones included.
 */
using System;
using System.Data;
using System.Reflection;
using TeamServer.Classes.Factory;
using TeamServer.Configuration;
using TeamServer.Interfaces;

namespace TeamServer.ClientAdapters
{
	public class ClassBuilderAdapterStub : GenericAdapterStub, IClassBuilderAdapter
	{
		/// <summary>
		/// The IClassBuilderAdapter interface, found by name on the runtime type and used as the
		/// target type of every forwarded call.
		/// </summary>
		private Type _type;
		/// <summary>
		/// Public and writable, so the route can be changed after construction; the parameterless
		/// constructor leaves it true.
		/// </summary>
		public bool ServerSide = true;

		public ClassBuilderAdapterStub () : base(15)
		{
			_type = GetType().GetInterface("IClassBuilderAdapter");
		}
		public ClassBuilderAdapterStub (bool isServer) : base(15)
		{
			ServerSide = isServer;
			_type = GetType().GetInterface("IClassBuilderAdapter");
		}
		protected override object InvokeMethod(System.Type type, System.Reflection.MemberInfo method, object[] parameters)
		{
			if (ServerSide)
			{
				return InvokeServer(type, method, parameters, classID, method.IsDefined(typeof(TSSubmitAttribute), true),false);
			}else{
				// On the client side without local data, no call is made at all and the result is
				// null.
				if (ClassFactory.UseLocalData)
					return InvokeLocal(type, method, parameters, classID, method.IsDefined(typeof(TSSubmitAttribute),true));
				else
					return null;
			}
		}
		/// <summary>
		/// A no-op override: the ds and res arguments are ignored.
		/// </summary>
		public override void ApplyIdentifiers(object ds, object res)
		{
			return;
		}
		#region IClassBuilderAdapter Members

		public DataTable Fill()
		{
			return (DataTable) Invoke(_type, "Fill");
		}

		public DataTable Fill(string fieldList)
		{
			
			return (DataTable) Invoke(_type, "Fill", fieldList);
		}

		public DataTable Fill(int classID)
		{
			return (DataTable) Invoke(_type, "Fill", classID);
		}

		/// <summary>
		/// An int[] is not an object[], so the array reaches Invoke as one argument rather than
		/// being spread into several.
		/// </summary>
		public DataTable Fill(int[] classIDs)
		{
			
			return (DataTable) Invoke(_type, "Fill", classIDs);
		}

		public DataTable FillBuiltIn(bool builtIn)
		{
			return (DataTable) Invoke(_type, "FillBuiltIn", builtIn);
		}

		public DataTable FillBuiltIn(bool builtIn, string fieldList)
		{
			return (DataTable) Invoke(_type, "FillBuiltIn", builtIn, fieldList);
		}

		public DataTable FillBuiltIn(bool builtIn, DataTable classTable)
		{
			return (DataTable) Invoke(_type, "FillBuiltIn", builtIn, classTable);
		}

		public DataTable FillExtensions(int classID)
		{
			return (DataTable) Invoke(_type, "FillExtensions", classID);
		}

		public DataTable FillFields(int classID)
		{
			return (DataTable)Invoke(_type, "FillFields", classID);
		}

		public DataTable FillFields(int[] classIDs)
		{
			return (DataTable)Invoke(_type, "FillFields", classIDs);
		}

		public DataTable FillFields(int classID, DataTable table)
		{
			return (DataTable) Invoke(_type, "FillFields", classID, table);
		}

		public DataTable FillFields()
		{
			return (DataTable) Invoke(_type, "FillFields");
		}

		public DataTable FillFields(DataSet dataSet)
		{
			return (DataTable) Invoke(_type, "FillFields", dataSet);
		}
		
		#endregion
		#region IClassBuilderAdapter Members


		/// <summary>
		/// The (int) unboxing cast throws if Invoke returns null, for example on the client side
		/// without local data.
		/// </summary>
		public int GetFieldID(int classID, string fieldName)
		{
			return (int) Invoke(_type, "GetFieldID", classID, fieldName);
		}

		#endregion
		#region IClassBuilderAdapter Members

		public DataTable GetDataTypes()
		{
			return (DataTable) Invoke(_type, "GetDataTypes");
		}

		public bool CheckExistance(Guid guid)
		{
			
			// Convert.ToBoolean turns a null result into false instead of throwing.
			return System.Convert.ToBoolean(Invoke(_type, "CheckExistance", guid));
		}

		public DataTable GetClass(Guid guid)
		{
			
			return (DataTable) Invoke(_type, "GetClass", guid);
		}
		#endregion
	}
}
