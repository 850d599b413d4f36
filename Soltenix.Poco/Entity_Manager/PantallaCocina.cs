/*
 * One kitchen display row: product, quantity to prepare, start time, finished flag, ticket number,
 * branch and kitchen description. It references the product's stock record.
 */
namespace Soltenix.Poco.Entity_Manager
{
    using System;
    
    public partial class PantallaCocina
    {
        public int PantallaCocinaId { get; set; }
        public string CodProducto { get; set; }
        public decimal CantidadPreparar { get; set; }
        public System.DateTime FechaHoraInicio { get; set; }
        public bool Terminado { get; set; }
        public int Comanda { get; set; }
        public string CodSucursal { get; set; }
        public string DescripcionCocina { get; set; }
    
        public virtual StockProducto StockProducto { get; set; }
    }
}
