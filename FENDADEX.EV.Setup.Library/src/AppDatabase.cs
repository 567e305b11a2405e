/*
 * Describes one database target: its engine type, server location, admin and user credentials,
 * data and log sizing with their growth mode, and install-state flags.
 */
using System;

namespace FENDADEX.EV.Setup.Library
{
    public enum DatabaseType
    {
        SQLServer = 1,
        DB2 = 2,
        Oracle = 3,
        ActiveDirectory = 4,
        /// <summary>
        /// The only negative member; an unset Type property reads 0, which matches no DatabaseType
        /// member, so it is not Undefined either.
        /// </summary>
        Undefined = - 1
    }

    public enum DatabaseExpansionType
    {
        ByMegaBytes  = 1,
        ByPercentage = 2,
    }

    public class AppDatabase
    {
        public DatabaseType Type { get; set; }
        public string Instance { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }
        public string AdminName { get; set; }
        public string AdminPassword { get; set; }
        public string UserName { get; set; }
        public string UserPassword { get; set; }
        public int Size { get; set; }
        /// <summary>
        /// Unset, this reads 0, which is neither ByMegaBytes nor ByPercentage; the same holds for
        /// LogExpansionType.
        /// </summary>
        public DatabaseExpansionType ExpansionType { get; set; }
        public int ExpansionSize { get; set; }
        public int LogSize { get; set; }
        public DatabaseExpansionType LogExpansionType { get; set; }
        public int LogExpansionSize { get; set; }
        public int? BinarySize { get; set; }
        public string ServerName { get; set; }
        public string PortNo { get; set; }
        public string Node { get; set; }
        public bool IsInstalling { get; set; }
        public bool IsChecked { get; set; }
        public bool IsInstalled { get; set; }

        /// <summary>
        /// Does not derive from AppSettings, so IsInstalling starts false here rather than true;
        /// IsInstalled is false and the int sizes are 0 by default.
        /// </summary>
        public AppDatabase()
        {
            IsInstalling = false;
            IsChecked = false;
            BinarySize = null;
        }
    }
}
