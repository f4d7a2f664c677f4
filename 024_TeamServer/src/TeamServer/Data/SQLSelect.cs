using System;
using System.IO;
using System.Collections;
using System.Text;

namespace TeamServer.Data 
{
	/// <summary>
	/// This class helps you to abstract from vendor-specific syntax 
	/// of SQL SELECT command and to supress some not-really-standard SQL features 
	/// (for example, like MS Jet's parameter syntax)  
	/// </summary>
	public class SQLSelect : TeamServer.Classes.Factory.ISQLSelect
	{
		public SQLSelect() 
		{
			
		}


		public SQLSelect(string sqlSelect)
		{
			AddSelect(sqlSelect);
		}


		/// <summary>
		/// Filled lazily on first access and shared by every instance.
		/// </summary>
		private static ArrayList firstKeywordsArray = new ArrayList();
		private static ArrayList FirstKeywordsArray 
		{
			get 
			{
				if (firstKeywordsArray.Count == 0) 
				{
					firstKeywordsArray.Add("ALL");
					firstKeywordsArray.Add("TOP");
					firstKeywordsArray.Add("DISTINCT");
				}
				return firstKeywordsArray;
			}
		}

		/// <summary>
		/// Parses SELECT statement and saves it to member attributes
		/// </summary>
		/// <param name="sqlSelect">SQL SELECT statement to be parsed</param>
		public void AddSelect(string sqlSelect)
		{
			// Upper-cases the statement outside quoted literals, which keep their case in ToString.
			sqlSelect = NormalizeString(sqlSelect);

			//get rid of SELECT
			if (sqlSelect.ToUpper().StartsWith("SELECT")) 
			{
				// Checks only the prefix, so an input like SELECTX passes this test. A null input
				// throws from NormalizeString before this point.
				sqlSelect = sqlSelect.Substring("SELECT".Length);
				sqlSelect = sqlSelect.Trim();
			}
			else 
			{
				throw new Exception("Incorrect SELECT syntax.");
			}

			//parse fields, tables and where conditions
			using (StringReader sr = new StringReader(sqlSelect)) 
			{
				// All three parsers share one reader and each stops exactly where the next clause
				// starts, so the calls must keep this order.
				ParseFields(sr);
				ParseTables(sr);
				ParseWhere(sr);
			}
			if (leftJoins.Count + rightJoins.Count > 1) 
			{
				throw new Exception("There can be only one OUTER JOIN per SELECT.");
			}
		}

		/// <summary>
		/// Each keyword is added with a leading space, e.g. " DISTINCT" or " TOP 10".
		/// </summary>
		private string firstKeywords = "";		// [ALL|TOP [n]|DISTINCT] is here
			
		ArrayList fields = new ArrayList();		// comma separated fields after the SELECT statement
		ArrayList tables = new ArrayList();		// comma separated tables after the FROM statement 
		ArrayList conditions = new ArrayList();	// comma separated conditions after WHERE clasuse

		ArrayList leftJoins = new ArrayList();  //ArrayList of Join structs. If empty, no left outer joins are used
		ArrayList rightJoins = new ArrayList(); //ArrayList of Join structs. If empty, no right outer joins are used

		/// <summary>
		/// Helper method. Cuts a copy of a string and returns this string in upper case,
		/// without extra spaces, tabs, new line symbols and so on.
		/// </summary>
		/// <param name="sqlSelect">Original SQL SELECT statement</param>
		/// <returns>Normalized SQL SELECT</returns>
		private string NormalizeString(string sqlSelect)
		{
			//remove leading and ending spaces
			sqlSelect = sqlSelect.Trim();

			//get rid of lower case chars 
			sqlSelect = UpperOutsideQuotes(sqlSelect);

			//get rid of all another whitespace chars
			sqlSelect = sqlSelect.Replace('\n', ' ');
			// Only newline, tab and carriage return become spaces. Runs of spaces are kept and
			// later produce empty words.
			sqlSelect = sqlSelect.Replace('\t', ' ');
			sqlSelect = sqlSelect.Replace('\r', ' ');
			return sqlSelect;
		}

