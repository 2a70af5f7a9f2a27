using Microsoft.Win32;
using System;
using System.Windows;

namespace SiCommonPortalController
{
    /// <summary>
    /// Helper class to handle all the registry actions
    /// </summary>
    public static class SiCPortalRegistryHelper
    {
        #region Variables
        /// <summary>
        /// Base Path
        /// </summary>
        public static string basePath;
        #endregion

        #region public struct / enums

        /// <summary>
        /// Enum for registry keys
        /// </summary>
        public enum SiERegistryScope
        {
            /// <summary>
            /// The system
            /// </summary>
            System,

            /// <summary>
            /// The user
            /// </summary>
            User
        }
        #endregion

        #region Functions
        /// <summary>
        /// Gets registry config integer
        /// </summary>
        /// <param name="scope">The scope</param>
        /// <param name="path">The path</param>
        /// <param name="name">The name</param>
        /// <param name="defaultValue">The default value if not able to get from registry</param>
        /// <returns>
        /// The value
        /// </returns>
        public static int GetConfigInt(SiERegistryScope scope, string path, string name, int defaultValue)
        {
            // basePath is concatenated directly, so it must end with a separator or path must
            // begin with one; a null basePath simply drops out of the concatenation.
            RegistryKey rk = GetKey(ConvertScopeToRegistryKey(scope), (basePath + path), false);
            if (rk != null)
            {
                // A stored value that is not a DWORD, such as a string, or a failed read gives the
                // default.
                Int32 value = GetValue(rk, name, defaultValue) as Int32? ?? defaultValue;
                rk.Close();
                return value;
            }
            // A missing key and a missing value both produce the default.
            return defaultValue;
        }

        /// <summary>
        /// Set registry config integer
        /// </summary>
        /// <param name="scope">The scope</param>
        /// <param name="path">The path</param>
        /// <param name="name">The name</param>
        /// <param name="value">The value to set in registry</param>
        public static void SetConfigInt(SiERegistryScope scope, string path, string name, int value)
        {
            // Writes create any missing path segments, while reads never create keys.
            RegistryKey rk = GetKey(ConvertScopeToRegistryKey(scope), (basePath + path), true, true);
            if (rk != null)
            {
                SetValue(rk, name, value, RegistryValueKind.DWord);
                rk.Close();
            }
        }

        /// <summary>
        /// Gets registry string value
        /// </summary>
        /// <param name="scope">The scope</param>
        /// <param name="path">The path</param>
        /// <param name="name">The name</param>
        /// <param name="defaultValue">The default value</param>
        /// <returns>The value</returns>
        public static string GetConfigString(SiERegistryScope scope, string path, string name, string defaultValue)
        {
            RegistryKey rk = GetKey(ConvertScopeToRegistryKey(scope), (basePath + path), false);
            if (rk != null)
            {
                // A value stored as a non-string kind, such as a DWORD, gives the default.
                string value = GetValue(rk, name, defaultValue) as string ?? defaultValue;
                rk.Close();
                return value;
            }
            return defaultValue;
        }

        /// <summary>
        /// Set registry string value
        /// </summary>
        /// <param name="scope">The scope</param>
        /// <param name="path">The path</param>
        /// <param name="name">The name</param>
        /// <param name="value">The value to set in registry</param>
        public static void SetConfigString(SiERegistryScope scope, string path, string name, string value)
        {
            RegistryKey rk = GetKey(ConvertScopeToRegistryKey(scope), (basePath + path), true, true);
            if (rk != null)
            {
                SetValue(rk, name, value, RegistryValueKind.String);
                rk.Close();
            }
        }

