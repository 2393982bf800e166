/*
 * Serves the commission bill master by passing listing, lookup, blank-row, save and delete calls
 * to a data-access object that MIDEMasterDALFactory builds for MIDEMaster.CommissionBillMaster.
 * CreateDALInstance builds that object once per instance, on the first call that needs it, using
 * the DataLib given at construction. All public methods after that share it. Saving first calls
 * ValidateMaster and then SaveMaster with the same row. Failures surface either as the
 * application's own exception, rethrown unchanged, or as a SystemException wrapped in that type
 * with the fully qualified method name.
 */
using System;
using System.Data;

using Bralerio.Shared.DataAccess;
using Bralerio.AppServices.Exception;

using Bralerio.AppServices.DataAccess.IDAL.VMGold;
using Bralerio.AppServices.DataAccess.IDAL.VMGold.DEMasterExtended;
using Bralerio.AppServices.DataAccess.DALFactory.VMGold.MI;
using Bralerio.Shared.VMGold.MI;

namespace Bralerio.AppServices.BusinessLogic.VMGold.MI
{
    /// <summary>
    /// This class contains Business logic for Get, Add, Edit, and Delete operation on Commission Bill Master
    /// </summary>    
    public class CommissionBillBL
    {
        /// <summary>
        /// Null until CreateDALInstance runs, then reused by every later call on this instance.
        /// </summary>
        IDEMasterDALExtended ideMasterDALExtended = null;

        /// <summary>
        /// Given to the factory unchanged; null if the parameterless constructor built this object.
        /// </summary>
        private DataLib dataLibrary = null;

        /// <summary>
        /// Holds the last blank row returned so that its table can produce the next one.
        /// </summary>
        private DataRow commBillNewRow = null;

        /// <summary> 
        /// Constructor
        /// </summary>
         /// No-Parameterised Constructor
        /// <returns>CommissionBillBL</returns> 
        public CommissionBillBL()
        {
        }

        /// <summary> 
        /// Constructor  
        /// </summary>
        /// <param name="dataLib">The Datalib</param> 
        /// <returns>CommissionBillBL</returns> 
        public CommissionBillBL(DataLib dataLib)
        {
            // No data access happens here; the factory is not called until a public method needs
            // the data layer.
            this.dataLibrary = dataLib;
        }

        /// <summary> 
        /// This function fetches the commission data for maintaining Commission Master
        /// </summary> 
        /// <param name="sortColumn">sortColumn</param>
        /// <returns>DataTable</returns>
        public DataTable GetMasterKeyData(string sortColumn)
        {
            try
            {
                // Ensures the data-access field is set; without this the next line would
                // dereference null on a fresh instance.
                CreateDALInstance();

                return ideMasterDALExtended.GetMasterKeyData(sortColumn);
            }
            catch (Bralerio.AppServices.Exception.Exception buseEx)
            {
                // The application's own exception is passed on as it is rather than nested inside
                // another.
                throw buseEx;
            }
            catch (SystemException sysEx)
            {
                // A SystemException becomes the application's exception type, with this method's
                // name before the original message and the original kept as the inner exception.
                throw new Bralerio.AppServices.Exception.Exception(
                    "SYSTEM EXCEPTION occured in Bralerio.AppServices.BusinessLogic.VMGold.MI.CommissionBillBL.GetMasterKeyData()" + sysEx.Message, sysEx);
            }
        }

        /// <summary> 
        /// Gets a record from the Commission Master.
        /// </summary>
        /// <param name="CommBillID">Commission Bill ID</param>
        /// <returns>DataRow</returns>
        public DataRow GetMasterRow(object CommBillID)
        {
            try
            {
                CreateDALInstance();

                // The ID is forwarded unchanged; handling of a missing or null ID is left to the
                // data-access object.
                return ideMasterDALExtended.GetMasterRow(CommBillID);
            }
            catch (Exception.Exception buseEx)
            {
                throw buseEx;
            }
            catch (SystemException sysEx)
            {
                throw new Bralerio.AppServices.Exception.Exception(
                    "SYSTEM EXCEPTION occured in Bralerio.AppServices.BusinessLogic.VMGold.MI.CommissionBillBL.GetMasterRow()" + sysEx.Message, sysEx);
            }
        }

