using System;

namespace LensDriverController.Logic
{
    /// <summary>
    /// Delegate for messages relative to the Lens driver
    /// </summary>
    /// <param name="o">The instance that rises the message</param>
    /// <param name="e">The arguments of the message</param>
    public delegate void LensDriverMessageEventHandler(object o, LensDriverMessageEventArgs e);

    /// <summary>
    /// Arguments of a lens driver message: what changed
    /// </summary>
    public class LensDriverMessageEventArgs : EventArgs
    {
        public LensDriver.EventType MessageType { get; private set; }

        public LensDriverMessageEventArgs(LensDriver.EventType messageType)
        {
            MessageType = messageType;
        }
    }
}
