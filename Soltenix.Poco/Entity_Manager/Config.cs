/*
 * Three string properties with no parsing or checks; Valor is kept as text whatever Tipo holds.
 */
namespace Soltenix.Poco.Entity_Manager
{
    public class Config
    {
        public string Variable { get;set; }
        public string Tipo { get;set; }
        public string Valor { get;set; }
    }
}
