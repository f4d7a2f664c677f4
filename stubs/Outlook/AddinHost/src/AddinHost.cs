// Stand-in for Outlook loading a COM add-in, which cannot be had here: the host's part for the OutShare
// add-in. It opens the stand-in Outlook application with an explorer on the Inbox (or on the default
// folder named by folder:Name, e.g. folder:Calendar), creates the add-in's Connect by its ProgId's class as Outlook would, calls
// OnConnection and OnStartupComplete, shows the explorer with its command bars as a window, and
// clicks the buttons given on the command line ("OutShare/Synchronization/Synchronize All", or a
// caption alone when only one button has it), one a second once the add-in has set up its menus.
// Closing the window closes the explorer and unloads the add-in, as quitting Outlook does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Extensibility;
using Microsoft.Office.Core;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace OutlookAddinHost
{
    static class AddinHost
    {
        const string AddinClass = "OutShareAddin.Connect, OutShareAddin";

        [STAThread]
        static int Main(string[] args)
        {
            // The programs Outlook's process starts (the add-in starts the Synchronizer) reach the stand-in
            // Outlook as from Windows: the managed ones run through its launcher, under their own names.
            Environment.SetEnvironmentVariable("MONO_ENV_OPTIONS", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "OutlookHost.exe"));
            Outlook.Application app = new Outlook.Application();
            Outlook.MAPIFolder folder = app.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox);
            foreach (string a in args.Where(a => a.StartsWith("folder:")))
                folder = app.Session.GetDefaultFolder((Outlook.OlDefaultFolders)Enum.Parse(typeof(Outlook.OlDefaultFolders), "olFolder" + a.Substring(7), true));
            Outlook.ExplorerClass explorer = (Outlook.ExplorerClass)app.Explorers.Add(folder);

            IDTExtensibility2 addin = (IDTExtensibility2)Activator.CreateInstance(Type.GetType(AddinClass, true));
            Array custom = new object[0];
            addin.OnConnection(app, ext_ConnectMode.ext_cm_Startup, null, ref custom);
            addin.OnStartupComplete(ref custom);

            Form window = new Form { Text = folder.Name + " - Microsoft Outlook", Width = 760, Height = 420 };
            MenuStrip menu = new MenuStrip();
            ToolStrip toolbars = new ToolStrip();
            window.Controls.Add(toolbars);
            window.Controls.Add(menu);
            window.MainMenuStrip = menu;
            foreach (CommandBar bar in explorer.CommandBars)
                Mirror(bar.Controls, bar.Position == MsoBarPosition.msoBarMenuBar ? menu.Items : toolbars.Items);

            // The add-in enables its buttons from its own timer: the window follows their state.
            Timer refresh = new Timer { Interval = 250 };
            refresh.Tick += (s, e) => Refresh(menu.Items.Cast<ToolStripItem>().Concat(toolbars.Items.Cast<ToolStripItem>()));
            refresh.Start();

            Queue<string> clicks = new Queue<string>(args.Where(a => !a.StartsWith("folder:")));
            Timer clicker = new Timer { Interval = 3000 };
            clicker.Tick += (s, e) =>
            {
                clicker.Interval = 1000;
                if (clicks.Count == 0)
                {
                    clicker.Stop();
                    return;
                }
                Click(explorer.CommandBars, clicks.Dequeue());
            };
            if (clicks.Count > 0)
                clicker.Start();

            window.FormClosed += (s, e) =>
            {
                explorer.Close();
                addin.OnBeginShutdown(ref custom);
                addin.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
            };
            // The Synchronizer sends the add-in's hidden window messages that want an answer.
            Application.AddMessageFilter(new Win32.SentMessages());
            Application.Run(window);
            return 0;
        }

        /// <summary>The bar's popups and buttons as menu items: a click runs the control.</summary>
        static void Mirror(CommandBarControls controls, ToolStripItemCollection items)
        {
            foreach (CommandBarControl c in controls)
            {
                ToolStripMenuItem item = new ToolStripMenuItem(c.Caption) { Tag = c, ToolTipText = c.TooltipText };
                if (c is CommandBarPopup)
                    Mirror(((CommandBarPopup)c).Controls, item.DropDownItems);
                else
                    item.Click += (s, e) => c.Execute();
                items.Add(item);
            }
        }

        static void Refresh(IEnumerable<ToolStripItem> items)
        {
            foreach (ToolStripMenuItem item in items.OfType<ToolStripMenuItem>())
            {
                item.Enabled = ((CommandBarControl)item.Tag).Enabled;
                Refresh(item.DropDownItems.Cast<ToolStripItem>());
            }
        }

        /// <summary>Every button with the path of captions that leads to it from its bar.</summary>
        static IEnumerable<KeyValuePair<string, CommandBarControl>> Buttons(CommandBarControls controls, string path)
        {
            foreach (CommandBarControl c in controls)
            {
                string p = path + "/" + (c.Caption ?? "").Replace("&", "");
                if (c is CommandBarPopup)
                    foreach (KeyValuePair<string, CommandBarControl> b in Buttons(((CommandBarPopup)c).Controls, p))
                        yield return b;
                else
                    yield return new KeyValuePair<string, CommandBarControl>(p, c);
            }
        }

        /// <summary>Clicks the one button whose caption path ends with the text given.</summary>
        static void Click(CommandBars bars, string text)
        {
            List<KeyValuePair<string, CommandBarControl>> found = bars.Cast<CommandBar>()
                .SelectMany(b => Buttons(b.Controls, b.Name)).Where(b => ("/" + b.Key).EndsWith("/" + text)).ToList();
            if (found.Count != 1)
                Console.WriteLine("{0}: {1}", text, found.Count == 0 ? "no such button" : "which one? " + string.Join(", ", found.Select(b => b.Key)));
            else if (!found[0].Value.Enabled)
                Console.WriteLine("{0}: disabled", found[0].Key);
            else
            {
                Console.WriteLine("{0}: clicked", found[0].Key);
                found[0].Value.Execute();
            }
        }
    }
}
