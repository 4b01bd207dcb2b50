/*
 * Tests DownLoadPrintDll.DownLoad against a TdsServer backed by a temporary SQLite file, and in
 * one case follows it with Print. Each test puts template and mapping rows straight into SQLite
 * through StandInDatabase.Execute. It then runs DownLoad and checks the return value, ErrMsg, the
 * saved .btw file, or the Model and RelationData it loaded. xUnit shares one StandInDatabase
 * across all tests in the class, so each test uses its own part, template names and IDs. Any test
 * that changes the shared folder or schema restores it in a finally block.
 */
using System;
using System.Configuration;
using System.IO;
using System.Text;
using Microsoft.Data.Sqlite;
using SqlServer;
using Xunit;

namespace DownLoadPrintDll.Tests
{
    /// <summary>
    /// The SQL Server stand-in on the port App.config names, on a fresh SQLite file made from
    /// sql/barcodedb.sql, and an empty TemplateSavePath folder.
    /// </summary>
    public class StandInDatabase : IDisposable
    {
        /// <summary>
        /// A fresh GUID name means the file never exists yet, so the TdsServer constructor runs
        /// barcodedb.sql on it.
        /// </summary>
        public readonly string DatabaseFile = Path.Combine(Path.GetTempPath(), "barcodedb-" + Guid.NewGuid().ToString("N") + ".sqlite");
        public readonly string SaveFolder = ConfigurationManager.AppSettings["TemplateSavePath"];
        private readonly TdsServer server;

        public StandInDatabase()
        {
            // Deleting and recreating empties the folder, so files from an earlier run cannot leak
            // in. For example, an old printer.txt would get the new label appended to it and break
            // the exact-text check in the first test.
            if (Directory.Exists(SaveFolder))
            {
                Directory.Delete(SaveFolder, true);
            }
            Directory.CreateDirectory(SaveFolder);
            server = new TdsServer(DatabaseFile, Path.Combine(AppContext.BaseDirectory, "barcodedb.sql"));
            // DBServer holds "host,port", and the text after the first comma is the port the
            // server listens on.
            server.Start(int.Parse(ConfigurationManager.AppSettings["DBServer"].Split(',')[1]));
        }

        /// <summary>
        /// Runs SQL straight on the SQLite file, with values as parameters $0, $1, ...
        /// </summary>
        public void Execute(string sql, params object[] values)
        {
            // Goes straight to SQLite, not over TDS, so setup does not depend on the code under
            // test; byte[] values are stored as blobs.
            using (SqliteConnection db = new SqliteConnection("Data Source=" + DatabaseFile))
            {
                db.Open();
                SqliteCommand command = db.CreateCommand();
                command.CommandText = sql;
                for (int i = 0; i < values.Length; i++)
                {
                    command.Parameters.AddWithValue("$" + i, values[i]);
                }
                command.ExecuteNonQuery();
            }
        }

        public void Dispose()
        {
            server.Dispose();
            // Pooled SQLite connections can keep the file open, so they are released before the
            // delete.
            SqliteConnection.ClearAllPools();
            File.Delete(DatabaseFile);
        }
    }

    public class DownLoadTests : IClassFixture<StandInDatabase>
    {
        /// <summary>
        /// Three substrings, A, B and C, one "Name=Value" line each, as Documents.Open reads them.
        /// </summary>
        private static readonly byte[] TemplateFile = Encoding.UTF8.GetBytes("A=a0\nB=b0\nC=c0\n");
        private readonly StandInDatabase db;

        public DownLoadTests(StandInDatabase db)
        {
            this.db = db;
        }

        /// <summary>
        /// ValidDate is now plus validFromDays, and InValidDate is two days later. For example, -1
        /// gives a window from yesterday to tomorrow, which contains now, while 1 gives a window
        /// that starts tomorrow.
        /// </summary>
        private void AddTemplate(string part, string templateName, int validFromDays, int isvalid)
        {
            db.Execute("INSERT INTO tblBarcodeMasterTemplate (TemplateName, VersionID, ProductCode, UpcType, BartenderFile, CreateUser, CreateDate, ValidDate, InValidDate, Isvalid)"
                + " VALUES ($0, '1', $1, 'EAN13', $2, 'tester', $3, $3, $4, $5)",
                templateName, part, TemplateFile, Day(validFromDays), Day(validFromDays + 2), isvalid);
        }

        /// <summary>
        /// The same id keys the assoc row and the details row, so the two are linked. model names a
        /// template substring and relationData names the job value that fills it.
        /// </summary>
        private void AddMapping(long id, string templateName, string model, string relationData)
        {
            db.Execute("INSERT INTO tblBarcodeTemplAssocData (TemplateAssocDataID, RelationTable, RelationData, RelationName, UpcType, IsStoredProcedure, Isvalid)"
                + " VALUES ($0, 'tblLabel', $1, $1, 'EAN13', 0, 1)", id, relationData);
            db.Execute("INSERT INTO tblBarcodeTemplateDetails (TemplateDetailsID, TemplateName, VersionID, UpcType, Model, TemplateAssocDataID, ModelValue, Isvalid)"
                + " VALUES ($0, $1, '1', 'EAN13', $2, $0, '', 1)", id, templateName, model);
        }

