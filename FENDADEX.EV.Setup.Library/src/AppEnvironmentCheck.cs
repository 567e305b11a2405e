/*
 * Holds a named environment check with a Value, a list of AppEnvCheckItem entries and a severity
 * Level.
 */
using System.Collections.Generic;

namespace FENDADEX.EV.Setup.Library
{
    public class AppEnvironmentCheck : AppSettings
    {
        public enum ErrorLevel
        {
            Alert,
            Critical
        }

        public string Name { get; set; }
        public string Value { get; set; }
        public List<AppEnvCheckItem> Items { get; set; }
        /// <summary>
        /// Unset, Level is Alert, the first member of ErrorLevel with value 0, never Critical.
        /// </summary>
        public AppEnvironmentCheck.ErrorLevel Level { get; set; }

        public AppEnvironmentCheck()
            : base()
        {
            Items = new List<AppEnvCheckItem>();
        }

        public AppEnvironmentCheck(string name) : this()
        {
            Name = name;
        }
    }
}
