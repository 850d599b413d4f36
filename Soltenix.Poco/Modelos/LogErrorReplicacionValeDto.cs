/*
 * Records a voucher replication error with invoice and redemption numbers, error type, message and
 * the JSON that was sent; the wrapper carries a list of these records in one object.
 */
using System.Collections.Generic;

namespace Soltenix.Poco.Modelos
{
    public class LogErrorReplicacionValeDto
    {
        public int IdFactur { get; set; }
        public int NumCanje { get; set; }
        public string TipoError { get; set; }
        public string MensajeError { get; set; }
        public string JsonEnviado { get; set; }
    }

    public class LogErrorReplicacionWrapperDto
    {
        public List<LogErrorReplicacionValeDto> LogErrorReplicacionValeDtos { get; set; }
    }
}
