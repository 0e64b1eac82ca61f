using System;
using System.Diagnostics;

namespace DslEditorPowerToy.VisualStudio
{
    /// <summary>
    /// The registry hive a package is registered under.
    /// </summary>
    public enum RegistryHive
    {
        LocalMachine,
        CurrentUserConfig
    }

    /// <summary>
    /// Whether a package is registered or unregistered.
    /// </summary>
    public enum RegisterAction
    {
        Register,
        Unregister
    }

    /// <summary>
    /// Runs the Visual Studio SDK tools.
    /// </summary>
    public static class ToolsHelper
    {
        /// <summary>
        /// The environment variable that holds the path of the package registration tool; without
        /// it, RegPkg.exe is looked for on the path.
        /// </summary>
        public const string RegPkgVariable = "DSLEDITORPOWERTOY_REGPKG";

        /// <summary>
        /// Registers the package assembly under the hive.
        /// </summary>
        /// <returns>The exit code of the registration tool</returns>
        public static int RegisterPackage(string assemblyPath, RegistryHive hive)
        {
            return RunRegPkg(hive, "\"" + assemblyPath + "\"");
        }

        /// <summary>
        /// Unregisters the package assembly from the hive.
        /// </summary>
        /// <returns>The exit code of the registration tool</returns>
        public static int UnregisterPackage(string assemblyPath, RegistryHive hive)
        {
            return RunRegPkg(hive, "/unregister \"" + assemblyPath + "\"");
        }

        static int RunRegPkg(RegistryHive hive, string arguments)
        {
            string tool = Environment.GetEnvironmentVariable(RegPkgVariable);
            if (string.IsNullOrEmpty(tool))
                tool = "RegPkg.exe";

            // /ranu registers under the current user's configuration hive instead of the machine's.
            if (RegistryHive.CurrentUserConfig == hive)
                arguments = "/ranu " + arguments;

            ProcessStartInfo startInfo = new ProcessStartInfo(tool, arguments);
            startInfo.UseShellExecute = false;
            using (Process process = Process.Start(startInfo))
            {
                process.WaitForExit();
                return process.ExitCode;
            }
        }
    }
}
