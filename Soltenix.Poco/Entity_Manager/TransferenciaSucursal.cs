/*
 * Holds the header of a transfer between branches: sending and receiving branch codes, date, both
 * users, a confirmation flag and a reason code. Its detail lines are kept in a set that starts
 * empty.
 */
using System;
using System.Collections.Generic;

namespace Soltenix.Poco.Entity_Manager
{
    public class TransferenciaSucursal
    {
        public TransferenciaSucursal()
        {
            this.TransferenciaSucursalDetalle = new HashSet<TransferenciaSucursalDetalle>();
        }
    
        public int NumOperacionTransferencia { get; set; }
        public string SucSale { get; set; }
        public string SucRecibe { get; set; }
        public System.DateTime Fecha { get; set; }
        public string CodUsuarioSale { get; set; }
        /// <summary>
        /// Confirmado is a plain bool, so a new instance starts unconfirmed, with the value false.
        /// </summary>
        public bool Confirmado { get; set; }
        public string CodMotivo { get; set; }
        public string CodUsuarioRecibe { get; set; }
        public string Referencia { get; set; }
    
        public virtual MotivoSalidaIngreso MotivoSalidaIngreso { get; set; }
        public virtual ICollection<TransferenciaSucursalDetalle> TransferenciaSucursalDetalle { get; set; }
    }
}
