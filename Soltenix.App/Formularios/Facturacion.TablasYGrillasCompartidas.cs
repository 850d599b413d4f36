namespace Soltenix.App.Formularios {
    using System.Data;
    using System.Windows.Forms;
    using FlexCell;

    /// <summary>
    /// Formulario de facturación.
    /// </summary>
    public partial class Facturacion : Form {
        /// <summary>
        /// Datatable que guarda las dosificaciones.
        /// </summary>
        public static DataTable DtDosificaciones = null;
        /// <summary>
        /// Datatable que guarda los cajeros.
        /// </summary>
        public static DataTable DtCajero = null;
        /// <summary>
        /// Grid de pagos por QR.
        /// </summary>
        public static Grid gridPagoQR = new Grid();
        /// <summary>
        /// Grid del cobro de una venta por código QR.
        /// </summary>
        public static Grid gridQR = new Grid();
    }
}
