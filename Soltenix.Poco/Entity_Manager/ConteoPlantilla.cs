/*
 * Header for a set of ExistenciaDiaria rows, which carry CodSucursal, Fecha and CodPlantilla
 * properties with the same names as this header.
 */
using System;
using System.Collections.Generic;

namespace Soltenix.Poco.Entity_Manager
{
    public class ConteoPlantilla
    {
        public ConteoPlantilla()
        {
            // Starts as an empty set rather than null, so callers can add children straight away.
            this.ExistenciaDiaria = new HashSet<ExistenciaDiaria>();
        }

        public string CodSucursal { get;set; }
        public DateTime Fecha { get;set; }
        public string CodPlantilla { get;set; }
        public bool Confirmado { get;set; }
        public Nullable<System.DateTime> FechaHoraConfirmacion { get;set; }
        public string CodUsuario { get;set; }
        public Nullable<System.DateTime> FechaHoraRegistro { get;set; }

        public virtual ICollection<ExistenciaDiaria> ExistenciaDiaria { get;set; }
    }
}
