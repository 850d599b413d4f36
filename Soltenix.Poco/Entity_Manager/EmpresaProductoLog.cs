/*
 * Snapshot row for one EmpresaProducto, keyed by Id with a FechaModificacion, repeating its
 * FechaFinal, Cantidad, Saldo and Activo along with the CodUsuario.
 */
using System;

namespace Soltenix.Poco.Entity_Manager
{
    public class EmpresaProductoLog
    {
        public System.DateTime FechaModificacion { get;set; }
        public int Id { get;set; }
        public System.DateTime FechaFinal { get;set; }
        public decimal Cantidad { get;set; }
        public decimal Saldo { get;set; }
        public bool Activo { get;set; }
        public string CodUsuario { get;set; }

        public virtual EmpresaProducto EmpresaProducto { get;set; }
    }
}
