/*
 * Runs the agency, commission bill, NAV entry, rider and ULIP fund business classes against a
 * throwaway SQLite file, built from VMGold.sql for each test and deleted afterwards. One theory
 * drives all five through the same add, list, open, edit and delete sequence by dynamic calls. The
 * facts cover editing a key, refusing an empty required column, the ULIP launch-month rule and how
 * a bad sort column is reported.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

using Bralerio.Shared.DataAccess;
using Xunit;

namespace Bralerio.AppServices.BusinessLogic.VMGold.MI.Tests
{
    /// <summary>
    /// The five DE master classes on a fresh database made from the shipped VMGold.sql.
    /// </summary>
    public class DEMasterTests : IDisposable
    {
        private string databasePath = null;

        private DataLib dataLib = null;

        /// <summary>
        /// Constructor: a fresh database for each test
        /// </summary>
        public DEMasterTests()
        {
            this.databasePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
            // Pooling=False lets each connection release the file when it closes, so Dispose can
            // delete it.
            this.dataLib = new DataLib("Data Source=" + databasePath + ";Pooling=False");
            this.dataLib.ExecuteNonQuery(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "VMGold.sql")));
        }

        /// <summary>
        /// Removes the database.
        /// </summary>
        public void Dispose()
        {
            File.Delete(databasePath);
        }

        /// <summary>
        /// Each master's class, the column its list is sorted by, and two records in column order (null: a key SQLite gives).
        /// </summary>
        public static IEnumerable<object[]> Masters()
        {
            // In each case the first record sorts before the second on the sort column, so
            // ascending order is first then second.
            yield return new object[] { typeof(AgencyBL), "AgencyName", new object[] { "AG1", "Alpha Agency" }, new object[] { "AG2", "Beta Agency" } };
            yield return new object[] { typeof(CommissionBillBL), "AgencyID", new object[] { null, "AG1", new DateTime(2026, 1, 31), 1250.75m }, new object[] { null, "AG2", new DateTime(2026, 2, 28), 300m } };
            yield return new object[] { typeof(NAVEntryBL), "FundID", new object[] { null, "F1", new DateTime(2026, 3, 2), 10.1234m }, new object[] { null, "F2", new DateTime(2026, 3, 2), 9.5m } };
            yield return new object[] { typeof(RiderBL), "RiderName", new object[] { "R1", "Accident Rider" }, new object[] { "R2", "Waiver Rider" } };
            // Launching today keeps both funds inside the current month, which the ULIP rule
            // requires for a save to go through.
            yield return new object[] { typeof(ULIPFundBL), "FundName", new object[] { "F1", "Equity Fund", DateTime.Today }, new object[] { "F2", "Growth Fund", DateTime.Today } };
        }

        [Theory]
        [MemberData(nameof(Masters))]
        public void RecordsAreAddedListedOpenedEditedAndDeleted(Type masterBLType, string sortColumn, object[] first, object[] second)
        {
            // The five classes are called through dynamic because only their Type is known here;
            // each one gets the test's DataLib.
            dynamic masterBL = Activator.CreateInstance(masterBLType, dataLib);
            foreach (object[] values in new[] { first, second })
            {
                DataRow newRow = masterBL.GetMasterRow();
                newRow.ItemArray = values;
                Assert.True((bool)masterBL.SaveMaster(newRow));
            }

            // A new row's table gives the column positions, mapping the sort column to its index
            // in the value arrays, for example AgencyID at index 1 for commission bills.
            int sortIndex = ((DataRow)masterBL.GetMasterRow()).Table.Columns.IndexOf(sortColumn);
            DataTable descending = masterBL.GetMasterKeyData(sortColumn + " DESC");
            Assert.Equal(new[] { second[sortIndex], first[sortIndex] }, descending.AsEnumerable().Select(row => row[sortColumn]));
            DataTable ascending = masterBL.GetMasterKeyData(sortColumn);
            Assert.Equal(new[] { first[sortIndex], second[sortIndex] }, ascending.AsEnumerable().Select(row => row[sortColumn]));

            // Column 0 of the key data is the key, which for commission bills and NAV entries is
            // the value SQLite assigned.
            object firstID = ascending.Rows[0][0];
            DataRow firstRow = masterBL.GetMasterRow(firstID);
            firstRow[sortColumn] = "Z edited";
            Assert.True((bool)masterBL.SaveMaster(firstRow));
            // The expected row is the first record with its real key and its edited column;
            // comparing whole ItemArrays relies on dates and amounts coming back as DateTime and
            // decimal.
            object[] expected = (object[])first.Clone();
            expected[0] = firstID;
            expected[sortIndex] = "Z edited";
            Assert.Equal(expected, ((DataRow)masterBL.GetMasterRow(firstID)).ItemArray);

            Assert.True((bool)masterBL.DeleteMaster(firstID));
            Assert.Null((DataRow)masterBL.GetMasterRow(firstID));
            // A second delete of the same key finds no row and reports false.
            Assert.False((bool)masterBL.DeleteMaster(firstID));
            Assert.Equal(second[sortIndex], ((DataTable)masterBL.GetMasterKeyData(sortColumn)).Rows.Cast<DataRow>().Single()[sortColumn]);
        }

        [Fact]
        public void EditedKeyIsSavedOverTheRecordItWasOpenedWith()
        {
            AgencyBL agencyBL = new AgencyBL(dataLib);
            foreach (string[] values in new[] { new[] { "AG1", "Alpha Agency" }, new[] { "AG2", "Beta Agency" } })
            {
                DataRow newRow = agencyBL.GetMasterRow();
                newRow.ItemArray = values;
                agencyBL.SaveMaster(newRow);
            }

            DataRow agencyRow = agencyBL.GetMasterRow("AG1");
            // Moving AG1 onto the existing AG2 key must fail with the project's exception.
            agencyRow["AgencyID"] = "AG2";
            Assert.Throws<Exception.Exception>(() => agencyBL.SaveMaster(agencyRow));
            // This update is matched on AG1, the key the row was read with, so AG1 becomes AG3;
            // after the save AG3 is the key used by the next edit.
            agencyRow["AgencyID"] = "AG3";
            Assert.True(agencyBL.SaveMaster(agencyRow));
            agencyRow["AgencyName"] = "Gamma Agency";
            Assert.True(agencyBL.SaveMaster(agencyRow));

            Assert.Equal(new[] { "AG2 Beta Agency", "AG3 Gamma Agency" }, agencyBL.GetMasterKeyData("AgencyID").AsEnumerable().Select(row => row[0] + " " + row[1]));
        }

        [Theory]
        [InlineData(null)]
        [InlineData("  ")]
        public void EmptyRequiredColumnIsRefusedByNameAndNothingStored(string agencyName)
        {
            AgencyBL agencyBL = new AgencyBL(dataLib);
            DataRow agencyRow = agencyBL.GetMasterRow();
            agencyRow["AgencyID"] = "AG1";
            // A null name is stored as DBNull; both it and whitespace count as empty.
            agencyRow["AgencyName"] = (object)agencyName ?? DBNull.Value;

            Exception.Exception error = Assert.Throws<Exception.Exception>(() => agencyBL.SaveMaster(agencyRow));
            Assert.Contains("AgencyName", error.Message);
            Assert.Empty(agencyBL.GetMasterKeyData("AgencyID").Rows);
        }

        /// <summary>
        /// Twelve months ahead keeps the month but changes the year, so the rule must compare years
        /// too; in either case SaveMaster returns false rather than throwing.
        /// </summary>
        [Theory]
        [InlineData(-1)]
        [InlineData(12)]
        public void ULIPFundLaunchedInAnotherMonthIsNotSaved(int monthsFromNow)
        {
            ULIPFundBL ulipFundBL = new ULIPFundBL(dataLib);
            DataRow ulipFundRow = ulipFundBL.GetMasterRow();
            ulipFundRow.ItemArray = new object[] { "F1", "Equity Fund", DateTime.Today.AddMonths(monthsFromNow) };

            Assert.False(ulipFundBL.SaveMaster(ulipFundRow));
            Assert.Empty(ulipFundBL.GetMasterKeyData("FundID").Rows);
        }

        [Fact]
        public void UnknownSortColumnComesBackAsTheProjectsException()
        {
            // DataView rejects the unknown sort column with IndexOutOfRangeException, which the
            // test expects to find as the inner exception of the project's exception.
            Exception.Exception error = Assert.Throws<Exception.Exception>(() => new RiderBL(dataLib).GetMasterKeyData("RiderCode"));
            Assert.IsType<IndexOutOfRangeException>(error.InnerException);
        }
    }
}
