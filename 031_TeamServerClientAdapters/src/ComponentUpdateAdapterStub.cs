using System;
using System.Data;
using System.Reflection;
using TeamServer.Configuration;
using TeamServer.Interfaces;
using TeamServer.RemoteDataAdapters;

namespace TeamServer.ClientAdapters
{
	public class ComponentUpdateAdapterStub : GenericContainerAdapterStub, IComponentsAdapter
	{
        /// <summary>
        /// Interface type used to resolve method names. It is separate from the base class's own
        /// private _type, so inherited container methods still resolve against
        /// IGenericContainerAdapter.
        /// </summary>
        private Type _type;
        
        public ComponentUpdateAdapterStub():base ((int)Class.Updatecomponent)
        {
            _type = this.GetType().GetInterface("IComponentsAdapter");
        }

        /// <summary>
        /// Ignores classID and always hands back a new remote components adapter.
        /// </summary>
        protected override IGenericAdapter LoadAdapter(int classID)
        {
            return new RemoteComponentsAdapter();
        }

        #region IComponentsAdapter Members

        public System.Data.DataTable GetNewUpdates(System.Guid appGuid, int lastUpdateID, int lastUpdateRevision)
        {
            return (DataTable)Invoke(_type, "GetNewUpdates", appGuid, lastUpdateID, lastUpdateRevision);
        }

        public System.Data.DataTable GetClientApplications()
        {
            return (DataTable)Invoke(_type, "GetClientApplications", new object[]{});
        }

        public System.Data.DataTable GetClientAppUpdates(int appID)
        {
            return (DataTable)Invoke(_type, "GetClientAppUpdates", appID);
        }

        public int CreateClientApplication(string name, System.Guid guid)
        {
            return (int)Invoke(_type, "CreateClientApplication", name, guid);
        }

        public int CreateClientApplication(string name, System.Guid guid, System.Guid folderGuid)
        {
            return (int)Invoke(_type, "CreateClientApplication", name,guid,folderGuid);
        }

        public int CreateClientApplication(string name, Guid guid, string description, int trialDuration)
        {
            return (int) Invoke(_type, "CreateClientApplication", name, guid, description, trialDuration);
        }

        public int CreateClientApplication(string name, Guid guid, Guid folderGuid, string description, int trialDuration)
        {
            return (int)Invoke(_type, "CreateClientApplication", name, guid, folderGuid, description, trialDuration);
        }
        #endregion

        /// <summary>
        /// The last argument is passed as false here, whereas FileAdapterStub.UploadFile fills that
        /// slot from ClassFactory.UseLocalData.
        /// </summary>
        protected override object InvokeMethod(Type type, MemberInfo method, object[] parameters)
        {
            return InvokeServer(type, method, parameters, 18/*UpdateComponentsClassID*/, method.IsDefined(typeof(TSSubmitAttribute), true), false);
        }
	}
}
