/*
 * Repeats every column of AsignacionAtencionMesa with the same names and types, and adds a
 * nullable FechaRegistro. A row of that class can therefore be copied here field by field. The
 * key, table number, comanda, product, amounts, text fields and user link keep their meaning.
 */
using System;

namespace Soltenix.Poco.Entity_Manager
{
    public partial class AsignacionAtencionMesaEliminacion
    {
        public int AsignacionAtencionMesaId { get; set; }
        public short NroMesa { get; set; }
        public int Comanda { get; set; }
        public string CodProducto { get; set; }
        public string Descripcion { get; set; }
        public Nullable<int> Cantidad { get; set; }
        public Nullable<decimal> PrecioUnitario { get; set; }
        public Nullable<decimal> Debe { get; set; }
        public string Presa { get; set; }
        public string Soda { get; set; }
        public string Producto { get; set; }
        public string Extras { get; set; }
        public string NombreCliente { get; set; }
        public string CodUsuario { get; set; }
        /// <summary>
        /// Nullable, so a row may lack a registration time and readers must allow for null.
        /// </summary>
        public Nullable<DateTime> FechaRegistro { get; set; }

        public virtual Personal Personal { get; set; }

    }
}
