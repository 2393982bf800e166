/*
 * Gives callers access to the agency master: each public method gets a DEMaster extended
 * data-access object for MIDEMaster.AgencyMaster from MIDEMasterDALFactory and passes the list,
 * single-row, new-row, save and delete requests on to it. That object is built lazily on first use
 * and then reused by every later call on the same instance, so an instance stays tied to the
 * DataLib it was built with. A save runs ValidateMaster before SaveMaster on the same row. Each
 * method lets the application's own exception type pass unchanged and wraps a SystemException in
 * that type with the method's full name prepended.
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
    /// This class contains Business logic for Get, Add, Edit, and Delete operation on Agency Master
    /// </summary>    
    public class AgencyBL
    {
        /// <summary>
        /// CreateDALInstance creates this on the first call that needs it, and it is kept for the
        /// life of this object; every data operation goes through it.
        /// </summary>
        IDEMasterDALExtended ideMasterDALExtended = null;

        /// <summary>
        /// Passed to the factory when the data-access object is built. It stays null when the
        /// parameterless constructor was used.
        /// </summary>
        private DataLib dataLibrary = null;

        /// <summary>
        /// The last row handed out by the parameterless GetMasterRow. Its Table is reused to make
        /// further blank rows without another data-access call.
        /// </summary>
        private DataRow AgencyNewRow = null;

        /// <summary> 
        /// Constructor
        /// </summary>
        ///  No-Parameterised Constructor
        /// <returns>AgencyBL</returns> 
        public AgencyBL()
        {
        }

        /// <summary> 
        /// Constructor
        /// </summary>
        /// <param name="dataLib">The Datalib</param>
        /// <returns>AgencyBL</returns>
        public AgencyBL(DataLib dataLib)
        {
            // The DataLib is only stored here; nothing reaches the data layer until a public
            // method calls CreateDALInstance.
            this.dataLibrary = dataLib;
        }

        /// <summary>
        /// This function fetches the agency data for maintaining Agency Master
        /// </summary>
        /// <param name="sortColumn">sort Column</param>
        /// <returns>Datatable</returns>
        public DataTable GetMasterKeyData(string sortColumn)
        {
            try
            {
                // This must run before the field below is used, because the field is null until
                // the first call.
                CreateDALInstance();

                return ideMasterDALExtended.GetMasterKeyData(sortColumn);
            }
            catch (Bralerio.AppServices.Exception.Exception buseEx)
            {
                // Errors already of the application's exception type pass up as they are, so they
                // are not wrapped twice.
                throw buseEx;
            }
            catch (SystemException sysEx)
            {
                // Any other SystemException is wrapped with the method name in the message and
                // kept as the inner exception. Exceptions of neither catch type pass through
                // untouched.
                throw new Bralerio.AppServices.Exception.Exception(
                    "SYSTEM EXCEPTION occured in Bralerio.AppServices.BusinessLogic.VMGold.MI.AgencyBL.GetMasterKeyData()" + sysEx.Message, sysEx);
            }
        }

        /// <summary> 
        /// Gets a record from the Agency Master.
        /// </summary> 
        /// <returns>DataRow</returns>
        public DataRow GetMasterRow(object AgencyID)
        {
            try
            {
                CreateDALInstance();

                // The key is passed on as given; the data-access object decides what an unknown or
                // null key gives back.
                return ideMasterDALExtended.GetMasterRow(AgencyID);
            }
            catch (Exception.Exception buseEx)
            {
                throw buseEx;
            }
            catch (SystemException sysEx)
            {
                throw new Bralerio.AppServices.Exception.Exception(
                    "SYSTEM EXCEPTION occured in Bralerio.AppServices.BusinessLogic.VMGold.MI.AgencyBL.GetMasterRow()" + sysEx.Message, sysEx);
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
                // On the first call the data layer supplies the row; on later calls a new row is
                // made from that row's table. For example, call 1 returns row A from the DAL, call
                // 2 returns A.Table.NewRow(), and call 3 builds from the second row's Table, which
                // is the same table.
                if (AgencyNewRow == null)
                {
                    CreateDALInstance();
                    // If this returns null the field stays null, so the next call asks the data
                    // layer again.
                    AgencyNewRow = ideMasterDALExtended.GetMasterRow(null);
                }
                else
                {
                    Dt = AgencyNewRow.Table;
                    // NewRow gives a detached row with the table's columns and defaults. It is not
                    // added to the table, and the previous row stays with whoever holds it.
                    AgencyNewRow = Dt.NewRow();
                }

                return AgencyNewRow;
            }
            catch (Exception.Exception buseEx)
            {
                throw buseEx;
            }
            catch (SystemException sysEx)
            {
                throw new Bralerio.AppServices.Exception.Exception(
                    "SYSTEM EXCEPTION Occured in Bralerio.AppServices.BusinessLogic.VMGold.MI.AgencyBL.GetMasterRow()" + sysEx.Message, sysEx);
            }
        }

        /// <summary>
        /// Save Master   
        /// </summary>
        /// <param name="AgencyRow">AgencyRow</param>
        /// <returns>Boolean</returns>
        public bool SaveMaster(DataRow AgencyRow)
        {
            try
            {
                CreateDALInstance();

                // Validation runs first, so an exception from it stops the save. Its return value
                // is not looked at here.
                ideMasterDALExtended.ValidateMaster(AgencyRow);                
                // The boolean from the data layer goes straight back to the caller.
                return ideMasterDALExtended.SaveMaster(AgencyRow);
            }
            catch (Exception.Exception buseEx)
            {
                throw buseEx;
            }
            catch (SystemException sysEx)
            {
                throw new Bralerio.AppServices.Exception.Exception(
                    "SYSTEM EXCEPTION occured in Bralerio.AppServices.BusinessLogic.VMGold.MI.AgencyBL.SaveMaster()" + sysEx.Message, sysEx);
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

                return ideMasterDALExtended.DeleteMaster(primaryKeyValue);
            }
            catch (Exception.Exception buseEx)
            {
                throw buseEx;
            }
            catch (SystemException sysEx)
            {
                throw new Bralerio.AppServices.Exception.Exception(
                    "SYSTEM EXCEPTION occured in Bralerio.AppServices.BusinessLogic.VMGold.MI.AgencyBL.DeleteMaster()" + sysEx.Message, sysEx);
            }
        }

        /// <summary>
        /// Create data access layer instance.
        /// </summary>
        private void CreateDALInstance()
        {
            try
            {
                // Builds the data-access object only once per instance; later calls return at
                // once.
                if (ideMasterDALExtended == null)
                {
                    // AgencyMaster tells the factory which master the returned object serves.
                    ideMasterDALExtended = MIDEMasterDALFactory.GetDEMasterDALExtended(this.dataLibrary, MIDEMaster.AgencyMaster);
                }
            }
            catch (Exception.Exception buseEx)
            {
                throw buseEx;
            }
            catch (System.Exception ex)
            {
                // Unlike the public methods, this catches every System.Exception, so any failure
                // while building the object comes out as the application's exception type.
                throw new Bralerio.AppServices.Exception.Exception(
                    "SYSTEM exception occured in Bralerio.AppServices.BusinessLogic.VMGold.MI.AgencyBL.CreateDALInstance() " + ex.Message, ex);
            }
        }
    }
}
