/*
 * A plain mutable value type holding a module's ID, version, flags and body as a DataSet.
 */
using System;
using System.Data;
namespace TeamServer.Interfaces
{
	public struct AddInsModule
	{
		public int ModuleId;
		public int Version;
		public string Name;
		public int AddTo;
		public bool isUpdate;
		public bool isMandatory;
		public DataSet ModuleBody;
		public bool Type;
		public string LicenzingINFO;
	}
}
