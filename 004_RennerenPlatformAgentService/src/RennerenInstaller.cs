namespace Renneren.Platform.Agent.Service
{
    using System.Configuration.Install;

    [System.ComponentModel.RunInstallerAttribute(true)]
    public class RennerenInstaller : Installer
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public RennerenInstaller()
        {
            //Create serviceProcessInstaller instance
            var serviceProcessInstaller = new System.ServiceProcess.ServiceProcessInstaller();

            // Create an instance of Service Installer
            System.ServiceProcess.ServiceInstaller serviceInstaller = new System.ServiceProcess.ServiceInstaller();

            // define its properties
            serviceProcessInstaller.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
            serviceProcessInstaller.Username = null;
            serviceProcessInstaller.Password = null;

            serviceInstaller.DisplayName = "RennerenPlatform.Agent";
            serviceInstaller.StartType = System.ServiceProcess.ServiceStartMode.Automatic;
            serviceInstaller.ServiceName = "RennerenPlatform.Agent";
            serviceInstaller.Description = "Renneren Platform Agent";

            // add new service as collection into the service base
            this.Installers.Add(serviceProcessInstaller);
            this.Installers.Add(serviceInstaller);

            //subscribe to method after register to start the service
            Committed += new InstallEventHandler(this.ServiceInstaller_Committed);

            InitializeComponent();
        }

        //start the Windows service automatically after it's been registered. 
        private void ServiceInstaller_Committed(object sender, InstallEventArgs e)
        {
            System.ServiceProcess.ServiceController controller =
                new System.ServiceProcess.ServiceController("RennerenPlatform.Agent");
            controller.Start();
            controller.Dispose();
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
        }

        #endregion
    }
}