        /// <summary>
        /// Gets registry bool value
        /// </summary>
        /// <param name="scope">The scope</param>
        /// <param name="path">The path</param>
        /// <param name="name">The name</param>
        /// <param name="defaultValue">The default value if not able to get from registry</param>
        /// <returns></returns>
        public static bool GetConfigBool(SiERegistryScope scope, string path, string name, bool defaultValue)
        {
            // Booleans are stored as DWORD 0 or 1, matching SetConfigBool.
            var defaultValueAsInt = 0;
            if(defaultValue)
            {
                defaultValueAsInt = 1;
            }

            var resultAsInt = GetConfigInt(scope, path, name, defaultValueAsInt);
            // Any stored value other than 1, such as 2 or -1, reads as false even when the default
            // is true.
            if(resultAsInt == 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sets registry bool value
        /// </summary>
        /// <param name="scope">The scope</param>
        /// <param name="path">The path</param>
        /// <param name="name">The name</param>
        /// <param name="value">The value to set in registry</param>
        public static void SetConfigBool(SiERegistryScope scope, string path, string name, bool value)
        {
            var valueAsInt = 0;
            if(value)
            {
                valueAsInt = 1;
            }

            SetConfigInt(scope, path, name, valueAsInt);
        }

        /// <summary>
        /// Convert SiERegistryScope to RegistryKey
        /// </summary>
        /// <param name="scope">The scope</param>
        /// <returns>The found registry key</returns>
        private static RegistryKey ConvertScopeToRegistryKey(SiERegistryScope scope)
        {
            switch (scope)
            {
                case SiERegistryScope.System:
                    return Registry.LocalMachine;
                case SiERegistryScope.User:
                    return Registry.CurrentUser;
                // An undefined enum value yields null, and GetKey then throws
                // NullReferenceException on baseKey.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Deletes config key in registry
        /// </summary>
        /// <param name="key">The key to delete</param>
        public static void DeleteConfigKey(string key)
        {
            // Unlike the other members this always uses the current-user hive and basePath alone,
            // with no scope argument.
            RegistryKey rk = GetKey(Registry.CurrentUser, basePath, true);
            if(rk != null)
            {
                // A subkey that does not exist is no error.
                rk.DeleteSubKeyTree(key, false);
                rk.Close();
            }
        }

        /// <summary>
        /// Gets the value from given registry and specified name. 
        /// The Option parameter allows to disable string expansion. 
        /// Use RegistryKey.GetValueKind to check what type the value has and then cast it.
        /// </summary>
        /// <param name="rk">The registry to search in</param>
        /// <param name="name">The value's name to get</param>
        /// <param name="defaultValue">The default value, that should be used, if no existing value is found</param>
        /// <param name="options">Whether the string is just added as text or is parsed before being added (e.g. expand%this%)</param>
        /// <returns>The value of the given registry and name</returns>
        private static object GetValue(RegistryKey rk, string name, object defaultValue, RegistryValueOptions options = RegistryValueOptions.None)
        {
            if (rk == null)
            {
                return null;
            }

            object value = null;

            try
            {
                value = rk.GetValue(name, defaultValue, options);
            }
            catch (Exception)
            {
                // On failure the user sees a message box and null is returned, which the callers
                // turn into their default.
                MessageBox.Show("Registry: GetValue " + name + " failed.");
            }

            return value;
        }

        /// <summary>
        /// Sets the given value with the defined name into the given registry
        /// </summary>
        /// <param name="rk">The registry to put in</param>
        /// <param name="name">The value's name the set</param>
        /// <param name="value">The value to set</param>
        /// <param name="valueKind">The value-kind (datatype) to use to save the value in registry</param>
        private static void SetValue(RegistryKey rk, string name, object value, RegistryValueKind valueKind)
        {
            if (rk == null)
            {
                return;
            }

            try
            {
                rk.SetValue(name, value, valueKind);
            }
            catch (Exception)
            {
                MessageBox.Show("Registry: SetValue " + name + " failed.");
            }
        }

        /// <summary>
        /// Gets in the given baseKey the registry specified by path.
        /// If createIfNotExists is set, the registries in the given path are created and opened, where it's possible.
        /// </summary>
        /// <param name="baseKey">The base key, where it has to start</param>
        /// <param name="path">The path to the registry. Divided by '\' or '/'</param>
        /// <param name="writeAccess">True, if you want to open it in writable mode.</param>
        /// <param name="createIfNotExists">Whether to create the registry or not, if it does not exist</param>
        /// <returns>The found or created registry</returns>
        private static RegistryKey GetKey(RegistryKey baseKey, string path, bool writeAccess, bool createIfNotExists = false)
        {            
            // A full path opens in one call when it already exists; the segment walk below is used
            // only when that fails.
            RegistryKey rk = baseKey.OpenSubKey(path, writeAccess);
            if (rk != null)
            {
                return rk;
            }

            // Only '/' is treated as a separator here, so a backslash-separated path that is
            // missing is handled as a single segment.
            string[] pathSegments = path.Split('/');
            RegistryKey curBase = baseKey;
            foreach (string segment in pathSegments)
            {
                rk = curBase.OpenSubKey(segment, writeAccess);
                if (rk == null && createIfNotExists)
                {
                    // CreateKey is passed one segment, so it creates exactly that level.
                    rk = CreateKey(curBase, segment, writeAccess);
                }
                // Each intermediate key opened in the walk is closed once the next one is open.
                if (curBase != baseKey)
                {
                    curBase.Close();
                }
                if (rk == null)
                {
                    return null;
                }
                curBase = rk;
            }

            return rk;
        }

        /// <summary>
        /// Create the given path in the given registry
        /// </summary>
        /// <param name="baseKey">The registry, where the path should be created in</param>
        /// <param name="path">The path to create. Divided by '\' or '/'</param>
        /// <param name="writeAccess">True, if you want to open it in writable mode.</param>
        /// <returns></returns>
        private static RegistryKey CreateKey(RegistryKey baseKey, string path, bool writeAccess)
        {
            string[] pathSegments = path.Split('/');

            RegistryKey curBase = baseKey;
            foreach (string segment in pathSegments)
            {
                RegistryKey rk = curBase.OpenSubKey(segment, writeAccess);
                if (rk == null)
                {
                    // With write access the subtree is created read-write; otherwise the
                    // permission check inherits from the parent.
                    rk = curBase.CreateSubKey(segment, writeAccess ? RegistryKeyPermissionCheck.ReadWriteSubTree : RegistryKeyPermissionCheck.Default);
                }
                if (rk == null)
                {
                    return null;
                }
                curBase = rk;
            }

            // Returns the deepest key; for the path "a/b" that is key b under key a.
            return curBase;
        }
        #endregion
    }
}
