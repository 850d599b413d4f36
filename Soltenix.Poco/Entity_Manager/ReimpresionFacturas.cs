/*
 * Logs a reimpresion of Factur IdFactur in a CodSucursal by CodUsuario at FechaHora, with a Fiscal
 * flag.
 */
using System;

namespace Soltenix.Poco.Entity_Manager
{
    public partial class ReimpresionFacturas
    {
        public string CodSucursal { get; set; }
        public int IdFactur { get; set; }
        public string CodUsuario { get; set; }
        public System.DateTime FechaHora { get; set; }
        public bool Fiscal { get; set; }

        public virtual Factur Factur { get; set; }
    }
}
