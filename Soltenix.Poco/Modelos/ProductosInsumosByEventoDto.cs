/*
 * Event assignment row with CodEvento, Codigo, product and extra insumo text, and branch, handler
 * and route strings, plus a Nota.
 */
namespace Soltenix.Poco.Modelos
{
    public class ProductosInsumosByEventoDto
    {
        public string Codigo { get; set; }
        public int CodEvento { get; set; }
        public string NombreEvento { get; set; }
        /// <summary>
        /// FechaEvento, HoraSalida and HoraLlegada are strings, and Cantidad is a non-nullable int,
        /// so an unset quantity reads 0 while Enviado reads false.
        /// </summary>
        public string FechaEvento { get; set; }      
        public int Cantidad { get; set; }
        public string Producto { get; set; }
        public string InsumoAdicional { get; set; }     
        public string HoraSalida { get; set; }
        public string HoraLlegada { get; set; }              
        public string NombreSucursal { get; set; }
        public string Encargado { get; set; }
        public string Ruta { get; set; }     
        public bool Enviado { get; set; }
        public string Nota { get; set; }
    }
}