		private string UpperOutsideQuotes(string s)
		{
			StringBuilder sb = new StringBuilder(s.Length);
			bool inQuotes = false;
			foreach (char ch in s)
			{
				if (ch == '\'') inQuotes = !inQuotes;
				sb.Append(inQuotes ? ch : char.ToUpper(ch));
			}
			return sb.ToString();
		}

		/// <summary>
		/// Parses all fields after the SELECT statement
		/// </summary>
		/// <param name="sr">string to be parsed</param>
		private void ParseFields(StringReader sr)
		{
			char c;                    //a symbol which is being processed now
			string word = "";          //to accumulate processed symbols of a current word
			string field = "";         //to accumulate processed symbols of a field
			while (sr.Peek()!=-1) 
			{
				// Splits on spaces and commas that are outside parentheses. A parenthesised group
				// is read whole into the current word, commas included.
				c = Convert.ToChar(sr.Read());

				//handling field that contains commas inside of it
				//such as NVL(mf.Priority, NVL(pf.Priority, NVL(cf.Priority, 0)))
				if (c == '(') 
				{
					word += "(";
					int brackets = 1;
					while (brackets != 0) 
					{
						// Unbalanced parentheses make Read return -1, and converting that to char
						// throws.
						c = Convert.ToChar(sr.Read());
						if (c == '(') brackets ++;
						if (c == ')') brackets --;
						word += c;
					}
				}
				else if (c == ' ') 
				{
					word = word.ToUpper();
					if (FirstKeywordsArray.Contains(word)) 
					{
						if (word == "TOP") 
						{
							while (sr.Peek() == ' ') 
							{
								sr.Read();
							}                            
							word += " ";
							// Reads the TOP count up to the next space. If the input ends here,
							// Peek keeps returning -1 and this loop never ends.
							while (sr.Peek() != ' ') 
							{
								word += Convert.ToChar(sr.Read());
							}
						}
						firstKeywords = firstKeywords + " " + word;
						word = "";
					}
					else 
					{
						// FROM must be followed by a space to be seen as a keyword. If the input
						// ends with no FROM, the last field is dropped and no table is parsed.
						if (word == "FROM") 
						{
							field = field.Trim();
							if (field == "") 
							{
								throw new Exception("SQL syntax error.");
							}
							fields.Add(field);
							return;
						}
						field = field + " " + word;
						word = "";
					}
				}
				else if (c == ',') 
				{
					field = field + " " + word;
					field = field.Trim();
					if (field == "") 
					{
						throw new Exception("SQL syntax error.");
					}
					fields.Add(field);
					field = word = "";
				}
				else 
				{
					word += c;
				}
			}
		}

