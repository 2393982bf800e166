using System.Data;

namespace Bralerio.AppServices.DataAccess.IDAL.VMGold.DEMasterExtended
{
    /// <summary>
    /// Data access for a data-entry master whose rows are validated before they are saved.
    /// </summary>
    public interface IDEMasterDALExtended : IDEMasterDAL
    {
        /// <summary>
        /// Validates a row before it is saved.
        /// </summary>
        /// <param name="masterRow">masterRow</param>
        /// <returns>true when the master's own rule refuses the row</returns>
        bool ValidateMaster(DataRow masterRow);
    }
}
