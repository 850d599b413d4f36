/*
 * Holds a voucher type with code, description and a nullable Activo flag, plus sets of
 * ValesLiberados and ValesLiberadosVigentes, two types that carry identical fields. The
 * constructor gives each set an empty HashSet.
 */
using System;
using System.Collections.Generic;

namespace Soltenix.Poco.Entity_Manager
{
    public class TipoVale
    {
        public TipoVale()
        {
            this.ValesLiberados = new HashSet<ValesLiberados>();
            this.ValesLiberadosVigentes = new HashSet<ValesLiberadosVigentes>();
        }
    
        public string CodTipoVale { get; set; }
        public string Descripcion { get; set; }
        public Nullable<bool> Activo { get; set; }
    
        public virtual ICollection<ValesLiberados> ValesLiberados { get; set; }
        public virtual ICollection<ValesLiberadosVigentes> ValesLiberadosVigentes { get; set; }
    }
}
