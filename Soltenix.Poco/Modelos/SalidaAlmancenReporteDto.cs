/*
 * Five strings; SaldoActual and CantidadBaja are text, so arithmetic on them needs parsing first.
 */
namespace Soltenix.Poco.Modelos
{
    public class SalidaAlmancenReporteDto
    {
        public string Codigo { get; set; }
        public string Articulo { get; set; }
        public string Unidad { get; set; }
        public string SaldoActual { get; set; }
        public string CantidadBaja { get; set; }
    }
}
