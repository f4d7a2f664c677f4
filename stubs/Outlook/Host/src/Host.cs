// Stand-in for the Outlook installation with the product's native MOM.dll COM server, neither of
// which can be had here. Register() makes `new MOM.ApplicationClass()` (the MOM interop, 007) reach
// the managed MOM server of Mom.cs through .NET Remoting: the ComImport class is a well-known client
// type of the "mom" channel, whose sink hands each call to the server objects; the interfaces they
// return are transparent proxies of MomProxy; it also registers Outlook's version as an Outlook 2003
// installation does (HKCR\Outlook.Application\CurVer, 11 as the PIA stand-in's Version). Main is the
// launcher: it registers the stand-in and runs a program in the same process, as Outlook's COM
// registration would serve it, under the program's own process name; the managed programs it starts
// run through it too, as they would get the COM server from Windows.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using MapiStore;
using Microsoft.Win32;

namespace OutlookHost
{
    public static class Host
    {
        static bool registered;
        /// <summary>The program the launcher runs; the processes it starts inherit it.</summary>
        public const string ProgramVariable = "OUTLOOKHOST_PROGRAM";
        /// <summary>Runtime options of every Mono process started below the launcher: the launcher itself
        /// goes before the program's assembly, so a started program runs through it.</summary>
        const string RuntimeOptions = "MONO_ENV_OPTIONS";

        [DllImport("libc")]
        static extern void _exit(int status);

        [DllImport("libc")]
        static extern int execv(string path, string[] argv);

        /// <summary>Registers the MOM server stand-in in this AppDomain; profileRoot is where the
        /// MAPI profiles live (null: Outlook's own place under the local application data).</summary>
        public static void Register(string profileRoot)
        {
            lock (typeof(Host))
            {
                if (profileRoot != null)
                    Profile.Root = profileRoot;
                if (registered)
                    return;
                registered = true;
                Registry.SetValue(@"HKEY_CLASSES_ROOT\Outlook.Application\CurVer", "", "Outlook.Application.11");
                ChannelServices.RegisterChannel(new MomChannel(), false);
                RemotingConfiguration.RegisterWellKnownClientType(typeof(MOM.ApplicationClass), "mom://localhost/MOM.Application");
                Profile.Changed += MomFolders.Raise;
                ExitQuietly();
            }
        }

        /// <summary>Mono crashes at exit over proxies of ComImport classes; leaving through _exit
        /// keeps the exit code.</summary>
        static void ExitQuietly()
        {
            AppDomain.CurrentDomain.ProcessExit += (s, e) => _exit(Environment.ExitCode);
        }

        static void RegisterHere() { Register(null); }

