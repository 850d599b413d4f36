/*
 * Product code and article name with a nullable active flag.
 */
namespace Soltenix.Poco.Modelos.Configuracion
{
    public class ProductosNroSodasDto
    {
        public string CodProducto { get; set; }
        /// <summary>
        /// Nullable byte, so a soda count ranges from 0 to 255 or is null.
        /// </summary>
        public byte? NroSodas { get; set; }
        public bool? Activo { get; set; }
        public string Articulo { get; set; }
    }
}
