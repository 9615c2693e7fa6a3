// Stand-in for Excel's part as the host of a COM add-in: it creates the stand-in Excel Application,
// creates the add-in's Connect (by ProgID or type name, from the add-in's assembly), calls
// IDTExtensibility2 as Excel does, asks for its ribbon XML, opens workbooks, selects rows and
// clicks the add-in's toolbar buttons (by caption) or ribbon buttons (by id or label). Usage:
//   ExcelHost <addin.dll> <ProgID|type> [open=file.xls] [select=2|2:3] [click=caption]
//             [ribbon=id|label] [save] [wait] [unload]
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using System.Xml.Linq;
using Extensibility;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;

namespace ExcelHost
{
    public class Host
    {
        public readonly Application Excel;
        public readonly object AddIn;
        public readonly COMAddIn AddInInstance;
        private readonly List<XDocument> ribbons = new List<XDocument>();
        private bool connected;

        public Host(string assemblyPath, string progId)
        {
            Excel = new Application();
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
            AddInInstance = new COMAddIn { ProgId = progId, Object = AddIn, Parent = Excel };
        }

        public bool Connected => connected;

        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: ExcelHost <addin.dll> <ProgID|type> [command=value ...]");
                return 2;
            }
            Host host = new Host(args[0], args[1]);
            host.Start();
            try { foreach (string command in args.Skip(2)) host.Run(command); }
            finally { host.Stop(); }
            return 0;
        }

        /// <summary>Excel's start: OnConnection, OnStartupComplete, then the ribbon and its onLoad.</summary>
        public void Start()
        {
            Array custom = new object[0];
            IDTExtensibility2 ext = (IDTExtensibility2)AddIn;
            AddInInstance.Connect = connected = true;
            ext.OnConnection(Excel, ext_ConnectMode.ext_cm_Startup, AddInInstance, ref custom);
            ext.OnStartupComplete(ref custom);
            MethodInfo getCustomUI = AddIn.GetType().GetMethod("GetCustomUI");
            string xml = getCustomUI == null ? null : getCustomUI.Invoke(AddIn, new object[] { "Microsoft.Excel.Workbook" }) as string;
            if (string.IsNullOrEmpty(xml)) return;
            XDocument doc = XDocument.Parse(xml);
            ribbons.Add(doc);
            string onLoad = (string)doc.Root.Attribute("onLoad");
            if (onLoad != null) Callback(onLoad, new Dictionary<string, object>());
        }

        /// <summary>Excel's shutdown: its workbooks close, then OnBeginShutdown and OnDisconnection.</summary>
        public void Stop()
        {
            if (!connected) return;
            Array custom = new object[0];
            Excel.Quit();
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
            switch (name)
            {
                case "open": Excel.Workbooks.Open(value); break;
                case "select": ((Range)((Worksheet)Excel.ActiveSheet).Rows[value.Contains(":") ? (object)value : int.Parse(value)]).Select(); break;
                case "click": FindButton(value).Execute(); break;
                case "ribbon": RibbonClick(value); break;
                case "save": Excel.ActiveWorkbook.Save(); break;
                // Until the add-in switches itself off (as when another program asks it to).
                case "wait": while (AddInInstance.Connect) Thread.Sleep(100); break;
                case "unload": Disconnect(ext_DisconnectMode.ext_dm_UserClosed); break;
                default: throw new ArgumentException("unknown command: " + command);
            }
            // An add-in that sets COMAddIn.Connect to false is unloaded as Excel would.
            if (connected && !AddInInstance.Connect) Disconnect(ext_DisconnectMode.ext_dm_UserClosed);
        }

        /// <summary>The toolbar or menu button with this caption.</summary>
        public CommandBarButton FindButton(string caption)
        {
            foreach (CommandBar bar in Excel.CommandBars)
            {
                CommandBarButton b = Buttons(bar.Controls).FirstOrDefault(c => c.Caption.Replace("&", "") == caption.Replace("&", ""));
                if (b != null) return b;
            }
            throw new ArgumentException("no button captioned " + caption);
        }

        private static IEnumerable<CommandBarButton> Buttons(CommandBarControls controls) =>
            controls.Cast<CommandBarControl>().SelectMany(c => c is CommandBarPopup p ? Buttons(p.Controls) : new[] { c as CommandBarButton }).Where(b => b != null && b.Visible);

        /// <summary>A ribbon button (by id or label) calls its onAction with the application as Context.</summary>
        public void RibbonClick(string idOrLabel)
        {
            XElement button = ribbons.SelectMany(d => d.Descendants().Where(e => e.Name.LocalName == "button"))
                .First(e => (string)e.Attribute("id") == idOrLabel || (string)e.Attribute("label") == idOrLabel);
            Callback((string)button.Attribute("onAction"), new Dictionary<string, object> { { "Id", (string)button.Attribute("id") }, { "Tag", (string)button.Attribute("tag") ?? "" }, { "Context", Excel } });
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
