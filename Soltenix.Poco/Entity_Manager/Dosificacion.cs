/*
 * Holds an int range through Inicio, Actual and the nullable Final, with flags EnUso, Finalizada
 * and RManual, plus references to LeyendaRenta and Sucursales.
 */
using System;

namespace Soltenix.Poco.Entity_Manager
{
    public class Dosificacion
    {
        public string NumAutorizacion { get;set; }
        public bool EnUso { get;set; }
        public int Actual { get;set; }
        public System.DateTime FechaExpiracion { get;set; }
        /// <summary>
        /// Nullable, so Final may be unset; nothing here keeps Actual between Inicio and Final.
        /// </summary>
        public Nullable<int> Final { get;set; }
        public Nullable<bool> Finalizada { get;set; }
        public int Inicio { get;set; }
        public string Llave { get;set; }
        public bool RManual { get;set; }
        public int Numero { get;set; }
        public string Sfc { get;set; }
        public string CodUsuario { get;set; }
        public System.DateTime Fecha { get;set; }
        public string CodSucursal { get;set; }
        public string CodLeyenda { get;set; }

        public virtual LeyendaRenta LeyendaRenta { get;set; }
        public virtual Sucursales Sucursales { get;set; }
    }
}
