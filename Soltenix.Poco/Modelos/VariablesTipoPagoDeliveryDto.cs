/*
 * Groups one delivery's address data (phone, address text, address id, reference, zone code,
 * branch) with its delivered, change and total amounts.
 */
namespace Soltenix.Poco.Modelos
{
    public class VariablesTipoPagoDeliveryDto
    {
        public string CodDelivery { get; set; }
        public int Delivery { get; set; }
        public string Telefono { get; set; }
        public string Direccion { get; set; }
        public int DireccionId { get; set; }
        public string Referencia { get; set; }
        public int CodZona { get; set; }
        public string CodSucursal { get; set; } 
        /// <summary>
        /// Entregado, Cambio, TotalNeto, Cambio2 and Total are independent decimals; none is
        /// derived from the others here.
        /// </summary>
        public decimal Entregado { get; set; }
        public decimal Cambio { get; set; }
        public decimal TotalNeto { get; set; }
        public decimal Cambio2 { get; set; }
        public decimal Total { get; set; }
    }
}
