/*
 * Institutional client record whose [Required] attributes and Validate method feed DataAnnotations
 * validation. Validate reruns the attribute checks for five properties into one list. A string
 * field fails when it is null, empty or whitespace, while the double and DateTime fields always
 * pass because value types are never null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DataAccessLayer.Pocos
{
    public class ClienteInstitucional : IValidatableObject
    {
        [Required]
        public string CodEmpleadoInst { get; set; }
        [Required]
        public string CodClienteEmpresa { get; set; }
        [Required]
        public string Nombres { get; set; }
        public string Apellidos { get; set; }
        [Required]
        public string Ci { get; set; }
        public string NitEmpleado { get; set; }
        public string RazonSocial { get; set; }
        [Required]
        public double Credito { get; set; }
        public double Saldo { get; set; }
        public double Descuento { get; set; }
        [Required]
        public DateTime FechaCreacion { get; set; }
        [Required]
        public DateTime FechaInicio { get; set; }
        [Required]
        public DateTime FechaCaducidad { get; set; }
        public bool Activo { get; set; }
        public bool Contado { get; set; }

        #region "Validaciones Adicionales"
        /// <summary>
        /// Each call builds its own context naming one member, so TryValidateProperty applies that
        /// property's attributes. For example, Nombres set to two spaces adds one ValidationResult,
        /// while Credito set to 0 adds none. The Required rule on CodEmpleadoInst,
        /// CodClienteEmpresa and FechaInicio is not rechecked here.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {

            var validaciones = new List<ValidationResult>();
            Validator.TryValidateProperty(Nombres, new ValidationContext(this, null, null) { MemberName = "Nombres" }, validaciones);
            Validator.TryValidateProperty(this.Ci, new ValidationContext(this, null, null) { MemberName = "Ci" }, validaciones);
            Validator.TryValidateProperty(this.Credito, new ValidationContext(this, null, null) { MemberName = "Credito" }, validaciones);
            Validator.TryValidateProperty(this.FechaCreacion, new ValidationContext(this, null, null) { MemberName = "FechaCreacion" }, validaciones);
            Validator.TryValidateProperty(this.FechaCaducidad, new ValidationContext(this, null, null) { MemberName = "FechaCaducidad" }, validaciones);

            return validaciones;
        }
        #endregion
    }
}
