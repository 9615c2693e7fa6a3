/*
 * Turns calls on a by-reference remoting object into two static events, so code in another
 * application domain can trigger handlers subscribed in this domain.
 */
using System;

namespace EEMRemoteObject
{
    public class RemoteObject : MarshalByRefObject
    {
        /// <summary>
        /// These events are static, so every instance raises the same handler lists.
        /// </summary>
        public static event EventHandler<EventArgs> EnableEventhandler;
        public static event EventHandler<EventArgs> DisableEventhandler;

        public RemoteObject() {}

        public void EnableAddin() 
        {
            // Copying to a local first keeps an unsubscribe after the null check from causing a
            // null invocation.
            EventHandler<EventArgs> eh = EnableEventhandler;
            if (eh != null)
                eh(this, new EventArgs());
        }

        public void DisableAddin()
        {
            EventHandler<EventArgs> eh = DisableEventhandler;
            if (eh != null)
                eh(this, new EventArgs());
        }
    }
}
