/*
 * Heads one warehouse movement, where Ingreso tells an entry (true) from an exit (false). It holds
 * the date, invoice number, user, reason, supplier and reference. Its detail lines repeat
 * CodSucursal, NroIngresoSalida and Ingreso, and the constructor starts their set empty.
 */
namespace Soltenix.Poco.Entity_Manager
{
    using System;
    using System.Collections.Generic;
    
    public partial class IngresoSalidasAlmacen
    {
        public IngresoSalidasAlmacen()
        {
            this.IngresoSalidasAlmacenDetalle = new HashSet<IngresoSalidasAlmacenDetalle>();
        }
    
        public string CodSucursal { get; set; }
        public int NroIngresoSalida { get; set; }
        public bool Ingreso { get; set; }
        public System.DateTime Fecha { get; set; }
        public int NumFactura { get; set; }
        public string CodUsuario { get; set; }
        public string CodMotivo { get; set; }
        public string CodProveedor { get; set; }
        public string Referencia { get; set; }
    
        public virtual MotivoSalidaIngreso MotivoSalidaIngreso { get; set; }
        public virtual ICollection<IngresoSalidasAlmacenDetalle> IngresoSalidasAlmacenDetalle { get; set; }
    }
}
