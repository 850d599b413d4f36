/*
 * Holds only one product code string, with no other data or behaviour.
 */
namespace Soltenix.Poco.Modelos
{
    public class CodProductoPadreDto
    {
        public string CodProducto { get; set; }
    }
}
