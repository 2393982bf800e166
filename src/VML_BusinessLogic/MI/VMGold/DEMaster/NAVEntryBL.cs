/*
 * Handles the NAV master for callers by passing key listing, row lookup, blank-row creation,
 * saving and deletion to a data-access object for MIDEMaster.NAVEntryMaster. CreateDALInstance
 * gets that object from MIDEMasterDALFactory the first time it is needed and keeps it for the life
 * of the instance, together with the DataLib passed to the constructor. A save always validates
 * the row through ValidateMaster before calling SaveMaster. The application's own exceptions pass
 * through unchanged, and a SystemException is wrapped in that type with the method's qualified
 * name.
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
    /// This class contains Business logic for Get, Add, Edit, and Delete operation on NAV Master
    /// </summary>
    public class NAVEntryBL
    {
        /// <summary>
        /// Created lazily by CreateDALInstance and shared by all public methods on this instance.
        /// </summary>
        IDEMasterDALExtended ideMasterDALExtended = null;

        /// <summary>
        /// Used only as the argument to the factory; null when the parameterless constructor was
        /// used.
        /// </summary>
        private DataLib dataLibrary = null;

        /// <summary>
        /// The most recent blank NAV row handed out. Its Table lets later calls make rows without
        /// going back to the data layer.
        /// </summary>
        private DataRow NAVEntryNewRow = null;

        /// <summary> 
        /// Constructor
        /// No-Parameterised Constructor
        /// </summary>
        /// <returns>NAVEntryBL</returns> 
        public NAVEntryBL()
        {
        }

        /// <summary> 
        /// Constructor
        /// </summary>
        /// <param name="dataLib">Data lib</param>
        /// <returns>NAVEntryBL</returns> 
        public NAVEntryBL(DataLib dataLib)
        {
            // Only stored; the factory is called later, on the first data operation.
            this.dataLibrary = dataLib;
        }

        /// <summary> 
        /// This function fetches the NAV data for maintaining NAV Master
        /// </summary> 
        /// <param name="sortColumn">sort Column</param>
        /// <returns>DataTable</returns>
        public DataTable GetMasterKeyData(string sortColumn)
        {
            try
            {
                // Called at the start of each data operation, so callers need no separate setup
                // step.
                CreateDALInstance();

                return ideMasterDALExtended.GetMasterKeyData(sortColumn);
            }
            catch (Bralerio.AppServices.Exception.Exception buseEx)
            {
                // Already of the application's type, so the exception is passed up unchanged.
                throw buseEx;
            }
            catch (SystemException sysEx)
            {
                // Wraps the SystemException, prefixing the qualified method name and keeping the
                // original as the inner exception.
                throw new Bralerio.AppServices.Exception.Exception(
                    "SYSTEM EXCEPTION occured in Bralerio.AppServices.BusinessLogic.VMGold.MI.NAVEntryBL.GetMasterKeyData()" + sysEx.Message, sysEx);
            }
        }

        /// <summary> 
        /// Gets a record from the NAV Master.
        /// </summary> 
        /// <param name="NAVEntryID">NAV Entry ID</param>
        /// <returns>DataRow</returns>
        public DataRow GetMasterRow(object NAVEntryID)
        {
            try
            {
                CreateDALInstance();

                // The data-access object decides what comes back for an unknown or null
                // NAVEntryID.
                return ideMasterDALExtended.GetMasterRow(NAVEntryID);
            }
            catch (Exception.Exception buseEx)
            {
                throw buseEx;
            }
            catch (SystemException sysEx)
            {
                throw new Bralerio.AppServices.Exception.Exception(
                    "SYSTEM EXCEPTION occured in Bralerio.AppServices.BusinessLogic.VMGold.MI.NAVEntryBL.GetMasterRow()" + sysEx.Message, sysEx);
            }
        }

        /// <summary>
        /// New Row
        /// </summary>
        /// <returns>DataRow</returns>
        public DataRow GetMasterRow()
        {
            DataTable Dt = null;
            try
            {
                // A null field means no template row yet, so the data layer is asked. Otherwise
                // the previous row's table supplies the new row.
                if (NAVEntryNewRow == null)
                {
                    CreateDALInstance();
                    // If the data layer gives null, the field stays null and the next call tries
                    // the data layer again.
                    NAVEntryNewRow = ideMasterDALExtended.GetMasterRow(null);
                }
                else
                {
                    Dt = NAVEntryNewRow.Table;
                    // For example, call 1 stores the DAL row R1, and call 2 stores and returns
                    // R1.Table.NewRow(), which is detached and carries the table's default values.
                    NAVEntryNewRow = Dt.NewRow();
                }

                return NAVEntryNewRow;
            }
            catch (Exception.Exception buseEx)
            {
                throw buseEx;
            }
            catch (SystemException sysEx)
            {
                throw new Bralerio.AppServices.Exception.Exception(
                    "SYSTEM EXCEPTION Occured in Bralerio.AppServices.BusinessLogic.VMGold.MI.NAVEntryBL.GetMasterRow()" + sysEx.Message, sysEx);
            }
        }

        /// <summary> 
        /// Save Master
        /// </summary>
        /// <param name="NAVEntryRow">NAVEntryRow</param>
        /// <returns>Boolean</returns>
        public bool SaveMaster(DataRow NAVEntryRow)
        {
            try
            {
                CreateDALInstance();

                // An exception from validation prevents the save. Any return value is not checked
                // here.
                ideMasterDALExtended.ValidateMaster(NAVEntryRow);
                // Whatever boolean the data layer reports is returned as it is.
                return ideMasterDALExtended.SaveMaster(NAVEntryRow);
            }
            catch (Exception.Exception buseEx)
            {
                throw buseEx;
            }
            catch (SystemException sysEx)
            {
                throw new Bralerio.AppServices.Exception.Exception(
                    "SYSTEM EXCEPTION occured in Bralerio.AppServices.BusinessLogic.VMGold.MI.NAVEntryBL.SaveMaster()" + sysEx.Message, sysEx);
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

                // Forwards the key and returns the data layer's boolean result.
                return ideMasterDALExtended.DeleteMaster(primaryKeyValue);
            }
            catch (Exception.Exception buseEx)
            {
                throw buseEx;
            }
            catch (SystemException sysEx)
            {
                throw new Bralerio.AppServices.Exception.Exception(
                    "SYSTEM EXCEPTION occured in Bralerio.AppServices.BusinessLogic.VMGold.MI.NAVEntryBL.DeleteMaster()" + sysEx.Message, sysEx);
            }
        }

        /// <summary> 
        /// Create data access layer instance.
        /// </summary>
        private void CreateDALInstance()
        {
            try
            {
                // Builds the object only on the first call for this instance.
                if (ideMasterDALExtended == null)
                {
                    // NAVEntryMaster chooses which master the factory's object handles.
                    ideMasterDALExtended = MIDEMasterDALFactory.GetDEMasterDALExtended(this.dataLibrary, MIDEMaster.NAVEntryMaster);
                }
            }
            catch (Exception.Exception buseEx)
            {
                throw buseEx;
            }
            catch (System.Exception ex)
            {
                // Catches every System.Exception, so any failure while creating the object is
                // wrapped with this method's name.
                throw new Bralerio.AppServices.Exception.Exception(
                    "SYSTEM exception occured in Bralerio.AppServices.BusinessLogic.VMGold.MI.NAVEntryBL.CreateDALInstance() " + ex.Message, ex);
            }
        }

    }
}
