/*
 * Flat customer model for delivery with identity, company, billing, card and contact fields, plus
 * one observation id and its text.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class ObtenerDatosClienteDeliveryDto
    {
        public string CodDelivery { get; set; }
        public string Nombre { get; set; }
        public string Paterno { get; set; }
        public string Materno { get; set; }
        public string Empresa { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// Unlike ClientesDeliveryDto, the dates, Edad and Sexo here are non-nullable, so an unset
        /// value reads as DateTime.MinValue, 0 or false instead of null.
        /// </summary>
        public DateTime FechaNacimiento { get; set; }
        public string Interno { get; set; }
        public string Ocupacion { get; set; }
        public int Edad { get; set; }
        public DateTime Fecha { get; set; }
        public bool Sexo { get; set; }
        public string RazonSocial { get; set; }
        public string Nit { get; set; }
        public string Ci { get; set; }
        /// <summary>
        /// NombreCompleto is a settable property here, not derived from Nombre, Paterno and
        /// Materno, so it holds only what was assigned.
        /// </summary>
        public string NombreCompleto { get; set; }
        public string Clientes { get; set; }
        public string NroTarjeta { get; set; }
        public string TelefonoEmpresa { get; set; }
        public string CodSap { get; set; }
        public string CodCliente { get; set; }
        public string ClaveTarjeta { get; set; }
        public string Celular { get; set; }
        public int IdObser { get; set; }
        public string Observaciones { get; set; }
    }
}
