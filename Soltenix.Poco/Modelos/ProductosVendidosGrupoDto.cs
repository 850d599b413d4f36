/*
 * Declares two unrelated row shapes. AuxListaProdSucursalDto carries ARTICULO and NOMBRE, while
 * ProductosVendidosGrupoDto keeps only DESCRIPCION, PRODUCTO and CANTIDAD.
 */
namespace Soltenix.Poco.Modelos
{
    public class AuxListaProdSucursalDto
    {
        public string DESCRIPCION { get; set; }
        public string ARTICULO { get; set; }
        public string NOMBRE { get; set; }
        public decimal CANTIDAD { get; set; }
    }


    public class ProductosVendidosGrupoDto
    {
        public string DESCRIPCION { get; set; }
        public string PRODUCTO { get; set; }
        public decimal CANTIDAD { get; set; }
    }
}
