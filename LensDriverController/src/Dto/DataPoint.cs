/*
 * Holds one analog input reading paired with its data value, stored as XML in settings.
 */
namespace LensDriverController.Dto
{
    [System.Configuration.SettingsSerializeAs(System.Configuration.SettingsSerializeAs.Xml)]
    public class DataPoint
    {
        public double analogInput { get; set; }
        public double dataValue { get; set; }
    }
}
