/*
 * Same fields as AccesosPorUsuarioDto plus an Acceso string; all four permission flags are
 * nullable.
 */
namespace Soltenix.Poco.Modelos.Login
{
    public class ArbolPorTipoAccesoDto
    {
        public string Nombre { get; set; }

        public bool? Activo { get; set; }
        public bool? Grabar { get; set; }
        public bool? Modificar { get; set; }
        public bool? Eliminar { get; set; }
        public string Hijo { get; set; }
        public string Acceso { get; set; }
    }
}