        private static string Day(int days)
        {
            // Has no fractional seconds, but the same text layout as GETDATE().
            return DateTime.Now.AddDays(days).ToString("yyyy-MM-dd HH:mm:ss");
        }

        private static DownLoadPrintDll NewJob(string part)
        {
            DownLoadPrintDll job = new DownLoadPrintDll();
            job.ProductId = part;
            job.UpcType = "EAN13";
            return job;
        }

        [Fact]
        public void DownLoad_SavesTemplateAndLoadsFieldMap_ThenPrintFillsLabel()
        {
            AddTemplate("P-OK", "T_OK", -1, 1);
            AddMapping(11, "T_OK", "B", "WorkerNum");
            AddMapping(12, "T_OK", "A", "UpcId");
            DownLoadPrintDll job = NewJob("P-OK");

            Assert.Equal(1, job.DownLoad());

            Assert.Equal(TemplateFile, File.ReadAllBytes(Path.Combine(db.SaveFolder, "T_OK.btw")));
            // The mappings are returned in the order they were inserted, B before A.
            Assert.Equal(new[] { "B", "A" }, job.Model);
            Assert.Equal(new[] { "WorkerNum", "UpcId" }, job.RelationData);

            string printer = Path.Combine(db.SaveFolder, "printer.txt");
            job.Printer = printer;
            job.WorkerNum = "W01";
            job.UpcValue = "6901234567892";
            Assert.Equal(1, job.Print());
            // The label follows template order, and C, which has no mapping, keeps its template
            // value c0.
            Assert.Equal("A=6901234567892\nB=W01\nC=c0\n\n", File.ReadAllText(printer));
        }

        [Fact]
        public void DownLoad_ReturnsZero_WhenPartHasNoValidTemplate()
        {
            AddTemplate("P-LATE", "T_LATE", 1, 1);
            AddTemplate("P-OFF", "T_OFF", -1, 0);

            // The three parts cover no template row, a row not yet valid, and a row with Isvalid
            // 0; each must give the same message.
            foreach (string part in new[] { "P-NONE", "P-LATE", "P-OFF" })
            {
                DownLoadPrintDll job = NewJob(part);
                Assert.Equal(0, job.DownLoad());
                Assert.Equal("找不到零件[" + part + "]的模版文件！", job.ErrMsg);
            }
        }

        [Fact]
        public void DownLoad_ReturnsZero_WhenTemplateHasNoFieldMap()
        {
            AddTemplate("P-BARE", "T_BARE", -1, 1);
            DownLoadPrintDll job = NewJob("P-BARE");

            Assert.Equal(0, job.DownLoad());
            Assert.Equal("找不到零件[P-BARE]的模版信息！", job.ErrMsg);
        }

        [Fact]
        public void DownLoad_ReturnsZero_WhenSaveFolderIsMissing()
        {
            Directory.Delete(db.SaveFolder, true);
            try
            {
                DownLoadPrintDll job = NewJob("P-OK");
                Assert.Equal(0, job.DownLoad());
                Assert.Equal("模版文件的保存路径不存在！", job.ErrMsg);
            }
            finally
            {
                // The fixture is shared, so later tests need the folder back.
                Directory.CreateDirectory(db.SaveFolder);
            }
        }

        [Fact]
        public void DownLoad_KeepsExistingLocalTemplate()
        {
            AddTemplate("P-KEEP", "T_KEEP", -1, 1);
            AddMapping(21, "T_KEEP", "A", "ProductId");
            string local = Path.Combine(db.SaveFolder, "T_KEEP.btw");
            File.WriteAllText(local, "A=local\n");

            // A .btw file already in the folder is left as it is, not overwritten by the database
            // copy.
            Assert.Equal(1, NewJob("P-KEEP").DownLoad());
            Assert.Equal("A=local\n", File.ReadAllText(local));
        }

        [Fact]
        public void DownLoad_ReturnsDatabaseError_WhenAssocDataTableIsMissing()
        {
            AddTemplate("P-NOMAP", "T_NOMAP", -1, 1);
            // The rename makes the mapping query fail. SQLite's message then travels back as an
            // ERROR token and ends up in ErrMsg.
            db.Execute("ALTER TABLE tblBarcodeTemplAssocData RENAME TO tblAssocDataAway");
            try
            {
                DownLoadPrintDll job = NewJob("P-NOMAP");
                Assert.Equal(0, job.DownLoad());
                Assert.Contains("no such table: tblBarcodeTemplAssocData", job.ErrMsg);
            }
            finally
            {
                db.Execute("ALTER TABLE tblAssocDataAway RENAME TO tblBarcodeTemplAssocData");
            }
        }
    }
}
