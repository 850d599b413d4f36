/*
 * Lets the cashier manage orders held at restaurant tables. It loads every assigned line from
 * FacturacionMesaManager into _Asignaciones, groups them by table in grdMesas, shows the chosen
 * table's lines in grdDetalle, and mirrors the sale grid of Facturacion in grdPedido. Assigning
 * turns grdPedido into a DataTable and saves it as a new comanda for a table. Charging pushes a
 * table's lines back into the sale grid through ArmaGrillaVenta. The grids and the Facturacion
 * form are read through row indexes, so grdMesas row N is always table _Mesas[N-1], and
 * grdPedido's columns must keep the sale grid's column order.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Soltenix.App.Controles;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Modelos;

#endregion

namespace Soltenix.App.Formularios
{
    /// <summary>
    /// Atencion en mesas (boton ATENCION MESA de la venta). Muestra las mesas con pedidos
    /// (FacturacionMesaManager) y el pedido que esta en Facturacion, y permite:
    /// asignar ese pedido a una mesa (asignaProductosMesa: una comanda nueva en la mesa y la venta
    /// queda vacia); agregar productos a una mesa (la forma se oculta con modificar, el cajero
    /// arma el pedido en Facturacion y al volver con ATENCION MESA Facturacion llama a
    /// llenaGridProdutos y asignaProductosMesa); y cobrar una mesa (su pedido pasa a Facturacion
    /// con NroMesa, DtMesa y el cliente, y la forma se oculta hasta que Facturar la cierra al
    /// terminar o cancelar el cobro). La ultima instancia queda en AteMesa.
    /// </summary>
    public class AtencionMesas : Form
    {
        #region Atributos

        /// <summary>
        /// Set by the constructor and cleared in FormClosed only while it still points to the
        /// closing instance, so an older form that closes late never unsets a newer one.
        /// </summary>
        public static AtencionMesas AteMesa;

        /// <summary>
        /// Verdadero mientras la forma esta oculta esperando los productos que se agregan a la mesa
        /// de txtMesa.
        /// </summary>
        public bool modificar;

        /// <summary>
        /// Used both to read the assigned lines (CargaMesas) and to save a new comanda
        /// (asignaProductosMesa).
        /// </summary>
        private readonly FacturacionMesaManager _FacturacionMesaManager;
        /// <summary>
        /// Snapshot of every assigned line, replaced only by CargaMesas; detail, client lookup and
        /// charging all read this list rather than the database.
        /// </summary>
        private List<AsignacionAtencionMesaDto> _Asignaciones = new List<AsignacionAtencionMesaDto>();
        /// <summary>
        /// Distinct table numbers in ascending order, kept in step with grdMesas: with tables 3, 7
        /// and 12, grid row 2 is table 7.
        /// </summary>
        private List<short> _Mesas = new List<short>();

        private IContainer components = null;
        private Label lblTitulo;
        private Button botnClose;
        private Label lblMesas;
        private FlexCell.Grid grdMesas;
        private Label lblDetalle;
        private FlexCell.Grid grdDetalle;
        private Label lblPedido;
        private FlexCell.Grid grdPedido;
        private Label lblMesa;
        private TextBox txtMesa;
        private Label lblCliente;
        private TextBox txtCliente;
        private Label lblNit;
        private TextBox txtNit;
        private Button btnAsignar;
        private Button btnAgregarProductos;
        private Button btnCobrar;

        #endregion

        #region Constructor

        public AtencionMesas()
        {
            InitializeComponent();
            _FacturacionMesaManager = new FacturacionMesaManager();
            // Una instancia anterior que quedo oculta se cierra: la nueva es la que atiende.
            if (AteMesa != null && !AteMesa.IsDisposed)
                AteMesa.Close();
            AteMesa = this;
        }

        #endregion

        #region Metodos publicos

        /// <summary>
        /// Copia a grdPedido las lineas del pedido que esta en Facturacion.
        /// </summary>
        public void llenaGridProdutos()
        {
            // Row 0 is the header, so this clears the data rows first; if the sale form is gone
            // the grid stays empty.
            grdPedido.Rows = 1;
            Facturacion facturacion = Facturacion.frmFacturacion;
            if (facturacion == null || facturacion.IsDisposed)
                return;
            FlexCell.Grid venta = facturacion.gridProductosElegidos;
            // Rows of the sale grid with an empty code in column 1 are skipped. Columns are copied
            // by index, so column c of grdPedido holds column c of the sale grid.
            for (int i = 1; i < venta.Rows; i++)
            {
                if (venta.Cell(i, 1).Text.Trim().Length == 0)
                    continue;
                grdPedido.Rows = grdPedido.Rows + 1;
                int fila = grdPedido.Rows - 1;
                for (int c = 1; c < grdPedido.Cols; c++)
                    grdPedido.Cell(fila, c).Text = venta.Cell(i, c).Text;
            }
        }

        /// <summary>
        /// Graba las lineas de grdPedido como una comanda nueva de la mesa de txtMesa, vacia el
        /// pedido de Facturacion y actualiza las mesas.
        /// </summary>
        public void asignaProductosMesa()
        {
            short mesa;
            // TryParse rejects empty, non-numeric and out-of-range text, and the second test
            // rejects table 0. For example, "0" and "" both show the warning.
            if (!short.TryParse(txtMesa.Text.Trim(), out mesa) || mesa <= 0)
            {
                MessageBox.Show("Introduzca el número de mesa.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Only the header row is left, so there is nothing to save.
            if (grdPedido.Rows <= 1)
            {
                MessageBox.Show("No hay productos para asignar a la mesa " + mesa + ".", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            string cliente = txtCliente.Text.Trim();
            // With no client typed, the name already stored on the table's lines is reused, so a
            // new comanda keeps the table's client. It is empty if the table has none.
            if (cliente.Length == 0)
                cliente = ClienteDeMesa(mesa);

            DataTable productos = new DataTable();
            // Every value is stored as a string, in the column order passed to
            // InsertAtencionEnMesa.
            foreach (string columna in new[] { "CodProducto", "Cantidad", "Descripcion", "PrecioUnitario", "Debe", "Presa", "Soda", "Producto", "Extras", "NombreCliente", "CodUsuario" })
                productos.Columns.Add(columna, typeof(string));
            // Grid columns 1 to 5 map to code, quantity, description, price and amount owed, and
            // columns 8, 9, 10 and 12 map to Presa, Soda, Producto and Extras. Columns 6, 7 and 11
            // are not saved. Price and Debe are normalised through StringToTipoDecimal.
            for (int i = 1; i < grdPedido.Rows; i++)
            {
                productos.Rows.Add(
                    grdPedido.Cell(i, 1).Text.Trim(),
                    grdPedido.Cell(i, 2).Text.Trim(),
                    grdPedido.Cell(i, 3).Text.Trim(),
                    UtilFunciones.StringToTipoDecimal(grdPedido.Cell(i, 4).Text).ToString(),
                    UtilFunciones.StringToTipoDecimal(grdPedido.Cell(i, 5).Text).ToString(),
                    grdPedido.Cell(i, 8).Text.Trim(),
                    grdPedido.Cell(i, 9).Text.Trim(),
                    grdPedido.Cell(i, 10).Text.Trim(),
                    grdPedido.Cell(i, 12).Text.Trim(),
                    cliente,
                    Principal.idUsuarioPrincipal);
            }

            DataTable grabado = _FacturacionMesaManager.InsertAtencionEnMesa(productos, mesa);
            // A null result means the save failed. Otherwise the first row carries the comanda
            // number shown below.
            if (grabado == null)
            {
                Principal.Mensaje = new CuadroMensaje(false, "No se pudo asignar el pedido a la mesa " + mesa + ".", false, "");
                Principal.Mensaje.ShowDialog();
                return;
            }

            // The sale and grdPedido are cleared only after a successful save, so after a failure
            // the order is still there to retry.
            grdPedido.Rows = 1;
            if (Facturacion.frmFacturacion != null && !Facturacion.frmFacturacion.IsDisposed)
                Facturacion.frmFacturacion.LimpiaGrilla();
            Principal.Mensaje = new CuadroMensaje(true, "Pedido asignado a la mesa " + mesa + ", comanda " + grabado.Rows[0]["Comanda"] + ".", false, "");
            Principal.Mensaje.ShowDialog();
            // Reloads the tables so the new comanda and totals appear.
            CargaMesas();
        }

        #endregion

        #region Eventos

        private void AtencionMesas_Load(object sender, EventArgs e)
        {
            // ConstruyeGrilla adds a hidden column 0, so column indexes start at 1 and match the
            // sale grid.
            ConstruyeGrilla(grdMesas, new[] { "Mesa", "Cliente", "Comandas", "Total" }, new[] { 50, 150, 70, 80 });
            ConstruyeGrilla(grdDetalle, new[] { "Comanda", "Descripción", "Cant.", "Debe" }, new[] { 60, 200, 40, 70 });
            // Columns 6 to 12 have zero width but still hold Presa, Soda, Producto and Extras for
            // asignaProductosMesa.
            ConstruyeGrilla(grdPedido, new[] { "Código", "Cant.", "Descripción", "Precio", "Debe", "", "", "Presa", "Soda", "Producto", "", "Algo más" },
                            new[] { 60, 40, 200, 60, 60, 0, 0, 0, 0, 0, 0, 0 });
            llenaGridProdutos();
            CargaMesas();
        }

        /// <summary>
        /// Both entering a row and clicking refresh the detail and the button states.
        /// </summary>
        private void grdMesas_EnterRow(object Sender, FlexCell.Grid.EnterRowEventArgs e)
        {
            MuestraMesa();
        }

        private void grdMesas_Click(object Sender, EventArgs e)
        {
            MuestraMesa();
        }

        private void btnAsignar_Click(object sender, EventArgs e)
        {
            asignaProductosMesa();
        }

        /// <summary>
        /// La forma se oculta y Facturacion queda libre para armar los productos que se agregan a
        /// la mesa elegida; ATENCION MESA los agrega.
        /// </summary>
        private void btnAgregarProductos_Click(object sender, EventArgs e)
        {
            // 0 means no valid table row is active.
            short mesa = MesaElegida();
            if (mesa == 0)
            {
                MessageBox.Show("Elija la mesa.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            txtMesa.Text = mesa.ToString();
            // Prefilling the client means the later asignaProductosMesa keeps the table's name
            // when the cashier adds products.
            txtCliente.Text = ClienteDeMesa(mesa);
            modificar = true;
            Hide();
            if (Facturacion.frmFacturacion != null && !Facturacion.frmFacturacion.IsDisposed)
            {
                // The sale is cleared, so only products entered after this point are added to the
                // table. Anything already in the sale is discarded.
                Facturacion.frmFacturacion.LimpiaGrilla();
                // Re-enabled because this form is now hidden and the cashier works in the sale.
                Facturacion.frmFacturacion.Enabled = true;
            }
        }

        /// <summary>
        /// Pasa el pedido de la mesa a Facturacion para cobrarlo y oculta la forma.
        /// </summary>
        private void btnCobrar_Click(object sender, EventArgs e)
        {
            short mesa = MesaElegida();
            Facturacion facturacion = Facturacion.frmFacturacion;
            if (mesa == 0 || facturacion == null || facturacion.IsDisposed)
            {
                MessageBox.Show("Elija la mesa a cobrar.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Refusing a sale that already has rows keeps them from mixing with the table's order
            // and with NroMesa.
            if (facturacion.gridProductosElegidos.Rows > 1)
            {
                MessageBox.Show("La venta tiene productos; asígnelos a una mesa o límpielos antes de cobrar una mesa.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The lines are charged in comanda order.
            List<AsignacionAtencionMesaDto> lineas = _Asignaciones.Where(a => a.NroMesa == mesa).OrderBy(a => a.Comanda).ToList();
            // Cada unidad pasa por ArmaGrillaVenta, como un producto elegido en la venta (precio
            // vigente y stock); las presas, sodas y extras de la mesa se agregan a su fila.
            foreach (AsignacionAtencionMesaDto linea in lineas)
            {
                int cantidad = linea.Cantidad ?? 0;
                // ArmaGrillaVenta runs once per unit, so Cantidad 3 makes three calls and a null
                // Cantidad makes none. The price in the sale comes from ArmaGrillaVenta, not from
                // the stored Debe.
                for (int i = 1; i <= cantidad; i++)
                    facturacion.ArmaGrillaVenta(linea.CodProducto);
                // Takes the last sale row with this code. If no row is found, the extras of this
                // line are skipped.
                int fila = FilaDelProducto(facturacion.gridProductosElegidos, linea.CodProducto);
                if (fila == 0)
                    continue;
                AgregaTexto(facturacion.gridProductosElegidos, fila, 8, linea.Presa, " - ");
                AgregaTexto(facturacion.gridProductosElegidos, fila, 9, linea.Soda, " - ");
                // Presa and Soda are joined with " - " and Extras with a space, appended to what
                // the row already holds.
                AgregaTexto(facturacion.gridProductosElegidos, fila, 12, linea.Extras, " ");
                facturacion.gridProductosElegidos.Row(fila).AutoFit();
            }
            // If no line reached the sale, the method stops before NroMesa and DtMesa are set, so
            // the sale is not tied to the table.
            if (facturacion.gridProductosElegidos.Rows <= 1)
            {
                MessageBox.Show("No se pudo cargar el pedido de la mesa " + mesa + " en la venta.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Totals are recalculated once, after all rows and extras are in place.
            facturacion.FuncionRecalculo();

            facturacion.NroMesa = mesa;
            // The table's lines go to Facturacion as a DataTable. The client comes from those
            // lines rather than from txtCliente, and the NIT from txtNit.
            facturacion.DtMesa = UtilFunciones.ConvertirListaDataTable(lineas);
            facturacion.nombreCliente = ClienteDeMesa(mesa);
            facturacion.nitCliente = txtNit.Text.Trim();
            Hide();
            facturacion.Enabled = true;
        }

        private void txtNumero_KeyPress(object sender, KeyPressEventArgs e)
        {
            UtilFunciones.solonumeros(e);
        }

        private void botnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void AtencionMesas_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (AteMesa == this)
                AteMesa = null;
            // Whichever way this form closes, the sale form is left enabled.
            if (Facturacion.frmFacturacion != null && !Facturacion.frmFacturacion.IsDisposed)
                Facturacion.frmFacturacion.Enabled = true;
        }

        #endregion

        #region Metodos privados

        private static void ConstruyeGrilla(FlexCell.Grid pGrilla, string[] pTitulos, int[] pAnchos)
        {
            // One extra column for the hidden column 0. pAnchos needs at least as many entries as
            // pTitulos.
            pGrilla.Cols = pTitulos.Length + 1;
            pGrilla.Rows = 1;
            pGrilla.Column(0).Width = 0;
            for (int c = 0; c < pTitulos.Length; c++)
            {
                pGrilla.Cell(0, c + 1).Text = pTitulos[c];
                pGrilla.Column(c + 1).Width = pAnchos[c];
            }
            pGrilla.Locked = true;
            pGrilla.SelectionMode = FlexCell.SelectionModeEnum.ByRow;
        }

        /// <summary>
        /// Las mesas con pedidos, una fila por mesa con su cliente, comandas y total.
        /// </summary>
        private void CargaMesas()
        {
            // A null result is treated as no tables.
            _Asignaciones = _FacturacionMesaManager.ObtenerMesasAsignadas(0) ?? new List<AsignacionAtencionMesaDto>();
            _Mesas = _Asignaciones.Select(a => a.NroMesa).Distinct().OrderBy(m => m).ToList();
            grdMesas.Rows = 1;
            foreach (short mesa in _Mesas)
            {
                var lineas = _Asignaciones.Where(a => a.NroMesa == mesa).ToList();
                grdMesas.Rows = grdMesas.Rows + 1;
                int fila = grdMesas.Rows - 1;
                grdMesas.Cell(fila, 1).Text = mesa.ToString();
                grdMesas.Cell(fila, 2).Text = ClienteDeMesa(mesa);
                // Comandas are counted as distinct Comanda values. The total sums Debe with null
                // as 0, so 10.5 plus 4 shows "14.50", with thousands separators for larger sums.
                grdMesas.Cell(fila, 3).Text = lineas.Select(a => a.Comanda).Distinct().Count().ToString();
                grdMesas.Cell(fila, 4).Text = lineas.Sum(a => a.Debe ?? 0).ToString("##,##0.00");
            }
            // Selects the first table. MuestraMesa then runs explicitly, so the detail and buttons
            // match the new list even when it is empty.
            if (_Mesas.Count > 0)
                grdMesas.Range(1, 1, 1, 4).SelectCells();
            MuestraMesa();
        }

        private static int FilaDelProducto(FlexCell.Grid pGrilla, string pCodProducto)
        {
            // Searches from the bottom and compares trimmed codes, with a null code treated as
            // empty. Returns 0, the header row, when nothing matches.
            for (int fila = pGrilla.Rows - 1; fila >= 1; fila--)
            {
                if (pGrilla.Cell(fila, 1).Text.Trim() == (pCodProducto ?? string.Empty).Trim())
                    return fila;
            }
            return 0;
        }

        private static void AgregaTexto(FlexCell.Grid pGrilla, int pFila, int pColumna, string pTexto, string pSeparador)
        {
            // Blank text leaves the cell unchanged. Otherwise it is appended, so "Pierna" then
            // "Ala" with " - " gives "Pierna - Ala".
            if (string.IsNullOrWhiteSpace(pTexto))
                return;
            string actual = pGrilla.Cell(pFila, pColumna).Text;
            pGrilla.Cell(pFila, pColumna).Text = actual.Length == 0 ? pTexto.Trim() : actual + pSeparador + pTexto.Trim();
        }

        private short MesaElegida()
        {
            int fila = grdMesas.ActiveCell.Row;
            // The header row, or a row past the end of _Mesas, gives 0. For example, with two
            // tables, row 3 yields 0.
            return fila >= 1 && fila <= _Mesas.Count ? _Mesas[fila - 1] : (short)0;
        }

        private string ClienteDeMesa(short pMesa)
        {
            // Returns the first non-blank name in snapshot order, or empty when the table has
            // none.
            return _Asignaciones.Where(a => a.NroMesa == pMesa && !string.IsNullOrWhiteSpace(a.NombreCliente))
                                .Select(a => a.NombreCliente.Trim()).FirstOrDefault() ?? string.Empty;
        }

        private void MuestraMesa()
        {
            grdDetalle.Rows = 1;
            short mesa = MesaElegida();
            // Adding products and charging are possible only while a table is selected.
            btnAgregarProductos.Enabled = btnCobrar.Enabled = mesa != 0;
            if (mesa == 0)
                return;
            foreach (AsignacionAtencionMesaDto linea in _Asignaciones.Where(a => a.NroMesa == mesa).OrderBy(a => a.Comanda))
            {
                grdDetalle.Rows = grdDetalle.Rows + 1;
                int fila = grdDetalle.Rows - 1;
                grdDetalle.Cell(fila, 1).Text = linea.Comanda.ToString();
                grdDetalle.Cell(fila, 2).Text = linea.Descripcion;
                grdDetalle.Cell(fila, 3).Text = (linea.Cantidad ?? 0).ToString();
                grdDetalle.Cell(fila, 4).Text = (linea.Debe ?? 0).ToString("##,##0.00");
            }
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
        /// Creates and places the controls and wires every handler used above. txtMesa and txtNit
        /// share txtNumero_KeyPress, and with no control box the window closes through botnClose.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitulo = new Label();
            this.botnClose = new Button();
            this.lblMesas = new Label();
            this.grdMesas = new FlexCell.Grid();
            this.lblDetalle = new Label();
            this.grdDetalle = new FlexCell.Grid();
            this.lblPedido = new Label();
            this.grdPedido = new FlexCell.Grid();
            this.lblMesa = new Label();
            this.txtMesa = new TextBox();
            this.lblCliente = new Label();
            this.txtCliente = new TextBox();
            this.lblNit = new Label();
            this.txtNit = new TextBox();
            this.btnAsignar = new Button();
            this.btnAgregarProductos = new Button();
            this.btnCobrar = new Button();
            this.SuspendLayout();
            Font fuenteTitulo = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            Font fuenteEtiqueta = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            // 
            // lblTitulo
            // 
            this.lblTitulo.BackColor = Color.Transparent;
            this.lblTitulo.Font = fuenteTitulo;
            this.lblTitulo.ForeColor = Color.White;
            this.lblTitulo.Location = new Point(0, 0);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new Size(760, 30);
            this.lblTitulo.Text = "ATENCION EN MESAS";
            this.lblTitulo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // botnClose
            // 
            this.botnClose.BackColor = Color.Transparent;
            this.botnClose.FlatAppearance.BorderSize = 0;
            this.botnClose.FlatStyle = FlatStyle.Flat;
            this.botnClose.Font = fuenteTitulo;
            this.botnClose.ForeColor = Color.White;
            this.botnClose.Location = new Point(760, 0);
            this.botnClose.Name = "botnClose";
            this.botnClose.Size = new Size(40, 30);
            this.botnClose.TabIndex = 12;
            this.botnClose.TabStop = false;
            this.botnClose.Text = "X";
            this.botnClose.UseVisualStyleBackColor = false;
            this.botnClose.Click += new EventHandler(this.botnClose_Click);
            // 
            // lblMesas / grdMesas
            // 
            this.lblMesas.BackColor = Color.Transparent;
            this.lblMesas.Font = fuenteEtiqueta;
            this.lblMesas.Location = new Point(12, 38);
            this.lblMesas.Name = "lblMesas";
            this.lblMesas.Size = new Size(200, 20);
            this.lblMesas.Text = "MESAS CON PEDIDOS";
            this.grdMesas.Location = new Point(12, 60);
            this.grdMesas.Name = "grdMesas";
            this.grdMesas.Size = new Size(370, 180);
            this.grdMesas.TabIndex = 1;
            this.grdMesas.Click += new FlexCell.Grid.ClickEventHandler(this.grdMesas_Click);
            this.grdMesas.EnterRow += new FlexCell.Grid.EnterRowEventHandler(this.grdMesas_EnterRow);
            // 
            // lblDetalle / grdDetalle
            // 
            this.lblDetalle.BackColor = Color.Transparent;
            this.lblDetalle.Font = fuenteEtiqueta;
            this.lblDetalle.Location = new Point(394, 38);
            this.lblDetalle.Name = "lblDetalle";
            this.lblDetalle.Size = new Size(200, 20);
            this.lblDetalle.Text = "PEDIDO DE LA MESA";
            this.grdDetalle.Location = new Point(394, 60);
            this.grdDetalle.Name = "grdDetalle";
            this.grdDetalle.Size = new Size(394, 180);
            this.grdDetalle.TabIndex = 2;
            // 
            // btnAgregarProductos / btnCobrar
            // 
            this.btnAgregarProductos.Font = fuenteEtiqueta;
            this.btnAgregarProductos.Location = new Point(394, 246);
            this.btnAgregarProductos.Name = "btnAgregarProductos";
            this.btnAgregarProductos.Size = new Size(190, 36);
            this.btnAgregarProductos.TabIndex = 3;
            this.btnAgregarProductos.Text = "AGREGAR PRODUCTOS";
            this.btnAgregarProductos.Click += new EventHandler(this.btnAgregarProductos_Click);
            this.btnCobrar.BackColor = Color.FromArgb(40, 140, 60);
            this.btnCobrar.Font = fuenteEtiqueta;
            this.btnCobrar.ForeColor = Color.White;
            this.btnCobrar.Location = new Point(598, 246);
            this.btnCobrar.Name = "btnCobrar";
            this.btnCobrar.Size = new Size(190, 36);
            this.btnCobrar.TabIndex = 4;
            this.btnCobrar.Text = "COBRAR MESA";
            this.btnCobrar.UseVisualStyleBackColor = false;
            this.btnCobrar.Click += new EventHandler(this.btnCobrar_Click);
            // 
            // lblPedido / grdPedido
            // 
            this.lblPedido.BackColor = Color.Transparent;
            this.lblPedido.Font = fuenteEtiqueta;
            this.lblPedido.Location = new Point(12, 290);
            this.lblPedido.Name = "lblPedido";
            this.lblPedido.Size = new Size(300, 20);
            this.lblPedido.Text = "PEDIDO EN LA VENTA";
            this.grdPedido.Location = new Point(12, 312);
            this.grdPedido.Name = "grdPedido";
            this.grdPedido.Size = new Size(776, 140);
            this.grdPedido.TabIndex = 5;
            // 
            // lblMesa / txtMesa / lblCliente / txtCliente / lblNit / txtNit / btnAsignar
            // 
            this.lblMesa.BackColor = Color.Transparent;
            this.lblMesa.Font = fuenteEtiqueta;
            this.lblMesa.Location = new Point(12, 466);
            this.lblMesa.Name = "lblMesa";
            this.lblMesa.Size = new Size(46, 20);
            this.lblMesa.Text = "Mesa:";
            this.txtMesa.Location = new Point(60, 464);
            this.txtMesa.MaxLength = 4;
            this.txtMesa.Name = "txtMesa";
            this.txtMesa.Size = new Size(50, 20);
            this.txtMesa.TabIndex = 6;
            this.txtMesa.KeyPress += new KeyPressEventHandler(this.txtNumero_KeyPress);
            this.lblCliente.BackColor = Color.Transparent;
            this.lblCliente.Font = fuenteEtiqueta;
            this.lblCliente.Location = new Point(120, 466);
            this.lblCliente.Name = "lblCliente";
            this.lblCliente.Size = new Size(56, 20);
            this.lblCliente.Text = "Cliente:";
            this.txtCliente.CharacterCasing = CharacterCasing.Upper;
            this.txtCliente.Location = new Point(178, 464);
            this.txtCliente.MaxLength = 100;
            this.txtCliente.Name = "txtCliente";
            this.txtCliente.Size = new Size(230, 20);
            this.txtCliente.TabIndex = 7;
            this.lblNit.BackColor = Color.Transparent;
            this.lblNit.Font = fuenteEtiqueta;
            this.lblNit.Location = new Point(418, 466);
            this.lblNit.Name = "lblNit";
            this.lblNit.Size = new Size(56, 20);
            this.lblNit.Text = "NIT/CI:";
            this.txtNit.Location = new Point(476, 464);
            this.txtNit.MaxLength = 20;
            this.txtNit.Name = "txtNit";
            this.txtNit.Size = new Size(110, 20);
            this.txtNit.TabIndex = 8;
            this.txtNit.KeyPress += new KeyPressEventHandler(this.txtNumero_KeyPress);
            this.btnAsignar.Font = fuenteEtiqueta;
            this.btnAsignar.Location = new Point(598, 458);
            this.btnAsignar.Name = "btnAsignar";
            this.btnAsignar.Size = new Size(190, 34);
            this.btnAsignar.TabIndex = 9;
            this.btnAsignar.Text = "ASIGNAR A MESA";
            this.btnAsignar.Click += new EventHandler(this.btnAsignar_Click);
            // 
            // AtencionMesas
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.None;
            this.ClientSize = new Size(800, 504);
            this.ControlBox = false;
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.lblMesas);
            this.Controls.Add(this.grdMesas);
            this.Controls.Add(this.lblDetalle);
            this.Controls.Add(this.grdDetalle);
            this.Controls.Add(this.btnAgregarProductos);
            this.Controls.Add(this.btnCobrar);
            this.Controls.Add(this.lblPedido);
            this.Controls.Add(this.grdPedido);
            this.Controls.Add(this.lblMesa);
            this.Controls.Add(this.txtMesa);
            this.Controls.Add(this.lblCliente);
            this.Controls.Add(this.txtCliente);
            this.Controls.Add(this.lblNit);
            this.Controls.Add(this.txtNit);
            this.Controls.Add(this.btnAsignar);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AtencionMesas";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosed += new FormClosedEventHandler(this.AtencionMesas_FormClosed);
            this.Load += new EventHandler(this.AtencionMesas_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
