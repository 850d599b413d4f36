/*
 * Describes server regions and servers with their address, name, central flag and active flag. It
 * also holds a string-keyed list pairing each server with a parent server id, and records of
 * executable versions reported per terminal.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class RegionesServidoresLista
    {
        public byte IdRegion { get; set; }
        public String NombreRegion { get; set; }
        public bool Activo { get; set; }
    }

    public class ServidoresDto
    {
        public byte IdServidor { get; set; }
        /// <summary>
        /// A nullable byte that matches RegionesServidoresLista.IdRegion in type, so ids stay
        /// within 0–255.
        /// </summary>
        public byte? IdRegion { get; set; }
        public String IpServidor { get; set; }
        public String NombreServidor { get; set; }
        public bool Central { get; set; }
        public bool Activo { get; set; }
    }

    public class ServidoresLista
    {
        /// <summary>
        /// These ids are strings, unlike the byte ids of ServidoresDto, so they must be converted
        /// before comparing with those.
        /// </summary>
        public String IdServidorPadre { get; set; }
        public String IdServidor { get; set; }
        public String NombreServidor { get; set; }
    }

    public class VersionServidoresDto
    {
        public string Nombre { get; set; }
        public string VersionEjecutable { get; set; }
        public DateTime FechaEjecutable { get; set; }
        public DateTime FechaEjecucion { get; set; }
        public string Terminal { get; set; }
    }
}
