/*
 * Plain record of one operation: NumOperacionTransferencia, SucSale and SucRecibe, a non-nullable
 * Fecha, the CodUsuarioSale and CodUsuarioRecibe codes, CodMotivo, Referencia and a Confirmado
 * flag that defaults to false.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class TransferenciasSucursalDto
    {
        public int NumOperacionTransferencia { get; set; }
        public string SucSale { get; set; }
        public string SucRecibe { get; set; }
        public DateTime Fecha { get; set; }
        public string CodUsuarioSale { get; set; }        
        public bool Confirmado { get; set; }        
        public string CodMotivo { get; set; }        
        public string CodUsuarioRecibe { get; set; }
        public string Referencia { get; set; }
    }
}
