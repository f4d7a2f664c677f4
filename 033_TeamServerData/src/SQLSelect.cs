using System;
using System.Collections;
using System.IO;

using TeamServer.Classes.Factory;

namespace TeamServer.Data
{
	public class SQLSelect : ISQLSelect
	{
		/* An object of this class stores a SELECT command as a set of parts.
		 * It supports adding table names, [outer|inner] joins, field names and WHERE conditions.
		 * Constructor accepts a SELECT command as a string or no arguments.
		 * 
		 * 
		 * Example:
		 * SQLSelect sel = new SQLSelect(sqlSelect);
		 * sel.AddLeftJoin("table1", "table2", "Table1.ID = Table2.ID");
		 * sel.AddInnerJoin("table3", "table4", "Table3.ID = Table4.ID");
		 * sel.AddCondition("(...)");
		 * string sqlSelect2 = sel.ToString();
		 * 
		 * NOTE: since tables names are stored as strings, they can be added as table aliases.
		 * For example: sel.AddTable("tsItems AS i, tsUsers AS u");
		 * 
		 * NOTE: the class only supports one outer join
		 * 
		 */

		// static member
		static ArrayList firstKeywordsArray = new ArrayList();
		/// <summary>
		/// The list is filled on first read; this is not locked, so two threads reading it at the
		/// same time could add the keywords twice.
		/// </summary>
		static ArrayList FirstKeywordsArray{
			get{
				if (firstKeywordsArray.Count == 0){
					firstKeywordsArray.Add("all");
					firstKeywordsArray.Add("top");
					firstKeywordsArray.Add("distinct");
				}
				return firstKeywordsArray;
			}
		}

		// internal members
		struct Join{
			public string table1;
			public string table2;
			public string condition;
		}
		string firstKeywords = "";
		ArrayList fields = new ArrayList();
		ArrayList tables = new ArrayList();
		ArrayList conditions = new ArrayList();
		ArrayList leftJoins = new ArrayList();
		ArrayList rightJoins = new ArrayList();

		// constructors
		public SQLSelect(){}
		
		public SQLSelect(string sqlSelect){
			AddSelect(sqlSelect);
		}

		/* Parses the SELECT string to extract the relevant components and add them
		 * to the collections of tables names, fields and conditions.
		 * 
		 * NOTE: this parsing is not very robust! Add string strings may break it.
		 * 
		 */
		public void AddSelect(string sqlSelect){
			// Everything is lowercased, so the keyword tests below only ever compare against
			// lowercase text, and rebuilt SQL is lowercase apart from the AND joiners.
			sqlSelect = NormalizeString(sqlSelect);
			
			// the string must start with "select"
			if (sqlSelect.StartsWith("select")){
				sqlSelect = sqlSelect.Substring("select".Length);
				sqlSelect = sqlSelect.Trim();
			}
			else{
				throw(new Exception("Incorrect SELECT syntax."));
			}
			
			// start parsing
			using (StringReader sr = new StringReader(sqlSelect)){
				// extract fields
				ParseFields(sr);

				// extract tables
				ParseTables(sr);

				// extract conditions
				ParseWhere(sr);
			}

			// check for incompatible joins
			if (leftJoins.Count + rightJoins.Count > 1){
				throw(new Exception("There can be only one OUTER JOIN per SELECT."));
			}

		}

