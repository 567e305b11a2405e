namespace FENDADEX.EV.Setup.Library
{
    /// <summary>
    /// 应用运行环境检查项
    /// </summary>
    public class AppEnvCheckItem
    {
        /// <summary>
        /// 条件状态类型
        /// </summary>
        public enum ConditionType
        {
            /// <summary>
            /// 安全
            /// </summary>
            Safe = 0,

            /// <summary>
            /// 警告
            /// </summary>
            Alert,
        };

        /// <summary>
        /// 组件名称
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// 条件状态
        /// </summary>
        public ConditionType Condition
        {
            get;
            set;
        }

        /// <summary>
        /// 默认构造函数
        /// </summary>
        public AppEnvCheckItem()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="name">名称</param>
        public AppEnvCheckItem(string name)
        {
            this.Name = name;
        }
    }
}
