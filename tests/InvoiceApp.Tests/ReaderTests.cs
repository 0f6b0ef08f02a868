/*
 * Tests the Reader against export XML that each test writes into its own temporary directory,
 * checking results and the messages recorded in MessageBox.Shown. GetUserCount takes the file
 * path, and the tests expect GetUserData and Read to work on that same file afterwards. Faulty
 * files are expected to give null and exactly one message.
 */
using InvoiceApp.DataModel;
using InvoiceApp.XmlReader;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using Xunit;

namespace InvoiceApp.Tests
{
    public class ReaderTests : IDisposable
    {
        // User 7 has two dated measurements, user 9 one. 352526372 is 0x15032024, 369303588 is
        // 0x16032024, 16982052 is 0x1032024 and 16850980 is 0x1012024.
        private const string Export = @"<Export>
  <Header>
    <CounterUser>2</CounterUser>
    <CounterDate>3</CounterDate>
    <SerialNumber>SN-4711</SerialNumber>
    <HardwareVersion>HW 1.2</HardwareVersion>
    <SoftwareVersion>SW 3.4</SoftwareVersion>
    <CalDate>16850980</CalDate>
    <Code>165</Code>
  </Header>
  <UserCounter>
    <UserCounter1><Number>7</Number><CounterTime>4</CounterTime><CounterMeasure>12</CounterMeasure></UserCounter1>
    <UserCounter2><Number>9</Number><CounterTime>2</CounterTime><CounterMeasure>5</CounterMeasure></UserCounter2>
  </UserCounter>
  <UserDate>
    <UserDate1><Number>7</Number><MeasureDate>352526372</MeasureDate></UserDate1>
    <UserDate2><Number>9</Number><MeasureDate>16982052</MeasureDate></UserDate2>
    <UserDate3><Number>7</Number><MeasureDate>369303588</MeasureDate></UserDate3>
  </UserDate>
</Export>";

        /// <summary>
        /// Each test gets a fresh instance and so its own subdirectory, which Dispose removes
        /// afterwards.
        /// </summary>
        private readonly string _Directory = Directory.CreateTempSubdirectory("InvoiceApp").FullName;

        public ReaderTests()
        {
            // Shown is a static list that outlives each test, so it is emptied here for
            // Assert.Empty and Assert.Single to see only this test's messages.
            MessageBox.Shown.Clear();
        }

        public void Dispose()
        {
            // The recursive flag also removes export.xml, since deleting a directory that still
            // holds files throws.
            Directory.Delete(_Directory, true);
        }

        private string WriteFile(string content)
        {
            // The name is fixed, so a second WriteFile in one test overwrites the first file.
            string path = Path.Combine(_Directory, "export.xml");
            File.WriteAllText(path, content);
            return path;
        }

        [Fact]
        public void OpenFileListsEveryUserWithTheirDates()
        {
            List<UserModel> users = new Reader().GetUserCount(WriteFile(Export)).ToList();

            Assert.Empty(MessageBox.Shown);
            // Users follow the UserCounter order, and MeasureSum comes from CounterMeasure, 12 and
            // 5.
            Assert.Equal(new[] { 7, 9 }, users.Select(user => user.ID));
            Assert.Equal(new[] { 12, 5 }, users.Select(user => user.MeasureSum));
            Assert.All(users, user =>
            {
                Assert.Equal("SN-4711", user.CaseID);
                Assert.Equal("HW 1.2", user.HardwareVersion);
                Assert.Equal("SW 3.4", user.SoftwareVersion);
                // CalDate 16850980 is 0x1012024, which gives day 01, month 01, year 2024.
                Assert.Equal("01.01.2024", user.LastCal);
            });
            // User 7 collects UserDate1 and UserDate3 in file order, numbered from 1 with two
            // spaces after the parenthesis.
            Assert.Equal(new[] { "1)  15.03.2024", "2)  16.03.2024" }, users[0].arrDate);
            Assert.Equal(new[] { "1)  01.03.2024" }, users[1].arrDate);
        }