        /// <summary>mono OutlookHost.exe program.exe [args]: runs the program's Main, in its own folder, with the stand-in
        /// registered, in an AppDomain that reads the program's own .config and loads the assemblies
        /// beside this launcher (bin/), so program and stand-in share one Interop.MOM.</summary>
        [STAThread]
        static int Main(string[] args)
        {
            string launcher = typeof(Host).Assembly.Location;
            bool started = Environment.GetEnvironmentVariable(RuntimeOptions) == launcher;
            // A launched program that restarts itself starts its ExecutablePath, under Mono this
            // launcher, with its own arguments only: they go to the program this launcher ran.
            if (args.Length > 0 && Path.GetFullPath(args[0]) == launcher)
                args = args.Skip(1).ToArray();
            string launched = Environment.GetEnvironmentVariable(ProgramVariable);
            if (launched != null && (args.Length == 0 || !args[0].EndsWith(".exe", StringComparison.OrdinalIgnoreCase)))
                args = new[] { launched }.Concat(args).ToArray();
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: mono OutlookHost.exe program.exe [arguments]");
                return 2;
            }
            // A started program's path may have Windows separators (the add-in's has).
            string program = Path.GetFullPath(args[0].Replace('\\', '/'));
            // Inherited by the processes it starts: the managed programs among them run through this
            // launcher too.
            Environment.SetEnvironmentVariable(ProgramVariable, program);
            Environment.SetEnvironmentVariable(RuntimeOptions, launcher);
            // Windows names a process after its executable, Mono after the runtime's file: the program
            // runs in a copy of the runtime named after it, made beside it on first use. One that another
            // program started runs apart from its starter, which under Mono names the processes it
            // started after the file it ran for them.
            string runtime = Process.GetCurrentProcess().MainModule.FileName;
            string named = Path.Combine(Path.GetDirectoryName(program), Path.GetFileNameWithoutExtension(program));
            if (Path.GetFileName(runtime) != Path.GetFileName(named))
            {
                if (!File.Exists(named))
                    File.Copy(runtime, named);
                string[] argv = new[] { named, program }.Concat(args.Skip(1)).ToArray();
                if (started)
                {
                    Process.Start(new ProcessStartInfo(named, string.Join(" ", argv.Skip(1).Select(a => "'" + a.Replace("'", "'\\''") + "'"))) { UseShellExecute = false });
                    return 0;
                }
                execv(named, argv.Concat(new string[] { null }).ToArray());
            }
            // The program starts in its own folder, as from its shortcut; that folder also stands for
            // the installation's system folder (Mono's is the empty path), where MOM.dll, Redemption.dll
            // and shareLite.dll are found.
            Environment.CurrentDirectory = Path.GetDirectoryName(program);
            AppDomain domain = AppDomain.CreateDomain(Path.GetFileNameWithoutExtension(program), null,
                new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = program + ".config" });
            ExitQuietly();
            domain.DoCallBack(RegisterHere);
            return Environment.ExitCode = domain.ExecuteAssembly(program, args.Skip(1).ToArray());
        }
    }

    class MomChannel : IChannelSender
    {
        public string ChannelName { get { return "mom"; } }
        public int ChannelPriority { get { return 1; } }

        public string Parse(string url, out string objectURI)
        {
            objectURI = url;
            return url;
        }

        public IMessageSink CreateMessageSink(string url, object remoteChannelData, out string objectURI)
        {
            objectURI = url;
            return url != null && url.StartsWith("mom:") ? new MomSink() : null;
        }
    }

    /// <summary>The sink behind every `new MOM.ApplicationClass()`. Mono runs a ComImport class's
    /// constructor through its COM-interop path, which takes the proxy's first field (this sink) for
    /// the COM object and runs System.__ComObject's constructor on it; that constructor stops at once
    /// when the IUnknown slot is set. The fields below lie where __ComObject keeps iunknown,
    /// hash_table, synchronization_context and proxy, so the stray call finds the slot set.</summary>
    [StructLayout(LayoutKind.Sequential)]
    class MomSink : MarshalByRefObject, IMessageSink
    {
        IntPtr iunknown = (IntPtr)1;
        IntPtr hashTable;
        object synchronizationContext;
        object proxy;

        public IMessageSink NextSink { get { return null; } }

        public IMessage SyncProcessMessage(IMessage msg)
        {
            return Dispatch.Invoke(MomApplication.Instance, (IMethodCallMessage)msg);
        }

        public IMessageCtrl AsyncProcessMessage(IMessage msg, IMessageSink replySink)
        {
            replySink.SyncProcessMessage(SyncProcessMessage(msg));
            return null;
        }
    }

    /// <summary>Serves a MOM interface for a server object: casts succeed for the interfaces of the
    /// object's MOM coclass.</summary>
    class MomProxy : RealProxy, IRemotingTypeInfo
    {
        internal readonly MomObject Target;

        public MomProxy(MomObject target) : base(typeof(MarshalByRefObject)) { Target = target; }

        public string TypeName
        {
            get { return Target.MomType.FullName; }
            set { }
        }

        public bool CanCastTo(Type fromType, object o) { return fromType.IsAssignableFrom(Target.MomType); }

        public override IMessage Invoke(IMessage msg) { return Dispatch.Invoke(Target, (IMethodCallMessage)msg); }
    }

    /// <summary>Carries out one call on a server object: its own member of that name, else a
    /// property of its bag (get_X/set_X), else an event hook (add_X/remove_X).</summary>
    static class Dispatch
    {
        public static IMessage Invoke(object target, IMethodCallMessage m)
        {
            try
            {
                object[] args = m.Args.Select(In).ToArray();
                Type ret = ((MethodInfo)m.MethodBase).ReturnType;
                object r = m.MethodBase.DeclaringType == typeof(object) ? m.MethodBase.Invoke(target, args)
                    : Profile.Call(() => Run(target, m.MethodName, args, ret));
                return new ReturnMessage(Out(r, ret), args, args.Length, m.LogicalCallContext, m);
            }
            catch (TargetInvocationException e)
            {
                return new ReturnMessage(e.InnerException, m);
            }
            catch (Exception e)
            {
                return new ReturnMessage(e, m);
            }
        }

        static object Run(object target, string name, object[] args, Type ret)
        {
            MethodInfo mi = target.GetType().GetMethods().Where(x => x.Name == name && x.GetParameters().Length >= args.Length)
                .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            if (mi != null)
                return mi.Invoke(target, args.Concat(mi.GetParameters().Skip(args.Length).Select(p => p.DefaultValue)).ToArray());
            MomBag bag = target as MomBag;
            if (bag != null && name.StartsWith("get_") && args.Length == 0)
                return bag.Get(name.Substring(4), ret);
            if (bag != null && name.StartsWith("set_") && args.Length == 1)
            {
                bag.Set(name.Substring(4), args[0]);
                return null;
            }
            MomObject o = target as MomObject;
            if (o != null && o.Sinks != null && (name.StartsWith("add_") || name.StartsWith("remove_")))
            {
                string ev = name.Substring(name.IndexOf('_') + 1);
                Delegate d;
                o.Sinks.TryGetValue(ev, out d);
                o.Sinks[ev] = name.StartsWith("add_") ? Delegate.Combine(d, (Delegate)args[0]) : Delegate.Remove(d, (Delegate)args[0]);
                return null;
            }
            throw new COMException(target.GetType().Name + "." + name + " is not served by the MOM stand-in.", unchecked((int)0x80004001));
        }

        static object In(object a)
        {
            if (a == null || !RemotingServices.IsTransparentProxy(a))
                return a;
            MomProxy p = RemotingServices.GetRealProxy(a) as MomProxy;
            return p != null ? p.Target : (object)MomApplication.Instance;
        }

        /// <summary>A server object as its proxy, a bag value as the member's declared type.</summary>
        public static object Out(object r, Type t)
        {
            if (r is MomApplication)
                return new MOM.ApplicationClass();
            if (r is MomObject)
                return new MomProxy((MomObject)r).GetTransparentProxy();
            if (r == null || t == typeof(void))
                return t.IsValueType && t != typeof(void) ? Activator.CreateInstance(t) : null;
            if (t.IsEnum)
                return Enum.ToObject(t, r);
            if (t != typeof(object) && !t.IsInstanceOfType(r) && r is IConvertible)
                return Convert.ChangeType(r, t, CultureInfo.InvariantCulture);
            return r;
        }
    }
}
