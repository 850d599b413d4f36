/*
 * Describes a server by byte IdServidor with IP, name and the Central and Activo flags, and owns
 * the UsuarioServidores rows that refer to it.
 */
using System;
using System.Collections.Generic;

namespace Soltenix.Poco.Entity_Manager
{
    public partial class Servidores
    {
        public Servidores()
        {
            this.UsuarioServidores = new HashSet<UsuarioServidores>();
        }

        public byte IdServidor { get; set; }
        /// <summary>
        /// IdRegion is nullable, so a server can exist with no Regiones record.
        /// </summary>
        public Nullable<byte> IdRegion { get; set; }
        public string IpServidor { get; set; }
        public string NombreServidor { get; set; }
        public bool Central { get; set; }
        public bool Activo { get; set; }

        public virtual Regiones Regiones { get; set; }
        public virtual ICollection<UsuarioServidores> UsuarioServidores { get; set; }
    }
}
