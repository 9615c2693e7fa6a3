// Stand-in for Outlook's part as the host of a COM add-in: it creates the stand-in Outlook
// Application, creates the add-in's Connect (by ProgID or type name, from the add-in's assembly),
// calls IDTExtensibility2 as Outlook does, asks for its ribbon XML, and raises the events the
// add-in hooks (folder and selection change, new inspector, item add/remove, button clicks by
// caption, ribbon buttons by id or label). Usage:
//   OutlookHost <addin.dll> <ProgID|type> [folder=Inbox] [select=subject] [open=subject] [close]
//               [click=caption] [ribbon=id|label] [add=subject] [remove=subject] [show] [unload]
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Xml.Linq;
using Extensibility;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;

namespace OutlookHost
{
    public class Host
    {
        public readonly Application Outlook;
        public readonly object AddIn;
        public readonly COMAddIn AddInInstance;
        private readonly Dictionary<string, XDocument> ribbons = new Dictionary<string, XDocument>();
        private bool connected;

        public Host(string assemblyPath, string progId)
        {
            Outlook = new Application();
            // Like Office, which loads an add-in with its own folder: what the add-in needs is looked for there.
            string dir = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(assemblyPath));
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) =>
            {
                string file = System.IO.Path.Combine(dir, new AssemblyName(e.Name).Name + ".dll");
                return System.IO.File.Exists(file) ? Assembly.LoadFrom(file) : null;
            };
            Type type = Assembly.LoadFrom(assemblyPath).GetTypes().First(t => t.FullName == progId
                || t.GetCustomAttributes(typeof(ProgIdAttribute), false).Cast<ProgIdAttribute>().Any(p => p.Value == progId));
            AddIn = Activator.CreateInstance(type);
            AddInInstance = new COMAddIn { ProgId = progId, Object = AddIn, Parent = Outlook };
        }

        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: OutlookHost <addin.dll> <ProgID|type> [command=value ...]");
                return 2;
            }
            Host host = new Host(args[0], args[1]);
            host.Start();
            try { foreach (string command in args.Skip(2)) host.Run(command); }
            finally { host.Stop(); }
            return 0;
        }

        /// <summary>Outlook's start: OnConnection, OnStartupComplete, then the ribbons and their onLoad.</summary>
        public void Start()
        {
            Array custom = new object[0];
            IDTExtensibility2 ext = (IDTExtensibility2)AddIn;
            AddInInstance.Connect = connected = true;
            ext.OnConnection(Outlook, ext_ConnectMode.ext_cm_Startup, AddInInstance, ref custom);
            ext.OnStartupComplete(ref custom);
            foreach (string id in new[] { "Microsoft.Outlook.Explorer", "Microsoft.Outlook.Mail.Read", "Microsoft.Outlook.Mail.Compose" })
            {
                string xml = Call("GetCustomUI", id) as string;
                if (string.IsNullOrEmpty(xml)) continue;
                XDocument doc = XDocument.Parse(xml);
                ribbons[id] = doc;
                string onLoad = (string)doc.Root.Attribute("onLoad");
                if (onLoad != null) Callback(onLoad, new Dictionary<string, object>());
            }
        }

        /// <summary>Outlook's shutdown: its windows close, then OnBeginShutdown and OnDisconnection.</summary>
        public void Stop()
        {
            if (!connected) return;
            Array custom = new object[0];
            Outlook.Quit();
            ((IDTExtensibility2)AddIn).OnBeginShutdown(ref custom);
            Disconnect(ext_DisconnectMode.ext_dm_HostShutdown);
        }

        private void Disconnect(ext_DisconnectMode mode)
        {
            Array custom = new object[0];
            connected = AddInInstance.Connect = false;
            ((IDTExtensibility2)AddIn).OnDisconnection(mode, ref custom);
        }

        /// <summary>One command as the user would do it: "name=value" or a bare name.</summary>
        public void Run(string command)
        {
            int eq = command.IndexOf('=');
            string name = eq < 0 ? command : command.Substring(0, eq), value = eq < 0 ? "" : command.Substring(eq + 1);
            Explorer explorer = Outlook.ActiveExplorer();
            switch (name)
            {
                case "folder": explorer.CurrentFolder = FindFolder(Outlook.Session.Folders, value); break;
                case "select": ((ExplorerClass)explorer).Click(Item(explorer, value)); break;
                case "open": ((MailItem)Item(explorer, value)).Display(false); break;
                case "close": ((_Inspector)Outlook.ActiveInspector()).Close(OlInspectorClose.olDiscard); break;
                case "add": AddMail(explorer.CurrentFolder, value); break;
                case "remove": ((MailItem)Item(explorer, value)).Delete(); break;
                case "click": FindButton(value).Execute(); break;
                case "ribbon": RibbonClick(value); break;
                case "show": if (System.Windows.Forms.Application.OpenForms.Count > 0) System.Windows.Forms.Application.Run(System.Windows.Forms.Application.OpenForms[0]); break;
                case "unload": Disconnect(ext_DisconnectMode.ext_dm_UserClosed); break;
                default: throw new ArgumentException("unknown command: " + command);
            }
            // An add-in that sets COMAddIn.Connect to false is unloaded as Outlook would.
            if (connected && !AddInInstance.Connect) Disconnect(ext_DisconnectMode.ext_dm_UserClosed);
        }

        private static MAPIFolder FindFolder(Folders folders, string nameOrPath)
        {
            foreach (MAPIFolder f in folders)
            {
                if (f.Name == nameOrPath || f.FullFolderPath == nameOrPath) return f;
                MAPIFolder found = FindFolder(f.Folders, nameOrPath);
                if (found != null) return found;
            }
            return null;
        }

        private static object Item(Explorer explorer, string subject) =>
            explorer.CurrentFolder.Items.Cast<object>().First(i => ((MailItem)i).Subject == subject);

        private static void AddMail(MAPIFolder folder, string subject)
        {
            MailItem mail = (MailItem)folder.Items.Add();
            mail.Subject = subject;
            mail.Save();
        }

        /// <summary>The button with this caption: in the open mail window first, then in the main window.</summary>
        public CommandBarButton FindButton(string caption)
        {
            var windows = new List<CommandBars>();
            if (Outlook.ActiveInspector() != null) windows.Add(Outlook.ActiveInspector().CommandBars);
            windows.Add(Outlook.ActiveExplorer().CommandBars);
            foreach (CommandBars bars in windows)
                foreach (CommandBar bar in bars)
                {
                    CommandBarButton b = Buttons(bar.Controls).FirstOrDefault(c => c.Caption.Replace("&", "") == caption.Replace("&", ""));
                    if (b != null) return b;
                }
            throw new ArgumentException("no button captioned " + caption);
        }

        private static IEnumerable<CommandBarButton> Buttons(CommandBarControls controls) =>
            controls.Cast<CommandBarControl>().SelectMany(c => c is CommandBarPopup p ? Buttons(p.Controls) : new[] { c as CommandBarButton }).Where(b => b != null && b.Visible);

        /// <summary>A ribbon button of the open window (by id or label) calls its onAction with that window as Context.</summary>
        public void RibbonClick(string idOrLabel)
        {
            XElement button = ribbons.Values.SelectMany(d => d.Descendants().Where(e => e.Name.LocalName == "button"))
                .First(e => (string)e.Attribute("id") == idOrLabel || (string)e.Attribute("label") == idOrLabel);
            object context = (object)Outlook.ActiveInspector() ?? Outlook.ActiveExplorer();
            Callback((string)button.Attribute("onAction"), new Dictionary<string, object> { { "Id", (string)button.Attribute("id") }, { "Tag", (string)button.Attribute("tag") ?? "" }, { "Context", context } });
        }

        private object Call(string method, params object[] args)
        {
            MethodInfo m = AddIn.GetType().GetMethod(method);
            return m == null ? null : m.Invoke(AddIn, args);
        }

        /// <summary>Calls a ribbon callback by name, its one argument (IRibbonControl, IRibbonUI) made from the values.</summary>
        private void Callback(string method, Dictionary<string, object> values)
        {
            MethodInfo m = AddIn.GetType().GetMethod(method);
            Type param = m.GetParameters()[0].ParameterType;
            m.Invoke(AddIn, new[] { new RibbonObject(param, values).GetTransparentProxy() });
        }

        /// <summary>Office's ribbon objects: properties answer from the values, methods do nothing.</summary>
        private class RibbonObject : RealProxy
        {
            private readonly Dictionary<string, object> values;
            public RibbonObject(Type type, Dictionary<string, object> values) : base(type) { this.values = values; }

            public override IMessage Invoke(IMessage msg)
            {
                IMethodCallMessage call = (IMethodCallMessage)msg;
                object result;
                values.TryGetValue(call.MethodName.StartsWith("get_") ? call.MethodName.Substring(4) : call.MethodName, out result);
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
