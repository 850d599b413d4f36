/*
 * Row identified by branch, point of sale, ANIO, MES, FECHA and DIA text. AFLUENCIA, PROMEDIO and
 * VENTAS are split into _MANANA and _TARDE pairs, and nothing here derives PROMEDIO from the
 * others.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class GerenciaDeOperacionesDto
    {
        public string NOMBRE_SUCURSAL { get; set; }
        public string PUNTO_VENTA { get; set; }
        public int ANIO { get; set; }
        public int MES { get; set; }
        public DateTime FECHA { get; set; }
        public string DIA { get; set; }
        public int AFLUENCIA_MANANA { get; set; }
        public decimal PROMEDIO_MANANA { get; set; }
        public decimal VENTAS_MANANA { get; set; }
        public int AFLUENCIA_TARDE { get; set; }
        public decimal PROMEDIO_TARDE { get; set; }
        public decimal VENTAS_TARDE { get; set; }
    }
}
