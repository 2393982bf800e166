/*
 * Rebuilds VMGold.db in the working folder from VMGold.sql, adds two agencies, lists them by name,
 * renames one and deletes the other, then lists them again, printing the result of each call.
 */
using System;
using System.Data;
using System.IO;

using Bralerio.Shared.DataAccess;
using Bralerio.AppServices.BusinessLogic.VMGold.MI;

namespace Bralerio.Examples.DEMaster
{
    /// <summary>
    /// Maintains the Agency Master through AgencyBL on a fresh VMGold.db in the working folder.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Entry point
        /// </summary>
        public static void Main()
        {
            // Removing the database left by a previous run lets AG1 and AG2 be inserted again
            // instead of clashing with their old keys.
            File.Delete("VMGold.db");
            // The parameterless DataLib opens VMGold.db in the working folder, so the schema
            // script builds the file that was just deleted.
            new DataLib().ExecuteNonQuery(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "VMGold.sql")));

            AgencyBL agencyBL = new AgencyBL();
            DataRow agencyRow;
            foreach (string[] agency in new[] { new[] { "AG1", "Sunrise Agencies" }, new[] { "AG2", "Harbour Agencies" } })
            {
                agencyRow = agencyBL.GetMasterRow();
                // ItemArray fills the columns in their order, so each pair is AgencyID then
                // AgencyName.
                agencyRow.ItemArray = agency;
                Console.WriteLine("SaveMaster(new " + agency[0] + "): " + agencyBL.SaveMaster(agencyRow));
            }

            PrintAgencies(agencyBL);

            agencyRow = agencyBL.GetMasterRow("AG1");
            Console.WriteLine("GetMasterRow(AG1): " + agencyRow["AgencyName"]);
            agencyRow["AgencyName"] = "Sunrise Agencies Ltd";
            // The row came from the database rather than being made new, so this save is expected
            // to update AG1 instead of inserting it.
            Console.WriteLine("SaveMaster(edited AG1): " + agencyBL.SaveMaster(agencyRow));

            Console.WriteLine("DeleteMaster(AG2): " + agencyBL.DeleteMaster("AG2"));
            PrintAgencies(agencyBL);
        }

        /// <summary>
        /// Prints the agencies sorted by name.
        /// </summary>
        private static void PrintAgencies(AgencyBL agencyBL)
        {
            Console.WriteLine("GetMasterKeyData(\"AgencyName\"):");
            foreach (DataRow agency in agencyBL.GetMasterKeyData("AgencyName").Rows)
            {
                Console.WriteLine("  " + agency["AgencyID"] + "  " + agency["AgencyName"]);
            }
        }
    }
}
