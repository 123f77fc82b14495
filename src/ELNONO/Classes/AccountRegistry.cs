/*
 * Keeps saved accounts in the current user's registry, one multi-string value per email address
 * holding the password and then the user ID. Each method opens the Accounts key, creating it if
 * absent, and disposes of it before returning, so calls share no handle.
 */
using System.Collections.Generic;
using Microsoft.Win32;

namespace ELNONO.Classes
{
    /// <summary>
    /// 保存したアカウント（メールアドレスごとに [パスワード, ユーザID]）
    /// </summary>
    public static class AccountRegistry
    {
        /// <summary>
        /// Registry here is this namespace's settings class, not Microsoft.Win32.Registry, so the
        /// key is Software\ELNONO\Accounts under the current user.
        /// </summary>
        private const string KeyName = Registry.KeyName + @"\Accounts";

        private static RegistryKey Open()
        {
            return Microsoft.Win32.Registry.CurrentUser.CreateSubKey(KeyName);
        }

        public static void Add(string email, string password, string userId)
        {
            using (RegistryKey key = Open())
            {
                // A null user ID is stored as "" so every entry keeps the index 1 that
                // GetEmailFromUserId reads; a second Add for the same email overwrites the first.
                key.SetValue(email, new string[] { password, userId ?? "" }, RegistryValueKind.MultiString);
            }
        }

        /// <summary>
        /// メールアドレスからパスワードへの一覧
        /// </summary>
        public static Dictionary<string, string> GetAll()
        {
            Dictionary<string, string> accounts = new Dictionary<string, string>();
            using (RegistryKey key = Open())
            {
                foreach (string email in key.GetValueNames())
                {
                    accounts[email] = ((string[])key.GetValue(email))[0];
                }
            }
            return accounts;
        }

        /// <summary>
        /// ユーザIDのメールアドレス（なければ""）
        /// </summary>
        public static string GetEmailFromUserId(string userId)
        {
            using (RegistryKey key = Open())
            {
                foreach (string email in key.GetValueNames())
                {
                    if (((string[])key.GetValue(email))[1] == userId) return email;
                }
            }
            return "";
        }

        public static void Delete(string email)
        {
            using (RegistryKey key = Open())
            {
                // Passing false makes deleting an unknown email do nothing instead of throwing.
                key.DeleteValue(email, false);
            }
        }
    }
}
