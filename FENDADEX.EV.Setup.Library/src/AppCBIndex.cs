/*
 * Pairs a Name with an IndexName and a Create flag, optionally with a PortalUrl, on top of the
 * AppSettings defaults.
 */
namespace FENDADEX.EV.Setup.Library
{
    public class AppCBIndex : AppSettings
    {
        public string Name { get; set; }
        public string IndexName { get; set; }
        public bool Create { get; set; }
        public string PortalUrl { get; set; }

        /// <summary>
        /// Leaves PortalUrl null; both constructors still run the AppSettings constructor
        /// implicitly, so Dependencies is an empty list and IsInstalling is true.
        /// </summary>
        public AppCBIndex(string name, string indexname, bool create)
        {
            Name = name;
            IndexName = indexname;
            Create = create;
        }

        public AppCBIndex(string name, string indexname, bool create, string portalUrl)
        {
            Name = name;
            IndexName = indexname;
            Create = create;
            PortalUrl = portalUrl;
        }
    }
}
