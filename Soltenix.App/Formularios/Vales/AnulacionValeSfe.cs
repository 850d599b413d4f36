/*
 * Lets an operator annul issued vouchers for a customer, either a whole released batch at once or
 * individually chosen vouchers. The operator picks a customer from a filterable grid, loads that
 * customer's series, and double-clicks a series to list its vouchers; CargarVariables copies the
 * selected customer and series cells into shared fields that every load, annulment and audit call
 * reads. The static EsValeNacional flag routes every query and annulment either to the vouchers
 * web API, with a token and numeric operation codes, or to the local ValesLiberadoManager. A combo
 * switches between batch and individual modes, rebuilding the voucher grid's columns and clearing
 * the grids each time. A successful batch annulment closes the form, while an individual one
 * reloads the voucher list, and each success writes audit records.
 */
namespace Soltenix.App.Formularios.Vales
{
    using Soltenix.App.AppCode;
    using Soltenix.App.Controles;
    using Soltenix.Comun.Json;
    using Soltenix.Gestor.Interfaces.Services;
    using Soltenix.Gestor.Managers;
    using Soltenix.Gestor.Services;
    using Soltenix.Poco.Modelos;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// Fixed tool window without a control box; the orange title-bar button and Cancelar both close
    /// it, and closing makes a menu visible again.
    /// </summary>
    public class AnulacionValeSfe : Form
    {
        private ValesSeriesManager _ValesSeriesManager;
        /// <summary>
        /// Serves the regional customers, series, vouchers and annulments, and also stores the
        /// audit log for both national and regional vouchers.
        /// </summary>
        private ValesLiberadoManager _ValesLiberadoManager;
        /// <summary>
        /// Read once on Load for the branch code.
        /// </summary>
        private ConfiguracionManager _ConfiguracionManager;
        private ValesVigentesManager _ValesVigentesManager;
        /// <summary>
        /// Built from Principal.WURL_WEBAP_VALE and called only on paths where EsValeNacional is
        /// true.
        /// </summary>
        private IValesWebApiServices _ValesWebApiServices;
        /// <summary>
        /// Captured once when the form is constructed, so audit records name whoever was the
        /// principal user at that moment.
        /// </summary>
        private string codUsuario = Principal.idUsuarioPrincipal.ToString();
        /// <summary>
        /// Branch code read from the WC_SUC setting on Load and written into each audit record.
        /// </summary>
        private string _CodSuc;
        /// <summary>
        /// Static, so it is shared by every instance of this form; the form only reads it, and its
        /// value decides the data source, the title, the audit TipoVale and which menu reappears on
        /// closing.
        /// </summary>
        public static bool EsValeNacional = false;
        /// <summary>
        /// Unfiltered customer list from the last load; FiltrarClientes rebinds the grid from it
        /// without querying again.
        /// </summary>
        private List<AyudaBusquedaDto> _Clientes;
        /// <summary>
        /// These selection fields are filled by CargarVariables from the current customer and
        /// series rows, and keep their previous values when either grid has no current row.
        /// </summary>
        private int _NumLiberado = 0;
        private int _FacturaRespaldo = 0;
        private DateTime _FechaInicio;
        private string _CodCliente;
        private string _CodReferencia;

        /// <summary>
        /// Numbered from 1 so the mode combo's index plus one converts directly: index 0 gives
        /// Lote, index 1 gives Individual.
        /// </summary>
        private enum TipoAnulacion
        {
            Lote = 1,
            Individual = 2
        }

        /// <summary>
        /// Starts in batch mode, matching the combo's first item.
        /// </summary>
        private TipoAnulacion _TipoAnulacionActual = TipoAnulacion.Lote;
        private bool _procesandoEvento = false;
        private IContainer components = null;

        private Label label3;
        private Button btnAnular;
        private Button botnClose;
        private Button button1;
        /// <summary>
        /// Its first cell, the Cod_Personal column bound to Codigo, is read as the customer code.
        /// </summary>
        private DataGridView dgwClientes;
        internal Label label4;
        internal TextBox txtBuscaDatos;
        private Button btnBuscarVale;
        private DataGridViewTextBoxColumn Cod_Personal;
        private DataGridViewTextBoxColumn Nombre;
        /// <summary>
        /// Cells are read by position: 0 reference code, 1 release number, 2 start date, 3 backing
        /// invoice; LlenarDgwSeriesVales and CargarVariables both depend on this order.
        /// </summary>
        private DataGridView dgwSeriesVales;
        private Label label2;
        private DataGridViewTextBoxColumn CodReferencia;
        private DataGridViewTextBoxColumn NumLiberado;
        private DataGridViewTextBoxColumn FechaInicio2;
        private DataGridViewTextBoxColumn FacturaRespaldo;
        private ComboBox cmbTipoAnulacion;
        private DataGridView dgwDatosVales;
        /// <summary>
        /// These column fields belong to the initial layout; ConfigurarGrid clears the grid's
        /// columns and adds new ones that the rest of the code looks up by name.
        /// </summary>
        private DataGridViewTextBoxColumn CodVale;
        private DataGridViewTextBoxColumn FechaInicio;
        private DataGridViewTextBoxColumn FechaExpiracion;
        private DataGridViewTextBoxColumn CodValeQr;
        private DataGridViewCheckBoxColumn Canjeado;

        #region Métodos

        /// <summary>
        /// Controls are built before the managers; no data is loaded here, that waits for Load and
        /// Shown.
        /// </summary>
        public AnulacionValeSfe()
        {
            InitializeComponent();
            _ConfiguracionManager = new ConfiguracionManager();
            _ValesLiberadoManager = new ValesLiberadoManager();
            _ValesSeriesManager = new ValesSeriesManager();
            _ValesWebApiServices = new ValesWebApiServices(Principal.WURL_WEBAP_VALE);
        }

