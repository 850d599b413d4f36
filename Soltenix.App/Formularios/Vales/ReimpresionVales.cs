/*
 * Lets an operator pick a client, a vale mode (by product or by value) and a release start date,
 * loads the already released vales for that choice into grids, and after a password check reprints
 * them as a report with one encrypted QR image per vale. Product-mode data comes from local
 * managers and value-mode data from a web API whose JSON is deserialized into DTO lists; both are
 * turned into DataTables that feed the combos and grids. The loaders run as a chain: clients,
 * razón social, start dates, then vale rows, with the header filled when the start date changes.
 * Each step reads the selection the previous step left in its combo. The fields dtVales2 and
 * dtDatosVales carry state from the loaders to the print handler. _cargandoDatos suppresses the
 * client combo's change event while its data source is being rebound.
 */
using Soltenix.App.AppCode;
using Soltenix.App.Formularios.RportesCrystal;
using Soltenix.Comun.Json;
using Soltenix.Comun.Utils;
using static Soltenix.Comun.Utils.Encriptar_Aes_256;
using Soltenix.Gestor.Interfaces.Services;
using Soltenix.Gestor.Managers;
using Soltenix.Gestor.Services;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Ventas;
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Imaging;


namespace Soltenix.App.Formularios.Vales
{
    /// <summary>
    /// On closing, the form shows the main menu again or the vales submenu, depending on
    /// Principal.MenuBarras.
    /// </summary>
    public class ReimpresionVales : Form
    {
        private ValesLiberadoManager _ValesLiberadoManager;
        private ConfiguracionManager _ConfiguracionManager;
        private ClientesCuentasPorCobrarManager _ClientesCuentasPorCobrarManager;
        private IValesWebApiServices _ValesWebApiServices;
        /// <summary>
        /// _Pass holds the configured authorization password in encrypted form;
        /// txtPassword_Validating decrypts it with Seguridad.Decrypt before comparing. Both values
        /// are read from configuration in the Load event.
        /// </summary>
        private string _CodSuc, _Pass;
        /// <summary>
        /// AES key and IV, filled in the Load event and used by encriptarQR for every QR payload.
        /// </summary>
        private string _WC_KEY_AES, _WC_KEY_IVAES;
        int ii;

        /// <summary>
        /// True while a data source is being rebound. cmbNombreCliente_SelectedIndexChanged returns
        /// at once while it is set, so rebinding does not start a reload chain. It is always reset
        /// in a finally block.
        /// </summary>
        private bool _cargandoDatos;

        /// <summary>
        /// Client rows bound to cmbNombreCliente. Their order matches the combo items, so the
        /// combo's SelectedIndex is used directly as a row index.
        /// </summary>
        private DataTable dtClientes;
        /// <summary>
        /// In product mode, every vale row for the selected client; in value mode, the deserialized
        /// start-date list. It is nulled together with the start-date combo.
        /// </summary>
        private DataTable dtVales;
        /// <summary>
        /// One row per selectable start date, bound to cmbFechaInicio; LlenaEncabezado and
        /// ObtieneDatosValesLiberados index it with that combo's SelectedIndex.
        /// </summary>
        private DataTable dtVales2;
        /// <summary>
        /// Vale rows of the chosen release shown in dgwDatos; btnImprimir_Click reads Valor and
        /// FacturaRespaldo from its first row.
        /// </summary>
        private DataTable dtDatosVales;
        private List<ClientesCuentasPorCobrarLista> _ClientexCobrar;
        private List<ClienteCxCDatosPorCodigoDto> _ClientexCobrarPrecio;
        private List<ValeLiberadoProductoQrDto> _ValeLiberadoProductoQrDto;
        private List<ValeProductoDto> _ValeProductoDto;

        /// <summary>
        /// Call counter for ObtieneDatosValesLiberados: the first three calls only increment it,
        /// and loading happens from the fourth call on.
        /// </summary>
        int swPrimeraVez = 0;

        private IContainer components;
        private Label label16;
        private TextBox txtObservaciones;
        private ComboBox cmbNombreCliente;
        private Label label18;
        private Label label8;
        private TextBox txtPassword;
        private Label label15;
        private Label label13;
        private TextBox txtcantvales;
        private DateTimePicker dtpfechafin;
        private Label label10;
        private Label label6;
        private Label label5;
        private GroupBox gbxTipoVale;
        private RadioButton rbtValor;
        private RadioButton rbtProducto;
        private ComboBox cmbFechaInicio;
        private DataGridView dgwDatos;
        private TextBox txtRazonSocial;
        private TextBox txtTipoVale;
        private Button btnImprimir;
        private Button btnSalir;
        private Label lblCodVale;
        private DataGridView dgwProductos;
        private DataGridViewTextBoxColumn CodProducto;
        private DataGridViewTextBoxColumn Articulo;
        private DataGridViewTextBoxColumn Cantidad;
        private Label label1;
        private Label label2;
        private Label lblFacRespaldo;
        private DataGridViewTextBoxColumn NroLiberado;
        private DataGridViewTextBoxColumn CodVale;
        private DataGridViewTextBoxColumn TipoVale;
        private DataGridViewTextBoxColumn CodCliente;
        private DataGridViewTextBoxColumn FechaInicio;
        private DataGridViewTextBoxColumn FechaExpiracion;
        private DataGridViewTextBoxColumn CodValeQR;
        private DataGridViewTextBoxColumn CodTipoVale;
        private Button botnClose;
        private Label lblValor;
        private Label lblMonto;

        /// <summary>
        /// Read once, when the form is constructed, from Principal.idUsuarioPrincipal.
        /// </summary>
        private string codUsuario = Principal.idUsuarioPrincipal.ToString();

        #region Inicio del Form
        /// <summary>
        /// Builds the designer controls first, then the managers and the vales web API client; the
        /// configuration values the later steps need are not read until the Load event.
        /// </summary>
        public ReimpresionVales()
        {
            this.InitializeComponent();

            //Representa la capa de lógica para manipular de configuracion
            _ConfiguracionManager = new ConfiguracionManager();
            _ValesLiberadoManager = new ValesLiberadoManager();
            _ClientesCuentasPorCobrarManager = new ClientesCuentasPorCobrarManager();
            // The web API base URL comes from Principal.WURL_WEBAP_VALE; every web call below also
            // passes Principal.WTOKEN_API_VALE.
            _ValesWebApiServices = new ValesWebApiServices(Principal.WURL_WEBAP_VALE, 0);
        }

        #endregion

        #region Eventos del Form
        /// <summary>
        /// Configuration is read before the loaders run, because later steps depend on it: _Pass
        /// for the password check and the AES key pair for QR encryption. The loaders then run in
        /// dependency order.
        /// </summary>
        private void ReimpresionVales_Load(object sender, EventArgs e)
        {
            this._CodSuc = this._ConfiguracionManager.ObtieneValorConfig("WC_SUC");
            this._Pass = this._ConfiguracionManager.ObtieneValorConfig("WC_PAS_LIBVALES");
            _WC_KEY_AES = this._ConfiguracionManager.ObtieneValorConfig("WC_KEYAES");
            _WC_KEY_IVAES = this._ConfiguracionManager.ObtieneValorConfig("WC_KEY_IVAES");

            this.ObtenerClientes();
            this.obtieneRazonSocialClientes();
            this.ObtieneFechaInicio();
            this.ObtieneDatosValesLiberados();

            // Records whether the main menu was enabled when the form opened, so FormClosing knows
            // which menu to show again.
            if (Principal.menuPrin.Enabled) Principal.MenuBarras = true;
        }

