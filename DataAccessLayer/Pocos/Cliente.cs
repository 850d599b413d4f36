/*
 * Property-only customer record with a code, name parts and a boolean Estado.
 */
namespace DataAccessLayer.Pocos
{
    public class Cliente
    {
        public string CodCliente { get; set; }
        public string Nombres { get; set; }
        public string Paterno { get; set; }
        public string Materno { get; set; }
        public bool Estado { get; set; }
    }
}
