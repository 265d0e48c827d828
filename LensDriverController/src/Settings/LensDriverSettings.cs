using System.Configuration;

namespace LensDriverController.Settings
{
    internal sealed partial class LensDriverSettings
    {
        /// <summary>
        /// Mono writes every setting that was not assigned in this run as an empty value, which
        /// reads back as an empty string (the device name) or the default: each setting is
        /// assigned its own value first, so all of them are written as they are.
        /// </summary>
        public override void Save()
        {
            foreach (SettingsProperty property in Properties) this[property.Name] = this[property.Name];
            base.Save();
        }
    }
}
