/*
 * Holds an event's name, location and code, with the event date and order date kept as strings
 * rather than DateTime.
 */
namespace Soltenix.Poco.Modelos
{
    public class EventoPorFechaPedidoDto
    {
        public string NombreEvento { get; set; }
        public string Ubicacion { get; set; }
        public string FechaEvento { get; set; }
        public string FechaPedido { get; set; }
        public int CodEvento { get; set; }
    }
}
