// Stand-in for the agent's two programs, for running the agent service on a machine without them. The setup
// script installs this app's native apphost under both names, so the service finds each by its process name:
// - agent_configuration.exe ADDRESS: configures the agent, writing agentsettings.yaml that holds the address it
//   is given, at the Windows path the service checks (relative to the working folder, as Mono maps it), then exits;
// - heliosaddm_agent.exe: the agent itself, which runs until it is killed.
var name = Path.GetFileNameWithoutExtension(Environment.ProcessPath);
if (name == "agent_configuration")
{
    File.WriteAllText(@"C:\Program Files (x86)\DVU\Renneren Platform Agent\agentsettings.yaml", "server: " + (args.Length > 0 ? args[0] : "") + "\n");
    return;
}
Thread.Sleep(Timeout.Infinite);
