/*
 * Keeps the sign-in email and password as encrypted text. ToEncryptedString serialises the object
 * to JSON and encrypts it with AES under the class's constant key string, and FromEncryptedString
 * decrypts and deserialises it again. The AES key is the SHA-256 hash of that string. Each
 * encryption uses a fresh IV stored in front of the ciphertext, so decryption can recover it.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;

namespace LORNEVEX.Shared.Air
{
    /// <summary>
    /// The Air sign-in credentials. They are stored only as an encrypted string.
    /// </summary>
    public class UserDetails
    {
        private const string UserDetailsKey = "<user-details-key>";

        public string Email { get; set; }

        public string Password { get; set; }

        public string ToEncryptedString()
        {
            return EncryptStringToBytes_Aes(JsonConvert.SerializeObject(this), UserDetailsKey);
        }

        /// <summary>
        /// Returns null when nothing is stored.
        /// </summary>
        public static UserDetails FromEncryptedString(string encrypted)
        {
            if (string.IsNullOrEmpty(encrypted))
            {
                return null;
            }
            return JsonConvert.DeserializeObject<UserDetails>(DecryptStringFromBytes_Aes(encrypted, UserDetailsKey));
        }

        /// <summary>
        /// AES with a key derived from the given key string; the random IV leads the base64 result.
        /// An empty text stays empty.
        /// </summary>
        public static string EncryptStringToBytes_Aes(string plainText, string key)
        {
            if (string.IsNullOrEmpty(plainText))
            {
                return "";
            }
            using (Aes aes = CreateAes(key))
            using (MemoryStream ms = new MemoryStream())
            {
                // The IV is written first so it fills the first 16 bytes of the result, which is
                // where decryption reads it back.
                ms.Write(aes.IV, 0, aes.IV.Length);
                // The CryptoStream must be disposed before ToArray so the final padded block is
                // written; MemoryStream.ToArray still works after the stream is closed. For
                // example, a 20-byte text pads to 32 bytes, giving 48 bytes with the IV and 64
                // base64 characters.
                using (CryptoStream cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    byte[] plain = Encoding.UTF8.GetBytes(plainText);
                    cs.Write(plain, 0, plain.Length);
                }
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        public static string DecryptStringFromBytes_Aes(string cipherText, string key)
        {
            if (string.IsNullOrEmpty(cipherText))
            {
                return "";
            }
            byte[] data = Convert.FromBase64String(cipherText);
            using (Aes aes = CreateAes(key))
            {
                // BlockSize is 128 bits, so the IV is the first 16 bytes and the rest is the
                // ciphertext.
                byte[] iv = new byte[aes.BlockSize / 8];
                Array.Copy(data, iv, iv.Length);
                aes.IV = iv;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    byte[] plain = decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
                    return Encoding.UTF8.GetString(plain);
                }
            }
        }

        private static Aes CreateAes(string key)
        {
            Aes aes = Aes.Create();
            using (SHA256 sha = SHA256.Create())
            {
                // SHA-256 always gives 32 bytes, so any key string yields a 256-bit AES key.
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key));
            }
            return aes;
        }

        public override bool Equals(object obj)
        {
            UserDetails other = obj as UserDetails;
            return other != null && other.Email == Email && other.Password == Password;
        }

        public override int GetHashCode()
        {
            return (Email ?? "").GetHashCode() ^ (Password ?? "").GetHashCode();
        }
    }
}
