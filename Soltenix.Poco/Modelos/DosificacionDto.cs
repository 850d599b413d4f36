/*
 * Full record of one NumAutorizacion: counters, expiry, Llave, Sfc, EnUso and RManual flags, a
 * Numero, and the CodUsuario, Fecha, CodSucursal and CodLeyenda it was registered with.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class DosificacionDto
    {
        public string NumAutorizacion { get; set; }
        public bool EnUso { get; set; }
        public int Actual { get; set; }
        public DateTime FechaExpiracion { get; set; }
        /// <summary>
        /// Final and Finalizada are nullable, so an unset end counter or status stays null instead
        /// of 0 or false.
        /// </summary>
        public int? Final { get; set; }
        public bool? Finalizada { get; set; }
        public int Inicio { get; set; }
        public string Llave { get; set; }
        public bool RManual { get; set; }
        public int Numero { get; set; }
        public string Sfc { get; set; }
        public string CodUsuario { get; set; }
        public DateTime Fecha { get; set; }
        public string CodSucursal { get; set; }
        public string CodLeyenda { get; set; }
    }
}
