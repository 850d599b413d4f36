/*
 * Runs the filter screen for released-voucher reports. On Load it fetches products, customers and
 * branches through the managers, binds them into combos, and sets the expiry date from the server.
 * Radio-button handlers enable or disable filter groups and swap which branch combo is visible,
 * the customer combos keep each other in step by customer code, and swProducto tracks the product
 * filter. Procesar reads the visible branch combo, picks one manager call from the type, status,
 * date mode and customer choice, turns the list into a DataTable and, when it has rows, opens a
 * report viewer under the MDI parent. Closing the form restores the menu that opened it through
 * static members of other forms.
 */
namespace Soltenix.App.Formularios.Vales
{
    using Soltenix.App.AppCode;
    using Soltenix.App.Formularios.RportesCrystal;
    using Soltenix.Comun.Utils;
    using Soltenix.Gestor.Managers;
    using Soltenix.Poco.Modelos;
    using Soltenix.Poco.Modelos.Ventas;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// Report filter screen for released vouchers. It builds one report from the type, status,
    /// branch, date, customer and product filters, or it hands off to the price-by-product screen.
    /// </summary>
    public class ReporteVales : Form
    {
        /// <summary>
        /// Declared apart from the other controls but built in InitializeComponent like them. When
        /// it is checked, Procesar skips both report branches and only opens
        /// ReporteValesPrecioProducto.
        /// </summary>
        private RadioButton rbtValesProductoPrecio;
        /// <summary>
        /// Set in the constructor to the most recently created instance. Nothing in this class
        /// clears it, so it still holds the form after the form closes.
        /// </summary>
        public static ReporteVales SMReporteVales;

        /// <summary>
        /// InitializeComponent must run first so the controls exist. The managers are created here,
        /// but no data is fetched until Load, so the three lists stay null until the form is shown.
        /// </summary>
        public ReporteVales()
        {
            this.InitializeComponent();
            // Other forms can reach this screen through the static field. Creating a second
            // instance replaces the reference to the first.
            SMReporteVales = this;
            this._ConfiguracionManager = new ConfiguracionManager();
            this._ValesLiberadoManager = new ValesLiberadoManager();
            this._StockManager = new StockManager();
            this._ClientesCuentasPorCobrarManager = new ClientesCuentasPorCobrarManager();
            this._SucursalesManager = new SucursalesManager();
        }

