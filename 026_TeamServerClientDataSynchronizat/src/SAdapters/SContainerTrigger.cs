using System;
using System.Data;
using System.Data.Common;
using TeamServer.Classes.Factory;
using TeamServer.Client.DataSynchronization.SAdapters;
using TeamServer.Data;
using TeamServer.Interfaces;

namespace TeamServer.Client.DataSynchronization.SAdapters 
{
	internal class SContainerTrigger: SBaseTriggers
	{
		public SContainerTrigger (  DBConnection Conn , int classID , string TableName ): base ( Conn , classID , TableName ) 
		{		
		}

		public override void BeforeDelete(DataSet ds)
		{
			

		}

		/// <summary>
		/// Reads every direct child of the container and deletes each through SItemAdapter.DoDelete
		/// with its own class ID, so one path handles any item type. A container with no children
		/// deletes nothing.
		/// </summary>
		public override void BeforeDelete(int ItemID)
		{
			// Coger el contenedor, recorrerlo y borrar todos y cada uno d ellos elemntos contenidos. Así no me preocupa que borrado lanzar de cada tipo que hubiera dentro.

			int componentID;
			int classID;
			DataTable dt = new DataTable();
			string strSQL_SC = "SELECT I.ItemID, I.ClassID FROM tsItems  I  "
				+ " WHERE I.ParentID = ?";
			DBCommand cmdSC = conn.CreateDBCommand(strSQL_SC);
			cmdSC.AddParameter("ParentID", ItemID);

			DbDataAdapter adapterSC = conn.CreateDataAdapter();
			adapterSC.SelectCommand = cmdSC.Command;

			// All child rows are loaded into the table before any delete runs, so the deletes
			// never touch a reader that is still open.
			DataAdapterHelper.FillDataTable(dt, adapterSC, conn);

			foreach(DataRow row in dt.Rows)
			{
				componentID = Convert.ToInt32(row["ItemID"]);
				classID = Convert.ToInt32(row["ClassID"]);
				ClassInfo classInfo = ClassFactory.GetClassInfo(classID);
				SItemAdapter itemAdapter = new SItemAdapter(conn);
				// llamar a borrar el elemento
				itemAdapter.DoDelete(componentID,classID);	
			}			
			dt.Clear();
			dt.Dispose();
			cmdSC.Dispose();
			adapterSC.Dispose();
		}

		/// <summary>
		/// Only defers to the base behaviour; containers add nothing on insert.
		/// </summary>
		public override void OnInsert(DataRow row)
		{
			base.OnInsert(row);
			return;	
		}
	}
}
