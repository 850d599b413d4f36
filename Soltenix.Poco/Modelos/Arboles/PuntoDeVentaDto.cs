/*
 * Point of sale code, description and nullable active flag.
 */
namespace Soltenix.Poco.Modelos.Arboles
{
    public class PuntoDeVentaDto
    {
        public string CodPuntoDeVenta { get; set; }
        public string Descripcion { get; set; }
        public bool? Activo { get; set; }
    }
}
