/*
 * Stores one shift-close record: branch, NroTurno, a Turno bool, date, Precinto, Total, a run of
 * Bs and Us integer fields, three nullable ints, and the declared Bs and Us amounts. No member
 * computes anything, so Total, DeclaradoBs and DeclaradoUs are never checked against the integer
 * fields.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class RecCierreTurnoDto
    {
        public string CodSucursal { get; set; }
        public int NroTurno { get; set; }
        public bool Turno { get; set; }
        public DateTime Fecha { get; set; }
        public int Precinto { get; set; }
        public decimal Total { get; set; }
        /// <summary>
        /// Eleven Bs fields (Bs200 down to Bs010) and five Us fields (Us20 to Us1) follow. All are
        /// non-nullable ints that default to 0.
        /// </summary>
        public int Bs200 { get; set; }
        public int Bs100 { get; set; }
        public int Bs50 { get; set; }
        public int Bs20 { get; set; }
        public int Bs10 { get; set; }
        public int Bs5 { get; set; }
        /// <summary>
        /// BS2 uses an upper-case S, unlike its neighbours, and C# names are case-sensitive, so
        /// every reference must match it exactly.
        /// </summary>
        public int BS2 { get; set; }
        public int Bs1 { get; set; }
        public int Bs050 { get; set; }
        public int Bs020 { get; set; }
        public int Bs010 { get; set; }
        public int Us20 { get; set; }
        public int Us10 { get; set; }
        public int Us5 { get; set; }
        public int Us2 { get; set; }
        public int Us1 { get; set; }
        public string CodUsuario { get; set; }
        public string Observaciones { get; set; }
        public int? CantPersonal { get; set; }
        public int? PerFaltante { get; set; }
        public int? PerLicencia { get; set; }
        public decimal DevolucionEfectivo { get; set; }
        public decimal DeclaradoBs { get; set; }
        public decimal DeclaradoUs { get; set; }
        public string Usuario { get; set; }
        public decimal CotizCompra { get; set; }
    }
}