        /// <summary>
        /// Refills the client list for the current mode and rebinds cmbNombreCliente. The guard
        /// flag is reset in finally, so an exception does not leave the client combo's change event
        /// switched off.
        /// </summary>
        private void ObtenerClientes()
        {
            _cargandoDatos = true;

            try
            {
                if (rbtProducto.Checked)
                {
                    _ClientexCobrar = _ClientesCuentasPorCobrarManager.ObtenerListaClientes<ClientesCuentasPorCobrarLista>().ToList();
                    this.obtieneNombreClientes();
                }
                else
                {
                    // Value mode asks the web API. The list is replaced only when a response
                    // exists and Success is 0; any other response leaves the previous list in
                    // place.
                    var respWeb = _ValesWebApiServices.ObtenerClientesCuentasPorCobrar(4, Principal.WTOKEN_API_VALE, "", true);
                    if (respWeb != null && respWeb.Success == 0)
                        _ClientexCobrarPrecio = SerializarJson.DesSerializar<List<ClienteCxCDatosPorCodigoDto>>(respWeb.Data);

                    this.obtieneNombreClientes();
                }
            }
            finally
            {
                _cargandoDatos = false;
            }
        }

        /// <summary>
        /// Runs the rest of the chain for a newly chosen client. It is skipped during rebinding and
        /// when nothing is selected (index -1, as with an empty list).
        /// </summary>
        private void cmbNombreCliente_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_cargandoDatos ) return;

            if (cmbNombreCliente.SelectedIndex < 0) return;

