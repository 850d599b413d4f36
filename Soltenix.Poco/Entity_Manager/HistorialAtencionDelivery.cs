/*
 * Records one delivery order with the customer's identity and billing data, address, transport and
 * telephonist. It also holds the in-use, invoiced and priority flags and the money fields for the
 * amount handed over, totals, shipping and change. Comanda and IdFactur are nullable, so an order
 * may carry no ticket or invoice number. It references an optional cancellation record and the
 * delivery customer.
 */
namespace Soltenix.Poco.Entity_Manager
{
    using System;
    
    public partial class HistorialAtencionDelivery
    {
        public string CodDelivery { get; set; }
        public int Delivery { get; set; }
        public string Nombre { get; set; }
        public string Ci { get; set; }
        public string Nit { get; set; }
        public string RazonSocial { get; set; }
        /// <summary>
        /// Shipping cost appears twice: CostoEnvio here as text and CostoDeEnvio below as a
        /// decimal. Only the decimal one can be used in arithmetic without parsing.
        /// </summary>
        public string CostoEnvio { get; set; }
        public string Telefono { get; set; }
        public int DireccionId { get; set; }
        public string Direccion { get; set; }
        public string Transporte { get; set; }
        public bool AtencionDelivery { get; set; }
        public string CodTelefonista { get; set; }
        public bool EnUso { get; set; }
        public bool Facturado { get; set; }
        public decimal Entregado { get; set; }
        public decimal Total { get; set; }
        public decimal Cambio { get; set; }
        public decimal CostoDeEnvio { get; set; }
        public decimal TotalNeto { get; set; }
        public decimal Cambio2 { get; set; }
        public bool Prioridad { get; set; }
        public Nullable<int> Comanda { get; set; }
        public string CodSucursal { get; set; }
        public Nullable<int> IdFactur { get; set; }
        public System.DateTime FechaRegistro { get; set; }
        public string Reclamo { get; set; }
        public string Observaciones { get; set; }
        public Nullable<decimal> MontoTarjeta { get; set; }
    
        public virtual AnulacionPedidoDelivery AnulacionPedidoDelivery { get; set; }
        public virtual ClientesDelivery ClientesDelivery { get; set; }
    }
}
