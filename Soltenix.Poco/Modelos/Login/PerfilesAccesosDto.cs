/*
 * Profile access row: profile code and name, an access name and code, and four permission flags.
 */
namespace Soltenix.Poco.Modelos.Login
{
    public class  PerfilesAccesosDto
    {
        public int CodPerfil { get; set; }
        public string Nombre { get; set; }
        /// <summary>
        /// Unlike the other access types, these flags are plain bools and cannot be null.
        /// </summary>
        public bool Activo { get; set; }

        public bool Grabar { get; set; }

        public bool Modificar { get; set; }

        public bool Eliminar { get; set; }

        public string Acceso { get; set; }
        public string CodAcceso { get; set; }
    }
}
