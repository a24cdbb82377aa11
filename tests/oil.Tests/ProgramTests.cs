/*
 * Drives Program.Main end to end with real argument arrays and checks its exit codes, console text
 * and files. The constructor moves the current directory to a fresh temporary folder, so the
 * relative database and export paths start empty in each test. It also sends Console output into a
 * StringWriter that the tests read or clear.
 */
using System;
using System.IO;
using System.Text;
using Xunit;

namespace oil.Tests
{
    //每个测试在新的临时目录中运行 Program.Main; 改变当前目录的测试都放在这一个类里
    public class ProgramTests : IDisposable
    {
        private readonly string oldDir = Directory.GetCurrentDirectory();
        private readonly StringWriter output = new StringWriter();

        public ProgramTests()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            Directory.SetCurrentDirectory(dir);
            Console.SetOut(output);
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(oldDir);
        }

        [Fact]
        public void AddTwiceThenListShowsNewestFirst()
        {
            Assert.Equal(0, Program.Main(new string[] { "add", "92#", "7.5", "300", "40", "12345", "first" }));
            Assert.Equal(0, Program.Main(new string[] { "add", "95#", "8", "200", "25", "12800" }));
            // Clearing the buffer drops the two save messages, so only the list rows are counted.
            output.GetStringBuilder().Clear();

            Assert.Equal(0, Program.Main(new string[] { "list" }));
            string[] lines = output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(2, lines.Length);
            // StartsWith skips the date column, which depends on the day the test runs. Id 2 on
            // the first line shows that the newest record comes first.
            Assert.StartsWith("2\t95#\t8\t200\t25\t12800\t", lines[0]);
            Assert.StartsWith("1\t92#\t7.5\t300\t40\t12345\t", lines[1]);
        }

        [Fact]
        public void ShowPrintsStoredFieldsAndRefusesUnknownId()
        {
            // A fresh folder has no database, so Id 1 is not found yet.
            Assert.Equal(1, Program.Main(new string[] { "show", "1" }));
            Assert.Contains("没有编号为 1 的记录", output.ToString());
            Program.Main(new string[] { "add", "92#", "7.5", "300", "40", "12345", "first" });
            output.GetStringBuilder().Clear();

            Assert.Equal(0, Program.Main(new string[] { "show", "1" }));
            Assert.Contains("油号: 92#", output.ToString());
            Assert.Contains("备注: first", output.ToString());
            Assert.Equal(1, Program.Main(new string[] { "show", "9" }));
        }

        [Fact]
        public void AddWithNonNumericPriceSavesNothing()
        {
            Assert.Equal(1, Program.Main(new string[] { "add", "92#", "abc", "300", "40", "12345" }));
            Assert.Contains("单价", output.ToString());
            // No database file appears because validation fails before anything is loaded or
            // saved.
            Assert.False(File.Exists("oil.db"));
        }

        [Fact]
        public void ExportWritesTabSeparatedUnicodeFile()
        {
            Program.Main(new string[] { "add", "92#", "7.5", "300", "40", "12345", "first" });

            Assert.Equal(0, Program.Main(new string[] { "export", "out.xls" }));
            // The export is read as UTF-16 text, and every row, including the header, ends with a
            // trailing tab.
            string[] lines = File.ReadAllLines("out.xls", Encoding.Unicode);
            Assert.Equal("编号\t油号\t单价\t金额\t加油量\t里程\t日期\t备注\t", lines[0]);
            Assert.Equal("1\t92#\t7.5\t300\t40\t12345\t" + DataUtil.GetDate() + "\tfirst\t", lines[1]);
            Assert.Equal(2, lines.Length);
        }

        [Fact]
        public void FailedExportOrUnreadableDbIsReportedAndKeepsData()
        {
            // The nodir folder does not exist, so the write fails and Main returns 1.
            Assert.Equal(1, Program.Main(new string[] { "export", Path.Combine("nodir", "out.xls") }));

            File.WriteAllText("oil.db", "not a record list");
            // The garbage database makes Load throw, so add returns 1 and the file keeps its old
            // content.
            Assert.Equal(1, Program.Main(new string[] { "add", "92#", "7.5", "300", "40", "12345" }));
            Assert.Equal("not a record list", File.ReadAllText("oil.db"));
            Assert.Contains("出错", output.ToString());
        }
    }
}
