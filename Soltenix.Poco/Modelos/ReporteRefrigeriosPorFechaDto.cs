/*
 * Plain report row with NUM_REFRIGERIO, product data, two user code and name pairs and
 * NOMBRE_SUCURSAL, plus three non-nullable DateTime members (FechaHoraRegistro, FECHA and
 * COD_PROFECHAHASTADUCTO), each DateTime.MinValue until set.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class ReporteRefrigeriosPorFechaDto
    {
        public int NUM_REFRIGERIO { get; set; }
        public DateTime FechaHoraRegistro { get; set; }
        public string COD_PRODUCTO { get; set; }
        public string ARTICULO { get; set; }
        public string COD_USUARIO { get; set; }
        public string NOM_USUARIO { get; set; }
        public string COD_USUARIO_REFRIGERIO { get; set; }
        public string NOM_USUARIO_REFRIGERIO { get; set; }
        public string NOMBRE_SUCURSAL { get; set; }
        public DateTime FECHA { get; set; }
        public DateTime COD_PROFECHAHASTADUCTO {get; set;}
    }
}
