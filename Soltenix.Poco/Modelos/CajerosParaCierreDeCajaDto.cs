/*
 * Carries one cashier's data for closing the till: branch and user codes, declared and starting
 * amounts, exchange rate, terminal and display names. Every property is a plain auto-property, so
 * no value is checked or derived here.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class CajerosParaCierreDeCajaDto
    {
        public string CodSucursal { get; set; }
        public string CodUsuarioCajero { get; set; }
        public int NroHabilitacionCajero { get; set; }
        public decimal DeclaradoBs { get; set; }
        public decimal DeclaradoUs { get; set; }
        /// <summary>
        /// AnticipoBs and AnticipoUs are the only nullable amounts, so readers must handle a
        /// missing value.
        /// </summary>
        public decimal? AnticipoBs { get; set; }
        public decimal? AnticipoUs { get; set; }
        public string PuntoDeVenta { get; set; }
        /// <summary>
        /// Turno is a bool, so it holds just two states.
        /// </summary>
        public bool Turno { get; set; }
        public DateTime FechaHora { get; set; }
        public decimal MontoInicio { get; set; }
        public string Terminal { get; set; }
        public decimal CotizCompra { get; set; }
        public string NombreCompleto { get; set; }
        public string NombreSucursal { get; set; }
        public string DatoLoteAtc { get; set; }
        public decimal MontoLoteAtc { get; set; }
    }
}
