/*
 * Reads an encrypted QR payment string typed into a masked text box, decrypts it into
 * pipe-separated fields, and checks its branch and date against the configured branch and the
 * server date before showing it in a one-row grid. On accept it checks the company and date again,
 * pings the central server, and loads the company-product promotion from it. It then rejects
 * finished promotions and transaction numbers that are already registered, writes a temporary
 * transaction record, and passes the grid, quantity, product code and promotion table to the
 * billing form through Facturacion.frmFacturacion. The shared state is datosQR, filled by
 * txtQR_Leave and read by the accept path, together with grid row 1, which carries the same values
 * for the record builders.
 */
using static Soltenix.Comun.Utils.Encriptar_Aes_256;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.VisualBasic.Devices;
using System.Management;
using Soltenix.Comun;

namespace Soltenix.App.Formularios
{
    public partial class FrmDatosQR : Form
    {
        ConfiguracionManager _ConfiguracionManager;
        StockProductoManager _StockProductoManager;
        PagosQRManager _PagosQRManager;
        /// <summary>
        /// Branch code read from configuration on load; compared as a 16-bit integer with field 6
        /// of the decrypted QR.
        /// </summary>
        private String WC_SUC;
        DataTable dtEmpresas;
        DataTable dtEmpresaProducto;
        /// <summary>
        /// Used in order by desencriptarQR: the AES stage first, then Cesar on its output.
        /// </summary>
        AES Aes256 = new AES();
        Cesar Cesar = new Cesar(3);
        /// <summary>
        /// Fields of the last decrypted QR after splitting on '|'; null until a QR is read. It is
        /// assigned before the branch and date checks, so it keeps the fields even when those
        /// checks fail.
        /// </summary>
        String[] datosQR;
        /// <summary>
        /// Stored in the temporary transaction record as NroHabilitacionCajero; it stays 0 unless
        /// set from outside before accepting.
        /// </summary>
        public int nroHabiliatcionCajero = 0;

