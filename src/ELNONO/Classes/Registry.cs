/*
 * Reads and writes named settings in the current user's Software\ELNONO key, opening the key for
 * each call and closing it at once; the class name hides Microsoft.Win32.Registry, hence the full
 * names below.
 */
using Microsoft.Win32;

namespace ELNONO.Classes
{
    /// <summary>
    /// プログラムの設定（現在のユーザのレジストリ）
    /// </summary>
    public static class Registry
    {
        public const string KeyName = @"Software\ELNONO";

        /// <summary>
        /// 値を取得する（未設定ならnull）
        /// </summary>
        public static object Get(string name)
        {
            using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(KeyName))
            {
                // A missing key gives null, just as a missing value does.
                return key == null ? null : key.GetValue(name);
            }
        }

        /// <summary>
        /// 値を設定する
        /// </summary>
        public static void Set(string name, object value)
        {
            using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(KeyName))
            {
                key.SetValue(name, value);
            }
        }
    }
}
