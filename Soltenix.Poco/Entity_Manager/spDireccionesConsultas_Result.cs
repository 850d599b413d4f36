/*
 * Row shape for spDireccionesConsultas: an address id, Zona text and CodZona, address, reference,
 * phone and its CodDelivery.
 */
namespace Soltenix.Poco.Entity_Manager
{
    public partial class spDireccionesConsultas_Result
    {
        public int DireccionDeliveryId { get; set; }
        public string Zona { get; set; }
        public string Direccion { get; set; }
        public string Referencia { get; set; }
        public string Telefono { get; set; }
        public string CodDelivery { get; set; }
        public int CodZona { get; set; }
    }
}
