using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Reflection;

namespace InstallHost
{
	/// <summary>
	/// Plays the install host as installutil would: loads the assembly it is given, creates its
	/// [RunInstaller(true)] installers with an InstallContext built from the remaining Key=Value
	/// arguments, and runs Install then Commit, or Uninstall when /u is given.
	/// Usage: InstallHost.exe assembly.dll [/u] [Key=Value ...]
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			if (0 == args.Length)
			{
				Console.Error.WriteLine("Usage: InstallHost.exe assembly.dll [/u] [Key=Value ...]");
				return 2;
			}
			// Mono's InstallContext lowercases the values it parses, so the parameters are set here.
			bool uninstall = false;
			InstallContext context = new InstallContext();
			for (int i = 1; i < args.Length; i++)
			{
				int equals = args[i].IndexOf('=');
				if ("/u" == args[i]) uninstall = true;
				else if (0 > equals) context.Parameters[args[i]] = string.Empty;
				else context.Parameters[args[i].Substring(0, equals)] = args[i].Substring(equals + 1);
			}
			try
			{
				foreach (Type type in Assembly.LoadFrom(args[0]).GetTypes())
				{
					RunInstallerAttribute run = (RunInstallerAttribute)Attribute.GetCustomAttribute(type, typeof(RunInstallerAttribute));
					if (null == run || !run.RunInstaller || !typeof(Installer).IsAssignableFrom(type) || type.IsAbstract) continue;
					Console.WriteLine("{0} {1}", uninstall ? "Uninstalling" : "Installing", type.FullName);
					IDictionary state = new Hashtable();
					if (uninstall)
					{
						Run(type, context, delegate(Installer installer) { installer.Uninstall(state); });
					}
					else
					{
						Run(type, context, delegate(Installer installer) { installer.Install(state); });
						Run(type, context, delegate(Installer installer) { installer.Commit(state); });
					}
				}
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("Failed: {0}", (e is TargetInvocationException ? e.InnerException : e).Message);
				return 1;
			}
			Console.WriteLine("Done");
			return 0;
		}

		/// <summary>
		/// Each phase gets a new instance, as a setup runs each phase on its own. Mono's Installer
		/// does not pass a phase on to its Installers collection, so the host does it.
		/// </summary>
		private static void Run(Type type, InstallContext context, Action<Installer> phase)
		{
			Installer installer = (Installer)Activator.CreateInstance(type);
			installer.Context = context;
			RunTree(installer, phase);
		}

		private static void RunTree(Installer installer, Action<Installer> phase)
		{
			phase(installer);
			foreach (Installer child in installer.Installers)
			{
				child.Context = installer.Context;
				RunTree(child, phase);
			}
		}
	}
}
