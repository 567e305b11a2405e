/*
 * A named group of AppOrgSettingItem entries with install, requisite, preference and hidden flags;
 * the group's IsHidden starts true while each new item's IsHidden starts false.
 */
using System.Collections.Generic;

namespace FENDADEX.EV.Setup.Library
{
    public class AppOriginalSetting : AppSettings
    {
        public string Name { get; set; }
        public List<AppOrgSettingItem> Items { get; set; }
        public bool IsInstalled { get; set; }
        public bool IsRequisite { get; set; }
        public bool PreferenceRequires { get; set; }
        public bool IsHidden { get; set; }

        public AppOriginalSetting() : base()
        {
            Items = new List<AppOrgSettingItem>();
            IsInstalled = false;
            IsRequisite = false;
            PreferenceRequires = false;
            // Opposite to the AppOrgSettingItem default, so a group reads as hidden until IsHidden
            // is set to false explicitly.
            IsHidden = true;
        }

        public AppOriginalSetting(string name) : this()
        {
            Name = name;
        }
    }
}
