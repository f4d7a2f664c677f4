// Stand-in for Windows Installer (the MSI) running a setup's installer classes as custom actions:
// the SDK's setup records its folder under HKLM (ClientSDK\SDKInstallDir), and the add-in's setup
// then runs the [RunInstaller(true)] classes of an installed assembly. Mono's Installer.Install and
// Commit call none of the OnBefore/OnAfter/OnCommitted steps, so they are called here in the order
// .NET's Installer calls them.
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.Reflection;
using Microsoft.Win32;

namespace InstallHost
{
    static class Program
    {
        /// <summary>mono InstallHost.exe sdkDir assembly.dll [/u]</summary>
        static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: mono InstallHost.exe <SDK folder> <installed assembly> [/u]");
                return 2;
            }
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\Software\braveBex\braveBex Exchange Server\ClientSDK", "SDKInstallDir", Path.GetFullPath(args[0]));
            bool uninstall = args.Length > 2 && args[2] == "/u";
            foreach (Type type in Assembly.LoadFrom(Path.GetFullPath(args[1])).GetTypes())
            {
                RunInstallerAttribute run = (RunInstallerAttribute)Attribute.GetCustomAttribute(type, typeof(RunInstallerAttribute));
                if (run == null || !run.RunInstaller)
                    continue;
                Installer installer = (Installer)Activator.CreateInstance(type);
                installer.Context = new InstallContext(null, new string[0]);
                Hashtable state = new Hashtable();
                if (uninstall)
                {
                    Step(installer, "OnBeforeUninstall", state);
                    installer.Uninstall(state);
                    Step(installer, "OnAfterUninstall", state);
                    continue;
                }
                Step(installer, "OnBeforeInstall", state);
                installer.Install(state);
                Step(installer, "OnAfterInstall", state);
                Step(installer, "OnCommitting", state);
                installer.Commit(state);
                Step(installer, "OnCommitted", state);
            }
            return 0;
        }

        static void Step(Installer installer, string name, IDictionary state)
        {
            installer.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[] { typeof(IDictionary) }, null)
                .Invoke(installer, new object[] { state });
        }
    }
}
