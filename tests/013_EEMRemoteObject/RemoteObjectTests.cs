/*
 * Checks that calling DisableAddin through an IPC proxy raises the server's static
 * DisableEventhandler once and EnableEventhandler not at all. The test builds a fresh application
 * domain and unwraps a Runner from it, so the call runs there. Runner opens an IPC channel under a
 * unique port name, registers RemoteObject as a singleton well-known service, and gets a proxy
 * from its ipc URL. It then calls DisableAddin and returns the two handler counts. The channel is
 * unregistered in finally, and the domain is unloaded after the assertion.
 */
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using EEMRemoteObject;
using Xunit;

namespace Tests
{
    public class RemoteObjectTests
    {
        /// <summary>
        /// Server and client in an application domain of their own: 019's add-in, loaded by other tests in this
        /// process, registers RemoteObject as a well-known client type, as it does in Outlook's process.
        /// </summary>
        public class Runner : MarshalByRefObject
        {
            public int[] DisableOverIpc()
            {
                // The GUID suffix in "N" form gives each run its own port name, so it cannot clash
                // with a channel another run still holds.
                string port = "EEMRemoteObjectTest" + Guid.NewGuid().ToString("N");
                var channel = new IpcChannel(port);
                ChannelServices.RegisterChannel(channel, false);
                int disabled = 0, enabled = 0;
                // Both handlers go onto static events before the service is registered, and the
                // counters are captured by the lambdas.
                RemoteObject.DisableEventhandler += (s, e) => disabled++;
                RemoteObject.EnableEventhandler += (s, e) => enabled++;
                try
                {
                    RemotingConfiguration.RegisterWellKnownServiceType(typeof(RemoteObject), "RemoteObject", WellKnownObjectMode.Singleton);
                    var client = (RemoteObject)Activator.GetObject(typeof(RemoteObject), "ipc://" + port + "/RemoteObject");
                    client.DisableAddin();
                    // After one DisableAddin call, the result is {1, 0}: one disable and no
                    // enable.
                    return new[] { disabled, enabled };
                }
                finally
                {
                    // Unregistering in finally releases the port even when the remote call throws.
                    ChannelServices.UnregisterChannel(channel);
                }
            }
        }

        [Fact]
        public void DisableAddinOverIpcRaisesTheServersDisableHandler()
        {
            // Copying this domain's setup information lets the new domain resolve the test
            // assemblies.
            AppDomain domain = AppDomain.CreateDomain("ipc", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                // Runner derives from MarshalByRefObject, so this is a proxy and DisableOverIpc
                // runs inside the new domain.
                var runner = (Runner)domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
                Assert.Equal(new[] { 1, 0 }, runner.DisableOverIpc());
            }
            finally
            {
                // Unloading the domain drops its remoting registrations and its static event
                // handlers along with it.
                AppDomain.Unload(domain);
            }
        }
    }
}