        /// <summary>
        /// Both Cancelar and the title-bar button botnClose are wired to this handler, so either
        /// one closes the form and runs ReporteVales_FormClosing to restore the calling menu.
        /// </summary>
        private void btnCancelar_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        /// <summary>
        /// Each status/date/customer combination is a separate manager call. Collected passes
        /// (true, false) in the two flags, uncollected passes (false, false) and cancelled passes
        /// (false, true). "All customers" sends "" as the customer code. The product variant also
        /// passes swProducto, where "" means all products.
        /// </summary>
        private void btnProcesar_Click(object sender, EventArgs e)
        {
            // Starts as an empty table so the Rows.Count checks below still work when no status
            // radio is checked and no manager call is made.
            DataTable dataSource = new DataTable();
            // This throws if the branch list is empty, because SelectedValue is then null.
            string codigoSucursal = this.cmbSucursal.SelectedValue.ToString();
            codigoSucursal = "0" + codigoSucursal;
            // Only one branch combo is visible at a time. The status radios swap them, so the
            // visible one supplies the branch code.
            if (this.cmbSucursal.Visible)
            {
                // SelectedValue is the CodSucursal column of the selected row, because the binding
                // methods set ValueMember to that column.
                codigoSucursal = this.cmbSucursal.SelectedValue.ToString();
            }
            if (this.cmbSucursalNoCobrados.Visible)
            {
                codigoSucursal = this.cmbSucursalNoCobrados.SelectedValue.ToString();
            }
            // This reads only the visible combo. If it shows CONSOLIDADO, an empty branch code is
            // sent.
            if ((this.cmbSucursal.Visible && this.cmbSucursal.Text == "CONSOLIDADO") || (this.cmbSucursalNoCobrados.Visible && this.cmbSucursalNoCobrados.Text == "CONSOLIDADO"))
            {
                codigoSucursal = "";
            }
            if (this.rbtValesValor.Checked)
            {
                if (this.rbtnCobrados.Checked)
                {
                    // With the expiry option checked, only the expiry date is sent. Otherwise the
                    // start/end range is sent. The two options share a group, so exactly one of
                    // them applies.
                    if (this.rbtnVencimiento.Checked)
                    {
                        if (this.rbtnElejirClientes.Checked)
                        {
                            // The customer code comes from the text of cmbCodCliente. That combo
                            // displays and stores the same CodCliente column, so its text and
                            // value match.
                            dataSource = UtilFunciones.ConvertirListaDataTable<ValeLiberadoReporteDto>(Enumerable.ToList<ValeLiberadoReporteDto>(this._ValesLiberadoManager.ValesValorVencimientoReport<ValeLiberadoReporteDto>(this.dtpFechaVencimiento.Value, true, codigoSucursal, this.cmbCodCliente.Text, false)));
                        }
                        else
                        {
                            dataSource = UtilFunciones.ConvertirListaDataTable<ValeLiberadoReporteDto>(Enumerable.ToList<ValeLiberadoReporteDto>(this._ValesLiberadoManager.ValesValorVencimientoReport<ValeLiberadoReporteDto>(this.dtpFechaVencimiento.Value, true, codigoSucursal, "", false)));
                        }
                    }
                    else if (this.rbtnElejirClientes.Checked)
                    {
                        dataSource = UtilFunciones.ConvertirListaDataTable<ValeLiberadoReporteDto>(Enumerable.ToList<ValeLiberadoReporteDto>(this._ValesLiberadoManager.ValesValorReport<ValeLiberadoReporteDto>(this.dtpfechainicio.Value, this.dtpfechafin.Value, true, codigoSucursal, this.cmbCodCliente.Text, false)));
                    }
                    else
                    {
                        dataSource = UtilFunciones.ConvertirListaDataTable<ValeLiberadoReporteDto>(Enumerable.ToList<ValeLiberadoReporteDto>(this._ValesLiberadoManager.ValesValorReport<ValeLiberadoReporteDto>(this.dtpfechainicio.Value, this.dtpfechafin.Value, true, codigoSucursal, "", false)));
                    }
                }
                // The status radios share one group box and the "Ambos" option is hidden, so at
                // most one of these blocks runs. If none runs, dataSource stays the empty table
                // created above.
                if (this.rbtnNoCobrados.Checked)
                {
                    if (this.rbtnVencimiento.Checked)
                    {
                        if (this.rbtnElejirClientes.Checked)
                        {
                            dataSource = UtilFunciones.ConvertirListaDataTable<ValeLiberadoReporteDto>(Enumerable.ToList<ValeLiberadoReporteDto>(this._ValesLiberadoManager.ValesValorVencimientoReport<ValeLiberadoReporteDto>(this.dtpFechaVencimiento.Value, false, codigoSucursal, this.cmbCodCliente.Text, false)));
                        }
                        else
                        {
                            dataSource = UtilFunciones.ConvertirListaDataTable<ValeLiberadoReporteDto>(Enumerable.ToList<ValeLiberadoReporteDto>(this._ValesLiberadoManager.ValesValorVencimientoReport<ValeLiberadoReporteDto>(this.dtpFechaVencimiento.Value, false, codigoSucursal, "", false)));
                        }
                    }
                    else if (this.rbtnElejirClientes.Checked)
                    {
                        dataSource = UtilFunciones.ConvertirListaDataTable<ValeLiberadoReporteDto>(Enumerable.ToList<ValeLiberadoReporteDto>(this._ValesLiberadoManager.ValesValorReport<ValeLiberadoReporteDto>(this.dtpfechainicio.Value, this.dtpfechafin.Value, false, codigoSucursal, this.cmbCodCliente.Text, false)));
                    }
                    else
                    {
                        dataSource = UtilFunciones.ConvertirListaDataTable<ValeLiberadoReporteDto>(Enumerable.ToList<ValeLiberadoReporteDto>(this._ValesLiberadoManager.ValesValorReport<ValeLiberadoReporteDto>(this.dtpfechainicio.Value, this.dtpfechafin.Value, false, codigoSucursal, "", false)));
                    }
                }
                if (this.rbtnAnulados.Checked)
                {
                    if (this.rbtnVencimiento.Checked)
                    {
                        if (this.rbtnElejirClientes.Checked)
                        {
                            dataSource = UtilFunciones.ConvertirListaDataTable<ValeLiberadoReporteDto>(Enumerable.ToList<ValeLiberadoReporteDto>(this._ValesLiberadoManager.ValesValorVencimientoReport<ValeLiberadoReporteDto>(this.dtpFechaVencimiento.Value, false, codigoSucursal, this.cmbCodCliente.Text, true)));
                        }
                        else
                        {
                            dataSource = UtilFunciones.ConvertirListaDataTable<ValeLiberadoReporteDto>(Enumerable.ToList<ValeLiberadoReporteDto>(this._ValesLiberadoManager.ValesValorVencimientoReport<ValeLiberadoReporteDto>(this.dtpFechaVencimiento.Value, false, codigoSucursal, "", true)));
                        }
                    }
                    else if (this.rbtnElejirClientes.Checked)
                    {
                        dataSource = UtilFunciones.ConvertirListaDataTable<ValeLiberadoReporteDto>(Enumerable.ToList<ValeLiberadoReporteDto>(this._ValesLiberadoManager.ValesValorReport<ValeLiberadoReporteDto>(this.dtpfechainicio.Value, this.dtpfechafin.Value, false, codigoSucursal, this.cmbCodCliente.Text, true)));
                    }
                    else
                    {
                        dataSource = UtilFunciones.ConvertirListaDataTable<ValeLiberadoReporteDto>(Enumerable.ToList<ValeLiberadoReporteDto>(this._ValesLiberadoManager.ValesValorReport<ValeLiberadoReporteDto>(this.dtpfechainicio.Value, this.dtpfechafin.Value, false, codigoSucursal, "", true)));
                    }
                }
                // An empty result shows a message instead of opening a blank viewer.
                if (dataSource.Rows.Count > 0)
                {
                    // Each run creates a new viewer and a new report object. The DataTable is
                    // bound to the report before the viewer receives it, and the viewer is opened
                    // with this form's MdiParent.
                    ReporteViwer viwer = new ReporteViwer();
                    crtValesLiberadosValor valor = new crtValesLiberadosValor();
                    valor.SetDataSource(dataSource);
                    viwer.crystalReportViewer1.ReportSource = valor;
                    UtilFunciones.EjecutarForm(base.MdiParent, viwer);
                }
                else
                {
                    MessageBox.Show("No existen datos para el Reporte");
                }
            }
            // This branch differs from the value branch only in the manager methods, the extra
            // swProducto argument and the report class.
            if (this.rbtValesProductos.Checked)
            {
                if (this.rbtnCobrados.Checked)
                {
                    if (this.rbtnVencimiento.Checked)
                    {
                        if (this.rbtnElejirClientes.Checked)
                        {
                            dataSource = UtilFunciones.ConvertirListaDataTable<ValeLiberadoReporteDto>(Enumerable.ToList<ValeLiberadoReporteDto>(this._ValesLiberadoManager.ValesProducVencimientoReport<ValeLiberadoReporteDto>(this.dtpFechaVencimiento.Value, true, codigoSucursal, this.cmbCodCliente.Text, false, this.swProducto)));
                        }
                        else
                        {
                            dataSource = UtilFunciones.ConvertirListaDataTable<ValeLiberadoReporteDto>(Enumerable.ToList<ValeLiberadoReporteDto>(this._ValesLiberadoManager.ValesProducVencimientoReport<ValeLiberadoReporteDto>(this.dtpFechaVencimiento.Value, true, codigoSucursal, "", false, this.swProducto)));
                        }
                    }
                    else if (this.rbtnElejirClientes.Checked)
                    {
                        // Range mode with a chosen customer for product vouchers. The arguments
                        // are start, end, the collected flag, branch code, customer code, the
                        // cancelled flag and the product filter, in that order.
                        dataSource = UtilFunciones.ConvertirListaDataTable<ValeLiberadoReporteDto>(Enumerable.ToList<ValeLiberadoReporteDto>(this._ValesLiberadoManager.ValesProducReport<ValeLiberadoReporteDto>(this.dtpfechainicio.Value, this.dtpfechafin.Value, true, codigoSucursal, this.cmbCodCliente.Text, false, this.swProducto)));
                    }
                    else
                    {
                        dataSource = UtilFunciones.ConvertirListaDataTable<ValeLiberadoReporteDto>(Enumerable.ToList<ValeLiberadoReporteDto>(this._ValesLiberadoManager.ValesProducReport<ValeLiberadoReporteDto>(this.dtpfechainicio.Value, this.dtpfechafin.Value, true, codigoSucursal, "", false, this.swProducto)));
                    }
                }
                if (this.rbtnNoCobrados.Checked)
                {
                    if (this.rbtnVencimiento.Checked)
                    {
                        if (this.rbtnElejirClientes.Checked)
                        {
                            dataSource = UtilFunciones.ConvertirListaDataTable<ValeLiberadoReporteDto>(Enumerable.ToList<ValeLiberadoReporteDto>(this._ValesLiberadoManager.ValesProducVencimientoReport<ValeLiberadoReporteDto>(this.dtpFechaVencimiento.Value, false, codigoSucursal, this.cmbCodCliente.Text, false, this.swProducto)));
                        }
                        else
                        {
                            dataSource = UtilFunciones.ConvertirListaDataTable<ValeLiberadoReporteDto>(Enumerable.ToList<ValeLiberadoReporteDto>(this._ValesLiberadoManager.ValesProducVencimientoReport<ValeLiberadoReporteDto>(this.dtpFechaVencimiento.Value, false, codigoSucursal, "", false, this.swProducto)));
                        }
                    }
                    else if (this.rbtnElejirClientes.Checked)
                    {
                        dataSource = UtilFunciones.ConvertirListaDataTable<ValeLiberadoReporteDto>(Enumerable.ToList<ValeLiberadoReporteDto>(this._ValesLiberadoManager.ValesProducReport<ValeLiberadoReporteDto>(this.dtpfechainicio.Value, this.dtpfechafin.Value, false, codigoSucursal, this.cmbCodCliente.Text, false, this.swProducto)));
                    }
                    else
                    {
                        dataSource = UtilFunciones.ConvertirListaDataTable<ValeLiberadoReporteDto>(Enumerable.ToList<ValeLiberadoReporteDto>(this._ValesLiberadoManager.ValesProducReport<ValeLiberadoReporteDto>(this.dtpfechainicio.Value, this.dtpfechafin.Value, false, codigoSucursal, "", false, this.swProducto)));
                    }
                }
                if (this.rbtnAnulados.Checked)
                {
                    if (this.rbtnVencimiento.Checked)
                    {
                        if (this.rbtnElejirClientes.Checked)
                        {
                            dataSource = UtilFunciones.ConvertirListaDataTable<ValeLiberadoReporteDto>(Enumerable.ToList<ValeLiberadoReporteDto>(this._ValesLiberadoManager.ValesProducVencimientoReport<ValeLiberadoReporteDto>(this.dtpFechaVencimiento.Value, false, codigoSucursal, this.cmbCodCliente.Text, true, this.swProducto)));
                        }
                        else
                        {
                            dataSource = UtilFunciones.ConvertirListaDataTable<ValeLiberadoReporteDto>(Enumerable.ToList<ValeLiberadoReporteDto>(this._ValesLiberadoManager.ValesProducVencimientoReport<ValeLiberadoReporteDto>(this.dtpFechaVencimiento.Value, false, codigoSucursal, "", true, this.swProducto)));
                        }
                    }
                    else if (this.rbtnElejirClientes.Checked)
                    {
                        dataSource = UtilFunciones.ConvertirListaDataTable<ValeLiberadoReporteDto>(Enumerable.ToList<ValeLiberadoReporteDto>(this._ValesLiberadoManager.ValesProducReport<ValeLiberadoReporteDto>(this.dtpfechainicio.Value, this.dtpfechafin.Value, false, codigoSucursal, this.cmbCodCliente.Text, true, this.swProducto)));
                    }
                    else
                    {
                        dataSource = UtilFunciones.ConvertirListaDataTable<ValeLiberadoReporteDto>(Enumerable.ToList<ValeLiberadoReporteDto>(this._ValesLiberadoManager.ValesProducReport<ValeLiberadoReporteDto>(this.dtpfechainicio.Value, this.dtpfechafin.Value, false, codigoSucursal, "", true, this.swProducto)));
                    }
                }
                if (dataSource.Rows.Count > 0)
                {
                    ReporteViwer viwer = new ReporteViwer();
                    // The product layout receives the same ValeLiberadoReporteDto columns that the
                    // value layout gets above. Only the report class differs.
                    crtValesLiberadosProd prod = new crtValesLiberadosProd();
                    prod.SetDataSource(dataSource);
                    viwer.crystalReportViewer1.ReportSource = prod;
                    UtilFunciones.EjecutarForm(base.MdiParent, viwer);
                }
                else
                {
                    MessageBox.Show("No existen datos para el Reporte");
                }
            }
            // This screen is hidden, not closed, so FormClosing and its menu restore do not run at
            // this point.
            if (this.rbtValesProductoPrecio.Checked)
            {
                // With Producto Precio checked, the data and viewer code above is skipped. The new
                // screen opens under the same MdiParent, and this one stays in memory, hidden.
                ReporteValesPrecioProducto frm = new ReporteValesPrecioProducto();
                UtilFunciones.EjecutarForm(base.MdiParent, frm);
                base.Visible = false;
            }
        }

