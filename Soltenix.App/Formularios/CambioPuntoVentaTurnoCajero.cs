/*
 * Lets an operator move an enabled cashier to another sales point or to another shift. On load it
 * reads the branch code and the enabled cashiers, filters them by the chosen mode into dt, binds
 * dt to the cashier combo and fills the sales point combo. Picking a cashier copies its current
 * point and shift into the read-only boxes. Confirm locks the choices, enables Save and hides the
 * form while a supervisor password form runs. Save rechecks the cashier, asks for confirmation and
 * calls CambiaTurnoCajero, and closing restores whichever menu was showing.
 */
using Soltenix.App.AppCode;
using Soltenix.App.Controles;
using Soltenix.Gestor.Managers;
using Soltenix.Comun.Utils;
using System;
using System.Data;
using System.Windows.Forms;
using Soltenix.Poco.Modelos.Arboles;

namespace Soltenix.App.Formularios
{
    public partial class CambioPuntoVentaTurnoCajero : System.Windows.Forms.Form
    {
        private readonly HabilitacionCajeroManager _HabilitacionCajeroManager;
        private readonly PuntoVentaManager _PuntoVentaManager;
        private readonly ConfiguracionManager _ConfiguracionManager;
        private readonly LoginManager _LoginManager;

        /// <summary>
        /// Each constructor call sets this to the new form, so it refers to the most recently built
        /// instance.
        /// </summary>
        public static CambioPuntoVentaTurnoCajero CptCajero;
        /// <summary>
        /// dtCajero holds the full list read at load, while dt holds the filtered rows bound to
        /// cmbCajeros; dt's row order matches the combo indexes that Datoscajero and
        /// btnGrabar_Click use.
        /// </summary>
        private DataTable dtCajero = new DataTable();
        private DataTable dt = new DataTable();
        /// <summary>
        /// Filled from the WC_SUC setting at load and passed to every change call.
        /// </summary>
        public string CodSuc { get; set; }
        public bool Cancelar { get; set; }

        public CambioPuntoVentaTurnoCajero()
        {
            InitializeComponent();
            CptCajero = this;
            _HabilitacionCajeroManager = new HabilitacionCajeroManager();
            _PuntoVentaManager = new PuntoVentaManager();
            _ConfiguracionManager = new ConfiguracionManager();
            _LoginManager = new LoginManager();
        }

        private void CambioPuntoVentaTurnoCajero_Load(object sender, EventArgs e)
        {
            CodSuc = _ConfiguracionManager.ObtieneValorConfig("WC_SUC");
            dtCajero = _HabilitacionCajeroManager.ObtenerCajerosHabilitados();
            if (dtCajero.Rows.Count > 0)
            {
                obtieneCajerosHabilitados();
                PuntosVentas();
            }
            else
            {
                MessageBox.Show(@"No existe cajeros habilitados o ya se realizo todos los Cierres de Caja, por favor revise.", @"Mensaje al usuario");
                // With no cashiers, every input group and both action buttons are disabled, which
                // leaves only Cancel and the close bar working.
                grbCambiar.Enabled = false;
                grbDatos.Enabled = false;
                grbModificar.Enabled = false;
                grbTurno.Enabled = false;
                btnConfirmar.Enabled = false;
                btnGrabar.Enabled = false;
            }
            // Runs in both branches, whether or not cashiers were found.
            FuncionesWin.HabilitarMenus();
        }

