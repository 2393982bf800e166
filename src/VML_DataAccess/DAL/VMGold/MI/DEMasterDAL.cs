using System;
using System.Data;

using Bralerio.Shared.DataAccess;
using Bralerio.AppServices.DataAccess.IDAL.VMGold.DEMasterExtended;

namespace Bralerio.AppServices.DataAccess.DAL.VMGold.MI
{
    /// <summary>
    /// Data access for Get, Add, Edit, and Delete operation on a data-entry master table.
    /// </summary>
    public class DEMasterDAL : IDEMasterDALExtended
    {
        /// <summary>
        /// Null is replaced by the default DataLib in the constructor.
        /// </summary>
        private DataLib dataLibrary = null;

        private string tableName = null;

        private string keyColumn = null;

        private string keyDataColumns = null;

        /// <summary>
        /// Filled on first use and kept, so schema changes made later are not seen by this
        /// instance.
        /// </summary>
        private DataTable tableColumns = null;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dataLib">The Datalib, null for the default database</param>
        /// <param name="tableName">the master table</param>
        /// <param name="keyColumn">its primary key column</param>
        /// <param name="keyDataColumns">the columns of its key data, comma separated</param>
        public DEMasterDAL(DataLib dataLib, string tableName, string keyColumn, string keyDataColumns)
        {
            this.dataLibrary = dataLib ?? new DataLib();
            this.tableName = tableName;
            this.keyColumn = keyColumn;
            this.keyDataColumns = keyDataColumns;
        }

        /// <summary>
        /// The key data of every record, sorted by the sort expression.
        /// </summary>
        /// <param name="sortColumn">sort Column, such as "Name" or "Name DESC"</param>
        /// <returns>DataTable</returns>
        public DataTable GetMasterKeyData(string sortColumn)
        {
            // The table and column names are placed into the SQL text as written; only values go
            // as parameters.
            DataTable keyData = ReadMaster("SELECT " + keyDataColumns + " FROM " + tableName);
            // The sort is done in memory by the DataView. A column not in the key data throws
            // here, when Sort is set.
            keyData.DefaultView.Sort = sortColumn;
            // ToTable gives the rows in view order; keyData itself would keep the order SQLite
            // returned.
            return keyData.DefaultView.ToTable();
        }

        /// <summary>
        /// A record, or a new detached row when primaryKeyValue is null.
        /// </summary>
        /// <param name="primaryKeyValue">PK value</param>
        /// <returns>DataRow, null when no record has that key</returns>
        public DataRow GetMasterRow(object primaryKeyValue)
        {
            if (primaryKeyValue == null)
            {
                // WHERE 0 returns no rows but the full schema, with ReadMaster's DATE and NUMERIC
                // types. NewRow is detached, which SaveMaster takes as an insert.
                return ReadMaster("SELECT * FROM " + tableName + " WHERE 0").NewRow();
            }

            DataTable master = ReadMaster("SELECT * FROM " + tableName + " WHERE " + keyColumn + " = @p0", primaryKeyValue);
            // Only the first row is used.
            return master.Rows.Count == 0 ? null : master.Rows[0];
        }

        /// <summary>
        /// Throws when a column that the schema makes NOT NULL is empty or blank.
        /// </summary>
        /// <param name="masterRow">masterRow</param>
        /// <returns>false: the row may be saved</returns>
        public virtual bool ValidateMaster(DataRow masterRow)
        {
            foreach (DataRow column in GetTableColumns().Select("notnull = 1"))
            {
                string columnName = (string)column["name"];
                // Convert.ToString gives "" for DBNull, so DBNull, "" and blanks fail alike.
                if (string.IsNullOrWhiteSpace(Convert.ToString(masterRow[columnName])))
                {
                    throw new Exception.Exception(columnName + " is required in " + tableName + ".");
                }
            }

            // Base rules never refuse by returning true; a failure throws instead.
            return false;
        }

