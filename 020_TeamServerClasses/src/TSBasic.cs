using System;
using System.Data;
using System.Diagnostics;
using TeamServer.Interfaces;

namespace TeamServer.Classes
{
	/// <summary>
	/// Summary description for TSBasic.
	/// </summary>
	public static class TSBasic
	{
        #region MERGE DATA
        /// <summary>
        /// Merges two DataTable objects. The tables should have the same schema.
        /// </summary>
        /// <param name="dataSet">The destination DataSet.</param>
        /// <param name="table">The source DataTable to merge with the destination.</param>
        public static void MergeDataSet(DataSet dataSet, DataTable table)
        {
            // The source table takes the destination's namespace, prefix and locale, or Merge
            // would treat it as a separate table.
            table.Namespace = dataSet.Namespace;
            table.Prefix = dataSet.Prefix;
            table.Locale = dataSet.Locale;
            // Constraints stay off afterwards, because nothing here turns them back on.
            dataSet.EnforceConstraints = false;
            dataSet.Merge(table);
        }

        /// <summary>
        /// Merges two DataSet objects. All the tables in DataSet object will be merged using
        /// the DataSet.Merge method. The schema does not need to be the same, since the DataSet.Merge
        /// will add extra columns to the destination if needed.
        /// </summary>
        /// <param name="dataSet">The destination DataSet.</param>
        /// <param name="ds">The source DataSet to merge with the destination.</param>
        public static void MergeDataSet(DataSet dataSet, DataSet ds)
        {
            ds.Namespace = dataSet.Namespace;
            ds.Prefix = dataSet.Prefix;
            ds.Locale = dataSet.Locale;
			// Merge errors for each table are traced and skipped, so the tables that merge cleanly
			// still go in.
			ds.DataSetName = dataSet.DataSetName;

			foreach (DataTable t in ds.Tables)
			{
				try
				{
					dataSet.Merge(t);
				}
				catch(Exception ex)
				{
					Trace.WriteLine(ex.Message);
				}
			}
        }
        /// <summary>
        /// Merges the schema of two DataSet objects. Tables that do not exist in the destination DataSet
        /// will be copied from the source DataSet. Relation that do not exist in the desintation DataSet
        /// will be copied from the source DataSet.
        /// </summary>
        /// <param name="dataSet">The destination DataSet.</param>
        /// <param name="ds">The source DataSet to merge with the destination.</param>
        public static void MergeDataSetSchema(DataSet dataSet, DataSet ds)
        {
            // Read in columns of one DataSet from another
            foreach (System.Data.DataTable table in ds.Tables)
            {
                // Add new table to the DataSet
                if (!dataSet.Tables.Contains(table.TableName))
                {
                    // Copy brings the rows as well as the schema.
                    dataSet.Tables.Add(table.Copy());
                }
            }

            //Catch and ignore all errors.  There is an error condition for companies,
            //but it does not break anything.

			// Read relations of one DataSet from another
			foreach (System.Data.DataRelation rel in ds.Relations)
			{
				// Relations are matched by name only; a relation with the same name but different
				// columns is left as it is.
				if (!dataSet.Relations.Contains(rel.RelationName))
				{
					try
					{
						// Add new relation to the DataSet

						System.Data.DataTable childTable = dataSet.Tables[rel.ChildTable.TableName];
						System.Data.DataTable parentTable = dataSet.Tables[rel.ParentTable.TableName];

						DataColumn[] childColumns = new DataColumn[rel.ChildColumns.Length];
						DataColumn[] parentColumns = new DataColumn[rel.ParentColumns.Length];

						int i = 0;
						foreach (DataColumn col in rel.ChildColumns)
						{
							childColumns[i++] = childTable.Columns[col.ColumnName];
						}

						i = 0;
						foreach (DataColumn col in rel.ParentColumns)
						{
							parentColumns[i++] = parentTable.Columns[col.ColumnName];
						}

						// A missing table or column makes this throw, and that relation is then
						// skipped.
						dataSet.Relations.Add(rel.RelationName, parentColumns, childColumns);
					}
					catch (Exception e)
					{
						Trace.WriteLine(e.Message);
					}
				}
			}
		}
		#endregion
		/// <summary>
		/// Applies IDs of items as it was returned by the server to all IDs in the using DataTable.
		/// This method ignores new items and operates only with updated or deleted items.
		/// </summary>
		/// <param name="table">A DataTable where updates must be applied to.</param>
		/// <param name="id">A modified IDs returned from the TeamServer.</param>
        public static void ApplyIdentifiers(DataTable table, Identifiers id)
        {
            DataRow[] selection;
            DataColumn idColumn;
            // Revision is looked for first, then RevisionFrom; if neither column exists, revisions
            // are not written back.
            bool revisionColumnExists = true;
            string revisionColumnName = "Revision";

            if (table.Columns.Contains(revisionColumnName) == false)
            {
                revisionColumnName = "RevisionFrom";
                if (table.Columns.Contains(revisionColumnName) == false)
                {
                    revisionColumnExists = false;
                }
            }

            // Only the first primary-key column is used; a table with no primary key throws here.
            idColumn = table.PrimaryKey[0];

            if (id.IDs != null)
            {
                // For each changed identifier we will try to find updates from server
                // in our table.
                foreach (IDPair changedID in id.IDs)
                {
                    // The filter is built as text with no quoting, so it only works for numeric ID
                    // columns.
                    selection = table.Select(idColumn.ColumnName + " = " + changedID.OldID);

                    // Some rows were found
                    if (selection != null)
                    {
                        foreach (DataRow row in selection)
                        {
                            // Record new ID
                            row[idColumn] = changedID.NewID;
                            // Write back new revision if it was defined on the server
							if (changedID.NewRev > 0)
							{
                                if (revisionColumnExists)
                                {
                                    row[revisionColumnName] = changedID.NewRev;
                                }
							}
							// AcceptChanges marks the row as unchanged, so it is not sent again on
							// the next submit.
							row.AcceptChanges();
                        }
                    }
                }
            }
        }

