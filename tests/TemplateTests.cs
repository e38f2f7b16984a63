/*
 * Works the template features of ExcelTemplateParser against the FtpServer and the shared test
 * Excel. These are listing, downloading, backing up, deleting and uploading ledger files, and
 * opening templates with a per-template local version check. They also cover the template and
 * category catalogue and the generated version numbers. Local versions live in the TemplateVersion
 * office setting. WithoutTemplateVersions clears that setting before and after an action, so
 * nothing recorded by another test decides whether a download happens. Catalogue records that a
 * test creates are deleted in finally blocks.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Brivovo.Renmevio.Excel.BLL.ExcelTemplate;
using Brivovo.Renmevio.Excel.BLL.OfficeData.Schema;
using Brivovo.Renmevio.Office.Core.Consts;
using Brivovo.Renmevio.Office.Data.Entity;
using ExcelHost;
using Xunit;

namespace Brivovo.Renmevio.Excel.BLL.Tests
{
    /// <summary>
    /// xUnit creates one FtpServer for all tests of the class and passes it to each new instance.
    /// </summary>
    public class TemplateTests : IClassFixture<FtpServer>
    {
        private readonly FtpServer _ftp;

        public TemplateTests(FtpServer ftp)
        {
            _ftp = ftp;
            var started = TestHost.Excel;
        }

        private static void WithoutTemplateVersions(System.Action action)
        {
            // Clearing the key on both sides means the action starts with no template recorded as
            // local and leaves none behind.
            OfficeSettingsOperator.DefaultInstance.Remove(new List<string> { ConstOfficeSettings.TemplateVersion });
            try
            {
                action();
            }
            finally
            {
                OfficeSettingsOperator.DefaultInstance.Remove(new List<string> { ConstOfficeSettings.TemplateVersion });
            }
        }

        [Fact]
        public void LedgersAreListedDownloadedMovedToBackupAndDeleted()
        {
            // Only .cdr files count as ledgers, so notes.txt stays out of the list.
            File.WriteAllText(Path.Combine(_ftp.Root, "ledger", "a.cdr"), "ledger a");
            File.WriteAllText(Path.Combine(_ftp.Root, "ledger", "notes.txt"), "not a ledger");

            Assert.Equal(new[] { "a.cdr" }, ExcelTemplateParser.GetFileList());

            // A download lands under JobConst.LocalRootPath and JobConst.RelativePath with the
            // same file name; a file missing on the server gives an empty string.
            var local = ExcelTemplateParser.DownloadFile(_ftp.Uri("ledger/a.cdr"));
            Assert.Equal(Path.Combine(JobConst.LocalRootPath, JobConst.RelativePath, "a.cdr"), local);
            Assert.Equal("ledger a", File.ReadAllText(local));
            Assert.Equal(string.Empty, ExcelTemplateParser.DownloadFile(_ftp.Uri("ledger/missing.cdr")));

            // The backup moves the file into the bak folder under a name matching a.cdr.*.bak,
            // with its content unchanged.
            Assert.True(ExcelTemplateParser.MoveTOBackUp(_ftp.Uri("ledger/a.cdr")));
            Assert.False(File.Exists(Path.Combine(_ftp.Root, "ledger", "a.cdr")));
            Assert.Equal("ledger a", File.ReadAllText(Directory.GetFiles(Path.Combine(_ftp.Root, "ledger", "bak"), "a.cdr.*.bak").Single()));

            ExcelTemplateParser.DeleteFile(_ftp.Uri("ledger/notes.txt"));
            Assert.False(File.Exists(Path.Combine(_ftp.Root, "ledger", "notes.txt")));
            // After the move and the delete, no ledger is left to list.
            Assert.Empty(ExcelTemplateParser.GetFileList());
        }

        [Fact]
        public void FilesAndTheCurrentWorkbookAreUploaded()
        {
            var file = Path.Combine(_ftp.Folder, "up.cdr");
            File.WriteAllText(file, "uploaded");
            // UploadFile puts the file at the server root under its own name.
            Assert.True(ExcelTemplateParser.UploadFile(new FileInfo(file)));
            Assert.Equal("uploaded", File.ReadAllText(Path.Combine(_ftp.Root, "up.cdr")));

            // Creates the local folder that downloads use before the current workbook is saved as
            // book.cdr and uploaded.
            Directory.CreateDirectory(Path.Combine(JobConst.LocalRootPath, JobConst.RelativePath));
            var sheet = TestHost.NewSheet();
            sheet.GetCell("A1").Value = "saved";
            Assert.True(ExcelTemplateParser.SaveAndUploadCurrentFile("book.cdr"));
            // The uploaded file holds cell A1 and its value separated by a tab.
            Assert.Contains("A1\tsaved", File.ReadAllText(Path.Combine(_ftp.Root, "book.cdr")));
        }

        [Fact]
        public void TemplateIsDownloadedWhenItsVersionChangedAndOpenedLocallyOtherwise()
        {
            WithoutTemplateVersions(() =>
            {
                // RelativePath holds the full FTP address of t.cdr, and the record starts at
                // version v1.
                var info = new OfficeTemplateInfo { TempNum = "T-OPEN", TempName = "open test", CategoryCode = "C9", RelativePath = _ftp.Uri("t.cdr"), VerNum = "v1" };
                Assert.True(ExcelTemplateParser.CreateNewTemplateInfo(info));
                try
                {
                    var server = Path.Combine(_ftp.Root, "t.cdr");
                    // The file text gives a sheet name in brackets and then one tab-separated cell
                    // per line, which is how A1 is read back below.
                    File.WriteAllText(server, "[Sheet1]\nA1\ttemplate v1\n");
                    // With no local version recorded, opening by id downloads v1 and records it.
                    ExcelTemplateParser.OpenExcelTemplateById(info.Id);
                    Assert.Equal("template v1", ActiveSheet().Text(1, 1));
                    Assert.True(ExcelTemplateParser.CompareLocalVersion(info.Id, "v1"));

                    // The server file changes but the catalogue still says v1, so opening by
                    // TempNum uses the local copy and still shows the v1 text.
                    File.WriteAllText(server, "[Sheet1]\nA1\ttemplate v2\n");
                    ExcelTemplateParser.OpenExcelTemplateByTempNum("T-OPEN");
                    Assert.Equal("template v1", ActiveSheet().Text(1, 1));

                    // Raising the version in the info passed in makes OpenExcelTemplate download
                    // again and record v2 in place of v1.
                    info.VerNum = "v2";
                    ExcelTemplateParser.OpenExcelTemplate(info);
                    Assert.Equal("template v2", ActiveSheet().Text(1, 1));
                    Assert.True(ExcelTemplateParser.CompareLocalVersion(info.Id, "v2"));
                    Assert.False(ExcelTemplateParser.CompareLocalVersion(info.Id, "v1"));

                    // With the server file gone, v3 cannot be fetched, and the recorded version is
                    // not moved to v3.
                    File.Delete(server);
                    info.VerNum = "v3";
                    ExcelTemplateParser.OpenExcelTemplate(info);
                    Assert.False(ExcelTemplateParser.CompareLocalVersion(info.Id, "v3"));
                }
                finally
                {
                    ExcelTemplateParser.DeleteTemplateInfo(info.Id);
                    // Opening templates activates their workbooks, so the first workbook is made
                    // active again for the other tests.
                    TestHost.Excel.Workbooks.Cast<ExcelWorkbook>().First().Activate();
                }
            });
        }

        private static ExcelWorksheet ActiveSheet()
        {
            return (ExcelWorksheet)TestHost.Excel.ActiveSheet;
        }

        [Fact]
        public void CatalogueKeepsTemplatesAndTheirCategories()
        {
            var info = new OfficeTemplateInfo { TempNum = "T-CAT", TempName = "日报", CategoryCode = "C1", RelativePath = "ledger/r.cdr", VerNum = "EC1-0001" };
            Assert.True(ExcelTemplateParser.CreateNewTemplateInfo(info));
            try
            {
                Assert.Equal("日报", ExcelTemplateParser.SelectTemplateInfoById(info.Id).TempName);
                // The name check takes a name, a category and an id to leave out. The record's own
                // id excludes it, and the same name in C2 does not clash.
                Assert.True(ExcelTemplateParser.CheckTemplateNameIsExist("日报", "C1", null));
                Assert.False(ExcelTemplateParser.CheckTemplateNameIsExist("日报", "C1", info.Id));
                Assert.False(ExcelTemplateParser.CheckTemplateNameIsExist("日报", "C2", null));

                // Within category C1, EC1-0001 becomes EC1-0002, as the assertion on the saved
                // record confirms.
                info.VerNum = ExcelTemplateParser.GenerateNewVersion("C1", info.VerNum);
                Assert.True(ExcelTemplateParser.UpdateTemplateInfo(info));
                Assert.True(ExcelTemplateParser.ChanageTemplateInfoStatus(info.Id, 2));
                var saved = ExcelTemplateParser.SelectTemplateInfoByTempNum("T-CAT");
                Assert.Equal("EC1-0002", saved.VerNum);
                Assert.Equal(2, saved.TempStatus);
                // GetTemplateList takes a comma-separated list of categories, spaces allowed, and
                // finds the record only when C1 is in the list.
                Assert.Equal(1, ExcelTemplateParser.GetTemplateList("C1, C3").Rows.Count);
                Assert.Equal(0, ExcelTemplateParser.GetTemplateList("C3").Rows.Count);
            }
            finally
            {
                Assert.True(ExcelTemplateParser.DeleteTemplateInfo(info.Id));
            }
            // Once the record is deleted, the lookup gives null and a status change reports
            // failure.
            Assert.Null(ExcelTemplateParser.SelectTemplateInfoById(info.Id));
            Assert.False(ExcelTemplateParser.ChanageTemplateInfoStatus(info.Id, 1));

            // A category is found by its TYPECODE in the table from GetTemplateCategoryList, then
            // renamed and deleted by its ID column.
            Assert.True(ExcelTemplateParser.CreateTemplateTypeInfo("月报", "TC1", "TC0"));
            var id = (string)ExcelTemplateParser.GetTemplateCategoryList().Select("TYPECODE = 'TC1'").Single()["ID"];
            Assert.True(ExcelTemplateParser.UpdateTemplateTypeInfo(id, "月度报表", "TC1", "TC0"));
            Assert.Equal("月度报表", ExcelTemplateParser.GetTemplateCategoryList().Select("ID = '" + id + "'").Single()["TYPENAME"]);
            Assert.True(ExcelTemplateParser.DeleteNewRecordType(id));
            Assert.Empty(ExcelTemplateParser.GetTemplateCategoryList().Select("TYPECODE = 'TC1'"));
        }

        [Fact]
        public void NewVersionsCountUpWithinTheCategory()
        {
            // Versions have the form "E", category, "-", four-digit counter. With no previous
            // version the counter starts at 0001, EC1-0009 becomes EC1-0010, and a previous value
            // not in that form starts again at 0001.
            Assert.Equal("EC1-0001", ExcelTemplateParser.GenerateNewVersion("C1", null));
            Assert.Equal("EC1-0010", ExcelTemplateParser.GenerateNewVersion("C1", "EC1-0009"));
            Assert.Equal("EC2-0001", ExcelTemplateParser.GenerateNewVersion("C2", "unversioned"));
        }

        [Fact]
        public void LocalVersionsAreRecordedPerTemplate()
        {
            WithoutTemplateVersions(() =>
            {
                // Each template keeps its own version: updating T1 replaces v1 with v2, and adding
                // T2 leaves T1 unchanged.
                Assert.False(ExcelTemplateParser.CompareLocalVersion("T1", "v1"));
                ExcelTemplateParser.UpdateLocalVersionConfig("T1", "v1");
                Assert.True(ExcelTemplateParser.CompareLocalVersion("T1", "v1"));
                ExcelTemplateParser.UpdateLocalVersionConfig("T1", "v2");
                Assert.True(ExcelTemplateParser.CompareLocalVersion("T1", "v2"));
                Assert.False(ExcelTemplateParser.CompareLocalVersion("T2", "v2"));
                ExcelTemplateParser.UpdateLocalVersionConfig("T2", "v1");
                Assert.True(ExcelTemplateParser.CompareLocalVersion("T2", "v1"));
                Assert.True(ExcelTemplateParser.CompareLocalVersion("T1", "v2"));

                OfficeSettingsOperator.DefaultInstance.Remove(new List<string> { ConstOfficeSettings.TemplateVersion });
                // UpdateLocalTset writes id_version pairs joined by "|", one per template, and a
                // later call for the same id replaces its pair. So T2 set to 1 and then 2 ends as
                // T2_2.
                ExcelTemplateParser.UpdateLocalTset("T1", "1");
                ExcelTemplateParser.UpdateLocalTset("T2", "1");
                ExcelTemplateParser.UpdateLocalTset("T2", "2");
                Assert.Equal("T1_1|T2_2", OfficeSettingsOperator.DefaultInstance.GetConfiguration(ConstOfficeSettings.TemplateVersion).Value);
            });
        }
    }
}
