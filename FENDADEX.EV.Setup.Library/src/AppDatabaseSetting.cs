/*
 * Groups a named list of AppDatabase entries under one installable setting, starting with an empty
 * list and IsInstalled false.
 */
using System.Collections.Generic;

namespace FENDADEX.EV.Setup.Library
{
    public class AppDatabaseSetting : AppSettings
    {
        public string Name { get; set; }
        public List<AppDatabase> Databases { get; set; }
        public bool IsInstalled { get; set; }

        public AppDatabaseSetting()
            : base()
        {
            Databases = new List<AppDatabase>();
            IsInstalled = false;
        }

        /// <summary>
        /// Chains to the parameterless constructor, so Databases is never null after either
        /// constructor.
        /// </summary>
        public AppDatabaseSetting(string name)
            : this()
        {
            Name = name;
        }
    }
}
