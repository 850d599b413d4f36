/*
 * Describes a punto de venta by CodPuntoDeVenta with a description, a nullable Activo flag and its
 * PuntoDeVentaImpresora rows, a set the constructor starts empty.
 */
using System;
using System.Collections.Generic;

namespace Soltenix.Poco.Entity_Manager
{
    public partial class PuntoDeVenta
    {
        public PuntoDeVenta()
        {
            this.PuntoDeVentaImpresora = new HashSet<PuntoDeVentaImpresora>();
        }

        public string CodPuntoDeVenta { get; set; }
        public string Descripcion { get; set; }
        public Nullable<bool> Activo { get; set; }

        public virtual ICollection<PuntoDeVentaImpresora> PuntoDeVentaImpresora { get; set; }
    }
}
