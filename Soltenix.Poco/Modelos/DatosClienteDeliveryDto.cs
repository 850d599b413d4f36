namespace Soltenix.Poco.Modelos
{
    /// <summary>
    /// A delivery customer found by CI, phone or surname (spFiltrarDatosClientesDelivery options 2 to 4).
    /// </summary>
    public class DatosClienteDeliveryDto
    {
        public string CodDelivery { get; set; }
        public string Nombre { get; set; }
        public string Paterno { get; set; }
        public string Materno { get; set; }
        public string Ci { get; set; }
        public string Telefono { get; set; }
        public string RazonSocial { get; set; }
        public string Nit { get; set; }
    }
}
