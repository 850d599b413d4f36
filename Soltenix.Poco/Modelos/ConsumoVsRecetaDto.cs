/*
 * Plain holder of text columns and four decimals; the class sets no relation among them, so
 * DIFERENCIA and Porcentaje hold whatever the caller assigns.
 */
namespace Soltenix.Poco.Modelos
{
    public class ConsumoVsRecetaDto
    {
        public string FAMILIA { get; set; }
        public string CODIGO_SAP { get; set; }
        public string INSUMO { get; set; }
        public string MEDIDA { get; set; }
        public string SUCURSAL { get; set; }
        public decimal CANTIDAD_A_UTILIZAR { get; set; }
        public decimal CANTIDAD_UTILIZADA { get; set; }
        public decimal DIFERENCIA { get; set; }
        public decimal Porcentaje { get; set; }
    }
}
