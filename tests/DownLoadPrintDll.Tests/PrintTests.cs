/*
 * Tests Print on its own, with no database, and DownLoad's checks on its arguments. Print is given
 * TemplatePath, Model and RelationData directly, and the label is checked in the text file named
 * by Printer. xUnit creates a new instance for each test, so each one gets its own temporary
 * folder, which Dispose deletes.
 */
using System;
using System.IO;
using Xunit;

namespace DownLoadPrintDll.Tests
{
    public class PrintTests : IDisposable
    {
        private readonly string folder = Directory.CreateTempSubdirectory("printtests").FullName;

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private string WriteTemplate()
        {
            string path = Path.Combine(folder, "T1.btw");
            File.WriteAllText(path, "A=a0\nB=b0\nC=c0\n");
            return path;
        }

        [Fact]
        public void Print_FillsMappedSubstringsAndAppendsLabelToPrinter()
        {
            string template = WriteTemplate();
            string printer = Path.Combine(folder, "printer.txt");
            DownLoadPrintDll job = new DownLoadPrintDll();
            job.TemplatePath = template;
            job.Model = new[] { "A", "B" };
            job.RelationData = new[] { "ProductId", "CustomerSN" };
            job.Printer = printer;
            job.ProductId = "P100";
            job.CustomerSN = "SN-7";

            Assert.Equal(1, job.Print());

            Assert.Equal("A=P100\nB=SN-7\nC=c0\n\n", File.ReadAllText(printer));
            // Print leaves the template file unchanged, because Close does not save.
            Assert.Equal("A=a0\nB=b0\nC=c0\n", File.ReadAllText(template));
        }

        [Fact]
        public void Print_ReturnsZeroWithReason_WhenItCannotPrint()
        {
            DownLoadPrintDll noMappings = new DownLoadPrintDll();
            noMappings.TemplatePath = WriteTemplate();
            // Empty mapping arrays are rejected with the expected message.
            noMappings.Model = new string[0];
            noMappings.RelationData = new string[0];
            Assert.Equal(0, noMappings.Print());
            Assert.Equal("传入的参数个数不正确！", noMappings.ErrMsg);

            DownLoadPrintDll notDownLoaded = new DownLoadPrintDll();
            Assert.Equal(0, notDownLoaded.Print());
            Assert.NotEqual("", notDownLoaded.ErrMsg);

            DownLoadPrintDll missingTemplate = new DownLoadPrintDll();
            missingTemplate.TemplatePath = Path.Combine(folder, "missing.btw");
            missingTemplate.Model = new[] { "A" };
            missingTemplate.RelationData = new[] { "ProductId" };
            missingTemplate.Printer = Path.Combine(folder, "printer.txt");
            Assert.Equal(0, missingTemplate.Print());
            // Opening the missing template fails before anything is written, so no printer file
            // appears.
            Assert.False(File.Exists(missingTemplate.Printer));
        }

        [Fact]
        public void DownLoad_ReturnsZeroWithReason_WhenPartOrUpcTypeIsMissing()
        {
            DownLoadPrintDll noPart = new DownLoadPrintDll();
            noPart.UpcType = "EAN13";
            Assert.Equal(0, noPart.DownLoad());
            Assert.Equal("未传入零件代码参数！", noPart.ErrMsg);

            DownLoadPrintDll blankUpcType = new DownLoadPrintDll();
            blankUpcType.ProductId = "P100";
            // A UpcType made only of spaces counts as missing.
            blankUpcType.UpcType = "  ";
            Assert.Equal(0, blankUpcType.DownLoad());
            Assert.Equal("未传入UPC类型参数！", blankUpcType.ErrMsg);
        }
    }
}