		/// <summary>
		/// Parses all tables after the FROM statement
		/// </summary>
		/// <param name="sr">string to be parsed</param>
		private void ParseTables(StringReader sr)
		{
			char c;					//symbol which is being processed now
			string word = "";       //to accumulate processed symbols of a current word
			string table = "";		//to accumulate processed symbols of a current table

			while (sr.Peek()!=-1) 
			{
				c=Convert.ToChar(sr.Read());

				//handling special charcase like FROM (SELECT * FROM Table) alias 
				if (c=='(') 
				{
					word = "(";
					int brackets = 1;
					while (brackets != 0) 
					{
						c = Convert.ToChar(sr.Read());
						if (c == '(') brackets ++;
						if (c == ')') brackets --;
						word += c;
					}
				}
				else if (c == ' ') 
				{
					word = word.ToUpper();

					// A standalone OUTER is rejected. In a LEFT or RIGHT join, OUTER is read by
					// the inner loop below.
					if (word == "OUTER") 
					{
						throw new Exception("OUTER JOINs are not supported.");
					}

					// The table collected so far becomes the left side of the join, so a join must
					// directly follow one table, e.g. "A LEFT OUTER JOIN B ON ...", or another join,
					// whose right-hand table it then takes.
					if (word == "LEFT" || word=="RIGHT" || word=="INNER") 
					{
						//we need to  parse a JOIN
						string joinType = word;                  //  [type] JOIN
						string table1 = table.Trim();            //   table  type JOIN
						string table2 = "";						 //  type JOIN table
						string joinCondition = "";				 //  ON joinCondition
						                                         //   StopWord will be outside
						table = "";

						if (word=="LEFT" || word=="RIGHT") 
						{
							word = "";
							while (sr.Peek() == ' ') 
							{
								sr.Read();
							}
							while (sr.Peek() != ' ') 
							{
								word += Convert.ToChar(sr.Read());
							}
							if (word != "OUTER") 
							{
								throw new Exception("SQL syntax error: OUTER keyword is missing.");
							}
						}
						word = "";
						while (sr.Peek() == ' ') 
						{
							sr.Read();
						}
						while (sr.Peek() != ' ') 
						{
							word += Convert.ToChar(sr.Read());
						}
						if (word != "JOIN") 
						{
							throw new Exception("SQL syntax error.");
						}
						word = "";
						// Allows at most three words for the right-hand table, e.g. "T2 AS X",
						// before ON is found.
						for (int tries = 0; tries<4; tries++) 
						{
							while (sr.Peek() == ' ') 
							{
								sr.Read();
							}
							// This loop also stops only at a space. If the input ends before ON,
							// Peek returns -1 and the loop never ends.
							while (sr.Peek() != ' ') 
							{
								word += Convert.ToChar(sr.Read());
							}
							if (word != "ON") 
							{
								table2 = table2 + " " + word;
								word = "";
							}
							else 
							{
								word = "";
								break;
							}
							if (tries==3) 
							{
								throw new Exception("SQL syntax error: JOIN condition was not found.");
							}
						}
						table2 = table2.Trim();
						while (sr.Peek() == ' ') 
						{
							sr.Read();
						}

						// The condition runs until a comma, WHERE, the next join or the end of input,
						// so a comma inside the join condition cuts it short.
						while (sr.Peek()!=-1) 
						{
							// The next join's keyword is left with its space for the table loop.
							if (sr.Peek()==' ' && (word=="INNER" || word=="LEFT" || word=="RIGHT")) 
							{
								table = word;
								word = "";
								break;
							}
							char cc = Convert.ToChar(sr.Read());
							if (cc==',') break;
							if (cc==' ') 
							{
								if (word=="WHERE") 
								{
									table = "WHERE";
									word = "";
									break;
								}
								joinCondition = joinCondition + " " + word;
								word = "";
							}
							else 
							{
								word += cc;
							}
						}
						joinCondition = joinCondition + " " + word;
						
						if (joinType == "LEFT") AddLeftJoin(table1, table2, joinCondition.Trim());
						else if (joinType == "RIGHT") AddRightJoin(table1, table2, joinCondition.Trim());
						else if (joinType == "INNER") 
						{
							// An INNER JOIN is stored as two comma-listed tables plus a WHERE
							// condition, which is how it works across databases.
							AddTable(table1);
							tables.Add(table2);
							conditions.Add(joinCondition.Trim());
						}

						joinCondition = "";

						// If the join condition stopped at a comma, parsing goes on with the next
						// table.
						if (table == "WHERE" || sr.Peek()==-1) 
						{
							//we have to end with where parsing now
							return;
						}
						else 
						{
							word = table;
							if (table != "") table = table2;
							continue;
						}
					}
					
					// A plain WHERE ends the table list. The rest of the text is left on the
					// reader for ParseWhere.
					if(word=="WHERE") 
					{
						table=table.Trim();
						if (table=="") 
						{
							throw new Exception("SQL syntax error.");
						}
						tables.Add(table);
						return;
					}
					
					table = table + " " + word;
					word = "";
				}
				else if (c == ',') 
				{
					table = table + " " + word;
					table = table.Trim();
					if (table == "") 
					{
						throw new Exception("SQL syntax error.");
					}
					tables.Add(table);
					table = word = "";
				}
				else 
				{
					word += c;
				}
			}
			// Handles a FROM clause that reaches the end of input with no WHERE.
			table = table + " " + word;
			table = table.Trim();
			if (table != "") tables.Add(table);
		}


