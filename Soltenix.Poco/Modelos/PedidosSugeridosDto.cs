/*
 * Five decimal members only, named with underscores; all default to 0 when unset.
 */
namespace Soltenix.Poco.Modelos
{
    public class PedidosSugeridosDto
    {
        public decimal cantidad_ajustada { get; set; }
        public decimal consumo_semana_ant { get; set; }
        public decimal consumo_mes_ant { get; set; }
        public decimal consumo_trimestre_ant { get; set; }
        public decimal Consumo_Gestion1 { get; set; }
    }
}
