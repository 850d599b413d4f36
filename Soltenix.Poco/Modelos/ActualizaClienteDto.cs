namespace Soltenix.Poco.Modelos
{
    /// <summary>
    /// The data of a receivables customer that option 3 of spClientesCuentasPorCobrarInsertUpdate updates.
    /// </summary>
    public class ActualizaClienteDto
    {
        public string CodCliente { get; set; }
        public string RazonSocial { get; set; }
        public string Nit { get; set; }
        public string Telefono { get; set; }
        public string Direccion { get; set; }
    }
}
