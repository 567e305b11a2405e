/*
 * Wraps a DbProviderFactory chosen from a DatabaseType so callers can create connections, commands
 * and parameters without naming a provider. The factory is resolved once in the constructor; every
 * Create method then delegates to it and lets any exception propagate with its original stack
 * trace.
 */
using System.Data.Common;

namespace FENDADEX.EV.Setup.Library
{
    public class DbAccess
    {
        /// <summary>
        /// データベースプロバイダ
        /// </summary>
        protected const string ProviderSQL = "System.Data.SqlClient";
        protected const string ProviderDB2 = "IBM.Data.DB2";

        protected DatabaseType dbType { get; set; }
        protected DbProviderFactory dbFactory { get; set; }

        #region Public Methods

        /// <summary>
        /// Leaves dbFactory null, so every Create method throws NullReferenceException unless a
        /// subclass sets the factory.
        /// </summary>
        public DbAccess() { }

        public DbAccess(DatabaseType type)
        {
            dbType = type;

            // Only SQLServer and DB2 pick a factory; Oracle, ActiveDirectory and Undefined leave
            // dbFactory null. GetFactory throws ArgumentException when the provider name is not
            // registered on the machine.
            switch (dbType)
            {
                case DatabaseType.SQLServer:
                    dbFactory = DbProviderFactories.GetFactory(ProviderSQL);
                    break;
                case DatabaseType.DB2:
                    dbFactory = DbProviderFactories.GetFactory(ProviderDB2);
                    break;
            }
        }

        /// <summary>
        /// Connectionオブジェクトを作成
        /// </summary>
        /// <param name="connectionString">接続文字列</param>
        /// <returns>Connectionオブジェクト</returns>
        public DbConnection CreateConnection(string connectionString)
        {
            DbConnection con = null;
            try
            {
                con = dbFactory.CreateConnection();
                // Only the string is assigned; the connection is returned closed.
                con.ConnectionString = connectionString;
            }
            catch
            {
                throw;
            }

            return con;
        }

        /// <summary>
        /// Commandオブジェクトを作成
        /// </summary>
        /// <returns>Commandオブジェクト</returns>
        public DbCommand CreateCommand()
        {
            DbCommand cmd = null;
            try
            {
                cmd = dbFactory.CreateCommand();
            }
            catch
            {
                throw;
            }

            return cmd;
        }

        /// <summary>
        /// Parameterオブジェクトを作成
        /// </summary>
        /// <returns>Parameterオブジェクト</returns>
        public DbParameter CreateParameter()
        {
            DbParameter param = null;
            try
            {
                param = dbFactory.CreateParameter();
            }
            catch
            {
                throw;
            }

            return param;
        }

        #endregion
    }
}
