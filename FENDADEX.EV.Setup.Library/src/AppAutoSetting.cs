/*
 * A named setting whose Value may hold any object, with the AppSettings defaults applied by both
 * constructors.
 */
namespace FENDADEX.EV.Setup.Library
{
    public class AppAutoSetting : AppSettings
    {
        public string Name { get; set; }
        public object Value { get; set; }

        public AppAutoSetting() : base() { }

        public AppAutoSetting(string name) : this()
        {
            Name = name;
        }
    }
}
