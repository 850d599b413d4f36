/*
 * Row tied to one Factur through CodSucursal and IdFactur, with the user code and transaction
 * date. It carries two groups of invoice data. FacturaAnterior is followed by the fields suffixed
 * 1, and FacturaPosterior by the fields suffixed 2. Only the second group has its own branch code,
 * CodSucursal2.
 */
using System;

namespace Soltenix.Poco.Entity_Manager
{
    public partial class AnulacionTurnoAnterior
    {
        public string CodSucursal { get; set; }
        public int IdFactur { get; set; }
        public string CodUsuario { get; set; }
        public System.DateTime FechaTransaccion { get; set; }
        public int FacturaAnterior { get; set; }
        public string NumAutorizacion1 { get; set; }
        public string Nit1 { get; set; }
        public string Nombre1 { get; set; }
        public int FacturaPosterior { get; set; }
        public string NumAutorizacion2 { get; set; }
        public string CodSucursal2 { get; set; }
        public string Nit2 { get; set; }
        public string Nombre2 { get; set; }

        /// <summary>
        /// Virtual so that a derived type can supply the linked Factur on access.
        /// </summary>
        public virtual Factur Factur { get; set; }
    }
}
