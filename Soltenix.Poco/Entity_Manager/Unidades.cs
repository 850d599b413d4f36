/*
 * Holds a unit of measure with code, description and a nullable Activo flag, plus the supplies and
 * products that refer to it; the constructor starts all three sets empty.
 */
using System;
using System.Collections.Generic;

namespace Soltenix.Poco.Entity_Manager
{
    public class Unidades
    {
        public Unidades()
        {
            this.StockInsumo = new HashSet<StockInsumo>();
            // StockInsumo and StockInsumo1 are independent sets of the same type.
            this.StockInsumo1 = new HashSet<StockInsumo>();
            this.StockProducto = new HashSet<StockProducto>();
        }
    
        public string CodUnidad { get; set; }
        public string DescripcionUnidad { get; set; }
        public Nullable<bool> Activo { get; set; }
    
        public virtual ICollection<StockInsumo> StockInsumo { get; set; }
        public virtual ICollection<StockInsumo> StockInsumo1 { get; set; }
        public virtual ICollection<StockProducto> StockProducto { get; set; }
    }
}
