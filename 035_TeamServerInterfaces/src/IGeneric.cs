using System.Data;

namespace TeamServer.Interfaces
{
	/// <summary>
	/// Generic adapter interface.
	/// </summary>
	public interface IGenericAdapter
	{
		/// <summary>
		/// Base contract for all adapters: get, create, delete and update of one item by ID.
		/// </summary>
		int ClassID { get; }
		[TSGet]
		DataTable	GetItem(int itemID);
		[TSSubmit]
		DataSet		CreateItem(DataSet ds);
		[TSSubmit]
		void		Delete(int itemID);
		[TSSubmit]
		DataSet		Update(DataSet ds);
		/// <summary>
		/// Adapters hold resources that the caller releases here.
		/// </summary>
		void		Dispose();
	}

	/// <summary>
	/// Generic class interface.
	/// </summary>
	public interface IGenericClass
	{
		int							ParentID { get; set; }
		int							ItemID { get; }
		string						ItemName { get; set; }

		DataSet						DataSet { get; set; }
		DataTable					DataTable { get; }
		DataRow						CurrentRow { get; }
		//data operations

		//used for ds updating
		void						ApplyIdentifiers(DataSet resDS);

		int							ClassID { get; set; }
		string						TableName { get; set; }

		//basic methosds
		int			Create(int ClassID, int ParentID, string Name);
		
		void				Delete(int ItemID);
		void				Delete();

		DataSet Read(int ItemID);
		/// <summary>
		/// Read with a revision returns that stored revision of the item.
		/// </summary>
		DataSet Read(int ItemID, int Revision);

		/// <summary>
		/// Takes a diffgram of changes and returns the resulting dataset.
		/// </summary>
		DataSet				Update(DataSet diffgram);
		
		//Link part
		void				Move(int NewParent);
		void				Publish(int ItemID, bool publish, int User);

		/// <summary>
		/// Returns a new class instance for the copy placed under the new parent.
		/// </summary>
		IGenericClass		Copy(int NewParent, string NewName);

		//Delete DataSet in current class without saving
		void				New();
	}
}
