/*
 * Plain row with a non-nullable FECHA, COD_INSUMO, NOMBRE_SUCURSAL, DESCRIPCION_PLANTILLA,
 * COD_SAP, ARTICULO and FAMILIA strings, and CANT_VERIFICADA as the only numeric member.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class StockInicialesMesDto
    {
        public DateTime FECHA { get; set; }
        public string COD_INSUMO { get; set; }
        public string NOMBRE_SUCURSAL { get; set; }
        public string DESCRIPCION_PLANTILLA { get; set; }
        public string COD_SAP { get; set; }
        public string ARTICULO { get; set; }
        public decimal CANT_VERIFICADA { get; set; }
        public string FAMILIA { get; set; }
    }
}
