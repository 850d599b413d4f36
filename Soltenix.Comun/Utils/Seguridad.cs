using System;
using System.Security.Cryptography;
using System.Text;

namespace Soltenix.Comun.Utils
{
    /// <summary>
    /// The project's own scheme for the User/Pass settings and stored passwords: AES with a fixed key, so the same
    /// text always gives the same result (Login.Pass is compared encrypted).
    /// </summary>
    public static class Seguridad
    {
        private const string _Llave = "Soltenix.Comun.Utils.Seguridad";

        public static string Encrypt(string input)
        {
            using (var aes = CrearAes())
            using (var cifrador = aes.CreateEncryptor())
            {
                byte[] datos = Encoding.UTF8.GetBytes(input);
                return Convert.ToBase64String(cifrador.TransformFinalBlock(datos, 0, datos.Length));
            }
        }

        public static string Decrypt(string input)
        {
            using (var aes = CrearAes())
            using (var descifrador = aes.CreateDecryptor())
            {
                byte[] datos = Convert.FromBase64String(input);
                return Encoding.UTF8.GetString(descifrador.TransformFinalBlock(datos, 0, datos.Length));
            }
        }

        /// <summary>Hex MD5 (lower case) of the UTF-8 text.</summary>
        public static string GetMD5(string input)
        {
            using (var md5 = MD5.Create())
            {
                var sb = new StringBuilder();
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(input)))
                    sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }

        private static Aes CrearAes()
        {
            var aes = Aes.Create();
            using (var sha = SHA256.Create())
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(_Llave));
            aes.IV = new byte[16];
            return aes;
        }
    }
}
