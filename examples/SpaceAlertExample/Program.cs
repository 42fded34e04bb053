// Example: a disk-space alert checked as an alert service checks it. A device, its disk and an alert are stored
// through the common library's repositories, SpaceAlert.Start runs with a mail setting that points at the SMTP
// server on localhost:2525, and the log entry it wrote is printed. Needs the Elasticsearch stand-in and the SMTP
// server (see the README).
using System;
using System.Linq;
using Renneren.Platform.AlertService.Utils;
using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Repository;

class Program
{
    static void Main()
    {
        var device = new devices { devicename = "web-01", hostname = "web-01.example.local", createdate = DateTime.Now, updatedate = DateTime.Now };
        DevicesRepository.Instance.Save(device);

        var disk = new devicedisk { parentid = device.id, devicename = "/dev/sda1", mountpoint = "/", percentage = "93", createdate = DateTime.Now, updatedate = DateTime.Now };
        DeviceDiskRepository.Instance.Save(disk);

        var alert = new alerts
        {
            deviceid = device.id, endpointid = disk.id, alerttypeid = 11, warningthreshold = 80, criticalthreshold = 90,
            repeatevery = 5, emailaddres = "ops@example.local", isactive = true, createdate = DateTime.Now
        };
        AlertRepository.Instance.Save(alert);

        var mail = new setting { config = "{\"host\": \"localhost\", \"port\": 2525, \"username\": \"alerts@example.local\", \"password\": \"secret\"}" };

        SpaceAlert.Start(alert, mail, DevicesRepository.Instance.All().ToList());

        foreach (var log in RennerenLogsRepository.Instance.All().Where(l => l.endpointid == disk.id))
            Console.WriteLine($"{log.createdate:u} {log.status} on {log.itemname} ({log.endpointname}): {log.description}");
        var stored = AlertRepository.Instance.Get(alert.id);
        Console.WriteLine($"alert counters: critical {stored.criticalcount}, warning {stored.warningcount}");
    }
}
