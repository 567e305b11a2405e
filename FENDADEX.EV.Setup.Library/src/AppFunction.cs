namespace FENDADEX.EV.Setup.Library
{
    /// <summary>
    /// 应用功能定义
    /// </summary>
    public class AppFunction
    {
        /// <summary>
        /// 功能总名称
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// 是否已安装
        /// </summary>
        public bool IsInstalled
        {
            get;
            set;
        }

        /// <summary>
        /// 是否可以安装
        /// </summary>
        public bool IsInstalling
        {
            get;
            set;
        }

        /// <summary>
        /// 是否可以卸载
        /// </summary>
        public bool IsUninstalling
        {
            get;
            set;
        }

        /// <summary>
        /// 默认构造函数
        /// </summary>
        public AppFunction()
        {
            this.IsInstalled    = false;
            this.IsInstalling   = false;
            this.IsUninstalling = false;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="name">功能名称</param>
        public AppFunction(string name)
        {
            this.Name = name;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="name">功能名称</param>
        /// <param name="isInstalled">安装状态</param>
        public AppFunction(string name, bool isInstalled) : this(name)
        {
            this.IsInstalled = isInstalled;
        }
    }
}
