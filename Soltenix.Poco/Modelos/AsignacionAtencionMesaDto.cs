/*
 * Holds one row of a table-service assignment: table number, order number, product code, text
 * fields, client name and user. Cantidad, PrecioUnitario and Debe are nullable, so a row can leave
 * them empty.
 */
namespace Soltenix.Poco.Modelos
{
    public class AsignacionAtencionMesaDto
    {
        public int AsignacionAtencionMesaId { get; set; }
        /// <summary>
        /// Declared short, so a value above 32767 can't be stored.
        /// </summary>
        public short NroMesa { get; set; }
        public int Comanda { get; set; }
        public string CodProducto { get; set; }
        public string Descripcion { get; set; }
        public int? Cantidad { get; set; }
        public decimal? PrecioUnitario { get; set; }
        public decimal? Debe { get; set; }
        public string Presa { get; set; }
        public string Soda { get; set; }
        public string Producto { get; set; }
        public string Extras { get; set; }
        public string NombreCliente { get; set; }
        public string CodUsuario { get; set; }
    }
}
