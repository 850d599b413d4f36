/*
 * Row of strings and an optional date that carries CodCliente and points back to one
 * ClientesCuentasPorCobrar, whose ClientesEventual collection lists such rows.
 */
using System;
using System.Data.Entity.ModelConfiguration;

namespace Soltenix.Poco.Entity_Manager
{
    public class ClientesEventual
    {
        public string Ci { get; set; }
        public string Nit { get; set; }
        public string CodCliente { get; set; }
        public string Nombre { get; set; }
        public string RazonSocial { get; set; }
        public Nullable<System.DateTime> Fecha { get; set; }
        public virtual ClientesCuentasPorCobrar ClientesCuentasPorCobrar { get; set; }
    }
}
