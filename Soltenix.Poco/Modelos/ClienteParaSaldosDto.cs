/*
 * Holds CodUsuario and Nombre with nullable decimal Credito, Consumo and Saldo, so any amount can
 * be absent instead of zero.
 */
namespace Soltenix.Poco.Modelos
{
    public class ClienteParaSaldosDto
    {
        public string CodUsuario { get; set; }
        public string Nombre { get; set; }
        public decimal? Credito { get; set; }
        public decimal? Consumo { get; set; }
        public decimal? Saldo { get; set; }
    }
}
