namespace Soltenix.Poco.Modelos
{
    /// <summary>
    /// A company that sells QR products, the owner first; both result shapes of ObtenerListaEmpresas fill only these.
    /// </summary>
    public class ListaEmpresasDto
    {
        public string Nit { get; set; }
        public string Nombre { get; set; }
    }
}
