/*
 * Runs rider master operations through a data-access object for MIDEMaster.RiderMaster, which
 * MIDEMasterDALFactory builds the first time a method needs it. The object and the DataLib given
 * to the constructor are kept in fields and reused for the rest of the instance's life. Listing,
 * single-row lookup, deletion and saving are passed straight on. Saving calls ValidateMaster
 * before SaveMaster, and blank rows after the first come from the first row's table rather than
 * the data layer. Exceptions of the application's own type pass through unchanged; a
 * SystemException is wrapped with the method name.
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
    /// This class contains Business logic for Get, Add, Edit, and Delete operation on Rider Master
    /// </summary>    
    public class RiderBL
    {
        /// <summary>
        /// Stays null until the first data operation and is then shared by every method.
        /// </summary>
        IDEMasterDALExtended ideMasterDALExtended = null;

        /// <summary>
        /// Passed to the factory unchanged; null if the parameterless constructor built this
        /// object.
        /// </summary>
        private DataLib dataLibrary = null;

        /// <summary>
        /// Most recent blank rider row; its Table is the source for further blank rows.
        /// </summary>
        private DataRow riderNewRow = null;

        /// <summary> 
        /// Constructor
        /// </summary>
        /// No-Parameterised Constructor
        /// <returns>RiderBL</returns>
        public RiderBL()
        {
        }

        /// <summary> 
        /// Constructor
        /// </summary>
        /// <param name="dataLib">Datalib</param>
        /// <returns>RiderBL</returns>
        public RiderBL(DataLib dataLib)
        {
            // Nothing is loaded here; the data layer is first touched when a public method calls
            // CreateDALInstance.
            this.dataLibrary = dataLib;
        }

        /// <summary>
        /// This function fetches the rider data for maintaining Rider Master
        /// </summary>
        /// <param name="sortColumn">sort Column</param>
        /// <returns>DataTable</returns>
        public DataTable GetMasterKeyData(string sortColumn)
        {
            try
            {
                // Guarantees the data-access field is set before the call below uses it.
                CreateDALInstance();

                return ideMasterDALExtended.GetMasterKeyData(sortColumn);
            }
            catch (Bralerio.AppServices.Exception.Exception buseEx)
            {
                // Rethrown as is, so an error already in the application's type is not wrapped
                // again.
                throw buseEx;
            }
            catch (SystemException sysEx)
            {
                // SystemException is wrapped with this method's qualified name, and the original
                // is kept as the inner exception.
                throw new Bralerio.AppServices.Exception.Exception(
                    "SYSTEM EXCEPTION occured in Bralerio.AppServices.BusinessLogic.VMGold.MI.RiderBL.GetMasterKeyData()" + sysEx.Message, sysEx);
            }
        }

        /// <summary> 
        /// Gets a record from the Rider Master.
        /// </summary>
        /// <param name="RiderID">RiderID</param>
        /// <returns>DataRow</returns>
        public DataRow GetMasterRow(object RiderID)
        {
            try
            {
                CreateDALInstance();

                // The rider ID is forwarded as given; the data layer decides what a missing or
                // null ID yields.
                return ideMasterDALExtended.GetMasterRow(RiderID);
            }
            catch (Exception.Exception buseEx)
            {
                throw buseEx;
            }
            catch (SystemException sysEx)
            {
                throw new Bralerio.AppServices.Exception.Exception(
                    "SYSTEM EXCEPTION occured in Bralerio.AppServices.BusinessLogic.VMGold.MI.RiderBL.GetMasterRow()" + sysEx.Message, sysEx);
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
                // The first call gets a row from the data layer. After that, each call makes a new
                // row from the previous row's table, with no data-layer call.
                if (riderNewRow == null)
                {
                    CreateDALInstance();
                    // A null result leaves the field null, so the next call repeats the data-layer
                    // request.
                    riderNewRow = ideMasterDALExtended.GetMasterRow(null);
                }
                else
                {
                    Dt = riderNewRow.Table;
                    // The new row is detached, with the table's columns and defaults. The field
                    // now points to it, and the earlier row stays with the caller.
                    riderNewRow = Dt.NewRow();
                }

                return riderNewRow;
            }
            catch (Exception.Exception buseEx)
            {
                throw buseEx;
            }
            catch (SystemException sysEx)
            {
                throw new Bralerio.AppServices.Exception.Exception(
                    "SYSTEM EXCEPTION Occured in Bralerio.AppServices.BusinessLogic.VMGold.MI.RiderBL.GetMasterRow()" + sysEx.Message, sysEx);
            }
        }

        /// <summary> 
        /// Save Master
        /// </summary>
        /// <param name="riderRow">riderRow</param>
        /// <returns>Boolean</returns>
        public bool SaveMaster(DataRow riderRow)
        {
            try
            {
                CreateDALInstance();

                // Validation must come first; an exception from it skips the save, and its return
                // value is not used.
                ideMasterDALExtended.ValidateMaster(riderRow);
                // The save result from the data layer is returned without change.
                return ideMasterDALExtended.SaveMaster(riderRow);
            }
            catch (Exception.Exception buseEx)
            {
                throw buseEx;
            }
            catch (SystemException sysEx)
            {
                throw new Bralerio.AppServices.Exception.Exception(
                    "SYSTEM EXCEPTION occured in Bralerio.AppServices.BusinessLogic.VMGold.MI.RiderBL.SaveMaster()" + sysEx.Message, sysEx);
            }
        }

        /// <summary> 
        /// Delete Master
        /// </summary>
        /// <param name="primaryKeyValue">primaryKeyValue</param>
        /// <returns>Boolean</returns>
        public bool DeleteMaster(object primaryKeyValue)
        {
            try
            {
                CreateDALInstance();

                // Forwards the key and returns the data layer's result.
                return ideMasterDALExtended.DeleteMaster(primaryKeyValue);
            }
            catch (Exception.Exception buseEx)
            {
                throw buseEx;
            }
            catch (SystemException sysEx)
            {
                throw new Bralerio.AppServices.Exception.Exception(
                    "SYSTEM EXCEPTION occured in Bralerio.AppServices.BusinessLogic.VMGold.MI.RiderBL.DeleteMaster()" + sysEx.Message, sysEx);
            }
        }

        /// <summary>
        /// Create data access layer instance.
        /// </summary>        
        private void CreateDALInstance()
        {
            try
            {
                // The null check keeps to one data-access object per instance.
                if (ideMasterDALExtended == null)
                {
                    // RiderMaster chooses which master the factory's object works on.
                    ideMasterDALExtended = MIDEMasterDALFactory.GetDEMasterDALExtended(this.dataLibrary, MIDEMaster.RiderMaster);
                }
            }
            catch (Exception.Exception buseEx)
            {
                throw buseEx;
            }
            catch (System.Exception ex)
            {
                // Covers every System.Exception, so any factory failure is wrapped with this
                // method's name.
                throw new Bralerio.AppServices.Exception.Exception(
                    "SYSTEM exception occured in Bralerio.AppServices.BusinessLogic.VMGold.MI.RiderBL.CreateDALInstance() " + ex.Message, ex);
            }
        }
    }
}
