/*
 * Row of mostly string and nullable fields that carries a CodCliente and points to one
 * ClientesCuentasPorCobrar. It owns the HistorialAtencionDelivery, DireccionesDelivery and
 * DireccionesDeliveryEliminada collections, and the constructor creates each of them empty.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.ModelConfiguration;

namespace Soltenix.Poco.Entity_Manager
{
    public class ClientesDelivery
    {
        public ClientesDelivery()
        {
            this.HistorialAtencionDelivery = new HashSet<HistorialAtencionDelivery>();
            this.DireccionesDelivery = new HashSet<DireccionesDelivery>();
            // Default HashSet equality applies, so adding an instance that is already in a set
            // leaves the set unchanged.
            this.DireccionesDeliveryEliminada = new HashSet<DireccionesDeliveryEliminada>();
        }

        public string CodDelivery { get; set; }
        public string CodCliente { get; set; }
        public string Nombre { get; set; }
        public string Paterno { get; set; }
        public string Materno { get; set; }
        public string Ci { get; set; }
        public string Email { get; set; }
        public string Celular { get; set; }
        public string RazonSocial { get; set; }
        public string Nit { get; set; }
        public string CodSap { get; set; }
        public Nullable<System.DateTime> Fecha { get; set; }
        /// <summary>
        /// FechaNacimiento and Edad are stored separately; nothing here derives one from the other.
        /// </summary>
        public Nullable<System.DateTime> FechaNacimiento { get; set; }
        public string Empresa { get; set; }
        public string TelefonoEmpresa { get; set; }
        public string Interno { get; set; }
        public string Ocupacion { get; set; }
        public Nullable<int> Edad { get; set; }
        public Nullable<bool> Sexo { get; set; }
        /// <summary>
        /// Clientes is a plain string and is separate from the ClientesCuentasPorCobrar navigation
        /// below.
        /// </summary>
        public string Clientes { get; set; }
        public string NroTarjeta { get; set; }
        public string ClaveTarjeta { get; set; }
        public string CodSucursal { get; set; }
        /// <summary>
        /// Virtual for Entity Framework lazy loading. Nothing in this class keeps it consistent
        /// with CodCliente.
        /// </summary>
        public virtual ClientesCuentasPorCobrar ClientesCuentasPorCobrar { get; set; }
        public virtual ICollection<HistorialAtencionDelivery> HistorialAtencionDelivery { get; set; }
        public virtual ICollection<DireccionesDelivery> DireccionesDelivery { get; set; }
        public virtual ICollection<DireccionesDeliveryEliminada> DireccionesDeliveryEliminada { get; set; }
    }
}