        private void obtieneCajerosHabilitados()
        {
            // Clone copies the columns but not the rows, so each rebuild starts from an empty
            // table with the same schema.
            dt=dtCajero.Clone();
            if (dtCajero.Rows.Count > 0)
            {
                DataRow[] dr;
                if (rbtTurno.Checked)
                {
                    // Shift mode lists only cashiers that already have a sales point; point mode
                    // lists any row with a cashier user code.
                    dr = dtCajero.Select("PuntoVenta <> ''");
                }
                else
                {
                    dr = dtCajero.Select("CodUsuarioCajero <> ''");
                }
                foreach (DataRow d in dr)
                {
                    dt.ImportRow(d);
                }
                if (dt.Rows.Count > 0)
                {
                    cmbCajeros.DataSource = dt;
                    // Value and display come from column positions 0 and 1, so this depends on the
                    // column order returned by ObtenerCajerosHabilitados.
                    cmbCajeros.ValueMember = dt.Columns[0].ColumnName;
                    cmbCajeros.DisplayMember = dt.Columns[1].ColumnName;
                    btnConfirmar.Enabled = true;
                    // Refreshes the detail boxes for the row now selected in the rebound combo.
                    Datoscajero();
                }
                else
                {
                    // Binding the empty table clears the combo, so no cashier from the previous
                    // mode stays selectable.
                    cmbCajeros.DataSource = dt;
                    btnConfirmar.Enabled = false;
                    MessageBox.Show(@"El no existen datos para el cambio, por favor verifique.", @"Mensaje al Usuario", MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                }
            }
        }

        private void PuntosVentas()
        {
            // The list is turned into a DataTable so the combo can bind by the CodPuntoDeVenta and
            // Descripcion property names.
            var dtpuntos = UtilFunciones.ConvertirListaDataTable<PuntoDeVentaDto>(_PuntoVentaManager.FiltroPuntoVenta(string.Empty, true));
            cmbPuntos.DataSource = dtpuntos;
            cmbPuntos.ValueMember = dtpuntos.Columns["CodPuntoDeVenta"].ColumnName;
            cmbPuntos.DisplayMember = dtpuntos.Columns["Descripcion"].ColumnName;
        }

        private void btnGrabar_Click(object sender, EventArgs e)
        {
            // Re-queries instead of using dtCajero, so a cashier whose enabling record has
            // disappeared since load is rejected with the warning below.
            var dtCajeros = _HabilitacionCajeroManager.ObtenerCajerosHabilitados();
            var dato = false;
            foreach (DataRow rowNroHabilitacionCajero in dtCajeros.Rows)
            {
                // Compares the values as text against the dt row at the combo's selected index.
                if(rowNroHabilitacionCajero["NroHabilitacionCajero"].ToString() == dt.Rows[cmbCajeros.SelectedIndex]["NroHabilitacionCajero"].ToString())
                { dato = true; break; }
            }
            if (dato == true)
            {
                string mensaje;
                if (rbtPunto.Checked) mensaje = "el Punto de Venta del cajero (" + cmbCajeros.Text.Trim() + ")  a Punto de Venta: " + cmbPuntos.Text.Trim();
                else
                {
                    mensaje = rbTurnoM.Checked ? "el turno del cajero (" + cmbCajeros.Text.Trim().Trim() + ") a: Turno Mañana" :
                        "el turno del cajero (" + cmbCajeros.Text.Trim().Trim() + ") a: Turno Tarde";
                }
                // Answering No returns and keeps the form open; answering Yes ends in Close
                // whatever the call returns.
                if (MessageBox.Show(@"Esta seguro de modificar " + mensaje + ".", @"Mensaje al Usuario", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Convert.ToInt32 throws if the stored number is not numeric text.
                    var codHabitMod = Convert.ToInt32(dt.Rows[cmbCajeros.SelectedIndex]["NroHabilitacionCajero"].ToString());
                    if (rbtTurno.Checked)
                    {
                        // A shift change passes an empty sales point and the chosen shift. A point
                        // change goes through the same call with the selected point code.
                        var resp = _HabilitacionCajeroManager.CambiaTurnoCajero(codHabitMod, string.Empty, CodSuc, rbTurnoM.Checked);
                        if (resp == "OK")
                        {
                                Principal.Mensaje = new CuadroMensaje(true);
                                Principal.Mensaje.ShowDialog();
                        }
                        else
                            MessageBox.Show("Hubo problemas en la grabacion \n Motivo: " + resp + " \n Por favor informe del error al departamento de sistemas.", @"Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        // Point mode sends the selected point code and the branch code without the
                        // shift flag.
                        var respuesta = _HabilitacionCajeroManager.CambiaTurnoCajero(codHabitMod, cmbPuntos.SelectedValue.ToString(),CodSuc);
                        if (respuesta == "OK")
                        {
                                Principal.Mensaje = new CuadroMensaje(true);
                                Principal.Mensaje.ShowDialog();
                        }
                        else
                            MessageBox.Show("Hubo problemas en la grabacion \n Motivo: " + respuesta + " \n Por favor informe del error al departamento de sistemas.", @"Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                    return;
                // Reached after either the success dialog or the error message.
                Close();
            }
            else
                MessageBox.Show(@"Ya se hizo el cierre de turno no se puede cambiar de turno o el cajero ya cerro su caja, por favor revise.", @"Mensaje al Usuario", MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
        }

        private void btnCancelar_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// rbtPunto has no handler, so this runs both when Turno becomes checked and when it
        /// becomes unchecked. For example, picking Punto unchecks Turno, the list is rebuilt with
        /// the CodUsuarioCajero filter, the shift group is disabled and the point combo is enabled.
        /// </summary>
        private void rbtTurno_CheckedChanged(object sender, EventArgs e)
        {
            obtieneCajerosHabilitados();
            if (rbtTurno.Checked)
            {
                grbTurno.Enabled = true;
                cmbPuntos.Enabled = false;
            }
            else
            {
                grbTurno.Enabled = false;
                cmbPuntos.Enabled = true;
            }
        }

        private void cmbCajeros_SelectedIndexChanged(object sender, EventArgs e)
        {
            Datoscajero();
        }

        private void Datoscajero()
        {
            // Guards against -1, which occurs while the combo is empty or being rebound.
            if (cmbCajeros.SelectedIndex < 0 || cmbCajeros.SelectedIndex >= dt.Rows.Count) return;
            txtPunto.Text = dt.Rows[cmbCajeros.SelectedIndex]["PuntoVenta"].ToString();
            // The Turno column is read as boolean text, where true means morning. Text other than
            // True or False, including an empty value from DBNull, makes Convert.ToBoolean throw.
            if (Convert.ToBoolean(dt.Rows[cmbCajeros.SelectedIndex]["Turno"].ToString()))
            {
                txtTurno.Text = "Mañana";
                // Presets the editing radio buttons to the current shift, so an unchanged Save
                // keeps the same shift.
                rbTurnoM.Checked = true;
                rbTurnoT.Checked = false;
            }
            else
            {
                txtTurno.Text = "Tarde";
                rbTurnoM.Checked = false;
                rbTurnoT.Checked = true;
            }
        }

        private void btnConfirmar_Click(object sender, EventArgs e)
        {
            // Locks the cashier, mode and edit controls, so Save uses exactly what was confirmed.
            btnConfirmar.Enabled = false;
            btnGrabar.Enabled = true;
            grbModificar.Enabled = false;
            grbCambiar.Enabled = false;
            cmbCajeros.Enabled = false;
            // Hides the form instead of closing it, so its selections survive while
            // PasswordJefeTurno runs with the main user's id.
            Visible = false;
            var pwjt = new PasswordJefeTurno();
            pwjt.Usuario = Principal.idUsuarioPrincipal;
            UtilFunciones.EjecutarForm(MdiParent, pwjt);
        }

        private void CambioPuntoVentaTurnoCajero_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The MenuBarras flag picks which menu to show again, and it is reset after use.
            if (Principal.MenuBarras)
            {
                Principal.menuPrin.Enabled = true;
                MenuPrincipal.MPrincipal.Visible = true;
                Principal.MenuBarras = false;
            }
            else
            {
                SubMenuInicioCaja.SMInicioCaja.Visible = true;
            }
        }
    }
}
