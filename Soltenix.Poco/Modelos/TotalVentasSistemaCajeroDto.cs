/*
 * Per-cashier total holding Nombres, a decimal TotalventasCajero and an int NumFacturas.
 */
namespace Soltenix.Poco.Modelos
{
    public class TotalVentasSistemaCajeroDto
    {
        public string Nombres { get; set; }
        public decimal TotalventasCajero { get; set; }
        public int NumFacturas { get; set; }
    }
}