		// helpers
		string NormalizeString(string sqlSelect)
		{
			// convert to lowercase
			sqlSelect = sqlSelect.Trim();
			sqlSelect = sqlSelect.ToLower();

			// replace all whitespace characters except spaces with spaces
			sqlSelect = sqlSelect.Replace('\n', ' ');
			sqlSelect = sqlSelect.Replace('\t', ' ');
			sqlSelect = sqlSelect.Replace('\r', ' ');

			return sqlSelect;
		}
		// parsing the select
		void ParseFields(StringReader sr)
		{
			char ch;
			string str = "";
			string field = "";
			while (sr.Peek() != -1){
				// With unbalanced brackets, Read returns -1 at the end of the input and
				// Convert.ToChar throws.
				ch = Convert.ToChar(sr.Read());

				// if a function within the select - deal with it
				if (ch == '('){
					str += "(";
					int brackets = 1;
					while (brackets != 0){
						ch = Convert.ToChar(sr.Read());
						if (ch == '('){
							brackets++;
						}
						if (ch == ')'){
							brackets--;
						}
						str += ch;
					}
				}
					
				// check if we encountered a keyword or next field name
				else if (ch == ' '){
					// we've encountered a keyword
					if (FirstKeywordsArray.Contains(str)){
						// TOP takes its count with it; for example "top 10" becomes the keywords "
						// top 10".
						if (str == "top"){
							while (sr.Peek() == ' ')
								sr.Read();
							str += " ";
							// This needs a space after the count; if the input ends there, the
							// loop never stops.
							while (sr.Peek() != ' '){
								str += Convert.ToChar(sr.Read());
							}
						}
						this.firstKeywords += " " + str;
						str = "";
					}
					else if (str == "from"){
						// that's the end of the field list
						field = field.Trim();
						if ("" == field) throw(new Exception("SQL syntax error."));
						fields.Add(field);
						break;
					}
					else{ // if we are dealing with the field name
						field += " " + str;
						str = "";
					}
				}
				// this is the end of a field name
				else if (ch == ','){
					field += " " + str;
					field = field.Trim();
					if ("" == field) throw(new Exception("SQL syntax error."));
					fields.Add(field);
					// reset vars
					field = str = "";
				}
				else{
					str += ch;
				}
			}
		}
		void ParseTables(StringReader sr)
		{
			char ch;
			string str = "";
			string token = "";
			while (sr.Peek() != -1){
				ch = Convert.ToChar(sr.Read());
				// if a function within the select - deal with it
				if (ch == '('){
					str = "(";
					int brackets = 1;
					while (brackets != 0){
						ch = Convert.ToChar(sr.Read());
						if (ch == '('){
							brackets++;
						}
						if (ch == ')'){
							brackets--;
						}
						str += ch;
					}
				}
				// check if we encountered a keyword or next table name
				else if (ch == ' '){
					if (str == "outer"){
						throw(new Exception("OUTER JOINs are not supported."));
					}
					else if (str == "left" || str == "right" || str == "inner"){
						// we've encountered a JOIN
						string JoinType = str;
						string table1 = token.Trim();
						string table2 = "";
						string condition = "";
						token = "";
						// if all's well, there must be a keyword OUTER next
						if (JoinType == "left" || JoinType == "right"){
							str = "";
							while (sr.Peek() == ' ')
								sr.Read();
							while(sr.Peek() != ' ')
								str += Convert.ToChar(sr.Read());
							if (str != "outer"){
								throw(new Exception("SQL syntax error: OUTER keyword is missing."));
							}
						}
						// then there must be a keyword JOIN
						str = "";
						while (sr.Peek() == ' ')
							sr.Read();
						while(sr.Peek() != ' ')
							str += Convert.ToChar(sr.Read());
						if (str != "join"){
							throw(new Exception("SQL syntax error."));
						}
						// then there must be the table name to join with,
						// possibly followed by an alias, and then "ON"
						str = "";
						// Reads up to three words before ON (the table, plus for example "as
						// alias"); a fourth word that is not ON fails.
						for (int i=0; i<4; i++){
							while (sr.Peek() == ' ')
								sr.Read();
							while(sr.Peek() != ' '){
								str += Convert.ToChar(sr.Read());
							}
							if (str != "on"){
								table2 += " " + str;
								str = "";
							}
							else{
								str = "";
								break;
							}
							if (i == 3){
								throw(new Exception("SQL syntax error: JOIN condition was not found."));
							}
						}
						table2 = table2.Trim();
						while (sr.Peek() == ' ')
							sr.Read();

						// The join condition runs to a comma, to WHERE, to the next join, or to the
						// end of the input; the whole condition is kept as text.
						while(sr.Peek() != -1){
							// the next join's keyword is left with its space for the table loop,
							// which takes this join's table as its left side
							if (sr.Peek() == ' ' && (str == "inner" || str == "left" || str == "right")){
								token = str;
								str = "";
								break;
							}
							char c = Convert.ToChar(sr.Read());
							if (c == ','){
								break;
							}
							else if (c == ' ')
							{
								if (str == "where")
								{
									token = "where";
									str = "";
									break;
								}
								else
								{
									condition = condition + " " + str;
									str = "";
								}
							}
							else
							{
								str = str + c;
							}
						}
						condition = condition + " " + str;
						// if join, we're done
						if (JoinType == "left"){
							this.AddLeftJoin(table1, table2, condition.Trim());
						}
						else if (JoinType == "right"){
							this.AddRightJoin(table1, table2, condition.Trim());
						}
						else if (JoinType == "inner"){
							this.AddTable(table1);
							this.tables.Add(table2);
							this.conditions.Add(condition.Trim());
						}

						condition = "";
						// When WHERE ends the join, the reader stands after it, so ParseWhere
						// reads only the conditions.
						if (token == "where" || sr.Peek() == -1){
							return;
						}
						str = token;
						if (token != "") token = table2;
						continue;
					} // if next token is not a table name:
					else if (str == "where"){
						// that's the next table term
						token = token.Trim();
						if ("" == token) throw(new Exception("SQL syntax error."));
						tables.Add(token);
						return;
					}
					else{ // if we are dealing with the table name
						token += " " + str;
						str = "";
					}
				}
				// this is the end of a table name
				else if (ch == ','){
					token += " " + str;
					token = token.Trim();
					if ("" == token) throw(new Exception("SQL syntax error."));
					tables.Add(token);
					// reset vars
					token = str = "";
				}
				else{
					str += ch;
				}
			}
			// A table list that is not followed by WHERE ends at the end of the input and is kept
			// here.
			token += " " + str;
			token = token.Trim();
			if (token != ""){
				tables.Add(token);
			}
		}
		void ParseWhere(StringReader sr)
		{
			// start extracting conditions
			string condition = "";
			// Everything after WHERE becomes one condition and is not split on AND.
			while (sr.Peek() != -1){
				condition += Convert.ToChar(sr.Read());
			}
			// add the first condition
			condition = condition.Trim();
			if ("" != condition){
				conditions.Add(condition);
			}
		}

