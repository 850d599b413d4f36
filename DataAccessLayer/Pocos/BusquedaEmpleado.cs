/*
 * Property-only record for an employee search result: text identity fields, Credito, Descuento and
 * SaldoActual as double, a FechaInicio to FechaCaducidad date range, the CodClienteEmp and
 * CodClienteIns codes and a Contado flag. It has no logic.
 */
using System;

namespace DataAccessLayer.Pocos
{
   
        public class BusquedaEmpleado
        {
            public string Empresa { get; set; }
            public string Ci { get; set; }
            public string Nombres { get; set; }
            public string Apellidos { get; set; }
            public string Nit { get; set; }
            public string RazonSocial { get; set; }
            public double Credito { get; set; }
            public double Descuento { get; set; }
            public DateTime FechaInicio { get; set; }
            public DateTime FechaCaducidad { get; set; }
            public double SaldoActual { get; set; }
            public string CodClienteEmp { get; set; }
            public string CodClienteIns { get; set; }
            public bool Contado { get; set; }
        }
        
}
