/*
 * Reads and writes key/value rows of the CB_PREFERENCE table through a provider chosen by database
 * type, and can store values AES-encrypted. Each call opens its own connection from the stored
 * connection string and disposes it before returning, so an instance keeps no open state between
 * calls. Writes try an UPDATE and fall back to an INSERT. Reads decrypt a value whenever its
 * PREF_ENCRYPTED column is 1, using the same derived key that Encrypt used.
 */
using System;
using System.Data.Common;
using System.Security.Cryptography;
using System.Text;
using FENDADEX.EV.Setup.Library;

namespace FENDADEX.EV.Config.Preferences
{
    /// <summary>
    /// 環境設定テーブル (共通DBの CB_PREFERENCE) のキーと値
    /// 暗号化して登録した値は、取得時に復号して返す
    /// </summary>
    public class Preference
    {
        private readonly DbAccess dbAccess;
        private readonly string connectionString;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="type">データベースの種類</param>
        /// <param name="connectionString">ADO.NET 形式の接続文字列</param>
        public Preference(DatabaseType type, string connectionString)
        {
            this.dbAccess = new DbAccess(type);
            this.connectionString = connectionString;
        }

        /// <summary>
        /// 指定したキーの値を取得する
        /// </summary>
        /// <param name="key">キー</param>
        /// <returns>値 (キーがなければ null)</returns>
        public string GetPreference(string key)
        {
            using (DbConnection con = dbAccess.CreateConnection(connectionString))
            using (DbCommand cmd = con.CreateCommand())
            {
                cmd.CommandText = "SELECT PREF_VALUE, PREF_ENCRYPTED FROM CB_PREFERENCE WHERE PREF_KEY = @key";
                AddParameter(cmd, "@key", key);
                con.Open();
                using (DbDataReader reader = cmd.ExecuteReader())
                {
                    // A missing row and a NULL PREF_VALUE both give null, so callers cannot tell
                    // the two apart.
                    if (!reader.Read() || reader.IsDBNull(0))
                        return null;
                    string value = reader.GetString(0);
                    // Convert.ToInt32 accepts any numeric column type for the flag; any value
                    // other than 1 returns the stored text unchanged.
                    return Convert.ToInt32(reader.GetValue(1)) == 1 ? Decrypt(value) : value;
                }
            }
        }

        /// <summary>
        /// 指定したキーに値を登録する
        /// </summary>
        public void SetPreference(string key, string value)
        {
            SetPreference(key, value, false);
        }

        /// <summary>
        /// 指定したキーに値を登録する
        /// </summary>
        /// <param name="key">キー</param>
        /// <param name="value">値</param>
        /// <param name="encrypt">true:暗号化して登録する</param>
        public void SetPreference(string key, string value, bool encrypt)
        {
            // The flag written below must match how stored was produced, because GetPreference
            // decides from PREF_ENCRYPTED alone whether to decrypt.
            string stored = encrypt ? Encrypt(value) : value;
            using (DbConnection con = dbAccess.CreateConnection(connectionString))
            {
                con.Open();
                using (DbCommand cmd = con.CreateCommand())
                {
                    cmd.CommandText = "UPDATE CB_PREFERENCE SET PREF_VALUE = @value, PREF_ENCRYPTED = @encrypted WHERE PREF_KEY = @key";
                    AddParameter(cmd, "@key", key);
                    AddParameter(cmd, "@value", stored);
                    AddParameter(cmd, "@encrypted", encrypt ? 1 : 0);
                    // The same command, still holding all three parameters, is reused for the
                    // INSERT. The INSERT runs only when the UPDATE touched no row, so an existing
                    // key is overwritten in place and a new key is added.
                    if (cmd.ExecuteNonQuery() > 0)
                        return;
                    //キーがなければ追加する
                    cmd.CommandText = "INSERT INTO CB_PREFERENCE (PREF_KEY, PREF_VALUE, PREF_ENCRYPTED) VALUES (@key, @value, @encrypted)";
                    cmd.ExecuteNonQuery();
                }
            }
        }

        private void AddParameter(DbCommand cmd, string name, object value)
        {
            DbParameter param = dbAccess.CreateParameter();
            param.ParameterName = name;
            // A null key or value is sent as DBNull.Value, which the database stores as NULL.
            param.Value = value ?? (object)DBNull.Value;
            cmd.Parameters.Add(param);
        }

        #region 暗号化

        /// <summary>
        /// 暗号鍵 (AES-256)
        /// </summary>
        private static byte[] Key()
        {
            // The key is derived with PBKDF2 from fixed inputs (1000 iterations, 32 bytes for
            // AES-256), so every call yields the same key; changing any input here makes values
            // already stored unreadable.
            using (Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes("FENDADEX.EV.Config.Preferences", Encoding.UTF8.GetBytes("CB_PREFERENCE"), 1000))
            {
                return derive.GetBytes(32);
            }
        }

        /// <summary>
        /// 暗号化する (IV + 暗号文 の Base64)
        /// </summary>
        private static string Encrypt(string value)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = Key();
                // A null value is encrypted as the empty string, so it reads back as "" rather
                // than null.
                byte[] plain = Encoding.UTF8.GetBytes(value ?? "");
                // Aes.Create supplies a random IV, and the .NET defaults of CBC with PKCS7 padding
                // apply. For example, a 5-byte UTF-8 value pads to one 16-byte block, giving 16 IV
                // bytes plus 16 cipher bytes, which encode to 44 Base64 characters.
                byte[] cipher = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
                byte[] stored = new byte[aes.IV.Length + cipher.Length];
                aes.IV.CopyTo(stored, 0);
                cipher.CopyTo(stored, aes.IV.Length);
                return Convert.ToBase64String(stored);
            }
        }

        /// <summary>
        /// 復号する
        /// </summary>
        private static string Decrypt(string value)
        {
            byte[] stored = Convert.FromBase64String(value);
            using (Aes aes = Aes.Create())
            {
                aes.Key = Key();
                // The first BlockSize/8 bytes (16 for AES) are the IV written by Encrypt, and the
                // rest is ciphertext.
                byte[] iv = new byte[aes.BlockSize / 8];
                Array.Copy(stored, iv, iv.Length);
                aes.IV = iv;
                byte[] plain = aes.CreateDecryptor().TransformFinalBlock(stored, iv.Length, stored.Length - iv.Length);
                return Encoding.UTF8.GetString(plain);
            }
        }

        #endregion
    }
}