        /// <summary>
        /// Inserts a detached (new) row, else updates the record by the key it was read with.
        /// </summary>
        /// <param name="masterRow">masterRow</param>
        /// <returns>true when one row was written</returns>
        public bool SaveMaster(DataRow masterRow)
        {
            DataRowCollection columns = GetTableColumns().Rows;
            string[] columnNames = new string[columns.Count];
            string[] parameterNames = new string[columns.Count];
            string[] assignments = new string[columns.Count];
            object[] values = new object[columns.Count];
            // Every table column is written, in schema order. values[i] becomes @pi because
            // DataLib names parameters by position.
            for (int i = 0; i < columns.Count; i++)
            {
                columnNames[i] = (string)columns[i]["name"];
                parameterNames[i] = "@p" + i;
                assignments[i] = columnNames[i] + " = " + parameterNames[i];
                values[i] = masterRow[columnNames[i]];
            }

            string commandText;
            if (masterRow.RowState == DataRowState.Detached)
            {
                commandText = "INSERT INTO " + tableName + " (" + string.Join(", ", columnNames) + ") VALUES (" + string.Join(", ", parameterNames) + ")";
            }
            else
            {
                // The key parameter comes after all SET parameters: with 3 columns, SET uses
                // @p0..@p2 and the key is @p3.
                commandText = "UPDATE " + tableName + " SET " + string.Join(", ", assignments) + " WHERE " + keyColumn + " = @p" + columns.Count;
                Array.Resize(ref values, columns.Count + 1);
                // The original key locates the record that was read, so an edited key column
                // renames that record. Current is used when the row has no original version.
                values[columns.Count] = masterRow[keyColumn, masterRow.HasVersion(DataRowVersion.Original) ? DataRowVersion.Original : DataRowVersion.Current];
            }

            // Saved only when exactly one row changed; 0 when no record had the key.
            bool saved = dataLibrary.ExecuteNonQuery(commandText, values) == 1;
            // A new row stays detached, so saving it again inserts again.
            if (saved && masterRow.RowState != DataRowState.Detached)
            {
                // The saved values become the original version, so a later save finds the record
                // under the key just written.
                masterRow.AcceptChanges();
            }

            return saved;
        }

        /// <summary>
        /// Deletes a record.
        /// </summary>
        /// <param name="primaryKeyValue">PK value</param>
        /// <returns>true when a row was deleted</returns>
        public bool DeleteMaster(object primaryKeyValue)
        {
            // False when no record had the key.
            return dataLibrary.ExecuteNonQuery("DELETE FROM " + tableName + " WHERE " + keyColumn + " = @p0", primaryKeyValue) > 0;
        }

        /// <summary>
        /// The name, declared type and NOT NULL flag of each column of the table, read once.
        /// </summary>
        private DataTable GetTableColumns()
        {
            if (tableColumns == null)
            {
                tableColumns = dataLibrary.ExecuteDataTable("SELECT name, type, \"notnull\" FROM pragma_table_info(@p0)", tableName);
            }

            return tableColumns;
        }

        /// <summary>
        /// Runs a query on the table, giving its DATE columns as DateTime and its NUMERIC columns as decimal.
        /// </summary>
        private DataTable ReadMaster(string commandText, params object[] parameterValues)
        {
            DataTable read = dataLibrary.ExecuteDataTable(commandText, parameterValues);
            // Clone copies the schema without rows. A column's DataType cannot change once it
            // holds data, so types are set before Load.
            DataTable master = read.Clone();
            foreach (DataRow column in GetTableColumns().Rows)
            {
                DataColumn masterColumn = master.Columns[(string)column["name"]];
                string columnType = (string)column["type"];
                // masterColumn is null for table columns the query did not select, such as in
                // key-data queries.
                if (masterColumn != null && (columnType == "DATE" || columnType == "NUMERIC"))
                {
                    masterColumn.DataType = columnType == "DATE" ? typeof(DateTime) : typeof(decimal);
                }
            }

            master.Load(read.CreateDataReader());
            return master;
        }
    }
}
