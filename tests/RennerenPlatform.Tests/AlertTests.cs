using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Renneren.Platform.AlertService.Utils;
using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Repository;
using Xunit;

namespace RennerenPlatform.Tests
{
    // Needs the Elasticsearch stand-in and the SMTP server on 127.0.0.1:2525 whose output goes to SmtpLog (see the README).
    public class AlertTests
    {
        /// <summary>
        /// The SMTP server appends every message to this one file; MailSubjects splits it on the
        /// server's separator line.
        /// </summary>
        const string SmtpLog = "/tmp/renneren-smtp.log";
        /// <summary>
        /// A new address per test instance, so MailSubjects sees only the mails of the running test
        /// although the log keeps every run's mail.
        /// </summary>
        readonly string mailTo = Guid.NewGuid().ToString("N") + "@example.local";
        /// <summary>
        /// The check reads host, port and credentials from this JSON; port 2525 is where the SMTP
        /// server listens.
        /// </summary>
        readonly setting mailSetting = new setting { config = "{\"host\": \"localhost\", \"port\": 2525, \"username\": \"alerts@example.local\", \"password\": \"secret\"}" };
        /// <summary>
        /// The unique hostname lets the assertions tell this test's log entries from others, which
        /// may name other devices.
        /// </summary>
        readonly devices device = new devices { hostname = "web-" + Guid.NewGuid().ToString("N") };

        /// <summary>
        /// xUnit builds a new instance for each test, so each test stores a fresh device before it
        /// runs.
        /// </summary>
        public AlertTests() => DevicesRepository.Instance.Save(device);

        /// <summary>
        /// Besides the test device the list holds an unrelated device named "other", so a check has
        /// more than its own device to choose from.
        /// </summary>
        List<devices> AllDevices => new List<devices> { new devices { hostname = "other" }, device };

        /// <summary>
        /// Every alert repeats every 5 and mails mailTo. It is not saved here, so tests that read
        /// the alert's counters back save it themselves.
        /// </summary>
        alerts Alert(int type, Guid endpoint, float warning = 0, float critical = 0) =>
            new alerts { alerttypeid = type, deviceid = device.id, endpointid = endpoint, warningthreshold = warning, criticalthreshold = critical, repeatevery = 5, emailaddres = mailTo };

        /// <summary>
        /// Reads every stored log and filters in memory; ordering by createdate makes the list
        /// follow the order of the Start calls.
        /// </summary>
        static List<helioslogs> Logs(Guid endpoint) => RennerenLogsRepository.Instance.All().Where(l => l.endpointid == endpoint).OrderBy(l => l.createdate).ToList();

        // The subjects of the mails that the SMTP server took for this test's address.
        List<string> MailSubjects() => File.ReadAllText(SmtpLog).Split(new[] { "---------- MESSAGE FOLLOWS ----------" }, StringSplitOptions.None)
            .Where(m => m.Contains("<" + mailTo + ">"))
            .Select(m => m.Split('\n').First(l => l.StartsWith("Subject: ")).Substring(9).Trim()).ToList();

        [Fact]
        public void ServiceAlert_reports_a_service_down_then_up_again()
        {
            // An updatedate seven minutes old is what makes the first check report the service as
            // Down.
            var service = new deviceservices { parentid = device.id, servicename = "nginx", updatedate = DateTime.Now.AddMinutes(-7) };
            DeviceServicesRepository.Instance.Save(service);
            var alert = Alert(10, service.id);

            // Calls in order: stale service, refreshed service, unchanged service, empty device
            // list. Only two log entries are expected, so an unchanged status logs nothing.
            ServiceAlert.Start(alert, mailSetting, AllDevices);
            service.updatedate = DateTime.Now;
            DeviceServicesRepository.Instance.Update(service);
            ServiceAlert.Start(alert, mailSetting, AllDevices);
            ServiceAlert.Start(alert, mailSetting, AllDevices);
            ServiceAlert.Start(alert, mailSetting, new List<devices>());

            var logs = Logs(service.id);
            // Severity 5 is Down and 4 is Up, as the LogTypeHelper test in CommonLibraryTests maps
            // them.
            Assert.Equal(new[] { "Down", "Up" }, logs.Select(l => l.status));
            Assert.Equal(new[] { 5, 4 }, logs.Select(l => l.severityid));
            // Log type 3 is the "Service" log type; each entry names the device's hostname and the
            // service name.
            Assert.All(logs, l => Assert.True(l.alertid == alert.id && l.itemid == device.id && l.itemname == device.hostname && l.endpointname == "nginx" && l.logtypeid == 3));
            Assert.Equal(new[] { "Status has changed (Down)", "Status has changed (Up)" }, MailSubjects());
        }

