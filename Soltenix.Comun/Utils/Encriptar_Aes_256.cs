using System;
using System.Security.Cryptography;
using System.Text;

namespace Soltenix.Comun.Utils
{
    /// <summary>
    /// The two steps of a voucher's QR text: a Caesar shift, then AES-256 (CBC, PKCS7) with the keys of the settings
    /// WC_KEYAES and WC_KEY_IVAES. Reading it back reverses them.
    /// </summary>
    public class Encriptar_Aes_256
    {
        public class Respuesta
        {
            public string Mensaje;
        }

        public class AES
        {
            private byte[] _Llave;
            private byte[] _Iv;

            /// <summary>Any text serves as key or IV: the key is its SHA-256, the IV its MD5.</summary>
            public void DefineLlaves(string llave, string iv)
            {
                using (var sha = SHA256.Create())
                    _Llave = sha.ComputeHash(Encoding.UTF8.GetBytes(llave));
                using (var md5 = MD5.Create())
                    _Iv = md5.ComputeHash(Encoding.UTF8.GetBytes(iv));
            }

            public Respuesta Cifra(string texto)
            {
                using (var aes = Aes.Create())
                using (var cifrador = aes.CreateEncryptor(_Llave, _Iv))
                {
                    byte[] datos = Encoding.UTF8.GetBytes(texto);
                    return new Respuesta { Mensaje = Convert.ToBase64String(cifrador.TransformFinalBlock(datos, 0, datos.Length)) };
                }
            }

            public Respuesta Descifra(string texto)
            {
                using (var aes = Aes.Create())
                using (var descifrador = aes.CreateDecryptor(_Llave, _Iv))
                {
                    byte[] datos = Convert.FromBase64String(texto);
                    return new Respuesta { Mensaje = Encoding.UTF8.GetString(descifrador.TransformFinalBlock(datos, 0, datos.Length)) };
                }
            }
        }

        /// <summary>Shifts letters within their alphabet and digits within 0-9; other characters stay.</summary>
        public class Cesar
        {
            private int _Desplazamiento;

            public Cesar(int desplazamiento)
            {
                _Desplazamiento = desplazamiento;
            }

            public Respuesta Cifra(string texto)
            {
                return new Respuesta { Mensaje = Desplazar(texto, _Desplazamiento) };
            }

            public Respuesta Descifra(string texto)
            {
                return new Respuesta { Mensaje = Desplazar(texto, -_Desplazamiento) };
            }

            private static string Desplazar(string texto, int n)
            {
                var sb = new StringBuilder(texto.Length);
                foreach (char c in texto)
                {
                    if (c >= 'a' && c <= 'z') sb.Append((char)('a' + ((c - 'a' + n) % 26 + 26) % 26));
                    else if (c >= 'A' && c <= 'Z') sb.Append((char)('A' + ((c - 'A' + n) % 26 + 26) % 26));
                    else if (c >= '0' && c <= '9') sb.Append((char)('0' + ((c - '0' + n) % 10 + 10) % 10));
                    else sb.Append(c);
                }
                return sb.ToString();
            }
        }
    }
}
