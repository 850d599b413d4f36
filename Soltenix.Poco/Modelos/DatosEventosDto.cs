/*
 * Event header with a CodEvento, a Generado flag, a registration DateTime, naming, location and
 * client fields (Nit, RazonSocial) and Notas.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class DatosEventosDto
    {
        public int CodEvento { get; set; }
        public DateTime FechaRegistro { get; set; }
        public bool Generado { get; set; }
        public string NombreEvento { get; set; }
        public string Ubicacion { get; set; }
        /// <summary>
        /// FechaEvento and the hour and installation fields are plain strings, so nothing here
        /// parses or checks them; only FechaRegistro is a DateTime.
        /// </summary>
        public string FechaEvento { get; set; }      
        public string HoraDesde { get; set; }
        public string HoraHasta { get; set; }
        public string InstalacionInicio { get; set; }
        public string InstalacionFinal { get; set; }
        public string Nit { get; set; }
        public string RazonSocial { get; set; }
        public string Notas { get; set; }       
    }
}
