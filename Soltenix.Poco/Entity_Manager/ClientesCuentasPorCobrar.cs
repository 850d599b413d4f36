/*
 * Row carrying a CodCliente string that points to one TipoCliente and owns five collections:
 * ClientesDelivery, ClientesEventual and three Vales sets, all created empty in the constructor.
 * ClientesDelivery and ClientesEventual each carry a CodCliente and a navigation back to this
 * class, so this class is the one side of those relations.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.ModelConfiguration;

namespace Soltenix.Poco.Entity_Manager
{
    public class ClientesCuentasPorCobrar
    {
        public ClientesCuentasPorCobrar()
        {
            this.ClientesDelivery = new HashSet<ClientesDelivery>();
            this.ClientesEventual = new HashSet<ClientesEventual>();
            this.ValesLiberados = new HashSet<ValesLiberados>();
            this.ValesLiberadosVigentes = new HashSet<ValesLiberadosVigentes>();
            // Creating all five sets here lets code add to them on a new instance without null
            // checks. A setter can still replace one of them with null.
            this.ValesProductos = new HashSet<ValesProductos>();
        }

        public string CodCliente { get; set; }
        public string Nombres { get; set; }
        public string Paterno { get; set; }
        public string Materno { get; set; }
        public string Ci { get; set; }
        public Nullable<decimal> Credito { get; set; }
        /// <summary>
        /// Credito and Saldo are both nullable, and nothing here checks one against the other.
        /// </summary>
        public Nullable<decimal> Saldo { get; set; }
        public string Direccion { get; set; }
        public string Email { get; set; }
        public string Telefono { get; set; }
        public string Celular { get; set; }
        public string CodTipoCliente { get; set; }
        public string RazonSocial { get; set; }
        public string Nit { get; set; }
        public bool Estado { get; set; }
        /// <summary>
        /// This is a non-nullable DateTime, so an unset value is default(DateTime) rather than
        /// null.
        /// </summary>
        public System.DateTime FechaCreacion { get; set; }
        public string Tarjeta { get; set; }
        public System.DateTime FechaInicio { get; set; }
        public string CodSap { get; set; }
        public Nullable<bool> ClienteCorporativo { get; set; }
        public virtual TipoCliente TipoCliente { get; set; }
        public virtual ICollection<ClientesDelivery> ClientesDelivery { get; set; }
        public virtual ICollection<ClientesEventual> ClientesEventual { get; set; }
        public virtual ICollection<ValesLiberados> ValesLiberados { get; set; }
        public virtual ICollection<ValesLiberadosVigentes> ValesLiberadosVigentes { get; set; }
        public virtual ICollection<ValesProductos> ValesProductos { get; set; }
    }
}
