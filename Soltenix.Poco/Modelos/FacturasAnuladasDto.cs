/*
 * Row for one annulled invoice: branch, cashier, number, MONTO, times and USUARIO_ANULA.
 * FECHA_DESDE and FECHA_HASTA sit on each row as well.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class FacturasAnuladasDto
    {
        public string SUCURSAL { get; set; }
        public string CAJERO { get; set; }
        public DateTime FECHA_HORA_REGISTRO { get; set; }
        public int FACTURA { get; set; }
        public decimal MONTO { get; set; }
        public DateTime FECHA_HORA { get; set; }

        public DateTime FECHA_DESDE { get; set; }
        public DateTime FECHA_HASTA { get; set; }

        public string USUARIO_ANULA { get; set; }
    }
}
