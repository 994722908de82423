// Replaces Z.ExtensionMethods (package Z.ExtensionMethods, not served here): only the string
// extensions this project calls.
using System;
using System.Security.Cryptography;
using System.Text;

namespace Z.ExtensionMethods
{
    public static class StringExtensions
    {
        /// <summary>The last length characters, or the whole string when it is shorter.</summary>
        public static string Right(this string @this, int length) =>
            length >= @this.Length ? @this : @this.Substring(@this.Length - length);

        /// <summary>The first length characters, or the whole string when it is shorter.</summary>
        public static string Left(this string @this, int length) =>
            length >= @this.Length ? @this : @this.Substring(0, length);

        /// <summary>The text between the first before and the next after; "" when either is missing.</summary>
        public static string GetBetween(this string @this, string before, string after)
        {
            int start = @this.IndexOf(before, StringComparison.Ordinal);
            if (start < 0) return "";
            start += before.Length;
            int end = @this.IndexOf(after, start, StringComparison.Ordinal);
            return end < 0 ? "" : @this.Substring(start, end - start);
        }

        public static string[] Split(this string @this, string separator, StringSplitOptions options) =>
            @this.Split(new[] { separator }, options);

        /// <summary>Encrypts the UTF-8 text with the key pair kept for key; the result is Base64.</summary>
        public static string EncryptRSA(this string @this, string key)
        {
            using (var rsa = KeyPair(key))
                return Convert.ToBase64String(rsa.Encrypt(Encoding.UTF8.GetBytes(@this), false));
        }

        public static string DecryptRSA(this string @this, string key)
        {
            using (var rsa = KeyPair(key))
                return Encoding.UTF8.GetString(rsa.Decrypt(Convert.FromBase64String(@this), false));
        }

        // One persisted key container per key, named so that the empty key gets a stable one too.
        private static RSACryptoServiceProvider KeyPair(string key) =>
            new RSACryptoServiceProvider(new CspParameters { KeyContainerName = "Z.ExtensionMethods.RSA:" + key }) { PersistKeyInCsp = true };
    }
}
