/*
 * Row that shares the CodSucursal and NroHabilitacionCajero pair with Cajeros and adds a timestamp
 * and two decimal amounts, with no navigation property.
 */
using System;
using System.Data.Entity.ModelConfiguration;

namespace Soltenix.Poco.Entity_Manager
{
    public class CajerosAnticipos
    {
        public string CodSucursal { get; set; }
        public int NroHabilitacionCajero { get; set; }
        public System.DateTime FechaHora { get; set; }
        public decimal AnticipoBs { get; set; }
        public decimal AnticipoUs { get; set; }
    }
}
