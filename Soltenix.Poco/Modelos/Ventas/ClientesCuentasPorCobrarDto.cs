/*
 * Full client record: names, Ci, contact details, RazonSocial, Nit, CodTipoCliente and CodSap.
 * Estado, ClienteCentral, EmpresaDelivery and NotaCredito are plain bools that default to false.
 */
using System;

namespace Soltenix.Poco.Modelos.Ventas
{
    public class ClientesCuentasPorCobrarDto
    {
        public string CodCliente { get; set; }
        public string Nombres { get; set; }
        public string Paterno { get; set; }
        public string Materno { get; set; }
        public string Ci { get; set; }
        /// <summary>
        /// Credito and Saldo are nullable, so null stays distinct from zero. Tarjeta is a string
        /// here, unlike the decimal Tarjeta on FacturTempDto.
        /// </summary>
        public decimal? Credito { get; set; }
        public decimal? Saldo { get; set; }
        public string Direccion { get; set; }
        public string Email { get; set; }
        public string Telefono { get; set; }
        public string Celular { get; set; }
        public string CodTipoCliente { get; set; }
        public string RazonSocial { get; set; }
        public string Nit { get; set; }
        public bool Estado { get; set; }
        public DateTime FechaCreacion { get; set; }
        public string Tarjeta { get; set; }
        public DateTime FechaInicio { get; set; }
        public string CodSap { get; set; }
        public bool ClienteCentral { get; set; }
        public bool EmpresaDelivery { get; set; }
        public bool NotaCredito { get; set; }
    }
}
