/*
 * Carries a staff member's personal data, balance and credit, with a derived full name. Two small
 * row types list branches with a per-branch active flag. PersonalSucursalEstadoDto and
 * UsuarioHabilitadoEnSucursalesDto have the same shape but differ in the name of their branch-name
 * property.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class PersonalDto
    {
        public string CodUsuario { get; set; }
        public string Nombre { get; set; }
        public string Paterno { get; set; }
        public string Materno { get; set; }
        public string Direccion { get; set; }
        public string Ci { get; set; }
        public string CiExp { get; set; }
        public string Telefono { get; set; }
        public DateTime FechaCrea { get; set; }
        public DateTime? FechaModif { get; set; }
        public bool Activo { get; set; }
        public string CodSap { get; set; }
        public string Sexo { get; set; }
        public string CodGrupoPersonal { get; set; }
        public decimal Saldo { get; set; }
        public decimal Credito { get; set; }

        public string NombreCompleto
        {
            // Each part is trimmed and joined with single spaces, so Nombre "Ana ", Paterno "
            // Rojas", Materno "" gives "Ana Rojas " with a trailing space. All three parts must be
            // non-null, or Trim throws NullReferenceException.
            get { return Nombre.Trim() + " " + Paterno.Trim() + " " + Materno.Trim(); }
        }
    }
    

    public class PersonalSucursalEstadoDto
    {
        public string CodSucursal { get; set; }
        public string Sucursal { get; set; }
        public bool Activo { get; set; }
    }

    public class UsuarioHabilitadoEnSucursalesDto
    {
        public string CodSucursal { get; set; }
        public string NombreSucursal { get; set; }
        public bool Activo { get; set; }
    }
}
