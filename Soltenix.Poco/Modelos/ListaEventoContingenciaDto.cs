namespace Soltenix.Poco.Modelos
{
    /// <summary>
    /// A contingency event as listed by spSfe_EventoContingenciasConsultas: the event's own columns.
    /// </summary>
    public class ListaEventoContingenciaDto : EventoContingenciaDto
    {
    }
}