        [Fact]
        public void FirstAndLastDateOfUsersWithSeveralDatesAndWithOne()
        {
            List<UserModel> users = new Reader().GetUserCount(WriteFile(Export)).ToList();

            Assert.Equal("15.03.2024", users[0].FirstDate);
            Assert.Equal("16.03.2024", users[0].LastDate);
            Assert.Equal("01.03.2024", users[1].FirstDate);
            // A user with a single date gets an empty LastDate rather than a repeat of the first.
            Assert.Equal("", users[1].LastDate);
        }

        [Fact]
        public void GetUserDataReadsTheFileThatGetUserCountOpened()
        {
            Reader reader = new Reader();
            reader.GetUserCount(WriteFile(Export));

            IEnumerable<string> data = reader.GetUserData().Select(item => item.ID + " " + item.Date);

            // Items come in UserDate order, so user 7's two dates sit on either side of user 9's
            // date.
            Assert.Equal(new[] { "7 15.03.2024", "9 01.03.2024", "7 16.03.2024" }, data);
        }

        // A header with CounterUser but without CounterDate.
        private const string OneCounter = "<Export><Header><CounterUser>1</CounterUser><Code>165</Code></Header></Export>";

        /// <summary>
        /// Each row pairs the file content with the start of the expected message, from a missing
        /// Code element to a Code of 166.
        /// </summary>
        public static IEnumerable<object[]> FaultyFiles => new[]
        {
            new object[] { null, "Datei im Verzeichnis : " },
            new object[] { "kein XML", "Datei : " },
            new object[] { "<Export><Header><Code>165</Code></Header></Export>", "Falsches Format oder falsche Datensätze" },
            new object[] { OneCounter, "Falsches Format oder falsche Datensätze" },
            new object[] { Export.Replace("<Code>165</Code>", ""), "Falsches Format oder falsche Datensätze" },
            new object[] { Export.Replace("<Code>165</Code>", "<Code>166</Code>"), "Achtung XML nicht kompatibel" }
        };

        // A null content stands for a file that doesn't exist.
        [Theory]
        [MemberData(nameof(FaultyFiles))]
        public void FaultyFileShowsOneMessageAndGivesNull(string content, string message)
        {
            string path = content == null ? Path.Combine(_Directory, "missing.xml") : WriteFile(content);

            Assert.Null(new Reader().GetUserCount(path));
            // Assert.Single fails on zero or several messages, and only the start of the text is
            // compared.
            Assert.StartsWith(message, Assert.Single(MessageBox.Shown));
        }

        // GetUserData and Read load the file that GetUserCount was given, after its message.
        [Theory]
        [InlineData(null)]
        [InlineData(OneCounter)]
        public void GetUserDataOfAFaultyFileGivesNull(string content)
        {
            Reader reader = new Reader();
            reader.GetUserCount(content == null ? Path.Combine(_Directory, "missing.xml") : WriteFile(content));

            Assert.Null(reader.GetUserData());
        }

        [Fact]
        public void ReadOfAMissingFileStops()
        {
            Reader reader = new Reader();
            reader.GetUserCount(Path.Combine(_Directory, "missing.xml"));

            // Record.Exception gives null when the call returns without throwing.
            Assert.Null(Record.Exception(reader.Read));
        }

        [Theory]
        [InlineData(0x15032024, "15.03.2024")]
        [InlineData(0x1032024, "01.03.2024")]
        public void ConvertToDateReadsHexDigitsAsDayMonthYear(int date, string expected)
        {
            // The hex digits are read as day, month and year, so 0x1032024 has a one-digit day
            // that comes out padded to 01.
            Assert.Equal(expected, new Reader().ConvertToDate(date));
        }

        [Fact]
        public void ConvertToTimeCountsThirtySecondsAMeasurement()
        {
            // Four measurements of thirty seconds each make 120 seconds, shown as 00:02:00.
            Assert.Equal("00:02:00", new Reader().ConvertToTime("4"));
        }
    }
}
