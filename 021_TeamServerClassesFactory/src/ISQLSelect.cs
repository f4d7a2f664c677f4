namespace TeamServer.Classes.Factory
{
	/// <summary>
	/// Builds a SQL select statement piece by piece; ToString gives the finished statement text.
	/// </summary>
	public interface ISQLSelect
	{
		void AddSelect(string sqlSelect);

		/// <summary>
		/// Adds a condition to the select (e.g. "a = 5")
		/// </summary>
		/// <param name="condition"></param>
		void AddCondition(string condition);

		void AddField(string fieldName);
		/// <summary>
		/// Both table names are passed so an implementation can connect the two tables in the from
		/// clause using the join condition.
		/// </summary>
		void AddInnerJoin(string tableName1, string tableName2, string joinCondition);
		void AddLeftJoin(string tableName1, string tableName2, string joinCondition);
		void AddRightJoin(string tableName1, string tableName2, string joinCondition);

		/// <summary>
		/// Adds a table TO THE FROM CLAUSE
		/// </summary>
		/// <param name="tableName"></param>
		void AddTable(string tableName);

		/// <summary>
		/// Is this tableName already inserted into the SQlSelect?
		/// </summary>
		/// <param name="tableName"></param>
		/// <returns></returns>
		bool TableExists(string tableName);

		string ToString();
	}
}
