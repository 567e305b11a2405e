/*
 * Base for most setting types here, giving each an empty Dependencies list, IsShared false and
 * IsInstalling true.
 */
using System.Collections.Generic;

namespace FENDADEX.EV.Setup.Library
{
    public class AppSettings
    {
        public List<string> Dependencies { get; set; }
        public bool IsShared { get; set; }
        public bool IsInstalling { get; set; }

        public AppSettings()
        {
            Dependencies = new List<string>();
            IsShared = false;
            IsInstalling = true;
        }
    }
}
