/*
 * Holds static state for the Facturar form, so every instance of the form shares the same display,
 * product tables, grids and contingency values instead of keeping its own.
 */
using System.Data;
using System.Drawing.Drawing2D;
using System.Management;
using System.Net;
using System.Security.Cryptography;
using System.Windows.Forms;

using FlexCell;
using Microsoft.PointOfService;

using Soltenix.Comun;
using Soltenix.Gestor;
using Soltenix.Poco;
using static System.Net.WebRequestMethods;

namespace Soltenix.App.Formularios
{
    public partial class Facturar : Form
    {

        #region Atributos
        /// <summary>
        /// Copied from MenuPrincipal.display once, when this class is first initialized; a later
        /// reassignment of MenuPrincipal.display is not seen here.
        /// </summary>
        public static LineDisplay display = MenuPrincipal.display;
        public static DataTable DtEmpresaProducto = new DataTable();
        public static string CodigoCAFC = "";
        public static string CodEvento = "";
        public static string CufdContingencia = "";
        public static bool EsFacturaContingencia = false;
        /// <summary>
        /// Being static, these grids are created once and outlive any single form instance.
        /// </summary>
        public static FlexCell.Grid Grilla = new FlexCell.Grid();
        public static FlexCell.Grid gridQR = new FlexCell.Grid();
        public static FlexCell.Grid gridPagoQR = new FlexCell.Grid();
        public static int IdProductoQR = 0;
        public static DataTable DtEmpresaProductoFactura = new DataTable();
        public static int numeroTickets = 0;
        #endregion

    }
}
