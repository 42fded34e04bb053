/*
 * Runs as a Windows service whose start and stop only manage two external programs at fixed paths
 * under Program Files (x86). One is a configuration program, launched when its settings file is
 * missing; the other is an agent program. OnStart ends by killing every running agent instance and
 * then starting a new one when none is left, and OnStop kills every instance. The service keeps no
 * state apart from the address it hands to the configuration program.
 */
namespace Renneren.Platform.Agent.Service
{
    using System.IO;
    using System.Diagnostics;
    using System.ServiceProcess;

    internal class RennerenService : ServiceBase
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public string IpAddress { get; set; }


        public RennerenService(string ipaddress)
        {
            InitializeComponent();
            this.IpAddress = ipaddress;
        }

        protected override void OnStart(string[] args)
        {
            // args[0] is not read. Only a second start argument replaces the address given to the
            // constructor, and the new value stays in place for later starts.
            if (args.Length > 1)
            {

                IpAddress = args[1];
            }
            if (!File.Exists("C:\\Program Files (x86)\\DVU\\Renneren Platform Agent\\agentsettings.yaml"))
            {
                // A configuration program that is already running, found by process name, is not
                // launched again.
                if (Process.GetProcessesByName("agent_configuration").Length == 0)
                {
                    Process installerService = new Process();

                    installerService.StartInfo = new ProcessStartInfo(
                        @"C:\Program Files (x86)\DVU\Renneren Platform Agent\agent_configuration.exe", IpAddress);
                    installerService.StartInfo.Verb = "runas";
                    installerService.Start();
                    installerService.Dispose();
                }
            }
            // Any agent already running is killed and waited for, so the check below finds none
            // and a single fresh instance is started with the fixed launch argument.
            if (Process.GetProcessesByName("heliosaddm_agent").Length != 0)
            {
                Process[] processList = Process.GetProcessesByName("heliosaddm_agent");
                foreach (var process in processList)
                {
                    process.Kill();
                    process.WaitForExit();
                    process.Dispose();
                }
            }
            if (Process.GetProcessesByName("heliosaddm_agent").Length == 0)
            {
                Process agentService = new Process();

                agentService.StartInfo = new ProcessStartInfo(
                    @"C:\Program Files (x86)\DVU\Renneren Platform Agent\heliosaddm_agent.exe", "<agent-launch-key>");
                agentService.StartInfo.Verb = "runas";
                agentService.Start();
                agentService.Dispose();
            }
        }

        /// <summary>
        /// Stops the agent only; a configuration program left running by OnStart is not killed.
        /// </summary>
        protected override void OnStop()
        {
            if (Process.GetProcessesByName("heliosaddm_agent").Length != 0)
            {
                Process[] processList = Process.GetProcessesByName("heliosaddm_agent");
                foreach (var process in processList)
                {
                    process.Kill();
                    process.WaitForExit();
                    process.Dispose();
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ServiceName = "RennerenService";
        }
        #endregion
    }
}