            this.obtieneRazonSocialClientes();
            this.ObtieneFechaInicio();
            this.ObtieneDatosValesLiberados();
        }

        /// <summary>
        /// Both radio buttons are wired to this handler. A mode switch therefore raises it once for
        /// the button being cleared and once for the one being checked. Each call reloads from the
        /// clients down, and the checked state at that moment decides the data source.
        /// </summary>
        private void rbtProducto_CheckedChanged(object sender, EventArgs e)
        {
            FuncionesWin.HabilitarMenus();

            this.ObtenerClientes();
            this.obtieneRazonSocialClientes();
            this.ObtieneFechaInicio();
            this.LlenaEncabezado();
            this.ObtieneDatosValesLiberados();

            // Value mode has no product detail, so the product grid is emptied and disabled and
            // the amount labels are shown; product mode does the reverse.
            if (rbtProducto.Checked == false)
            {
                dgwProductos.Rows.Clear();
                dgwProductos.Enabled = false;
                lblValor.Visible = true;
                lblMonto.Visible = true;
            }
            else
            {
                dgwProductos.Enabled = true;
                lblValor.Visible = false;
                lblMonto.Visible = false;
            }
        }

        /// <summary>
        /// This handler does not check _cargandoDatos, so it also runs when ObtieneFechaInicio
        /// binds the start-date combo.
        /// </summary>
        private void cmbFechaInicio_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.LlenaEncabezado();
            this.ObtieneDatosValesLiberados();
        }
        #endregion

        /// <summary>
        /// Builds one print row per dgwDatos row, each with an encrypted QR image. It then writes
        /// the table's schema to c:\xmlpos\valeqr.xml and shows the report that matches the mode.
        /// The report table's columns differ by mode: ARTICULO for product, VALOR for value.
        /// </summary>
        private void btnImprimir_Click(object sender, EventArgs e)
        {
            
            DataTable dtAux = new DataTable("dtAux");
            DataTable dtdetalle = new DataTable("dtdetalle");
            var codProductosVales = "";
            string CantVales = "0";
            string CodProduct = "";
            int i = 0;
            decimal ValorValeMonto;
            ValorValeMonto = 0;

            #region datatable para impresion

            dtAux.Columns.Add("COD_REFERENCIA");
            dtAux.Columns.Add("COD_VALE");
            if (rbtProducto.Checked == true) dtAux.Columns.Add("ARTICULO");
            else
            {
                // In value mode the amount comes from the first row of dtDatosVales (i stays 0)
                // and is used for every printed vale.
                ValorValeMonto = Convert.ToDecimal(dtDatosVales.Rows[i]["Valor"]);
                dtAux.Columns.Add("VALOR");
            }
            dtAux.Columns.Add("FECHA_INICIO");
            dtAux.Columns.Add("FECHA_EXPIRACION");
            dtAux.Columns.Add("OBSERVACION");
            dtAux.Columns.Add("FACTURA_RESPALDO");
            dtAux.Columns.Add("NOMBRES");
            dtAux.Columns.Add("COD_VALE_QR");
            // Byte-array column that holds the QR JPEG bytes of each row for the report to render.
            dtAux.Columns.Add("IMAGEN_QR", System.Type.GetType("System.Byte[]"));


            #endregion


            for (int j = 0; j <= dgwDatos.Rows.Count - 1; j++)
            {
                DataRow drNew;
                drNew = dtAux.NewRow();
                if (rbtProducto.Checked == true)
                {
                    codProductosVales = "";
                    CantVales = "0";
                    CodProduct = "";
                  
                    // Joins every product line as quantity, space and article, separated by
                    // newlines; for example, rows (2, Arroz) and (1, Aceite) give "2 Arroz\n1
                    // Aceite". CantVales and CodProduct keep only the last product row's values.
                    // The same string is rebuilt for each vale.
                    for (int k = 0; k <= dgwProductos.Rows.Count - 1; k++)
                    {
                        codProductosVales = codProductosVales + dgwProductos.Rows[k].Cells["Cantidad"].Value.ToString() + " " + dgwProductos.Rows[k].Cells["Articulo"].Value.ToString();
                        CantVales = dgwProductos.Rows[k].Cells["Cantidad"].Value.ToString();
                        CodProduct = dgwProductos.Rows[k].Cells["CodProducto"].Value.ToString() ?? "";
                        if (k != dgwProductos.Rows.Count - 1)
                        {
                            codProductosVales += "\n";
                        }
                    }
                }
               
            drNew["COD_REFERENCIA"] = lblCodVale.Text;
            // Cells[1] is the CodVale column, by the designer's column order.
            drNew["COD_VALE"] = Convert.ToString(dgwDatos.Rows[j].Cells[1].Value);
            if (rbtProducto.Checked == true)
            {
                drNew["ARTICULO"] = codProductosVales;
            }else
            {
                drNew["VALOR"] = ValorValeMonto;
            }
            // Grid dates are stored as yyyy-MM-dd strings; they are parsed back and printed in the
            // current culture's short date format.
            drNew["FECHA_INICIO"] = Convert.ToDateTime(Convert.ToString(dgwDatos.Rows[j].Cells["FechaInicio"].Value)).ToShortDateString();
            drNew["FECHA_EXPIRACION"] = Convert.ToDateTime(Convert.ToString(dgwDatos.Rows[j].Cells["FechaExpiracion"].Value)).ToShortDateString();
            drNew["OBSERVACION"] = this.txtObservaciones.Text;
            // Taken from row 0 of dtDatosVales, so it is the same for every printed vale.
            drNew["FACTURA_RESPALDO"] = dtDatosVales.Rows[i]["FacturaRespaldo"].ToString();
            drNew["NOMBRES"] = txtRazonSocial.Text;
            drNew["COD_VALE_QR"] = Convert.ToString(dgwDatos.Rows[j].Cells["CodValeQR"].Value);

            
            // The QR payload is eleven pipe-separated fields: reference, vale code, type code,
            // client, release number, start, expiration, three mode-specific fields, then the
            // razón social. Product mode fills the three with the product lines, the last quantity
            // and the last product code; value mode fills them with the amount, "0" and "x".
            string txtEncriptarQR;
            txtEncriptarQR = "";
            if (rbtProducto.Checked == true)
            {
                    txtEncriptarQR = lblCodVale.Text + '|' +
                                      Convert.ToString(dgwDatos.Rows[j].Cells[1].Value) + '|' +
                                      Convert.ToString(dgwDatos.Rows[j].Cells["CodTipoVale"].Value) + '|' +
                                      Convert.ToString(dgwDatos.Rows[j].Cells["CodCliente"].Value) + '|' +
                                      Convert.ToString(dgwDatos.Rows[j].Cells["NroLiberado"].Value) + '|' +
                                      Convert.ToString(dgwDatos.Rows[j].Cells["FechaInicio"].Value) + '|' +
                                      Convert.ToString(dgwDatos.Rows[j].Cells["FechaExpiracion"].Value) + '|' +
                                      codProductosVales + '|' +
                                      CantVales + '|' +
                                      CodProduct + '|' +
                                      this.txtRazonSocial.Text;
            }
            else
            {
                txtEncriptarQR = lblCodVale.Text + '|' +
                                  Convert.ToString(dgwDatos.Rows[j].Cells[1].Value) + '|' +
                                  Convert.ToString(dgwDatos.Rows[j].Cells["CodTipoVale"].Value) + '|' +
                                  Convert.ToString(dgwDatos.Rows[j].Cells["CodCliente"].Value) + '|' +
                                  Convert.ToString(dgwDatos.Rows[j].Cells["NroLiberado"].Value) + '|' +
                                  Convert.ToString(dgwDatos.Rows[j].Cells["FechaInicio"].Value) + '|' +
                                  Convert.ToString(dgwDatos.Rows[j].Cells["FechaExpiracion"].Value) + '|' +
                                  ValorValeMonto + '|' +
                                  "0" + '|' +
                                  "x" + '|' +
                                  this.txtRazonSocial.Text;
            }


            // Removes the image left by the previous iteration before a new one is generated.
            if (File.Exists("c:\\xmlpos\\codigoqr.jpg"))
            {
                File.Delete("c:\\xmlpos\\codigoqr.jpg");
            }
            // The payload is encrypted first and then encoded. The next lines load
            // c:\xmlpos\codigoqr.jpg, so the generated image is expected at that path.
            UtilFunciones.generaQR(encriptarQR(txtEncriptarQR), 2, 15, "c:\\xmlpos\\");

            System.Windows.Forms.PictureBox pictureBox1 = new System.Windows.Forms.PictureBox();

            pictureBox1.Image = null;
            // A Bitmap created from a file keeps that file locked until it is disposed. That is
            // why the image is disposed below, before the next iteration deletes the file.
            pictureBox1.Image = new Bitmap("c:\\xmlpos\\codigoqr.jpg", false);
            MemoryStream stream = new MemoryStream();
            // Re-encodes the bitmap as JPEG into memory so its bytes can be stored in the DataRow.
            pictureBox1.Image.Save(stream, ImageFormat.Jpeg);

            drNew["IMAGEN_QR"] = stream.GetBuffer();
            stream.Close();
            pictureBox1.Image.Dispose();
            pictureBox1.Image = null;

            dtAux.Rows.Add(drNew);
            }
            
            String xmlpath = "c:\\xmlpos\\valeqr.xml";
            // Creates c:\xmlpos if it is missing; WriteXmlSchema writes only the table structure,
            // not the rows.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(xmlpath)));
            dtAux.WriteXmlSchema(xmlpath);


            ReporteViwer frmReporte;
            
            frmReporte = new ReporteViwer();

            // The report class has to match the table shape: the product report gets ARTICULO, the
            // value report VALOR.
            if(rbtProducto.Checked == true)
            {
                crtValesImprimirProductoQR rptePR = new crtValesImprimirProductoQR();
                rptePR.SetDataSource(dtAux);
                frmReporte.crystalReportViewer1.ReportSource = rptePR;
                UtilFunciones.EjecutarForm(this.MdiParent, frmReporte);
            }
            else
            {
                crtValesImprimirValorsQR rpvalorQR = new crtValesImprimirValorsQR();
                rpvalorQR.SetDataSource(dtAux);
                frmReporte.crystalReportViewer1.ReportSource = rpvalorQR;
                UtilFunciones.EjecutarForm(this.MdiParent, frmReporte);

            }
            // Clearing the password and disabling the button means each reprint needs the password
            // to be validated again.
            txtPassword.Text = "";
            btnImprimir.Enabled = false;
        }

        /// <summary>
        /// Applies two layers: first a Cesar instance built with 3, then AES with the configured
        /// key and IV, returning the AES Mensaje. Reading the payload back has to undo them in
        /// reverse order.
        /// </summary>
        private string encriptarQR( string texto)
        { 
            AES _tw = new AES();
            Cesar _java = new Cesar(3);

            _tw.DefineLlaves(_WC_KEY_AES, _WC_KEY_IVAES);
            string _desencryptedstring = _java.Cifra(texto).Mensaje;
            return _tw.Cifra(_desencryptedstring).Mensaje;
        }

        private void btnSalir_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Runs when focus leaves the password box. Printing is enabled only when the trimmed input
        /// equals the decrypted configured password and dgwDatos has at least one row; a mismatch
        /// disables printing again. e.Cancel is never set, so focus moves on either way.
        /// </summary>
        private void txtPassword_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (txtPassword.Text.Trim() == Seguridad.Decrypt(_Pass.Trim()))
            {
                if (this.dgwDatos.Rows.Count > 0)
                {
                    this.btnImprimir.Enabled = true;
                    this.btnImprimir.Focus();
                }
                else
                {
                    MessageBox.Show("No existen datos con los parametros seleccionados",
                            "mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.btnSalir.Focus();
                }
            }
            else
            {
                this.btnImprimir.Enabled = false;
                MessageBox.Show("el Password es incorrecto, por favor revise.",
                            "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        /// <summary>
        /// Shows again whichever menu was hidden. When Principal.MenuBarras was set at load, the
        /// main menu is restored and the flag is reset; otherwise the vales submenu is shown.
        /// </summary>
        private void ReimpresionVales_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (Principal.MenuBarras == true)
            {
                Principal.menuPrin.Enabled = true;
                MenuPrincipal.MPrincipal.Visible = true;
                Principal.MenuBarras = false;
            }
            else
                SubMenuVales.SMVales.Visible = true;
        }

        /// <summary>
        /// Adds the same eight named columns in both branches, matching the names the fill code
        /// looks up in dgwDatos.
        /// </summary>
        private void ArmaGrid()
        {
            if (rbtProducto.Checked == true)
            {
                this.dgwDatos.Columns.Add("NroLiberado", "Nro. Liberacion");
                this.dgwDatos.Columns.Add("CodVale", "Cod. Vale");
                this.dgwDatos.Columns.Add("TipoVale", "Tipo Vale");
                this.dgwDatos.Columns.Add("CodCliente", "Cod. Cliente");
                this.dgwDatos.Columns.Add("FechaInicio", "Fecha Inicio");
                this.dgwDatos.Columns.Add("FechaExpiracion", "Fecha Expiracion");
                this.dgwDatos.Columns.Add("CodValeQR", "CodValeQR");
                this.dgwDatos.Columns.Add("CodTipoVale", "CodTipoVale");
            }
            else
            {
                this.dgwDatos.Columns.Add("NroLiberado", "Nro. Liberacion");
                this.dgwDatos.Columns.Add("CodVale", "Cod. Vale");
                this.dgwDatos.Columns.Add("TipoVale", "Tipo Vale");
                this.dgwDatos.Columns.Add("CodCliente", "Cod. Cliente");
                this.dgwDatos.Columns.Add("FechaInicio", "Fecha Inicio");
                this.dgwDatos.Columns.Add("FechaExpiracion", "Fecha Expiracion");
                this.dgwDatos.Columns.Add("CodValeQR", "CodValeQR");
                this.dgwDatos.Columns.Add("CodTipoVale", "CodTipoVale");
            }
        }

        /// <summary>
        /// Converts the current mode's client list into dtClientes and binds it. Value mode
        /// projects each DTO to Nombres and CodCliente and sorts by Nombres before converting, so
        /// the combo order and the table's row order agree. Product mode reads CodCliente, Nombres
        /// and RazonSocial from the converted list's columns by name.
        /// </summary>
        private void obtieneNombreClientes()
        {
            if (rbtProducto.Checked == true)
            {
                var lista = _ClientexCobrar.ToList();
                dtClientes = UtilFunciones.ConvertirListaDataTable(lista);
            }
            else
            {
                dtClientes = UtilFunciones.ConvertirListaDataTable(_ClientexCobrarPrecio.ToList().Select(x => new { Nombres = x.NombreCompleto, CodCliente = x.CodCliente }).OrderBy(c => c.Nombres).ToList());
            }


            // The flag is raised only around the binding, because assigning DataSource changes
            // SelectedIndex and would otherwise fire the client combo's handler.
            _cargandoDatos = true;
            try
            {
                this.cmbNombreCliente.DataSource = this.dtClientes;
                this.cmbNombreCliente.ValueMember = this.dtClientes.Columns["CodCliente"].ColumnName;
                this.cmbNombreCliente.DisplayMember = this.dtClientes.Columns["Nombres"].ColumnName;
            }
            finally
            {
                _cargandoDatos = false;
            }
        }

        /// <summary>
        /// Uses the combo index as the dtClientes row index. Product rows carry a separate
        /// RazonSocial column; the value-mode table has only Nombres, so the name fills the razón
        /// social box.
        /// </summary>
        private void obtieneRazonSocialClientes()
        {
            if (this.dtClientes != null && cmbNombreCliente.SelectedIndex >= 0)
            {
                int DataIndex = cmbNombreCliente.SelectedIndex;
                if (rbtProducto.Checked == true)
                {
                    this.txtRazonSocial.Text = dtClientes.Rows[DataIndex]["RazonSocial"].ToString();
                }
                else txtRazonSocial.Text = dtClientes.Rows[DataIndex]["Nombres"].ToString();
            }
        }

        /// <summary>
        /// Rebuilds the start-date choices for the selected client. Any empty or failed result
        /// shows a message and clears the start-date, header and vale controls, so the later steps
        /// see an empty dtVales2 and stop.
        /// </summary>
        private void ObtieneFechaInicio()
        {
            if (cmbNombreCliente.SelectedIndex < 0)
                return;

            // SelectedValue is the CodCliente of the chosen row, because that column is the
            // ValueMember.
            string sValue = this.cmbNombreCliente.SelectedValue.ToString();
            _cargandoDatos = true;

            try
            {


                // The old bindings are dropped before querying, so a failed lookup does not leave
                // another client's dates in the combo.
                LimpiarControlesFechaInicio();

                if (rbtProducto.Checked)
                {

                    // Product mode makes two queries: the full set goes into dtVales, and a second
                    // set, passed through Distinct, goes into dtVales2 for the combo.
                    _ValeLiberadoProductoQrDto = _ValesLiberadoManager.ObtenerFechaInicioValeProdAll<ValeLiberadoProductoQrDto>(sValue).ToList();
                   


                    var consultaAUX1 = _ValeLiberadoProductoQrDto.ToList();
                    dtVales = UtilFunciones.ConvertirListaDataTable(consultaAUX1);



                    _ValeLiberadoProductoQrDto = _ValesLiberadoManager.ObtenerFechaInicioValeProd<ValeLiberadoProductoQrDto>(sValue).ToList();
                    

                    var consultaAUX2 = _ValeLiberadoProductoQrDto.Distinct().ToList();

                    dtVales2 = UtilFunciones.ConvertirListaDataTable(consultaAUX2);
                    if (dtVales2 == null || dtVales2.Rows.Count == 0)
                    {
                        MessageBox.Show("No existen vales por producto para este cliente", "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        //Limpiar combos
                        LimpiarTodosCombos();
                        return;
                    }
                }
                else
                {
                    // In value mode, an exception from the call or from deserialization is
                    // reported and clears the controls instead of reaching the event handler.
                    try
                    {
                        var response = _ValesWebApiServices.ObtenerFechaInicioValeValorWebApi(Principal.WTOKEN_API_VALE, sValue, false);

                        if (response != null && response.Success == 0)
                        {
                            var lista1 = SerializarJson.DesSerializar<List<ValeLiberadoFechaInicioDto>>(response.Data);

                            if (lista1 == null || lista1.Count == 0)
                            {
                                MessageBox.Show("No existen vales por valor para este cliente", "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                //Limpiar combos
                                LimpiarTodosCombos();
                                return;
                            }

                            // Rellenar el DataSource de la tabla virtual
                            this.dtVales = UtilFunciones.ConvertirListaDataTable(lista1);


                            // Obtener Fecha Inicio para Combo de Valor
                            var lstDataTable1 = lista1
                                  .GroupBy(x => new { x.NumLiberado, x.FechaInicio, x.CodReferencia })
                                  .Select(grp => grp.First())
                                  .ToList();

                            // dtVales2 keeps only the first vale of each (NumLiberado,
                            // FechaInicio, CodReferencia) group, giving one combo entry per
                            // release. For example, five vales that share release 12, one date and
                            // one reference produce a single entry.
                            dtVales2 = UtilFunciones.ConvertirListaDataTable(lstDataTable1);

                            if (dtVales2 == null || dtVales2.Rows.Count == 0)
                            {
                                MessageBox.Show("No existen datos únicos con los parámetros solicitados", "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                LimpiarTodosCombos();
                                return;
                            }

                        }
                        else
                        {
                            MessageBox.Show("No existen vales por valor para este cliente", "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            LimpiarTodosCombos();
                            return;
                        }

                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Error: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        LimpiarTodosCombos();
                        return;

                    }

                }



                // llenar combo Fecha Inicio
                if (this.dtVales2 != null && this.dtVales2.Rows.Count > 0)
                {
                    // ValueMember is FechaInicio and the shown text is the Dato column; both must
                    // exist in whichever DTO produced dtVales2.
                    this.cmbFechaInicio.DataSource = this.dtVales2;
                    this.cmbFechaInicio.ValueMember = this.dtVales2.Columns["FechaInicio"].ColumnName;
                    this.cmbFechaInicio.DisplayMember = dtVales2.Columns["Dato"].ColumnName;
                }
            }
            finally
            {
                _cargandoDatos = false;
            }
        }

        /// <summary>
        /// DataSource is set to null before Items.Clear, because WinForms refuses to modify Items
        /// while a data source is bound. Failures are swallowed, so clearing never interrupts the
        /// caller.
        /// </summary>
        private void LimpiarControlesFechaInicio()
        {
            try
            {
                this.cmbFechaInicio.DataSource = null;
                this.cmbFechaInicio.Items.Clear();
                this.dtVales = null;
                this.dtVales2 = null;
            }
            catch
            {
                // No hacer nada si falla
            }
        }

        /// <summary>
        /// Resets the three control groups in dependency order: start dates, then header, then vale
        /// data.
        /// </summary>
        private void LimpiarTodosCombos()
        {
            try
            {
                LimpiarControlesFechaInicio();
                LimpiarControlsEncabezado();
                LimpiarControlsDatos();
            }
            catch
            {
                // No hacer nada si falla
            }
        }

        /// <summary>
        /// The expiration picker is reset to the current date rather than left on the previous
        /// vale's date.
        /// </summary>
        private void LimpiarControlsEncabezado()
        {
            try
            {
                this.txtTipoVale.Text = "";
                this.txtObservaciones.Text = "";
                this.lblCodVale.Text = "";
                this.lblFacRespaldo.Text = "";
                this.dtpfechafin.Value = DateTime.Now;
            }
            catch
            {
                // No hacer nada si falla
            }
        }

        /// <summary>
        /// Also disables printing and drops dtDatosVales, so printing needs a fresh load and a new
        /// password check.
        /// </summary>
        private void LimpiarControlsDatos()
        {
            try
            {
                this.btnImprimir.Enabled = false;
                this.dgwDatos.Rows.Clear();
                this.dgwProductos.Rows.Clear();
                this.txtcantvales.Text = "0";
                this.lblValor.Text = "";
                this.dtDatosVales = null;
            }
            catch
            {
                // No hacer nada si falla
            }
        }

        #region Metodos llenado de controles

        /// <summary>
        /// Copies the chosen start-date row's type, expiration, observation and reference into the
        /// header; with no valid selection it clears the header instead. FacturaRespaldo is read
        /// only when that column exists, because dtVales2 is built from different DTO types in the
        /// two modes.
        /// </summary>
        private void LlenaEncabezado()
        {
            if (dtVales2 != null && dtVales2.Rows.Count > 0 && cmbFechaInicio.SelectedIndex >= 0)
            {
                int dataIndex = cmbFechaInicio.SelectedIndex;

                try
                {
                    this.txtTipoVale.Text = dtVales2.Rows[dataIndex]["Descripcion"].ToString();
                    // Parsed through ToString and cut to the date part; an unparsable value is
                    // caught below and reported.
                    this.dtpfechafin.Value = Convert.ToDateTime(dtVales2.Rows[dataIndex]["FechaExpiracion"].ToString()).Date;
                    this.txtObservaciones.Text = dtVales2.Rows[dataIndex]["Observacion"].ToString();
                    this.lblCodVale.Text = dtVales2.Rows[dataIndex]["CodReferencia"].ToString();
                    
                    if (dtVales2.Columns.Contains("FacturaRespaldo"))
                    {
                        this.lblFacRespaldo.Text = dtVales2.Rows[dataIndex]["FacturaRespaldo"].ToString();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error al llenar encabezado: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                // Limpiar campos cuando no hay datos
                LimpiarControlsEncabezado();
            }
        }

        /// <summary>
        /// Loads the vales of the release picked in cmbFechaInicio. It fills dgwDatos,
        /// txtcantvales, lblValor and, in product mode, dgwProductos. The release number, client,
        /// dates and reference all come from the same dtVales2 row.
        /// </summary>
        private void ObtieneDatosValesLiberados()
        {
            if (swPrimeraVez > 2)
            {
                // Validar que haya datos antes de procesar
                if (cmbFechaInicio.SelectedIndex < 0)
                {
                    LimpiarControlsDatos();
                    return;
                }

                if (dtVales2 == null || dtVales2.Rows.Count == 0)
                {
                    LimpiarControlsDatos();
                    MessageBox.Show("No existen datos con los parametros seleccionados",
                            "mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                String sValueLiberado = "";
                String sValueCliente = "";
                String codref = "";
                DateTime sFechaInicio, sFechaExpiracion;

                int dataIndex = cmbFechaInicio.SelectedIndex;
                decimal ValorValeMonto;
                ValorValeMonto = 0;

                try
                {
                    sValueLiberado = dtVales2.Rows[dataIndex]["NumLiberado"].ToString();
                    sValueCliente = dtVales2.Rows[dataIndex]["CodCliente"].ToString();
                    sFechaInicio = Convert.ToDateTime(dtVales2.Rows[dataIndex]["FechaInicio"].ToString());
                    sFechaExpiracion = Convert.ToDateTime(dtVales2.Rows[dataIndex]["FechaExpiracion"].ToString());
                    codref = dtVales2.Rows[dataIndex]["CodReferencia"].ToString();


                    // Old rows are cleared before the new query; dtDatosVales is replaced below
                    // when the query succeeds.
                    if (dtDatosVales != null)
                    {
                        this.dtDatosVales.Rows.Clear();
                    }


                    if (rbtProducto.Checked)
                    {

                        // Product vales come from the local manager, keyed by client and release
                        // number.
                        _ValeLiberadoProductoQrDto = _ValesLiberadoManager.ObtieneReimpreValeProd<ValeLiberadoProductoQrDto>(sValueCliente, sValueLiberado).ToList();
                        if (_ValeLiberadoProductoQrDto == null || _ValeLiberadoProductoQrDto.Count() == 0)
                        {
                            LimpiarControlsDatos();
                            MessageBox.Show("No existen vales de productos liberados para esta selección", "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }

                        var consultaAUX1 = _ValeLiberadoProductoQrDto.ToList();
                        dtDatosVales = UtilFunciones.ConvertirListaDataTable(consultaAUX1);

                    }
                    else
                    {

                        var response = _ValesWebApiServices.ObtieneReimpreValeValorWebApi(Principal.WTOKEN_API_VALE, sValueCliente, sValueLiberado, true);

                        if (response != null && response.Success == 0)
                        {
                            var valeLiberadoProductoQrDtos = SerializarJson.DesSerializar<List<ValeLiberadoProductoQrDto>>(response.Data);
                            if (valeLiberadoProductoQrDtos == null || valeLiberadoProductoQrDtos.Count == 0)
                            {
                                LimpiarControlsDatos();
                                MessageBox.Show("No existen vales de valor liberados para esta selección", "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                            dtDatosVales = UtilFunciones.ConvertirListaDataTable(valeLiberadoProductoQrDtos);
                        }
                        else
                        {
                            LimpiarControlsDatos();
                            // Uses the API's error text when a response exists, otherwise a
                            // generic message.
                            MessageBox.Show(response?.MensajeError ?? "Error al obtener datos", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                    }

                   

                    // Llenado del detalle de los vales llenando el grid Dgw
                    this.dgwDatos.Rows.Clear();
                    this.dgwProductos.Rows.Clear();

                    if (dtDatosVales != null && dtDatosVales.Rows.Count > 0)
                    {
                        int j = 0;
                        // Rows are added one at a time and addressed by the running index j. That
                        // index matches the new row because the grid was just cleared and users
                        // cannot add rows.
                        foreach (DataRow row1 in dtDatosVales.Rows)
                        {

                            //Adicionando filas
                            this.dgwDatos.Rows.Add();

                            dgwDatos.Rows[j].Cells["NroLiberado"].Value = row1["NumLiberado"].ToString();
                            dgwDatos.Rows[j].Cells["CodVale"].Value = row1["CodVale"].ToString();
                            dgwDatos.Rows[j].Cells["TipoVale"].Value = row1["Descripcion"].ToString();
                            dgwDatos.Rows[j].Cells["CodCliente"].Value = row1["CodCliente"].ToString();
                            dgwDatos.Rows[j].Cells["FechaExpiracion"].Value = Convert.ToDateTime(row1["FechaExpiracion"]).ToString("yyyy-MM-dd");
                            dgwDatos.Rows[j].Cells["FechaInicio"].Value = Convert.ToDateTime(row1["FechaInicio"]).ToString("yyyy-MM-dd");
                            dgwDatos.Rows[j].Cells["CodValeQR"].Value = row1["CodValeQr"].ToString();
                            dgwDatos.Rows[j].Cells["CodTipoVale"].Value = row1["CodTipoVale"].ToString();


                            // Overwritten on each pass, so lblValor ends up showing the last
                            // vale's Valor; for example, rows of 40 and 50 show 50.
                            ValorValeMonto = Convert.ToDecimal(row1["Valor"].ToString());
                            j++;
                        }

                        this.lblValor.Text = ValorValeMonto.ToString();
                        this.txtcantvales.Text = dtDatosVales.Rows.Count.ToString();

                        if (rbtProducto.Checked == true)
                        {
                            // Llenado del detalle de los vales llenando el grid dgwProductos---------------------
                            _ValeProductoDto = _ValesLiberadoManager.ObtenerProductosValesLiberados<ValeProductoDto>(sFechaInicio, sFechaExpiracion, codref, sValueCliente, Convert.ToInt32(sValueLiberado)).ToList();

                            // The product query is keyed by both dates, the reference, the client
                            // and the release number. Convert.ToInt32 throws on a non-numeric
                            // release number, and the outer catch reports it.
                            if (_ValeProductoDto != null && _ValeProductoDto.Count > 0)
                            {
                                var consultaAUX1 = _ValeProductoDto.ToList();
                                DataTable dtVales1 = UtilFunciones.ConvertirListaDataTable(consultaAUX1);
                                int xD = 0;

                                foreach (DataRow row1 in dtVales1.Rows)
                                {

                                    //Adicionando filas
                                    this.dgwProductos.Rows.Add();


                                    dgwProductos.Rows[xD].Cells["CodProducto"].Value = row1["CodProducto"].ToString();
                                    dgwProductos.Rows[xD].Cells["Articulo"].Value = row1["Articulo"].ToString();
                                    dgwProductos.Rows[xD].Cells["Cantidad"].Value = row1["Cantidad"].ToString();
                                    xD++;
                                }
                            }

                        }




                    }
                    else
                    {
                        this.txtcantvales.Text = "0";
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error al obtener datos: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    LimpiarControlsDatos();
                }
            }
            // Early returns above skip this increment; that no longer matters once the counter is
            // past 2.
            swPrimeraVez++;
        }
        #endregion

        #region Diseño del Form

        /// <summary>
        /// Disposes the designer's component container, when one exists and managed state is being
        /// released, before the base form disposes its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls and wires the events. rbtProducto is checked here
        /// before its own CheckedChanged handler is attached, so the form starts in product mode.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle estiloEncabezado = new DataGridViewCellStyle();
            DataGridViewCellStyle estiloCeldas = new DataGridViewCellStyle();
            DataGridViewCellStyle estiloEncabezadoFilas = new DataGridViewCellStyle();
            this.label16 = new Label();
            this.txtObservaciones = new TextBox();
            this.cmbNombreCliente = new ComboBox();
            this.label18 = new Label();
            this.label8 = new Label();
            this.txtPassword = new TextBox();
            this.label15 = new Label();
            this.label13 = new Label();
            this.txtcantvales = new TextBox();
            this.dtpfechafin = new DateTimePicker();
            this.label10 = new Label();
            this.label6 = new Label();
            this.label5 = new Label();
            this.gbxTipoVale = new GroupBox();
            this.rbtValor = new RadioButton();
            this.rbtProducto = new RadioButton();
            this.cmbFechaInicio = new ComboBox();
            this.dgwDatos = new DataGridView();
            this.NroLiberado = new DataGridViewTextBoxColumn();
            this.CodVale = new DataGridViewTextBoxColumn();
            this.TipoVale = new DataGridViewTextBoxColumn();
            this.CodCliente = new DataGridViewTextBoxColumn();
            this.FechaInicio = new DataGridViewTextBoxColumn();
            this.FechaExpiracion = new DataGridViewTextBoxColumn();
            this.CodValeQR = new DataGridViewTextBoxColumn();
            this.CodTipoVale = new DataGridViewTextBoxColumn();
            this.txtRazonSocial = new TextBox();
            this.txtTipoVale = new TextBox();
            this.btnImprimir = new Button();
            this.btnSalir = new Button();
            this.lblCodVale = new Label();
            this.dgwProductos = new DataGridView();
            this.CodProducto = new DataGridViewTextBoxColumn();
            this.Articulo = new DataGridViewTextBoxColumn();
            this.Cantidad = new DataGridViewTextBoxColumn();
            this.label1 = new Label();
            this.label2 = new Label();
            this.lblFacRespaldo = new Label();
            this.botnClose = new Button();
            this.lblValor = new Label();
            this.lblMonto = new Label();
            this.gbxTipoVale.SuspendLayout();
            ((ISupportInitialize)this.dgwDatos).BeginInit();
            ((ISupportInitialize)this.dgwProductos).BeginInit();
            this.SuspendLayout();
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.BackColor = Color.Transparent;
            this.label16.Location = new Point(130, 68);
            this.label16.Name = "label16";
            this.label16.Size = new Size(70, 13);
            this.label16.TabIndex = 126;
            this.label16.Text = "Razon Social";
            // 
            // txtObservaciones
            // 
            this.txtObservaciones.Location = new Point(206, 196);
            this.txtObservaciones.MaxLength = 150;
            this.txtObservaciones.Multiline = true;
            this.txtObservaciones.Name = "txtObservaciones";
            this.txtObservaciones.Size = new Size(339, 54);
            this.txtObservaciones.TabIndex = 8;
            // 
            // cmbNombreCliente
            // 
            this.cmbNombreCliente.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbNombreCliente.FormattingEnabled = true;
            this.cmbNombreCliente.Location = new Point(206, 33);
            this.cmbNombreCliente.Name = "cmbNombreCliente";
            this.cmbNombreCliente.Size = new Size(342, 21);
            this.cmbNombreCliente.TabIndex = 0;
            this.cmbNombreCliente.SelectedIndexChanged += new EventHandler(this.cmbNombreCliente_SelectedIndexChanged);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.BackColor = Color.Transparent;
            this.label18.Location = new Point(122, 211);
            this.label18.Name = "label18";
            this.label18.Size = new Size(78, 13);
            this.label18.TabIndex = 125;
            this.label18.Text = "Observaciones";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.BackColor = Color.Transparent;
            this.label8.Location = new Point(13, 350);
            this.label8.Name = "label8";
            this.label8.Size = new Size(129, 13);
            this.label8.TabIndex = 124;
            this.label8.Text = "Password de Autorizacion";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new Point(148, 347);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new Size(119, 20);
            this.txtPassword.TabIndex = 10;
            this.txtPassword.Validating += new CancelEventHandler(this.txtPassword_Validating);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.BackColor = Color.Transparent;
            this.label15.Location = new Point(161, 36);
            this.label15.Name = "label15";
            this.label15.Size = new Size(39, 13);
            this.label15.TabIndex = 119;
            this.label15.Text = "Cliente";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.BackColor = Color.Transparent;
            this.label13.Location = new Point(406, 143);
            this.label13.Name = "label13";
            this.label13.Size = new Size(93, 13);
            this.label13.TabIndex = 123;
            this.label13.Text = "Cantidad de Vales";
            // 
            // txtcantvales
            // 
            this.txtcantvales.Location = new Point(505, 141);
            this.txtcantvales.MaxLength = 4;
            this.txtcantvales.Name = "txtcantvales";
            this.txtcantvales.Size = new Size(42, 20);
            this.txtcantvales.TabIndex = 5;
            this.txtcantvales.Text = "0";
            this.txtcantvales.TextAlign = HorizontalAlignment.Right;
            // 
            // dtpfechafin
            // 
            this.dtpfechafin.Enabled = false;
            this.dtpfechafin.Format = DateTimePickerFormat.Short;
            this.dtpfechafin.Location = new Point(206, 170);
            this.dtpfechafin.Name = "dtpfechafin";
            this.dtpfechafin.Size = new Size(111, 20);
            this.dtpfechafin.TabIndex = 6;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.BackColor = Color.Transparent;
            this.label10.Location = new Point(336, 173);
            this.label10.Name = "label10";
            this.label10.Size = new Size(67, 13);
            this.label10.TabIndex = 122;
            this.label10.Text = "Tipo de Vale";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = Color.Transparent;
            this.label6.Location = new Point(135, 143);
            this.label6.Name = "label6";
            this.label6.Size = new Size(65, 13);
            this.label6.TabIndex = 121;
            this.label6.Text = "Fecha Inicio";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = Color.Transparent;
            this.label5.Location = new Point(111, 173);
            this.label5.Name = "label5";
            this.label5.Size = new Size(89, 13);
            this.label5.TabIndex = 120;
            this.label5.Text = "Fecha Expiración";
            // 
            // gbxTipoVale
            // 
            this.gbxTipoVale.BackColor = Color.Transparent;
            this.gbxTipoVale.Controls.Add(this.rbtValor);
            this.gbxTipoVale.Controls.Add(this.rbtProducto);
            this.gbxTipoVale.Location = new Point(206, 87);
            this.gbxTipoVale.Name = "gbxTipoVale";
            this.gbxTipoVale.Size = new Size(187, 45);
            this.gbxTipoVale.TabIndex = 2;
            this.gbxTipoVale.TabStop = false;
            this.gbxTipoVale.Text = "Vale por";
            // 
            // rbtValor
            // 
            this.rbtValor.AutoSize = true;
            this.rbtValor.Location = new Point(118, 19);
            this.rbtValor.Name = "rbtValor";
            this.rbtValor.Size = new Size(49, 17);
            this.rbtValor.TabIndex = 1;
            this.rbtValor.Text = "Valor";
            this.rbtValor.UseVisualStyleBackColor = true;
            this.rbtValor.CheckedChanged += new EventHandler(this.rbtProducto_CheckedChanged);
            // 
            // rbtProducto
            // 
            this.rbtProducto.AutoSize = true;
            this.rbtProducto.Checked = true;
            this.rbtProducto.Location = new Point(28, 19);
            this.rbtProducto.Name = "rbtProducto";
            this.rbtProducto.Size = new Size(68, 17);
            this.rbtProducto.TabIndex = 0;
            this.rbtProducto.TabStop = true;
            this.rbtProducto.Text = "Producto";
            this.rbtProducto.UseVisualStyleBackColor = true;
            this.rbtProducto.CheckedChanged += new EventHandler(this.rbtProducto_CheckedChanged);
            // 
            // cmbFechaInicio
            // 
            this.cmbFechaInicio.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbFechaInicio.FormattingEnabled = true;
            this.cmbFechaInicio.Location = new Point(206, 140);
            this.cmbFechaInicio.Name = "cmbFechaInicio";
            this.cmbFechaInicio.Size = new Size(189, 21);
            this.cmbFechaInicio.TabIndex = 4;
            this.cmbFechaInicio.SelectedIndexChanged += new EventHandler(this.cmbFechaInicio_SelectedIndexChanged);
            // 
            // dgwDatos
            // 
            this.dgwDatos.AllowUserToAddRows = false;
            this.dgwDatos.AllowUserToDeleteRows = false;
            this.dgwDatos.AllowUserToOrderColumns = true;
            this.dgwDatos.BackgroundColor = Color.White;
            estiloEncabezado.Alignment = DataGridViewContentAlignment.MiddleLeft;
            estiloEncabezado.BackColor = SystemColors.Control;
            estiloEncabezado.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            estiloEncabezado.ForeColor = SystemColors.WindowText;
            estiloEncabezado.SelectionBackColor = SystemColors.Highlight;
            estiloEncabezado.SelectionForeColor = SystemColors.HighlightText;
            estiloEncabezado.WrapMode = DataGridViewTriState.True;
            this.dgwDatos.ColumnHeadersDefaultCellStyle = estiloEncabezado;
            this.dgwDatos.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgwDatos.Columns.AddRange(new DataGridViewColumn[] {
            this.NroLiberado,
            this.CodVale,
            this.TipoVale,
            this.CodCliente,
            this.FechaInicio,
            this.FechaExpiracion,
            this.CodValeQR,
            this.CodTipoVale});
            estiloCeldas.Alignment = DataGridViewContentAlignment.MiddleLeft;
            estiloCeldas.BackColor = SystemColors.Window;
            estiloCeldas.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            estiloCeldas.ForeColor = SystemColors.ControlText;
            estiloCeldas.SelectionBackColor = SystemColors.Highlight;
            estiloCeldas.SelectionForeColor = SystemColors.HighlightText;
            estiloCeldas.WrapMode = DataGridViewTriState.False;
            this.dgwDatos.DefaultCellStyle = estiloCeldas;
            this.dgwDatos.Location = new Point(16, 373);
            this.dgwDatos.Name = "dgwDatos";
            this.dgwDatos.ReadOnly = true;
            estiloEncabezadoFilas.Alignment = DataGridViewContentAlignment.MiddleLeft;
            estiloEncabezadoFilas.BackColor = SystemColors.Control;
            estiloEncabezadoFilas.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            estiloEncabezadoFilas.ForeColor = SystemColors.WindowText;
            estiloEncabezadoFilas.SelectionBackColor = SystemColors.Highlight;
            estiloEncabezadoFilas.SelectionForeColor = SystemColors.HighlightText;
            estiloEncabezadoFilas.WrapMode = DataGridViewTriState.True;
            this.dgwDatos.RowHeadersDefaultCellStyle = estiloEncabezadoFilas;
            this.dgwDatos.Size = new Size(630, 273);
            this.dgwDatos.TabIndex = 11;
            // 
            // NroLiberado
            // 
            this.NroLiberado.HeaderText = "Nro Liberado";
            this.NroLiberado.Name = "NroLiberado";
            this.NroLiberado.ReadOnly = true;
            this.NroLiberado.Resizable = DataGridViewTriState.False;
            this.NroLiberado.Width = 70;
            // 
            // CodVale
            // 
            this.CodVale.HeaderText = "Codigo Vale";
            this.CodVale.Name = "CodVale";
            this.CodVale.ReadOnly = true;
            this.CodVale.Resizable = DataGridViewTriState.False;
            this.CodVale.Width = 70;
            // 
            // TipoVale
            // 
            this.TipoVale.HeaderText = "Tipo Vale";
            this.TipoVale.Name = "TipoVale";
            this.TipoVale.ReadOnly = true;
            this.TipoVale.Resizable = DataGridViewTriState.False;
            this.TipoVale.Width = 150;
            // 
            // CodCliente
            // 
            this.CodCliente.HeaderText = "Cod. Cliente";
            this.CodCliente.Name = "CodCliente";
            this.CodCliente.ReadOnly = true;
            this.CodCliente.Resizable = DataGridViewTriState.False;
            this.CodCliente.Width = 70;
            // 
            // FechaInicio
            // 
            this.FechaInicio.HeaderText = "Fecha Inicio";
            this.FechaInicio.Name = "FechaInicio";
            this.FechaInicio.ReadOnly = true;
            this.FechaInicio.Resizable = DataGridViewTriState.False;
            // 
            // FechaExpiracion
            // 
            this.FechaExpiracion.HeaderText = "Fecha Expiracion";
            this.FechaExpiracion.Name = "FechaExpiracion";
            this.FechaExpiracion.ReadOnly = true;
            this.FechaExpiracion.Resizable = DataGridViewTriState.False;
            // 
            // CodValeQR
            // 
            this.CodValeQR.HeaderText = "CodValeQR";
            this.CodValeQR.Name = "CodValeQR";
            this.CodValeQR.ReadOnly = true;
            // 
            // CodTipoVale
            // 
            this.CodTipoVale.HeaderText = "CodTipoVale";
            this.CodTipoVale.Name = "CodTipoVale";
            this.CodTipoVale.ReadOnly = true;
            // 
            // txtRazonSocial
            // 
            this.txtRazonSocial.Location = new Point(206, 65);
            this.txtRazonSocial.Name = "txtRazonSocial";
            this.txtRazonSocial.Size = new Size(342, 20);
            this.txtRazonSocial.TabIndex = 1;
            // 
            // txtTipoVale
            // 
            this.txtTipoVale.Location = new Point(409, 170);
            this.txtTipoVale.Name = "txtTipoVale";
            this.txtTipoVale.Size = new Size(138, 20);
            this.txtTipoVale.TabIndex = 7;
            // 
            // btnImprimir
            // 
            this.btnImprimir.Enabled = false;
            this.btnImprimir.Location = new Point(183, 648);
            this.btnImprimir.Name = "btnImprimir";
            this.btnImprimir.Size = new Size(75, 23);
            this.btnImprimir.TabIndex = 12;
            this.btnImprimir.Text = "&Imprimir";
            this.btnImprimir.UseVisualStyleBackColor = true;
            this.btnImprimir.Click += new EventHandler(this.btnImprimir_Click);
            // 
            // btnSalir
            // 
            this.btnSalir.Location = new Point(400, 648);
            this.btnSalir.Name = "btnSalir";
            this.btnSalir.Size = new Size(75, 23);
            this.btnSalir.TabIndex = 13;
            this.btnSalir.Text = "&Salir";
            this.btnSalir.UseVisualStyleBackColor = true;
            this.btnSalir.Click += new EventHandler(this.btnSalir_Click);
            // 
            // lblCodVale
            // 
            this.lblCodVale.BackColor = Color.Transparent;
            this.lblCodVale.BorderStyle = BorderStyle.Fixed3D;
            this.lblCodVale.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblCodVale.Location = new Point(402, 107);
            this.lblCodVale.Name = "lblCodVale";
            this.lblCodVale.Size = new Size(52, 23);
            this.lblCodVale.TabIndex = 3;
            // 
            // dgwProductos
            // 
            this.dgwProductos.AllowUserToAddRows = false;
            this.dgwProductos.AllowUserToDeleteRows = false;
            this.dgwProductos.AllowUserToOrderColumns = true;
            this.dgwProductos.BackgroundColor = Color.White;
            this.dgwProductos.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgwProductos.Columns.AddRange(new DataGridViewColumn[] {
            this.CodProducto,
            this.Articulo,
            this.Cantidad});
            this.dgwProductos.Location = new Point(59, 256);
            this.dgwProductos.Name = "dgwProductos";
            this.dgwProductos.ReadOnly = true;
            this.dgwProductos.Size = new Size(551, 82);
            this.dgwProductos.TabIndex = 9;
            // 
            // CodProducto
            // 
            this.CodProducto.HeaderText = "Codigo";
            this.CodProducto.Name = "CodProducto";
            this.CodProducto.ReadOnly = true;
            this.CodProducto.Resizable = DataGridViewTriState.False;
            this.CodProducto.Width = 70;
            // 
            // Articulo
            // 
            this.Articulo.HeaderText = "Articulo";
            this.Articulo.Name = "Articulo";
            this.Articulo.ReadOnly = true;
            this.Articulo.Resizable = DataGridViewTriState.False;
            this.Articulo.Width = 350;
            // 
            // Cantidad
            // 
            this.Cantidad.HeaderText = "Cantidad";
            this.Cantidad.Name = "Cantidad";
            this.Cantidad.ReadOnly = true;
            this.Cantidad.Width = 70;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = Color.Transparent;
            this.label1.Location = new Point(399, 91);
            this.label1.Name = "label1";
            this.label1.Size = new Size(31, 13);
            this.label1.TabIndex = 127;
            this.label1.Text = "Serie";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = Color.Transparent;
            this.label2.Location = new Point(464, 91);
            this.label2.Name = "label2";
            this.label2.Size = new Size(91, 13);
            this.label2.TabIndex = 128;
            this.label2.Text = "Factura Respaldo";
            // 
            // lblFacRespaldo
            // 
            this.lblFacRespaldo.BackColor = Color.Transparent;
            this.lblFacRespaldo.BorderStyle = BorderStyle.Fixed3D;
            this.lblFacRespaldo.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblFacRespaldo.Location = new Point(467, 107);
            this.lblFacRespaldo.Name = "lblFacRespaldo";
            this.lblFacRespaldo.Size = new Size(78, 23);
            this.lblFacRespaldo.TabIndex = 129;
            // 
            // botnClose
            // 
            this.botnClose.BackColor = Color.FromArgb(255, 190, 70);
            this.botnClose.FlatAppearance.BorderSize = 0;
            this.botnClose.FlatStyle = FlatStyle.Flat;
            this.botnClose.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.botnClose.ForeColor = Color.WhiteSmoke;
            this.botnClose.Location = new Point(0, 0);
            this.botnClose.Name = "botnClose";
            this.botnClose.Size = new Size(658, 26);
            this.botnClose.TabIndex = 181;
            this.botnClose.Text = "Reimpresión de Vales                                              X";
            this.botnClose.TextAlign = ContentAlignment.MiddleRight;
            this.botnClose.UseVisualStyleBackColor = false;
            this.botnClose.Click += new EventHandler(this.btnSalir_Click);
            // 
            // lblValor
            // 
            this.lblValor.BackColor = Color.Transparent;
            this.lblValor.BorderStyle = BorderStyle.Fixed3D;
            this.lblValor.Font = new Font("Microsoft Sans Serif", 15.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblValor.Location = new Point(27, 91);
            this.lblValor.Name = "lblValor";
            this.lblValor.Size = new Size(86, 54);
            this.lblValor.TabIndex = 182;
            this.lblValor.TextAlign = ContentAlignment.MiddleCenter;
            this.lblValor.Visible = false;
            // 
            // lblMonto
            // 
            this.lblMonto.AutoSize = true;
            this.lblMonto.BackColor = Color.Transparent;
            this.lblMonto.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblMonto.Location = new Point(40, 68);
            this.lblMonto.Name = "lblMonto";
            this.lblMonto.Size = new Size(59, 20);
            this.lblMonto.TabIndex = 183;
            this.lblMonto.Text = "Monto";
            this.lblMonto.Visible = false;
            // 
            // ReimpresionVales
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = global::Soltenix.App.Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(658, 675);
            this.ControlBox = false;
            this.Controls.Add(this.lblMonto);
            this.Controls.Add(this.lblValor);
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.lblFacRespaldo);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dgwProductos);
            this.Controls.Add(this.lblCodVale);
            this.Controls.Add(this.btnSalir);
            this.Controls.Add(this.btnImprimir);
            this.Controls.Add(this.txtTipoVale);
            this.Controls.Add(this.txtRazonSocial);
            this.Controls.Add(this.dgwDatos);
            this.Controls.Add(this.cmbFechaInicio);
            this.Controls.Add(this.gbxTipoVale);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.txtObservaciones);
            this.Controls.Add(this.cmbNombreCliente);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.txtcantvales);
            this.Controls.Add(this.dtpfechafin);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReimpresionVales";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.ReimpresionVales_FormClosing);
            this.Load += new EventHandler(this.ReimpresionVales_Load);
            this.gbxTipoVale.ResumeLayout(false);
            this.gbxTipoVale.PerformLayout();
            ((ISupportInitialize)this.dgwDatos).EndInit();
            ((ISupportInitialize)this.dgwProductos).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }
}
