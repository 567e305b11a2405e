/*
 * One named item with an object Value and three flags, IsPassword, IsRadio and IsHidden, that all
 * start false.
 */
namespace FENDADEX.EV.Setup.Library
{
    public class AppOrgSettingItem
    {
        public string Name { get; set; }
        public object Value { get; set; }
        public bool IsPassword { get; set; }
        public bool IsRadio { get; set; }
        public bool IsHidden { get; set; }

        public AppOrgSettingItem()
        {
            IsPassword = false;
            IsRadio = false;
            IsHidden = false;
        }

        /// <summary>
        /// Chains to this() so all three flags are reset before Name is set.
        /// </summary>
        public AppOrgSettingItem(string name) : this()
        {
            Name = name;
        }
    }
}
