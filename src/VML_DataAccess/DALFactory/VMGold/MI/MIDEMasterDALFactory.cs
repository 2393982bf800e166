using System;

using Bralerio.Shared.DataAccess;
using Bralerio.Shared.VMGold.MI;
using Bralerio.AppServices.DataAccess.DAL.VMGold.MI;
using Bralerio.AppServices.DataAccess.IDAL.VMGold.DEMasterExtended;

namespace Bralerio.AppServices.DataAccess.DALFactory.VMGold.MI
{
    /// <summary>
    /// Creates the data access layer of each MI data-entry master.
    /// </summary>
    public static class MIDEMasterDALFactory
    {
        /// <summary>
        /// Creates the data access layer of a master.
        /// </summary>
        /// <param name="dataLib">The Datalib, null for the default database</param>
        /// <param name="master">the master</param>
        /// <returns>IDEMasterDALExtended</returns>
        public static IDEMasterDALExtended GetDEMasterDALExtended(DataLib dataLib, MIDEMaster master)
        {
            // Each key-data list starts with the key column. The tests read the record ID from
            // column 0 of the key data.
            switch (master)
            {
                case MIDEMaster.AgencyMaster:
                    return new DEMasterDAL(dataLib, "AgencyMaster", "AgencyID", "AgencyID, AgencyName");
                case MIDEMaster.CommissionBillMaster:
                    return new DEMasterDAL(dataLib, "CommissionBillMaster", "CommBillID", "CommBillID, AgencyID, BillDate");
                case MIDEMaster.NAVEntryMaster:
                    return new DEMasterDAL(dataLib, "NAVEntryMaster", "NAVEntryID", "NAVEntryID, FundID, NAVDate");
                case MIDEMaster.RiderMaster:
                    return new DEMasterDAL(dataLib, "RiderMaster", "RiderID", "RiderID, RiderName");
                case MIDEMaster.ULIPFundMaster:
                    // The fund master alone gets the launch-month rule.
                    return new ULIPFundDAL(dataLib, "ULIPFundMaster", "FundID", "FundID, FundName");
                default:
                    // A MIDEMaster value without a case throws, so a new master needs a case here.
                    throw new ArgumentOutOfRangeException("master");
            }
        }
    }
}
