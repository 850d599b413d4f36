/*
 * Mirrors FacturacionAtencionMesa property for property, with FacturTemp in place of Factur; the
 * Login and StockProducto references stay the same, so both variants point at the same related
 * types.
 */
using System;

namespace Soltenix.Poco.Entity_Manager
{
    public class FacturacionAtencionMesaTemp
    {
        public string CodSucursal { get;set; }
        public int IdFactur { get;set; }
        public System.DateTime Fecha { get;set; }
        public string CodProducto { get;set; }
        public short NroMesa { get;set; }
        public string NombreCliente { get;set; }
        public string CodUsuario { get;set; }

        public virtual FacturTemp FacturTemp { get;set; }
        public virtual Login Login { get;set; }
        public virtual StockProducto StockProducto { get;set; }
    }
}
