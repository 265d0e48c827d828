using System;

namespace LensDriverController.Logic
{
    /// <summary>
    /// Delegate for messages relative to the Lens driver
    /// </summary>
    /// <param name="o">The instance that rises the message</param>
    /// <param name="e">The arguments of the message</param>
    public delegate void LensDriverMessageEventHandler(object o, LensDriverMessageEventArgs e);
}
