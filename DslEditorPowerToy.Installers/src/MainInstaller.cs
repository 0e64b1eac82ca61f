/*
 * Installer custom actions: MainInstaller reads the "Installer" context parameter at the start of
 * each install phase, parses it into ChildInstaller and adds the matching child to its Installers
 * collection. The base phase method then runs that child's phase. LaunchFileInstaller starts the
 * file named by the FilePath parameter. ResetVsInstaller refuses to proceed while any devenv
 * process exists, and on Commit runs devenv.com with a setup switch under an optional hive. The
 * parameter must be supplied for every phase in which a child should run.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.ComponentModel;
using System.Configuration.Install;

namespace DslEditorPowerToy.Installers
{
    /// <summary>
    /// Names are matched case-insensitively against the Installer parameter; None selects no child.
    /// </summary>
    enum ChildInstaller
    {
        None,
        LaunchFile,
        ResetVS,
    }

    /// <summary>
    /// This installer delegates to the actual installer specified in the Installer parameter
    /// </summary>
    [RunInstaller(true)]
    public class MainInstaller : Installer
    {
        const string InstallerType_Parameter = "Installer";
        const string StateProperty_Installer = "Installers";

        public MainInstaller()
        {
        }

        public override void Install(IDictionary stateSaver)
        {
            this.DelegateInstaller();
            base.Install(stateSaver);
        }

        public override void Commit(IDictionary savedState)
        {
            this.DelegateInstaller();
            base.Commit(savedState);
        }

        public override void Rollback(IDictionary savedState)
        {
            this.DelegateInstaller();
            base.Rollback(savedState);
        }

        public override void Uninstall(IDictionary savedState)
        {
            this.DelegateInstaller();
            base.Uninstall(savedState);
        }

        void DelegateInstaller()
        {
            // A missing or empty parameter adds no child, so only the base phase runs.
            string installer = this.Context.Parameters[InstallerType_Parameter];
            if (!string.IsNullOrEmpty(installer))
            {
                ChildInstaller childInstaller = ChildInstaller.None;

                // An unknown name makes Enum.Parse throw, failing the phase. Numeric text also
                // parses: "2" gives ResetVS, while "7" gives an undefined value that AddInstaller
                // ignores.
                childInstaller = (ChildInstaller) Enum.Parse(typeof(ChildInstaller), installer, true);

                if (ChildInstaller.None != childInstaller)
                {
                    this.AddInstaller(childInstaller);
                }
            }
        }

        void AddInstaller(ChildInstaller installer)
        {
            Installer childInstaller = null;

            switch (installer)
            {
                case ChildInstaller.LaunchFile:
                    childInstaller = new LaunchFileInstaller();
                    break;

                case ChildInstaller.ResetVS:
                    childInstaller = new ResetVsInstaller();
                    break;
            }

            if (null != childInstaller)
            {
                // The child is added before the overriding method calls its base, so the base call
                // runs this child's matching phase.
                this.Installers.Add(childInstaller);
            }
        }
    }

    /// <summary>
    /// Launches the file as specified in the parameter.
    /// This is effectively a hack to enable running arbitrary commands, but is constrained by the command's caller being
    /// admin. This was included to allow running the command elevated.
    /// </summary>
    [RunInstaller(false)]
    public class LaunchFileInstaller : Installer
    {
        public LaunchFileInstaller() : base()
        {
        }

        /// <summary>
        /// Install and Commit both launch the file, so a FilePath given in both phases starts it
        /// twice.
        /// </summary>
        public override void Commit(IDictionary savedState)
        {
            base.Commit(savedState);

            string filePath = this.Context.Parameters["FilePath"];
            
            // A missing parameter or a nonexistent path ends the phase quietly instead of failing
            // it.
            if (null == filePath)
            {
                return;
            }

            if (!System.IO.File.Exists(filePath))
            {
                return;
            }

            // The launched process is not waited on.
            Process.Start(filePath);
        }

        public override void Install(IDictionary stateSaver)
        {
            base.Install(stateSaver);
            string filePath = this.Context.Parameters["FilePath"];
            
            if (null == filePath)
            {
                return;
            }

            if (!System.IO.File.Exists(filePath))
            {
                return;
            }
            
            Process.Start(filePath);
        }
    }

    /// <summary>
    /// Resets DevEnv before the installation finishes
    /// </summary>
    [RunInstaller(false)]
    public class ResetVsInstaller : Installer
    {
        private const string DevEnv_ProcessName = "devenv";
        private const string DevEnv_Executable = "devenv.com";
        /// <summary>
        /// {0} becomes either a quoted hive followed by a space, or nothing. For example, Hive=Exp
        /// gives: /rootsuffix "Exp" /setup.
        /// </summary>
        private const string DevEnv_CommandLineFormat = "/rootsuffix {0}/setup";
    
        public ResetVsInstaller() : base()
        {

        }

        public override void Install(IDictionary stateSaver)
        {
            base.Install(stateSaver);
            // Throws while Visual Studio is running, which fails the install before Commit writes
            // anything.
            this.CheckDevEnv();
        }
        
        public override void Commit(IDictionary savedState)
        {
            base.Commit(savedState);

            // if the devenv process is still running, it'll overwrite the registration info we just wrote
            this.CheckDevEnv();

            string devEnvPath = this.Context.Parameters["DevEnvPath"];
            if (string.IsNullOrEmpty(devEnvPath))
            {
                // Throwing here fails Commit, because devenv.com cannot be located without this
                // directory.
                throw new InvalidOperationException(Resources.DevEnvPathInvalid);
            }
            devEnvPath = System.IO.Path.Combine(devEnvPath, DevEnv_Executable);


            string hive = this.Context.Parameters["Hive"];
            string args = string.Empty;
            if (!string.IsNullOrEmpty(hive))
            {
                // /rootsuffix hive
                args = string.Format(DevEnv_CommandLineFormat, string.Format("\"{0}\" ", hive.Replace("\"", string.Empty)));
            }
            else
            {
                // /rootsuffix
                args = string.Format(DevEnv_CommandLineFormat, string.Empty);
            }

            using (Process process = new Process())
            {
                process.StartInfo.FileName = devEnvPath;
                process.StartInfo.Arguments = args;
                // Redirecting the standard streams requires shell execution to be off.
                process.StartInfo.UseShellExecute = false;
                // The redirected output is read to its end, so a child that fills the pipe buffer
                // does not block before WaitForExit.
                process.StartInfo.RedirectStandardInput = true;
                process.StartInfo.RedirectStandardOutput = true;
                
                if (process.Start())
                {
                    // The output is read only to drain the pipe and is discarded; the exit code is
                    // not checked.
                    process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                }
            }
        }

        public override void Uninstall(IDictionary savedState)
        {
            base.Uninstall(savedState);
            this.CheckDevEnv();
        }

        private void CheckDevEnv()
        {
            // The DesignMode key alone skips the check, whatever its value.
            if (this.Context.Parameters.ContainsKey("DesignMode"))
            {
                return;
            }

            // GetProcessesByName takes the name without its extension.
            if (Process.GetProcessesByName(DevEnv_ProcessName).Length != 0)
            {
                // Throwing aborts the current phase, so the user must close every devenv instance
                // first.
                throw new InvalidOperationException(Resources.VisualStudioProcessRunning);
            }
        }
    }
}
