/*
 * Defines a reason code for stock movements, with a description, type and optional active flag.
 * Warehouse movements and branch transfers refer to it, and the constructor starts both of their
 * sets empty.
 */
namespace Soltenix.Poco.Entity_Manager
{
    using System;
    using System.Collections.Generic;
    
    public partial class MotivoSalidaIngreso
    {
        public MotivoSalidaIngreso()
        {
            this.IngresoSalidasAlmacen = new HashSet<IngresoSalidasAlmacen>();
            this.TransferenciaSucursal = new HashSet<TransferenciaSucursal>();
        }
    
        public string CodMotivo { get; set; }
        public string Descripcion { get; set; }
        public string Tipo { get; set; }
        public Nullable<bool> Activo { get; set; }
    
        public virtual ICollection<IngresoSalidasAlmacen> IngresoSalidasAlmacen { get; set; }
        public virtual ICollection<TransferenciaSucursal> TransferenciaSucursal { get; set; }
    }
}