        /// <summary>
        /// New row
        /// </summary>
        /// <returns>DataRow</returns>
        public DataRow GetMasterRow()
        {
            DataTable Dt = null;
            try
            {
                // Only the first call, or a call after the data layer returned null, goes to the
                // DAL. Every other call builds a fresh row from the table of the previously
                // returned row.
                if (commBillNewRow == null)
                {
                    CreateDALInstance();
                    // The row returned for a null key becomes the template whose table later calls
                    // use.
                    commBillNewRow = ideMasterDALExtended.GetMasterRow(null);
                }
                else
                {
                    Dt = commBillNewRow.Table;
                    // Each later call yields a new detached row with the same columns and default
                    // values. The previous row is not kept here, and the new one is not added to
                    // the table.
                    commBillNewRow = Dt.NewRow();
                }

                return commBillNewRow;
            }
            catch (Exception.Exception buseEx)
            {
                throw buseEx;
            }
            catch (SystemException sysEx)
            {
                throw new Bralerio.AppServices.Exception.Exception(
                    "SYSTEM EXCEPTION Occured in Bralerio.AppServices.BusinessLogic.VMGold.MI.CommissionBillBL.GetMasterRow()" + sysEx.Message, sysEx);
            }
        }

        /// <summary> 
        /// Save Master
        /// </summary>
        /// <param name="commBillRow">commBillRow</param>
        /// <returns>Boolean</returns>
        public bool SaveMaster(DataRow commBillRow)
        {
            try
            {
                CreateDALInstance();

                // If validation throws, SaveMaster below is never reached. A return value from
                // this call is ignored.
                ideMasterDALExtended.ValidateMaster(commBillRow);
                // The data layer's boolean is returned as the outcome of the save.
                return ideMasterDALExtended.SaveMaster(commBillRow);
            }
            catch (Exception.Exception buseEx)
            {
                throw buseEx;
            }
            catch (SystemException sysEx)
            {
                throw new Bralerio.AppServices.Exception.Exception(
                    "SYSTEM EXCEPTION occured in Bralerio.AppServices.BusinessLogic.VMGold.MI.CommissionBillBL.SaveMaster()" + sysEx.Message,
                    sysEx);
            }
        }

        /// <summary> 
        /// Delete Master      
        /// </summary>
        /// <param name="primaryKeyValue">PK value</param>
        /// <returns>Boolean</returns>
        public bool DeleteMaster(object primaryKeyValue)
        {
            try
            {
                CreateDALInstance();

                // The key value is forwarded as given, and the data layer's result is returned.
                return ideMasterDALExtended.DeleteMaster(primaryKeyValue);
            }
            catch (Exception.Exception buseEx)
            {
                throw buseEx;
            }
            catch (SystemException sysEx)
            {
                throw new Bralerio.AppServices.Exception.Exception(
                    "SYSTEM EXCEPTION occured in Bralerio.AppServices.BusinessLogic.VMGold.MI.CommissionBillBL.DeleteMaster()" + sysEx.Message, sysEx);
            }
        }

        /// <summary> 
        /// Create data access layer instance.
        /// </summary>
        private void CreateDALInstance()
        {
            try
            {
                // The null check makes repeated calls cheap and keeps one data-access object per
                // instance.
                if (ideMasterDALExtended == null)
                {
                    // CommissionBillMaster picks which master the factory's object serves.
                    ideMasterDALExtended = MIDEMasterDALFactory.GetDEMasterDALExtended(this.dataLibrary, MIDEMaster.CommissionBillMaster);
                }
            }
            catch (Exception.Exception buseEx)
            {
                throw buseEx;
            }
            catch (System.Exception ex)
            {
                // This catch covers all System.Exception types, not just SystemException, so any
                // factory failure is wrapped with this method's name.
                throw new Bralerio.AppServices.Exception.Exception(
                    "SYSTEM exception occured in Bralerio.AppServices.BusinessLogic.VMGold.MI.CommissionBillBL.CreateDALInstance() " + ex.Message, ex);
            }
        }
    }
}
