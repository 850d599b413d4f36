/*
 * One usage line linking Fecha, CodSucursal and Jornalizacion to a CodProducto and CodInsumo with
 * a decimal Cantidad, a production type and client or vale references.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class MaterialUsoProduccionDto
    {
        public DateTime Fecha { get; set; }
        public string CodSucursal { get; set; }
        public int Jornalizacion { get; set; }
        public string CodProducto { get; set; }
        public string CodInsumo { get; set; }
        public string CodTipoProduccion { get; set; }
        public decimal Cantidad { get; set; }
        public string Codigo { get; set; }
        /// <summary>
        /// IdFactur and CodVale are nullable ints, so a row may carry neither reference.
        /// </summary>
        public int? IdFactur { get; set; }
        public string TipoCliente { get; set; }
        public int? CodVale { get; set; }
        public string CodTipoVale { get; set; }
    }
}
