/*
 * Records a Name, SoftCode and InstallPath alongside the AppSettings defaults.
 */
namespace FENDADEX.EV.Setup.Library
{
    public class AppUpdateInfo : AppSettings
    {
        public string Name { get; set; }
        public string SoftCode { get; set; }
        public string InstallPath { get; set; }

        public AppUpdateInfo(string name, string softcode, string installpath)
        {
            Name = name;
            SoftCode = softcode;
            InstallPath = installpath;
        }

        /// <summary>
        /// Sets Name to an empty string rather than leaving it null, so Name is non-null after
        /// either constructor.
        /// </summary>
        public AppUpdateInfo(string softcode, string installpath)
        {
            Name = "";
            SoftCode = softcode;
            InstallPath = installpath;
        }
    }
}