        public static void ApplyIdentifiers(DataSet dataSet, Identifiers[] ids)
        {
			// null means the server returned nothing to apply.
			if (ids == null)
				return;

            DataTable table;

            foreach (Identifiers id in ids)
            {
                // Identifiers for tables that are not in the local DataSet are ignored.
                table = dataSet.Tables[id.TableName];
                if (table != null)
                {
                    ApplyIdentifiers(table, id);
                }
            }
        }
		/// <summary>
		/// Applies IDs of items as it was returned by the server to all IDs in the using DataTable.
		/// This method ignores new items and operates only with updated or deleted items.
		/// </summary>
		/// <param name="table">A DataTable where updates must be applied to.</param>
		/// <param name="resultTable">A modified IDs returned from the TeamServer.</param>
        public static void ApplyIdentifiers(DataTable table, DataTable resultTable)
        {
            DataRow[] selection;
            DataColumn idColumn;

			// A result table without an ID column cannot be matched, so it is skipped.
			if (resultTable.Columns.Contains("ID") == false)
			{
				return;
			}

            idColumn = table.PrimaryKey[0];

			// For each changed identifier we will try to find updates from server
			// in our table.
			foreach (DataRow resultRow in resultTable.Rows)
			{
				// Rows are matched by the server's ID column against the local primary key; the
				// filter is unquoted text, so the key must be numeric.
				selection = table.Select(idColumn.ColumnName + " = " + resultRow["ID"]);

				// Some rows were found
				if (selection != null)
				{
					foreach (DataRow row in selection)
					{
						// Write back returned values
						foreach (DataColumn column in resultTable.Columns)
						{
							// Every non-null result column whose name is also a local column is
							// copied over, which can include the key itself. These rows are not
							// accepted, unlike in the overload above.
							if (resultRow[column] != DBNull.Value &&
								table.Columns.Contains(column.ColumnName) == true)
							{
								row[column.ColumnName] = resultRow[column.ColumnName];
							}
						}
					}
				}
			}
        }

		public static void ApplyIdentifiers(DataSet dataSet, DataSet resultDataSet)
		{
			DataTable table;

			foreach (DataTable resultTable in resultDataSet.Tables)
			{
				table = dataSet.Tables[resultTable.TableName];
				if (table != null)
				{
					ApplyIdentifiers(table, resultTable);
				}
			}
		}
	}
}
