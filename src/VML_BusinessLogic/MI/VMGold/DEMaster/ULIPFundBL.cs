/*
 * Handles the ULIP fund master by passing key listing, row lookup, blank-row creation, saving and
 * deletion to a data-access object for MIDEMaster.ULIPFundMaster. MIDEMasterDALFactory builds that
 * object on the first call that needs it, from the DataLib given to the constructor. It is then
 * reused by every method on the instance. Saving is conditional: ValidateMaster's boolean decides
 * whether SaveMaster runs, and a true result makes the save return false without writing.
 * Exceptions of the application's own type pass through; a SystemException is wrapped in that type
 * with the method name.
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
    /// This class contains Business logic for Get, Add, Edit, and Delete operation on Ulip Fund Master
    /// </summary>    
    public class ULIPFundBL
    {
        /// <summary>
        /// Null until CreateDALInstance first runs, then shared by all methods of this instance.
        /// </summary>
        IDEMasterDALExtended iDEMasterDALExtended = null;
        
        /// <summary>
        /// Handed to the factory; null when the parameterless constructor was used.
        /// </summary>
        private DataLib dataLibrary = null;

        /// <summary>
        /// Last blank fund row returned. Its Table is used to make further blank rows.
        /// </summary>
        private DataRow ulipFundNewRow = null;

        /// <summary> 
        /// Constructor 
        /// No-Parameterised Constructor
        /// </summary> 
        /// <returns>ULIPFundBL</returns>
        public ULIPFundBL()
        {
        }
        
        /// <summary> 
        /// Constructor 
        /// </summary> 
        /// <param name="dataLib">Datalib</param> 
        /// <returns>ULIPFundBL</returns>
        public ULIPFundBL(DataLib dataLib)
        {
            // Only stored; the data layer is not reached until a public method runs.
            this.dataLibrary = dataLib;
        }

        /// <summary> 
        /// This function fetches the ULIP fund data for maintaining ULIP fund master 
        /// </summary> 
        /// <param name="sortColumn">sortColumn</param>
        /// <returns>DataTable</returns>
        public DataTable GetMasterKeyData(string sortColumn)
        {
            try
            {
                // Sets up the data-access field if needed before it is used on the next line.
                CreateDALInstance();

                return iDEMasterDALExtended.GetMasterKeyData(sortColumn);
            }
            catch (Bralerio.AppServices.Exception.Exception buseEx)
            {
                // An exception already of the application's type is passed up without being
                // wrapped again.
                throw buseEx;
            }
            catch (SystemException sysEx)
            {
                // SystemException is wrapped, with the qualified method name before its message
                // and the original kept as the inner exception.
                throw new Bralerio.AppServices.Exception.Exception(
                    "SYSTEM EXCEPTION occured in Bralerio.AppServices.BusinessLogic.VMGold.MI.ULIPFundBL.GetMasterKeyData()" + sysEx.Message, sysEx);
            }
        } 

        /// <summary>
        /// New row
        /// </summary>
        /// <returns>DataRow</returns>
        public DataRow GetMasterRow()
        {
            DataTable dt = null;

            try
            {
                // With no template row yet, the data layer supplies one. Otherwise a new row is
                // built from the previous row's table without a data-layer call.
                if (ulipFundNewRow == null)
                {
                    CreateDALInstance();
                    // If this yields null, the field stays null and the next call asks the data
                    // layer again.
                    ulipFundNewRow = iDEMasterDALExtended.GetMasterRow(null);
                }
                else
                {
                    dt = ulipFundNewRow.Table;
                    // For example, call 1 returns the DAL row R1, and call 2 returns
                    // R1.Table.NewRow(): a detached row with the same columns and defaults that is
                    // not added to the table.
                    ulipFundNewRow = dt.NewRow();
                }
                
                return ulipFundNewRow;
            }
            catch (Exception.Exception buseEx)
            {
                throw buseEx;
            }
            catch (SystemException sysEx)
            {
                throw new Bralerio.AppServices.Exception.Exception(
                    "SYSTEM EXCEPTION Occured in Bralerio.AppServices.BusinessLogic.VMGold.MI.ULIPFundBL.GetMasterRow()" + sysEx.Message, sysEx);
            }
        }

        /// <summary> 
        /// Gets a record from the ULIP fund master.
        /// </summary>
        /// <param name="fundID">fundID</param>
        /// <returns>DataRow</returns>
        public DataRow GetMasterRow(object fundID)
        {
            try
            {
                CreateDALInstance();

                // The fund ID is passed on unchanged; the data layer decides what a missing or
                // null ID returns.
                return iDEMasterDALExtended.GetMasterRow(fundID);
            }
            catch (Exception.Exception buseEx)
            {
                throw buseEx;
            }
            catch (SystemException sysEx)
            {
                throw new Bralerio.AppServices.Exception.Exception(
                    "SYSTEM EXCEPTION occured in Bralerio.AppServices.BusinessLogic.VMGold.MI.ULIPFundBL.GetMasterRow()" + sysEx.Message, sysEx);
            }
        }

        /// <summary> 
        /// Save Master
        /// </summary>
        /// <param name="ulipFundRow">ulipFundRow</param>
        /// <returns>Boolean</returns>
        public bool SaveMaster(DataRow ulipFundRow)
        {
            // Holds ValidateMaster's result, which decides whether the row is saved.
            bool monthDifference = false;
            
            try
            {
                CreateDALInstance();
                // Unlike the other master classes, this result is used. An exception thrown here
                // also stops the save.
                monthDifference=iDEMasterDALExtended.ValidateMaster(ulipFundRow);
                // True means the row is not saved, and the caller gets false, the same value a
                // failed save from the data layer would give.
                if (monthDifference == true)
                {
                    return false;
                }
                else
                {
                    // Reached only when validation returned false; the data layer's boolean is
                    // returned.
                    return iDEMasterDALExtended.SaveMaster(ulipFundRow);
                }
            }
            catch (Exception.Exception buseEx)
            {
                throw buseEx;
            }
            catch (SystemException sysEx)
            {
                throw new Bralerio.AppServices.Exception.Exception(
                    "SYSTEM EXCEPTION occured in Bralerio.AppServices.BusinessLogic.VMGold.MI.ULIPFundBL.SaveMaster()" + sysEx.Message, sysEx);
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

                // Forwards the key and returns the data layer's boolean.
                return iDEMasterDALExtended.DeleteMaster(primaryKeyValue);
            }
            catch (Exception.Exception buseEx)
            {
                throw buseEx;
            }
            catch (SystemException sysEx)
            {
                throw new Bralerio.AppServices.Exception.Exception(
                    "SYSTEM EXCEPTION occured in Bralerio.AppServices.BusinessLogic.VMGold.MI.ULIPFundBL.DeleteMaster()" + sysEx.Message, sysEx);
            }
        }

        /// <summary> 
        /// Create data access layer instance.
        /// </summary>
        private void CreateDALInstance()
        {
            try
            {
                // Builds the data-access object only on the first call for this instance.
                if (iDEMasterDALExtended == null)
                {
                    // ULIPFundMaster selects which master the factory's object serves.
                    iDEMasterDALExtended = MIDEMasterDALFactory.GetDEMasterDALExtended(this.dataLibrary, MIDEMaster.ULIPFundMaster);
                }
            }
            catch (Exception.Exception buseEx)
            {
                throw buseEx;
            }
            catch (System.Exception ex)
            {
                // Catches every System.Exception, so any failure while building the object comes
                // out as the application's exception type with a name prefix.
                throw new Bralerio.AppServices.Exception.Exception(
                    "SYSTEM exception occured in Bralerio.AppServices.BusinessLogic.VMGold.MI.ULIPFundMasterCreateDALInstance() " + ex.Message, ex);
            }
        }
    }
}
