/*
 * Plain row types for cashier and sales reports: voided-invoice swaps, cashier differences,
 * declared cash, manual invoices, QR payments, adjusted cash closings, financial totals, central
 * invoices, hourly flash sales and sales by type. None computes anything except the
 * adjusted-closing row, which exposes its adjustment date as a database-ready object. Most types
 * use upper-case underscore property names, while others use Pascal case.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class CajeroDto
    {
        public string CodUsuarioCajero { get; set; }
        public string Nombre { get; set; }
        public int NroHabilitacionCajero { get; set; }
        /// <summary>
        /// A boolean here, whereas the report rows below store TURNO as a string.
        /// </summary>
        public bool Turno { get; set; }
    }

    public class RepAnulacionAnteriorDto
    {
        public DateTime FECHA { get; set; }
        public string NOMBRES { get; set; }
        public string SUCURSAL { get; set; }
        /// <summary>
        /// Previous and subsequent invoices are kept as parallel sets of fields: invoice,
        /// authorization number, NIT and name, each with an _ANT and a _POST form.
        /// </summary>
        public string FACT_ANT { get; set; }
        public string NUM_AUT_ANT { get; set; }
        public string NIT_ANT { get; set; }
        public string NOMBRE_ANT { get; set; }
        public string FACT_POST { get; set; }
        public string NUM_AUT_POST { get; set; }
        public string NIT_POST { get; set; }
        public string NOMBRE_POST { get; set; }
    }

    public class RepDiferenciaCajeroDto
    {
        public string NOMBRE_SUCURSAL { get; set; }
        public string USUARIO { get; set; }
        /// <summary>
        /// A_FAVOR, EN_CONTRA and IMPORTE are three independent amounts. The type does not derive
        /// one from the others.
        /// </summary>
        public decimal A_FAVOR { get; set; }
        public decimal EN_CONTRA { get; set; }
        public decimal IMPORTE { get; set; }
        public DateTime FECHA_HORA { get; set; }
        public DateTime FECHA_HORA2 { get; set; }
        public DateTime FECHA { get; set; }
        public string TERMINAL { get; set; }
        public string JEFETURNO { get; set; }
        public string TURNO { get; set; }
    }

    public class RepDeclaradoDto
    {
        public string NOMBRE_SUCURSAL { get; set; }
        /// <summary>
        /// FECHA is a string here, unlike the DateTime FECHA_HORA fields, so its format is whatever
        /// the source supplied.
        /// </summary>
        public string FECHA { get; set; }
        /// <summary>
        /// There are two declared pairs, BS/US and BS1/US1, plus stored totals. TOTAL_BS and
        /// TOTAL_US are set values, not sums computed here.
        /// </summary>
        public decimal DECLARADO_BS { get; set; }
        public decimal DECLARADO_US { get; set; }
        public decimal DECLARADO_BS1 { get; set; }
        public decimal DECLARADO_US1 { get; set; }
        public decimal TOTAL_BS { get; set; }
        public decimal TOTAL_US { get; set; }
        public string TURNO { get; set; }
        public DateTime FECHA_HORA { get; set; }
        public DateTime FECHA_HORA2 { get; set; }
    }

    public class RepFacManualDto
    {
        public DateTime Fecha { get; set; }
        public int Factura { get; set; }
        public string NumAutorizacion { get; set; }
        public string Nit { get; set; }
        public string Nombre { get; set; }
        public decimal Cobrado { get; set; }
    }

    public class RepPagoQrDto
    {
        public string SUCURSAL { get; set; }
        public DateTime FECHA { get; set; }
        public string NUM_TRANSACCION { get; set; }
        public int IDFACTUR { get; set; }
        public string NOMBRE { get; set; }
        public decimal COBRADO { get; set; }
        public string ESTADO { get; set; }
        public string COD_SUCURSAL { get; set; }
    }

    public class RepPagoQrDetalleDto
    {
        public DateTime FECHA { get; set; }
        public string NOMBRE { get; set; }
        public string ARTICULO { get; set; }
        public int CANTIDAD { get; set; }
        public decimal COBRADO { get; set; }
    }

    public class RepCierreCajaAjustadoDto
    {
        public string CodSucursal { get; set; }
        public string NombreSucursal { get; set; }
        public int IdFactur { get; set; }
        public DateTime Fecha { get; set; }
        public DateTime FechaHoraRegistro { get; set; }
        public decimal Efectivo { get; set; }
        public decimal Tarjeta { get; set; }
        public decimal CuentasXCobrar { get; set; }
        public decimal Vales { get; set; }
        public decimal Cobrado { get; set; }
        public string CodUsuario { get; set; }
        public string NombreCajero { get; set; }
        public int NroHabilitacionCajero { get; set; }
        public int TipoTranId { get; set; }
        public string NombreTipoTransaccion { get; set; }
        public string TipoRegistro { get; set; }
        public string Estado { get; set; }
        public string EstadoAnterior { get; set; }
        public string EstadoNuevo { get; set; }
        public string Accion { get; set; }

        /// <summary>
        /// Internal, so only code in this assembly can set the adjustment date. Outside code reads
        /// it through FechaAjuste.
        /// </summary>
        internal DateTime? FechaAjusteDb { get; set; }
        /// <summary>
        /// The cast to object is needed because DateTime? and DBNull share no type for ??. A null
        /// date yields DBNull.Value, and a set date yields a boxed DateTime, the form expected
        /// where database nulls must be DBNull.
        /// </summary>
        public object FechaAjuste { get { return (object)FechaAjusteDb ?? DBNull.Value; } }
        public string UsuarioAjuste { get; set; }
    }

    public class RepFinancieroDto
    {
        /// <summary>
        /// A lower-case int sitting beside the sales totals. It is not computed from them.
        /// </summary>
        public int resultado { get; set; }
        public decimal VENTAS_TARJETA { get; set; }
        public int NUMFACTURAS { get; set; }
        public decimal VENTAS_TARJETAQR { get; set; }
        public decimal VENTAS_CUENTAS_X_COBRAR { get; set; }
        public decimal DESCUENTO { get; set; }
        public decimal VENTAS_VALES { get; set; }
        public decimal TOTAL_VENTAS_CAJERO { get; set; }
        public decimal COBRADO_BS { get; set; }

    }

    public class RepVentaQR
    {
        public string SUCURSAL { get; set; }
        public DateTime FECHA { get; set; }
        public string NRO_TRANSACCION_BANCARIA { get; set; }
        public string ARTICULO { get; set; }
        /// <summary>
        /// CANTIDAD is decimal here, whereas RepPagoQrDetalleDto stores it as int. Code copying
        /// between the two must convert it.
        /// </summary>
        public decimal CANTIDAD { get; set; }
        public decimal IMPORTE { get; set; }
        public string NRO_CUENTA_ORIGEN { get; set; }
        public string NRO_CUENTA_DESTINO { get; set; }
        public string CI_CLIENTE { get; set; }
        public string COD_PRODUCTO { get; set; }
        public decimal PRECIO { get; set; }
    }

    public class RepFacturaCentralDto
    {
        public int NUM_FACTURA { get; set; }
        public int PEDIDO { get; set; }
        public string USUARIO { get; set; }
        public string TERMINAL { get; set; }
        public string ORDEN { get; set; }
        public DateTime FECHA { get; set; }
        public string CLIENTE { get; set; }
        public string NIT { get; set; }
        public decimal COBRADO { get; set; }
        public string NOMBRE_SUCURSAL { get; set; }
    }

    public class RepFlashHourlyDto
    {
        public decimal VENTAS { get; set; }
        public int CANTIDAD { get; set; }
        public decimal PROMEDIO { get; set; }
        public DateTime FECHA { get; set; }
        public string ARTICULO { get; set; }
    }

    public class RepVentaTipoTurnoDto
    {
        public int NUMFACTURAS { get; set; }
        public decimal VENTAS { get; set; }
        public string TIPO { get; set; }
    }
}