        [Fact]
        public void SpaceAlert_goes_critical_warning_and_back_to_info_with_the_alerts_counters()
        {
            var disk = new devicedisk { parentid = device.id, devicename = "/dev/sda1", percentage = "95" };
            DeviceDiskRepository.Instance.Save(disk);
            var alert = Alert(11, disk.id, 80, 90);
            // Saved, because the check updates the stored alert's counters, which the loop reads
            // back after each call.
            AlertRepository.Instance.Save(alert);
            var counters = new List<string>();

            // With warning 80 and critical 90: 95 gives Critical with counters 1/0; 85 gives
            // Warning, 0/1; 50 gives Info and resets both counters to 0/0; 85.5 gives Warning
            // again, 0/1, so a decimal percentage is expected to parse.
            foreach (var percentage in new[] { "95", "85", "50", "85.5" })
            {
                disk.percentage = percentage;
                DeviceDiskRepository.Instance.Update(disk);
                SpaceAlert.Start(alert, mailSetting, AllDevices);
                var stored = AlertRepository.Instance.Get(alert.id);
                counters.Add(stored.criticalcount + "/" + stored.warningcount);
            }

            Assert.Equal(new[] { "1/0", "0/1", "0/0", "0/1" }, counters);
            var logs = Logs(disk.id);
            Assert.Equal(new[] { "Critical", "Warning", "Info", "Warning" }, logs.Select(l => l.status));
            // Severities 3, 2 and 1 stand for Critical, Warning and Info in LogTypeHelper.
            Assert.Equal(new[] { 3, 2, 1, 2 }, logs.Select(l => l.severityid));
            // One mail is expected per log entry, and each mail's subject is that entry's
            // description.
            Assert.Equal(logs.Select(l => l.description), MailSubjects());
            Assert.StartsWith("95 % (Disk Used) is above the critical limit of 90", logs[0].description);
        }

        [Fact]
        public void SpaceAlert_without_repeats_stays_critical_while_the_disk_stays_full()
        {
            var disk = new devicedisk { parentid = device.id, devicename = "/dev/sdb1", percentage = "95" };
            DeviceDiskRepository.Instance.Save(disk);
            var alert = Alert(11, disk.id, 80, 90);
            // With isnorepeat set, a second check of a disk that is still at 95 % must add no
            // second Critical entry.
            alert.isnorepeat = true;
            AlertRepository.Instance.Save(alert);

            SpaceAlert.Start(alert, mailSetting, AllDevices);
            SpaceAlert.Start(alert, mailSetting, AllDevices);

            Assert.Equal(new[] { "Critical" }, Logs(disk.id).Select(l => l.status));
        }

        // A connection between the device and a target whose details carry the given numbers, and an alert on it.
        alerts Connection(Enums.eAlertType type, string direction, float latency, long bytes, out List<interfaces> interfaces)
        {
            // The target is never saved; only its id ties together the listen port, the second
            // interface and the alert.
            var target = new devices { hostname = "db" };
            // A fresh random port for each call also ends both address strings, so connections
            // made in earlier runs don't match this alert.
            var port = new Random().Next(1024, 65535).ToString();
            // The first interface belongs to the test device and the second to the target; the
            // caller passes the list to ConnectionAlert.Start.
            interfaces = new List<interfaces>
            {
                new interfaces { parentid = device.id, ipaddress = "192.0.2." + port },
                new interfaces { parentid = target.id, ipaddress = "198.51.100." + port }
            };
            var listen = new listenports { parentid = target.id, localport = port };
            ListenPortsRepository.Instance.Save(listen);
            var connection = new connections { parentid = device.id, localaddress = interfaces[0].ipaddress, remoteaddress = interfaces[1].ipaddress, direction = direction };
            // An incoming connection carries the listen port as its local port, an outgoing one as
            // its remote port.
            if (direction == "in") connection.localport = port; else connection.remoteport = port;
            ConnectionRepository.Instance.Save(connection);
            // Latency, duration and both byte counts get the given numbers, so one helper serves
            // both latency and data alert types.
            ConnectionDetailsRepository.Instance.Save(new connectiondetails { parentid = connection.id, latency = latency, duration = latency, rxbytes = bytes, txbytes = bytes });
            // The endpoint is the target's listen port; the thresholds are 100 for warning and 200
            // for critical.
            var alert = Alert((int)type, listen.id, 100, 200);
            alert.targetdeviceid = target.id;
            AlertRepository.Instance.Save(alert);
            return alert;
        }

