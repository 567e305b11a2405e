namespace FENDADEX.EV.Setup.Library
{
    /// <summary>
    /// 应用执行体
    /// </summary>
    public class AppRequisite
    {
        /// <summary>
        /// 功能名称
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// 功能值
        /// </summary>
        public object Value
        {
            get;
            set;
        }

        /// <summary>
        /// 默认构造函数
        /// </summary>
        public AppRequisite()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="name">名称</param>
        public AppRequisite(string name)
        {
            this.Name = name;
        }
    }
}
