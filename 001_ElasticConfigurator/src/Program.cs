using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.ServiceProcess;
using System.Threading;

namespace ElasticConfigurator
{
    class Program
    {
        public static void RestartWindowsService()
        {
            string serviceName = "Elasticsearch";
            ServiceController serviceController = new ServiceController(serviceName);
            int millisec1 = Environment.TickCount;
            int millisec2;
            TimeSpan timeout = TimeSpan.FromMilliseconds(1000);

            serviceController.Stop();
            serviceController.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
            millisec2 = Environment.TickCount;

            // count the rest of the timeout
            timeout = TimeSpan.FromMilliseconds(1000 - (millisec2 - millisec1));
            serviceController.Start();
            serviceController.WaitForStatus(ServiceControllerStatus.Running, timeout);
        }
        static void Main(string[] args)
        {
            try
            {
                Console.WriteLine("Renneren Platform Database Configurator v1.2.0");
                Console.WriteLine("Please wait...");

                Console.WriteLine("Updating the configuration file...");
                string nodename = Environment.MachineName;
                string serviceName = "Elasticsearch";

                ServiceController service = new ServiceController(serviceName);
                string line;
                string text;
                StreamReader file = new StreamReader("C:\\ProgramData\\Elastic\\Elasticsearch\\config\\elasticsearch.yml");
                while ((line = file.ReadLine()) != null)
                {
                    if (line.TrimStart().StartsWith("node.name:"))
                    {
                        nodename = line.Split(':')[1].Trim();
                    }
                }
                file.Close();

                text = @"bootstrap.memory_lock: false
cluster.initial_master_nodes:
  - " + nodename + @"
cluster.name: elasticsearch
discovery.seed_hosts:
  - '*'
  - localhost
http.port: 9738
network.host: 0.0.0.0
node.data: true
node.ingest: true
node.master: true
node.max_local_storage_nodes: 1
node.name: "+nodename+@"
path.data: C:\ProgramData\Elastic\Elasticsearch\data
path.logs: C:\ProgramData\Elastic\Elasticsearch\logs
transport.tcp.port: 9300
xpack.license.self_generated.type: basic
xpack.security.enabled: true";

                File.WriteAllText("C:\\ProgramData\\Elastic\\Elasticsearch\\config\\elasticsearch.yml", text);

                Console.WriteLine("Restarting database service...");
                if (service.Status == ServiceControllerStatus.Running || service.Status == ServiceControllerStatus.StartPending)
                {
                    service.Stop();
                    service.WaitForStatus(ServiceControllerStatus.Stopped);
                }
                service.Start();
                service.WaitForStatus(ServiceControllerStatus.Running);

                Thread.Sleep(5000);

                Console.WriteLine("Creating an SSL certificate...");
                if (File.Exists("C:\\Program Files\\Elastic\\Elasticsearch\\7.14.0\\bin\\elasticsearch-certutil.bat"))
                {
                    var proc = new Process();
                    proc.StartInfo = new ProcessStartInfo("C:\\Program Files\\Elastic\\Elasticsearch\\7.14.0\\bin\\elasticsearch-certutil.bat", "cert --keep-ca-key --pem  --out C:\\RennerenPlatform\\certs.zip");
                    proc.StartInfo.Verb = "runas";
                    proc.Start();
                    proc.WaitForExit();
                }

                Thread.Sleep(5000);
                Console.WriteLine("Installing SSL certificate...");

                string path = "C:\\RennerenPlatform\\certs.zip";
                string extractPath = "C:\\ProgramData\\Elastic\\Elasticsearch\\config\\certs";
                if (Directory.Exists(extractPath))
                    Directory.Delete(extractPath, true);
                ZipFile.ExtractToDirectory(path, extractPath);

                Thread.Sleep(1000);

                text = @"bootstrap.memory_lock: false
cluster.initial_master_nodes:
  - " + nodename + @"
cluster.name: elasticsearch
discovery.seed_hosts:
  - '*'
  - localhost
http.port: 9738
network.host: 0.0.0.0
node.data: true
node.ingest: true
node.master: true
node.max_local_storage_nodes: 1
node.name: " + nodename + @"
path.data: C:\ProgramData\Elastic\Elasticsearch\data
path.logs: C:\ProgramData\Elastic\Elasticsearch\logs
transport.tcp.port: 9300
xpack.license.self_generated.type: basic
xpack.security.enabled: true
xpack.security.transport.ssl.enabled: true
xpack.security.http.ssl.key: certs/instance/instance.key
xpack.security.http.ssl.certificate: certs/instance/instance.crt
xpack.security.http.ssl.certificate_authorities: certs/ca/ca.crt
xpack.security.transport.ssl.key: certs/instance/instance.key
xpack.security.transport.ssl.certificate: certs/instance/instance.crt
xpack.security.transport.ssl.certificate_authorities: certs/ca/ca.crt
xpack.security.http.ssl.enabled: true
xpack.security.audit.enabled: true
#xpack.security.authc.token.enabled: true
#xpack.security.http.filter.enabled: true";

                File.WriteAllText("C:\\ProgramData\\Elastic\\Elasticsearch\\config\\elasticsearch.yml", text);

                Thread.Sleep(1000);
                Console.WriteLine("Restarting database service...");
                ServiceController service1 = new ServiceController(serviceName);
                if (service1.Status == ServiceControllerStatus.Running || service1.Status == ServiceControllerStatus.StartPending)
                {
                    service1.Stop();
                    service1.WaitForStatus(ServiceControllerStatus.Stopped);
                }
                Thread.Sleep(3000);
                service1.Start();
                service1.WaitForStatus(ServiceControllerStatus.Running);

                Thread.Sleep(5000);

                Console.WriteLine("Applying security settings...");
                if (File.Exists("C:\\Program Files\\Elastic\\Elasticsearch\\7.14.0\\bin\\elasticsearch-users.bat"))
                {
                    var proc = new Process();
                    proc.StartInfo = new ProcessStartInfo("C:\\Program Files\\Elastic\\Elasticsearch\\7.14.0\\bin\\elasticsearch-users.bat", "useradd heliosuser -p PASSWORD_PLACEHOLDER -r superuser");
                    proc.StartInfo.Verb = "runas";
                    proc.Start();
                    proc.WaitForExit();

                    Thread.Sleep(1000);
                }

                Console.WriteLine("Applying RennerenPlatform WebGui security settings...");
                if (File.Exists("C:\\RennerenPlatform\\Invoke-SSL.ps1"))
                {
                    string filePathToPowershellScript = "C:\\RennerenPlatform\\Invoke-SSL.ps1";
                    ProcessStartInfo processStartInfo = new ProcessStartInfo()
                    {
                        FileName = "C:\\Windows\\System32\\WindowsPowerShell\\v1.0\\powershell.exe",
                        Arguments = $"-NoProfile -ExecutionPolicy ByPass -File \"{filePathToPowershellScript}\"",
                        UseShellExecute = false
                    };

                    Process.Start(processStartInfo);
                    Thread.Sleep(1000);
                }

                Console.WriteLine("Configuration Completed...");
            }
            catch(Exception ex)
            {
                Console.WriteLine(ex.Message + "-" + ex.StackTrace);
                Environment.ExitCode = 1;
            }
        }
    }
}
