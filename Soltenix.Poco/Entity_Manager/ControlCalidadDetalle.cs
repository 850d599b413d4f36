/*
 * One detail line with a decimal Cantidad per CodProducto, keyed by the same CodSucursal and
 * IdControlCalidad pair as its parent ControlCalidad.
 */
namespace Soltenix.Poco.Entity_Manager
{
    public class ControlCalidadDetalle
    {
        public string CodSucursal { get;set; }
        public int IdControlCalidad { get;set; }
        public string CodProducto { get;set; }
        public decimal Cantidad { get;set; }

        public virtual ControlCalidad ControlCalidad { get;set; }
    }
}