		/// <summary>
		/// Parses all conditions after the WHERE clause
		/// </summary>
		/// <param name="sr">string to be parsed</param>
		private void ParseWhere(StringReader sr)
		{
			string condition = "";
			while (sr.Peek()!=-1) 
			{
				condition += Convert.ToChar(sr.Read());
			}
			condition=condition.Trim();
			// The whole WHERE text is kept as one condition. Later conditions are combined with it
			// by AND.
			if (condition != "") conditions.Add(condition);
		}



		/// <summary>
		/// Adds a table to comma separated table list
		/// </summary>
		/// <param name="tableName">Table name</param>
		public void AddTable(string tableName)
		{
			tableName = NormalizeString(tableName);
			
			// Duplicates are skipped only when they match exactly after normalization. AddField
			// does no such check.
			foreach (string item in tables) 
			{
				if (item == tableName) 
				{
					return; //already exists
				}
			}
			tables.Add(tableName); //was not found
		}



		/// <summary>
		/// Adds a field to comma separated field list
		/// </summary>
		/// <param name="fieldName">Field name</param>
		public void AddField(string fieldName)
		{
			fieldName = NormalizeString(fieldName);
			fields.Add(fieldName);
		}



		/// <summary>
		/// Adds INNER JOIN 
		/// </summary>
		/// <param name="tableName1">Table name #1</param>
		/// <param name="tableName2">Table name #2</param>
		/// <param name="joinCondition">INNER JOIN condition</param>
		public void AddInnerJoin(string tableName1, string tableName2, string joinCondition) 
		{
			AddTable(tableName1);
			AddTable(tableName2);
			AddCondition(joinCondition);
		}



		/// <summary>
		/// Adds OUTER JOIN (better to use LEFT JOIN syntax because of syntax differences).
		/// Tables are listed in a FROM clause and joined with the OUTER JOIN condition.
		/// </summary>
		/// <param name="tableName1">Table name #1</param>
		/// <param name="tableName2">Table name #2</param>
		/// <param name="joinCondition">OUTER JOIN condition</param>
		public void AddLeftJoin(string tableName1, string tableName2, string joinCondition) 
		{
			// Only one outer join of either kind is allowed per statement.
			if ( (leftJoins.Count + rightJoins.Count) > 0) 
			{
				throw new Exception("Two OUTER JOINS are not supported");
			}
			Join join;
			join.table1 = NormalizeString(tableName1);
			join.table2 = NormalizeString(tableName2);
			join.condition = NormalizeString(joinCondition);
			leftJoins.Add(join);

		}



				/// <summary>
		/// Adds RIGHT OUTER JOIN (better to use LEFT JOIN syntax because of syntax differences).
		/// Tables are listed in a FROM clause and joined with the RIGHT JOIN condition.
		/// </summary>
		/// <param name="tableName1">Table name #1</param>
		/// <param name="tableName2">Table name #2</param>
		/// <param name="joinCondition">OUTER JOIN condition</param>
		public void AddRightJoin(string tableName1, string tableName2, string joinCondition) 
		{
			if ( (leftJoins.Count + rightJoins.Count) > 0) 
			{
				throw new Exception("Only one OUTER JOIN is supported!");
			}
			Join join;
			join.table1 = NormalizeString(tableName1);
			join.table2 = NormalizeString(tableName2);
			join.condition = NormalizeString(joinCondition);
			rightJoins.Add(join);
		}



		/// <summary>
		/// Adds a search condition to condition array
		/// </summary>
		/// <param name="condition">Search condition to be added</param>
		public void AddCondition(string condition) 
		{
			AddCondition(condition, false);			
		}



		/// <summary>
		/// Inserts condition into the first position of conditions array.
		/// </summary>
		/// <param name="condition">Search condition to be added</param>
		public void InsertCondition(string condition) 
		{
			AddCondition(condition, true);
		}