        /// <summary>
        /// The three customer combos are kept in step by CodCliente. SelectedIndexChanged fires
        /// only when the index actually changes, so setting a combo to the value it already has
        /// does not call back into these handlers again.
        /// </summary>
        private void cmbCodCliente_SelectedIndexChanged(object sender, EventArgs e)
        {
            // No syncing is done while the code combo has no items, for example when the customer
            // list is empty.
            if (this.cmbCodCliente.Items.Count > 0)
            {
                // All three customer combos use CodCliente as ValueMember, so passing the value
                // straight through selects the same customer's row in each.
                this.cmbNombreCliente.SelectedValue = this.cmbCodCliente.SelectedValue;
                this.cmbRazonSocial.SelectedValue = this.cmbCodCliente.SelectedValue;
            }
        }

        /// <summary>
        /// Unlike the code combo's handler, this one looks up the selected code in _ClientexCobrar
        /// and assigns the code from the matching row, rather than passing SelectedValue through
        /// directly.
        /// </summary>
        private void cmbNombreCliente_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.cmbNombreCliente.Items.Count > 0)
            {
                // The rows are matched by code. If there is no match, the other combos keep their
                // selection. Duplicate codes set the same value repeatedly.
                DataTable table = UtilFunciones.ConvertirListaDataTable<ClientesCuentasPorCobrarLista>(Enumerable.ToList<ClientesCuentasPorCobrarLista>(Enumerable.Where<ClientesCuentasPorCobrarLista>(this._ClientexCobrar, c => c.CodCliente == this.cmbNombreCliente.SelectedValue.ToString())));
                for (int i = 0; i <= (table.Rows.Count - 1); i++)
                {
                    this.cmbCodCliente.SelectedValue = table.Rows[i]["CodCliente"].ToString();
                    this.cmbRazonSocial.SelectedValue = table.Rows[i]["CodCliente"].ToString();
                }
            }
        }

        /// <summary>
        /// The product radios share a group, so checking one unchecks the other. swProducto takes
        /// the selected product code only when a single product is chosen.
        /// </summary>
        private void cmbProductos_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            if (this.rbtnTodosProductos.Checked)
            {
                this.rbtnElejirProductos.Checked = false;
            }
            else
            {
                this.rbtnElejirProductos.Checked = true;
            }
            // This throws if the product list is empty, because SelectedValue is then null.
            if (this.rbtnElejirProductos.Checked)
            {
                this.swProducto = this.cmbProductos.SelectedValue.ToString();
            }
        }

        /// <summary>
        /// Mirrors the name combo's handler for the business-name combo. It updates the code and
        /// name combos from the row whose CodCliente matches.
        /// </summary>
        private void cmbRazonSocial_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.cmbRazonSocial.Items.Count > 0)
            {
                DataTable table = UtilFunciones.ConvertirListaDataTable<ClientesCuentasPorCobrarLista>(Enumerable.ToList<ClientesCuentasPorCobrarLista>(Enumerable.Where<ClientesCuentasPorCobrarLista>(this._ClientexCobrar, c => c.CodCliente == this.cmbRazonSocial.SelectedValue.ToString())));
                for (int i = 0; i <= (table.Rows.Count - 1); i++)
                {
                    this.cmbCodCliente.SelectedValue = table.Rows[i]["CodCliente"].ToString();
                    this.cmbNombreCliente.SelectedValue = table.Rows[i]["CodCliente"].ToString();
                }
            }
        }

        /// <summary>
        /// The end date can never be earlier than the start date. If MinDate is raised above the
        /// current value, DateTimePicker moves the value up to MinDate.
        /// </summary>
        private void dtpfechafin_ValueChanged(object sender, EventArgs e)
        {
            // Example: if the start is moved to day 10 while the end shows day 5, MinDate becomes
            // day 10 and the end value is raised to day 10.
            this.dtpfechafin.MinDate = this.dtpfechainicio.Value;
            // Changing either range date switches the filter to range mode.
            this.rbtnRango.Checked = true;
        }

        private void dtpfechainicio_ValueChanged(object sender, EventArgs e)
        {
            // Raising MinDate here can move dtpfechafin's value. That raises its own ValueChanged,
            // which only assigns the same MinDate again.
            this.dtpfechafin.MinDate = this.dtpfechainicio.Value;
            this.rbtnRango.Checked = true;
        }

        private void dtpFechaVencimiento_ValueChanged(object sender, EventArgs e)
        {
            // Changing the expiry date switches the filter to expiry mode. This also happens in
            // Load when the server date is assigned.
            this.rbtnVencimiento.Checked = true;
        }

        /// <summary>
        /// The code and name combos use CodCliente as their value. The sync handlers depend on
        /// this.
        /// </summary>
        private void obtieneCodClientes()
        {
            // Each binding method converts the list into a new DataTable, so the three customer
            // combos keep separate positions and can be set one by one.
            DataTable dataSource = UtilFunciones.ConvertirListaDataTable<ClientesCuentasPorCobrarLista>(Enumerable.ToList<ClientesCuentasPorCobrarLista>(this._ClientexCobrar));
            // DataSource is assigned before ValueMember and DisplayMember, so the combo may raise
            // SelectedIndexChanged while it is still bound to whole rows.
            this.cmbCodCliente.DataSource = dataSource;
            // Columns["..."] returns null when the column is missing, so a renamed DTO property
            // fails here with a NullReferenceException.
            this.cmbCodCliente.ValueMember = dataSource.Columns["CodCliente"].ColumnName;
            this.cmbCodCliente.DisplayMember = dataSource.Columns["CodCliente"].ColumnName;
        }

        private void obtieneNombreClientes()
        {
            // Shows the Nombres column, while the value stays CodCliente as the sync handlers
            // need.
            DataTable dataSource = UtilFunciones.ConvertirListaDataTable<ClientesCuentasPorCobrarLista>(Enumerable.ToList<ClientesCuentasPorCobrarLista>(this._ClientexCobrar));
            this.cmbNombreCliente.DataSource = dataSource;
            this.cmbNombreCliente.ValueMember = dataSource.Columns["CodCliente"].ColumnName;
            this.cmbNombreCliente.DisplayMember = dataSource.Columns["Nombres"].ColumnName;
        }

        private void obtieneProductos()
        {
            // Products come from _StockProducto, which Load fills. The value column is
            // CodProducto, the code swProducto receives, and the text shown is Articulo.
            DataTable dataSource = UtilFunciones.ConvertirListaDataTable<StockLista>(Enumerable.ToList<StockLista>(this._StockProducto));
            this.cmbProductos.DataSource = dataSource;
            this.cmbProductos.ValueMember = dataSource.Columns["CodProducto"].ColumnName;
            this.cmbProductos.DisplayMember = dataSource.Columns["Articulo"].ColumnName;
        }

        private void obtieneRazonSocialClientes()
        {
            // Shows RazonSocial with CodCliente as the value, matching the other two customer
            // combos.
            DataTable dataSource = UtilFunciones.ConvertirListaDataTable<ClientesCuentasPorCobrarLista>(Enumerable.ToList<ClientesCuentasPorCobrarLista>(this._ClientexCobrar));
            this.cmbRazonSocial.DataSource = dataSource;
            this.cmbRazonSocial.ValueMember = dataSource.Columns["CodCliente"].ColumnName;
            this.cmbRazonSocial.DisplayMember = dataSource.Columns["RazonSocial"].ColumnName;
        }

        /// <summary>
        /// Each branch combo gets its own DataTable. Two combos bound to one source would share a
        /// CurrencyManager position, and then the selections could not differ.
        /// </summary>
        private void obtieneSucursalesConsolidado()
        {
            // Fills the branch combo that collected and cancelled reports use. An entry shown as
            // CONSOLIDADO makes Procesar send an empty branch code.
            DataTable dataSource = UtilFunciones.ConvertirListaDataTable<SucursalLista>(Enumerable.ToList<SucursalLista>(this._Sucursales));
            this.cmbSucursal.DataSource = dataSource;
            this.cmbSucursal.ValueMember = dataSource.Columns["CodSucursal"].ColumnName;
            this.cmbSucursal.DisplayMember = dataSource.Columns["NombreSucursal"].ColumnName;
        }

        private void obtieneSucursalesConsolidadoNoCobrados()
        {
            // The uncollected-status combo gets the same branch list, but it stays hidden until No
            // Cobrados is checked.
            DataTable dataSource = UtilFunciones.ConvertirListaDataTable<SucursalLista>(Enumerable.ToList<SucursalLista>(this._Sucursales));
            this.cmbSucursalNoCobrados.DataSource = dataSource;
            this.cmbSucursalNoCobrados.ValueMember = dataSource.Columns["CodSucursal"].ColumnName;
            this.cmbSucursalNoCobrados.DisplayMember = dataSource.Columns["NombreSucursal"].ColumnName;
        }

        /// <summary>
        /// Cancelled and collected both use cmbSucursal. Only uncollected uses
        /// cmbSucursalNoCobrados.
        /// </summary>
        private void rbtnAnulados_CheckedChanged(object sender, EventArgs e)
        {
            this.cmbSucursal.Visible = true;
            this.cmbSucursalNoCobrados.Visible = false;
        }

        private void rbtnCobrados_CheckedChanged(object sender, EventArgs e)
        {
            this.cmbSucursal.Visible = true;
            this.cmbSucursalNoCobrados.Visible = false;
        }

        private void rbtnElejirClientes_CheckedChanged(object sender, EventArgs e)
        {
            this.grpClientes2.Enabled = true;
        }

        /// <summary>
        /// CheckedChanged also fires when this radio is unchecked. In that case
        /// rbtnTodosProductos's handler resets swProducto to "".
        /// </summary>
        private void rbtnElejirProductos_CheckedChanged(object sender, EventArgs e)
        {
            // Reads the current product selection, so a code is stored even if the user never
            // changes the product combo afterwards.
            this.swProducto = this.cmbProductos.SelectedValue.ToString();
        }

        private void rbtnNoCobrados_CheckedChanged(object sender, EventArgs e)
        {
            // Swaps which branch combo Procesar reads. Uncollected vouchers use their own combo
            // while the shared one is hidden.
            this.cmbSucursal.Visible = false;
            this.cmbSucursalNoCobrados.Visible = true;
        }

        private void rbtnTodosClientes_CheckedChanged(object sender, EventArgs e)
        {
            this.grpClientes2.Enabled = false;
        }

        /// <summary>
        /// An empty swProducto means no product filter.
        /// </summary>
        private void rbtnTodosProductos_CheckedChanged(object sender, EventArgs e)
        {
            this.swProducto = "";
        }

        /// <summary>
        /// The price-by-product option opens its own screen, so every filter here is disabled.
        /// </summary>
        private void rbtValesProductoPrecio_CheckedChanged(object sender, EventArgs e)
        {
            // Disables the status, branch, date, customer-choice, customer and product groups.
            // They stay disabled until Valor or Productos is checked again.
            this.groupBox2.Enabled = false;
            this.groupBox5.Enabled = false;
            this.groupBox3.Enabled = false;
            this.grpValor.Enabled = false;
            this.grpClientes2.Enabled = false;
            this.grpProductos.Enabled = false;
        }

        private void rbtValesProductos_CheckedChanged(object sender, EventArgs e)
        {
            // Re-enables every filter group, including products, because the product report calls
            // take swProducto.
            this.groupBox2.Enabled = true;
            this.groupBox5.Enabled = true;
            this.groupBox3.Enabled = true;
            this.grpValor.Enabled = true;
            this.grpClientes2.Enabled = true;
            this.grpProductos.Enabled = true;
        }

        /// <summary>
        /// Value vouchers take no product argument, so the product group is disabled.
        /// </summary>
        private void rbtValesValor_CheckedChanged(object sender, EventArgs e)
        {
            this.groupBox2.Enabled = true;
            this.groupBox5.Enabled = true;
            this.groupBox3.Enabled = true;
            this.grpValor.Enabled = true;
            this.grpClientes2.Enabled = true;
            this.grpProductos.Enabled = false;
        }

        /// <summary>
        /// When the screen closes, control goes back to the menu it came from. MenuBarras chooses
        /// between the main menu and the voucher submenu.
        /// </summary>
        private void ReporteVales_FormClosing(object sender, FormClosingEventArgs e)
        {
            // MenuBarras is a static flag on Principal. When it is set, the main menu bar is
            // re-enabled, the main menu form is shown and the flag is cleared. Later closes then
            // return to the voucher submenu unless something sets the flag again.
            if (Principal.MenuBarras)
            {
                Principal.menuPrin.Enabled = true;
                MenuPrincipal.MPrincipal.Visible = true;
                Principal.MenuBarras = false;
            }
            else
            {
                // Otherwise the voucher submenu, reached through its static SMVales field, is made
                // visible again.
                SubMenuVales.SMVales.Visible = true;
            }
        }

        /// <summary>
        /// The lists are fetched before any combo is bound, because the obtiene* methods read these
        /// fields.
        /// </summary>
        private void ReporteVales_Load(object sender, EventArgs e)
        {
            // Each list is materialized with ToList, so the binding methods and the customer
            // lookups can enumerate it many times without calling the managers again.
            this._StockProducto = Enumerable.ToList<StockLista>(this._StockManager.ObtenerStockProdVales<StockLista>());
            this._ClientexCobrar = Enumerable.ToList<ClientesCuentasPorCobrarLista>(this._ClientesCuentasPorCobrarManager.ObtenerListaClientes<ClientesCuentasPorCobrarLista>());
            this._Sucursales = Enumerable.ToList<SucursalLista>(this._SucursalesManager.ObtieneSucursalesConsolidado());
            FuncionesWin.HabilitarMenus();
            // The expiry date defaults to the server's date, not the local clock.
            this.dtpFechaVencimiento.Value = this._ConfiguracionManager.FechaServidor();
            // Branches are bound first, then customers (code, name, business name), then products.
            // cmbCodCliente is bound first, so its sync handler may run before the name and
            // business-name combos have a data source.
            this.obtieneSucursalesConsolidado();
            this.obtieneSucursalesConsolidadoNoCobrados();
            this.obtieneCodClientes();
            this.obtieneNombreClientes();
            this.obtieneRazonSocialClientes();
            this.obtieneProductos();
            // Binding the product combo can raise SelectedIndexChanged, which stores a product
            // code when a single product is chosen. This reset must come after obtieneProductos to keep the "all products"
            // default.
            this.swProducto = "";
        }

        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit Dispose call, not during
            // finalization. base.Dispose then releases the form itself.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ReporteVales));
            this.groupBox1 = new GroupBox();
            this.rbtValesProductoPrecio = new RadioButton();
            this.rbtValesValor = new RadioButton();
            this.rbtValesProductos = new RadioButton();
            this.rbtValesAmbos = new RadioButton();
            this.groupBox2 = new GroupBox();
            this.rbtnAnulados = new RadioButton();
            this.rbtnNoCobrados = new RadioButton();
            this.rbtnCobrados = new RadioButton();
            this.rbtnAmbos = new RadioButton();
            this.btnCancelar = new Button();
            this.btnProcesar = new Button();
            this.groupBox3 = new GroupBox();
            this.rbtnVencimiento = new RadioButton();
            this.dtpFechaVencimiento = new DateTimePicker();
            this.rbtnRango = new RadioButton();
            this.label2 = new Label();
            this.label1 = new Label();
            this.dtpfechafin = new DateTimePicker();
            this.dtpfechainicio = new DateTimePicker();
            this.cmbSucursal = new ComboBox();
            this.label3 = new Label();
            this.grpValor = new GroupBox();
            this.rbtnElejirClientes = new RadioButton();
            this.rbtnTodosClientes = new RadioButton();
            this.grpClientes2 = new GroupBox();
            this.label4 = new Label();
            this.label15 = new Label();
            this.cmbCodCliente = new ComboBox();
            this.label16 = new Label();
            this.cmbNombreCliente = new ComboBox();
            this.cmbRazonSocial = new ComboBox();
            this.grpProductos = new GroupBox();
            this.rbtnElejirProductos = new RadioButton();
            this.rbtnTodosProductos = new RadioButton();
            this.cmbProductos = new ComboBox();
            this.groupBox5 = new GroupBox();
            this.cmbSucursalNoCobrados = new ComboBox();
            this.botnClose = new Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.grpValor.SuspendLayout();
            this.grpClientes2.SuspendLayout();
            this.grpProductos.SuspendLayout();
            this.groupBox5.SuspendLayout();
            base.SuspendLayout();
            this.groupBox1.BackColor = Color.Transparent;
            this.groupBox1.Controls.Add(this.rbtValesProductoPrecio);
            this.groupBox1.Controls.Add(this.rbtValesValor);
            this.groupBox1.Controls.Add(this.rbtValesProductos);
            this.groupBox1.Controls.Add(this.rbtValesAmbos);
            this.groupBox1.Location = new Point(13, 0x32);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(0x1d7, 0x2f);
            this.groupBox1.TabIndex = 0x19;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Filtrado por Tipo de Vale";
            this.rbtValesProductoPrecio.AutoSize = true;
            this.rbtValesProductoPrecio.Location = new Point(0x11e, 20);
            this.rbtValesProductoPrecio.Name = "rbtValesProductoPrecio";
            this.rbtValesProductoPrecio.Size = new Size(0x65, 0x11);
            this.rbtValesProductoPrecio.TabIndex = 3;
            this.rbtValesProductoPrecio.Text = "Producto Precio";
            this.rbtValesProductoPrecio.UseVisualStyleBackColor = true;
            this.rbtValesProductoPrecio.CheckedChanged += new EventHandler(this.rbtValesProductoPrecio_CheckedChanged);
            this.rbtValesValor.AutoSize = true;
            this.rbtValesValor.Location = new Point(0x94, 20);
            this.rbtValesValor.Name = "rbtValesValor";
            this.rbtValesValor.Size = new Size(0x31, 0x11);
            this.rbtValesValor.TabIndex = 2;
            this.rbtValesValor.Text = "Valor";
            this.rbtValesValor.UseVisualStyleBackColor = true;
            this.rbtValesValor.CheckedChanged += new EventHandler(this.rbtValesValor_CheckedChanged);
            this.rbtValesProductos.AutoSize = true;
            this.rbtValesProductos.Checked = true;
            this.rbtValesProductos.Location = new Point(9, 20);
            this.rbtValesProductos.Name = "rbtValesProductos";
            this.rbtValesProductos.Size = new Size(0x44, 0x11);
            this.rbtValesProductos.TabIndex = 1;
            this.rbtValesProductos.TabStop = true;
            this.rbtValesProductos.Text = "Producto";
            this.rbtValesProductos.UseVisualStyleBackColor = true;
            this.rbtValesProductos.CheckedChanged += new EventHandler(this.rbtValesProductos_CheckedChanged);
            this.rbtValesAmbos.AutoSize = true;
            this.rbtValesAmbos.Location = new Point(1, 20);
            this.rbtValesAmbos.Name = "rbtValesAmbos";
            this.rbtValesAmbos.Size = new Size(0x39, 0x11);
            this.rbtValesAmbos.TabIndex = 0;
            this.rbtValesAmbos.Text = "&Ambos";
            this.rbtValesAmbos.UseVisualStyleBackColor = true;
            this.rbtValesAmbos.Visible = false;
            this.groupBox2.BackColor = Color.Transparent;
            this.groupBox2.Controls.Add(this.rbtnAnulados);
            this.groupBox2.Controls.Add(this.rbtnNoCobrados);
            this.groupBox2.Controls.Add(this.rbtnCobrados);
            this.groupBox2.Controls.Add(this.rbtnAmbos);
            this.groupBox2.Location = new Point(14, 0x6b);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(0x1d7, 0x2d);
            this.groupBox2.TabIndex = 0x1a;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Filtrado por Tipo Transacción";
            this.rbtnAnulados.AutoSize = true;
            this.rbtnAnulados.Location = new Point(0x11d, 0x13);
            this.rbtnAnulados.Name = "rbtnAnulados";
            this.rbtnAnulados.Size = new Size(0x45, 0x11);
            this.rbtnAnulados.TabIndex = 3;
            this.rbtnAnulados.Text = "&Anulados";
            this.rbtnAnulados.UseVisualStyleBackColor = true;
            this.rbtnAnulados.CheckedChanged += new EventHandler(this.rbtnAnulados_CheckedChanged);
            this.rbtnNoCobrados.AutoSize = true;
            this.rbtnNoCobrados.Location = new Point(0x94, 0x13);
            this.rbtnNoCobrados.Name = "rbtnNoCobrados";
            this.rbtnNoCobrados.Size = new Size(0x57, 0x11);
            this.rbtnNoCobrados.TabIndex = 2;
            this.rbtnNoCobrados.Text = "&No Cobrados";
            this.rbtnNoCobrados.UseVisualStyleBackColor = true;
            this.rbtnNoCobrados.CheckedChanged += new EventHandler(this.rbtnNoCobrados_CheckedChanged);
            this.rbtnCobrados.AutoSize = true;
            this.rbtnCobrados.Checked = true;
            this.rbtnCobrados.Location = new Point(9, 0x13);
            this.rbtnCobrados.Name = "rbtnCobrados";
            this.rbtnCobrados.Size = new Size(70, 0x11);
            this.rbtnCobrados.TabIndex = 1;
            this.rbtnCobrados.TabStop = true;
            this.rbtnCobrados.Text = "&Cobrados";
            this.rbtnCobrados.UseVisualStyleBackColor = true;
            this.rbtnCobrados.CheckedChanged += new EventHandler(this.rbtnCobrados_CheckedChanged);
            this.rbtnAmbos.AutoSize = true;
            this.rbtnAmbos.Location = new Point(2, 0x13);
            this.rbtnAmbos.Name = "rbtnAmbos";
            this.rbtnAmbos.Size = new Size(0x39, 0x11);
            this.rbtnAmbos.TabIndex = 0;
            this.rbtnAmbos.Text = "&Ambos";
            this.rbtnAmbos.UseVisualStyleBackColor = true;
            this.rbtnAmbos.Visible = false;
            this.btnCancelar.Location = new Point(0x100, 0x246);
            this.btnCancelar.Name = "btnCancelar";
            this.btnCancelar.Size = new Size(0x4b, 0x17);
            this.btnCancelar.TabIndex = 30;
            this.btnCancelar.Text = "&Cancelar";
            this.btnCancelar.UseVisualStyleBackColor = true;
            this.btnCancelar.Click += new EventHandler(this.btnCancelar_Click);
            this.btnProcesar.Location = new Point(0x9f, 0x246);
            this.btnProcesar.Name = "btnProcesar";
            this.btnProcesar.Size = new Size(0x4b, 0x17);
            this.btnProcesar.TabIndex = 0x1d;
            this.btnProcesar.Text = "&Procesar";
            this.btnProcesar.UseVisualStyleBackColor = true;
            this.btnProcesar.Click += new EventHandler(this.btnProcesar_Click);
            this.groupBox3.BackColor = Color.Transparent;
            this.groupBox3.Controls.Add(this.rbtnVencimiento);
            this.groupBox3.Controls.Add(this.dtpFechaVencimiento);
            this.groupBox3.Controls.Add(this.rbtnRango);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.dtpfechafin);
            this.groupBox3.Controls.Add(this.dtpfechainicio);
            this.groupBox3.Location = new Point(12, 0xd9);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(470, 0x74);
            this.groupBox3.TabIndex = 0x21;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Fecha Valida para Vale Liberado";
            this.rbtnVencimiento.AutoSize = true;
            this.rbtnVencimiento.Checked = true;
            this.rbtnVencimiento.Location = new Point(8, 0x53);
            this.rbtnVencimiento.Name = "rbtnVencimiento";
            this.rbtnVencimiento.Size = new Size(0x5e, 0x11);
            this.rbtnVencimiento.TabIndex = 0x54;
            this.rbtnVencimiento.TabStop = true;
            this.rbtnVencimiento.Text = "Vencimiento al";
            this.rbtnVencimiento.UseVisualStyleBackColor = true;
            this.dtpFechaVencimiento.Format = DateTimePickerFormat.Short;
            this.dtpFechaVencimiento.Location = new Point(0x6f, 0x4f);
            this.dtpFechaVencimiento.Name = "dtpFechaVencimiento";
            this.dtpFechaVencimiento.Size = new Size(0x73, 20);
            this.dtpFechaVencimiento.TabIndex = 0x51;
            this.dtpFechaVencimiento.ValueChanged += new EventHandler(this.dtpFechaVencimiento_ValueChanged);
            this.rbtnRango.AutoSize = true;
            this.rbtnRango.Location = new Point(8, 0x27);
            this.rbtnRango.Name = "rbtnRango";
            this.rbtnRango.Size = new Size(0x39, 0x11);
            this.rbtnRango.TabIndex = 0x55;
            this.rbtnRango.Text = "Rango";
            this.rbtnRango.UseVisualStyleBackColor = true;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(0xe8, 0x29);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x23, 13);
            this.label2.TabIndex = 0x54;
            this.label2.Text = "Hasta";
            this.label1.AutoSize = true;
            this.label1.Location = new Point(0x43, 0x29);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x26, 13);
            this.label1.TabIndex = 0x53;
            this.label1.Text = "Desde";
            this.dtpfechafin.Format = DateTimePickerFormat.Short;
            this.dtpfechafin.Location = new Point(0x111, 0x22);
            this.dtpfechafin.Name = "dtpfechafin";
            this.dtpfechafin.Size = new Size(0x73, 20);
            this.dtpfechafin.TabIndex = 0x52;
            this.dtpfechafin.ValueChanged += new EventHandler(this.dtpfechafin_ValueChanged);
            this.dtpfechainicio.Format = DateTimePickerFormat.Short;
            this.dtpfechainicio.Location = new Point(0x6f, 0x23);
            this.dtpfechainicio.Name = "dtpfechainicio";
            this.dtpfechainicio.Size = new Size(0x73, 20);
            this.dtpfechainicio.TabIndex = 0x51;
            this.dtpfechainicio.ValueChanged += new EventHandler(this.dtpfechainicio_ValueChanged);
            this.cmbSucursal.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbSucursal.FormattingEnabled = true;
            this.cmbSucursal.Location = new Point(0x70, 0x13);
            this.cmbSucursal.Name = "cmbSucursal";
            this.cmbSucursal.Size = new Size(0xb9, 0x15);
            this.cmbSucursal.TabIndex = 0x22;
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 0x1b);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0x3b, 13);
            this.label3.TabIndex = 0x23;
            this.label3.Text = "Sucursales";
            this.grpValor.BackColor = Color.Transparent;
            this.grpValor.Controls.Add(this.rbtnElejirClientes);
            this.grpValor.Controls.Add(this.rbtnTodosClientes);
            this.grpValor.Location = new Point(11, 0x150);
            this.grpValor.Name = "grpValor";
            this.grpValor.Size = new Size(470, 0x2d);
            this.grpValor.TabIndex = 0x1b;
            this.grpValor.TabStop = false;
            this.rbtnElejirClientes.AutoSize = true;
            this.rbtnElejirClientes.Location = new Point(190, 0x13);
            this.rbtnElejirClientes.Name = "rbtnElejirClientes";
            this.rbtnElejirClientes.Size = new Size(0x57, 0x11);
            this.rbtnElejirClientes.TabIndex = 0x76;
            this.rbtnElejirClientes.Text = "&Elejir Clientes";
            this.rbtnElejirClientes.UseVisualStyleBackColor = true;
            this.rbtnElejirClientes.CheckedChanged += new EventHandler(this.rbtnElejirClientes_CheckedChanged);
            this.rbtnTodosClientes.AutoSize = true;
            this.rbtnTodosClientes.Checked = true;
            this.rbtnTodosClientes.Location = new Point(14, 0x13);
            this.rbtnTodosClientes.Name = "rbtnTodosClientes";
            this.rbtnTodosClientes.Size = new Size(0x5f, 0x11);
            this.rbtnTodosClientes.TabIndex = 0x75;
            this.rbtnTodosClientes.TabStop = true;
            this.rbtnTodosClientes.Text = "&Todos Clientes";
            this.rbtnTodosClientes.UseVisualStyleBackColor = true;
            this.rbtnTodosClientes.CheckedChanged += new EventHandler(this.rbtnTodosClientes_CheckedChanged);
            this.grpClientes2.BackColor = Color.Transparent;
            this.grpClientes2.Controls.Add(this.label4);
            this.grpClientes2.Controls.Add(this.label15);
            this.grpClientes2.Controls.Add(this.cmbCodCliente);
            this.grpClientes2.Controls.Add(this.label16);
            this.grpClientes2.Controls.Add(this.cmbNombreCliente);
            this.grpClientes2.Controls.Add(this.cmbRazonSocial);
            this.grpClientes2.Enabled = false;
            this.grpClientes2.Location = new Point(13, 0x181);
            this.grpClientes2.Name = "grpClientes2";
            this.grpClientes2.Size = new Size(0x1d5, 100);
            this.grpClientes2.TabIndex = 0x77;
            this.grpClientes2.TabStop = false;
            this.label4.AutoSize = true;
            this.label4.Location = new Point(6, 0x11);
            this.label4.Name = "label4";
            this.label4.Size = new Size(0x5c, 13);
            this.label4.TabIndex = 0x6f;
            this.label4.Text = "Código del Cliente";
            this.label15.AutoSize = true;
            this.label15.Location = new Point(6, 0x2d);
            this.label15.Name = "label15";
            this.label15.Size = new Size(0x4f, 13);
            this.label15.TabIndex = 0x73;
            this.label15.Text = "Nombre Cliente";
            this.cmbCodCliente.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbCodCliente.FormattingEnabled = true;
            this.cmbCodCliente.Location = new Point(0x6a, 9);
            this.cmbCodCliente.Name = "cmbCodCliente";
            this.cmbCodCliente.Size = new Size(0x3a, 0x15);
            this.cmbCodCliente.TabIndex = 0x70;
            this.cmbCodCliente.SelectedIndexChanged += new EventHandler(this.cmbCodCliente_SelectedIndexChanged);
            this.label16.AutoSize = true;
            this.label16.Location = new Point(6, 0x4b);
            this.label16.Name = "label16";
            this.label16.Size = new Size(70, 13);
            this.label16.TabIndex = 0x74;
            this.label16.Text = "Razon Social";
            this.cmbNombreCliente.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbNombreCliente.FormattingEnabled = true;
            this.cmbNombreCliente.Location = new Point(0x6a, 0x25);
            this.cmbNombreCliente.Name = "cmbNombreCliente";
            this.cmbNombreCliente.Size = new Size(0x156, 0x15);
            this.cmbNombreCliente.TabIndex = 0x71;
            this.cmbNombreCliente.SelectedIndexChanged += new EventHandler(this.cmbNombreCliente_SelectedIndexChanged);
            this.cmbRazonSocial.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbRazonSocial.FormattingEnabled = true;
            this.cmbRazonSocial.Location = new Point(0x6a, 0x43);
            this.cmbRazonSocial.Name = "cmbRazonSocial";
            this.cmbRazonSocial.Size = new Size(0x156, 0x15);
            this.cmbRazonSocial.TabIndex = 0x72;
            this.cmbRazonSocial.SelectedIndexChanged += new EventHandler(this.cmbRazonSocial_SelectedIndexChanged);
            this.grpProductos.BackColor = Color.Transparent;
            this.grpProductos.Controls.Add(this.rbtnElejirProductos);
            this.grpProductos.Controls.Add(this.rbtnTodosProductos);
            this.grpProductos.Controls.Add(this.cmbProductos);
            this.grpProductos.Location = new Point(13, 0x1eb);
            this.grpProductos.Name = "grpProductos";
            this.grpProductos.Size = new Size(0x1d5, 0x52);
            this.grpProductos.TabIndex = 0x75;
            this.grpProductos.TabStop = false;
            this.rbtnElejirProductos.AutoSize = true;
            this.rbtnElejirProductos.Location = new Point(14, 0x30);
            this.rbtnElejirProductos.Name = "rbtnElejirProductos";
            this.rbtnElejirProductos.Size = new Size(0x62, 0x11);
            this.rbtnElejirProductos.TabIndex = 0x74;
            this.rbtnElejirProductos.Text = "&Elejir Productos";
            this.rbtnElejirProductos.UseVisualStyleBackColor = true;
            this.rbtnElejirProductos.CheckedChanged += new EventHandler(this.rbtnElejirProductos_CheckedChanged);
            this.rbtnTodosProductos.AutoSize = true;
            this.rbtnTodosProductos.Checked = true;
            this.rbtnTodosProductos.Location = new Point(14, 0x13);
            this.rbtnTodosProductos.Name = "rbtnTodosProductos";
            this.rbtnTodosProductos.Size = new Size(0x6a, 0x11);
            this.rbtnTodosProductos.TabIndex = 0x73;
            this.rbtnTodosProductos.TabStop = true;
            this.rbtnTodosProductos.Text = "&Todos Productos";
            this.rbtnTodosProductos.UseVisualStyleBackColor = true;
            this.rbtnTodosProductos.CheckedChanged += new EventHandler(this.rbtnTodosProductos_CheckedChanged);
            this.cmbProductos.DropDownHeight = 0x5f;
            this.cmbProductos.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbProductos.FormattingEnabled = true;
            this.cmbProductos.IntegralHeight = false;
            this.cmbProductos.Location = new Point(0x70, 0x2a);
            this.cmbProductos.Name = "cmbProductos";
            this.cmbProductos.Size = new Size(0x15a, 0x15);
            this.cmbProductos.TabIndex = 0x71;
            this.cmbProductos.SelectedIndexChanged += new EventHandler(this.cmbProductos_SelectedIndexChanged_1);
            this.groupBox5.BackColor = Color.Transparent;
            this.groupBox5.Controls.Add(this.cmbSucursalNoCobrados);
            this.groupBox5.Controls.Add(this.cmbSucursal);
            this.groupBox5.Controls.Add(this.label3);
            this.groupBox5.Location = new Point(14, 0x9e);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new Size(0x1d7, 0x37);
            this.groupBox5.TabIndex = 0x1a;
            this.groupBox5.TabStop = false;
            this.cmbSucursalNoCobrados.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbSucursalNoCobrados.FormattingEnabled = true;
            this.cmbSucursalNoCobrados.Location = new Point(0x6f, 0x13);
            this.cmbSucursalNoCobrados.Name = "cmbSucursalNoCobrados";
            this.cmbSucursalNoCobrados.Size = new Size(0xb9, 0x15);
            this.cmbSucursalNoCobrados.TabIndex = 0x24;
            this.cmbSucursalNoCobrados.Visible = false;
            this.botnClose.BackColor = Color.FromArgb(0xff, 190, 70);
            this.botnClose.FlatAppearance.BorderSize = 0;
            this.botnClose.FlatStyle = FlatStyle.Flat;
            this.botnClose.Font = new Font("Microsoft Sans Serif", 11.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.botnClose.ForeColor = Color.WhiteSmoke;
            this.botnClose.Location = new Point(0, 0);
            this.botnClose.Name = "botnClose";
            this.botnClose.Size = new Size(0x1ec, 0x1a);
            this.botnClose.TabIndex = 0xb7;
            this.botnClose.Text = "Reporte de Vales                              X";
            this.botnClose.TextAlign = ContentAlignment.MiddleRight;
            this.botnClose.UseVisualStyleBackColor = false;
            this.botnClose.Click += new EventHandler(this.btnCancelar_Click);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = Soltenix.App.Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            base.ClientSize = new Size(0x1ec, 0x265);
            base.ControlBox = false;
            base.Controls.Add(this.botnClose);
            base.Controls.Add(this.grpClientes2);
            base.Controls.Add(this.grpProductos);
            base.Controls.Add(this.groupBox5);
            base.Controls.Add(this.grpValor);
            base.Controls.Add(this.groupBox3);
            base.Controls.Add(this.btnCancelar);
            base.Controls.Add(this.btnProcesar);
            base.Controls.Add(this.groupBox2);
            base.Controls.Add(this.groupBox1);
            this.DoubleBuffered = true;
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.Icon = (Icon)resources.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "ReporteVales";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            base.FormClosing += new FormClosingEventHandler(this.ReporteVales_FormClosing);
            base.Load += new EventHandler(this.ReporteVales_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.grpValor.ResumeLayout(false);
            this.grpValor.PerformLayout();
            this.grpClientes2.ResumeLayout(false);
            this.grpClientes2.PerformLayout();
            this.grpProductos.ResumeLayout(false);
            this.grpProductos.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// A full-width flat button across the top that shows the screen title and closes the form.
        /// </summary>
        private Button botnClose;
        private Button btnCancelar;
        private Button btnProcesar;
        private ComboBox cmbCodCliente;
        private ComboBox cmbNombreCliente;
        private ComboBox cmbProductos;
        private ComboBox cmbRazonSocial;
        /// <summary>
        /// cmbSucursal serves collected and cancelled reports, and cmbSucursalNoCobrados serves
        /// uncollected ones. Procesar reads whichever is visible.
        /// </summary>
        private ComboBox cmbSucursal;
        private ComboBox cmbSucursalNoCobrados;
        private System.ComponentModel.IContainer components;
        private DateTimePicker dtpFechaVencimiento;
        private DateTimePicker dtpfechafin;
        private DateTimePicker dtpfechainicio;
        private GroupBox grpClientes2;
        private GroupBox grpProductos;
        private GroupBox grpValor;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private GroupBox groupBox3;
        private GroupBox groupBox5;
        private Label label1;
        private Label label15;
        private Label label16;
        private Label label2;
        private Label label3;
        private Label label4;
        private RadioButton rbtnAmbos;
        private RadioButton rbtnAnulados;
        private RadioButton rbtnCobrados;
        private RadioButton rbtnElejirClientes;
        private RadioButton rbtnElejirProductos;
        private RadioButton rbtnNoCobrados;
        private RadioButton rbtnRango;
        private RadioButton rbtnTodosClientes;
        private RadioButton rbtnTodosProductos;
        private RadioButton rbtnVencimiento;
        private RadioButton rbtValesAmbos;
        private RadioButton rbtValesProductos;
        private RadioButton rbtValesValor;
        /// <summary>
        /// The product filter passed to the product report calls, where "" means all products. The
        /// product radios and combo set it, and Load resets it at the end.
        /// </summary>
        private string swProducto = "";
        /// <summary>
        /// The managers are created once in the constructor and reused by Load and by every
        /// Procesar click.
        /// </summary>
        private ConfiguracionManager _ConfiguracionManager;
        private ClientesCuentasPorCobrarManager _ClientesCuentasPorCobrarManager;
        private SucursalesManager _SucursalesManager;
        private StockManager _StockManager;
        private ValesLiberadoManager _ValesLiberadoManager;
        /// <summary>
        /// Filled in Load and read by the binding methods. _ClientexCobrar is also searched by code
        /// in the name and business-name handlers. All three are null before Load.
        /// </summary>
        private List<ClientesCuentasPorCobrarLista> _ClientexCobrar;
        private List<SucursalLista> _Sucursales;
        private List<StockLista> _StockProducto;
    }
}
