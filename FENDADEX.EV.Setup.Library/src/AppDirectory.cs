/*
 * Names a directory path for installation, with network paths disallowed and IsInstalled false
 * until set otherwise.
 */
namespace FENDADEX.EV.Setup.Library
{
    public class AppDirectory : AppSettings
    {
        public string Name { get; set; }
        public string Path { get; set; }
        public bool AllowNetworkPath { get; set; }
        public bool IsInstalled { get; set; }

        public AppDirectory() : base()
        {
            AllowNetworkPath = false;
            IsInstalled = false;
        }

        /// <summary>
        /// Chains to this(), so both false defaults apply before Name and Path are assigned.
        /// </summary>
        public AppDirectory(string name, string path)
            : this()
        {
            Name = name;
            Path = path;
        }
    }
}
