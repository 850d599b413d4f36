namespace Soltenix.Poco.Modelos
{
    /// <summary>
    /// A delivery company that buys through the point of sale (spClientesEmpresaDeliveryConsultas).
    /// </summary>
    public class DatosClienteEmpresaDeliveryDto
    {
        public string CodCliente { get; set; }
        public string Nombre { get; set; }
        public string Nit { get; set; }
        public bool Activo { get; set; }
    }
}
