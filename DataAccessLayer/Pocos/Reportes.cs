/*
 * Property-only row types for reports, sharing company or client codes, employee codes, Ci and
 * name fields. They hold no logic and do no conversion.
 */
using System;

namespace DataAccessLayer.Pocos
{

    /// <summary>
    /// Identity row for one employee of a company, with the AgenciaVenta field added.
    /// </summary>
    public class ReporteClienteEmpresa
    {
        public string CodigoEmpresa { get; set; }
        public string CodigoEmpleado { get; set; }
        public string Ci { get; set; }
        public string Nombres { get; set; }
        public string Apellidos { get; set; }
        public string AgenciaVenta { get; set; }

        public class FacturaResumen
        {
        }

        public class FacturaDetalle
        {
        }
    }

    /// <summary>
    /// Aggregate row per employee: MontoTotalFacturado and SaldoCredito as double, and
    /// NumeroFacturasEmitidas as an int count.
    /// </summary>
    public class ReporteClienteVentas
    {
        public string CodigoEmpresa { get; set; }
        public string CodigoEmpleado { get; set; }
        public string Ci { get; set; }
        public string Nombres { get; set; }
        public string Apellidos { get; set; }
        public double MontoTotalFacturado { get; set; }
        public int NumeroFacturasEmitidas { get; set; }
        public double SaldoCredito { get; set; }
    }

    /// <summary>
    /// One line per invoice item, with Cantidad as int and Descuento, Cobrado and Saldo as double;
    /// Contado is a bool, while Anulado is kept as a string.
    /// </summary>
    public class ReporteDetalleFacturas
    {
        public string CodigoCliente { get; set; }
        public string CodigoEmpleado { get; set; }
        public DateTime Fecha { get; set; }
        public string Factura { get; set; }
        public string CI { get; set; }
        public string Nombres { get; set; }
        public string Apellidos { get; set; }
        public string Articulo { get; set; }
        public Int32 Cantidad { get; set; }
        public double Descuento { get; set; }
        public double Cobrado { get; set; }
        public string CodigoControl { get; set; }
        public string NombreSucursal { get; set; }
        public double Saldo { get; set; }
        public bool Contado { get; set; }
        public string Anulado { get; set; }
        public string NumAutorizacion { get; set; }
    }

    /// <summary>
    /// One row per invoice, holding the number, control code, Cobrado and SaldoCredito, without the
    /// Articulo, Cantidad, NombreSucursal and NumAutorizacion fields of ReporteDetalleFacturas.
    /// </summary>
    public class ReporteResumenFacturas
    {
        public string CodigoEmpresa { get; set; }
        public string CodigoEmpleado { get; set; }
        public DateTime Fecha { get; set; }
        public string NumeroFactura { get; set; }
        public string CodigoControl { get; set; }
        public string Ci { get; set; }
        public string Nombres { get; set; }
        public string Apellidos { get; set; }
        public double Cobrado { get; set; }
        public double SaldoCredito { get; set; }
        public bool Contado { get; set; }
        public string Anulado { get; set; }

    }

}
