/*
 * Records stock write-offs for the branch code read from the "WC_SUC" setting, and lists earlier
 * ones. Load runs only when VerificaCajeroHabilitado passes; otherwise the form closes itself. On
 * the Salidas tab the user searches the cached stock list, double-clicks items into grdNuevos
 * together with their current balance, types quantities that are checked against that balance, and
 * fills in observations, which enables Aceptar. Aceptar saves a header, detail lines and negative
 * stock movements in one manager call, prints a ticket, and reruns Load, which resets the grid. On
 * the Reportes tab, cmbregistro2 lists the records between dtpfecha2 and dtpfecha3, and
 * grdReportes shows the lines of the chosen record.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Soltenix.App.AppCode;
using Soltenix.App.Controles;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Modelos;
using FlexCell;
using Soltenix.Poco.Modelos.Arboles;

namespace Soltenix.App.Formularios
{
  public partial class SalidaAlmacenes : Form
  {
    /// <summary>
    /// Each manager is created once in the constructor and reused by every handler for the life of
    /// the form.
    /// </summary>
    readonly ConfiguracionManager _ConfiguracionManager;
    readonly MotivoSalidaIngresoManager _MotivoSalidaIngresoManager;
    readonly IngresoSalidasAlmacenManager _IngresoSalidasAlmacenManager;
    readonly SucursalesManager _SucursalesManager;
    readonly PersonalManager _PersonalManager;
    readonly StockInsumoManager _StockInsumoManager;
    readonly HabilitacionCajeroManager _HabilitacionCajeroManager;

    private int numerodefilas;
    /// <summary>
    /// In-memory stock list used by the search box. It is refilled every time Load runs, including
    /// the rerun after a save.
    /// </summary>
    private List<StockInsumoDto> _StockInsumos;
    /// <summary>
    /// Branch key passed to every query, save and ticket. It is set at the start of Load, before
    /// the cashier check that filters by it.
    /// </summary>
    private string _CodSuc;

    private string[] codigos = new string[1000];
    private string[] articulos = new string[1000];
   


    public SalidaAlmacenes()
    {
      InitializeComponent();
      _ConfiguracionManager = new ConfiguracionManager();
      _MotivoSalidaIngresoManager = new MotivoSalidaIngresoManager();
      _IngresoSalidasAlmacenManager = new IngresoSalidasAlmacenManager();
      _SucursalesManager = new SucursalesManager();
      _PersonalManager = new PersonalManager();
      _StockInsumoManager = new StockInsumoManager();
      _HabilitacionCajeroManager = new HabilitacionCajeroManager();
      
    }

    private void SalidaAlmacenes_Load(object sender, EventArgs e)
    {
      _CodSuc = _ConfiguracionManager.ObtieneValorConfig("WC_SUC");

      // The stock cache keeps only active items whose trimmed code is longer than five characters.
      // When the check fails, Close is posted with BeginInvoke, so it runs after the Load handler
      // has returned.
      if (VerificaCajeroHabilitado())
      {
        // No traer articulos de receta inactivos
        _StockInsumos = _StockInsumoManager.FiltrarDatosStockInsumo<StockInsumoDto>(string.Empty, true).Where(s => s.Activo == true && s.CodInsumo.Trim().Length > 5).ToList();
        // The write-off date comes from the server clock. dtpfecha is disabled in the designer, so
        // this value is the one used by the daily existence check and stored on the header and the
        // details.
        dtpfecha.Value = _ConfiguracionManager.FechaServidor();
        // Leaves grdNuevos with only its header row, so a rerun after saving discards the rows
        // that were entered.
        construyendoGrid();
        var respuesta = UtilFunciones.ConvertirListaDataTable(_MotivoSalidaIngresoManager.FiltrarMotivoSalidaIngreso<MotivoSalidaIngresoDto>(string.Empty, true).Where(m => m.Activo == true).ToList());
        // Only active motives whose Tipo is 2 reach the combo. Its CodMotivo value is later stored
        // on the saved header.
        respuesta = UtilFunciones.Filtra(respuesta, "Tipo = 2", "Tipo");
        cmbsalidaingreso.DataSource = respuesta;
        cmbsalidaingreso.ValueMember = "CodMotivo";
        cmbsalidaingreso.DisplayMember = "Descripcion";
        // Clearing the text raises TextChanged, which disables Aceptar until new observations are
        // typed.
        txtreferencia.Clear();
        // The date handlers are detached while both pickers are set, so the two assignments do not
        // each refill the record list. actualizarbox is then called once explicitly.
        dtpfecha2.ValueChanged -= dtpfecha2_ValueChanged;
        dtpfecha3.ValueChanged -= dtpfecha3_ValueChanged;
        DateTime FechaActual = _ConfiguracionManager.FechaServidor();
        dtpfecha2.Value = FechaActual;
        dtpfecha3.Value = FechaActual;
        dtpfecha2.ValueChanged += dtpfecha2_ValueChanged;
        dtpfecha3.ValueChanged += dtpfecha3_ValueChanged;
        actualizarbox();
        // Only widths and alignments are set here. The report rows come from
        // ObtieneSalidasAlmacenReporte.
        redimencionargrid();
        FuncionesWin.HabilitarMenus();
      } else
        BeginInvoke(new Action(() =>
        {
          this.Close();
        }));
    }

    /// <summary>
    /// Blanks the record text and rebinds the list. When the rebound list is empty the text stays
    /// "", and report number 0 is requested.
    /// </summary>
    private void dtpfecha_ValueChanged(object sender, EventArgs e)
    {
      cmbregistro2.Text = "";
      actualizarbox();
      if (cmbregistro2.Text == "")
      {
        this.ObtieneSalidasAlmacenReporte(0);
      }
    }

    /// <summary>
    /// The manager returns a typed list, which is converted to a DataTable for the grid. Locked
    /// keeps the report read-only.
    /// </summary>
    private void ObtieneSalidasAlmacenReporte(int pNumSalida)
    {
      DataTable Listado = UtilFunciones.ConvertirListaDataTable<SalidaAlmancenReporteDto>(_IngresoSalidasAlmacenManager.SalidaAlmancenReporte(pNumSalida, _CodSuc));
      grdReportes.DataSource = Listado;
      grdReportes.Locked = true;
    }

    /// <summary>
    /// The literal type name "System.Data.DataRowView" and the text "0" both map to record 0. Any
    /// other text goes through int.Parse, which throws on non-numeric text.
    /// </summary>
    private void cmbregistro_SelectedIndexChanged(object sender, EventArgs e)
    {
      int _registro;
      if (cmbregistro2.Text == "System.Data.DataRowView" || cmbregistro2.Text == "0")
      {
        _registro = 0;
      }
      else
      {
        _registro = int.Parse(cmbregistro2.Text);
      }
      ObtieneSalidasAlmacenReporte(_registro);
      redimencionargrid();
    }

    /// <summary>
    /// Switching to owner draw lets grdNuevos_OwnerDrawCell highlight the quantity cells.
    /// </summary>
    private void gridProductosElegidos_CellChanging(object Sender, Grid.CellChangingEventArgs e)
    {
      grdNuevos.DrawMode = DrawModeEnum.OwnerDraw;
    }

    /// <summary>
    /// The balance check reads the active cell instead of the event arguments. It assumes the
    /// quantity sits in the last column and the balance directly to its left. Example: balance 10
    /// with 12 entered shows the message and blanks the cell. Entering 8 passes.
    /// </summary>
    private void gridProductosElegidos_CellChange(object Sender, Grid.CellChangeEventArgs e)
    {
      int _fila = int.Parse(grdNuevos.ActiveCell.Row.ToString());
      int _columna = int.Parse(grdNuevos.ActiveCell.Col.ToString());

      if (_columna == grdNuevos.Cols - 1)
      {
        string _CantidadBaja = grdNuevos.Cell(_fila, _columna).Text;
        decimal _SaldoActual = Convert.ToDecimal(grdNuevos.Cell(_fila, _columna - 1).SingleValue);
        
        // An empty cell counts as zero, so clearing a quantity never fails the comparison.
        if (_CantidadBaja == "")
        {
          _CantidadBaja = "0";
        }

        // Convert.ToDecimal throws if the typed text is not a number.
        if (Convert.ToDecimal(_CantidadBaja) > _SaldoActual)
        {
          MessageBox.Show("Esta Cantidad no puede ser Mayor al Saldo Actual");
          // After the cell is blanked, the formatting block below skips it because its text is now
          // empty.
          grdNuevos.Cell(_fila, _columna).Text = "";
        }
        else
        {
          grdNuevos.DrawMode = DrawModeEnum.OwnerDraw;
        }
      }

      if (e.Col == 5 && e.Row > 0 && grdNuevos.Cell(e.Row, e.Col).Text != "" )
      {
        // The quantity is rewritten with four decimals and the current culture's grouping, e.g.
        // 1234.5 becomes "1,234.5000" under comma grouping.
        double _Cantidad = Convert.ToDouble(grdNuevos.Cell(e.Row, e.Col).Text);
        grdNuevos.Cell(e.Row, e.Col).Text = (_Cantidad).ToString("##,##0.0000", CultureInfo.CurrentCulture);
      }
    }

    private void gridProductosElegidos_DoubleClick(Object Sender, EventArgs e)
    {
    }

    private void gridProductosElegidos_ButtonClick(Object Sender, Grid.ButtonClickEventArgs e)
    {
    }

    /// <summary>
    /// LastRow 0 means only the header is selected, so the header row is never deleted. After a
    /// deletion, buscavaciosgrid recomputes whether Aceptar is enabled.
    /// </summary>
    private void btnBorrarFila_Click(object sender, EventArgs e)
    {
      if (int.Parse(grdNuevos.Selection.LastRow.ToString()) != 0)
      {
        this.grdNuevos.Selection.DeleteByRow();
        buscavaciosgrid();
      }
    }

    /// <summary>
    /// Restores whichever menu opened the form. In the main-menu case it also resets
    /// Principal.MenuBarras.
    /// </summary>
    private void SalidaAlmacenes_FormClosing(object sender, FormClosingEventArgs e)
    {
      if (Principal.MenuBarras)
      {
        Principal.menuPrin.Enabled = true;
        MenuPrincipal.MPrincipal.Visible = true;
        Principal.MenuBarras = false;
      }
      else
      {
        SubMenuSalidasAlmacen.SMSalidaAlmacen.Visible = true;
      }
    }

    /// <summary>
    /// Same refresh as dtpfecha3: blank the text, rebind the list between the two dates, and load
    /// report 0 if the list came back empty.
    /// </summary>
    private void dtpfecha2_ValueChanged(object sender, EventArgs e)
    {
      cmbregistro2.Text = "";
      actualizarbox();
      if (cmbregistro2.Text == "")
      {
        this.ObtieneSalidasAlmacenReporte(0);
      }
    }

    /// <summary>
    /// SelectedValue holds NroIngresoSalida. TryParse leaves 0 when the value is null or not
    /// numeric, as it can be while the list is rebinding, and report 0 is then loaded.
    /// </summary>
    private void cmbregistro2_SelectedIndexChanged(object sender, EventArgs e)
    {
      int _registro = 0;
      int.TryParse(Convert.ToString(cmbregistro2.SelectedValue), out _registro);
      this.ObtieneSalidasAlmacenReporte(_registro);
      redimencionargrid();
    }

    private void dtpfecha3_ValueChanged(object sender, EventArgs e)
    {
      cmbregistro2.Text = "";
      actualizarbox();
      if (cmbregistro2.Text == "")
      {
        this.ObtieneSalidasAlmacenReporte(0);
      }
    }

    private void txtreferencia_Leave(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// The cashier check runs again here, because the server date may have changed since Load. The
    /// header and details are sent with number 0 and Ingreso false, marking this as an outgoing
    /// movement.
    /// </summary>
    private void btnAceptar_Click(object sender, EventArgs e)
    {
      DataTable tbl = new DataTable();

      if (VerificaCajeroHabilitado())
      {
        // When this check fails, nothing is built or saved and the grid keeps its rows.
        if (_IngresoSalidasAlmacenManager.VerificaExistenciaDiaria(dtpfecha.Value.Date))
        {
          var Salidas = new IngresoSalidasAlmacenDto
                        {
                          NroIngresoSalida = 0,
                          Fecha = dtpfecha.Value,
                          CodSucursal = _CodSuc,
                          CodProveedor = null,
                          CodMotivo = cmbsalidaingreso.SelectedValue.ToString(),
                          NumFactura = 0,
                          Referencia = txtreferencia.Text,
                          CodUsuario = Principal.idUsuarioPrincipal,
                          Ingreso = false
                        };

          var SalidasDetalle = new List<IngresoSalidasAlmacenDetalleDto>();
          var StockInsumosSaldoActual = new List<StockInsumoSaldoActualDto>();

          // Row 0 is the header. Only rows with a quantity in column 5 produce a detail line and a
          // stock movement.
          for (int i = 1; i <= grdNuevos.Rows - 1; i++)
          {
            if (grdNuevos.Cell(i, 5).Text == "") continue;
            IngresoSalidasAlmacenDetalleDto SalidaDetalle = new IngresoSalidasAlmacenDetalleDto();
            SalidaDetalle.NroIngresoSalida = 0;
            SalidaDetalle.CodInsumo = grdNuevos.Cell(i, 1).Text;
            SalidaDetalle.Fecha = dtpfecha.Value;
            SalidaDetalle.CodSucursal = _CodSuc;
            // The text may already be formatted by CellChange, for example "1,234.5000". It is
            // parsed with the same current culture that formatted it.
            SalidaDetalle.Cantidad = Convert.ToDecimal(grdNuevos.Cell(i, 5).Text);
            SalidaDetalle.Ingreso = false;
            // The stored balance is the shown balance minus the write-off, e.g. 12.5 - 2.25 =
            // 10.25. Rows whose column 5 is empty are skipped above.
            SalidaDetalle.SaldoActual = (decimal)grdNuevos.Cell(i, 4).SingleValue - Convert.ToDecimal(grdNuevos.Cell(i, 5).Text);
            SalidasDetalle.Add(SalidaDetalle);

            // The stock movement carries the quantity negated, so a write-off of 2.25 is sent as
            // -2.25, with StockMaximo and StockMinimo at 0.
            StockInsumoSaldoActualDto stockInsumoSaldoActualDto = new StockInsumoSaldoActualDto
                                                                  {
                                                                    CodInsumo = grdNuevos.Cell(i, 1).Text,
                                                                    CodSucursal = _CodSuc,
                                                                    Cantidad = Convert.ToDecimal(grdNuevos.Cell(i, 5).Text) * -1,
                                                                    StockMaximo = 0,
                                                                    StockMinimo = 0
                                                                  };
            StockInsumosSaldoActual.Add(stockInsumoSaldoActualDto);
          }

          DialogResult resultado = DialogResult.None;
          // The question is asked only after the lists are built. Answering No returns before
          // saving and before the reload, so the entered rows stay on screen.
          resultado = MessageBox.Show("Esta seguro de realizar la Operación?.", "Mensaje al Usuario", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
          if (resultado == DialogResult.No)
          {
            return;
          }

          // Header, details and stock movements go to the manager in one call. The literal "OK"
          // means success; any other string is shown to the user as the reason.
          string grabacion = _IngresoSalidasAlmacenManager.InsertUpdateIngresoSalidasAlmacen(Salidas, SalidasDetalle, StockInsumosSaldoActual);
          if (grabacion == "OK")
          {
            Principal.Mensaje = new CuadroMensaje(true);
            Principal.Mensaje.ShowDialog();
            // Printing reads grdNuevos, so it has to run before the reload below clears the grid.
            imprimir();
          }
          else
          {
            MessageBox.Show("Hubo problemas en la grabacion \n Motivo: " + grabacion + " \n Por favor informe del error al departamento de sistemas.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Error);
          }
          object sender1 = new object();
          EventArgs e1 = new EventArgs();
          // Load runs again after both success and failure. It resets the grid, the observations
          // and the combos.
          SalidaAlmacenes_Load(sender1, e1);
        }
        else
        {
          MessageBox.Show("Existen plantillas sin verificación en el proceso de Conteo, por favor realice el proceso respectivo para poder habilitar cajeros.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
      }
      else
        BeginInvoke(new Action(() =>
        {
          this.Close();
        }));
    }

    /// <summary>
    /// Aceptar depends only on the observations text here. buscavaciosgrid additionally checks the
    /// rows after a deletion.
    /// </summary>
    private void txtreferencia_TextChanged(object sender, EventArgs e)
    {
      if (txtreferencia.Text != "")
      {
        btnAceptar.Enabled = true;
      }
      else
      {
        btnAceptar.Enabled = false;
      }
    }

    /// <summary>
    /// A non-empty quantity cell gets a gold rectangle 91 pixels wide, with a light yellow fill one
    /// pixel inside it. Inflate(0, 0) leaves the bounds unchanged.
    /// </summary>
    private void grdNuevos_OwnerDrawCell(object Sender, Grid.OwnerDrawCellEventArgs e)
    {
      if (e.Col == 5 && e.Row > 0 && grdNuevos.Cell(e.Row, e.Col).Text != "")
      {
        Rectangle r = e.Bounds;
        r.Inflate(0, 0);
        r.Width = 91;
        e.Graphics.FillRectangle(Brushes.Gold, r);
        r.Inflate(-1, -1);
        e.Graphics.FillRectangle(Brushes.LightGoldenrodYellow, r);
      }
    }

    private void txtBuscaInsumos_TextChanged(object sender, EventArgs e)
    {
      ObtieneInsumosParaReceta(txtBuscaInsumos.Text);
    }

    /// <summary>
    /// The search is an ordinal, case-sensitive Contains on the uppercased text, so an empty search
    /// lists every cached item. Rows with an odd index get the same pale yellow used as the grids'
    /// alternate colour.
    /// </summary>
    private void ObtieneInsumosParaReceta(string pArticulo)
    {
      lstBuscaInsumos.Items.Clear();
      List<StockInsumoDto> Busqueda = _StockInsumos.Where(s => s.Articulo.Contains(pArticulo.ToUpper())).ToList();
      if (Busqueda != null)
      {
        foreach (StockInsumoDto insumo in Busqueda)
        {
          System.Windows.Forms.ListViewItem Insumo = lstBuscaInsumos.Items.Add(insumo.CodInsumo);
          Insumo.SubItems.Add(insumo.CodSap);
          Insumo.SubItems.Add(insumo.Articulo);
          Insumo.SubItems.Add(insumo.Unidad);
        }

        for (int i = 0; i < lstBuscaInsumos.Items.Count; i++)
        {
          if (lstBuscaInsumos.Items[i].Index%2 != 0)
          {
            lstBuscaInsumos.Items[i].BackColor = Color.FromArgb(255, 255, 180);
          }
        }
      }
    }

    /// <summary>
    /// An item already in column 1 is ignored. Otherwise one row is appended holding the code, the
    /// name from subitem 2, the unit from subitem 3 and the balance read from the server at the
    /// moment of the double-click.
    /// </summary>
    private void lstBuscaInsumos_DoubleClick(object sender, EventArgs e)
    {
      if (!VerificarInsumoElegido())
      {
        var InsumoArbol = _StockInsumoManager.ObtieneStockInsumosSaldoActual<StockInsumoSaldoActualDto>(lstBuscaInsumos.SelectedItems[0].Text, _CodSuc).FirstOrDefault();
        grdNuevos.Rows = grdNuevos.Rows + 1;
        grdNuevos.Cell(grdNuevos.Rows - 1, 1).Text = lstBuscaInsumos.SelectedItems[0].Text;
        grdNuevos.Cell(grdNuevos.Rows - 1, 2).Text = lstBuscaInsumos.SelectedItems[0].SubItems[2].Text;
        grdNuevos.Cell(grdNuevos.Rows - 1, 3).Text = lstBuscaInsumos.SelectedItems[0].SubItems[3].Text;
        grdNuevos.Cell(grdNuevos.Rows - 1, 4).Text = InsumoArbol.Cantidad.ToString();
      }
    }

    private void btnExportarExcel_Click(object sender, EventArgs e)
    {
      grdReportes.ExportToExcel(string.Empty, true, false);
    }

    #region Metodos

    /// <summary>
    /// Returns true only when the latest FechaHora and the latest FechaConteo in the returned rows
    /// both fall on today's server date. No rows shows the cashier warning. A count from an earlier
    /// day shows the count warning. A count from today with no cashier row from today returns false
    /// with no message.
    /// </summary>
    private bool VerificaCajeroHabilitado()
    {
      var c1 = false;
      var c2 = false;
      DataTable Cajeros;
      DateTime _FechaActual = _ConfiguracionManager.FechaServidor().Date;

      Cajeros = _HabilitacionCajeroManager.ObtenerCajerosPedidosSalidasIngresos(_CodSuc, _FechaActual, 1);
      

      if (Cajeros != null && Cajeros.Rows.Count > 0)
      {
        c1 = Cajeros.AsEnumerable().Max(row => row.Field<DateTime>("FechaHora")).Date == _FechaActual;
        c2 = Cajeros.AsEnumerable().Max(row => row.Field<DateTime>("FechaConteo")).Date == _FechaActual;

        if (!c2)
        {
          MessageBox.Show("Debe confirmar el conteo plantilla del día de hoy para registrar una salida.", "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
      }
      else
      {
        MessageBox.Show("Debe tener un cajero habilitado el día de hoy para registrar una salida.", "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }

      if (c1 && c2)
        return true;
      else
        return false;
    }

    private void actualizabox()
    {
    }

    /// <summary>
    /// The DataSource is assigned before DisplayMember and ValueMember. Each entry displays its
    /// Fecha and carries its NroIngresoSalida as the value.
    /// </summary>
    private void actualizarbox()
    {
      List<FiltroFechasSalidasAlmacenDto> ListadoFechas;
      ListadoFechas = _IngresoSalidasAlmacenManager.FiltroFechasSalidasAlmacen(dtpfecha2.Value, dtpfecha3.Value, _CodSuc);
      cmbregistro2.DataSource = ListadoFechas;
      cmbregistro2.DisplayMember = "Fecha";
      cmbregistro2.ValueMember = "NroIngresoSalida";
    }

    /// <summary>
    /// Sets fixed widths and locks columns 3 and 4, so only code, name and quantity can be edited.
    /// The CellChange and CellChanging handlers are detached while the header texts are written.
    /// </summary>
    private void construyendoGrid()
    {
      numerodefilas = 0;
      grdNuevos.ExtendLastCol = true;
      grdNuevos.Column(1).Width = 80;
      grdNuevos.Column(2).Width = 310;
      grdNuevos.Column(3).Width = 70;
      grdNuevos.Column(4).Width = 80;
      grdNuevos.Column(5).Width = 100;
      grdNuevos.Column(3).Locked = true;
      grdNuevos.Column(4).Locked = true;
      grdNuevos.CellChange -= gridProductosElegidos_CellChange;
      grdNuevos.CellChanging -= gridProductosElegidos_CellChanging;
      grdNuevos.Cell(0, 1).Text = "Codigo";
      grdNuevos.Cell(0, 2).Text = "Nombre del Artículo";
      grdNuevos.Cell(0, 3).Text = "Unidad";
      grdNuevos.Cell(0, 4).Text = "Saldo Actual";
      grdNuevos.Cell(0, 5).Text = "Cantidad de Baja";
      grdNuevos.CellChange += gridProductosElegidos_CellChange;
      grdNuevos.CellChanging += gridProductosElegidos_CellChanging;
      grdNuevos.Column(4).Alignment = AlignmentEnum.RightCenter;
      grdNuevos.Column(5).Alignment = AlignmentEnum.RightCenter;
      grdNuevos.Cell(0, 4).Alignment = AlignmentEnum.CenterCenter;
      grdNuevos.Cell(0, 5).Alignment = AlignmentEnum.CenterCenter;
      grdNuevos.Column(5).Alignment = AlignmentEnum.RightCenter;
      grdNuevos.Refresh();
      // Keeps exactly one row, the header, whatever the count was: with 7 rows, 7 - (7 - 1) = 1.
      grdNuevos.Rows = grdNuevos.Rows - (grdNuevos.Rows - 1);
    }

    private void redimencionargrid()
    {
      grdReportes.Column(1).Width = 80;
      grdReportes.Column(2).Width = 240;
      grdReportes.Column(3).Width = 70;
      grdReportes.Column(4).Width = 80;
      grdReportes.Column(5).Width = 100;
      grdReportes.Column(4).Alignment = AlignmentEnum.RightCenter;
      grdReportes.Column(5).Alignment = AlignmentEnum.RightCenter;
      grdReportes.Cell(0, 4).Alignment = AlignmentEnum.CenterCenter;
      grdReportes.Cell(0, 5).Alignment = AlignmentEnum.CenterCenter;
    }

    /// <summary>
    /// Prints the rows still in grdNuevos. An empty printer name means no "REPORTES" printer was
    /// found; Yes then builds the ticket with the first argument true, and No skips printing even
    /// though the record is already saved. The date printed is the current server time, not
    /// dtpfecha.
    /// </summary>
    private void imprimir()
    {
      UtilFunciones.CreaTicket Formatoticket;
      string _SucursalDocumento = _SucursalesManager.FiltrarDatosSucursal<SucursalDto>(_CodSuc, false).FirstOrDefault().NombreSucursal;
      string _UsuarioDocumento = _PersonalManager.ObtenerPersonalCodigo(Principal.idUsuarioPrincipal).NombreCompleto;
      string Impresora = UtilFunciones.ImprimirEnImpresoraX("REPORTES");

      if (Impresora == "")
      {
        DialogResult resultado;
        resultado = MessageBox.Show("No existe la impresora de Reportes, desea imprimir en la impResora predeterminada?", "Mensaje al usuario", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        if (resultado == DialogResult.No) 
        { 
          return;
        }
        else
        {
          Formatoticket = new UtilFunciones.CreaTicket(true, Impresora);
        }
      }
      else
      {
        Formatoticket = new UtilFunciones.CreaTicket(false, Impresora);
      }

      Formatoticket.TextoCentro(Principal.WC_TITULO1);
      Formatoticket.TextoCentro("Sucursal: " + _SucursalDocumento);
      Formatoticket.TextoIzquierda("Salida por: " + cmbsalidaingreso.Text);
      Formatoticket.TextoIzquierda("Fecha: " + _ConfiguracionManager.FechaServidor().ToLongDateString());
      Formatoticket.TextoIzquierda("Usuario: " + _UsuarioDocumento);
      Formatoticket.TextoCentro("DETALLE");
      Formatoticket.LineasGuion();
      Formatoticket.TextoIzquierda("Articulo              Unid. Med.   Cant.");
      Formatoticket.LineasGuion();
      for (int i = 1; i <= grdNuevos.Rows - 1; i++)
      {
        if (grdNuevos.Cell(i, 5).Text == "") continue;
        // Names are padded or cut to 21 characters and units to 6, so the columns line up under
        // the heading.
        var descripcion = grdNuevos.Cell(i, 2).Text.PadRight(21, ' ').Substring(0, 21);
        var unid = grdNuevos.Cell(i, 3).Text.PadRight(6).Substring(0, 6);
        // Example: 1234.5 becomes "1,234.50", padded left to "  1,234.50". Longer values are cut
        // to their first 10 characters.
        var cantid = Convert.ToDecimal(grdNuevos.Cell(i, 5).Text).ToString("##,##0.00").PadLeft(10).Substring(0, 10);
        Formatoticket.TextoExtremos(descripcion, unid + " " + cantid);
      }
      Formatoticket.LineasGuion();
      Formatoticket.TextoIzquierda("Observaciones:");
      Formatoticket.ImpresionInicio(txtreferencia.Text.Trim());
      Formatoticket.LineasGuion();
      Formatoticket.AgregaSaltoLinea();
      Formatoticket.AgregaSaltoLinea();
      Formatoticket.AgregaSaltoLinea();
      Formatoticket.AgregaSaltoLinea();
      Formatoticket.TextoCentro("______________________________");
      Formatoticket.TextoCentro("Firma y Nombre");
      Formatoticket.TextoCentro("Jefe de Truno");
      // The ticket is cut only after all of its text has been sent.
      Formatoticket.ImprimirTodo();
      Formatoticket.CortaTicket();
    }

    /// <summary>
    /// Checks rows 1 through Rows - 2 for an empty code; the last row is not checked. With Rows =
    /// 4, only rows 1 and 2 are examined. Aceptar stays enabled only if every checked row has a
    /// code and the observations are filled in.
    /// </summary>
    private void buscavaciosgrid()
    {
      bool _bandera = true;
      for (int i = 1; i <= grdNuevos.Rows - 2; i++)
      {
        if (grdNuevos.Cell(i, 1).Text == "")
        {
          _bandera = false;
        }
      }

      if (_bandera && txtreferencia.Text != "")
      {
        btnAceptar.Enabled = true;
      }
      else
      {
        btnAceptar.Enabled = false;
      }
    }

    /// <summary>
    /// Compares the trimmed code in column 1 of each data row with the text of the selected list
    /// item, which keeps an item from being added twice.
    /// </summary>
    private bool VerificarInsumoElegido()
    {
      for (int i = 1; i < grdNuevos.Rows; i++)
      {
        if (grdNuevos.Cell(i, 1).Text.Trim() == lstBuscaInsumos.SelectedItems[0].Text)
        {
          return true;
        }
      }
      return false;
    }
    #endregion

    /// <summary>
    /// Closing raises SalidaAlmacenes_FormClosing, which restores the menu that opened the form.
    /// </summary>
    private void botnClose_Click(object sender, EventArgs e)
    {
      this.Close();
    }



  }
}
