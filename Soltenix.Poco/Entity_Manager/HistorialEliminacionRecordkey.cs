/*
 * Logs the deletion of a record key: the decimal key, its card code, the time, the user and the
 * reason. It has no links.
 */
namespace Soltenix.Poco.Entity_Manager
{
    using System;
    
    public partial class HistorialEliminacionRecordkey
    {
        public decimal Recordkey { get; set; }
        public string Cardcode { get; set; }
        public System.DateTime FechaHora { get; set; }
        public string CodUsuario { get; set; }
        public string Motivo { get; set; }
    }
}
