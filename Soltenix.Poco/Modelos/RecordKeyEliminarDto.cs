/*
 * Holds a nullable decimal RecordKey with CardCode, DocDate, WareHouseCode and an int Eliminar.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class RecordKeyEliminarDto
    {
        public decimal? RecordKey { get; set; }
        public string CardCode { get; set; }
        public DateTime DocDate { get; set; }
        public string WareHouseCode { get; set; }
        public int Eliminar { get; set; }
    }
}
