// Stand-in for the Windows Service Control Manager's client, System.ServiceProcess.ServiceController, whose
// every member throws NotImplementedException under Mono. It only keeps each service's status, in the file
// <temp>/windows-services/<service name> (a service with no file is stopped), so that every process sees the
// same status; it starts and stops no program. As on Windows, stopping a service that is not running throws.
// Compiled into the programs in place of the real one when they are not built on Windows. Only the members that
// the programs call are here.
using System.IO;
using System.Threading;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Stopped = 1,
        StartPending = 2,
        Running = 4
    }

    public class ServiceController
    {
        public static readonly string StatusDirectory = Path.Combine(Path.GetTempPath(), "windows-services");
        private readonly string name;
        private readonly string statusFile;

        public ServiceController(string name)
        {
            this.name = name;
            statusFile = Path.Combine(StatusDirectory, name);
        }

        public ServiceControllerStatus Status
        {
            get
            {
                return File.Exists(statusFile)
                    ? (ServiceControllerStatus)Enum.Parse(typeof(ServiceControllerStatus), File.ReadAllText(statusFile).Trim())
                    : ServiceControllerStatus.Stopped;
            }
        }

        public void Start() => SetStatus(ServiceControllerStatus.Running);

        // Holds no handle: nothing to release.
        public void Dispose()
        {
        }

        public void Stop()
        {
            if (Status == ServiceControllerStatus.Stopped)
                throw new InvalidOperationException("Cannot stop " + name + " service on computer '.'.");
            SetStatus(ServiceControllerStatus.Stopped);
        }

        public void WaitForStatus(ServiceControllerStatus desiredStatus) => WaitForStatus(desiredStatus, TimeSpan.MaxValue);

        public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
        {
            var waited = TimeSpan.Zero;
            while (Status != desiredStatus)
            {
                if (waited >= timeout)
                    throw new TimeoutException("Time out has expired and the operation has not been completed.");
                Thread.Sleep(250);
                waited += TimeSpan.FromMilliseconds(250);
            }
        }

        private void SetStatus(ServiceControllerStatus status)
        {
            Directory.CreateDirectory(StatusDirectory);
            File.WriteAllText(statusFile, status.ToString());
        }
    }
}