        private void AnulacionVale_Load(object sender, EventArgs e)
        {
            _CodSuc = _ConfiguracionManager.ObtieneValorConfig("WC_SUC");
            FuncionesWin.HabilitarMenus();
            // Selecting the first item raises SelectedIndexChanged through the handler wired
            // during initialization, so the voucher grid gets its batch-mode columns and the grids
            // are cleared before any data arrives.
            ConfigurarComboTipoAnulacion();
            // Attached here so that check-box clicks in the voucher grid are committed at once.
            dgwDatosVales.CurrentCellDirtyStateChanged += dgwDatosVales_CurrentCellDirtyStateChanged;
        }


        /// <summary>
        /// Shown fires after Load, so the combo and grid layout are ready before customers and
        /// series are loaded.
        /// </summary>
        private void AnulacionValeSfe_Shown(object sender, EventArgs e)
        {
            if (EsValeNacional == true)
            {
                this.botnClose.Text = "Anulación de Vales Por Valor                                       X";
                // An empty filter matches every name, so the whole list is shown; series are then
                // loaded for whichever customer row is current after binding, if any.
                ObtenerClientesNacional("");
                obtieneSeries();
            }
            else
            {
                ObtenerClientes("");
                obtieneSeries();
            }
        }

        /// <summary>
        /// Exactly one menu is made visible again: the main menu when MenuBarras is set, otherwise
        /// the national or regional vouchers submenu according to EsValeNacional; MenuBarras is
        /// reset to false in every branch.
        /// </summary>
        private void AnulacionVale_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (Principal.MenuBarras == true)
            {
                Principal.menuPrin.Enabled = true;
                MenuPrincipal.MPrincipal.Visible = true;
                Principal.MenuBarras = false;
            }
            else if (AnulacionValeSfe.EsValeNacional == true)
            {
                SubMenuValesNacional.SMVales.Visible = true;
                Principal.MenuBarras = false;
            }
            else
            {
                SubMenuVales.SMVales.Visible = true;
                Principal.MenuBarras = false;
            }
        }

        private void ConfigurarComboTipoAnulacion()
        {
            cmbTipoAnulacion.Items.Clear();
            cmbTipoAnulacion.Items.Add("Por Lotes");
            cmbTipoAnulacion.Items.Add("Individual");
            cmbTipoAnulacion.SelectedIndex = 0;
            cmbTipoAnulacion.SelectedIndexChanged += cmbTipoAnulacion_SelectedIndexChanged;
        }

