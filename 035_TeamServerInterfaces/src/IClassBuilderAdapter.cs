/*
 * Read operations for class definitions and their fields. Fill and FillFields overloads select all
 * classes, one class, an array of class IDs or a field list. FillBuiltIn filters on the built-in
 * flag, and GetFieldID resolves a field name within a class.
 */
using System;
using System.Data;

namespace TeamServer.Interfaces
{
	#region Generic interface
	/// <summary>
	/// Class builder adapter interface.
	/// </summary>
	public interface IClassBuilderAdapter : IGenericAdapter
	{
		[TSGet]
		DataTable	Fill();
		[TSGet]
		DataTable	Fill(string fieldList);
		[TSGet]
		DataTable	Fill(int classID);
		[TSGet]
		DataTable	Fill(int[] classIDs);
		[TSGet]
		DataTable	FillBuiltIn(bool builtIn);
		[TSGet]
		DataTable	FillBuiltIn(bool builtIn, string fieldList);
		[TSGet]
		DataTable	FillBuiltIn(bool builtIn, DataTable classTable);
		[TSGet]
		DataTable	FillExtensions(int classID);
		[TSGet]
		DataTable	FillFields(int classID);
		[TSGet]
		DataTable	FillFields(int[] classIDs);
		[TSGet]
		DataTable	FillFields(int classID, DataTable table);
		[TSGet]
		DataTable	FillFields();
		[TSGet]
		DataTable	FillFields(DataSet dataSet);
		[TSGet]
		int			GetFieldID(int classID, string fieldName);
		[TSGet]
		DataTable	GetDataTypes();
		/// <summary>
		/// CheckExistance is the only member here marked TSServer rather than TSGet.
		/// </summary>
		[TSServer]
		bool		CheckExistance(System.Guid guid);
		[TSGet]
		DataTable	GetClass(System.Guid classGUID);
	}
	#endregion
}
