/*
 * Flat discount report row with uppercase property names for SUCURSAL, CAJERO, client NOMBRE and
 * NIT, FACTURA, the ANOTADO and COBRADO decimals, DESCRIPCION, CANTIDAD and ARTICULO.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Soltenix.Poco.Modelos
{
    public  class ReporteDescuentosDto
    {
        public   string SUCURSAL { get; set; }
        public   string CAJERO { get; set; }
        public   string NOMBRE { get; set; }
        public   string NIT { get; set; }
        public   DateTime FECHA_HORA_REGISTRO { get; set; }
        public  int FACTURA { get; set; }
        public  decimal ANOTADO { get; set; }
        public string DESCRIPCION { get; set; }
        public decimal COBRADO { get; set; }
        /// <summary>
        /// Each row carries its own FECHA_DESDE and FECHA_HASTA next to FECHA_HORA_REGISTRO, all
        /// non-nullable DateTime values.
        /// </summary>
        public DateTime FECHA_DESDE { get; set; }
        public DateTime FECHA_HASTA { get; set; }
        public decimal CANTIDAD { get; set; }
        public string ARTICULO { get; set; }
    }    
}
