/*
 * Row linking an EmpresaProducto to a Factur through Id and the CodScursal and IdFactur pair; the
 * Temp variant differs only in pointing at FacturTemp.
 */
using System;

namespace Soltenix.Poco.Entity_Manager
{
    public class EmpresaProductoFactura
    {
        public int Id { get;set; }
        public string CodScursal { get;set; }
        public int IdFactur { get;set; }
        public System.DateTime Fecha { get;set; }
        public string NroTransaccionBancaria { get;set; }
        public string NroCuentaOrigen { get;set; }
        public string NroCuentaDestino { get;set; }
        /// <summary>
        /// Plain decimal; nothing here checks it against the EmpresaProducto Saldo.
        /// </summary>
        public decimal Importe { get;set; }
        public string TipoTarjeta { get;set; }
        public string CiCliente { get;set; }

        public virtual EmpresaProducto EmpresaProducto { get;set; }
        public virtual Factur Factur { get;set; }
    }
}
