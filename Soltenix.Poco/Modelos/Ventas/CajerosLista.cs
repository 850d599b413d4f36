/*
 * Cashier listing row that pairs CodUsuarioCajero and NombreCompleto with CodSucursal and
 * NombreSucursal.
 */
namespace Soltenix.Poco.Modelos.Ventas
{
    public class CajerosLista
    {
        public string CodSucursal { get; set; }
        public string CodUsuarioCajero { get; set; }
        public string NombreCompleto { get; set; }
        public string NombreSucursal { get; set; }
    }
}
