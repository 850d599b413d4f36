/*
 * Opens cashiers for the working day at one branch and lets them be disabled again. On load the
 * form reads the branch code, the active staff and the server date, and keeps them in fields. It
 * then checks the day's count, loads the dollar quote and fills the enabled-cashier combos, the
 * list and the grids. The user fills grid1 rows by picking staff from a combo filtered by typed
 * text, an amount, a shift and a point of sale, and adds rows with the column 7 button. Habilitar
 * checks each code with the manager, asks for the shift leader's password, saves one Cajeros
 * record per row and prints one slip per row. The disable paths send the combo's selected code to
 * DeshabilitaCajero. After each save every view is reloaded.
 */
using Soltenix.App.AppCode;
using Soltenix.App.Controles;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Arboles;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Soltenix.App.Formularios
{
    /// <summary>
    /// Enables cashiers for the day at the current branch. grid1 holds a header row, one entry row
    /// per cashier and a hidden trailing row.
    /// </summary>
    public class HabilitacionCajero : Form
    {
        private ConfiguracionManager _ConfiguracionManager;
        private LoginManager _LoginManager;
        private IngresoSalidasAlmacenManager _IngresoSalidasAlmacenManager;
        private HabilitacionCajeroManager _HabilitacionCajeroManager;
        private PuntoVentaManager _PuntoVentaManager;
        private PersonalManager _PersonalManager;
        /// <summary>
        /// Active staff read once on load. Every staff-combo rebuild passes this list to
        /// ObtieneDatosPersonalDeSucursal together with the branch and the filter text.
        /// </summary>
        private List<PersonalDto> _Personal;
        /// <summary>
        /// Branch code from the "WC_SUC" setting. The value "00" selects the central
        /// enabled-cashier list and skips the daily count check.
        /// </summary>
        private string _CodSuc;
        /// <summary>
        /// Server time read on load. It is written into the date cells of new and edited rows. The
        /// save path reads the server time again instead of using this value.
        /// </summary>
        private DateTime _FechaServidor;
        private System.ComponentModel.IContainer components = null;
        private Label label3;
        private Label label6;
        private DateTimePicker dtpfecha;
        private TextBox txtPassword;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private ComboBox cmbCajeros;
        private Button btnDeshabilitar;
        private Label label5;
        private TextBox txtPassword2;
        private Label label4;
        private TabPage tabPage3;
        private ComboBox cmbCajeros2;
        private Button btnCambiarEstado;
        private Label label7;
        private TextBox txtPassword3;
        private Label label8;
        private Label label1;
        private Button btnHabilitar;
        private FlexCell.Grid grid1;
        /// <summary>
        /// Read-only list of enabled cashiers for the disabling tab. DesHabilitados fills it.
        /// </summary>
        private FlexCell.Grid grid2;
        /// <summary>
        /// Read-only list for the change-state tab. DesHabilitados fills it in the same way as
        /// grid2.
        /// </summary>
        private FlexCell.Grid grid3;
        /// <summary>
        /// Shows the dollar quote read on load. The save path parses this text into CotizCompra on
        /// each record.
        /// </summary>
        public TextBox txtCotizacionCompra;
        private GroupBox groupBox1;
        private RadioButton rbTurnoT;
        private RadioButton rbTurnoM;
        /// <summary>
        /// Summary list of enabled cashiers on the enabling tab. obtieneCajerosHabilitados fills
        /// it.
        /// </summary>
        private DataGridView dgwCajeros;
        private DataGridViewTextBoxColumn Fecha;
        private Label label2;
        private DataGridViewTextBoxColumn Codigo;
        private DataGridViewTextBoxColumn Turno;
        private DataGridViewTextBoxColumn _Fecha;
        private DataGridViewTextBoxColumn PuntoVenta;
        private Button botnClose;
        private string[] _Codigos = new string[100];
        /// <summary>
        /// Text of the last dollar quote. While it is empty, Load leaves the grids and the quote
        /// box unfilled.
        /// </summary>
        private string _Compra = "";
        /// <summary>
        /// Filter text for the staff combo. It is copied from grid1 column 1 on each keystroke and
        /// cleared before a row is added.
        /// </summary>
        private string _Texto = "";
        /// <summary>
        /// Taken from Principal.idUsuarioPrincipal when the form is created.
        /// </summary>
        private string _CodUsuario = Principal.idUsuarioPrincipal.ToString();

        /// <summary>
        /// Designer setup runs first and wires every handler. The managers are created before Load
        /// can run.
        /// </summary>
        public HabilitacionCajero()
        {
            InitializeComponent();
            _ConfiguracionManager = new ConfiguracionManager();
            _LoginManager = new LoginManager();
            _IngresoSalidasAlmacenManager = new IngresoSalidasAlmacenManager();
            _HabilitacionCajeroManager = new HabilitacionCajeroManager();
            _PuntoVentaManager = new PuntoVentaManager();
            _PersonalManager = new PersonalManager();
        }

        private void HabilitacionCajero_Load(object sender, EventArgs e)
        {
            // A single try wraps the whole load. An exception shows only its message and skips the
            // remaining steps, so a failing quote fetch, for example, leaves the grids unbuilt and
            // the entry tab still usable.
            try
            {
                // Every later branch decision compares this value with "00".
                _CodSuc = _ConfiguracionManager.ObtieneValorConfig("WC_SUC");
                _Personal = _PersonalManager.obtieneListadoPersonalActivo();
                // Removing index 1 twice takes out both the second and the third tab. After the
                // first removal the third tab slides into index 1. Only the enabling tab stays.
                tabControl1.TabPages.Remove(tabControl1.TabPages[1]);
                tabControl1.TabPages.Remove(tabControl1.TabPages[1]);
                _FechaServidor = _ConfiguracionManager.FechaServidor();
                // Called before the count check, so it runs whether or not cashiers may be
                // enabled.
                FuncionesWin.HabilitarMenus();
                DataTable dt = new DataTable();

                // Cashiers can be enabled only once the day's count check passes, except at branch
                // "00", which skips it.
                if (_IngresoSalidasAlmacenManager.VerificaExistenciaDiaria(_FechaServidor) || _CodSuc == "00")
                {
                    // Converted to text so that the emptiness test below can compare strings.
                    _Compra = Convert.ToString(_ConfiguracionManager.ObtieneUltimaCotizacionDolar());
                    txtPassword.Focus();
                    // The combos and list are filled before any grid is built, so they already
                    // show current data even when the quote turns out to be empty.
                    obtieneCajerosHabilitados();
                    obtieneCajerosHabilitados2();
                    dtpfecha.Value = _FechaServidor;
                    // Grids and the quote box are filled only when the dollar quote came back as
                    // non-empty text.
                    if (_Compra != "")
                    {
                        // Builds grid1 with its single default entry row before the read-only
                        // grids are filled.
                        Habilitados();
                        DesHabilitados(grid2);
                        DesHabilitados(grid3);
                        txtCotizacionCompra.Text = _Compra;
                    }
                }
                else
                {
                    // With the count check failing, the whole entry area is locked and no data is
                    // loaded.
                    grid1.Enabled = false;
                    txtPassword.Enabled = false;
                    btnHabilitar.Enabled = false;
                    MessageBox.Show("Existen plantillas sin verificación en el proceso de Conteo, por favor realice el proceso respectivo para poder habilitar cajeros.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                // Only the message text is shown. The form stays open in whatever state the load
                // reached.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Checks each entry row's code and, for a row that passes, hands off to HabilitarCajero.
        /// That call rebuilds grid1 down to one entry row. With Rows 4 (two entry rows), a save
        /// started from row 1 leaves Rows at 3, so the loop ends before row 2. If the user answers
        /// No, Rows stays unchanged and row 2 is prompted for as well.
        /// </summary>
        private void btnHabilitar_Click(object sender, EventArgs e)
        {
            // Row 0 (header) and Rows-1 (hidden trailing row) are skipped.
            for (int i = 1; i < grid1.Rows - 1; i++)
            {
                string pCod = grid1.Cell(i, 1).Text;
                // A code shorter than four characters gets the same warning as one with a
                // non-digit among its first four characters.
                if (pCod.Length >= 4)
                {
                    // Only a code whose first four characters are digits goes on to the branch
                    // check.
                    if (char.IsDigit(pCod, 0) && char.IsDigit(pCod, 1) && char.IsDigit(pCod, 2) && char.IsDigit(pCod, 3))
                    {
                        // Only the leading four digits are sent to the manager, e.g. "1234 Juan"
                        // sends "1234".
                        string pCodigo = pCod.Substring(0, 4);
                        if (VerificaCajeroHabilitado(pCodigo, _CodSuc))
                        {
                            // HabilitarCajero asks for confirmation and the password itself, and
                            // works over every entry row, not just row i.
                            HabilitarCajero();
                        }
                    }
                    else
                    {
                        MessageBox.Show("Codigo de Usuario no valido, por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                else if (pCod.Length < 4)
                {
                    MessageBox.Show("Codigo de Usuario no valido, por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            // The combos and the list are reloaded after the loop, whatever the rows produced.
            obtieneCajerosHabilitados();
            obtieneCajerosHabilitados2();
        }

        private void btnDeshabilitar_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Esta seguro de realizar la operacion?", "Si?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // The password typed on this tab is checked against the logged-in user, not
                // against the cashier being disabled.
                int retorno = VerificaPasswordUsuario(txtPassword2.Text);
                // Only a ValidaUsuario result of 2 counts as a valid password.
                if (retorno == 2)
                {
                    // Any reply other than "OK" is shown to the user as the failure reason. This
                    // path passes an empty user code as the second argument.
                    string Res = _HabilitacionCajeroManager.DeshabilitaCajero(cmbCajeros.SelectedValue.ToString(),string.Empty);
                    if (Res == "OK")
                    {
                        // CuadroMensaje(true) is the success dialog. Principal.Mensaje keeps the
                        // instance shown last.
                        Principal.Mensaje = new CuadroMensaje(true);
                        Principal.Mensaje.ShowDialog();
                        txtPassword2.Text = "";
                        // Reload order: combos, then both read-only grids, then grid1. Habilitados
                        // rebuilds grid1, so rows typed but not saved are lost.
                        obtieneCajerosHabilitados();
                        obtieneCajerosHabilitados2();
                        DesHabilitados(grid2);
                        DesHabilitados(grid3);
                        Habilitados();
                    }
                    else { MessageBox.Show("Hubo problemas en la grabacion \n Motivo: " + Res + " \n Por favor informe del error al departamento de sistemas.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Error); }
                }
                else { MessageBox.Show("Password incorrecto, por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning); }
            }
        }

        private void btnCambiarEstado_Click(object sender, EventArgs e)
        {
            // Same confirmation and password steps as disabling, using this tab's password box.
            if (MessageBox.Show("Esta seguro de realizar la operacion?", "Si?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                int retorno = VerificaPasswordUsuario(txtPassword3.Text);
                if (retorno == 2)
                {
                    // Same call as disabling, but passes the logged-in user's code as the second
                    // argument.
                    string Res = _HabilitacionCajeroManager.DeshabilitaCajero(cmbCajeros2.SelectedValue.ToString(), _CodUsuario);
                    if (Res == "OK")
                    {
                        // On "OK" the same success dialog and refresh sequence run as in the
                        // disabling path. The order of the two read-only grids has no effect
                        // because each call rebuilds both layouts.
                        Principal.Mensaje = new CuadroMensaje(true);
                        Principal.Mensaje.ShowDialog();
                        txtPassword3.Text = "";
                        obtieneCajerosHabilitados();
                        obtieneCajerosHabilitados2();
                        DesHabilitados(grid3);
                        DesHabilitados(grid2);
                        Habilitados();
                    }
                    else { MessageBox.Show("Hubo problemas en la grabacion \n Motivo: " + Res + " \n Por favor informe del error al departamento de sistemas.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Error); }
                }
                else { MessageBox.Show("Password incorrecto, por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning); }
            }
        }

        /// <summary>
        /// Reacts to the index selected once the click lands. Index 0 rebuilds grid1 with
        /// Habilitados, which drops any entry rows not yet saved. Indexes 1 and 2 exist only if
        /// Load did not remove the other tabs.
        /// </summary>
        private void tabControl1_MouseClick(object sender, MouseEventArgs e)
        {
            if (tabControl1.SelectedIndex == 0)
            {
                Habilitados();
            }
            if (tabControl1.SelectedIndex == 1)
            {
                DesHabilitados(grid2);
                txtPassword2.Focus();
                obtieneCajerosHabilitados();
            }
            if (tabControl1.SelectedIndex == 2)
            {
                DesHabilitados(grid3);
                txtPassword3.Focus();
                obtieneCajerosHabilitados2();
            }
        }

        private void grid1_KeyPress(System.Object Sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Col and Row are read through their text form and parsed back to int.
            int col = int.Parse(grid1.ActiveCell.Col.ToString());
            int row = int.Parse(grid1.ActiveCell.Row.ToString());
            // Column 3 only takes the keys NumeroDecimal lets through. Typing in column 4 is
            // swallowed and resets the shift to "Mañana". Typing in columns 5 to 7 is swallowed,
            // so they change only through their combo, checkbox or button.
            if (col == 3)
            { UtilFunciones.NumeroDecimal(e); }
            // The text write runs even though the key is discarded, so any keystroke in this
            // column puts the shift back to "Mañana".
            if (col == 4)
            {
                e.Handled = true;
                grid1.Cell(row, 4).Text = "Mañana";
            }
            if (col == 5)
            {
                e.Handled = true;
            }
            if (col == 6)
            {
                e.Handled = true;
            }
            if (col == 7)
            {
                e.Handled = true;
            }
            // Whatever is typed in the staff cell becomes the filter for the staff list rebuilt by
            // actualizabox.
            _Texto = grid1.Cell(row, 1).Text;
            actualizabox();
        }

        private void grid1_KeyUp(System.Object Sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Like KeyPress, each key release copies column 1 into the filter and rebuilds the
            // combos. The two handlers together rebuild the combos twice per key.
            int col = int.Parse(grid1.ActiveCell.Col.ToString());
            int row = int.Parse(grid1.ActiveCell.Row.ToString());
            _Texto = grid1.Cell(row, 1).Text;
            actualizabox();
            if (col == 1)
            {
                // The check runs only when the text is exactly four characters long and the fourth
                // is a digit. "1234" triggers it; "1234 Ana" or "123" do not.
                string pCod = grid1.Cell(row, 1).Text;
                // VerificaCajeroHabilitado shows its own warning before this one when it rejects
                // the code.
                if ((pCod.Length == 4 && (char.IsDigit(pCod, 3))) && !VerificaCajeroHabilitado(pCod, _CodSuc))
                {
                    MessageBox.Show("Codigo de Usuario ya Habilitado como cajero, por favor revise.", "Mansaje alUsuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            if (row > 4 && row != grid1.Rows - 2)
            {
                grid1.Row(col).Locked = true;
            }
        }

        private void grid1_Click(System.Object Sender, System.EventArgs e)
        {
            // Only the clicked row is examined. Other entry rows can be incomplete while the
            // button is enabled; HabilitarCajero checks them later.
            int rows = int.Parse(grid1.ActiveCell.Row.ToString());
            // Habilitar is enabled only when the clicked row has staff, Estado ticked, an amount,
            // a shift and a point of sale. Table service and date are not required.
            if ((grid1.Cell(rows, 1).Text != "" & grid1.Cell(rows, 2).Text == "True" & grid1.Cell(rows, 3).Text != "" & grid1.Cell(rows, 4).Text != "" & grid1.Cell(rows, 5).Text != ""))
            { btnHabilitar.Enabled = true; }
            else { btnHabilitar.Enabled = false; }
        }

        private void grid1_ButtonClick(System.Object Sender, FlexCell.Grid.ButtonClickEventArgs e)
        {
            // Row and column of the active cell, not of the button's own event arguments.
            int rows = int.Parse(grid1.ActiveCell.Row.ToString());
            int cols = int.Parse(grid1.ActiveCell.Col.ToString());
            // Clearing the filter text first makes the staff count unfiltered.
            _Texto = "";
            // Only the column 7 button on the last entry row adds a row, and only once that row is
            // complete.
            if (cols == 7 & rows == grid1.Rows - 2 && (grid1.Cell(rows, 1).Text != "" & grid1.Cell(rows, 2).Text == "True" & grid1.Cell(rows, 3).Text != "" & grid1.Cell(rows, 4).Text != "" & grid1.Cell(rows, 5).Text != "" & grid1.Cell(rows, 7).Text != ""))
            {
                DataTable dataPersonal = new DataTable();
                // With _Texto cleared, this is the branch's full staff list, used only to count
                // how many rows may exist.
                dataPersonal = _HabilitacionCajeroManager.ObtieneDatosPersonalDeSucursal(_Personal, _CodSuc, _Texto);
                // Besides the entry rows the grid holds a header and a hidden trailing row. A row
                // is added only while entry rows are fewer than the staff available, e.g. 3 staff
                // and Rows 4 (two entry rows): 4 < 5, so a third row is inserted.
                if (grid1.Rows < dataPersonal.Rows.Count + 2)
                {
                     // Inserting at Rows-1 puts the new row just above the hidden trailing row, so
                     // it becomes rows+1 and the new last entry row.
                     grid1.InsertRow(grid1.Rows - 1, 1);
                    // New rows start with Estado ticked, 0.00, the morning shift, no point of sale
                    // and the server date in column 7. Column 7 must not be empty for the next row
                    // to be added.
                    grid1.Cell(rows + 1, 2).Text = "True";
                    grid1.Cell(rows + 1, 3).Text = "0.00";
                    grid1.Cell(rows + 1, 4).Text = "Mañana";
                    grid1.Cell(rows + 1, 5).Text = "";
                    grid1.Cell(rows + 1, 7).Text = Convert.ToString(_FechaServidor);
                }
                // The new row has no staff yet, so Habilitar stays off until a click or cell
                // change finds a complete row.
                btnHabilitar.Enabled = false;
            }
            // After an insert, Rows has grown and rows no longer equals Rows-2, so this block runs
            // only when no row was added. Example: Rows 4, click on row 2, insert gives Rows 5 and
            // 2 ≠ 3, so this block is skipped. With staff exhausted, Rows stays 4 and the complete
            // row turns the button on.
            if (rows == grid1.Rows - 2)
            {
                if ((grid1.Cell(rows, 1).Text != "" & grid1.Cell(rows, 2).Text == "True" & grid1.Cell(rows, 3).Text != "" & grid1.Cell(rows, 4).Text != "" & grid1.Cell(rows, 5).Text != ""))
                { btnHabilitar.Enabled = true; }
                else { MessageBox.Show("Primero Complete todos los Valores"); btnHabilitar.Enabled = false; }
            }
            // Rebuilds the combo sources with the cleared filter, so the staff combo shows all
            // staff not already picked in earlier rows.
            actualizabox();
        }

        private void grid1_CellChange(System.Object Sender, FlexCell.Grid.CellChangeEventArgs e)
        {
            int rows = int.Parse(grid1.ActiveCell.Row.ToString());
            int cols = int.Parse(grid1.ActiveCell.Col.ToString());
            // Completeness is judged on the active row after every change, the same test
            // grid1_Click uses.
            if ((grid1.Cell(rows, 1).Text != "" & grid1.Cell(rows, 2).Text == "True" & grid1.Cell(rows, 3).Text != "" & grid1.Cell(rows, 4).Text != "" & grid1.Cell(rows, 5).Text != ""))
            {
                btnHabilitar.Enabled = true;
            }
            else { btnHabilitar.Enabled = false; }

            if (cols == 1)
            {
                grid1.Cell(rows, 6).Text = Convert.ToString(_FechaServidor);
                // The disabled-cashier table is fetched again on every change in the staff column.
                DataTable dt = _HabilitacionCajeroManager.ObtenerCajerosDesHabilitados();
                if (dt.Rows.Count > 0)
                {
                    // Handlers are detached while column 3 is written so the write does not
                    // re-enter the cell-change logic. A freshly created delegate removes the
                    // existing subscription because delegates compare by target and method.
                    grid1.CellChange -= new FlexCell.Grid.CellChangeEventHandler(grid1_CellChange);
                    grid1.CellChanging -= new FlexCell.Grid.CellChangingEventHandler(grid1_CellChanging);
               // The length test above 4 requires the code plus some further text before the first
               // four characters are taken as the code.
               if (grid1.Cell(rows, 1).Text.ToString() != "" & grid1.Cell(rows, 1).Text.ToString().Length > 4)
                    {
                        string cod = grid1.Cell(rows, 1).Text.ToString().Substring(0, 4);
                        for (int i = 0; i <= dt.Rows.Count - 1; i++)
                        {
                          // Table column 0 holds the code compared with the first four characters
                          // of the staff text. Every matching record is applied in turn, so the
                          // last match decides the amount.
                          if (cod == dt.Rows[i][0].ToString())
                            {
                                // A matching entry from the disabled-cashier table brings back the
                                // value in its column 2 as the opening amount.
                                grid1.Cell(rows, 3).Text = dt.Rows[i][2].ToString();
                            }
                        }
                    }
                    grid1.CellChange += new FlexCell.Grid.CellChangeEventHandler(grid1_CellChange);
       grid1.CellChanging += new FlexCell.Grid.CellChangingEventHandler(grid1_CellChanging);
                }
                else
                {
                    // Detaching and then reattaching with nothing in between leaves each handler
                    // subscribed as many times as before.
                    grid1.CellChange -= new FlexCell.Grid.CellChangeEventHandler(grid1_CellChange);
                    grid1.CellChanging -= new FlexCell.Grid.CellChangingEventHandler(grid1_CellChanging);
                    grid1.CellChange += new FlexCell.Grid.CellChangeEventHandler(grid1_CellChange);
                    grid1.CellChanging += new FlexCell.Grid.CellChangingEventHandler(grid1_CellChanging);
                }
            }
            if (cols == 4)
            {
                // Changing the shift or the point of sale stamps the load-time server date into
                // the date column again.
                grid1.Cell(rows, 7).Text = Convert.ToString(_FechaServidor);
            }
            if (cols == 5)
            {
                grid1.Cell(rows, 7).Text = Convert.ToString(_FechaServidor);
            }
        }

        private void grid1_CellChanging(System.Object Sender, FlexCell.Grid.CellChangingEventArgs e)
        {
            int rows = int.Parse(grid1.ActiveCell.Row.ToString());
            int cols = int.Parse(grid1.ActiveCell.Col.ToString());
            // Runs the same disabled-cashier lookup as CellChange for the staff column, but stamps
            // the date into column 7 instead of column 6.
            if (cols == 1)
            {
                grid1.Cell(rows, 7).Text = Convert.ToString(_FechaServidor);
                DataTable dt = _HabilitacionCajeroManager.ObtenerCajerosDesHabilitados();
                if (dt.Rows.Count > 0)
                {
                    grid1.CellChange -= new FlexCell.Grid.CellChangeEventHandler(grid1_CellChange);
                    grid1.CellChanging -= new FlexCell.Grid.CellChangingEventHandler(grid1_CellChanging);
                    // As in CellChange, the staff text must be longer than four characters before
                    // its first four are compared.
                    if (grid1.Cell(rows, 1).Text.ToString() != "" & grid1.Cell(rows, 1).Text.ToString().Length > 4)
                    {
                        string cod = grid1.Cell(rows, 1).Text.ToString().Substring(0, 4);
                        for (int i = 0; i <= dt.Rows.Count - 1; i++)
                        {
                            if (cod == dt.Rows[i][0].ToString())
                            {
                                grid1.Cell(rows, 3).Text = dt.Rows[i][2].ToString();
                            }
                        }
                    }
                    grid1.CellChange += new FlexCell.Grid.CellChangeEventHandler(grid1_CellChange);
                    grid1.CellChanging += new FlexCell.Grid.CellChangingEventHandler(grid1_CellChanging);
                }
            }
        }

        private void HabilitacionCajero_FormClosing(object sender, FormClosingEventArgs e)
        {
            // On close the main menu is re-enabled when Principal.MenuBarras is true; otherwise
            // the cash-opening submenu is shown again.
            if (Principal.MenuBarras == true)
            {
                // Principal.menuPrin and MenuPrincipal.MPrincipal are static UI members shared
                // with the rest of the application. Both branches reset MenuBarras to false.
                Principal.menuPrin.Enabled = true;
                MenuPrincipal.MPrincipal.Visible = true;
                Principal.MenuBarras = false;
            }
            else { SubMenuInicioCaja.SMInicioCaja.Visible = true; Principal.MenuBarras = false; }
        }

        /// <summary>
        /// Loads the enabled-cashier table into the disabling combo and the summary list on the
        /// enabling tab. Both are read from the same fetch.
        /// </summary>
        private void obtieneCajerosHabilitados()
        {
            DataTable dt;
            // Branch "00" reads the central list of enabled cashiers; any other branch reads the
            // local one.
            if (_CodSuc == "00")
            {
                dt = _HabilitacionCajeroManager.ObtenerCajerosHabilitadosCentral();
            }
            else { dt = _HabilitacionCajeroManager.ObtenerCajerosHabilitados(); }

            // With no rows the combo is not rebound and keeps whatever it listed before.
            if (dt.Rows.Count > 0)
            {
                cmbCajeros.DataSource = dt;
                // Column 0 is the value later passed to DeshabilitaCajero; column 1 is shown.
                cmbCajeros.ValueMember = dt.Columns[0].ColumnName;
                cmbCajeros.DisplayMember = dt.Columns[1].ColumnName;
            }

            // The list is cleared even when the fetch is empty, so it can show nothing while the
            // combo still lists the earlier cashiers.
            dgwCajeros.Rows.Clear();

            if (dt.Rows.Count > 0)
            {
                // i follows each new row's index. This works because the list was just cleared and
                // AllowUserToAddRows is false, so no placeholder row shifts the indexes.
                int i = 0;
                foreach (DataRow dr in dt.Rows)
                {
                    dgwCajeros.Rows.Add();
                    // The combo's display column is shown as the cashier code.
                    dgwCajeros.Rows[i].Cells["Codigo"].Value = dr[1];
                    string turno = "";
                    // Column 4 holds the shift as a boolean: True is morning, False is afternoon,
                    // anything else leaves the cell blank.
                    if (dr[4].ToString() == "True") { turno = "Mañana"; }
                    if (dr[4].ToString() == "False") { turno = "Tarde"; }
                    dgwCajeros.Rows[i].Cells["Turno"].Value = turno;
                    // Column 6 fills the enabling date and column 5 the point of sale.
                    dgwCajeros.Rows[i].Cells["_Fecha"].Value = dr[6];
                    dgwCajeros.Rows[i].Cells["PuntoVenta"].Value = dr[5];
                    i++;
                }
            }
        }

        /// <summary>
        /// Fills the change-state combo from the same source as obtieneCajerosHabilitados. It
        /// leaves the list untouched.
        /// </summary>
        private void obtieneCajerosHabilitados2()
        {
            DataTable dt;

            if (_CodSuc == "00")
            {
                dt = _HabilitacionCajeroManager.ObtenerCajerosHabilitadosCentral();
            }
            else { dt = _HabilitacionCajeroManager.ObtenerCajerosHabilitados(); }

            // As in the first loader, an empty result leaves the combo bound to its previous
            // table.
            if (dt.Rows.Count > 0)
            {
               cmbCajeros2.DataSource = dt;
                cmbCajeros2.ValueMember = dt.Columns[0].ColumnName;
                cmbCajeros2.DisplayMember = dt.Columns[1].ColumnName;
            }
        }

        /// <summary>
        /// Lays out the read-only grid on the disabling tab. Columns 1 to 6 are locked, and column
        /// 2 shows Estado as a checkbox. Column 0 holds row numbers.
        /// </summary>
        private void construyendoGrid2()
        {
            grid2.Column(1).Width = 220;
            grid2.Column(2).Width = 50;
            grid2.Column(3).Width = 110;
            grid2.Column(4).Width = 90;
            grid2.Column(5).Width = 90;
            grid2.Column(6).Width = 100;

            grid2.Column(1).Locked = true;
            grid2.Column(2).Locked = true;
            grid2.Column(3).Locked = true;
            grid2.Column(4).Locked = true;
            grid2.Column(5).Locked = true;
            grid2.Column(6).Locked = true;

            grid2.Column(2).CellType = FlexCell.CellTypeEnum.CheckBox;

            grid2.Cell(0, 1).Text = "Personal";
            grid2.Cell(0, 2).Text = "Estado";
            grid2.Cell(0, 3).Text = "Monto de Apertura";
            grid2.Cell(0, 4).Text = "Turno";
            grid2.Cell(0, 5).Text = "Punto de Venta";
            grid2.Cell(0, 6).Text = "Fecha";
            grid2.Column(3).Alignment = FlexCell.AlignmentEnum.RightCenter;
            grid2.Cell(0, 3).Alignment = FlexCell.AlignmentEnum.CenterCenter;
        }

        /// <summary>
        /// Identical layout for the change-state grid, so both read-only grids show the same six
        /// columns.
        /// </summary>
        private void construyendoGrid3()
        {
            grid3.Column(1).Width = 220;
            grid3.Column(2).Width = 50;
            grid3.Column(3).Width = 110;
            grid3.Column(4).Width = 90;
            grid3.Column(5).Width = 90;
            grid3.Column(6).Width = 100;

            grid3.Column(1).Locked = true;
            grid3.Column(2).Locked = true;
            grid3.Column(3).Locked = true;
            grid3.Column(4).Locked = true;
            grid3.Column(5).Locked = true;
            grid3.Column(6).Locked = true;

            grid3.Column(2).CellType = FlexCell.CellTypeEnum.CheckBox;

            grid3.Cell(0, 1).Text = "Personal";
            grid3.Cell(0, 2).Text = "Estado";
            grid3.Cell(0, 3).Text = "Monto de Apertura";
            grid3.Cell(0, 4).Text = "Turno";
            grid3.Cell(0, 5).Text = "Punto de Venta";
            grid3.Cell(0, 6).Text = "Fecha";
            grid3.Column(3).Alignment = FlexCell.AlignmentEnum.RightCenter;
            grid3.Cell(0, 3).Alignment = FlexCell.AlignmentEnum.CenterCenter;
        }

        /// <summary>
        /// Sets grid1's widths, combo sources and headers, then cuts it back to one entry row. The
        /// staff list leaves out names picked in rows 1 to Rows-3. Because Rows is then set to 3,
        /// every entry row after the first is discarded.
        /// </summary>
        private void construyendoGrid1()
        {
            grid1.Column(1).Width = 230;
            grid1.Column(2).Width = 50;
            grid1.Column(3).Width = 110;
            grid1.Column(4).Width = 90;
            grid1.Column(5).Width = 90;
            grid1.Column(6).Width = 60;
            grid1.Column(7).Width = 100;

            grid1.Row(0).Height = 30;

            // Point-of-sale records turned into a table. Its Descripcion column is what column 5
            // shows and stores.
            DataTable dtPuntoVenta = UtilFunciones.ConvertirListaDataTable<PuntoDeVentaDto>(_PuntoVentaManager.FiltroPuntoVenta(string.Empty, true));
            DataTable dataPersonal = new DataTable();
            // Staff for this branch, narrowed by the current filter text in _Texto.
            dataPersonal = _HabilitacionCajeroManager.ObtieneDatosPersonalDeSucursal(_Personal, _CodSuc, _Texto);

            // With Rows at 3 there is a single entry row and nothing to exclude.
            if (dataPersonal.Rows.Count > 0 & grid1.Rows > 3)
            {
                for (int i = 0; i <= dataPersonal.Rows.Count- 1; i++)
                {
                    // Only rows 1 to Rows-3 are scanned. Row 0 is the header, Rows-1 is the hidden
                    // trailing row and Rows-2 is the last entry row, so the last row's own pick
                    // stays in its list.
                    for (int f = 1; f <= grid1.Rows - 3; f++)
                    {
                        // Table column 1 of the staff data is matched against the full text of the
                        // grid's staff cell.
                        if (dataPersonal.Rows[i][1].ToString() == grid1.Cell(f, 1).Text)
                        {
                            dataPersonal.Rows[i].Delete();
                            // Setting f to Rows-2 ends the inner loop after the first match,
                            // because the increment then pushes it past Rows-3.
                            f = grid1.Rows - 2;
                        }
                    }
                }
            }

            DataTable dt = new DataTable();
            dt.Columns.Add("1");
            DataRow dr = dt.NewRow();
            dr["1"] = "Mañana";
            DataRow dr1 = dt.NewRow();
            dr1["1"] = "Tarde";
            dt.Rows.Add(dr);
            dt.Rows.Add(dr1);

            // Column 1 picks staff, column 2 ticks Estado, column 4 picks the shift and column 5
            // picks the point of sale.
            grid1.Column(1).CellType = FlexCell.CellTypeEnum.ComboBox;
            grid1.Column(2).CellType = FlexCell.CellTypeEnum.CheckBox;
            grid1.Column(4).CellType = FlexCell.CellTypeEnum.ComboBox;
            grid1.Column(5).CellType = FlexCell.CellTypeEnum.ComboBox;

            // The shift list is a one-column table named "1" holding the two shift names, used for
            // both value and display.
            grid1.ComboBox(4).DataSource = dt;
            grid1.ComboBox(4).DisplayMember = "1";
            grid1.ComboBox(4).ValueMember = "1";

            // The point of sale is stored by its description. HabilitarCajero maps the description
            // back to a code when saving.
            grid1.ComboBox(5).DataSource = dtPuntoVenta;
            grid1.ComboBox(5).DisplayMember = "Descripcion";
            grid1.ComboBox(5).ValueMember = "Descripcion";

            // If every staff member is already chosen, the staff combo keeps its previous source.
            if (dataPersonal.Rows.Count > 0)
            {
                grid1.ComboBox(1).DataSource = dataPersonal;
                grid1.ComboBox(1).DisplayMember = "NombreCompleto";
                grid1.ComboBox(1).ValueMember = "NombreCompleto";
            }
            // Handlers are detached while header text is written so those writes do not run the
            // cell-change logic.
            grid1.CellChange -= new FlexCell.Grid.CellChangeEventHandler(grid1_CellChange);
            grid1.CellChanging -= new FlexCell.Grid.CellChangingEventHandler(grid1_CellChanging);

            grid1.Cell(0, 1).Text = "Personal";
            grid1.Cell(0, 2).Text = "Estado";
            grid1.Cell(0, 3).Text = "Monto de Apertura";
            grid1.Cell(0, 4).Text = "Turno";
            grid1.Cell(0, 5).Text = "Punto de Venta";
            grid1.Cell(0, 6).Text = "Atención \r\nMesa";
            grid1.Cell(0, 7).Text = "Fecha";
            grid1.CellChange += new FlexCell.Grid.CellChangeEventHandler(grid1_CellChange);
            grid1.CellChanging += new FlexCell.Grid.CellChangingEventHandler(grid1_CellChanging);
            // Resets the grid to the header, one entry row and the trailing row hidden just below
            // it.
            grid1.Rows = 3;
            grid1.Column(3).Alignment = FlexCell.AlignmentEnum.RightCenter;
            grid1.Cell(0, 3).Alignment = FlexCell.AlignmentEnum.CenterCenter;
            // Column 7 is a button whose text holds the row's date. ButtonClick uses it to add
            // rows.
            grid1.Column(7).CellType = FlexCell.CellTypeEnum.Button;
            // Column 6 ticks table service. The save and the slip read a ticked cell as the text
            // "1".
            grid1.Column(6).CellType = FlexCell.CellTypeEnum.CheckBox;
            grid1.Row(grid1.Rows - 1).Visible = false;
        }

        /// <summary>
        /// Rebuilds the combo sources for grid1 without touching layout, headers or row count. It
        /// drops staff already picked in rows 1 to Rows-3, like construyendoGrid1. It runs on every
        /// keystroke, button click and saved row, and each call fetches the point-of-sale and staff
        /// tables again.
        /// </summary>
        private void actualizabox()
        {
            DataTable dtPuntoVenta = UtilFunciones.ConvertirListaDataTable<PuntoDeVentaDto>(_PuntoVentaManager.FiltroPuntoVenta(string.Empty,true));
            DataTable dataPersonal = new DataTable();
            dataPersonal = _HabilitacionCajeroManager.ObtieneDatosPersonalDeSucursal(_Personal,_CodSuc, _Texto);

            // With a single entry row (Rows 3) there are no earlier picks to remove.
            if (dataPersonal.Rows.Count > 0 & grid1.Rows > 3)
            {
                for (int i = 0; i <= dataPersonal.Rows.Count - 1; i++)
                {
                    for (int f = 1; f <= grid1.Rows - 3; f++)
                    {
                        if (dataPersonal.Rows[i][1].ToString() == grid1.Cell(f, 1).Text)
                        {
                            dataPersonal.Rows[i].Delete();
                            f = grid1.Rows - 2;
                        }
                    }
                }
            }

            DataTable dt = new DataTable();
            dt.Columns.Add("1");
            DataRow dr = dt.NewRow();
            dr["1"] = "Mañana";
            DataRow dr1 = dt.NewRow();
            dr1["1"] = "Tarde";
            dt.Rows.Add(dr);
            dt.Rows.Add(dr1);

            grid1.Column(1).CellType = FlexCell.CellTypeEnum.ComboBox;
            grid1.Column(2).CellType = FlexCell.CellTypeEnum.CheckBox;
            grid1.Column(4).CellType = FlexCell.CellTypeEnum.ComboBox;
            grid1.Column(5).CellType = FlexCell.CellTypeEnum.ComboBox;
            // Opens the staff dropdown on every call, and this runs on each keystroke in the grid.
            grid1.ComboBox(1).DropDown();

            // The shift and point-of-sale sources are reassigned on every call, even though their
            // contents do not depend on the grid.
            grid1.ComboBox(4).DataSource = dt;
            grid1.ComboBox(4).DisplayMember = "1";
            grid1.ComboBox(4).ValueMember = "1";

            grid1.ComboBox(5).DataSource = dtPuntoVenta;
            grid1.ComboBox(5).DisplayMember = "Descripcion";
            grid1.ComboBox(5).ValueMember = "Descripcion";

            // When the filter matches no staff, the staff combo keeps its previous list.
            if (dataPersonal.Rows.Count > 0)
            {
                grid1.ComboBox(1).DataSource = dataPersonal;
                grid1.ComboBox(1).DisplayMember = "NombreCompleto";
                grid1.ComboBox(1).ValueMember = "NombreCompleto";
            }
        }

        /// <summary>
        /// Warns and returns false when the manager answers 1 (not enabled for this branch) or 2
        /// (already enabled, cash close pending). Any other answer allows enabling. The branch
        /// checked is _CodSuc.
        /// </summary>
        private bool VerificaCajeroHabilitado(string pCodUsuarioCajero,string pCodSucursal)
        {
            // Any code other than 1 or 2 is treated as free to enable.
            short res = _HabilitacionCajeroManager.VerificaCajeroHabilitado(pCodUsuarioCajero,_CodSuc);
            switch (res)
            {
                case 1:
                    MessageBox.Show("Codigo de Usuario NO Habiliatdo para esta Sucursal, por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                case 2:
                    MessageBox.Show("Codigo de Usuario Habilitado, previamente hacer el Cierre de Caja para la habilitacion del mismo, por fvor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                default: return true;
            }
        }

        /// <summary>
        /// Resets grid1 to one entry row with defaults. The staff cell of row 1 is not cleared
        /// here, so a value left from before stays.
        /// </summary>
        private void Habilitados()
        {
            txtPassword.Focus();
            // Rebuilding cuts grid1 to three rows, so the default writes below target the single
            // entry row.
            construyendoGrid1();
            // Defaults for the single entry row: active, 0.00, morning shift, no point of sale,
            // the server date.
            grid1.Cell(1, 2).Text = "True";
            grid1.Cell(1, 3).Text = "0.00";
            grid1.Cell(1, 4).Text = "Mañana";
            grid1.Cell(1, 5).Text = "";
            grid1.Cell(1, 7).Text = System.Convert.ToString(_FechaServidor);
        }

        /// <summary>
        /// Fills the given read-only grid with the enabled cashiers, choosing the central list for
        /// branch "00". Row i of the table goes to grid row i+1.
        /// </summary>
        private void DesHabilitados(FlexCell.Grid grid)
        {
            DataTable dt;

            // Same source choice as obtieneCajerosHabilitados, so the combos and grids show the
            // same records.
            if (_CodSuc == "00")
            {
                dt = _HabilitacionCajeroManager.ObtenerCajerosHabilitadosCentral();
            }
            else { dt = _HabilitacionCajeroManager.ObtenerCajerosHabilitados(); }

            // One grid row per record, plus the header row.
            grid.Rows = dt.Rows.Count + 1;
            // Both read-only grids get their layout rebuilt, whichever grid is passed.
            construyendoGrid2();
            construyendoGrid3();

            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i <= dt.Rows.Count - 1; i++)
                {
                    // Table columns 1 to Count-4 go into grid columns of the same index, e.g. a
                    // 10-column table fills grid columns 1 to 6. Column 4 is turned into the shift
                    // name.
                    for (int a = 1; a <= dt.Columns.Count - 4; a++)
                    {
                        if (a == 4)
                        {
                            // Any value other than "True" in column 4, including empty, shows as
                            // "Tarde".
                            if (dt.Rows[i][4].ToString() == "True")
                            {
                                grid.Cell(i + 1, a).Text = "Mañana";
                            }
                            else { grid.Cell(i + 1, a).Text = "Tarde"; }
                        }
                        else { grid.Cell(i + 1, a).Text = dt.Rows[i][a].ToString(); }
                    }
                }
            }

            for (int i = 1; i <= grid.Rows - 2; i++)
            {
                // Rows whose Estado reads "True" are locked against edits.
                if (grid.Cell(i, 2).Text == "True")
                {
                    grid.Row(i).Locked = true;
                }
            }
        }

        /// <summary>
        /// Does the whole save after confirmation and the enabling tab's password. It first checks
        /// every ticked row for an amount and a point of sale, then requires every entry row to be
        /// fully complete. Only then does it save one record per row, print slips, and rebuild the
        /// grid and password box. An early stop leaves the grid and password as typed.
        /// </summary>
        private void HabilitarCajero()
        {
            if (MessageBox.Show("Esta seguro de realizar la operacion?", "Si?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                bool Configuracion = true;
                bool Grabado = false;
                int rpta = VerificaPasswordUsuario();
                if (rpta == 2)
                {
                    // Finall is the index of the hidden trailing row, so Finall-1 is the last
                    // entry row. With Rows 4, Finall is 3 and rows 1 and 2 are saved.
                    int Finall = grid1.Rows - 1;
                    for (int i = 1; i <= Finall; i++)
                    {
                        // Finall also covers the hidden trailing row. Any row with Estado ticked
                        // needs an amount and a point of sale.
                        if (grid1.Cell(i, 2).Text == "True")
                        { if (grid1.Cell(i, 3).Text == "" || grid1.Cell(i, 5).Text == "") { MessageBox.Show("Digite un Monto y Punto de Venta para el Cajero : " + grid1.Cell(i, 1).Text); Configuracion = false; } }
                    }

                    // A missing amount or point of sale stops here with no rebuild, so the typed
                    // rows and password stay.
                    if (Configuracion == true)
                    {
                        // Any incomplete entry row stops the whole save before anything is
                        // written.
                        for (int i = 1; i <= Finall - 1; i++)
                        {
                            if (((grid1.Cell(i, 2).Text == "True" & grid1.Cell(i, 1).Text != "" & grid1.Cell(i, 3).Text != "" & grid1.Cell(i, 4).Text != "" & grid1.Cell(i, 5).Text != "" & grid1.Cell(i, 7).Text != "")) == false)
                            { MessageBox.Show("Faltan datos de Monto y Punto de Venta", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning); return; }
                        }

                        // This local shadows the field, so saved records carry the server time
                        // read at save, not the one read on load.
                        DateTime _FechaServidor = _ConfiguracionManager.FechaServidor();
                        // Fetched once and used to map each row's point-of-sale description back
                        // to its code.
                        DataTable dtPuntoVenta = UtilFunciones.ConvertirListaDataTable<PuntoDeVentaDto>(_PuntoVentaManager.FiltroPuntoVenta(string.Empty, true));

                        for (int i = 1; i <= Finall - 1; i++)
                        {
                            string cod = string.Empty;
                            for (int z = 0; z <= dtPuntoVenta.Rows.Count - 1; z++)
                            {
                                // The description picked in column 5 is mapped back to a
                                // point-of-sale code by matching table column 1 and reading column
                                // 0. This depends on the column order of the table built from
                                // PuntoDeVentaDto. If no description matches, the code stays
                                // empty.
                                if (dtPuntoVenta.Rows[z][1].ToString() == grid1.Cell(i, 5).Text)
                                {
                                    cod = dtPuntoVenta.Rows[z][0].ToString();
                                    break;
                                }
                            }

                            // Full length of the staff text, used to cut it down to its first four
                            // characters.
                            int leng = grid1.Cell(i, 1).Text.Length;
                            Cajeros oCajero = new Cajeros();
                            // The registration number is the grid row index, starting at 1.
                            oCajero.NroHabilitacionCajero = i;
                            // Keeps the first four characters of the staff entry as the cashier
                            // code, e.g. "1234 …" gives "1234". Remove throws when the text is
                            // shorter than four characters.
                            oCajero.CodUsuarioCajero = grid1.Cell(i, 1).Text.Remove(4, leng - 4);
                            oCajero.Activo = true;
                            // Saved with an empty terminal.
                            oCajero.Terminal = "";
                            oCajero.FechaHora = _FechaServidor;
                            // Amount and dollar quote are parsed with the current culture, and
                            // non-numeric text throws.
                            oCajero.MontoInicio = Convert.ToDecimal(grid1.Cell(i, 3).Text);
                            oCajero.CodUsuario = _CodUsuario;
                            oCajero.CotizCompra = Convert.ToDecimal(txtCotizacionCompra.Text);
                            oCajero.Cerrado = false;
                            // An opening record starts with nothing declared and neither closed
                            // nor shift-closed.
                            oCajero.DeclaradoBs = 0;
                            oCajero.DeclaradoUs = 0;
                            oCajero.CierreTurno = false;
                            oCajero.CodSucursal = _CodSuc;
                            // Turno is true for the morning shift.
                            oCajero.Turno = (grid1.Cell(i, 4).Text == "Mañana" ? 1 : 0) != 0;
                            oCajero.CodPuntoDeVenta = cod;
                            // Table service counts as on only when the cell text is "1".
                            oCajero.AtencionMesa = (grid1.Cell(i, 6).Text == "1" ? 1 : 0) != 0;
                            // The manager call is the left operand, so it runs for every row even
                            // after a failure. The result then folds into Grabado. Example:
                            // results true, false, true give Grabado true, false, false, so later
                            // rows are saved but the failure dialog is shown.
                            Grabado = _HabilitacionCajeroManager.InsertUpdateCajeros(oCajero) && (i == 1 || Grabado);
                            // The staff list is refreshed after each row is saved.
                            actualizabox();
                        }

                        // Grabado is true only when every InsertUpdateCajeros call succeeded, so
                        // the slips and the success message follow that combined value.
                        if (Grabado == true)
                        {
                            // One signed slip is printed per entry row.
                            for (int i = 1; i <= Finall -1; i++)
                            {
                                // One ticket per entry row. Each is printed and cut before the
                                // next is built.
                                var t = new UtilFunciones.CreaTicket(true, "");
                                t.TextoCentro(Principal.WC_TITULO1);
                                // The branch line comes from the "WC_TITULO2" setting. The first
                                // title is the static Principal.WC_TITULO1.
                                t.TextoCentro("SUCURSAL: " + _ConfiguracionManager.ObtieneValorConfig("WC_TITULO2"));
                                t.TextoCentro("Apertura de Caja");
                                // The server time is read again for each slip.
                                t.TextoCentro("Fecha: " + Convert.ToString(_ConfiguracionManager.FechaServidor()));
                                t.LineasGuion();
                                // Prints the full staff text, not only the four-character code
                                // that was saved.
                                t.TextoIzquierda("Cajero: " + grid1.Cell(i, 1).Text);
                                t.TextoIzquierda("Punto de venta: " + grid1.Cell(i, 5).Text);
                                if (grid1.Cell(i, 6).Text == "1")
                                { t.TextoIzquierda("Atencion en Mesa"); }
                                if (grid1.Cell(i, 4).Text == "Mañana")
                                { t.TextoIzquierda("Turno: Manana"); }
                                else { t.TextoIzquierda("Turno: Tarde"); }
                                t.LineasGuion();

                                // NumberStyles.Currency accepts a currency symbol and group
                                // separators, e.g. 1500 prints as 1500.00 with the culture's
                                // decimal separator.
                                string pMonto = string.Format("{0:0.00}", decimal.Parse(grid1.Cell(i, 3).Text, NumberStyles.Currency));
                                t.TextoExtremos("Monto: ", pMonto);
                                t.LineasGuion();
                                t.AgregaSaltoLinea();
                                t.AgregaSaltoLinea();
                                t.AgregaSaltoLinea();
                                t.TextoCentro("____________________");
                                t.TextoCentro("FIRMA");
                                t.ImprimirTodo();
                                t.CortaTicket();
                            }
                            Principal.Mensaje = new CuadroMensaje(true);
                            Principal.Mensaje.ShowDialog();
                            // After printing, the combos, both read-only grids and the staff combo
                            // are reloaded. Only on success is row 1's staff cleared.
                            obtieneCajerosHabilitados();
                            obtieneCajerosHabilitados2();
                            DesHabilitados(grid2);
                            DesHabilitados(grid3);
                            actualizabox();
                            grid1.Cell(1, 1).Text = "";
                        }
                        else
                        {
                            // CuadroMensaje(false) is the failure dialog. The records that did
                            // save are not undone here.
                            Principal.Mensaje = new CuadroMensaje(false);
                            Principal.Mensaje.ShowDialog();
                        }
                        // The grid is rebuilt and the password cleared on both success and
                        // failure.
                        construyendoGrid1();
                        txtPassword.Text = "";
                        // Habilitados calls construyendoGrid1 again and then writes the row-1
                        // defaults, so the grid is built twice on this path.
                        Habilitados();
                    }
                }
                else { MessageBox.Show("Password incorrecto, por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning); }
            }
        }

        private int VerificaPasswordUsuario()
        {
            // Checks the password typed on the enabling tab.
            return VerificaPasswordUsuario(txtPassword.Text);
        }

        /// <summary>
        /// Returns the ValidaUsuario code for the logged-in user; callers proceed only on 2.
        /// </summary>
        private int VerificaPasswordUsuario(string pPassword)
        {
            // ValidaUsuario fills this message by ref, but only the numeric code is returned to
            // callers.
            string _Mensaje = string.Empty;
            // The password checked belongs to the logged-in user (_CodUsuario) and is encrypted
            // with Seguridad.Encrypt before validation.
            return _LoginManager.ValidaUsuario(_CodUsuario, Seguridad.Encrypt(pPassword), ref _Mensaje);
        }

        private void botnClose_Click(object sender, EventArgs e)
        {
            // Closing raises FormClosing, which restores the menus. With ControlBox off, this
            // button is the form's close control.
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the designer's component container when called from Dispose() and not from
            // the finalizer, then lets the base form release the controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the three tabs and wires every event handler used by this form. grid1 starts with
        /// 8 columns, where column 0 shows row numbers and 1 to 7 hold data. The read-only grids
        /// have 7 columns each. grid1's handlers are attached after its Rows is set to 3. The quote
        /// box and date picker are disabled so they cannot be edited, and Habilitar starts disabled
        /// until a complete row is clicked or changed.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HabilitacionCajero));
            label3 = new Label();
            txtCotizacionCompra = new TextBox();
            label6 = new Label();
            dtpfecha = new DateTimePicker();
            txtPassword = new TextBox();
            tabControl1 = new TabControl();
            tabPage1 = new TabPage();
            dgwCajeros = new DataGridView();
            Codigo = new DataGridViewTextBoxColumn();
            Turno = new DataGridViewTextBoxColumn();
            _Fecha = new DataGridViewTextBoxColumn();
            PuntoVenta = new DataGridViewTextBoxColumn();
            label2 = new Label();
            groupBox1 = new GroupBox();
            rbTurnoT = new RadioButton();
            rbTurnoM = new RadioButton();
            grid1 = new FlexCell.Grid();
            label1 = new Label();
            btnHabilitar = new Button();
            tabPage2 = new TabPage();
            grid2 = new FlexCell.Grid();
            cmbCajeros = new ComboBox();
            btnDeshabilitar = new Button();
            label5 = new Label();
            txtPassword2 = new TextBox();
            label4 = new Label();
            tabPage3 = new TabPage();
            grid3 = new FlexCell.Grid();
            cmbCajeros2 = new ComboBox();
            btnCambiarEstado = new Button();
            label7 = new Label();
            txtPassword3 = new TextBox();
            label8 = new Label();
            botnClose = new Button();
            tabControl1.SuspendLayout();
            tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgwCajeros).BeginInit();
            groupBox1.SuspendLayout();
            tabPage2.SuspendLayout();
            tabPage3.SuspendLayout();
            SuspendLayout();
            // label3
            label3.AutoSize = true;
            label3.Location = new Point(6, 59);
            label3.Name = "label3";
            label3.Size = new Size(158, 13);
            label3.TabIndex = 2;
            label3.Text = "Cotización de Compra del Dólar ";
            // txtCotizacionCompra
            txtCotizacionCompra.Enabled = false;
            txtCotizacionCompra.Location = new Point(168, 56);
            txtCotizacionCompra.Name = "txtCotizacionCompra";
            txtCotizacionCompra.Size = new Size(100, 20);
            txtCotizacionCompra.TabIndex = 5;
            // label6
            label6.AutoSize = true;
            label6.Location = new Point(6, 86);
            label6.Name = "label6";
            label6.Size = new Size(135, 13);
            label6.TabIndex = 9;
            label6.Text = "Password del jefe de turno ";
            // dtpfecha
            dtpfecha.Enabled = false;
            dtpfecha.Format = DateTimePickerFormat.Short;
            dtpfecha.Location = new Point(168, 29);
            dtpfecha.Name = "dtpfecha";
            dtpfecha.Size = new Size(100, 20);
            dtpfecha.TabIndex = 93;
            dtpfecha.Value = new DateTime(2011, 2, 17, 12, 0, 47, 0);
            // txtPassword
            txtPassword.Location = new Point(168, 82);
            txtPassword.Name = "txtPassword";
            txtPassword.PasswordChar = '*';
            txtPassword.Size = new Size(100, 20);
            txtPassword.TabIndex = 1;
            // tabControl1
            tabControl1.Controls.Add(tabPage1);
            tabControl1.Controls.Add(tabPage2);
            tabControl1.Controls.Add(tabPage3);
            tabControl1.Location = new Point(7, 43);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new Size(814, 399);
            tabControl1.TabIndex = 106;
            tabControl1.MouseClick += new MouseEventHandler(tabControl1_MouseClick);
            // tabPage1
            tabPage1.BackColor = Color.Transparent;
            tabPage1.Controls.Add(dgwCajeros);
            tabPage1.Controls.Add(label2);
            tabPage1.Controls.Add(groupBox1);
            tabPage1.Controls.Add(grid1);
            tabPage1.Controls.Add(label1);
            tabPage1.Controls.Add(btnHabilitar);
            tabPage1.Controls.Add(label3);
            tabPage1.Controls.Add(txtPassword);
            tabPage1.Controls.Add(dtpfecha);
            tabPage1.Controls.Add(txtCotizacionCompra);
            tabPage1.Controls.Add(label6);
            tabPage1.Location = new Point(4, 22);
            tabPage1.Name = "tabPage1";
            tabPage1.Padding = new Padding(3);
            tabPage1.Size = new Size(806, 373);
            tabPage1.TabIndex = 0;
            tabPage1.Text = "Habilitación";
            // dgwCajeros
            dgwCajeros.AllowUserToAddRows = false;
            dgwCajeros.AllowUserToDeleteRows = false;
            dgwCajeros.AllowUserToOrderColumns = true;
            dgwCajeros.AllowUserToResizeColumns = false;
            dgwCajeros.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = Color.FromArgb(224, 224, 224);
            dgwCajeros.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            dgwCajeros.BackgroundColor = SystemColors.Window;
            dgwCajeros.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = SystemColors.Control;
            dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            dgwCajeros.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            dgwCajeros.ColumnHeadersHeight = 25;
            dgwCajeros.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dgwCajeros.Columns.AddRange(new DataGridViewColumn[] { Codigo, Turno, _Fecha, PuntoVenta });
            dgwCajeros.GridColor = SystemColors.ControlDarkDark;
            dgwCajeros.Location = new Point(282, 32);
            dgwCajeros.MultiSelect = false;
            dgwCajeros.Name = "dgwCajeros";
            dgwCajeros.ReadOnly = true;
            dgwCajeros.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            dgwCajeros.RowHeadersVisible = false;
            dgwCajeros.RowHeadersWidth = 5;
            dgwCajeros.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dgwCajeros.RowTemplate.ReadOnly = true;
            dgwCajeros.RowTemplate.Resizable = DataGridViewTriState.False;
            dgwCajeros.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgwCajeros.ShowEditingIcon = false;
            dgwCajeros.Size = new Size(516, 151);
            dgwCajeros.TabIndex = 115;
            // Codigo
            Codigo.Frozen = true;
            Codigo.HeaderText = "Código Cajero";
            Codigo.Name = "Codigo";
            Codigo.ReadOnly = true;
            Codigo.Resizable = DataGridViewTriState.False;
            Codigo.Width = 230;
            // Turno
            Turno.Frozen = true;
            Turno.HeaderText = "Turno";
            Turno.Name = "Turno";
            Turno.ReadOnly = true;
            Turno.Resizable = DataGridViewTriState.False;
            Turno.Width = 50;
            // _Fecha
            _Fecha.Frozen = true;
            _Fecha.HeaderText = "Fecha Habilitacion";
            _Fecha.Name = "_Fecha";
            _Fecha.ReadOnly = true;
            _Fecha.Width = 130;
            // PuntoVenta
            PuntoVenta.Frozen = true;
            PuntoVenta.HeaderText = "Punto Venta";
            PuntoVenta.Name = "PuntoVenta";
            PuntoVenta.ReadOnly = true;
            PuntoVenta.Width = 80;
            // label2
            label2.AutoSize = true;
            label2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            label2.Location = new Point(297, 12);
            label2.Name = "label2";
            label2.Size = new Size(227, 13);
            label2.TabIndex = 114;
            label2.Text = "LISTADO DE CAJEROS HABILITADOS";
            // groupBox1
            groupBox1.BackColor = Color.Transparent;
            groupBox1.Controls.Add(rbTurnoT);
            groupBox1.Controls.Add(rbTurnoM);
            groupBox1.Location = new Point(627, 0);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(132, 41);
            groupBox1.TabIndex = 111;
            groupBox1.TabStop = false;
            groupBox1.Text = "Turno";
            groupBox1.Visible = false;
            // rbTurnoT
            rbTurnoT.AutoSize = true;
            rbTurnoT.Location = new Point(76, 16);
            rbTurnoT.Name = "rbTurnoT";
            rbTurnoT.Size = new Size(53, 17);
            rbTurnoT.TabIndex = 1;
            rbTurnoT.Text = "&Tarde";
            rbTurnoT.UseVisualStyleBackColor = true;
            // rbTurnoM
            rbTurnoM.AutoSize = true;
            rbTurnoM.Checked = true;
            rbTurnoM.Location = new Point(6, 16);
            rbTurnoM.Name = "rbTurnoM";
            rbTurnoM.Size = new Size(64, 17);
            rbTurnoM.TabIndex = 0;
            rbTurnoM.TabStop = true;
            rbTurnoM.Text = "&Mañana";
            rbTurnoM.UseVisualStyleBackColor = true;
            // grid1
            grid1.BackColor2 = Color.LightCyan;
            grid1.CheckedImage = ((Bitmap)(resources.GetObject("grid1.CheckedImage")));
            grid1.Cols = 8;
            grid1.DefaultFont = new Font("Tahoma", 9.75F);
            grid1.DefaultRowHeight = 30;
            grid1.DisplayRowNumber = true;
            grid1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            grid1.GridColor = Color.FromArgb(192, 192, 192);
            ((Control)grid1).Location = new Point(6, 188);
            ((Control)grid1).Name = "grid1";
            grid1.Rows = 3;
            ((Control)grid1).Size = new Size(792, 179);
            ((Control)grid1).TabIndex = 110;
            grid1.UncheckedImage = ((Bitmap)(resources.GetObject("grid1.UncheckedImage")));
            grid1.Click += new FlexCell.Grid.ClickEventHandler(grid1_Click);
            grid1.KeyPress += new FlexCell.Grid.KeyPressEventHandler(grid1_KeyPress);
            grid1.KeyUp += new FlexCell.Grid.KeyUpEventHandler(grid1_KeyUp);
            grid1.ButtonClick += new FlexCell.Grid.ButtonClickEventHandler(grid1_ButtonClick);
            grid1.CellChange += new FlexCell.Grid.CellChangeEventHandler(grid1_CellChange);
            grid1.CellChanging += new FlexCell.Grid.CellChangingEventHandler(grid1_CellChanging);
            // label1
            label1.AutoSize = true;
            label1.Location = new Point(6, 34);
            label1.Name = "label1";
            label1.Size = new Size(73, 13);
            label1.TabIndex = 0;
            label1.Text = "Fecha del día";
            // btnHabilitar
            btnHabilitar.Enabled = false;
            btnHabilitar.Location = new Point(6, 112);
            btnHabilitar.Name = "btnHabilitar";
            btnHabilitar.Size = new Size(75, 23);
            btnHabilitar.TabIndex = 105;
            btnHabilitar.Text = "Habilitar";
            btnHabilitar.UseVisualStyleBackColor = true;
            btnHabilitar.Click += new EventHandler(btnHabilitar_Click);
            // tabPage2
            tabPage2.Controls.Add(grid2);
            tabPage2.Controls.Add(cmbCajeros);
            tabPage2.Controls.Add(btnDeshabilitar);
            tabPage2.Controls.Add(label5);
            tabPage2.Controls.Add(txtPassword2);
            tabPage2.Controls.Add(label4);
            tabPage2.Location = new Point(4, 22);
            tabPage2.Name = "tabPage2";
            tabPage2.Padding = new Padding(3);
            tabPage2.Size = new Size(806, 373);
            tabPage2.TabIndex = 1;
            tabPage2.Text = "Deshabilitación";
            tabPage2.UseVisualStyleBackColor = true;
            // grid2
            grid2.BackColor2 = Color.LightCyan;
            grid2.CheckedImage = ((Bitmap)(resources.GetObject("grid2.CheckedImage")));
            grid2.Cols = 7;
            grid2.DisplayRowNumber = true;
            grid2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            grid2.GridColor = Color.FromArgb(192, 192, 192);
            ((Control)grid2).Location = new Point(6, 120);
            ((Control)grid2).Name = "grid2";
            grid2.Rows = 10;
            ((Control)grid2).Size = new Size(794, 224);
            ((Control)grid2).TabIndex = 109;
            grid2.UncheckedImage = ((Bitmap)(resources.GetObject("grid2.UncheckedImage")));
            // cmbCajeros
            cmbCajeros.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbCajeros.FormattingEnabled = true;
            cmbCajeros.Location = new Point(140, 9);
            cmbCajeros.Name = "cmbCajeros";
            cmbCajeros.Size = new Size(322, 21);
            cmbCajeros.TabIndex = 108;
            // btnDeshabilitar
            btnDeshabilitar.Location = new Point(6, 88);
            btnDeshabilitar.Name = "btnDeshabilitar";
            btnDeshabilitar.Size = new Size(75, 23);
            btnDeshabilitar.TabIndex = 106;
            btnDeshabilitar.Text = "Deshabilitar";
            btnDeshabilitar.UseVisualStyleBackColor = true;
            btnDeshabilitar.Click += new EventHandler(btnDeshabilitar_Click);
            // label5
            label5.AutoSize = true;
            label5.Location = new Point(7, 13);
            label5.Name = "label5";
            label5.Size = new Size(42, 13);
            label5.TabIndex = 98;
            label5.Text = "Cajeros";
            // txtPassword2
            txtPassword2.Location = new Point(140, 32);
            txtPassword2.Name = "txtPassword2";
            txtPassword2.PasswordChar = '*';
            txtPassword2.Size = new Size(100, 20);
            txtPassword2.TabIndex = 2;
            // label4
            label4.AutoSize = true;
            label4.Location = new Point(6, 36);
            label4.Name = "label4";
            label4.Size = new Size(135, 13);
            label4.TabIndex = 96;
            label4.Text = "Password del jefe de turno ";
            // tabPage3
            tabPage3.Controls.Add(grid3);
            tabPage3.Controls.Add(cmbCajeros2);
            tabPage3.Controls.Add(btnCambiarEstado);
            tabPage3.Controls.Add(label7);
            tabPage3.Controls.Add(txtPassword3);
            tabPage3.Controls.Add(label8);
            tabPage3.Location = new Point(4, 22);
            tabPage3.Name = "tabPage3";
            tabPage3.Size = new Size(806, 373);
            tabPage3.TabIndex = 2;
            tabPage3.Text = "Cambiar Estado";
            tabPage3.UseVisualStyleBackColor = true;
            // grid3
            grid3.BackColor2 = Color.LightCyan;
            grid3.CheckedImage = ((Bitmap)(resources.GetObject("grid3.CheckedImage")));
            grid3.Cols = 7;
            grid3.DisplayRowNumber = true;
            grid3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            grid3.GridColor = Color.FromArgb(192, 192, 192);
            ((Control)grid3).Location = new Point(6, 120);
            ((Control)grid3).Name = "grid3";
            grid3.Rows = 10;
            ((Control)grid3).Size = new Size(797, 224);
            ((Control)grid3).TabIndex = 114;
            grid3.UncheckedImage = ((Bitmap)(resources.GetObject("grid3.UncheckedImage")));
            // cmbCajeros2
            cmbCajeros2.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbCajeros2.FormattingEnabled = true;
            cmbCajeros2.Location = new Point(140, 9);
            cmbCajeros2.Name = "cmbCajeros2";
            cmbCajeros2.Size = new Size(322, 21);
            cmbCajeros2.TabIndex = 113;
            // btnCambiarEstado
            btnCambiarEstado.Location = new Point(6, 88);
            btnCambiarEstado.Name = "btnCambiarEstado";
            btnCambiarEstado.Size = new Size(93, 23);
            btnCambiarEstado.TabIndex = 112;
            btnCambiarEstado.Text = "Cambiar Estado";
            btnCambiarEstado.UseVisualStyleBackColor = true;
            btnCambiarEstado.Click += new EventHandler(btnCambiarEstado_Click);
            // label7
            label7.AutoSize = true;
            label7.Location = new Point(7, 14);
            label7.Name = "label7";
            label7.Size = new Size(42, 13);
            label7.TabIndex = 111;
            label7.Text = "Cajeros";
            // txtPassword3
            txtPassword3.Location = new Point(140, 31);
            txtPassword3.Name = "txtPassword3";
            txtPassword3.PasswordChar = '*';
            txtPassword3.Size = new Size(100, 20);
            txtPassword3.TabIndex = 3;
            // label8
            label8.AutoSize = true;
            label8.Location = new Point(6, 35);
            label8.Name = "label8";
            label8.Size = new Size(135, 13);
            label8.TabIndex = 109;
            label8.Text = "Password del jefe de turno ";
            // botnClose
            botnClose.BackColor = Color.FromArgb(255, 190, 70);
            botnClose.FlatAppearance.BorderSize = 0;
            botnClose.FlatStyle = FlatStyle.Flat;
            botnClose.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            botnClose.ForeColor = Color.WhiteSmoke;
            botnClose.Location = new Point(0, 0);
            botnClose.Name = "botnClose";
            botnClose.Size = new Size(827, 25);
            botnClose.TabIndex = 107;
            botnClose.Text = "Habilitación y Deshabilitación de Cajeros                                                              X";
            botnClose.TextAlign = ContentAlignment.MiddleRight;
            botnClose.UseVisualStyleBackColor = false;
            botnClose.Click += new EventHandler(botnClose_Click);
            // HabilitacionCajero
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackgroundImage = Properties.Resources.Tapa_cara_menu;
            BackgroundImageLayout = ImageLayout.Stretch;
            ClientSize = new Size(827, 455);
            ControlBox = false;
            Controls.Add(botnClose);
            Controls.Add(tabControl1);
            DoubleBuffered = true;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Icon = ((Icon)(resources.GetObject("$this.Icon")));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "HabilitacionCajero";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            FormClosing += new FormClosingEventHandler(HabilitacionCajero_FormClosing);
            Load += new EventHandler(HabilitacionCajero_Load);
            tabControl1.ResumeLayout(false);
            tabPage1.ResumeLayout(false);
            tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)dgwCajeros).EndInit();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            tabPage2.ResumeLayout(false);
            tabPage2.PerformLayout();
            tabPage3.ResumeLayout(false);
            tabPage3.PerformLayout();
            ResumeLayout(false);
        }
    }
}
