/*
 * Edits one supply item in either the branch catalogue or the central one, chosen by the protected
 * constructor's flag, and every manager call branches on that flag. Load reads the first two
 * code-level lengths from configuration and fills the group, unit and supplier combos. It then
 * loads the record named by Codigo, or leaves a new item to take its code from the chosen group.
 * Outside central mode a grid holds one minimum/maximum row per branch. Saving validates the form,
 * builds a StockInsumoDto plus those branch rows read back from the grid, and closes when the
 * manager answers "OK".
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Soltenix.App.Controles;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Arboles;

#endregion

namespace Soltenix.App.Formularios.Arboles
{
    /// <summary>
    /// Crea o modifica un insumo (arbol "Insumos") con StockInsumoManager: un insumo nuevo cuelga
    /// del grupo elegido, que da su codigo (niveles WN_NIVEL1, WN_NIVEL2 y tres cifras); los de
    /// tercer nivel llevan su stock minimo y maximo por sucursal. CreaInsumosCentral es la misma
    /// forma sobre el catalogo central (sin saldos: el procedimiento los crea).
    /// ArbolBase asigna Codigo y Modifica antes de mostrarlo, y vuelve a verse (recargado) cuando
    /// este se cierra.
    /// </summary>
    public class CreaInsumos : Form
    {
        #region Atributos

        /// <summary>
        /// Length of the third-level part of a code. A full item code has _Nivel1 + _Nivel2 +
        /// _Nivel3 characters, so with both configured levels at 2 an item code has 7 characters.
        /// </summary>
        private const int _Nivel3 = 3;
        private readonly StockInsumoManager _StockInsumoManager;
        private readonly ConfiguracionManager _ConfiguracionManager;
        /// <summary>
        /// Fixed by the constructor. It picks the central or branch manager methods and decides
        /// whether the branch grid exists on screen.
        /// </summary>
        private readonly bool _Central;
        /// <summary>
        /// Lengths of the first and second code levels, read at load before any list is bound. They
        /// are 0 until then.
        /// </summary>
        private int _Nivel1;
        private int _Nivel2;
        /// <summary>
        /// The rows behind the grid: _Saldos[i] is shown in grid row i + 1. LeeSaldos writes the
        /// edited amounts back into these same objects.
        /// </summary>
        private List<StockInsumoSaldoActualDto> _Saldos = new List<StockInsumoSaldoActualDto>();

        #endregion

        #region Controles

        private IContainer components = null;
        private Button botnClose;
        private GroupBox groupBox1;
        private Label lblGrupo;
        private ComboBox cmbGrupo;
        private Label lblCodigo;
        private TextBox txtCodigo;
        private Label lblDescripcion;
        private TextBox txtDescripcion;
        private Label lblUnidad;
        private ComboBox cmbUnidad;
        private Label lblUnidad2;
        private ComboBox cmbUnidad2;
        private Label lblEquivalencia;
        private TextBox txtEquivalencia;
        private Label lblProveedor;
        private ComboBox cmbProveedor;
        private Label lblCodSap;
        private TextBox txtCodSap;
        private CheckBox chkActivo;
        private FlexCell.Grid gridSaldos;
        private Button btnGuardar;
        private Button btnSalir;

        #endregion

        /// <summary>
        /// The public constructor opens the branch catalogue.
        /// </summary>
        public CreaInsumos()
            : this(false)
        {
        }

        /// <summary>
        /// pCentral: el catalogo central (StockInsumoCentral).
        /// </summary>
        protected CreaInsumos(bool pCentral)
        {
            InitializeComponent();
            _Central = pCentral;
            _StockInsumoManager = new StockInsumoManager();
            _ConfiguracionManager = new ConfiguracionManager();
            if (pCentral)
            {
                botnClose.Text = "Crea/Modifica Insumo Central       X ";
                // Sin grilla de saldos: los botones suben y la forma se acorta.
                int alto = ((Control)gridSaldos).Height + 8;
                // The height removed is the grid height plus 8. With the designer sizes that is
                // 100 + 8 = 108, so the buttons move from 374 to 266 and the client area shrinks
                // from 470 to 362 high.
                gridSaldos.Visible = false;
                btnGuardar.Top -= alto;
                btnSalir.Top -= alto;
                groupBox1.Height -= alto;
                ClientSize = new Size(ClientSize.Width, ClientSize.Height - alto);
            }
        }

        public string Codigo { get; set; }
        public bool Modifica { get; set; }

        #region Eventos

        private void CreaInsumos_Load(object sender, EventArgs e)
        {
            try
            {
                // Both lengths must be read before CargaListas, because the group filter and the
                // code request use them. A missing or non-numeric value throws and is reported by
                // the catch.
                _Nivel1 = int.Parse(_ConfiguracionManager.ObtieneValorConfig("WN_NIVEL1"));
                _Nivel2 = int.Parse(_ConfiguracionManager.ObtieneValorConfig("WN_NIVEL2"));
                CargaListas();

                if (Modifica)
                {
                    // A null result counts as empty, and only the first match is used.
                    StockInsumoDto insumo = ((_Central
                        ? _StockInsumoManager.FiltrarDatosStockInsumoCentral<StockInsumoDto>(Codigo, false)
                        : _StockInsumoManager.FiltrarDatosStockInsumo<StockInsumoDto>(Codigo, false)) ?? new List<StockInsumoDto>()).FirstOrDefault();
                    txtCodigo.Text = Codigo;
                    // The group is locked in modify mode, and the selection handler returns early,
                    // so the existing code is kept.
                    cmbGrupo.Enabled = false;
                    if (insumo != null)
                    {
                        // The parent code is trimmed so it matches the group codes, which
                        // CargaListas also trims.
                        cmbGrupo.SelectedValue = (insumo.CodInsumoPadre ?? string.Empty).Trim();
                        txtDescripcion.Text = insumo.Articulo;
                        cmbUnidad.SelectedValue = insumo.CodUnidad ?? string.Empty;
                        cmbUnidad2.SelectedValue = insumo.CodUnidad2 ?? string.Empty;
                        // Formatted invariantly with up to four decimals, so 0.5 shows as "0.5",
                        // the same form the save parses.
                        txtEquivalencia.Text = insumo.Equivalencia.HasValue ? insumo.Equivalencia.Value.ToString("0.####", CultureInfo.InvariantCulture) : string.Empty;
                        cmbProveedor.SelectedValue = insumo.CodProveedor ?? string.Empty;
                        txtCodSap.Text = insumo.CodSap;
                        chkActivo.Checked = insumo.Activo ?? false;
                    }
                    // Only the branch catalogue shows the grid. An existing item loads the rows
                    // for its own code, and a new one loads the rows the manager returns for an
                    // empty code.
                    if (!_Central)
                        CargaSaldos(_StockInsumoManager.ObtieneStockInsumosSaldoActual<StockInsumoSaldoActualDto>(Codigo, string.Empty));
                }
                else if (!_Central)
                    CargaSaldos(_StockInsumoManager.ObtieneStockInsumosSaldoActual<StockInsumoSaldoActualDto>(string.Empty, string.Empty));
            }
            catch (Exception ex)
            {
                // A failure leaves the form open with whatever was already filled.
                MuestraMensaje(false, "No se pudieron leer los datos.\n" + ex.Message);
            }
        }

        /// <summary>
        /// Un insumo nuevo toma el codigo que sigue en el grupo elegido.
        /// </summary>
        private void cmbGrupo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The string check skips any selection whose value is not a group code.
            if (Modifica || cmbGrupo.SelectedValue == null || !(cmbGrupo.SelectedValue is string))
                return;

            string grupo = cmbGrupo.SelectedValue.ToString();
            // The manager builds the next code from the group and the three level lengths. A null
            // answer leaves the box empty, which the save rejects.
            txtCodigo.Text = (_Central
                ? _StockInsumoManager.ObtieneCodigoStockInsumoCentral(grupo, _Nivel1, _Nivel2, _Nivel3)
                : _StockInsumoManager.ObtieneCodigoStockInsumo(grupo, _Nivel1, _Nivel2, _Nivel3)) ?? string.Empty;
        }

        private void btnGuardar_Click(object sender, EventArgs e)
        {
            string codigo = txtCodigo.Text.Trim();
            decimal equivalencia = 0;
            // A code of "0" is treated the same as no code at all.
            if (codigo == string.Empty || codigo == "0" || cmbGrupo.SelectedValue == null || txtDescripcion.Text.Trim() == string.Empty)
            {
                MuestraMensaje(false, "Elija el grupo e ingrese el articulo, por favor.");
                return;
            }
            // An empty equivalence is allowed and saved as null. Otherwise it is parsed with the
            // invariant culture, so a dot is the decimal separator, as in "0.5".
            if (txtEquivalencia.Text.Trim() != string.Empty
                && !decimal.TryParse(txtEquivalencia.Text.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out equivalencia))
            {
                MuestraMensaje(false, "La equivalencia debe ser un numero (por ejemplo 0.5).");
                txtEquivalencia.Focus();
                return;
            }

            // The blank first item of each combo becomes null through NuloSiVacio.
            StockInsumoDto insumo = new StockInsumoDto
            {
                CodInsumo = codigo,
                CodInsumoPadre = cmbGrupo.SelectedValue.ToString(),
                Articulo = txtDescripcion.Text.Trim(),
                Activo = chkActivo.Checked,
                Equivalencia = txtEquivalencia.Text.Trim() == string.Empty ? (decimal?)null : equivalencia,
                CodUnidad = NuloSiVacio(cmbUnidad.SelectedValue),
                CodUnidad2 = NuloSiVacio(cmbUnidad2.SelectedValue),
                CodProveedor = NuloSiVacio(cmbProveedor.SelectedValue),
                CodSap = txtCodSap.Text.Trim()
            };

            string respuesta;
            if (_Central)
                respuesta = _StockInsumoManager.InsertUpdateStockInsumoCentral(insumo);
            else
            {
                // Null means a grid amount did not parse. The message has already been shown, so
                // the save simply stops.
                List<StockInsumoSaldoActualDto> saldos = LeeSaldos(codigo);
                if (saldos == null)
                    return;
                respuesta = _StockInsumoManager.InsertUpdateStockInsumo(insumo, saldos);
            }
            // Any answer other than "OK" is shown as the reason, and the form stays open for
            // another try.
            if (respuesta != "OK")
            {
                MuestraMensaje(false, "Hubo problemas en la grabacion.\nMotivo: " + respuesta);
                return;
            }

            MuestraMensaje(true, null);
            Close();
        }

        private void txtDecimal_KeyPress(object sender, KeyPressEventArgs e)
        {
            UtilFunciones.NumeroDecimal(e);
        }

        private void btnSalir_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void botnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void CreaInsumos_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Se cierre como se cierre, el arbol vuelve a verse y se recarga.
            if (ArbolBase.ArbBase != null)
                ArbolBase.ArbBase.Visible = true;
        }

        #endregion

        #region Datos

        /// <summary>
        /// Los grupos (insumos de primer y segundo nivel; el central admite tambien un grupo de
        /// primer nivel nuevo, bajo "0"), las unidades y los proveedores.
        /// </summary>
        private void CargaListas()
        {
            List<StockInsumoLista> arbol = (_Central
                ? _StockInsumoManager.ObtenerListaStockInsumoCentral<StockInsumoLista>()
                : _StockInsumoManager.ObtenerListaStockInsumo<StockInsumoLista>()) ?? new List<StockInsumoLista>();
            // Groups are recognised by trimmed code length alone. With both levels at 2, the 2-
            // and 4-character codes are listed, while the longer item codes never appear.
            List<StockInsumoLista> grupos = arbol
                .Where(g => g.CodInsumo.Trim().Length == _Nivel1 || g.CodInsumo.Trim().Length == _Nivel1 + _Nivel2)
                .Select(g => new StockInsumoLista { CodInsumo = g.CodInsumo.Trim(), Articulo = g.Articulo })
                .OrderBy(g => g.CodInsumo)
                .ToList();
            // Inserted at index 0, so "0" is the first entry a new central item sees.
            if (_Central)
                grupos.Insert(0, new StockInsumoLista { CodInsumo = "0", Articulo = "0 GRUPO PRINCIPAL" });
            // Con ValueMember antes que DataSource, la primera seleccion ya da el codigo del grupo.
            cmbGrupo.DisplayMember = "Articulo";
            cmbGrupo.ValueMember = "CodInsumo";
            cmbGrupo.DataSource = grupos;

            // Cada combo con su propia lista, para que no compartan la seleccion.
            UnidadesManager unidades = new UnidadesManager();
            foreach (ComboBox combo in new[] { cmbUnidad, cmbUnidad2 })
            {
                // Each unit combo fetches its own list and gets a blank first entry, which
                // NuloSiVacio turns into null on save.
                List<UnidadesDto> lista = unidades.FiltrarUnidad<UnidadesDto>(string.Empty, true) ?? new List<UnidadesDto>();
                lista.Insert(0, new UnidadesDto { CodUnidad = string.Empty, DescripcionUnidad = string.Empty });
                combo.DataSource = lista;
                combo.DisplayMember = "DescripcionUnidad";
                combo.ValueMember = "CodUnidad";
            }

            List<ProveedoresDto> proveedores = new ProveedoresManager().FiltrarProveedores(string.Empty, true) ?? new List<ProveedoresDto>();
            // The same blank first entry stands for "no supplier".
            proveedores.Insert(0, new ProveedoresDto { CodProveedor = string.Empty, NombreProveedor = string.Empty });
            cmbProveedor.DataSource = proveedores;
            cmbProveedor.DisplayMember = "NombreProveedor";
            cmbProveedor.ValueMember = "CodProveedor";
        }

        /// <summary>
        /// Columna 1 la sucursal (oculta), 2 su nombre, 3 el stock minimo, 4 el maximo.
        /// </summary>
        private void CargaSaldos(List<StockInsumoSaldoActualDto> pSaldos)
        {
            _Saldos = pSaldos ?? new List<StockInsumoSaldoActualDto>();
            // The grid has one header row plus one row per branch, so three branches give four
            // rows.
            gridSaldos.Rows = _Saldos.Count + 1;
            // Column 0 carries no data and is collapsed. The name column is locked below, so only
            // the two amounts can be edited.
            gridSaldos.Column(0).Width = 0;
            gridSaldos.Column(1).Visible = false;
            gridSaldos.Column(2).Width = 170;
            gridSaldos.Column(2).Locked = true;
            gridSaldos.Column(3).Width = 90;
            gridSaldos.Column(4).Width = 90;
            gridSaldos.Cell(0, 2).Text = "Sucursal";
            gridSaldos.Cell(0, 3).Text = "Stock mínimo";
            gridSaldos.Cell(0, 4).Text = "Stock máximo";
            for (int i = 0; i < _Saldos.Count; i++)
            {
                gridSaldos.Cell(i + 1, 1).Text = _Saldos[i].CodSucursal;
                gridSaldos.Cell(i + 1, 2).Text = _Saldos[i].NombreSucursal;
                // Amounts show invariantly with up to two decimals, so 12.5 shows as "12.5", the
                // form LeeSaldos parses back.
                gridSaldos.Cell(i + 1, 3).Text = _Saldos[i].StockMinimo.ToString("0.##", CultureInfo.InvariantCulture);
                gridSaldos.Cell(i + 1, 4).Text = _Saldos[i].StockMaximo.ToString("0.##", CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Los saldos que se graban con el insumo: los que ya tiene, o para un insumo nuevo de
        /// tercer nivel uno por sucursal (un grupo nuevo no lleva). Null si un valor no es numero.
        /// </summary>
        private List<StockInsumoSaldoActualDto> LeeSaldos(string pCodInsumo)
        {
            // Outside modify mode, only a full-length code takes branch rows. With levels 2, 2 and
            // 3 a 7-character code does, while a 4-character group code gets an empty list.
            bool lleva = Modifica || pCodInsumo.Length == _Nivel1 + _Nivel2 + _Nivel3;
            List<StockInsumoSaldoActualDto> saldos = new List<StockInsumoSaldoActualDto>();
            // Putting lleva in the loop test returns an empty list without reading the grid at
            // all.
            for (int i = 0; lleva && i < _Saldos.Count; i++)
            {
                decimal minimo, maximo;
                // Grid row i + 1 matches _Saldos[i] because row 0 is the header.
                if (!decimal.TryParse(gridSaldos.Cell(i + 1, 3).Text.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out minimo)
                    || !decimal.TryParse(gridSaldos.Cell(i + 1, 4).Text.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out maximo))
                {
                    MuestraMensaje(false, "El stock minimo y maximo de " + _Saldos[i].NombreSucursal + " deben ser numeros.");
                    // The read stops at the first row that does not parse, after naming that row's
                    // branch to the user.
                    return null;
                }
                // The shared objects are updated in place and returned, so each one carries the
                // code being saved.
                _Saldos[i].CodInsumo = pCodInsumo;
                _Saldos[i].StockMinimo = minimo;
                _Saldos[i].StockMaximo = maximo;
                saldos.Add(_Saldos[i]);
            }
            return saldos;
        }

        private static string NuloSiVacio(object pValor)
        {
            // Trims the value, and gives null for null, empty or blank input. For example, " 05 "
            // gives "05" and "  " gives null.
            return pValor == null || pValor.ToString().Trim() == string.Empty ? null : pValor.ToString().Trim();
        }

        #endregion

        /// <summary>
        /// Replaces Principal.Mensaje with a new box and shows it modally.
        /// </summary>
        private static void MuestraMensaje(bool pCorrecto, string pMensaje)
        {
            Principal.Mensaje = new CuadroMensaje(pCorrecto, pMensaje, false, null);
            Principal.Mensaje.ShowDialog();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid starts with five columns and only the header row, and CargaSaldos sizes it.
        /// Escape closes the form through Salir, and no button is mapped to Enter.
        /// </summary>
        private void InitializeComponent()
        {
            this.botnClose = new Button();
            this.groupBox1 = new GroupBox();
            this.lblGrupo = new Label();
            this.cmbGrupo = new ComboBox();
            this.lblCodigo = new Label();
            this.txtCodigo = new TextBox();
            this.lblDescripcion = new Label();
            this.txtDescripcion = new TextBox();
            this.lblUnidad = new Label();
            this.cmbUnidad = new ComboBox();
            this.lblUnidad2 = new Label();
            this.cmbUnidad2 = new ComboBox();
            this.lblEquivalencia = new Label();
            this.txtEquivalencia = new TextBox();
            this.lblProveedor = new Label();
            this.cmbProveedor = new ComboBox();
            this.lblCodSap = new Label();
            this.txtCodSap = new TextBox();
            this.chkActivo = new CheckBox();
            this.gridSaldos = new FlexCell.Grid();
            this.btnGuardar = new Button();
            this.btnSalir = new Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // botnClose
            // 
            this.botnClose.BackColor = Color.FromArgb(255, 190, 70);
            this.botnClose.FlatAppearance.BorderSize = 0;
            this.botnClose.FlatStyle = FlatStyle.Flat;
            this.botnClose.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.botnClose.ForeColor = Color.WhiteSmoke;
            this.botnClose.Location = new Point(-1, 0);
            this.botnClose.Name = "botnClose";
            this.botnClose.Size = new Size(421, 25);
            this.botnClose.TabIndex = 13;
            this.botnClose.TabStop = false;
            this.botnClose.Text = "Crea/Modifica Insumo       X ";
            this.botnClose.TextAlign = ContentAlignment.TopRight;
            this.botnClose.UseVisualStyleBackColor = false;
            this.botnClose.Click += new EventHandler(this.botnClose_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = Color.Transparent;
            this.groupBox1.Controls.Add(this.lblGrupo);
            this.groupBox1.Controls.Add(this.cmbGrupo);
            this.groupBox1.Controls.Add(this.lblCodigo);
            this.groupBox1.Controls.Add(this.txtCodigo);
            this.groupBox1.Controls.Add(this.lblDescripcion);
            this.groupBox1.Controls.Add(this.txtDescripcion);
            this.groupBox1.Controls.Add(this.lblUnidad);
            this.groupBox1.Controls.Add(this.cmbUnidad);
            this.groupBox1.Controls.Add(this.lblUnidad2);
            this.groupBox1.Controls.Add(this.cmbUnidad2);
            this.groupBox1.Controls.Add(this.lblEquivalencia);
            this.groupBox1.Controls.Add(this.txtEquivalencia);
            this.groupBox1.Controls.Add(this.lblProveedor);
            this.groupBox1.Controls.Add(this.cmbProveedor);
            this.groupBox1.Controls.Add(this.lblCodSap);
            this.groupBox1.Controls.Add(this.txtCodSap);
            this.groupBox1.Controls.Add(this.chkActivo);
            this.groupBox1.Controls.Add(this.gridSaldos);
            this.groupBox1.Controls.Add(this.btnGuardar);
            this.groupBox1.Controls.Add(this.btnSalir);
            this.groupBox1.Location = new Point(12, 34);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(396, 414);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // lblGrupo
            // 
            this.lblGrupo.BackColor = Color.Transparent;
            this.lblGrupo.Location = new Point(6, 20);
            this.lblGrupo.Name = "lblGrupo";
            this.lblGrupo.Size = new Size(112, 20);
            this.lblGrupo.Text = "Grupo";
            this.lblGrupo.TextAlign = ContentAlignment.MiddleRight;
            // 
            // cmbGrupo
            // 
            this.cmbGrupo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbGrupo.FormattingEnabled = true;
            this.cmbGrupo.Location = new Point(124, 20);
            this.cmbGrupo.Name = "cmbGrupo";
            this.cmbGrupo.Size = new Size(260, 21);
            this.cmbGrupo.TabIndex = 0;
            this.cmbGrupo.SelectedIndexChanged += new EventHandler(this.cmbGrupo_SelectedIndexChanged);
            // 
            // lblCodigo
            // 
            this.lblCodigo.BackColor = Color.Transparent;
            this.lblCodigo.Location = new Point(6, 47);
            this.lblCodigo.Name = "lblCodigo";
            this.lblCodigo.Size = new Size(112, 20);
            this.lblCodigo.Text = "Código";
            this.lblCodigo.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtCodigo
            // 
            this.txtCodigo.CharacterCasing = CharacterCasing.Upper;
            this.txtCodigo.Enabled = false;
            this.txtCodigo.Location = new Point(124, 47);
            this.txtCodigo.MaxLength = 20;
            this.txtCodigo.Name = "txtCodigo";
            this.txtCodigo.Size = new Size(80, 20);
            this.txtCodigo.TabIndex = 1;
            // 
            // lblDescripcion
            // 
            this.lblDescripcion.BackColor = Color.Transparent;
            this.lblDescripcion.Location = new Point(6, 74);
            this.lblDescripcion.Name = "lblDescripcion";
            this.lblDescripcion.Size = new Size(112, 20);
            this.lblDescripcion.Text = "Artículo";
            this.lblDescripcion.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtDescripcion
            // 
            this.txtDescripcion.CharacterCasing = CharacterCasing.Upper;
            this.txtDescripcion.Location = new Point(124, 74);
            this.txtDescripcion.MaxLength = 100;
            this.txtDescripcion.Name = "txtDescripcion";
            this.txtDescripcion.Size = new Size(260, 20);
            this.txtDescripcion.TabIndex = 2;
            // 
            // lblUnidad
            // 
            this.lblUnidad.BackColor = Color.Transparent;
            this.lblUnidad.Location = new Point(6, 101);
            this.lblUnidad.Name = "lblUnidad";
            this.lblUnidad.Size = new Size(112, 20);
            this.lblUnidad.Text = "Unidad";
            this.lblUnidad.TextAlign = ContentAlignment.MiddleRight;
            // 
            // cmbUnidad
            // 
            this.cmbUnidad.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbUnidad.FormattingEnabled = true;
            this.cmbUnidad.Location = new Point(124, 101);
            this.cmbUnidad.Name = "cmbUnidad";
            this.cmbUnidad.Size = new Size(160, 21);
            this.cmbUnidad.TabIndex = 3;
            // 
            // lblUnidad2
            // 
            this.lblUnidad2.BackColor = Color.Transparent;
            this.lblUnidad2.Location = new Point(6, 128);
            this.lblUnidad2.Name = "lblUnidad2";
            this.lblUnidad2.Size = new Size(112, 20);
            this.lblUnidad2.Text = "Unidad 2";
            this.lblUnidad2.TextAlign = ContentAlignment.MiddleRight;
            // 
            // cmbUnidad2
            // 
            this.cmbUnidad2.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbUnidad2.FormattingEnabled = true;
            this.cmbUnidad2.Location = new Point(124, 128);
            this.cmbUnidad2.Name = "cmbUnidad2";
            this.cmbUnidad2.Size = new Size(160, 21);
            this.cmbUnidad2.TabIndex = 4;
            // 
            // lblEquivalencia
            // 
            this.lblEquivalencia.BackColor = Color.Transparent;
            this.lblEquivalencia.Location = new Point(6, 155);
            this.lblEquivalencia.Name = "lblEquivalencia";
            this.lblEquivalencia.Size = new Size(112, 20);
            this.lblEquivalencia.Text = "Equivalencia";
            this.lblEquivalencia.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtEquivalencia
            // 
            this.txtEquivalencia.CharacterCasing = CharacterCasing.Upper;
            this.txtEquivalencia.Location = new Point(124, 155);
            this.txtEquivalencia.MaxLength = 14;
            this.txtEquivalencia.Name = "txtEquivalencia";
            this.txtEquivalencia.Size = new Size(80, 20);
            this.txtEquivalencia.TabIndex = 5;
            this.txtEquivalencia.TextAlign = HorizontalAlignment.Right;
            this.txtEquivalencia.KeyPress += new KeyPressEventHandler(this.txtDecimal_KeyPress);
            // 
            // lblProveedor
            // 
            this.lblProveedor.BackColor = Color.Transparent;
            this.lblProveedor.Location = new Point(6, 182);
            this.lblProveedor.Name = "lblProveedor";
            this.lblProveedor.Size = new Size(112, 20);
            this.lblProveedor.Text = "Proveedor";
            this.lblProveedor.TextAlign = ContentAlignment.MiddleRight;
            // 
            // cmbProveedor
            // 
            this.cmbProveedor.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbProveedor.FormattingEnabled = true;
            this.cmbProveedor.Location = new Point(124, 182);
            this.cmbProveedor.Name = "cmbProveedor";
            this.cmbProveedor.Size = new Size(260, 21);
            this.cmbProveedor.TabIndex = 6;
            // 
            // lblCodSap
            // 
            this.lblCodSap.BackColor = Color.Transparent;
            this.lblCodSap.Location = new Point(6, 209);
            this.lblCodSap.Name = "lblCodSap";
            this.lblCodSap.Size = new Size(112, 20);
            this.lblCodSap.Text = "Código SAP";
            this.lblCodSap.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtCodSap
            // 
            this.txtCodSap.CharacterCasing = CharacterCasing.Upper;
            this.txtCodSap.Location = new Point(124, 209);
            this.txtCodSap.MaxLength = 20;
            this.txtCodSap.Name = "txtCodSap";
            this.txtCodSap.Size = new Size(120, 20);
            this.txtCodSap.TabIndex = 7;
            // 
            // chkActivo
            // 
            this.chkActivo.AutoSize = true;
            this.chkActivo.BackColor = Color.Transparent;
            this.chkActivo.Checked = true;
            this.chkActivo.CheckState = CheckState.Checked;
            this.chkActivo.Location = new Point(124, 238);
            this.chkActivo.Name = "chkActivo";
            this.chkActivo.TabIndex = 8;
            this.chkActivo.Text = "Activo";
            this.chkActivo.UseVisualStyleBackColor = false;
            // 
            // gridSaldos
            // 
            this.gridSaldos.BackColorBkg = Color.White;
            this.gridSaldos.Cols = 5;
            this.gridSaldos.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.gridSaldos.GridColor = Color.FromArgb(192, 192, 192);
            ((Control)this.gridSaldos).Location = new Point(10, 260);
            ((Control)this.gridSaldos).Name = "gridSaldos";
            this.gridSaldos.Rows = 1;
            ((Control)this.gridSaldos).Size = new Size(376, 100);
            ((Control)this.gridSaldos).TabIndex = 9;
            // 
            // btnGuardar
            // 
            this.btnGuardar.Location = new Point(103, 374);
            this.btnGuardar.Name = "btnGuardar";
            this.btnGuardar.Size = new Size(85, 26);
            this.btnGuardar.TabIndex = 10;
            this.btnGuardar.Text = "&Guardar";
            this.btnGuardar.UseVisualStyleBackColor = true;
            this.btnGuardar.Click += new EventHandler(this.btnGuardar_Click);
            // 
            // btnSalir
            // 
            this.btnSalir.Location = new Point(208, 374);
            this.btnSalir.Name = "btnSalir";
            this.btnSalir.Size = new Size(85, 26);
            this.btnSalir.TabIndex = 11;
            this.btnSalir.Text = "&Salir";
            this.btnSalir.UseVisualStyleBackColor = true;
            this.btnSalir.Click += new EventHandler(this.btnSalir_Click);
            // 
            // CreaInsumos
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.CancelButton = this.btnSalir;
            this.ClientSize = new Size(420, 470);
            this.ControlBox = false;
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.groupBox1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreaInsumos";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.CreaInsumos_FormClosing);
            this.Load += new EventHandler(this.CreaInsumos_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
