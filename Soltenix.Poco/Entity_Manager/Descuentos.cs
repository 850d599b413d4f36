/*
 * Holds an int Porcentaje and a bool Tipo, with a set of DescuentosSucursales rows created empty
 * in the constructor.
 */
using System.Collections.Generic;

namespace Soltenix.Poco.Entity_Manager
{
    public class Descuentos
    {
        public Descuentos()
        {
            this.DescuentosSucursales = new HashSet<DescuentosSucursales>();
        }

        public string CodDescuento { get;set; }
        public string Descripcion { get;set; }
        /// <summary>
        /// An int, so fractional values cannot be stored.
        /// </summary>
        public int Porcentaje { get;set; }
        public bool Tipo { get;set; }

        public virtual ICollection<DescuentosSucursales> DescuentosSucursales { get;set; }
    }
}
