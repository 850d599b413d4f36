/*
 * Shows a catalog as a tree for one tree key and opens its create or edit form for a chosen node.
 * The key selects a list row type and a search row type from _FilasPorArbol. CargaArbol and
 * BuscaEnArbol call ArbolManager's generic methods through reflection in ObtieneFilas, reduce each
 * row to a (parent, code, text) triple and hand the triples to LlenaArbol. Opening a create form
 * sets _EsperaFormulario and hides the tree, and VisibleChanged reloads it when it is shown again.
 * The form that opened the tree is captured in the constructor or in Load and made visible again
 * on closing.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Arboles;

#endregion

namespace Soltenix.App.Formularios.Arboles
{
    /// <summary>
    /// Arbol de un catalogo (clientes, personal, zonas, series de vales, ...). El tipo de arbol es
    /// la clave de ArbolEspecifico (004); ArbolManager da la lista (PoblarArbol), la busqueda
    /// (FiltroDatos) y el formulario Crea* para crear o modificar un elemento. Al abrir ese
    /// formulario el arbol se oculta; el formulario lo vuelve a mostrar por ArbBase al cerrarse, y
    /// el arbol se recarga. Al cerrarse, el arbol vuelve a mostrar el menu que lo abrio.
    /// </summary>
    public class ArbolBase : Form
    {
        #region Attributes

        /// <summary>
        /// La ultima instancia creada; los formularios Crea* la vuelven a mostrar al cerrarse.
        /// </summary>
        public static ArbolBase ArbBase;

        /// <summary>
        /// Por clave de arbol: la fila de la lista del arbol (el codigo del padre, el codigo y el
        /// texto, que PropiedadesLista elige entre sus propiedades) y la fila de la busqueda (las
        /// columnas de la tabla).
        /// </summary>
        private static readonly Dictionary<string, string[]> _FilasPorArbol = new Dictionary<string, string[]>
        {
            { "GrupoPersonal", new[] { "GrupoPersonalLista", "GrupoPersonalDto" } },
            { "Plantilla", new[] { "PlantillaLista", "PlantillaDto" } },
            { "PlantillaPresasSabores", new[] { "PlantillaLista", "PlantillaDto" } },
            { "PuntoVenta", new[] { "PuntoVentaLista", "PuntoDeVentaDto" } },
            { "TipoCliente", new[] { "TipoClienteLista", "TipoClienteDto" } },
            { "ValesSeries", new[] { "ValesSeriesLista", "ValesSeriesDto" } },
            { "Zonas", new[] { "ZonasLista", "ZonasDto" } },
            { "AliasImpresora", new[] { "AliasImpresoraLista", "ImpresorasDto" } },
            { "Clientes", new[] { "ClientesCuentasPorCobrarLista", "ClientesCuentasPorCobrarDto" } },
            { "Insumos", new[] { "StockInsumoLista", "StockInsumoDto" } },
            { "Descuentos", new[] { "DescuentoLista", "DescuentoDto" } },
            { "Motivos", new[] { "MotivoSalidaIngresoLista", "MotivoSalidaIngresoDto" } },
            { "Personal", new[] { "PersonalLista", "PersonalDto" } },
            { "Proveedores", new[] { "ProveedoresLista", "ProveedoresDto" } },
            { "Regiones", new[] { "RegionesLista", "RegionesDto" } },
            { "Servidores", new[] { "ServidoresLista", "ServidoresDto" } },
            { "Stock", new[] { "StockLista", "StockProductoDto" } },
            { "Sucursales", new[] { "SucursalLista", "SucursalDto" } },
            { "TipoVale", new[] { "TipoValeLista", "TipoValeDto" } },
            { "Unidades", new[] { "UnidadLista", "UnidadesDto" } },
            { "TipoPago", new[] { "TipoPagoLista", "TipoPagoDto" } },
            { "Hamburguesa", new[] { "HamburguesasDto", "HamburguesasDto" } },
            { "ArbolMotivoAnulacionPedidoOnline", new[] { "MotivoAnulacionListaDto", "MotivoAnulacionOnlineDto" } },
            { "ArbolInsumosCentral", new[] { "StockInsumoLista", "StockInsumoDto" } },
            { "ArbolStockCentral", new[] { "StockLista", "StockProductoDto" } }
        };

        /// <summary>
        /// The key as received; it is used in messages and, uppercased, as the fallback title.
        /// </summary>
        private readonly string _TipoArbol;
        private readonly string _CadenaConexion;
        private readonly ArbolManager _ArbolManager;
        /// <summary>
        /// Null when the key is missing from _FilasPorArbol or BuscaTipoPoco finds no class;
        /// ObtieneFilas then refuses every query.
        /// </summary>
        private readonly Type _TipoLista;
        private readonly Type _TipoBusqueda;
        /// <summary>
        /// Found in the constructor, or in Load when the constructor found none, and shown again in
        /// FormClosing.
        /// </summary>
        private Form _FormularioOrigen;
        /// <summary>
        /// True only between opening a create form and the tree becoming visible again.
        /// </summary>
        private bool _EsperaFormulario;

        #endregion

        private IContainer components = null;
        private Label lblTitulo;
        private Button botnClose;
        private Label lblBuscar;
        private TextBox txtBuscar;
        private Button btnBuscar;
        private TreeView tvArbol;
        private Button btnNuevo;
        private Button btnModificar;

        public ArbolBase(string tipoArbol)
        {
            InitializeComponent();
            // Each new tree overwrites ArbBase, so create forms always return to the most recently
            // built tree.
            ArbBase = this;
            _TipoArbol = tipoArbol;
            _CadenaConexion = ConexionBDCOI.CadenaConexion();

            // El menu que abre el arbol es la hija MDI activa en este momento; se oculta despues.
            Form activa = Form.ActiveForm;
            // Null when there is no active form or the active form is not an MDI container; Load
            // then looks for another source.
            _FormularioOrigen = activa != null && activa.IsMdiContainer ? activa.ActiveMdiChild : null;

            // A NotImplementedException leaves the manager null: the title falls back to the key,
            // and every query and create request reports the tree as unavailable. Any other
            // exception leaves the constructor.
            try
            {
                _ArbolManager = new ArbolManager(tipoArbol);
            }
            catch (NotImplementedException)
            {
                _ArbolManager = null;
            }

            string[] filas;
            // With an unknown key both row types stay null.
            if (_FilasPorArbol.TryGetValue(tipoArbol, out filas))
            {
                _TipoLista = BuscaTipoPoco(filas[0]);
                _TipoBusqueda = BuscaTipoPoco(filas[1]);
            }

            // With no model the title is the key uppercased ("Zonas" gives "ZONAS"), and the
            // search label gets a fixed default.
            BaseArbolModel modelo = _ArbolManager?.DefinirTituloFormulario(tipoArbol);
            lblTitulo.Text = (modelo?.Titulo ?? tipoArbol).ToUpper();
            lblBuscar.Text = modelo?.LabelFormulario ?? "Código y Descripción";
        }

        #region Datos

        /// <summary>
        /// Scans the assembly of ResultadoDto for a concrete class with that simple name; the first
        /// match wins, and the result is null when none matches.
        /// </summary>
        private static Type BuscaTipoPoco(string pNombre)
        {
            return typeof(ResultadoDto).Assembly.GetTypes().FirstOrDefault(t => t.Name == pNombre && t.IsClass && !t.IsAbstract);
        }

        /// <summary>
        /// Llena el arbol con la lista completa (PoblarArbol). Los nodos con padre '0' cuelgan de
        /// la raiz; los demas, de su padre.
        /// </summary>
        private void CargaArbol()
        {
            // pListado falso: ArbolPuntoVenta solo da la lista asi; los demas arboles no lo miran.
            List<object> filas = ObtieneFilas("PoblarArbol", new object[] { false, true }, _TipoLista);
            // Null means ObtieneFilas has already shown its warning.
            if (filas == null)
                return;

            // PropiedadesLista returns null for a row type with fewer than three properties, and
            // the tree is then left as it was.
            PropertyInfo[] propiedades = PropiedadesLista();
            if (propiedades == null)
                return;

            // Each row becomes a (parent, code, text) triple, read in the order PropiedadesLista
            // returns.
            List<Tuple<string, string, string>> nodos = filas
                .Select(f => Tuple.Create(Texto(propiedades[0], f), Texto(propiedades[1], f), Texto(propiedades[2], f)))
                .ToList();
            LlenaArbol(nodos);
        }

        /// <summary>
        /// Busca con FiltroDatos (por descripcion) y muestra lo encontrado en un solo nivel.
        /// </summary>
        private void BuscaEnArbol(string pTexto)
        {
            // FiltroDatos receives the text and true, and ObtieneFilas appends the context as the
            // last argument.
            List<object> filas = ObtieneFilas("FiltroDatos", new object[] { pTexto, true }, _TipoBusqueda);
            if (filas == null)
                return;

            // El codigo y el texto se leen de las columnas de la tabla con el nombre que tienen en
            // la lista del arbol.
            PropertyInfo[] propiedadesLista = PropiedadesLista();
            // The list type's code and text properties are looked up by name on the search type.
            PropertyInfo propiedadCodigo = propiedadesLista != null ? _TipoBusqueda.GetProperty(propiedadesLista[1].Name) : null;
            PropertyInfo propiedadTexto = propiedadesLista != null ? _TipoBusqueda.GetProperty(propiedadesLista[2].Name) : null;
            // Si la tabla no tiene la columna del texto de la lista (PersonalLista.Usuario), su
            // primera cadena que no es el codigo.
            if (propiedadTexto == null && propiedadCodigo != null)
                propiedadTexto = _TipoBusqueda.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .FirstOrDefault(p => p != propiedadCodigo && p.PropertyType == typeof(string));
            // Without a code column the tree is left as it was, with no message.
            if (propiedadCodigo == null)
                return;

            List<Tuple<string, string, string>> nodos = filas
                .Select(f =>
                {
                    string codigo = Texto(propiedadCodigo, f);
                    string texto = propiedadTexto == null ? codigo : Texto(propiedadTexto, f);
                    // Every result hangs from the root. The code is prefixed unless the text
                    // already starts with it: code "12" with text "Centro" shows "12 Centro", and
                    // text "12 Centro" is kept as it is.
                    return Tuple.Create("0", codigo, texto.StartsWith(codigo) ? texto : codigo + " " + texto);
                })
                .ToList();
            LlenaArbol(nodos);
        }

        /// <summary>
        /// Llama el metodo generico de ArbolManager con el tipo de fila del arbol, con un contexto
        /// propio. Devuelve null (y avisa) si el arbol no tiene ese tipo o la consulta falla.
        /// </summary>
        private List<object> ObtieneFilas(string pMetodo, object[] pArgumentos, Type pTipoFila)
        {
            // _TipoLista is required even for a search, because the code and text names come from
            // PropiedadesLista.
            if (_ArbolManager == null || pTipoFila == null || _TipoLista == null)
            {
                MessageBox.Show("El arbol \"" + _TipoArbol + "\" no esta disponible.", "Mensaje al Usuario");
                return null;
            }

            try
            {
                using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
                {
                    // Any failure here, including a missing method or a failed generic
                    // construction, falls into the catch below.
                    MethodInfo metodo = typeof(ArbolManager).GetMethod(pMetodo).MakeGenericMethod(pTipoFila);
                    // For example, PoblarArbol is invoked with (false, true, contexto).
                    object[] argumentos = pArgumentos.Concat(new object[] { contexto }).ToArray();
                    IEnumerable resultado = metodo.Invoke(_ArbolManager, argumentos) as IEnumerable;
                    // ToList runs inside the using block, so a deferred query is read before the
                    // context is disposed.
                    return resultado == null ? new List<object>() : resultado.Cast<object>().ToList();
                }
            }
            catch (Exception ex)
            {
                // Invoke wraps the manager's exception in TargetInvocationException, so the inner
                // exception is unwrapped to show its own message.
                Exception causa = ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
                MessageBox.Show("No se pudo leer el arbol \"" + _TipoArbol + "\".\n" + causa.Message, "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }
        }

        /// <summary>
        /// El padre, el codigo y el texto de la fila de la lista: el padre es la propiedad que
        /// termina en "Padre" (StockLista lo lleva despues del codigo), el codigo la que lleva su
        /// nombre sin "Padre" (si no, la que sigue al padre) y el texto la primera cadena restante.
        /// Null si la fila tiene menos de tres propiedades.
        /// </summary>
        private PropertyInfo[] PropiedadesLista()
        {
            PropertyInfo[] propiedades = _TipoLista.GetProperties(BindingFlags.Public | BindingFlags.Instance);
            if (propiedades.Length < 3)
                return null;

            // With properties (IdPadre, Id, Nombre) the result is IdPadre, Id, Nombre. With no
            // name ending in "Padre", for (A, B, C) the parent is A, the code is B, and the text
            // is the first string property other than A and B.
            PropertyInfo padre = propiedades.FirstOrDefault(p => p.Name.EndsWith("Padre")) ?? propiedades[0];
            PropertyInfo codigo = propiedades.FirstOrDefault(p => p.Name + "Padre" == padre.Name)
                ?? propiedades[Math.Min(Array.IndexOf(propiedades, padre) + 1, propiedades.Length - 1)];
            // When no other string property exists, index 2 is used even if it is the parent or
            // the code.
            PropertyInfo texto = propiedades.FirstOrDefault(p => p != padre && p != codigo && p.PropertyType == typeof(string)) ?? propiedades[2];
            return new[] { padre, codigo, texto };
        }

        private static string Texto(PropertyInfo pPropiedad, object pFila)
        {
            object valor = pPropiedad.GetValue(pFila, null);
            // Null values become an empty string, and other values are trimmed.
            return valor == null ? string.Empty : valor.ToString().Trim();
        }

        private void LlenaArbol(List<Tuple<string, string, string>> pNodos)
        {
            // BeginUpdate and EndUpdate keep the TreeView from repainting while it is rebuilt.
            tvArbol.BeginUpdate();
            tvArbol.Nodes.Clear();
            tvArbol.SelectedNode = null;   // Clear deja el nodo elegido antes, que Modificar abriria
            // The root has key "0" and no parent, which is how Modificar and the double-click tell
            // it apart from catalog nodes.
            TreeNode raiz = tvArbol.Nodes.Add("0", lblTitulo.Text);

            // The first pass makes one node per code, and for duplicate codes the first triple
            // wins. This lets the second pass find a parent even when it appears after its
            // children in the list.
            Dictionary<string, TreeNode> porCodigo = new Dictionary<string, TreeNode>();
            foreach (Tuple<string, string, string> nodo in pNodos)
            {
                if (!porCodigo.ContainsKey(nodo.Item2))
                    porCodigo[nodo.Item2] = new TreeNode(nodo.Item3) { Name = nodo.Item2 };
            }
            foreach (Tuple<string, string, string> nodo in pNodos)
            {
                TreeNode arbolNodo = porCodigo[nodo.Item2];
                // Skips a node already placed, so a duplicate code is attached only once.
                if (arbolNodo.Parent != null || arbolNodo.TreeView != null)
                    continue;

                TreeNode padre;
                // Parent "0", a self-parent or an unknown parent all go under the root. With
                // ("0","1","Bebidas"), ("1","11","Gaseosas") and ("9","12","X"), code 11 goes
                // under 1, and codes 1 and 12 go under the root.
                if (nodo.Item1 != "0" && nodo.Item1 != nodo.Item2 && porCodigo.TryGetValue(nodo.Item1, out padre))
                    padre.Nodes.Add(arbolNodo);
                else
                    raiz.Nodes.Add(arbolNodo);
            }

            // Only the root is expanded, so the first level shows and deeper levels stay
            // collapsed.
            raiz.Expand();
            tvArbol.EndUpdate();
        }

        /// <summary>
        /// An empty search box reloads the full list, and any other text repeats the search.
        /// </summary>
        private void Recarga()
        {
            if (txtBuscar.Text.Trim() == string.Empty)
                CargaArbol();
            else
                BuscaEnArbol(txtBuscar.Text.Trim());
        }

        #endregion

        #region Creacion y modificacion

        /// <summary>
        /// Abre el formulario Crea* del arbol (ArbolManager.FormularioCreacion) con su Codigo y
        /// Modifica, como hija MDI, y oculta el arbol.
        /// </summary>
        private void AbreFormularioCreacion(string pCodigo, bool pModifica)
        {
            Form formulario;
            try
            {
                // Any exception from the manager is treated like a missing form.
                formulario = _ArbolManager?.FormularioCreacion() as Form;
            }
            catch (Exception ex)
            {
                var error = ex.Message;
                formulario = null;
            }

            if (formulario == null)
            {
                MessageBox.Show("El formulario de creacion de \"" + _TipoArbol + "\" no esta disponible.", "Mensaje al Usuario");
                return;
            }

            // Nuevo passes an empty code with false, and Modificar passes the node's code with
            // true.
            AsignaMiembro(formulario, "Codigo", pCodigo);
            AsignaMiembro(formulario, "Modifica", pModifica);
            // El arbol se oculta antes de mostrar el formulario, para que este quede activo con el
            // foco en su primer campo.
            _EsperaFormulario = true;
            // Hiding fires VisibleChanged with Visible false, which does nothing; the reload
            // happens when a create form shows the tree again.
            Visible = false;
            // The create form opens under the same MDI parent as the tree.
            UtilFunciones.EjecutarForm(MdiParent, formulario);
        }

        /// <summary>
        /// A public writable property is tried first, then a public field; when neither exists the
        /// value is silently ignored.
        /// </summary>
        private static void AsignaMiembro(object pObjeto, string pNombre, object pValor)
        {
            PropertyInfo propiedad = pObjeto.GetType().GetProperty(pNombre, BindingFlags.Public | BindingFlags.Instance);
            if (propiedad != null && propiedad.CanWrite)
            {
                propiedad.SetValue(pObjeto, pValor, null);
                return;
            }

            FieldInfo campo = pObjeto.GetType().GetField(pNombre, BindingFlags.Public | BindingFlags.Instance);
            if (campo != null)
                campo.SetValue(pObjeto, pValor);
        }

        #endregion

        #region Eventos

        private void ArbolBase_Load(object sender, EventArgs e)
        {
            // Fallback: the last visible MDI child other than this tree.
            if (_FormularioOrigen == null && MdiParent != null)
                _FormularioOrigen = MdiParent.MdiChildren.LastOrDefault(f => f != this && f.Visible);

            CargaArbol();
            txtBuscar.Focus();
        }

        /// <summary>
        /// Al volver de un formulario Crea*, el arbol muestra lo que cambio.
        /// </summary>
        private void ArbolBase_VisibleChanged(object sender, EventArgs e)
        {
            // The flag limits reloads to returning from a create form; the first show is already
            // loaded by Load.
            if (Visible && _EsperaFormulario)
            {
                _EsperaFormulario = false;
                Recarga();
            }
        }

        private void btnBuscar_Click(object sender, EventArgs e)
        {
            Recarga();
        }

        private void txtBuscar_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                e.Handled = true;
                Recarga();
            }
        }

        private void btnNuevo_Click(object sender, EventArgs e)
        {
            AbreFormularioCreacion(string.Empty, false);
        }

        private void btnModificar_Click(object sender, EventArgs e)
        {
            TreeNode nodo = tvArbol.SelectedNode;
            // Rejects an empty selection and the root node, which has no parent.
            if (nodo == null || nodo.Parent == null)
            {
                MessageBox.Show("Elija un elemento del arbol, por favor.", "Mensaje al Usuario");
                return;
            }

            AbreFormularioCreacion(nodo.Name, true);
        }

        private void tvArbol_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Double-clicking the root is ignored; a catalog node is selected first so it stays
            // highlighted.
            if (e.Node != null && e.Node.Parent != null)
            {
                tvArbol.SelectedNode = e.Node;
                AbreFormularioCreacion(e.Node.Name, true);
            }
        }

        private void ArbolBase_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs however the tree closes, unless the source form has been disposed.
            if (_FormularioOrigen != null && !_FormularioOrigen.IsDisposed)
                _FormularioOrigen.Visible = true;
        }

        private void botnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Hover colors for the close button; MouseLeave restores the transparent background.
        /// </summary>
        private void botnClose_MouseEnter(object sender, EventArgs e)
        {
            botnClose.ForeColor = Color.FromArgb(255, 255, 255);
            botnClose.BackColor = Color.FromArgb(180, 5, 5);
        }

        private void botnClose_MouseLeave(object sender, EventArgs e)
        {
            botnClose.ForeColor = Color.FromArgb(255, 255, 255);
            botnClose.BackColor = Color.Transparent;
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
        /// Builds the layout and wires the handlers, including VisibleChanged, which drives the
        /// reload after a create form.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitulo = new Label();
            this.botnClose = new Button();
            this.lblBuscar = new Label();
            this.txtBuscar = new TextBox();
            this.btnBuscar = new Button();
            this.tvArbol = new TreeView();
            this.btnNuevo = new Button();
            this.btnModificar = new Button();
            this.SuspendLayout();
            // 
            // lblTitulo
            // 
            this.lblTitulo.BackColor = Color.Transparent;
            this.lblTitulo.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblTitulo.ForeColor = Color.White;
            this.lblTitulo.Location = new Point(0, 0);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new Size(460, 28);
            this.lblTitulo.TabIndex = 10;
            this.lblTitulo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // botnClose
            // 
            this.botnClose.BackColor = Color.Transparent;
            this.botnClose.BackgroundImageLayout = ImageLayout.None;
            this.botnClose.Cursor = Cursors.Hand;
            this.botnClose.FlatAppearance.BorderSize = 0;
            this.botnClose.FlatStyle = FlatStyle.Flat;
            this.botnClose.Font = new Font("Microsoft Sans Serif", 15.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.botnClose.ForeColor = Color.White;
            this.botnClose.Location = new Point(460, 0);
            this.botnClose.Name = "botnClose";
            this.botnClose.Size = new Size(100, 28);
            this.botnClose.TabIndex = 11;
            this.botnClose.Text = "X";
            this.botnClose.TextAlign = ContentAlignment.MiddleRight;
            this.botnClose.UseVisualStyleBackColor = false;
            this.botnClose.Click += new EventHandler(this.botnClose_Click);
            this.botnClose.MouseEnter += new EventHandler(this.botnClose_MouseEnter);
            this.botnClose.MouseLeave += new EventHandler(this.botnClose_MouseLeave);
            // 
            // lblBuscar
            // 
            this.lblBuscar.BackColor = Color.Transparent;
            this.lblBuscar.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblBuscar.Location = new Point(16, 42);
            this.lblBuscar.Name = "lblBuscar";
            this.lblBuscar.Size = new Size(420, 20);
            this.lblBuscar.TabIndex = 12;
            // 
            // txtBuscar
            // 
            this.txtBuscar.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtBuscar.Location = new Point(16, 66);
            this.txtBuscar.Name = "txtBuscar";
            this.txtBuscar.Size = new Size(420, 22);
            this.txtBuscar.TabIndex = 0;
            this.txtBuscar.KeyPress += new KeyPressEventHandler(this.txtBuscar_KeyPress);
            // 
            // btnBuscar
            // 
            this.btnBuscar.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnBuscar.Location = new Point(444, 64);
            this.btnBuscar.Name = "btnBuscar";
            this.btnBuscar.Size = new Size(100, 26);
            this.btnBuscar.TabIndex = 1;
            this.btnBuscar.Text = "Buscar";
            this.btnBuscar.UseVisualStyleBackColor = true;
            this.btnBuscar.Click += new EventHandler(this.btnBuscar_Click);
            // 
            // tvArbol
            // 
            this.tvArbol.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.tvArbol.HideSelection = false;
            this.tvArbol.Location = new Point(16, 100);
            this.tvArbol.Name = "tvArbol";
            this.tvArbol.Size = new Size(528, 320);
            this.tvArbol.TabIndex = 2;
            this.tvArbol.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(this.tvArbol_NodeMouseDoubleClick);
            // 
            // btnNuevo
            // 
            this.btnNuevo.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnNuevo.Location = new Point(16, 430);
            this.btnNuevo.Name = "btnNuevo";
            this.btnNuevo.Size = new Size(120, 36);
            this.btnNuevo.TabIndex = 3;
            this.btnNuevo.Text = "Nuevo";
            this.btnNuevo.UseVisualStyleBackColor = true;
            this.btnNuevo.Click += new EventHandler(this.btnNuevo_Click);
            // 
            // btnModificar
            // 
            this.btnModificar.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnModificar.Location = new Point(148, 430);
            this.btnModificar.Name = "btnModificar";
            this.btnModificar.Size = new Size(120, 36);
            this.btnModificar.TabIndex = 4;
            this.btnModificar.Text = "Modificar";
            this.btnModificar.UseVisualStyleBackColor = true;
            this.btnModificar.Click += new EventHandler(this.btnModificar_Click);
            // 
            // ArbolBase
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(560, 504);
            this.ControlBox = false;
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.lblBuscar);
            this.Controls.Add(this.txtBuscar);
            this.Controls.Add(this.btnBuscar);
            this.Controls.Add(this.tvArbol);
            this.Controls.Add(this.btnNuevo);
            this.Controls.Add(this.btnModificar);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ArbolBase";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.ArbolBase_FormClosing);
            this.Load += new EventHandler(this.ArbolBase_Load);
            this.VisibleChanged += new EventHandler(this.ArbolBase_VisibleChanged);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
