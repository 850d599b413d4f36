/*
 * Two int totals, TotalProductos and TotalInsumos, both zero when unset.
 */
namespace Soltenix.Poco.Modelos
{
    public class CronogramaTotalGeneralDto
    {
        public int TotalProductos { get; set; }
        public int TotalInsumos { get; set; }
    }
}
