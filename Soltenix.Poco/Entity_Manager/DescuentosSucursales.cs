/*
 * Join row pairing one Descuentos with one Sucursales by their codes, with Activo as a flag for
 * that pair.
 */
namespace Soltenix.Poco.Entity_Manager
{
    public class DescuentosSucursales
    {
        public string CodSucursal { get;set; }
        public string CodDescuento { get;set; }
        public bool Activo { get;set; }

        public virtual Descuentos Descuentos { get;set; }
        public virtual Sucursales Sucursales { get;set; }
    }
}
