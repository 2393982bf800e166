using System;
using System.Data;

using Bralerio.Shared.DataAccess;

namespace Bralerio.AppServices.DataAccess.DAL.VMGold.MI
{
    /// <summary>
    /// Data access for the ULIP fund master: a fund is saved only in the month it is launched.
    /// </summary>
    public class ULIPFundDAL : DEMasterDAL
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dataLib">The Datalib, null for the default database</param>
        /// <param name="tableName">the master table</param>
        /// <param name="keyColumn">its primary key column</param>
        /// <param name="keyDataColumns">the columns of its key data, comma separated</param>
        public ULIPFundDAL(DataLib dataLib, string tableName, string keyColumn, string keyDataColumns)
            : base(dataLib, tableName, keyColumn, keyDataColumns)
        {
        }

        /// <summary>
        /// Throws when a required column is empty or blank.
        /// </summary>
        /// <param name="masterRow">ulipFundRow</param>
        /// <returns>true (month difference) when LaunchDate is not in the current month</returns>
        public override bool ValidateMaster(DataRow masterRow)
        {
            // The base check runs first, so a blank required column is reported by name before
            // LaunchDate is read.
            base.ValidateMaster(masterRow);
            DateTime launchDate = Convert.ToDateTime(masterRow["LaunchDate"]);
            // Year and month are both compared: with today in March 2026, a March 2025 launch
            // returns true and is refused.
            return launchDate.Year != DateTime.Today.Year || launchDate.Month != DateTime.Today.Month;
        }
    }
}
