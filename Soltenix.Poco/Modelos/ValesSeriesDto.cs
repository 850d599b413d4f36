/*
 * Holds a series reference with a non-nullable Fecha and an Activo flag, with no logic.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.ComponentModel.DataAnnotations;

namespace Soltenix.Poco.Modelos
{
    public class ValesSeriesDto
    {
        public string CodReferencia { get; set; }
        public DateTime Fecha { get; set; }
        public bool Activo { get; set; }
    }
}
