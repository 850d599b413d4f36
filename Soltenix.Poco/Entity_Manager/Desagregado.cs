/*
 * Links a CodProducto to a CodInsumo with a nullable decimal Cantidad, so a missing quantity is
 * null rather than zero.
 */
using System;

namespace Soltenix.Poco.Entity_Manager
{
    public class Desagregado
    {
        public string CodProducto { get;set; }
        public string CodInsumo { get;set; }
        public Nullable<decimal> Cantidad { get;set; }
        public string DescripcionUnidad { get;set; }

        public virtual StockInsumo StockInsumo { get;set; }
    }
}
