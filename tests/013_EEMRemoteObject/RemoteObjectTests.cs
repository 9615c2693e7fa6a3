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
        [Fact]
        public void DisableAddinOverIpcRaisesTheServersDisableHandler()
        {
            string port = "EEMRemoteObjectTest" + Guid.NewGuid().ToString("N");
            var channel = new IpcChannel(port);
            ChannelServices.RegisterChannel(channel, false);
            int disabled = 0, enabled = 0;
            EventHandler<EventArgs> onDisable = (s, e) => disabled++;
            EventHandler<EventArgs> onEnable = (s, e) => enabled++;
            RemoteObject.DisableEventhandler += onDisable;
            RemoteObject.EnableEventhandler += onEnable;
            try
            {
                RemotingConfiguration.RegisterWellKnownServiceType(typeof(RemoteObject), "RemoteObject", WellKnownObjectMode.Singleton);
                var client = (RemoteObject)Activator.GetObject(typeof(RemoteObject), "ipc://" + port + "/RemoteObject");
                client.DisableAddin();
                Assert.Equal(1, disabled);
                Assert.Equal(0, enabled);
            }
            finally
            {
                RemoteObject.DisableEventhandler -= onDisable;
                RemoteObject.EnableEventhandler -= onEnable;
                ChannelServices.UnregisterChannel(channel);
            }
        }
    }
}
