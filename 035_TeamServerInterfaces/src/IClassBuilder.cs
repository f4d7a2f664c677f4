/*
 * Builder for a class definition. Its ID, GUID, name, description, revision flag and super class
 * are properties, and SuperClassName has only a getter. Fields are added, removed, read as
 * DataRows or saved from a DataSet.
 */
namespace TeamServer.Interfaces
{
	#region Generic interface
	/// <summary>
	/// Builder interface.
	/// </summary>
	public interface IClassBuilder
	{
		int							ClassID { get; set; }
		System.Guid					ClassGUID { get; set; }
		string						ClassName { get; set; }
		bool						AllowRevision { get; set; }
		string						Description { get; set; }
		int							SuperClassID { get; set; }
		string						SuperClassName { get; }
		void						Remove(int classID);
		void						Update(System.Data.DataSet ds);
		int							AddField(int classID, string name, int type, int length, bool allowNull, string defaultValue, string description);
		/// <summary>
		/// Same as the overload above, but without a length argument.
		/// </summary>
		int							AddField(int classID, string name, int type, bool allowNull, string defaultValue, string description);
		void						RemoveField(int classID, int fieldID);
		void						RemoveField(int classID, string fieldName);
		void						UpdateFields(System.Data.DataSet fields);
		System.Data.DataRow[]		GetFields(int classID);
		System.Data.DataRow			GetField(int classID, int fieldID);
	}
	#endregion
}
