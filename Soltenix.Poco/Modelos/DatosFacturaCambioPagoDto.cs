/*
 * Holds an invoice id with non-nullable cash, card and ANOTADO amounts, a percentage and a boolean
 * TIPO flag.
 */
namespace Soltenix.Poco.Modelos
{
    public class DatosFacturaCambioPagoDto
    {
        public decimal EFECTIVO { get; set; }
        public decimal TARJETA { get; set; }
        public decimal ANOTADO { get; set; }
        public decimal PORCENTAJE { get; set; }
        public bool TIPO { get; set; }
        public int IdFactur { get; set; }
    }
}
