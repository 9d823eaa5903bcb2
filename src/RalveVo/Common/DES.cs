/*
 * String encryption with DES from System.Security.Cryptography. Encrypt turns text into UTF-8
 * bytes, passes them through a DES encryptor and returns Base64; Decrypt undoes each step in
 * reverse order. Both methods build the key and IV from the same two constants, which is what lets
 * Decrypt read Encrypt's output, so changing either constant makes earlier ciphertext unreadable.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;
namespace RalveVo.Common
{
    public sealed class DES
    {
        private const string myiv = "1a2b3c4d";
        private const string mykey = "YOUR_KEY";
        public DES() { }
        #region 加密方法
        /// <summary>
        /// 加密方法
        /// </summary>
        /// <param name="sourceString"></param>
        /// <returns></returns>
        public static string Encrypt(string sourceString)
        {
            // Key and IV are the UTF-8 bytes of the constants; DES needs each to be 8 bytes, and
            // CreateEncryptor throws otherwise.
            byte[] bkey = Encoding.UTF8.GetBytes(mykey);
            byte[] biv = Encoding.UTF8.GetBytes(myiv);

            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            using (MemoryStream mStream = new MemoryStream())
            {
                byte[] inData = Encoding.UTF8.GetBytes(sourceString);
                try
                {
                    // Disposing the CryptoStream also closes mStream, but MemoryStream.ToArray
                    // still returns the data after it is closed.
                    using (CryptoStream cStream = new CryptoStream(mStream, des.CreateEncryptor(bkey, biv), CryptoStreamMode.Write))
                    {
                        cStream.Write(inData, 0, inData.Length);
                        // 写入数据放在了此处，没有在cs关闭之外写入
                        cStream.FlushFinalBlock();
                    }
                    return Convert.ToBase64String(mStream.ToArray());
                }
                catch
                {
                    throw;
                }
            }
        }
        #endregion
        #region 解密方法 
        /// <summary> 
        /// 解密方法 
        /// </summary> 
        /// <param name="encryptedString"></param> 
        /// <returns></returns> 
        public static string Decrypt(string encryptedString)
        {
            byte[] bkey = Encoding.UTF8.GetBytes(mykey);
            byte[] biv = Encoding.UTF8.GetBytes(myiv);

            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            using (MemoryStream mStream = new MemoryStream())
            {
                // Text that isn't valid Base64 throws a FormatException here, before the try. A
                // wrong key or damaged data usually fails in FlushFinalBlock on the padding check,
                // and that exception is rethrown unchanged.
                byte[] inData = Convert.FromBase64String(encryptedString);
                try
                {
                    using (CryptoStream cStream = new CryptoStream(mStream, des.CreateDecryptor(bkey, biv), CryptoStreamMode.Write))
                    {
                        cStream.Write(inData, 0, inData.Length);
                        // 写入数据放在了此处，没有在cs关闭之外写入
                        cStream.FlushFinalBlock();
                    }
                    return Encoding.UTF8.GetString(mStream.ToArray());
                }
                catch
                {
                    throw;
                }
            }
        }
        #endregion
    }
}
