/*
 * Plain holder of one report row: NOMBRE_SUCURSAL, a FECHA that is the only nullable member,
 * article, unit and observation text, twelve non-nullable decimal columns from INICIAL to
 * DIFERENCIA2, and two code strings. The class computes none of the decimals, so no relation among
 * them, such as between DIFERENCIA and DIFERENCIA2, is kept here.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class ReporteDiferenciaConteoDto
    {
        public string NOMBRE_SUCURSAL { get; set; }
        public DateTime? FECHA { get; set; }
        public string ARTICULO { get; set; }
        public string UNIDAD { get; set; }
        public string OBSERVACIONES { get; set; }
        public decimal INICIAL { get; set; }
        public decimal CANT_INGRESO { get; set; }
        public decimal CANT_TRASPASO { get; set; }
        public decimal CANT_DESPERDICIADA { get; set; }
        public decimal CANT_REFRIGERIO { get; set; }
        public decimal CONTROL_CANTIDAD { get; set; }
        public decimal INVENTARIO_FINAL { get; set; }
        public decimal USO { get; set; }
        public decimal VENTAS { get; set; }
        public decimal DIFERENCIA { get; set; }
        public decimal CANT_VERIFICADA { get; set; }
        public decimal DIFERENCIA2 { get; set; }
        public string COD_INSUMO_PADRE { get; set; }
        public string COD_SAP { get; set; }
    }
}
