/*
 * Client adapter that implements ILicenseAdapter by name-based dispatch. Each interface method
 * passes the ILicenseAdapter type, its own name and its arguments to the inherited Invoke. The
 * overridden InvokeMethod hands the call to base.InvokeServer with this stub's classID.
 * LoadAdapter returns a RemoteLicensingAdapter whatever classID is asked for.
 */
using System;
using System.Reflection;
using System.Data;

using TeamServer.ClientAdapters;
using TeamServer.Interfaces;

namespace TeamServer.Licensing
{
	public class LicenseAdapterStub: BaseAdapterStub, ILicenseAdapter
	{
		private Type _type;

		public LicenseAdapterStub():base(-1)
		{
			// Found by name among this class's interfaces, and passed as the type argument to
			// every Invoke call below.
			_type = this.GetType().GetInterface("ILicenseAdapter");
		}

		protected override IGenericAdapter LoadAdapter(int classID)
		{
            return (IGenericAdapter)new RemoteLicensingAdapter();
		}

		protected override object InvokeMethod(Type type, MemberInfo method, object[] parameters)
		{
			return base.InvokeServer(type, method, parameters, classID, false, false);
		}

		#region ILicenseAdapter Members

		public DataSet GetAccAppLicense(string appGuid)
		{
			return (DataSet)Invoke( _type, "GetAccAppLicense", new object[]{appGuid} );
		}

		public DataSet GetAccAppLicense(Guid appGuid)
		{
			return (DataSet)Invoke( _type, "GetAccAppLicense", new object[]{appGuid} );
		}

		public DataSet GetAccLicense()
		{
			return (DataSet)Invoke( _type, "GetAccLicense", new object[]{} );
		}

		public DataSet UpdateLicense(DataSet dataSet)
		{
			return (DataSet)Invoke( _type, "UpdateLicense", new object[] {dataSet} );
		}

		#endregion
	}
}