        private void cmbTipoAnulacion_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Example: choosing Individual, index 1, gives (TipoAnulacion)2, which is Individual.
            _TipoAnulacionActual = (TipoAnulacion)(cmbTipoAnulacion.SelectedIndex + 1);
            // Columns are rebuilt before clearing and refreshing, because ActualizarInterfaz
            // counts the Seleccionar column that only the individual layout has.
            ConfigurarGrid();
            LimpiarGrids();
            ActualizarInterfaz();
        }

        /// <summary>
        /// Rebuilds the voucher grid's columns from scratch for the current mode.
        /// </summary>
        private void ConfigurarGrid()
        {
            dgwDatosVales.Columns.Clear();
            dgwDatosVales.AllowUserToAddRows = false;
            dgwDatosVales.AllowUserToDeleteRows = false;

            if (_TipoAnulacionActual == TipoAnulacion.Lote)
            {
                // Batch mode is view only: the whole release is annulled, so nothing is
                // selectable.
                dgwDatosVales.ReadOnly = true;

                dgwDatosVales.Columns.Add("CodVale", "Cod. Vale");
                dgwDatosVales.Columns.Add("FechaInicio", "Fecha Inicio");
                dgwDatosVales.Columns.Add("FechaExpiracion", "Fecha Expiracion");
                dgwDatosVales.Columns.Add("CodValeQr", "Cod. Vale QR");

                var colCanjeado = new DataGridViewCheckBoxColumn();
                colCanjeado.HeaderText = "Canjeado";
                colCanjeado.Name = "Canjeado";
                colCanjeado.ReadOnly = true;
                dgwDatosVales.Columns.Add(colCanjeado);
            }
            else
            {
                // The grid is editable only so the Seleccionar check box can be toggled; every
                // other column is created read-only.
                dgwDatosVales.ReadOnly = false;

                var colCheck = new DataGridViewCheckBoxColumn();
                colCheck.HeaderText = "Seleccionar";
                colCheck.Name = "Seleccionar";
                colCheck.ReadOnly = false;
                // Seleccionar is added first so it shows at the left; other code looks columns up
                // by name, so the order only affects display.
                dgwDatosVales.Columns.Add(colCheck);

                dgwDatosVales.Columns.Add(CrearColumnaTexto("CodVale", "Cod. Vale"));
                dgwDatosVales.Columns.Add(CrearColumnaTexto("FechaInicio", "Fecha Inicio"));
                dgwDatosVales.Columns.Add(CrearColumnaTexto("FechaExpiracion", "Fecha Expiracion"));
                dgwDatosVales.Columns.Add(CrearColumnaTexto("CodValeQr", "Cod. Vale QR"));

                var colCanjeado = new DataGridViewCheckBoxColumn();
                colCanjeado.HeaderText = "Canjeado";
                colCanjeado.Name = "Canjeado";
                colCanjeado.ReadOnly = true;
                dgwDatosVales.Columns.Add(colCanjeado);
            }

            foreach (DataGridViewColumn col in dgwDatosVales.Columns)
            {
                // Each column is sized to fit its header and all cell contents.
                col.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            }
        }

        /// <summary>
        /// Builds a read-only text column whose Name is the key used by LlenarFila and
        /// ObtenerValesSeleccionados.
        /// </summary>
        private DataGridViewTextBoxColumn CrearColumnaTexto(string nombre, string cabecera)
        {
            return new DataGridViewTextBoxColumn
            {
                Name = nombre,
                HeaderText = cabecera,
                ReadOnly = true
            };
        }

        /// <summary>
        /// Refreshes the annul button's caption; in individual mode it shows how many rows are
        /// checked at the moment of the call, for example "Anular Seleccionados (3)".
        /// </summary>
        private void ActualizarInterfaz()
        {
            btnAnular.Enabled = true;

            if (_TipoAnulacionActual == TipoAnulacion.Lote)
            {
                btnAnular.Text = "Anular Lote";
            }
            else
            {
                // Only reached in individual mode, since the Seleccionar column exists only there.
                int cantidadSeleccionados = ContarSeleccionados();

                btnAnular.Text = $"Anular Seleccionados ({cantidadSeleccionados})";
            }
        }

        private int ContarSeleccionados()
        {
            int count = 0;
            foreach (DataGridViewRow row in dgwDatosVales.Rows)
            {
                // A check-box value may be null; the ?? false counts it as unchecked.
                if (Convert.ToBoolean(row.Cells["Seleccionar"].Value ?? false))
                    count++;
            }
            return count;
        }

        /// <summary>
        /// A check-box cell stays dirty until it loses focus; committing on the dirty notification
        /// writes the new value into the cell right away, so counting and collecting selections see
        /// the click.
        /// </summary>
        private void dgwDatosVales_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (dgwDatosVales.IsCurrentCellDirty)
            {
                if (dgwDatosVales.CurrentCell is DataGridViewCheckBoxCell)
                {
                    dgwDatosVales.CommitEdit(DataGridViewDataErrorContexts.Commit);
                }
            }
        }

        private void dgwDatosVales_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void btnAnular_Click(object sender, EventArgs e)
        {
            if (_TipoAnulacionActual == TipoAnulacion.Lote)
            {
                AnularPorLote();
            }
            else
            {
                AnularPorIndividual();
            }
        }

        /// <summary>
        /// Order matters: validation first, then confirmation, then CargarVariables re-reads the
        /// current customer and series rows just before the request is built.
        /// </summary>
        private void AnularPorLote()
        {
            if (!ValidarDatosLote())
                return;

            // The prompt uses the fields as they were set by the last voucher load.
            if (MessageBox.Show(
                $"Se anulará los vales de la Liberación {_NumLiberado} del cliente {_CodCliente}. ¿Está seguro?",
                "Confirmación", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                CargarVariables();
                if (EsValeNacional == true)
                {
                    AnularLoteNacional();
                }
                else
                {
                    AnularLoteRegional();
                }
            }
        }

        private void AnularPorIndividual()
        {
            // Collected before confirmation so the count in the prompt matches the vouchers sent.
            var valesSeleccionados = ObtenerValesSeleccionados();

            if (valesSeleccionados.Count == 0)
            {
                MessageBox.Show("Debe seleccionar al menos un vale individual para anular",
                    "Información", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            if (MessageBox.Show(
                $"Se anulará {valesSeleccionados.Count} vale(s) seleccionado(s). ¿Está seguro?",
                "Confirmación", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                CargarVariables();
                if (EsValeNacional == true)
                {
                    AnularIndividualNacional(valesSeleccionados);
                }
                else
                {
                    AnularIndividualRegional(valesSeleccionados);
                }
            }
        }

        /// <summary>
        /// Sends the selected release as a one-item ValesLiberados list in a CanjeValesRequestDto
        /// to CanjeaValeInsertUpdate with operation code 5, authenticated with
        /// Principal.WTOKEN_API_VALE.
        /// </summary>
        private void AnularLoteNacional()
        {
            try
            {
                List<ValeLiberadoDto> valeLiberados = new List<ValeLiberadoDto>();

                ValeLiberadoDto objetoValeLiberado = new ValeLiberadoDto
                {
                    CodCliente = _CodCliente,
                    CodReferencia = _CodReferencia,
                    NumLiberado = _NumLiberado,
                    FechaInicio = _FechaInicio,
                    FacturaRespaldo = _FacturaRespaldo,
                };
                valeLiberados.Add(objetoValeLiberado);

                CanjeValesRequestDto peticion = new CanjeValesRequestDto
                {
                    ValesLiberados = valeLiberados
                };

                var requestBody = peticion;

                ResultadoDto obtenerCanjeVales = _ValesWebApiServices.CanjeaValeInsertUpdate(Principal.WTOKEN_API_VALE, requestBody, 5, true);

                // A Success of 0 is treated as success; any other value shows the service's
                // MensajeError and keeps the form open.
                if (obtenerCanjeVales.Success == 0)
                {
                    // The audit record uses LOTE as its voucher code because the whole release is
                    // affected.
                    RegistrarAuditoria("LOTE", "Anulacion Lote",
                        $"Lote {_NumLiberado} del cliente {_CodCliente} anulado completamente");

                    MostrarMensajeExito("Anulación por Lote",
                        $"Liberación {_NumLiberado} del cliente {_CodCliente} ha sido ANULADA.");
                    // After a batch annulment the form closes instead of reloading.
                    Close();
                }
                else
                {
                    MessageBox.Show(obtenerCanjeVales.MensajeError, "Error");
                }
            }
            catch (Exception ex)
            {
                // Any exception from building or sending the request is reported and the form
                // stays open.
                MessageBox.Show("Error: " + ex.Message, "Error");
            }
        }

        /// <summary>
        /// Regional counterpart: the same five selection fields go in a LotesValesDto to
        /// ValesLiberadoManager.AnulaLoteVale, with the same success and error handling.
        /// </summary>
        private void AnularLoteRegional()
        {
            try
            {
                LotesValesDto lotesValesDto = new LotesValesDto
                {
                    CodCliente = _CodCliente,
                    CodReferencia = _CodReferencia,
                    NumLiberado = _NumLiberado,
                    FechaInicio = _FechaInicio,
                    FacturaRespaldo = _FacturaRespaldo,
                };

                ResultadoDto resultado = _ValesLiberadoManager.AnulaLoteVale(lotesValesDto);

                if (resultado.Success == 0)
                {
                    RegistrarAuditoria("LOTE", "Anulacion Lote",
                        $"Lote {_NumLiberado} del cliente {_CodCliente} anulado completamente");

                    MostrarMensajeExito("Anulación por Lote",
                        $"Liberación {_NumLiberado} del cliente {_CodCliente} ha sido ANULADA.");
                    Close();
                }
                else
                {
                    MessageBox.Show(resultado.MensajeError, "Error");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error: " + ex.Message, "Error");
            }
        }

        /// <summary>
        /// Sends only the chosen vouchers as ValesIndividuales with operation code 6; on success
        /// one audit record per voucher is written and the list is reloaded, so the form stays open
        /// for further annulments.
        /// </summary>
        private void AnularIndividualNacional(List<ValeIndividualDto> vales)
        {
            try
            {
                CanjeValesRequestDto peticion = new CanjeValesRequestDto
                {
                    ValesIndividuales = vales,
                };

                var requestBody = peticion;

                ResultadoDto obtenerAnulacionVales = _ValesWebApiServices.CanjeaValeInsertUpdate(Principal.WTOKEN_API_VALE, requestBody, 6, true);

                if (obtenerAnulacionVales.Success == 0)
                {
                    foreach (var vale in vales)
                    {
                        RegistrarAuditoria(vale.CodVale.ToString(), "Anulacion Individual",
                        $"Vale {vale.CodVale} anulado individualmente");
                    }

                    MostrarMensajeExito("Éxito", $"Se han anulado {vales.Count} vale(s).");
                    // Reloading reads the current series selection again and resets every check
                    // box to unchecked.
                    ObtenerdatosValesLiberados();
                }
                else
                {
                    MessageBox.Show(obtenerAnulacionVales.MensajeError, "Error");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error: " + ex.Message, "Error");
            }
        }

        /// <summary>
        /// Regional counterpart: the release identifiers are passed as separate arguments alongside
        /// the chosen vouchers.
        /// </summary>
        private void AnularIndividualRegional(List<ValeIndividualDto> vales)
        {
            try
            {
                ResultadoDto resultado = _ValesLiberadoManager.AnulaValesIndividuales(
                    _CodCliente, _CodReferencia, _NumLiberado, _FechaInicio, _FacturaRespaldo, vales);

                if (resultado.Success == 0)
                {
                    foreach (var vale in vales)
                    {
                        RegistrarAuditoria(vale.CodVale.ToString(), "Anulacion Individual",
                        $"Vale {vale.CodVale} anulado individualmente");
                    }

                    MostrarMensajeExito("Éxito", $"Se han anulado {vales.Count} vale(s).");
                    ObtenerdatosValesLiberados();
                }
                else
                {
                    MessageBox.Show(resultado.MensajeError, "Error");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error: " + ex.Message, "Error");
            }
        }

        /// <summary>
        /// Collects each checked row as a ValeIndividualDto, converting the cell values set by
        /// LlenarFila back into int, long and DateTime.
        /// </summary>
        private List<ValeIndividualDto> ObtenerValesSeleccionados()
        {
            var vales = new List<ValeIndividualDto>();

            foreach (DataGridViewRow row in dgwDatosVales.Rows)
            {
                if (Convert.ToBoolean(row.Cells["Seleccionar"].Value ?? false))
                {
                    vales.Add(new ValeIndividualDto
                    {
                        CodVale = Convert.ToInt32(row.Cells["CodVale"].Value),
                        CodValeQr = Convert.ToInt64(row.Cells["CodValeQr"].Value),
                        FechaInicio = Convert.ToDateTime(row.Cells["FechaInicio"].Value),
                        FechaExpiracion = Convert.ToDateTime(row.Cells["FechaExpiracion"].Value),
                    });
                }
            }

            return vales;
        }

        /// <summary>
        /// Fills an already added row by column name, so it relies on ConfigurarGrid having built
        /// the layout for the same mode.
        /// </summary>
        private void LlenarFila(int indice, DatosValesLiberadosSerieDto item)
        {
            var row = dgwDatosVales.Rows[indice];

            if (_TipoAnulacionActual == TipoAnulacion.Individual)
            {
                row.Cells["Seleccionar"].Value = false;
                row.Cells["CodVale"].Value = item.CodVale;
                row.Cells["FechaInicio"].Value = item.FechaInicio;
                row.Cells["FechaExpiracion"].Value = item.FechaExpiracion;
                row.Cells["CodValeQr"].Value = item.CodValeQr;
                row.Cells["Canjeado"].Value = item.Canjeado;

                // Redeemed vouchers cannot be checked and are greyed out; the others are made
                // editable with normal colors.
                if (item.Canjeado == true)
                {
                    row.Cells["Seleccionar"].ReadOnly = true;
                    row.DefaultCellStyle.BackColor = Color.LightGray;
                    row.DefaultCellStyle.ForeColor = Color.DarkGray;
                }
                else
                {
                    row.Cells["Seleccionar"].ReadOnly = false;
                    row.DefaultCellStyle.BackColor = Color.White;
                    row.DefaultCellStyle.ForeColor = Color.Black;
                }
            }
            else
            {
                row.Cells["CodVale"].Value = item.CodVale;
                row.Cells["FechaInicio"].Value = item.FechaInicio;
                row.Cells["FechaExpiracion"].Value = item.FechaExpiracion;
                row.Cells["CodValeQr"].Value = item.CodValeQr;
                row.Cells["Canjeado"].Value = item.Canjeado;
            }
        }

        /// <summary>
        /// Clears the grid, captures the selection, then fetches that release's vouchers: from the
        /// web API with operation code 11 and the five selection fields, deserializing its Data
        /// JSON, or from the local manager.
        /// </summary>
        private void ObtenerdatosValesLiberados()
        {
            try
            {
                dgwDatosVales.Rows.Clear();

                CargarVariables();
                List<DatosValesLiberadosSerieDto> datos;
                if(EsValeNacional == true)
                {
                    ResultadoDto consultaBusquedaSeriesClientes = _ValesWebApiServices.ObtenerBusquedaSeriesClientes(Principal.WTOKEN_API_VALE, 11, false, _CodCliente, _CodReferencia, _FechaInicio, _FacturaRespaldo, _NumLiberado);
                    datos = SerializarJson.DesSerializar<List<DatosValesLiberadosSerieDto>>(consultaBusquedaSeriesClientes.Data);
                }
                else
                {
                    datos = _ValesLiberadoManager.ObtenerdatosValesLiberados(
                    _CodCliente, _CodReferencia, _FechaInicio, _FacturaRespaldo, _NumLiberado);
                }
                // Rows are added empty and filled by LlenarFila so the mode-specific columns get
                // their values.
                foreach (var item in datos)
                {
                    int ind = dgwDatosVales.Rows.Add();
                    LlenarFila(ind, item);
                }

                // Refreshes the caption; right after an individual-mode load no box is checked, so
                // the count shows 0.
                ActualizarInterfaz();
            }
            catch (Exception ex)
            {
                // Any failure during the query or fill is shown here; rows added before the
                // failure stay in the grid.
                MessageBox.Show("Error: " + ex.Message, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Copies the selected customer code and the four series cells into the shared fields; if
        /// either grid lacks a current row it returns at once, leaving the previous values in
        /// place.
        /// </summary>
        private void CargarVariables()
        {
            if (dgwClientes.CurrentRow == null || dgwSeriesVales.CurrentRow == null)
                return;

            _CodCliente = dgwClientes.Rows[dgwClientes.CurrentRow.Index].Cells[0].Value.ToString();
            _CodReferencia = dgwSeriesVales.Rows[dgwSeriesVales.CurrentRow.Index].Cells[0].Value.ToString();
            // Convert.ToInt32 turns a null cell into 0 and Convert.ToDateTime turns one into
            // DateTime.MinValue.
            _NumLiberado = Convert.ToInt32(dgwSeriesVales.Rows[dgwSeriesVales.CurrentRow.Index].Cells[1].Value);
            _FechaInicio = Convert.ToDateTime(dgwSeriesVales.Rows[dgwSeriesVales.CurrentRow.Index].Cells[2].Value);
            _FacturaRespaldo = Convert.ToInt32(dgwSeriesVales.Rows[dgwSeriesVales.CurrentRow.Index].Cells[3].Value);
        }

        /// <summary>
        /// Clears vouchers and series but keeps the customer list, then refreshes the caption.
        /// </summary>
        private void LimpiarGrids()
        {
            dgwDatosVales.Rows.Clear();
            dgwSeriesVales.Rows.Clear();
            ActualizarInterfaz();
        }

        /// <summary>
        /// Returns false silently when no series or no vouchers are loaded, so the button does
        /// nothing until a series has been opened; returns false with a warning when any voucher in
        /// the release is already redeemed.
        /// </summary>
        private bool ValidarDatosLote()
        {
            if (dgwSeriesVales.Rows.Count == 0)
            {
                return false;
            }

            if (dgwDatosVales.Rows.Count == 0)
            {
                return false;
            }

            foreach (DataGridViewRow row in dgwDatosVales.Rows)
            {
                // Convert.ToBoolean treats a null cell as false.
                bool canjeado = Convert.ToBoolean(row.Cells["Canjeado"].Value);
                if (canjeado)
                {
                    MessageBox.Show("Existen vales canjeados en el lote, no podrá anular el mismo.",
                        "Mensaje", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Writes one audit entry through the local manager for both voucher kinds; exceptions are
        /// swallowed so an audit failure never turns a completed annulment into an error.
        /// </summary>
        private void RegistrarAuditoria(string codVale, string operacion, string detalle)
        {
            try
            {
                LogAnulacionAuditoriaDto registroAuditoria = new LogAnulacionAuditoriaDto
                {
                    SucursalId = _CodSuc,
                    CodUsuario = codUsuario,
                    CodVale = codVale,
                    CodReferencia = _CodReferencia,
                    NumLiberado = _NumLiberado,
                    TipoVale = AnulacionValeSfe.EsValeNacional ? "Nacional" : "Regional",
                    Operacion = operacion,
                    Proceso = detalle,
                };

                ResultadoDto resultado = _ValesLiberadoManager.GuardarLogAuditoria(registroAuditoria);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Shows the shared CuadroMensaje dialog modally and keeps it in Principal.Mensaje.
        /// </summary>
        private void MostrarMensajeExito(string titulo, string mensaje)
        {
            Principal.Mensaje = new CuadroMensaje(true, mensaje, false, "");
            Principal.Mensaje.ShowDialog();
        }
        #endregion

        #region Logica_Limpia

        /// <summary>
        /// Loads the regional customers into _Clientes and shows those whose name contains the
        /// filter; on failure the grid is left unchanged.
        /// </summary>
        private void ObtenerClientes(string p)
        {
            try
            {
                _Clientes = _ValesLiberadoManager.ObtenerCliente();
                FiltrarClientes(p);
            }
            catch
            { }
        }

        private void ObtenerClientesNacional(string p)
        {
            try
            {
                // Operation code 9 with empty filters and zero numbers requests the national
                // customer list.
                ResultadoDto consultaBusquedaSeriesClientes = _ValesWebApiServices.ObtenerBusquedaSeriesClientes(Principal.WTOKEN_API_VALE, 9, false, "", "", default(DateTime), 0, 0);
                _Clientes = SerializarJson.DesSerializar<List<AyudaBusquedaDto>>(consultaBusquedaSeriesClientes.Data);
                FiltrarClientes(p);
            }
            catch
            { }
        }

        private void FiltrarClientes(string p)
        {
            try
            {
                // String.Contains is case-sensitive, and the search box forces uppercase input; an
                // empty filter matches every row.
                dgwClientes.DataSource = _Clientes.Where(x => x.Nombre.Contains(p)).ToList();
            }
            catch { }
        }

        private void obtieneSeries()
        {
            try
            {
                LlenarDgwSeriesVales();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Clears the series grid first, then loads the current customer's series: from the web API
        /// with operation code 10, or from ValesLiberadoManager.ObtenerValesSeries; with no current
        /// customer the grid stays empty.
        /// </summary>
        private void LlenarDgwSeriesVales()
        {
            try
            {
                dgwSeriesVales.Rows.Clear();

                if (dgwClientes.CurrentRow == null)
                {
                    return;
                }

                string codClienteSeleccionado = dgwClientes.Rows[dgwClientes.CurrentRow.Index].Cells[0].Value.ToString();

                List<ValesSeriesClienteDto> valesSeriesClienteDtos;
                if (EsValeNacional == true)
                {
                    ResultadoDto consultaBusquedaSeriesClientes = _ValesWebApiServices.ObtenerBusquedaSeriesClientes(Principal.WTOKEN_API_VALE, 10, false, codClienteSeleccionado, "", default(DateTime), 0, 0);
                    valesSeriesClienteDtos = SerializarJson.DesSerializar<List<ValesSeriesClienteDto>>(consultaBusquedaSeriesClientes.Data);

                    foreach (var series in valesSeriesClienteDtos)
                    {
                        int ind = dgwSeriesVales.Rows.Add();
                        dgwSeriesVales.Rows[ind].Cells[0].Value = series.CodReferencia;
                        dgwSeriesVales.Rows[ind].Cells[1].Value = series.NumLiberado;
                        dgwSeriesVales.Rows[ind].Cells[2].Value = series.FechaInicio;
                        dgwSeriesVales.Rows[ind].Cells[3].Value = series.FacturaRespaldo;
                    }
                }
                else
                {
                    valesSeriesClienteDtos = _ValesLiberadoManager.ObtenerValesSeries(codClienteSeleccionado);

                    foreach (var series in valesSeriesClienteDtos)
                    {
                        int ind = dgwSeriesVales.Rows.Add();
                        dgwSeriesVales.Rows[ind].Cells[0].Value = series.CodReferencia;
                        dgwSeriesVales.Rows[ind].Cells[1].Value = series.NumLiberado;
                        dgwSeriesVales.Rows[ind].Cells[2].Value = series.FechaInicio;
                        dgwSeriesVales.Rows[ind].Cells[3].Value = series.FacturaRespaldo;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Refiltering rebinds the customer grid, which can change the selection, so the search
        /// button's state is re-evaluated.
        /// </summary>
        private void txtBuscaDatos_TextChanged(object sender, EventArgs e)
        {
            FiltrarClientes(txtBuscaDatos.Text);
            VerificarSeleccion();
        }

        /// <summary>
        /// Entering another customer row clears series and vouchers, since they belong to the
        /// previous customer; they come back only through Buscar Vales.
        /// </summary>
        private void dgwClientes_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            LimpiarGrids();
        }

        /// <summary>
        /// Double-clicking a series is the only path that loads its vouchers.
        /// </summary>
        private void dgwSeriesVales_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            ObtenerdatosValesLiberados();
        }

        /// <summary>
        /// Moving to another series row empties the voucher grid, so vouchers loaded for one
        /// series never stay on screen under another series.
        /// </summary>
        private void dgwSeriesVales_SelectionChanged(object sender, EventArgs e)
        {
            dgwDatosVales.Rows.Clear();
            ActualizarInterfaz();
        }

        private void dgwClientes_SelectionChanged(object sender, EventArgs e)
        {
            VerificarSeleccion();
        }

        private void VerificarSeleccion()
        {
            // Buscar Vales is enabled only while a customer row is selected.
            btnBuscarVale.Enabled = dgwClientes.SelectedRows.Count > 0;
        }

        private void btnBuscarVale_Click(object sender, EventArgs e)
        {
            // Clears both grids, then reloads series for the current customer.
            LimpiarGrids();
            obtieneSeries();
        }

        private void botnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires their events; the voucher grid's columns defined here are
        /// replaced by ConfigurarGrid when the mode combo first selects an item during Load.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle9 = new DataGridViewCellStyle();
            this.label3 = new Label();
            this.btnAnular = new Button();
            this.botnClose = new Button();
            this.button1 = new Button();
            this.dgwClientes = new DataGridView();
            this.Cod_Personal = new DataGridViewTextBoxColumn();
            this.Nombre = new DataGridViewTextBoxColumn();
            this.label4 = new Label();
            this.txtBuscaDatos = new TextBox();
            this.btnBuscarVale = new Button();
            this.dgwSeriesVales = new DataGridView();
            this.CodReferencia = new DataGridViewTextBoxColumn();
            this.NumLiberado = new DataGridViewTextBoxColumn();
            this.FechaInicio2 = new DataGridViewTextBoxColumn();
            this.FacturaRespaldo = new DataGridViewTextBoxColumn();
            this.label2 = new Label();
            this.cmbTipoAnulacion = new ComboBox();
            this.dgwDatosVales = new DataGridView();
            this.CodVale = new DataGridViewTextBoxColumn();
            this.FechaInicio = new DataGridViewTextBoxColumn();
            this.FechaExpiracion = new DataGridViewTextBoxColumn();
            this.CodValeQr = new DataGridViewTextBoxColumn();
            this.Canjeado = new DataGridViewCheckBoxColumn();
            ((ISupportInitialize)(this.dgwClientes)).BeginInit();
            ((ISupportInitialize)(this.dgwSeriesVales)).BeginInit();
            ((ISupportInitialize)(this.dgwDatosVales)).BeginInit();
            this.SuspendLayout();
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = Color.Transparent;
            this.label3.Location = new Point(12, 261);
            this.label3.Name = "label3";
            this.label3.Size = new Size(70, 13);
            this.label3.TabIndex = 60;
            this.label3.Text = "Vales Validos";
            // 
            // btnAnular
            // 
            this.btnAnular.Location = new Point(189, 508);
            this.btnAnular.Name = "btnAnular";
            this.btnAnular.Size = new Size(75, 28);
            this.btnAnular.TabIndex = 5;
            this.btnAnular.Text = "&Anular";
            this.btnAnular.UseVisualStyleBackColor = true;
            this.btnAnular.Click += new EventHandler(this.btnAnular_Click);
            // 
            // botnClose
            // 
            this.botnClose.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.botnClose.BackColor = Color.FromArgb(255, 190, 70);
            this.botnClose.FlatAppearance.BorderSize = 0;
            this.botnClose.FlatStyle = FlatStyle.Flat;
            this.botnClose.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.botnClose.ForeColor = Color.WhiteSmoke;
            this.botnClose.Location = new Point(0, 0);
            this.botnClose.Name = "botnClose";
            this.botnClose.Size = new Size(697, 26);
            this.botnClose.TabIndex = 7;
            this.botnClose.Text = "Anulación de Vales Por Productos                                       X";
            this.botnClose.TextAlign = ContentAlignment.MiddleRight;
            this.botnClose.UseVisualStyleBackColor = false;
            this.botnClose.Click += new EventHandler(this.botnClose_Click);
            // 
            // button1
            // 
            this.button1.Location = new Point(432, 508);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 28);
            this.button1.TabIndex = 6;
            this.button1.Text = "&Cancelar";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.botnClose_Click);
            // 
            // dgwClientes
            // 
            this.dgwClientes.AllowUserToAddRows = false;
            this.dgwClientes.AllowUserToDeleteRows = false;
            this.dgwClientes.AllowUserToOrderColumns = true;
            dataGridViewCellStyle1.BackColor = Color.FromArgb(224, 224, 224);
            this.dgwClientes.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgwClientes.BackgroundColor = SystemColors.Window;
            this.dgwClientes.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgwClientes.Columns.AddRange(new DataGridViewColumn[] {
            this.Cod_Personal,
            this.Nombre});
            this.dgwClientes.Location = new Point(12, 93);
            this.dgwClientes.Name = "dgwClientes";
            this.dgwClientes.ReadOnly = true;
            this.dgwClientes.RowHeadersVisible = false;
            this.dgwClientes.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.dgwClientes.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.dgwClientes.RowTemplate.ReadOnly = true;
            this.dgwClientes.RowTemplate.Resizable = DataGridViewTriState.False;
            this.dgwClientes.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgwClientes.Size = new Size(343, 165);
            this.dgwClientes.TabIndex = 2;
            this.dgwClientes.RowEnter += new DataGridViewCellEventHandler(this.dgwClientes_RowEnter);
            this.dgwClientes.SelectionChanged += new EventHandler(this.dgwClientes_SelectionChanged);
            // 
            // Cod_Personal
            // 
            this.Cod_Personal.DataPropertyName = "Codigo";
            dataGridViewCellStyle3.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Cod_Personal.DefaultCellStyle = dataGridViewCellStyle3;
            this.Cod_Personal.Frozen = true;
            this.Cod_Personal.HeaderText = "Código";
            this.Cod_Personal.Name = "Cod_Personal";
            this.Cod_Personal.ReadOnly = true;
            this.Cod_Personal.Width = 50;
            // 
            // Nombre
            // 
            this.Nombre.DataPropertyName = "Nombre";
            dataGridViewCellStyle4.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Nombre.DefaultCellStyle = dataGridViewCellStyle4;
            this.Nombre.Frozen = true;
            this.Nombre.HeaderText = "Nombre";
            this.Nombre.Name = "Nombre";
            this.Nombre.ReadOnly = true;
            this.Nombre.Width = 270;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = Color.Transparent;
            this.label4.Font = new Font("Microsoft Sans Serif", 8.139131F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new Point(5, 48);
            this.label4.Margin = new Padding(2, 0, 2, 0);
            this.label4.Name = "label4";
            this.label4.Size = new Size(46, 13);
            this.label4.TabIndex = 183;
            this.label4.Text = "Búscar";
            // 
            // txtBuscaDatos
            // 
            this.txtBuscaDatos.CharacterCasing = CharacterCasing.Upper;
            this.txtBuscaDatos.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtBuscaDatos.Location = new Point(55, 40);
            this.txtBuscaDatos.Margin = new Padding(2);
            this.txtBuscaDatos.Name = "txtBuscaDatos";
            this.txtBuscaDatos.Size = new Size(209, 26);
            this.txtBuscaDatos.TabIndex = 0;
            this.txtBuscaDatos.TextChanged += new EventHandler(this.txtBuscaDatos_TextChanged);
            // 
            // btnBuscarVale
            // 
            this.btnBuscarVale.Enabled = false;
            this.btnBuscarVale.Location = new Point(269, 40);
            this.btnBuscarVale.Name = "btnBuscarVale";
            this.btnBuscarVale.Size = new Size(88, 28);
            this.btnBuscarVale.TabIndex = 1;
            this.btnBuscarVale.Text = "&Buscar Vales";
            this.btnBuscarVale.UseVisualStyleBackColor = true;
            this.btnBuscarVale.Click += new EventHandler(this.btnBuscarVale_Click);
            // 
            // dgwSeriesVales
            // 
            this.dgwSeriesVales.AllowUserToAddRows = false;
            this.dgwSeriesVales.AllowUserToDeleteRows = false;
            this.dgwSeriesVales.AllowUserToOrderColumns = true;
            dataGridViewCellStyle5.BackColor = Color.FromArgb(224, 224, 224);
            this.dgwSeriesVales.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle5;
            this.dgwSeriesVales.BackgroundColor = SystemColors.Window;
            this.dgwSeriesVales.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgwSeriesVales.Columns.AddRange(new DataGridViewColumn[] {
            this.CodReferencia,
            this.NumLiberado,
            this.FechaInicio2,
            this.FacturaRespaldo});
            this.dgwSeriesVales.Location = new Point(376, 93);
            this.dgwSeriesVales.Name = "dgwSeriesVales";
            this.dgwSeriesVales.ReadOnly = true;
            this.dgwSeriesVales.RowHeadersVisible = false;
            this.dgwSeriesVales.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle6.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.dgwSeriesVales.RowsDefaultCellStyle = dataGridViewCellStyle6;
            this.dgwSeriesVales.RowTemplate.ReadOnly = true;
            this.dgwSeriesVales.RowTemplate.Resizable = DataGridViewTriState.False;
            this.dgwSeriesVales.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgwSeriesVales.Size = new Size(310, 165);
            this.dgwSeriesVales.TabIndex = 3;
            this.dgwSeriesVales.CellDoubleClick += new DataGridViewCellEventHandler(this.dgwSeriesVales_CellDoubleClick);
            this.dgwSeriesVales.SelectionChanged += new EventHandler(this.dgwSeriesVales_SelectionChanged);
            // 
            // CodReferencia
            // 
            this.CodReferencia.DataPropertyName = "CodReferencia";
            dataGridViewCellStyle7.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.CodReferencia.DefaultCellStyle = dataGridViewCellStyle7;
            this.CodReferencia.Frozen = true;
            this.CodReferencia.HeaderText = "Cód. Ref";
            this.CodReferencia.Name = "CodReferencia";
            this.CodReferencia.ReadOnly = true;
            this.CodReferencia.Width = 50;
            // 
            // NumLiberado
            // 
            this.NumLiberado.DataPropertyName = "NumLiberado";
            dataGridViewCellStyle8.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.NumLiberado.DefaultCellStyle = dataGridViewCellStyle8;
            this.NumLiberado.Frozen = true;
            this.NumLiberado.HeaderText = "Num LIberado";
            this.NumLiberado.Name = "NumLiberado";
            this.NumLiberado.ReadOnly = true;
            this.NumLiberado.Width = 70;
            // 
            // FechaInicio2
            // 
            this.FechaInicio2.DataPropertyName = "FechaInicio";
            this.FechaInicio2.HeaderText = "Fecha Inicio";
            this.FechaInicio2.Name = "FechaInicio2";
            this.FechaInicio2.ReadOnly = true;
            // 
            // FacturaRespaldo
            // 
            this.FacturaRespaldo.DataPropertyName = "FacturaRespaldo";
            this.FacturaRespaldo.HeaderText = "Factura Respaldo";
            this.FacturaRespaldo.Name = "FacturaRespaldo";
            this.FacturaRespaldo.ReadOnly = true;
            this.FacturaRespaldo.Width = 70;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = Color.Transparent;
            this.label2.Location = new Point(373, 77);
            this.label2.Name = "label2";
            this.label2.Size = new Size(115, 13);
            this.label2.TabIndex = 185;
            this.label2.Text = "Series Vales de Cliente";
            // 
            // cmbTipoAnulacion
            // 
            this.cmbTipoAnulacion.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbTipoAnulacion.FormattingEnabled = true;
            this.cmbTipoAnulacion.Location = new Point(544, 40);
            this.cmbTipoAnulacion.Name = "cmbTipoAnulacion";
            this.cmbTipoAnulacion.Size = new Size(141, 21);
            this.cmbTipoAnulacion.TabIndex = 186;
            this.cmbTipoAnulacion.SelectedIndexChanged += new EventHandler(this.cmbTipoAnulacion_SelectedIndexChanged);
            // 
            // dgwDatosVales
            // 
            this.dgwDatosVales.AllowUserToAddRows = false;
            this.dgwDatosVales.AllowUserToDeleteRows = false;
            this.dgwDatosVales.AllowUserToOrderColumns = true;
            dataGridViewCellStyle9.BackColor = Color.FromArgb(224, 224, 224);
            this.dgwDatosVales.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle9;
            this.dgwDatosVales.BackgroundColor = SystemColors.Window;
            this.dgwDatosVales.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgwDatosVales.Columns.AddRange(new DataGridViewColumn[] {
            this.CodVale,
            this.FechaInicio,
            this.FechaExpiracion,
            this.CodValeQr,
            this.Canjeado});
            this.dgwDatosVales.Location = new Point(55, 306);
            this.dgwDatosVales.Name = "dgwDatosVales";
            this.dgwDatosVales.RowHeadersVisible = false;
            this.dgwDatosVales.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToFirstHeader;
            this.dgwDatosVales.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgwDatosVales.Size = new Size(586, 179);
            this.dgwDatosVales.TabIndex = 187;
            this.dgwDatosVales.CellContentClick += new DataGridViewCellEventHandler(this.dgwDatosVales_CellContentClick);
            // 
            // CodVale
            // 
            this.CodVale.DataPropertyName = "CodVale";
            this.CodVale.HeaderText = "Codigo";
            this.CodVale.Name = "CodVale";
            this.CodVale.ReadOnly = true;
            // 
            // FechaInicio
            // 
            this.FechaInicio.DataPropertyName = "FechaInicio";
            this.FechaInicio.HeaderText = "Fecha Inicio";
            this.FechaInicio.Name = "FechaInicio";
            this.FechaInicio.ReadOnly = true;
            // 
            // FechaExpiracion
            // 
            this.FechaExpiracion.DataPropertyName = "FechaExpiracion";
            this.FechaExpiracion.HeaderText = "Fecha Expiracion";
            this.FechaExpiracion.Name = "FechaExpiracion";
            this.FechaExpiracion.ReadOnly = true;
            // 
            // CodValeQr
            // 
            this.CodValeQr.DataPropertyName = "CodValeQr";
            this.CodValeQr.HeaderText = "Cod Vale QR";
            this.CodValeQr.Name = "CodValeQr";
            this.CodValeQr.ReadOnly = true;
            // 
            // Canjeado
            // 
            this.Canjeado.DataPropertyName = "Canjeado";
            this.Canjeado.HeaderText = "Canjeado";
            this.Canjeado.Name = "Canjeado";
            this.Canjeado.ReadOnly = true;
            this.Canjeado.Resizable = DataGridViewTriState.True;
            this.Canjeado.SortMode = DataGridViewColumnSortMode.Automatic;
            // 
            // AnulacionValeSfe
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(697, 539);
            this.ControlBox = false;
            this.Controls.Add(this.dgwDatosVales);
            this.Controls.Add(this.cmbTipoAnulacion);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.dgwSeriesVales);
            this.Controls.Add(this.btnBuscarVale);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtBuscaDatos);
            this.Controls.Add(this.dgwClientes);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.btnAnular);
            this.Controls.Add(this.label3);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AnulacionValeSfe";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.AnulacionVale_FormClosing);
            this.Load += new EventHandler(this.AnulacionVale_Load);
            this.Shown += new EventHandler(this.AnulacionValeSfe_Shown);
            ((ISupportInitialize)(this.dgwClientes)).EndInit();
            ((ISupportInitialize)(this.dgwSeriesVales)).EndInit();
            ((ISupportInitialize)(this.dgwDatosVales)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
