using System.Data;

namespace Bralerio.AppServices.DataAccess.IDAL.VMGold
{
    /// <summary>
    /// Data access for Get, Add, Edit, and Delete operation on a data-entry master.
    /// </summary>
    public interface IDEMasterDAL
    {
        /// <summary>
        /// The key data of every record of the master.
        /// </summary>
        /// <param name="sortColumn">sort expression, such as "Name" or "Name DESC"</param>
        /// <returns>DataTable</returns>
        DataTable GetMasterKeyData(string sortColumn);

        /// <summary>
        /// A record of the master, or a new row when primaryKeyValue is null.
        /// </summary>
        /// <param name="primaryKeyValue">PK value</param>
        /// <returns>DataRow, null when no record has that key</returns>
        DataRow GetMasterRow(object primaryKeyValue);

        /// <summary>
        /// Adds a new (detached) row, else updates the record.
        /// </summary>
        /// <param name="masterRow">masterRow</param>
        /// <returns>Boolean</returns>
        bool SaveMaster(DataRow masterRow);

        /// <summary>
        /// Deletes a record.
        /// </summary>
        /// <param name="primaryKeyValue">PK value</param>
        /// <returns>Boolean</returns>
        bool DeleteMaster(object primaryKeyValue);
    }
}
