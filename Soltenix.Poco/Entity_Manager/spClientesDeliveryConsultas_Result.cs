/*
 * Result row shape for spClientesDeliveryConsultas: CodDelivery, name parts, Ci, Email,
 * RazonSocial, Nit, an optional birth date and CodSucursal, with no navigation references.
 */
using System;

namespace Soltenix.Poco.Entity_Manager
{
    public partial class spClientesDeliveryConsultas_Result
    {
        public string CodDelivery { get; set; }
        public string Nombre { get; set; }
        public string Paterno { get; set; }
        public string Materno { get; set; }
        public string Ci { get; set; }
        public string Email { get; set; }
        public string RazonSocial { get; set; }
        public string Nit { get; set; }
        public Nullable<System.DateTime> FechaNacimiento { get; set; }
        public string CodSucursal { get; set; }
    }
}