        public FrmDatosQR()
        {
            InitializeComponent();
            _ConfiguracionManager = new ConfiguracionManager();
            _StockProductoManager = new StockProductoManager();
            _PagosQRManager = new PagosQRManager();
        }
        #region Evento
        /// <summary>
        /// Order matters here: WC_SUC and the server date must be set before any QR is checked, and
        /// the grid headers must exist before llenadatosGrid writes row 1. The handler is called at
        /// the end to put the caret in txtQR.
        /// </summary>
        private void FrmDatosQR_Load(object sender, EventArgs e)
        {
            WC_SUC = _ConfiguracionManager.ObtieneValorConfig("WC_SUC");
            dtmFecha.Value = _ConfiguracionManager.FechaServidor();
            ArmaCabeceraGrid();
            cargaEmpresas();
            cmbEmpresas_SelectedIndexChanged(sender, e);



        }
        /// <summary>
        /// Runs on every close, including the one at the end of btnAceptar_Click, so CodigoQR is
        /// false once the form is gone.
        /// </summary>
        private void FrmDatosQR_FormClosing(object sender, FormClosingEventArgs e)
        {
            Facturacion.frmFacturacion.Enabled = true;
            Facturacion.frmFacturacion.CodigoQR = false;
        }
        /// <summary>
        /// Fires when focus leaves the box, including the Tab sent by txtQR_KeyPress on Enter.
        /// Decryption, splitting and every conversion sit in one try, so too few fields, a
        /// non-numeric branch, an unparsable date or a product code with no match all end in the
        /// format message.
        /// </summary>
        private void txtQR_Leave(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(txtQR.Text))
            {



                try
                {
                    string datos = desencriptarQR(txtQR.Text.Trim());
                    datosQR = datos.Split('|');

                    // WC_SUC "5" and field "05" both convert to 5, so leading zeros do not matter.
                    // Dates compare as short-date strings, so only the day counts, not the time.
                    if (Convert.ToInt16(WC_SUC) == Convert.ToInt16(datosQR[6])
                        && dtmFecha.Value.ToShortDateString() == Convert.ToDateTime(datosQR[5]).ToShortDateString())
                    {
                        llenadatosGrid(datosQR);

                        btnAceptar.Focus();
                        btnAceptar.Select();
                    }
                    else
                    {
                        // When both checks fail, the date message wins over the branch message;
                        // the form closes in either case.
                        if (dtmFecha.Value.ToShortDateString() != Convert.ToDateTime(datosQR[5]).ToShortDateString())
                        {
                            MessageBox.Show("La fecha de transaccion ya vencio, por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        }
                        else
                        {
                            MessageBox.Show("El codigo QR no corresponde a la Sucursal, por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        }
                        this.Close();
                    }




                }
                catch (Exception)
                {
                    // After a format error the form stays open and focus moves to Cancelar.
                    MessageBox.Show("EL formato de Codigo QR no es correcto, por favor revise.");
                    btnCancelar.Focus();
                    btnCancelar.Select();
                }


            }
            // The masked box is emptied on every exit, valid or not, so each new read starts
            // blank.
            txtQR.Text = string.Empty;
        }
        private void txtQR_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter (char 13) is swallowed and replaced by a Tab, which moves focus and triggers
            // txtQR_Leave, so input ending in Enter is validated at once.
            if (e.KeyChar == 13)
            {
                e.Handled = true;
                SendKeys.Send("{TAB}");
            }
        }
        /// <summary>
        /// Choosing a company only returns focus to the QR box; the company match is checked later
        /// in validarVigenciaQR.
        /// </summary>
        private void cmbEmpresas_SelectedIndexChanged(object sender, EventArgs e)
        {
            txtQR.Focus();
            txtQR.SelectAll();
        }
        private void btnAceptar_Click(object sender, EventArgs e)
        {

            // Disabled at once so a second click cannot start another registration while the
            // server checks run.
            btnAceptar.Enabled = false;
            if (validarVigenciaQR() == true)
            {
                // Product and branch codes come from hidden grid columns 10 and 11; the company is
                // the selected Nit.
                string tipoDocumento = cmbEmpresas.SelectedValue.ToString();
                string codProducto = grdDatos.Cell(1, 10).Text;
                string codSucursal = grdDatos.Cell(1, 11).Text;
                DateTime fechatransaccion = Convert.ToDateTime(grdDatos.Cell(1, 4).Text);

                // The central server must answer a ping before any central data is queried.
                if (VerificaServidorCentral())
                {

                    dtEmpresaProducto = _PagosQRManager.ObtenerDatosEmpresaProducto(tipoDocumento, codProducto, codSucursal, fechatransaccion, true);

                    if (dtEmpresaProducto.Rows.Count > 0)
                    {

                        // A SALDO of 0 with FechaInicio and FechaFinal on the same day means the
                        // promotion ran out of stock.
                        if (Convert.ToDecimal(dtEmpresaProducto.Rows[0]["SALDO"]) == 0
                            && Convert.ToDateTime(dtEmpresaProducto.Rows[0]["FechaInicio"]).ToShortDateString() == Convert.ToDateTime(dtEmpresaProducto.Rows[0]["FechaFinal"]).ToShortDateString())
                        {
                            MessageBox.Show("La promocion finalizo por no existir saldo del producto.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            btnAceptar.Enabled = true;
                            return;
                        }
                        else
                        {
                            DateTime fechaServidor = _ConfiguracionManager.FechaServidor().Date;
                            // FechaFinal is cut to its date by the short-date round trip and
                            // compared with the server date. An expired end date is rejected only
                            // when start and end differ, so a same-day promotion that still has
                            // saldo passes.
                            if (Convert.ToDateTime(Convert.ToDateTime(dtEmpresaProducto.Rows[0]["FechaFinal"]).ToShortDateString()) < fechaServidor
                                && Convert.ToDateTime(dtEmpresaProducto.Rows[0]["FechaInicio"]).ToShortDateString() != Convert.ToDateTime(dtEmpresaProducto.Rows[0]["FechaFinal"]).ToShortDateString())
                            {
                                MessageBox.Show("La fecha de vigencia de la promocion termino, no se puede realizar la transaccion.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                btnAceptar.Enabled = true;
                                return;
                            }
                        }

                        // The QR transaction number together with the promotion ID must not
                        // already appear in the billing report.
                        if (ValidarNroTransaccion(int.Parse(datosQR[2]), Convert.ToInt32(dtEmpresaProducto.Rows[0]["ID"])))
                        {
                            // The temporary record is saved first, then the billing row is added,
                            // then the billing form receives the quantity, product and data.
                            GrabaTablaProductoQrTransaccionesTemp();
                            llenaDatosEmpresaproductoFactura();
                            Facturacion.frmFacturacion.CodigoQR = true;
                            Facturacion.frmFacturacion.cantidadQR = Convert.ToInt16(grdDatos.Cell(1, 6).Text);
                            Facturacion.frmFacturacion.ArmaGrillaVenta(grdDatos.Cell(1, 10).Text);
                            // The billing form gets this same grid instance.
                            Facturacion.gridQR = grdDatos;
                            Facturacion.gridQR.Rows = grdDatos.Rows;
                            Facturacion.gridQR.Cols = grdDatos.Cols;
                            Facturacion.frmFacturacion.DtEmpresaproducto = dtEmpresaProducto;
                            Facturacion.frmFacturacion.Refresh();
                            this.Close();
                            return;

                        }
                        // Reached when the transaction number is already registered; the form
                        // stays open for another read.
                        btnAceptar.Enabled = true;
                    }
                    else
                    {
                        btnAceptar.Enabled = true;
                        MessageBox.Show("No existe datos configurados en Central, por favor comuniquese con el deparatmento TI de la empresa", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                else
                {
                    MessageBox.Show("No se puede realizar la transaccion por no haber conexion con el servidor central, por favor comuniquese con el deparatmento TI de la empresa", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                }

            }
        }

        private void btnCancelar_Click(object sender, EventArgs e)
        {
            // Clears the QR flag and product id; FormClosing then re-enables the billing form.
            Facturacion.frmFacturacion.CodigoQR = false;
            Facturacion.frmFacturacion.IdProductoQR = 0;
            this.Close();
        }
        #endregion
        #region Metodos
        private void ArmaCabeceraGrid()
        {
            // Redraw is paused while the header row 0 and columns 1–11 are configured, then
            // restored.
            this.grdDatos.AutoRedraw = false;
            this.grdDatos.Cell(0, 1).Text = "Nro. Transacción";
            this.grdDatos.Cell(0, 2).Text = "Cuenta Origien";
            this.grdDatos.Cell(0, 3).Text = "Cuenta Destino";
            this.grdDatos.Cell(0, 4).Text = "Fecha Transac.";
            this.grdDatos.Cell(0, 5).Text = "Producto";
            this.grdDatos.Cell(0, 6).Text = "Cantidad";
            this.grdDatos.Cell(0, 7).Text = "Importe";
            this.grdDatos.Cell(0, 8).Text = "Tarjeta";
            this.grdDatos.Cell(0, 9).Text = "CI Cliente";
            this.grdDatos.Cell(0, 10).Text = "Cod. Producto";
            this.grdDatos.Cell(0, 11).Text = "Cod. Sucursal";
            this.grdDatos.Column(1).Width = 100;
            this.grdDatos.Column(2).Width = 90;
            this.grdDatos.Column(3).Width = 90;
            this.grdDatos.Column(4).Width = 100;
            this.grdDatos.Column(5).Width = 290;
            this.grdDatos.Column(6).Width = 70;
            this.grdDatos.Column(7).Width = 70;
            this.grdDatos.Column(8).Width = 120;
            this.grdDatos.Column(9).Width = 100;
            this.grdDatos.Column(10).Width = 50;
            this.grdDatos.Column(11).Width = 90;
            this.grdDatos.Column(1).Alignment = FlexCell.AlignmentEnum.CenterCenter;
            this.grdDatos.Column(2).Alignment = FlexCell.AlignmentEnum.CenterCenter;
            this.grdDatos.Column(3).Alignment = FlexCell.AlignmentEnum.CenterCenter;
            this.grdDatos.Column(4).Alignment = FlexCell.AlignmentEnum.CenterCenter;
            this.grdDatos.Column(5).Alignment = FlexCell.AlignmentEnum.CenterCenter;
            this.grdDatos.Column(6).Alignment = FlexCell.AlignmentEnum.RightCenter;
            this.grdDatos.Column(7).Alignment = FlexCell.AlignmentEnum.RightCenter;
            this.grdDatos.Column(8).Alignment = FlexCell.AlignmentEnum.CenterCenter;
            this.grdDatos.Column(9).Alignment = FlexCell.AlignmentEnum.CenterCenter;
            this.grdDatos.Column(10).Alignment = FlexCell.AlignmentEnum.CenterCenter;
            this.grdDatos.Column(11).Alignment = FlexCell.AlignmentEnum.CenterCenter;
            this.grdDatos.Cell(0, 1).Alignment = FlexCell.AlignmentEnum.CenterWithMarginsH;
            this.grdDatos.Cell(0, 2).Alignment = FlexCell.AlignmentEnum.CenterWithMarginsH;
            this.grdDatos.Cell(0, 3).Alignment = FlexCell.AlignmentEnum.CenterWithMarginsH;
            this.grdDatos.Cell(0, 4).Alignment = FlexCell.AlignmentEnum.CenterWithMarginsH;
            this.grdDatos.Cell(0, 5).Alignment = FlexCell.AlignmentEnum.CenterWithMarginsH;
            this.grdDatos.Cell(0, 6).Alignment = FlexCell.AlignmentEnum.CenterWithMarginsH;
            this.grdDatos.Cell(0, 7).Alignment = FlexCell.AlignmentEnum.CenterWithMarginsH;
            this.grdDatos.Cell(0, 8).Alignment = FlexCell.AlignmentEnum.CenterWithMarginsH;
            this.grdDatos.Cell(0, 9).Alignment = FlexCell.AlignmentEnum.CenterWithMarginsH;
            this.grdDatos.Cell(0, 10).Alignment = FlexCell.AlignmentEnum.CenterWithMarginsH;
            this.grdDatos.Cell(0, 11).Alignment = FlexCell.AlignmentEnum.CenterWithMarginsH;
            // Card, product code and branch code stay in hidden columns so the record builders can
            // read them without showing them. Column 0 is also hidden.
            this.grdDatos.Column(8).Visible = false;
            this.grdDatos.Column(10).Visible = false;
            this.grdDatos.Column(11).Visible = false;
            this.grdDatos.Column(0).Visible = false;
            this.grdDatos.Refresh();
            this.grdDatos.AutoRedraw = true;
            // Locked so the user cannot edit the values that are later saved.
            grdDatos.Locked = true;
        }
        private void llenadatosGrid(string[] arreglo)
        {
            // First() throws when the product code in field 1 has no match; txtQR_Leave's catch
            // then shows the format message.
            StockProducto oStockProductoConsulta = _StockProductoManager.ObtieneCodigoProductos(arreglo[1]).First();
            grdDatos.Locked = false;
            grdDatos.AutoRedraw = false;
            // Exactly two rows: header plus one data row, replacing any earlier read.
            this.grdDatos.Rows = 2;
            this.grdDatos.Cell(1, 10).Text = arreglo[1];
            this.grdDatos.Cell(1, 1).Text = arreglo[2];
            this.grdDatos.Cell(1, 2).Text = arreglo[3];
            this.grdDatos.Cell(1, 3).Text = arreglo[4];
            this.grdDatos.Cell(1, 4).Text = arreglo[5];
            this.grdDatos.Cell(1, 11).Text = arreglo[6];
            this.grdDatos.Cell(1, 6).Text = arreglo[7];
            this.grdDatos.Cell(1, 7).Text = arreglo[8];
            // Field 9 is cleaned and placed in both the hidden card column and the visible CI
            // column.
            this.grdDatos.Cell(1, 8).Text = LimpiarTexto(arreglo[9]);
            this.grdDatos.Cell(1, 9).Text = LimpiarTexto(arreglo[9]);
            this.grdDatos.Cell(1, 5).Text = oStockProductoConsulta.Articulo;

            grdDatos.Refresh();
            grdDatos.AutoRedraw = true;
            grdDatos.Locked = true;
        }
        private bool validarVigenciaQR()
        {
            bool band = true;
            // With no QR read, the button is re-enabled here and the method returns before any
            // company check.
            if (datosQR == null)
            {
                MessageBox.Show("Debe leer el codigo QR, por favor revise", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                btnAceptar.Enabled = true;
                return false;
            }
            // This is a substring test, not equality: field 0 "1234567" would match a selected Nit
            // "345".
            if (!datosQR[0].ToString().Contains(cmbEmpresas.SelectedValue.ToString()))
            {
                MessageBox.Show("El codigo QR no corresponde a la empresa elegida, por favor revise", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                band = false;
            }
            else
                if (Convert.ToDateTime(datosQR[5]).ToShortDateString() != _ConfiguracionManager.FechaServidor().ToShortDateString())
            {
                MessageBox.Show("La fecha de la transaccion es distinta a fecha actual, por favor revise", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                band = false;
            }
            return band;
        }
        private void cargaEmpresas()
        {
            // The company table is bound with Nit as the value, so SelectedValue yields the Nit
            // string compared with QR field 0.
            dtEmpresas = _PagosQRManager.ObtenerListaEmpresas(false, true);
            cmbEmpresas.DataSource = dtEmpresas;
            cmbEmpresas.ValueMember = "Nit";
            cmbEmpresas.DisplayMember = "Nombre";
        }
        private void llenaDatosEmpresaproductoFactura()
        {
            Facturar.gridQR = Facturacion.gridQR;

            // Rows is 2 after llenadatosGrid, so the loop adds one row to
            // DtEmpresaProductoFactura; it reads row 1 directly rather than i.
            for (int i = 1; i < grdDatos.Rows; i++)
            {
                DataRow row = Facturacion.frmFacturacion.DtEmpresaProductoFactura.NewRow();
                // The promotion ID comes from column 0 of the first promotion row and is also
                // stored as IdProductoQR.
                row["ID"] = Convert.ToInt32(dtEmpresaProducto.Rows[0][0]); //ID
                row["FECHA"] = grdDatos.Cell(1, 4).Text;
                row["NUM_AUTORIZACION"] = "1";
                // New billing rows start with FACTURA 0 and NUM_AUTORIZACION "1".
                row["FACTURA"] = 0;
                row["NRO_TRANSACCION_BANCARIA"] = grdDatos.Cell(1, 1).Text;
                row["NRO_CUENTA_ORIGEN"] = grdDatos.Cell(1, 2).Text;
                row["NRO_CUENTA_DESTINO"] = grdDatos.Cell(1, 3).Text;
                row["IMPORTE"] = grdDatos.Cell(1, 7).Text;
                row["TIPO_TARJETA"] = grdDatos.Cell(1, 8).Text;
                row["CI_CLIENTE"] = grdDatos.Cell(1, 9).Text;
                Facturacion.frmFacturacion.DtEmpresaProductoFactura.Rows.Add(row);
                Facturacion.frmFacturacion.IdProductoQR = Convert.ToInt32(dtEmpresaProducto.Rows[0][0]);



            }
        }
        private String desencriptarQR(String texto)
        {

            // Fixed key and IV are set on each call before decrypting.
            Aes256.DefineLlaves("AES_KEY_PLACEHOLDER", "AES_IV_PLACEHOLDER");
            string desencriptar = Aes256.Descifra(texto).Mensaje;
            // The AES output is passed through Cesar, and that result's Mensaje is the
            // pipe-separated payload.
            return Cesar.Descifra(desencriptar).Mensaje;
        }
        private string LimpiarTexto(string strIn)
        {
            try
            {
                // Replace invalid characters with empty strings.
                return Regex.Replace(strIn,
                                     @"[^\w\.@-]",
                                     "",
                                     RegexOptions.None);
            }
            catch (Exception)
            {
                // Regex.Replace throws on null input, so a null yields an empty string here.
                return string.Empty;
            }
        }
        private Boolean VerificaServidorCentral()
        {
            // The host name or address comes from the ServerCentral app setting; Ping returns true
            // only on a reply.
            String ServidorCentral = ConfigurationManager.AppSettings["ServerCentral"];

            Computer haceping = new Computer();
            return haceping.Network.Ping(ServidorCentral);
        }
        private bool ValidarNroTransaccion(int pNroTransaccion, int pId)
        {

            // The filters are passed empty, and only the transaction number and promotion ID
            // narrow the report; any match counts as a duplicate.
            if (_PagosQRManager.ReporteEmpresaProductoFacturaQR("", "", "", "", pNroTransaccion, pId).Count > 0)
            {
                MessageBox.Show("el numero de transaccion ya fue registrado, por favor revise", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            else
            {
                return true;
            }

        }   /// <summary>
            /// metodo que guarda en el layout de la tabla temporal la lectura del Qr
            /// </summary>
            /// <returns></returns>
        public bool GrabaTablaProductoQrTransaccionesTemp()
        {
            LlenaTablaProductoQrTransaccionesTemp();
            // Sends the one-item list to InsertProductoQrTransaccionesTemp and returns that call's
            // result.
            return _PagosQRManager.InsertProductoQrTransaccionesTemp(LlenaTablaProductoQrTransaccionesTemp());
        }
        /// <summary>
        /// Metodo que llena en Poco los datos a insetar en la tabla temporal
        /// </summary>
        /// <returns></returns>
        private List<ProductoQrTransaccionesTempDto> LlenaTablaProductoQrTransaccionesTemp()
        {
            try
            {
                // Builds a single record from grid row 1. A conversion error, such as a
                // non-numeric quantity or amount, is shown and null is returned.
                List<ProductoQrTransaccionesTempDto> ocategoriesList = new List<ProductoQrTransaccionesTempDto>();

                // CodSucursal gets a leading zero when only one character long: "5" becomes "05",
                // "12" stays, and an empty cell gives "0".
                ProductoQrTransaccionesTempDto oProductoPromociones = new ProductoQrTransaccionesTempDto
                {

                    NroTransaccionBancaria = grdDatos.Cell(1, 1).Text.Trim(),
                    CodProducto = grdDatos.Cell(1, 10).Text.Trim(),
                    NroHabilitacionCajero = nroHabiliatcionCajero,
                    NroCuentaOrigen = grdDatos.Cell(1, 2).Text.Trim(),
                    NroCuentaDestino = grdDatos.Cell(1, 3).Text.Trim(),
                    Cantidad = Convert.ToDecimal(grdDatos.Cell(1, 6).Text),
                    Importe = Convert.ToDecimal(grdDatos.Cell(1, 7).Text),
                    CiCliente = grdDatos.Cell(1, 9).Text.Trim(),
                    FechaHoraRegistro = Convert.ToDateTime(grdDatos.Cell(1, 4).Text),
                    Facturado = false,
                    CodSucursal = grdDatos.Cell(1, 11).Text.Trim().Length > 1 ? grdDatos.Cell(1, 11).Text.Trim() : "0" + grdDatos.Cell(1, 11).Text.Trim()
                };
                ocategoriesList.Add(oProductoPromociones);
                return ocategoriesList;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }


        }
        #endregion
    }
}
