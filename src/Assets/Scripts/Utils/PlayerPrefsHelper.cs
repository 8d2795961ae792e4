/*
 * Read-through, write-through cache over Unity PlayerPrefs. Getters return a value from a shared
 * dictionary if it is there; otherwise they load it from PlayerPrefs and remember it. Setters
 * update both the cache and PlayerPrefs, and every setter does nothing when
 * AutoLoadedServer.IsAutoLoadedServer is true. Strings can optionally be stored encoded: the
 * UTF-16 bytes are written as Base64, and each character of that text is XOR-ed with a fixed key.
 * They are decoded on read. The cache is keyed by name alone and holds boxed values, so reading a
 * key with a getter of a different type from the one that cached it throws an
 * InvalidCastException.
 */
namespace Assets.Scripts.Utils
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    using Irrelevant.Assets.Scripts.Utils;

    using UnityEngine;

    public static class PlayerPrefsHelper
    {
        #region Constants and Fields

        private const int XorKey = 134;

        /// <summary>
        /// Shared by every key and holding a boxed float, int or string. Strings are always cached
        /// in plain, decoded form.
        /// </summary>
        private static Dictionary<string, object> cachedPrefs = new Dictionary<string, object>();

        #endregion

        #region Public Methods and Operators

        public static void ClearCache()
        {
            // Replaces the dictionary rather than clearing it. The next read of each key goes back
            // to PlayerPrefs and so picks up values written to PlayerPrefs directly.
            cachedPrefs = new Dictionary<string, object>();
        }

        public static float GetFloat(string key, float defaultValue)
        {
            float result;

            // use cache
            object cachedValueObject;
            if (cachedPrefs.TryGetValue(key, out cachedValueObject))
            {
                // Unboxing requires the cached object to be exactly a float. A key first read or
                // written as an int throws an InvalidCastException here.
                result = (float) cachedValueObject;
            }
            else
            {
                result = PlayerPrefs.GetFloat(key, defaultValue);
                cachedPrefs[key] = result; // store in cache
            }

            return result;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int result;

            // use cache
            object cachedValueObject;
            if (cachedPrefs.TryGetValue(key, out cachedValueObject))
            {
                result = (int) cachedValueObject;
            }
            else
            {
                result = PlayerPrefs.GetInt(key, defaultValue);
                cachedPrefs[key] = result; // store in cache
            }

            return result;
        }

        public static string GetString(string key, string defaultValue = null, bool needToDecode = false)
        {
            string result;
            // Unlike a fresh load, the cached string is returned without decoding, because both
            // SetString and this method cache the plain value.
            if (cachedPrefs.ContainsKey(key))
            {
                result = (string) cachedPrefs[key];
            }
            else
            {
                string k = key;
                // The default is decoded too, so callers using needToDecode pass the default in
                // encoded form. A null default becomes string.Empty through Decrypt.
                string d = needToDecode ? Decrypt(defaultValue) : defaultValue;
                // If the XOR-ed text is not valid Base64, Decrypt returns the stored text
                // unchanged instead of throwing.
                string newValue = needToDecode
                                      ? Decrypt(PlayerPrefs.GetString(k, d))
                                      : PlayerPrefs.GetString(k, d);
                result = newValue;
                cachedPrefs[key] = result; // store in cache
            }
            return result;
        }

        public static void SetFloat(string key, float value)
        {
            if (AutoLoadedServer.IsAutoLoadedServer) return;

            // Writes only when the new value differs by more than 0.0001 from the cached or stored
            // one. Smaller changes are neither cached nor persisted, and the read itself caches
            // the old value.
            float oldValue = GetFloat(key, value - 1);

            if (Math.Abs(oldValue - value) > 0.0001)
            {
                // store in cache
                cachedPrefs[key] = value;
                PlayerPrefs.SetFloat(key, value);
            }
        }

        public static void SetInt(string key, int value)
        {
            if (AutoLoadedServer.IsAutoLoadedServer) return;

            // Passing value - 1 as the default makes a missing key compare unequal, so the first
            // write of a key reaches PlayerPrefs. Example: SetInt("k", 5) on an absent key reads 4
            // and then stores 5.
            int oldValue = GetInt(key, value - 1);

            if (oldValue != value)
            {
                // store in cache
                cachedPrefs[key] = value;
                PlayerPrefs.SetInt(key, value);
            }
        }

        public static void SetString(string key, string value, bool needToCode = false)
        {
            if (AutoLoadedServer.IsAutoLoadedServer) return;

            string k = key;
            // Unlike the number setters, this method always writes, even when the value is
            // unchanged. The cache keeps the plain value, while PlayerPrefs receives the encoded
            // one.
            string v = needToCode ? Encrypt(value) : value;
            cachedPrefs[key] = value; // store in cache
            PlayerPrefs.SetString(k, v);
        }

        #endregion

        #region Methods

        private static string Decrypt(string cryptedString)
        {
            if (cryptedString != null)
            {
                try
                {
                    // Reverses Encrypt in the opposite order: it undoes the XOR first, then
                    // decodes the Base64 and reads the bytes as UTF-16.
                    var cryptedBytes = Convert.FromBase64String(EncryptDecrypt(cryptedString));
                    return Encoding.Unicode.GetString(cryptedBytes);
                }
                catch
                {
                    return cryptedString;
                }
            }
            return string.Empty;
        }

        private static string Encrypt(string originalString)
        {
            if (originalString != null)
            {
                try
                {
                    byte[] bytes = Encoding.Unicode.GetBytes(originalString);
                    return EncryptDecrypt(Convert.ToBase64String(bytes));
                }
                catch
                {
                    return originalString;
                }
            }
            return string.Empty;
        }

        private static string EncryptDecrypt(string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                var inpatSb = new StringBuilder(text);
                var resultSb = new StringBuilder(text.Length);
                for (int i = 0; i < text.Length; i++)
                {
                    char ch = inpatSb[i];
                    // XOR with the same key is its own inverse, so this one method serves both
                    // Encrypt and Decrypt. The key fits in the low byte, so only that byte of each
                    // char changes.
                    ch = (char) (ch ^ XorKey);
                    resultSb.Append(ch);
                }
                return resultSb.ToString();
            }
            return text;
        }

        #endregion
    }
}
