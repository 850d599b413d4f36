/*
 * Row shape for spSucursalesConsultas with code, name, address, phone and a nullable byte
 * IdRegion, so a row may carry no region.
 */
using System;

namespace Soltenix.Poco.Entity_Manager
{
    public partial class spSucursalesConsultas_Result
    {
        public string CodSucursal { get; set; }
        public string NombreSucursal { get; set; }
        public string Direccion { get; set; }
        public string Telefono { get; set; }
        public Nullable<byte> IdRegion { get; set; }
    }
}
