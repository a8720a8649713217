/*
 * Drives Form1 the way a user would: each test names a click handler, passes the answers its
 * dialogs should receive, and checks the message-box texts that come back. Some tests also call a
 * job method directly through bench.Call, and several read the bench's SQLite copies back with
 * bench.Sqlite. xUnit builds a new JobTests for every test, so every test starts from a fresh
 * bench, and xUnit disposes that bench once the test ends.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Gimapi32_test_cs.Tests
{
    /// <summary>
    /// One test a button of Form1, through its own handler, then the rules and error paths the
    /// jobs rest on.
    /// </summary>
    public class JobTests : IDisposable
    {
        /// <summary>
        /// A new bench is created for each test because xUnit makes one instance per test, and
        /// Dispose below ends it once the test is over.
        /// </summary>
        private readonly Bench bench = new Bench();

        public void Dispose()
        {
            bench.Dispose();
        }

        private static string LibraryFolder
        {
            // Only a trailing '/' is trimmed, so "/run/bin/" becomes "/run/bin" and matches the
            // text the folder box shows; a trailing backslash would stay.
            get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/'); }
        }

        [Fact]
        public void SetLibraryLocationShowsTheChosenFolder()
        {
            // The string after the handler name is the folder the handler is given as if the user
            // had chosen it.
            bench.Click("uiSetGimapi32LibraryLocationButton_Click", LibraryFolder);

            Assert.Equal(LibraryFolder, bench.Form.Controls["uiLibraryFolderTextBox"].Text);
        }

        [Fact]
        public void TheLibraryStillAnswersAfterFoldersAreTypedIntoTheFolderBox()
        {
            var textBox = bench.Form.Controls["uiLibraryFolderTextBox"];

            // Three different values typed in a row, the last of them a folder that does not
            // exist, must not stop the version call below from returning "1.0.0".
            textBox.Text = LibraryFolder;
            textBox.Text = bench.Folder;
            textBox.Text = "no such folder";

            Assert.Equal(new[] { "1.0.0" }, bench.Click("uiGetVersionButton_Click"));
        }

        [Fact]
        public void VersionShowsTheVersionNumber()
        {
            Assert.Equal(new[] { "1.0.0" }, bench.Click("uiGetVersionButton_Click"));
        }

        [Fact]
        public void CheckDiagramExistenceFindsTheDiagramsOfTheReferenceDatabase()
        {
            Assert.Equal(new[] { "Diag found = True", "Diag found = True", "SA count = 2" }, bench.Click("uiCheckDiagExistBtn_Click"));
        }

        [Fact]
        public void CheckDiagramExistenceFindsNothingWhereTheDiagramsAreMissing()
        {
            // Points GIMS_REFDB at the bench's empty.db, where the test expects none of the
            // diagrams to be found and the service-area count to be 0.
            Environment.SetEnvironmentVariable("GIMS_REFDB", bench.InFolder("empty.db"));

            Assert.Equal(new[] { "Diag found = False", "Diag found = False", "SA count = 0" }, bench.Click("uiCheckDiagExistBtn_Click"));
        }

        [Fact]
        public void SetBufferShowsTheDiagramInfo()
        {
            Assert.Equal(new[] { "Sat. Pos = 12.5\nMethod = CO\nBoresights = 2\nContours = 3" }, bench.Click("uiGmSetBufferButton_Click"));
        }

        [Fact]
        public void SetBufferFailsWithoutItsDatabase()
        {
            // File.Delete does not throw when the file is already gone. The failure is matched on
            // the type's name alone, so any exception type named SqliteException passes.
            File.Delete(bench.InFolder(@"c:\projects\gimsdb_update\grefdb.mdb"));

            var error = Assert.ThrowsAny<Exception>(() => bench.Click("uiGmSetBufferButton_Click"));

            Assert.Equal("SqliteException", error.GetType().Name);
        }

        [Fact]
        public void ExportCopiesEveryDiagramOfTheNoticeUnderTheTargetId()
        {
            // Browse takes one answer for each file dialog, in order: first the source database,
            // then the target, matching the two prompts checked below.
            bench.Browse("gims.db", "empty.db");

            var boxes = bench.Click("uiGmNoticeExport_Click", "117500026", "999000001");

            Assert.Equal(new[] { "Choose a source database", "Choose a target database" }, boxes);
            // Each copied row carries the target id 999000001 instead of 117500026. Ordering by
            // diag_type, then area_no, puts CO before GSO before SA, and length(data_block)
            // compares the size of each pattern without comparing its bytes.
            Assert.Equal(
                "999000001|SEA_KU|E|C|0||CO|109\n999000001|SEA_KU|E|C|0||GSO|17\n" +
                "999000001|SEA_KU|E|C|1|PNG MAINLAND|SA|19\n999000001|SEA_KU|E|C|2|PNG ISLANDS|SA|18",
                bench.Sqlite("empty.db", "SELECT ntc_id, beam_name, emi_rcp, co_cross, area_no, area_name, diag_type, length(data_block) FROM diagram ORDER BY diag_type, area_no;"));
            Assert.Equal("999000001|PNG|N|PACIFISAT-6|150.5", bench.Sqlite("empty.db", "SELECT * FROM notice;"));
        }

        [Fact]
        public void ExportCopiesTheDiagramsOfANoticeWithoutServiceAreas()
        {
            // bench.Call runs Export with the source and target folders and files given directly,
            // skipping the dialogs; the two false flags are passed as they stand.
            bench.Call("Export", 112500125, 999000003, bench.Folder, "gims.db", bench.Folder, "empty.db", false, false);

            var diagram = "SELECT beam_name, emi_rcp, co_cross, area_no, diag_type, method, data_block FROM diagram WHERE ntc_id = {0};";
            // The same column query is run on both databases, filtered by the source id and then
            // the target id, so equal text means every diagram was copied unchanged apart from its
            // id.
            Assert.Equal(bench.Sqlite("gims.db", string.Format(diagram, 112500125)), bench.Sqlite("empty.db", string.Format(diagram, 999000003)));
            Assert.Equal("999000003|D|N|TESTSAT-125|12.5", bench.Sqlite("empty.db", "SELECT * FROM notice;"));
        }

        [Fact]
        public void ExportShowsWhyASourceDatabaseCannotBeOpened()
        {
            bench.Browse("missing.db", "empty.db");

            var boxes = bench.Click("uiGmNoticeExport_Click", "117500026", "999000001");

            // Only the last box is checked; it carries the open error code for missing.db.
            Assert.Equal("GIMS private DB open failed with code -33", boxes.Last());
        }

        [Fact]
        public void ExportWithoutOverwritingKeepsTheDiagramsThereAndGoesOn()
        {
            bench.Call("Export", 117500026, 999000001, bench.Folder, "gims.db", bench.Folder, "empty.db", false, false);
            // Every CO row is marked 'XX' so the second export can show whether existing rows were
            // replaced.
            bench.Sqlite("empty.db", "UPDATE diagram SET method = 'XX' WHERE diag_type = 'CO';");

            bench.Call("Export", 117500026, 999000001, bench.Folder, "gims.db", bench.Folder, "empty.db", false, false);

            // A count of 4 means no duplicate rows were added, and 'XX' surviving as the maximum
            // means the edited CO rows were kept rather than rewritten.
            Assert.Equal("4|XX", bench.Sqlite("empty.db", "SELECT count(*), max(method) FROM diagram;"));
        }

        [Fact]
        public void RetrieveAllNoticeIdsGivesTheNoticeOfEachNetwork()
        {
            // Call returns object, so the list is cast back. The ids are sorted before comparing
            // because the test does not depend on their order.
            var noticeIds = (System.Collections.Generic.List<int>)bench.Call("RetrieveAllNoticeIds", bench.Folder, "gims.db");

            Assert.Equal(new[] { 112500125, 117500026, 121061802 }, noticeIds.OrderBy(id => id));
        }

        [Fact]
        public void CompareEllipsesCountsTheRowsAndTheDifferingOrientations()
        {
            // The single box holds one value per line; skipping the first two lines leaves the row
            // count 2 and the count of differing orientations 1.
            var lines = bench.Click("uiCompareEllipseButton_Click").Single().Split('\n');

            Assert.Equal(new[] { "2", "1" }, lines.Skip(2));
        }

        [Fact]
        public void LoadGsoPatternShowsThePatternAndSavesItsWorkbook()
        {
            bench.Browse("gims.db");
            // One second is taken off the start time so that a workbook saved in the same second
            // still counts, given the resolution of file timestamps.
            var started = DateTime.Now.AddSeconds(-1);

            // Mono cannot open the saved workbook through Process.Start, the handler's last line
            Assert.Throws<System.ComponentModel.Win32Exception>(() => bench.Click("uiLoadGSOPattern_Click"));

            // Boxes still holds the message shown before the exception ended the handler.
            Assert.Equal(new[] { "Sat. Pos = 12\nMin Angle=0\nMax Angle=48\nMinGain=-10\nMax Gain=32\nPt Count=5" }, bench.Boxes);
            var workbook = new DirectoryInfo(Path.GetTempPath()).GetFiles("*.tmp.xls")
                .Where(file => file.LastWriteTime >= started).OrderBy(file => file.LastWriteTime).Last();
            // The stub's SaveAs writes one angle and gain pair per row, A1:B5. The first row, 0
            // and 32, matches Min Angle and Max Gain, the last row, 48 and -10, matches Max Angle
            // and MinGain, and the chart line comes last.
            Assert.Equal(new[] { "0\t32", "1\t29", "2\t24.5", "10\t7", "48\t-10", "xlXYScatterLines A1:B5" }, File.ReadAllLines(workbook.FullName));
        }

        [Fact]
        public void LoadGsoPatternSaysWhenTheDiagramIsMissing()
        {
            bench.Browse("empty.db");

            Assert.Equal(new[] { "Diagram not found" }, bench.Click("uiLoadGSOPattern_Click"));
        }

        [Fact]
        public void NgsoListShowsEveryNgsoDiagramOfTheNotice()
        {
            bench.Browse("gims.db");

            // RemoveEmptyEntries drops the empty piece after a trailing newline, and the lines are
            // sorted because the order of the diagrams is not fixed.
            var lines = bench.Click("uiNgsoDiagramsList_Click", "119520001").Single().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);

            Assert.Equal(new[] { "DOWN R ESPAT 3", "DOWN R ESPAT 4", "UP E AGEA 2", "UP E ESPAT 1" }, lines.OrderBy(line => line));
        }

        [Fact]
        public void NgsoListOfANoticeWithoutNgsoDiagramsIsEmpty()
        {
            bench.Browse("gims.db");

            // A notice without NGSO diagrams still shows one box, and its text is empty.
            Assert.Equal(new[] { "" }, bench.Click("uiNgsoDiagramsList_Click", "117500026"));
        }

        [Fact]
        public void NgsoListEndsQuietlyWhenEitherDialogIsCancelled()
        {
            // The first click takes the CANCEL answer at the file dialog. The second gets gims.db,
            // then a null answer at the notice prompt, and both clicks must end without showing
            // any box.
            bench.Browse("CANCEL", "gims.db");

            Assert.Empty(bench.Click("uiNgsoDiagramsList_Click"));
            Assert.Empty(bench.Click("uiNgsoDiagramsList_Click", new string[] { null }));
        }
    }
}
