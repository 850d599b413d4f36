/*
 * Holds one audit record of a product change: price, active flag and name, each kept as a before
 * and after pair, plus product code, description, user code and registration timestamp.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class LogAuditoriaCambioPrecioProductosDto
    {
        public int Id { get; set; }
        public string CodProducto { get; set; }
        public string Descripcion { get; set; }
        public string CodUsuario { get; set; }
        public decimal PrecioAnterior { get; set; }
        public decimal PrecioNuevo { get; set; }
        public DateTime FechaHoraRegistro { get; set; }
        public bool EstadoAnterior { get; set; }
        public bool EstadoNuevo { get; set; }
        public string NombreAnterior { get; set; }
        public string NombreNuevo { get; set; }
    }
}
