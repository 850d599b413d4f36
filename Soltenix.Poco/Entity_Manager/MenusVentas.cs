/*
 * Defines a sales menu entry under a parent menu code, with title, product, combo text, flags for
 * extras, pieces and soda, a graphic, a number and an extra count. It carries two product codes
 * and two article fields. Each entry has two StockProducto references, StockProducto and
 * StockProducto1.
 */
namespace Soltenix.Poco.Entity_Manager
{
    using System;
    
    public partial class MenusVentas
    {
        public string CodMenusPadre { get; set; }
        public string CodMenus { get; set; }
        public string Titulo { get; set; }
        public string CodProducto { get; set; }
        public bool Activo { get; set; }
        public string Combo { get; set; }
        public bool Extras { get; set; }
        public bool Presas { get; set; }
        public bool Soda { get; set; }
        public string Articulo { get; set; }
        public string Grafico { get; set; }
        public Nullable<int> Numero { get; set; }
        public string CodProducto2 { get; set; }
        public string Articulo2 { get; set; }
        public Nullable<int> CantExtra { get; set; }
    
        public virtual StockProducto StockProducto { get; set; }
        public virtual StockProducto StockProducto1 { get; set; }
    }
}
