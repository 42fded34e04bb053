/*
 * Runs ElasticConfigurator, the agent service and installutil as separate processes under Mono.
 * Each runs with a fresh host folder as its working folder, and Windows paths resolve inside that
 * folder. Each test lays out the host folder by running the setup script in its constructor, and
 * deletes it in Dispose. Service states are read from one file per service under the temporary
 * folder's windows-services. A running agent is found by its process name. Asynchronous results
 * are polled with WaitFor instead of being checked once.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace RennerenPlatform.Tests
{
    // Runs the two Windows programs as their users do, under Mono on the stand-in Windows host of stubs/windows
    // (laid out anew for each test) with the ServiceController stand-in of stubs/.
    public class WindowsHostTests : IDisposable
    {
        const string AgentSettings = @"C:\Program Files (x86)\DVU\Renneren Platform Agent\agentsettings.yaml";
        /// <summary>
        /// The test build folder, which also holds the programs under test.
        /// </summary>
        static readonly string Programs = AppDomain.CurrentDomain.BaseDirectory;
        readonly string host = Path.Combine(Path.GetTempPath(), "windows-host-" + Guid.NewGuid().ToString("N"));

        public WindowsHostTests()
        {
            // Climbs parent folders until the solution file is found, to reach the setup script
            // below it.
            var root = Programs;
            while (!File.Exists(Path.Combine(root, "RennerenPlatform.sln"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
            // The node name node-7 given to setup is what the ElasticConfigurator test expects in
            // elasticsearch.yml.
            Run("bash", Path.Combine(root, "stubs/windows/setup") + " " + host + " node-7", Programs);
        }

        public void Dispose() => Directory.Delete(host, true);

        static string Run(string program, string arguments, string directory)
        {
            var start = new ProcessStartInfo(program, arguments) { WorkingDirectory = directory, UseShellExecute = false, RedirectStandardOutput = true };
            using (var process = Process.Start(start))
            {
                // Output is read to its end before waiting, so a child filling the pipe can't
                // block while nothing reads it.
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        static string ServiceStatus(string name) => File.ReadAllText(Path.Combine(Path.GetTempPath(), "windows-services", name)).Trim();

        static bool WaitFor(Func<bool> condition)
        {
            // Checks up to 100 times, 100 ms apart, about ten seconds in all, and returns true as
            // soon as the condition holds.
            for (var i = 0; i < 100 && !condition(); i++) Thread.Sleep(100);
            return condition();
        }

        static bool AgentRuns() => Process.GetProcessesByName("heliosaddm_agent").Length > 0;

        string HostFile(string windowsName) => File.ReadAllText(Path.Combine(host, windowsName));

        [Fact]
        public void ElasticConfigurator_configures_ssl_and_users_and_restarts_elasticsearch()
        {
            var output = Run("mono", Path.Combine(Programs, "ElasticConfigurator.exe"), host);

            Assert.EndsWith("Configuration Completed...", output.Trim());
            var config = HostFile(@"C:\ProgramData\Elastic\Elasticsearch\config\elasticsearch.yml");
            // Carriage returns are removed so the expected text matches with either line ending.
            Assert.Contains("cluster.initial_master_nodes:\n  - node-7\n", config.Replace("\r", ""));
            Assert.Contains("node.name: node-7", config);
            Assert.Contains("xpack.security.http.ssl.certificate: certs/instance/instance.crt", config);
            foreach (var pem in new[] { "ca/ca.crt", "ca/ca.key", "instance/instance.crt", "instance/instance.key" })
                Assert.StartsWith("-----BEGIN", HostFile(@"C:\ProgramData\Elastic\Elasticsearch\config\certs/" + pem));
            Assert.Equal("superuser:heliosuser", HostFile(@"C:\ProgramData\Elastic\Elasticsearch\config\users_roles").Trim());
            // The script record appears after the program's output has ended, so it is waited for.
            Assert.True(WaitFor(() => File.Exists(Path.Combine(host, "powershell-scripts"))));
            Assert.Equal(@"C:\RennerenPlatform\Invoke-SSL.ps1", HostFile("powershell-scripts").Trim());
            Assert.Equal("Running", ServiceStatus("Elasticsearch"));
        }

        [Fact]
        public void ElasticConfigurator_starts_a_stopped_elasticsearch_and_replaces_earlier_certificates()
        {
            // Stopped first, and a certificate file with text other than PEM, so the test sees
            // both the restart and the overwrite.
            File.WriteAllText(Path.Combine(Path.GetTempPath(), "windows-services", "Elasticsearch"), "Stopped");
            var earlier = Path.Combine(host, @"C:\ProgramData\Elastic\Elasticsearch\config\certs/ca/ca.crt");
            Directory.CreateDirectory(Path.GetDirectoryName(earlier));
            File.WriteAllText(earlier, "earlier run");

            var output = Run("mono", Path.Combine(Programs, "ElasticConfigurator.exe"), host);

            Assert.EndsWith("Configuration Completed...", output.Trim());
            Assert.StartsWith("-----BEGIN", File.ReadAllText(earlier));
            Assert.Equal("Running", ServiceStatus("Elasticsearch"));
        }

        [Fact]
        public void ElasticConfigurator_stops_at_a_missing_configuration_file()
        {
            // Without the configuration file the program must stop before the database service
            // restart.
            File.Delete(Path.Combine(host, @"C:\ProgramData\Elastic\Elasticsearch\config\elasticsearch.yml"));

            var output = Run("mono", Path.Combine(Programs, "ElasticConfigurator.exe"), host);

            Assert.Contains("Could not find file", output);
            Assert.DoesNotContain("Restarting database service", output);
        }

        // Starts the agent service as mono-service hosts it, and returns the file that holds its process id.
        string StartService()
        {
            // The lock file sits beside the host folder; mono-service writes the service's process
            // id into it, and the tests pass that id to kill.
            var lockFile = host + ".lock";
            Run("mono-service", "-l:" + lockFile + " -d:" + host + " " + Path.Combine(Programs, "Renneren.Platform.Agent.Service.exe") + " service 127.0.0.1", host);
            Assert.True(WaitFor(AgentRuns));
            return lockFile;
        }

        [Fact]
        public void AgentService_configures_and_starts_the_agent_then_stops_it()
        {
            var lockFile = StartService();
            Assert.True(WaitFor(() => File.Exists(Path.Combine(host, AgentSettings))));
            // The address given to the service on its command line ends up in the settings file.
            Assert.Equal("server: 127.0.0.1", HostFile(AgentSettings).Trim());

            Run("kill", File.ReadAllText(lockFile).Trim(), host);
            Assert.True(WaitFor(() => !AgentRuns()));
        }

        [Fact]
        public void AgentService_leaves_a_configured_agent_as_it_is()
        {
            File.WriteAllText(Path.Combine(host, AgentSettings), "server: configured\n");

            var lockFile = StartService();
            // Gives the service time to act before it is stopped; the settings must still be the
            // ones written before.
            Thread.Sleep(1000);
            Run("kill", File.ReadAllText(lockFile).Trim(), host);

            Assert.Equal("server: configured", HostFile(AgentSettings).Trim());
            Assert.True(WaitFor(() => !AgentRuns()));
        }

        [Fact]
        public void Installer_starts_the_service_after_registering_it()
        {
            foreach (var file in new[] { "Renneren.Platform.Agent.Service.exe", "Renneren.Platform.Agent.Service.exe.config" })
                File.Copy(Path.Combine(Programs, file), Path.Combine(host, file));
            // Removing the state file means a Running state can only come from the installer
            // starting the service.
            File.Delete(Path.Combine(Path.GetTempPath(), "windows-services", "RennerenPlatform.Agent"));

            Run("mono", "/usr/lib/mono/4.5/installutil.exe Renneren.Platform.Agent.Service.exe", host);

            Assert.Equal("Running", ServiceStatus("RennerenPlatform.Agent"));
        }
    }
}
