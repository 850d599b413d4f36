/*
 * Holds one delivery attention: customer identity and billing data, address and transport, a
 * CodTelefonista code, status flags, amounts, optional order and invoice links, card data, and
 * free-text complaint and observations.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class HistorialAtencionDeliveryDto
    {
        public string CodDelivery { get; set; }
        public int Delivery { get; set; }
        public string Nombre { get; set; }
        public string Ci { get; set; }
        public string Nit { get; set; }
        public string RazonSocial { get; set; }
        /// <summary>
        /// CostoEnvio is a string while CostoDeEnvio below is a decimal; both exist side by side,
        /// and this class does not keep them in step.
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
        /// <summary>
        /// Entregado, Total, Cambio, CostoDeEnvio, TotalNeto and Cambio2 are plain decimals; this
        /// class enforces no relation between them.
        /// </summary>
        public decimal Entregado { get; set; }
        public decimal Total { get; set; }
        public decimal Cambio { get; set; }
        public decimal CostoDeEnvio { get; set; }
        public decimal TotalNeto { get; set; }
        public decimal Cambio2 { get; set; }
        public bool Prioridad { get; set; }
        /// <summary>
        /// Comanda, IdFactur, MontoTarjeta and TipoDocumento are nullable, so null marks an absent
        /// value rather than 0.
        /// </summary>
        public Nullable<int> Comanda { get; set; }
        public string CodSucursal { get; set; }
        public Nullable<int> IdFactur { get; set; }
        public DateTime FechaRegistro { get; set; }
        public string Reclamo { get; set; }
        public string Observaciones { get; set; }
        public Nullable<decimal> MontoTarjeta { get; set; }
        public string NroTarjeta { get; set; }
        public Nullable<int> TipoDocumento { get; set; }
    }
}
