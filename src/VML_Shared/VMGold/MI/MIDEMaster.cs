namespace Bralerio.Shared.VMGold.MI
{
    /// <summary>
    /// The data-entry masters of the VMGold MI application.
    /// </summary>
    public enum MIDEMaster
    {
        /// <summary>
        /// MIDEMasterDALFactory switches on these values; each needs a case there.
        /// </summary>
        AgencyMaster,
        CommissionBillMaster,
        NAVEntryMaster,
        RiderMaster,
        ULIPFundMaster
    }
}
