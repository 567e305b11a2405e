/*
 * Defines authentication flags and a numbered set of allowed authentication choices, and describes
 * one web virtual directory with its site, pool, domain, authentication settings and its own GUID.
 */
using System;

namespace FENDADEX.EV.Setup.Library
{
    public enum VirtualDirAuthenticationType
    {
        Anonymous = 1 << 0,     // 匿名認証
        Basic     = 1 << 1,     // 基本認証
        Windows   = 1 << 2,     // 統合Windows認証
    }

    /// <summary>
    /// 選択可能な認証方式
    /// </summary>
    public enum SelectableAuthenticationType
    {
        /// <summary>
        /// Each value equals the OR of the VirtualDirAuthenticationType flags it allows, for
        /// example WithoutBasic 5 = Anonymous 1 | Windows 4, and All 7 = 1 | 2 | 4.
        /// </summary>
        OnlyAnonymous     = 1,         // 匿名のみ
        OnlyBasic         = 2,         // ユーザ・パスワード方式のみ
        WithoutWindows    = 3,         // 統合Windowsを除く
        OnlyWindows       = 4,         // 統合Windowsのみ
        WithoutBasic      = 5,         // ユーザ・パスワードを除く
        WithoutAnonymous  = 6,         // 匿名を除く
        All               = 7,         // すべて
    }

    public class AppVirtualDir : AppSettings
    {
        public string Name { get; set; }
        public string DirectoryName { get; set; }
        /// <summary>
        /// Unset, this and SelectableAuthenticationType read 0, which is no flag and no member.
        /// </summary>
        public VirtualDirAuthenticationType AuthenticationType { get; set; }
        public string ApplicationPoolName { get; set; }
        public string WebSiteName { get; set; }
        public string WebSiteID { get; set; }
        public string DomainName { get; set; }
        public bool IsInstalled { get; set; }
        public bool IsInstalledInEV { get; set; }
        public string DirectoryGuid { get; set; }
        public SelectableAuthenticationType SelectableAuthenticationType { get; set; }

        public AppVirtualDir() : base() 
        {
            IsInstalled = false;
            // A new random GUID for every instance, including those built through the name
            // constructor, which chains here.
            DirectoryGuid = Guid.NewGuid().ToString();
        }

        public AppVirtualDir(string name) : this()
        {
            Name = name;
        }
    }
}
