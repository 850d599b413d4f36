/*
 * Holds a shift-closing record: branch, shift number and flag, a seal number, a total, an int for
 * each Bs and Us property, the user, remarks and staff counts. Fecha is a string, not a DateTime,
 * so its format is set by whoever fills it.
 */
namespace Soltenix.Poco.Modelos
{
    public class CierreTurnoDto
    {
        public string CodSucursal { get; set; }
        public int NroTurno { get; set; }
        public bool Turno { get; set; }
        public string Fecha { get; set; }
        public int Precinto { get; set; }
        /// <summary>
        /// Total is stored, not computed from the Bs and Us fields here, so nothing keeps the two
        /// in step.
        /// </summary>
        public decimal Total { get; set; }
        public int Bs200 { get; set; }
        public int Bs100 { get; set; }
        public int Bs50 { get; set; }
        public int Bs20 { get; set; }
        public int Bs10 { get; set; }
        public int Bs5 { get; set; }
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
        /// <summary>
        /// The three staff counts and DevolucionEfectivo are nullable; the int fields above read as
        /// 0 when unset.
        /// </summary>
        public int? CantPersonal { get; set; }
        public int? PerFaltante { get; set; }
        public int? PerLicencia { get; set; }
        public decimal? DevolucionEfectivo { get; set; }
    }
}
