/*
 * Holds one stock ledger line with type, reason and description. Entry, exit and balance are
 * nullable, so any of them may be left empty.
 */
namespace Soltenix.Poco.Entity_Manager
{
    using System;
    
    public partial class Kardex
    {
        public int KardexId { get; set; }
        public string Tipo { get; set; }
        public string CodMotivo { get; set; }
        public string Descripcion { get; set; }
        public Nullable<decimal> Ingreso { get; set; }
        public Nullable<decimal> Salida { get; set; }
        public Nullable<decimal> Saldo { get; set; }
    }
}
