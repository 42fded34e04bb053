/*
 * Checks small helpers of the common library: the id-to-name mappings of LogTypeHelper, Bit's
 * conversion between a number and eight bits, Target's joining of addresses, and Logging's output.
 * The two Logging tests write to real places: a log file named by date in the app's base folder,
 * and an event log that Mono keeps in files under a temporary folder chosen through
 * MONO_EVENTLOG_TYPE.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using Renneren.Platform.Common.Library.Discovery;
using Renneren.Platform.Common.Library.Utilities;
using Xunit;

namespace RennerenPlatform.Tests
{
    public class CommonLibraryTests
    {
        [Fact]
        public void LogTypeHelper_maps_ids_to_names_and_unknown_ids_to_empty()
        {
            // Ids outside the mapped range, such as 9 here and 0 below, give an empty string.
            Assert.Equal(new[] { "User", "Gui", "Service", "Alert", "Notification", "" },
                new[] { 1, 2, 3, 4, 5, 9 }.Select(LogTypeHelper.getLogTypeName));
            Assert.Equal(new[] { "Info", "Warning", "Critical", "Up", "Down", "" },
                new[] { 1, 2, 3, 4, 5, 0 }.Select(LogTypeHelper.getSeverityName));
        }

        [Fact]
        public void Bit_round_trips_a_byte_most_significant_first_and_refuses_out_of_range()
        {
            // Eight entries, most significant bit first: 5 is 101 in binary and becomes
            // 0,0,0,0,0,1,0,1.
            var bits = Bit.FromInt(5);
            Assert.Equal(new[] { 0, 0, 0, 0, 0, 1, 0, 1 }, bits.Select(b => b.Value));
            // Every value from 0 to 255 must come back unchanged through both conversions.
            for (int i = 0; i <= 255; i++)
                Assert.Equal(i, Bit.FromBitArr(Bit.FromInt(i)));
            // Values outside 0 to 255 give null instead of bits.
            Assert.Null(Bit.FromInt(-1));
            Assert.Null(Bit.FromInt(256));
        }

        [Fact]
        public void Target_joins_addresses_with_single_spaces()
        {
            Assert.Equal("10.0.0.1 10.0.0.2", new Target(new[] { IPAddress.Parse("10.0.0.1"), IPAddress.Parse("10.0.0.2") }).ToString());
            Assert.Equal("a b c", new Target(new[] { "a", "b", "c" }).ToString());
            Assert.Equal("127.0.0.1", new Target(IPAddress.Loopback).ToString());
            // A default Target holds no addresses, and its text is null rather than empty.
            Assert.Null(default(Target).ToString());
        }

        [Fact]
        public void Logging_appends_to_the_days_log_file_behind_its_prefix()
        {
            var logging = new Logging();
            var message = "disk check failed " + Guid.NewGuid();
            logging.WriteToLogFile(message);

            var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, logging.sErrorTime + ".log");
            // Year, month and day are joined without zero padding, so 1 March 2026 gives "202631".
            Assert.Equal(DateTime.Now.Year + "" + DateTime.Now.Month + DateTime.Now.Day, logging.sErrorTime);
            // Each line written is the sLogFormat prefix followed directly by the message.
            Assert.Contains(logging.sLogFormat + message, File.ReadAllLines(file));
        }

        [Fact]
        public void Logging_writes_an_entry_to_the_event_log()
        {
            var dir = Path.Combine(Path.GetTempPath(), "eventlog-" + Guid.NewGuid());
            // Mono then keeps the event log as files in this folder, so the test writes no system
            // log.
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + dir);
            var message = "service stopped " + Guid.NewGuid();

            new Logging().WriteToEventLog("Renneren Platform", "RennerenTests", message, EventLogEntryType.Warning);

            var entries = new EventLog("Renneren Platform").Entries.Cast<EventLogEntry>();
            Assert.Contains(entries, e => e.Message == message && e.Source == "RennerenTests" && e.EntryType == EventLogEntryType.Warning);
        }
    }
}
