/*
 * Profile with an integer code, a name and a non-nullable creation date.
 */
using System;

namespace Soltenix.Poco.Modelos.Login
{
    public class PerfilesDto
    {
        public int CodPerfil { get; set; }
        public string Nombre { get; set; }
        public DateTime FechaCrea { get; set; }
    }
  
}
