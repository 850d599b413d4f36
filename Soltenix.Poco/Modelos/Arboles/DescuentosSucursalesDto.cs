/*
 * Pairs a branch code with a discount code and a non-nullable active flag.
 */
namespace Soltenix.Poco.Modelos.Arboles
{
    public class DescuentosSucursalesDto
    {
        public string CodSucursal { get; set; }
        public string CodDescuento { get; set; }
        public bool Activo { get; set; }
    }
}
