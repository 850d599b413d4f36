/*
 * Report row with code, article name and unit. The saldo, stock minimum and maximum, and order
 * quantity are held as strings, alongside the ENTREGADO and CONFIRMADO flags.
 */
namespace Soltenix.Poco.Modelos.Inventarios.Reportes
{
    public class PedidoCentralReporteDto
    {
        public string Codigo { get; set; }
        public string Nombre_del_Artículo { get; set; }
        public string Unidad { get; set; }
        /// <summary>
        /// These quantity fields are strings, so sorting or summing them numerically needs parsing
        /// first.
        /// </summary>
        public string Saldo_Actual { get; set; }
        public string Stock_Minimo { get; set; }
        public string Stock_Maximo { get; set; }
        public string Cantidad_de_Pedido { get; set; }
        public bool ENTREGADO { get; set; }
        public bool CONFIRMADO { get; set; }
    }
}
