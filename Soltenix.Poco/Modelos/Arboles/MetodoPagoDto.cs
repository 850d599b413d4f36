/*
 * Code, description and nullable active flag for one payment method.
 */
namespace Soltenix.Poco.Modelos.Arboles
{
    public class MetodoPagoDto
    {
        public string CodMetodoPago { get; set; }
        public string Descripcion { get; set; }
        public bool? Activo { get; set; }
    }
}