		public void AddTable(string tableName)
		{
			// Trims and converts a string to lowercase, replaces all whitespaces with spaces.
			// Tables and fields case is irrelevant, that's why we can change it in the select.
			tableName  = NormalizeString(tableName);

			// Repeated table names are added only once, so inner joins that share a table do not
			// list it twice.
			foreach(string str in tables){
				// avoid duplicating table names.
				if (tableName == str)
					return; 
			}
			tables.Add(tableName);
		}

		public void AddField(string fieldName)
		{
			// Trims and converts a string to lowercase, replaces all whitespaces with spaces.
			fieldName  = NormalizeString(fieldName);
			fields.Add(fieldName);
		}

		public void AddInnerJoin(string tableName1, string tableName2, string joinCondition)
		{
			this.AddTable(tableName1);
			this.AddTable(tableName2);
			this.AddCondition(joinCondition);
		}

		public void AddLeftJoin(string tableName1, string tableName2, string joinCondition)
		{
			// Only one outer join fits the way ToString places joins in the FROM list.
			if (leftJoins.Count + rightJoins.Count > 0){
				throw(new Exception("Two OUTER JOINS are not supported"));
			}
			Join j;
			j.table1 = NormalizeString(tableName1);
			j.table2 = NormalizeString(tableName2);
			j.condition = NormalizeString(joinCondition);
			leftJoins.Add(j);
		}

		public void AddRightJoin(string tableName1, string tableName2, string joinCondition)
		{
			if (leftJoins.Count + rightJoins.Count > 0){
				throw(new Exception("Only one OUTER JOIN is supported!"));
			}
			Join j;
			j.table1 = NormalizeString(tableName1);
			j.table2 = NormalizeString(tableName2);
			j.condition = NormalizeString(joinCondition);
			rightJoins.Add(j);
		}
		
		public void AddCondition(string condition){
			AddCondition(condition, false);
		}
		public void InsertCondition(string condition){
			AddCondition(condition, true);
		}
		protected void AddCondition(string condition, bool insert)
		{
			// Trims and converts a string to lowercase, replaces all whitespaces with spaces
			condition = NormalizeString(condition);

			// Callers may pass the condition with or without its WHERE.
			if (condition.StartsWith("where "))
			{
				condition = condition.Substring("where ".Length);
			}

			if (!string.IsNullOrEmpty(condition))
			{
				if (insert)
				{
					// Inserted conditions come before all earlier ones in the WHERE clause.
					this.conditions.Insert(0, condition);
				}
				else
				{
					this.conditions.Add(condition);
				}
			}
		}

		bool IsWhiteSpaceChar(char c)
		{
			// regular space, tab, newline
			if (c == ' ' || c == '\n' || c == '\t' || c == '\r')
				return true;

			return false;
		}

		public bool TableExists(string tableName)
		{
			tableName  = NormalizeString(tableName);
			foreach(string table in this.tables){
				if (tableName == table){
					return true;
				}
			}
			return false;
		}

		// returns a complete SELECT statement
		public string ToString()
		{
			// Without fields or tables no valid SELECT exists, and an empty string is returned.
			if (fields.Count == 0 || tables.Count + leftJoins.Count + rightJoins.Count == 0) return "";

			// remove joined tables from the list of tables.
			foreach (Join j in leftJoins){
				if (this.tables.Contains(j.table1))
					tables.Remove(j.table1);
				if (this.tables.Contains(j.table2))
					tables.Remove(j.table2);
			}
			foreach (Join j in rightJoins){
				if (this.tables.Contains(j.table1))
					tables.Remove(j.table1);
				if (this.tables.Contains(j.table2))
					tables.Remove(j.table2);
			}

			// assemble all fields
			string sqlSelect = "select " + this.firstKeywords + " ";
			foreach (string str in fields){
				sqlSelect += str + ", ";
			}
			// Removes the final ", ", for example "select  a, b, " becomes "select  a, b".
			sqlSelect = sqlSelect.Remove(sqlSelect.Length - 2);
			sqlSelect += " from ";

			// assemble tables
			foreach (string str in tables){
				sqlSelect += str + ", ";
			}
			// assemble joins
			if (leftJoins.Count + rightJoins.Count > 0){
				foreach (Join j in leftJoins){
					sqlSelect += " " + j.table1 + " left outer join "
						+ j.table2 + " on " + j.condition + ", ";
				}
				foreach (Join j in rightJoins){
					sqlSelect += " " + j.table1 + " right outer join "
						+ j.table2 + " on " + j.condition + ", ";
				}
			}
			// remove last comma
			sqlSelect = sqlSelect.Remove(sqlSelect.Length - 2);
			// add conditions
			if (conditions.Count != 0)
			{
				sqlSelect += " where ";
				foreach (string str in conditions)
				{
					sqlSelect += " (" + str + ") AND ";
				}
				// remove last AND ; AND takes 5 characters, one of which is space
				sqlSelect = sqlSelect.Remove(sqlSelect.Length - 5);
			}

			return sqlSelect;
		}

	}

}