		/// <summary>
		/// Helper method
		/// </summary>
		/// <param name="condition">Search condition to be added</param>
		/// <param name="insert">True to put the condition at the first position</param>
		protected void AddCondition(string condition, bool insert) 
		{
			condition = NormalizeString(condition);
			// This check runs after NormalizeString, so "where x" and "WHERE x" are both stripped.
			if (condition.ToUpper().StartsWith("WHERE ")) 
			{
				condition = condition.Substring("WHERE ".Length);
			}
			
			if (!string.IsNullOrEmpty(condition)) 
			{
				if (insert) 
				{
					conditions.Insert(0, condition);
				}
				else 
				{
					conditions.Add(condition);
				}
			}
		}

		private bool IsWhiteSpaceChar(char c) 
		{
			if (c == ' ' || c == '\n' || c == '\t' || c == '\r') 
			{
				return true;
			}
			else 
			{
				return false;
			}
		}

		/// <summary>
		/// Checks if a table is already in a comma separated list of FROM clause.
		/// </summary>
		/// <param name="tableName">Table name</param>
		/// <returns>True if table is already in a comma separated list,</returns>
		///          otherwise False
		public bool TableExists(string tableName) 
		{
			tableName = NormalizeString(tableName);
			foreach (string item in tables) 
			{
				if (item == tableName) 
				{
					return true; //found
				}
			}
			return false;
		}

		/// <summary>
		/// Builds SELECT statement
		/// </summary>
		/// <returns>Ready-to-use SQL SELECT statement</returns>
		public string ToString()
		{
			//check if SELECT is correct
			if (fields.Count == 0 || (tables.Count + leftJoins.Count + rightJoins.Count == 0) ) 
			{
				return "";
			}

			//remove non-right tables
			foreach (Join join in leftJoins) 
			{
				// Removes the join's tables from the plain list so they are not listed twice. This
				// changes tables, so calling it again after adding the same tables gives a
				// different result.
				if (tables.Contains(join.table1)) 
				{
					tables.Remove(join.table1);
				}
				if (tables.Contains(join.table2)) 
				{
					tables.Remove(join.table2);
				}
			}
			foreach (Join join in rightJoins) 
			{
				if (tables.Contains(join.table1)) 
				{
					tables.Remove(join.table1);
				}
				if (tables.Contains(join.table2)) 
				{
					tables.Remove(join.table2);
				}
			}

			//construct select
			StringBuilder query = new StringBuilder("SELECT ");
			query.Append(firstKeywords); query.Append(" ");
			foreach (string fieldName in fields) 
			{
				query.Append(fieldName);
				query.Append(", ");
			}
			// Trims the last ", ". At least one field is guaranteed by the check above.
			query.Length = query.Length - 2;
			query.Append(" FROM ");
			foreach (string tableName in tables) 
			{
				query.Append(tableName);
				query.Append(", ");
			}

			if (leftJoins.Count + rightJoins.Count > 0) 
			{
				foreach (Join join in leftJoins) 
				{
					query.Append(" ");
					query.Append(join.table1);
					query.Append(" LEFT OUTER JOIN ");
					query.Append(join.table2);
					query.Append(" ON ");
					query.Append(join.condition);
					query.Append(", ");
				}
				foreach (Join join in rightJoins) 
				{
					query.Append(" ");
					query.Append(join.table1);
					query.Append(" RIGHT OUTER JOIN ");
					query.Append(join.table2);
					query.Append(" ON ");
					query.Append(join.condition);
					query.Append(", ");
				}
			}
		
			// Removes the last ", " written by either the table list or the join list. This relies
			// on at least one of them being non-empty.
			query.Length = query.Length - 2;

			//WHERE conditions
			if (conditions.Count != 0) 
			{
				query.Append(" WHERE ");
				foreach (string condition in conditions) 
				{
					query.Append(" (");
					query.Append(condition);
					query.Append(") AND ");
				}
				// Removes the trailing " AND " (5 characters).
				query.Length = query.Length - 5;
			}
			return query.ToString();
		}


		private struct Join 
		{
			public string table1;
			public string table2;
			public string condition;
		}


	}
}
