namespace Soltenix.Comun.Entidad
{
    /// <summary>Outcome of a generic query: the success flag and the data it returned.</summary>
    public class Resultado
    {
        public bool Correcto { get; set; }
        public object DatoAdicional { get; set; }
    }
}
