/*
 * Runs MainInstaller end to end through InstallHost.Program.Main, passing the installer assembly's
 * path first and Name=Value parameters after it. The tests check the exit code, which is 0 on
 * success and 1 on refusal. Each test gets its own temp folder holding a devenv.com copied from
 * the stubs folder, and reads devenv.args from that folder to see what devenv.com was run with.
 */
using System;
using System.Diagnostics;
using System.IO;
using DslEditorPowerToy.Installers;
using Xunit;

namespace DslEditorPowerToy.Installers.Tests
{
	/// <summary>
	/// MainInstaller run by the install host example, as a setup would run it.
	/// </summary>
	public class InstallerTests : IDisposable
	{
		private readonly string _folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
		private readonly string _assembly = typeof(MainInstaller).Assembly.Location;

		public InstallerTests()
		{
			Directory.CreateDirectory(_folder);
			// Walks up from the output directory until a folder containing stubs appears; trimming
			// the trailing slash keeps GetDirectoryName from returning the same folder.
			string stub = AppDomain.CurrentDomain.BaseDirectory;
			while (!Directory.Exists(Path.Combine(stub, "stubs"))) stub = Path.GetDirectoryName(stub.TrimEnd('/'));
			File.Copy(Path.Combine(stub, "stubs/VisualStudio/DevEnv/devenv.com"), Path.Combine(_folder, "devenv.com"));
		}

		public void Dispose()
		{
			Directory.Delete(_folder, true);
		}

		private string DevEnvArguments
		{
			get
			{
				string log = Path.Combine(_folder, "devenv.args");
				// Null when devenv.com never ran.
				return File.Exists(log) ? File.ReadAllText(log).Trim() : null;
			}
		}

		private int Install(params string[] parameters)
		{
			// For example, Install("Installer=ResetVS", "Hive=Exp") builds { assembly path,
			// "Installer=ResetVS", "Hive=Exp" }.
			string[] args = new string[parameters.Length + 1];
			args[0] = _assembly;
			parameters.CopyTo(args, 1);
			return InstallHost.Program.Main(args);
		}

		[Fact]
		public void ResetVsRunsDevEnvSetupForTheHive()
		{
			Assert.Equal(0, Install("Installer=ResetVS", "DevEnvPath=" + _folder, "Hive=Exp"));
			Assert.Equal("/rootsuffix Exp /setup", DevEnvArguments);
		}

		[Fact]
		public void LaunchFileOpensTheFile()
		{
			string file = Path.Combine(_folder, "open.sh");
			File.WriteAllText(file, "#!/bin/sh\necho opened >> \"$0.log\"\n");
			// The script must be executable to be opened.
			Process.Start("chmod", "+x " + file).WaitForExit();

			Assert.Equal(0, Install("Installer=LaunchFile", "FilePath=" + file));
			// Install and Commit each open it; the opened program runs on its own.
			for (int wait = 0; wait < 50 && !(File.Exists(file + ".log") && 2 == File.ReadAllLines(file + ".log").Length); wait++)
				System.Threading.Thread.Sleep(100);
			// The loop above waits at most 50 times 100 ms, about five seconds, for both lines.
			Assert.Equal(2, File.ReadAllLines(file + ".log").Length);
			// A missing file still ends with exit code 0.
			Assert.Equal(0, Install("Installer=LaunchFile", "FilePath=" + file + ".missing"));
		}

		[Fact]
		public void ResetVsFailsWithoutDevEnvPathAndUnknownInstallerFails()
		{
			Assert.Equal(1, Install("Installer=ResetVS"));
			Assert.Equal(1, Install("Installer=Unknown"));
			Assert.Null(DevEnvArguments);
		}

		[Fact]
		public void ResetVsRefusesWhileVisualStudioRunsUnlessInDesignMode()
		{
			string devenv = Path.Combine(_folder, "devenv");
			// A copy of sleep named devenv gives a running process under that name.
			File.Copy("/bin/sleep", devenv);
			using (Process running = Process.Start(devenv, "30"))
			{
				try
				{
					Assert.Equal(1, Install("Installer=ResetVS", "DevEnvPath=" + _folder));
					Assert.Null(DevEnvArguments);
					// Without a Hive parameter, nothing follows /rootsuffix.
					Assert.Equal(0, Install("Installer=ResetVS", "DevEnvPath=" + _folder, "DesignMode"));
					Assert.Equal("/rootsuffix /setup", DevEnvArguments);
				}
				finally
				{
					// Kill runs even when an assertion fails, so the 30-second process does not
					// outlive the test.
					running.Kill();
				}
			}
		}
	}
}