        [Fact]
        public void ConnectionAlert_logs_and_mails_a_connection_over_its_critical_threshold()
        {
            var alert = Connection(Enums.eAlertType.ConnectionLatencyIn, "in", 250, 0, out var interfaces);

            // Latency 250 is above 200, so the first call logs Critical; the second call with the
            // same data must add no entry.
            ConnectionAlert.Start(alert, mailSetting, AllDevices, interfaces);
            ConnectionAlert.Start(alert, mailSetting, AllDevices, interfaces);

            var log = Assert.Single(Logs(alert.endpointid));
            Assert.Equal("Critical", log.status);
            Assert.Equal(3, log.severityid);
            Assert.Equal(device.hostname, log.itemname);
            // The endpoint is named by the local and remote addresses, joined by " - ".
            Assert.Equal(interfaces[0].ipaddress + " - " + interfaces[1].ipaddress, log.endpointname);
            Assert.Contains("(Connection Latency In) is above the critical limit of 200", log.description);
            Assert.Equal(new[] { log.description }, MailSubjects());
            Assert.Equal(1, AlertRepository.Instance.Get(alert.id).criticalcount);
        }

        [Fact]
        public void ConnectionAlert_checks_outgoing_connections_and_stays_quiet_under_the_warning_threshold()
        {
            // 150 bytes out lies between 100 and 200, so a single Warning with counters 0/1 is
            // expected.
            var outgoing = Connection(Enums.eAlertType.ConnectionDataOut, "out", 0, 150, out var interfaces);
            ConnectionAlert.Start(outgoing, mailSetting, AllDevices, interfaces);
            Assert.Equal("Warning", Assert.Single(Logs(outgoing.endpointid)).status);
            var stored = AlertRepository.Instance.Get(outgoing.id);
            Assert.Equal("0/1", stored.criticalcount + "/" + stored.warningcount);

            // Latency 10 is under the warning threshold of 100, so neither call may log; the
            // second call gets an empty interface list.
            var quiet = Connection(Enums.eAlertType.ConnectionLatencyIn, "in", 10, 0, out interfaces);
            ConnectionAlert.Start(quiet, mailSetting, AllDevices, interfaces);
            ConnectionAlert.Start(quiet, mailSetting, AllDevices, new List<interfaces>());
            Assert.Empty(Logs(quiet.endpointid));
            // The only mail is the Warning of the outgoing connection.
            Assert.Single(MailSubjects());
        }

        [Fact]
        public void MailSender_tells_whether_the_server_took_the_mail()
        {
            Assert.True(MailSender.SendMail("localhost", "alerts@example.local", "secret", mailTo, 2525, "hello", "body"));
            Assert.Equal(new[] { "hello" }, MailSubjects());

            // Port 0 makes the system pick a free port; stopping the listener leaves nothing
            // listening there, so sending must fail and return false.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var closedPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Assert.False(MailSender.SendMail("127.0.0.1", "alerts@example.local", "", mailTo, closedPort, "lost", "body"));
        }

        [Fact]
        public void GetGenericTypeRepository_maps_sql_columns_onto_the_model_and_gives_null_for_a_failing_query()
        {
            var listen = new listenports { parentid = device.id, processname = "sshd", localport = "22", createdate = new DateTime(2026, 5, 4, 3, 2, 1) };
            ListenPortsRepository.Instance.Save(listen);

            // The query is SQL, and the returned listenports must carry the stored column values.
            var read = Assert.Single(DTOs.GetGenericTypeRepository<listenports>("select * from listenports where id='" + listen.id + "' and processname='sshd'", 5));
            Assert.Equal(new object[] { listen.id, device.id, "sshd", "22", listen.createdate }, new object[] { read.id, read.parentid, read.processname, read.localport, read.createdate });
            // The test expects this query to fail, and expects null back rather than an empty
            // list.
            Assert.Null(DTOs.GetGenericTypeRepository<listenports>("select * from listenports where lacaladdress='x'", 1));
        }
    }
}
