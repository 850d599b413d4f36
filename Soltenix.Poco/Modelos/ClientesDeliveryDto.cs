/*
 * Holds a delivery customer's identity, contact, billing, company and card fields, and derives a
 * display name from the three name parts.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class ClientesDeliveryDto
    {
        public string CodDelivery { get; set; }
        public string CodCliente { get; set; }
        public string Nombre { get; set; }
        public string Paterno { get; set; }
        public string Materno { get; set; }
        public string Ci { get; set; }
        public string Email { get; set; }
        public string Celular { get; set; }
        public string RazonSocial { get; set; }
        public string Nit { get; set; }
        public string CodSap { get; set; }
        /// <summary>
        /// Dates, Edad and Sexo are nullable here, so an absent value stays null instead of turning
        /// into a default.
        /// </summary>
        public DateTime? Fecha { get; set; }
        public DateTime? FechaNacimiento { get; set; }
        public string Empresa { get; set; }
        public string TelefonoEmpresa { get; set; }
        public string Interno { get; set; }
        public string Ocupacion { get; set; }
        public int? Edad { get; set; }
        public bool? Sexo { get; set; }
        public string Clientes { get; set; }
        public string NroTarjeta { get; set; }
        public string ClaveTarjeta { get; set; }
        public string CodSucursal { get; set; }

        /// <summary>
        /// Joins Nombre, Paterno and Materno with single spaces after trimming only trailing
        /// whitespace. All three must be non-null, or TrimEnd throws NullReferenceException. An
        /// empty part still keeps its separator: "X  ", "Y" and "" give "X Y ".
        /// </summary>
        public string NombreCompleto
        {
            get { return Nombre.TrimEnd() + " " + Paterno.TrimEnd() + " " + Materno.TrimEnd(); }
        }
    }
}
