/*
 * Holds CodCliente, Nit and Nombres as strings, plus an Activo flag that reads false until set.
 */
namespace Soltenix.Poco.Modelos
{
    public class BusquedaEntidadClienteConvenioDto
    {

        public string CodCliente { get; set; }

        public string Nit { get; set; }
        
        public bool Activo { get; set; }

        public string Nombres { get; set; }

    }
}
