/*
 * Per-user access row: tree node name and Hijo key with nullable Activo, Grabar, Modificar and
 * Eliminar flags.
 */
namespace Soltenix.Poco.Modelos.Login
{
        public class AccesosPorUsuarioDto
    {
        public string Nombre { get; set;}

        public bool? Activo { get; set;}
        public bool? Grabar { get; set;}
        public bool? Modificar { get; set;}
        public bool? Eliminar { get; set;}        
        public string Hijo { get; set; }
    }
}
