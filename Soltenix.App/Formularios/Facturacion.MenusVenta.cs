/*
 * Drives the sale screen's touch menus and some of its button and dialog handling. Arma* methods
 * read `_MenusVentaListas` and fill 1-based parallel arrays of names, images and child codes plus
 * a counter. Images come from the \Imagenes share of whichever configured server answers a ping.
 * Construccion* methods then copy one trackbar page of those arrays onto a fixed set of buttons.
 * Clicks chain from a main-menu button (sub-menu for its Tag) to a sub-menu button (combo panel or
 * adding the product to `gridProductosElegidos`) to a combo button (adding the product). Other
 * handlers toggle the button bar's labels, confirm the extras dialog and reset the screen after a
 * sale.
 */
using Soltenix.App.Formularios;
using Soltenix.Comun;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Modelos;
using DataAccessLayer;
using FlexCell;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.Devices;
using System;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Media;
using System.Net.NetworkInformation;
using System.Windows.Forms;

namespace Soltenix.App.Formularios
{
    public partial class Facturacion : Form
    {
        #region - Inicio Modulo Facturacion -
        /// <summary>
        /// Flips the action bar between the standard labels and the "more options" labels,
        /// recomputing which buttons are enabled. `_MasOpciones` true means the standard set is on
        /// screen, so this call switches to the extra set and clears the flag; the next call goes
        /// back. Calls therefore always alternate between the two layouts.
        /// </summary>
        private void CambiarEstadoDeBotones()
        {
            // Runs first so the per-mode rules below start from the state set by `HabilitaBotones`
            // and then override it.
            HabilitaBotones();
            Enabled = true;
            if (_MasOpciones)
            {
                // In delivery mode both billing buttons stay disabled whatever the grid holds.
                if (varDelivery)
                {
                    BtnFacturacion.Enabled = false;
                    BtnFacturacionQR.Enabled = false;
                }
                else
                {
                    // Row 0 is the grid's fixed row and `Rows = 1` is how this code empties the
                    // grid, so `Rows > 1` means at least one item is on the sale.
                    if (gridProductosElegidos.Rows > 1)
                    {
                        BtnFacturacion.Enabled = true;
                        BtnFacturacionQR.Enabled = true;
                    }
                    else
                    {
                        BtnFacturacion.Enabled = false;
                        BtnFacturacionQR.Enabled = true;
                    }

                    // In value-voucher mode the editing buttons are locked while the extra labels
                    // are shown.
                    if (EsVale && EsValeValor)
                    {
                        BtnCambiarCantidad.Enabled = false;
                        BtnAnularItem.Enabled = false;
                        BtnLimpiarTodo.Enabled = false;
                        BtnFacturacionQR.Enabled = false;
                    }

                }

                BtnReimprimir.Text = "ARQUEO RAPIDO";
                BtnCambiarCantidad.Text = "ANTICIPOS DE CAJA";
                BtnAnularItem.Text = "IMPRIMIR DATOS FACTURA";
                BtnLimpiarTodo.Text = "PROMOCION QR";
                BtnFacturacionQR.Text = "VALES QR";
                BtnMasOpciones.Text = "RETORNAR";
                BtnPostPago.Text = "CANCELAR RESERVA";
                BtnPostPago.Visible = false;
                BtnAnularFactura.Text = "VALES EXTERNOS";
                _MasOpciones = false;

                _Estado = BtnReimprimir.Enabled;
                BtnReimprimir.Enabled = true;
            }
            else
            {
                // desactivamos el proceso de Vales (cancelamos)
                if (EsVale && !EsValeValor)
                {
                    // Leaving the extra layout while a product voucher is in progress cancels it.
                    // Setting `Rows` to 1 also removes every item already added.
                    EsVale = false;
                    gridProductosElegidos.Rows = 1;
                    MessageBox.Show("EL VALE POR PRODUCTO FUE CANCELADO", "ATENCION", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                // desactivamos el proceso de vales valor
                if (EsVale && EsValeValor)
                {
                    BtnCambiarCantidad.Enabled = true;
                    BtnAnularItem.Enabled = true;
                    BtnLimpiarTodo.Enabled = true;
                    BtnFacturacionQR.Enabled = false;
                }

                if (gridProductosElegidos.Rows > 1)
                {
                    BtnFacturacion.Enabled = true;
                }
                else
                {
                    BtnFacturacion.Enabled = false;
                }

                BtnFacturacion.Text = "FACTURA  CION";
                BtnReimprimir.Text = "REIMPRIMIR";
                BtnCambiarCantidad.Text = "CAMBIAR CANTIDAD";
                BtnAnularFactura.Text = "ANULAR FACTURA";
                BtnAnularItem.Text = "ANULAR ITEM";
                BtnLimpiarTodo.Text = "LIMPIAR TODO";
                BtnPostPago.Text = "POST PAGO";
                BtnPostPago.Visible = true;
                BtnMasOpciones.Text = "MAS OPCIONES";
                BtnFacturacionQR.Text = "FACTURA DELIVERY";
                BtnFacturacionQR.Visible = true;

                // Restoring the flag means the next call switches to the extra layout again.
                _MasOpciones = true;
                BtnReimprimir.Enabled = _Estado;
            }
        }

        /// <summary>
        /// Loads the main menu's entries for `padre` into `_ArrayNombresMenu`, `_ArrayimagenesMenu`
        /// and `_ArrayhijosMenu` and counts them in `_ContadorMenu`, then paints the current page.
        /// Each call discards the previous arrays.
        /// </summary>
        private void ArmaMenuPrincipal(string padre)
        {
            // The list is prefiltered by `CodMenusPadre`, and the loop below reads the resulting
            // table's columns by position.
            var dtTemp = UtilFunciones.ConvertirListaDataTable(_MenusVentaListas.Where(m => m.CodMenusPadre == padre).ToList());

            string Servidor1 = ConfigurationManager.AppSettings["Servidor1"];
            string Servidor2 = ConfigurationManager.AppSettings["Servidor2"];

            Microsoft.VisualBasic.Devices.Computer Mycomputer = new Microsoft.VisualBasic.Devices.Computer();

            int resultado = 0;

            // 1 means Servidor1 answered, 2 means Servidor2 answered, 0 means neither did. With 0
            // no image path is built and every entry is text-only.
            resultado = HacerPing(Servidor1, Servidor2);

            this._ContadorMenu = 0;

            // The arrays hold 100 slots, but index 0 is never written. So at most 99 entries fit,
            // and a 100th matching row throws IndexOutOfRangeException.
            _ArrayimagenesMenu = new Bitmap[100];

            _ArrayNombresMenu = new string[100];
            _ArrayhijosMenu = new string[100];

            // `Fila` counts from 1, so every row access subtracts 1.
            for (int Fila = 1; Fila <= dtTemp.Rows.Count; Fila++)
            {

                // An entry is kept only when column 0 equals `padre` and column 4 parses as
                // boolean true. `Convert.ToBoolean` throws FormatException on any text other than
                // true/false.
                if (dtTemp.Rows[Fila - 1][0].ToString() == padre && System.Convert.ToBoolean(dtTemp.Rows[Fila - 1][4].ToString()))
                {
                    // Column 10 holds the image file name, column 2 the caption and column 1 the
                    // child code that becomes the button's Tag.
                    if (!string.IsNullOrEmpty(dtTemp.Rows[Fila - 1][10].ToString().Trim()))
                    {
                        //'encontro imagen
                        _ArrayNombresMenu[_ContadorMenu + 1] = dtTemp.Rows[Fila - 1][2].ToString();

                        string strPath;

                        if (resultado == 1)
                        {
                            strPath = @"\\" + Servidor1 + @"\Imagenes\" + dtTemp.Rows[Fila - 1][10].ToString();
                        }
                        else if (resultado == 2)
                        {
                            strPath = @"\\" + Servidor2 + @"\Imagenes\" + dtTemp.Rows[Fila - 1][10].ToString();
                        }
                        else
                        {
                            strPath = "";
                        }

                        // When no server answered or the file is absent, the slot's image stays
                        // null, but the name and Tag are still stored.
                        if (strPath != "" && File.Exists(strPath))
                        {
                            // The image is scaled to a shorter height for long captions. A
                            // 12-character name gets 75x43, an 11-character one 75x53.
                            if (_ArrayNombresMenu[_ContadorMenu + 1].Length >= 12)
                            {
                                _ArrayimagenesMenu[_ContadorMenu + 1] = new Bitmap(Image.FromFile(strPath), 75, 43);
                            }
                            else
                            {
                                _ArrayimagenesMenu[_ContadorMenu + 1] = new Bitmap(Image.FromFile(strPath), 75, 53);
                            }
                        }
                        _ArrayhijosMenu[_ContadorMenu + 1] = dtTemp.Rows[Fila - 1][1].ToString();

                    }
                    else
                    {
                        //' no encontro imagen

                        _ArrayNombresMenu[_ContadorMenu + 1] = dtTemp.Rows[Fila - 1][2].ToString();
                        _ArrayhijosMenu[_ContadorMenu + 1] = dtTemp.Rows[Fila - 1][1].ToString();
                    }
                    // Incremented after the slot is filled, so the k-th kept entry lives at index
                    // k.
                    _ContadorMenu = (this._ContadorMenu + 1);
                }
            }
            ConstruccionMenuPrincipal();
        }

        /// <summary>
        /// Copies one page of the main-menu arrays onto `_ArrayBtnMenus`. The page number is
        /// `trackBarMenu.Value` and the page size is `_TotalBotonesMenuPrincipal`.
        /// </summary>
        private void ConstruccionMenuPrincipal()
        {
            int Reg = 0;
            // Buttons are filled from the last one down while `Reg` counts up, so the
            // highest-numbered button gets the page's first entry.
            for (int Fila = _TotalBotonesMenuPrincipal - 1; Fila >= 0; Fila--)
            {

                // Index = N*page - (N-1) + Reg. With N=10 and page 2 this gives 11..20: button 9
                // gets entry 11 and button 0 gets entry 20. Page 1 maps to 1..10, matching the
                // 1-based storage. N*page must stay within the 100-slot arrays.
                if (_ArrayimagenesMenu[(_TotalBotonesMenuPrincipal * trackBarMenu.Value) - (_TotalBotonesMenuPrincipal - 1) + Reg] != null)
                {
                    _ArrayBtnMenus[Fila].Text = _ArrayNombresMenu[(_TotalBotonesMenuPrincipal * trackBarMenu.Value) - (_TotalBotonesMenuPrincipal - 1) + Reg];

                    _ArrayBtnMenus[Fila].TextAlign = ContentAlignment.BottomCenter;
                    _ArrayBtnMenus[Fila].Image = _ArrayimagenesMenu[(_TotalBotonesMenuPrincipal * trackBarMenu.Value) - (_TotalBotonesMenuPrincipal - 1) + Reg];
                    _ArrayBtnMenus[Fila].ImageAlign = ContentAlignment.TopCenter;
                    _ArrayBtnMenus[Fila].Tag = _ArrayhijosMenu[(_TotalBotonesMenuPrincipal * trackBarMenu.Value) - (_TotalBotonesMenuPrincipal - 1) + Reg];

                }
                else
                {
                    // Slots past the counter are null, so spare buttons get a null caption and
                    // Tag.
                    _ArrayBtnMenus[Fila].Text = _ArrayNombresMenu[(_TotalBotonesMenuPrincipal * trackBarMenu.Value) - (_TotalBotonesMenuPrincipal - 1) + Reg];
                    _ArrayBtnMenus[Fila].TextAlign = ContentAlignment.MiddleCenter;
                    _ArrayBtnMenus[Fila].Image = null;
                    _ArrayBtnMenus[Fila].ImageAlign = ContentAlignment.TopCenter;
                    _ArrayBtnMenus[Fila].Tag = _ArrayhijosMenu[(_TotalBotonesMenuPrincipal * trackBarMenu.Value) - (_TotalBotonesMenuPrincipal - 1) + Reg];
                }
                Reg = Reg + 1;
            }
        }

        /// <summary>
        /// Same loading as `ArmaMenuPrincipal`, but into the sub-menu arrays and
        /// `_ContadorSubMenu`. It does not paint; callers size `trackBarSubMenu` from the counter
        /// and then call `ConstruccionMenuSecundario`.
        /// </summary>
        private void ArmaMenuSecundario(string padre)
        {
            var dtTemp = UtilFunciones.ConvertirListaDataTable(_MenusVentaListas.Where(m => m.CodMenusPadre == padre).ToList());

            string Servidor1 = ConfigurationManager.AppSettings["Servidor1"];
            string Servidor2 = ConfigurationManager.AppSettings["Servidor2"];

            Microsoft.VisualBasic.Devices.Computer Mycomputer = new Microsoft.VisualBasic.Devices.Computer();

            int resultado = 0;
            resultado = HacerPing(Servidor1, Servidor2);

            this._ContadorSubMenu = 0;

            _ArrayImagenesSubMenu = new Bitmap[100];

            _ArrayNombresSubMenu = new string[100];
            _ArrayHijosSubMenu = new string[100];

            for (int Fila = 1; Fila <= dtTemp.Rows.Count; Fila++)
            {
                if (dtTemp.Rows[Fila - 1][0].ToString() == padre && System.Convert.ToBoolean(dtTemp.Rows[Fila - 1][4].ToString()))
                {
                    if (!string.IsNullOrEmpty(dtTemp.Rows[Fila - 1][10].ToString().Trim()))
                    {
                        //'encontro imagen
                        _ArrayNombresSubMenu[_ContadorSubMenu + 1] = dtTemp.Rows[Fila - 1][2].ToString();
                        string strPath;

                        if (resultado == 1)
                        {
                            strPath = @"\\" + Servidor1 + @"\Imagenes\" + dtTemp.Rows[Fila - 1][10].ToString();
                        }
                        else if (resultado == 2)
                        {
                            strPath = @"\\" + Servidor2 + @"\Imagenes\" + dtTemp.Rows[Fila - 1][10].ToString();
                        }
                        else
                        {
                            strPath = "";
                        }

                        // An empty path, meaning neither server answered, skips the file check, so
                        // no image is loaded.
                        if (strPath.Trim() != string.Empty && File.Exists(strPath))
                        {
                            if (_ArrayNombresSubMenu[_ContadorSubMenu + 1].Length >= 12)
                            {
                                _ArrayImagenesSubMenu[_ContadorSubMenu + 1] = new Bitmap(Image.FromFile(strPath), 75, 43);
                            }
                            else
                            {
                                _ArrayImagenesSubMenu[_ContadorSubMenu + 1] = new Bitmap(Image.FromFile(strPath), 75, 53);
                            }
                        }
                        _ArrayHijosSubMenu[_ContadorSubMenu + 1] = dtTemp.Rows[Fila - 1][1].ToString();

                    }
                    else
                    {
                        //' no encontro imagen
                        _ArrayNombresSubMenu[_ContadorSubMenu + 1] = dtTemp.Rows[Fila - 1][2].ToString();
                        _ArrayHijosSubMenu[_ContadorSubMenu + 1] = dtTemp.Rows[Fila - 1][1].ToString();
                    }
                    // Entry k is stored at index k, as in the main menu.
                    this._ContadorSubMenu = (this._ContadorSubMenu + 1);
                }
            }
        }

        /// <summary>
        /// Pings Servidor1, then Servidor2, with a 2000 ms timeout each. It returns 1 or 2 for the
        /// first one that answers and 0 when neither does. The second server is pinged only after
        /// the first answers with a non-success status.
        /// </summary>
        private static int HacerPing(string Servidor1, string Servidor2)
        {
            // Create a new Ping object.
            Ping pingSender = new Ping();
            int Resultado = 0;
            // Any exception leaves the result at 0. An exception from the first Send skips
            // Servidor2 entirely. Send throws, for example, on a null or empty host name from a
            // missing app setting.
            try
            {
                if (pingSender.Send(Servidor1, 2000).Status == IPStatus.Success)
                {
                    Resultado = 1;
                }
                else if (pingSender.Send(Servidor2, 2000).Status == IPStatus.Success)
                {
                    Resultado = 2;
                }
            }
            catch (Exception ex)
            {
                string iex = ex.InnerException?.Message;
            }
            finally
            {
                // 'Disposes this instance of the Ping class
                pingSender.Dispose();
            }
            return Resultado;
        }

        /// <summary>
        /// Pages the sub-menu arrays onto `_ArrayBtnSubMenus` using the same formula as
        /// `ConstruccionMenuPrincipal`. The page number is `_TrackBarNroMenus`, not the trackbar
        /// value, because that trackbar counts down.
        /// </summary>
        private void ConstruccionMenuSecundario()
        {
            int reg = 0;
            int Fila;

            for (Fila = (_TotalBotonesSubMenu - 1); Fila >= 0; Fila--)
            {
                // With `_TotalBotonesSubMenu` = 8 and `_TrackBarNroMenus` = 2, indices run 9..16:
                // button 7 shows entry 9 and button 0 shows entry 16.
                if (_ArrayImagenesSubMenu[(_TotalBotonesSubMenu * _TrackBarNroMenus) - (_TotalBotonesSubMenu - 1) + reg] != null)
                {
                    _ArrayBtnSubMenus[Fila].Text = _ArrayNombresSubMenu[(_TotalBotonesSubMenu * _TrackBarNroMenus) - (_TotalBotonesSubMenu - 1) + reg];

                    _ArrayBtnSubMenus[Fila].TextAlign = ContentAlignment.BottomCenter;

                    _ArrayBtnSubMenus[Fila].Image = _ArrayImagenesSubMenu[(_TotalBotonesSubMenu * _TrackBarNroMenus) - (_TotalBotonesSubMenu - 1) + reg];
                    _ArrayBtnSubMenus[Fila].ImageAlign = ContentAlignment.TopCenter;
                    _ArrayBtnSubMenus[Fila].Tag = _ArrayHijosSubMenu[(_TotalBotonesSubMenu * _TrackBarNroMenus) - (_TotalBotonesSubMenu - 1) + reg];

                }
                else
                {
                    _ArrayBtnSubMenus[Fila].Text = _ArrayNombresSubMenu[(_TotalBotonesSubMenu * _TrackBarNroMenus) - (_TotalBotonesSubMenu - 1) + reg];
                    _ArrayBtnSubMenus[Fila].TextAlign = ContentAlignment.MiddleCenter;
                    _ArrayBtnSubMenus[Fila].Image = null;
                    _ArrayBtnSubMenus[Fila].ImageAlign = ContentAlignment.TopCenter;
                    _ArrayBtnSubMenus[Fila].Tag = _ArrayHijosSubMenu[(_TotalBotonesSubMenu * _TrackBarNroMenus) - (_TotalBotonesSubMenu - 1) + reg];
                }
                reg = (reg + 1);
            }
        }

        /// <summary>
        /// Loads combo contents into the `SubMenuCombo` arrays and `_ContadorSubMenuCombo`. It
        /// reads the whole menu list and relies only on the column-0 test in the loop to pick
        /// entries whose parent is `padre`.
        /// </summary>
        private void ArmaSubMenuKombos(string padre)
        {
            var dtTemp = UtilFunciones.ConvertirListaDataTable(_MenusVentaListas.ToList());

            string Servidor1 = ConfigurationManager.AppSettings["Servidor1"];
            string Servidor2 = ConfigurationManager.AppSettings["Servidor2"];

            Microsoft.VisualBasic.Devices.Computer Mycomputer = new Microsoft.VisualBasic.Devices.Computer();

            int resultado = HacerPing(Servidor1, Servidor2);

            this._ContadorSubMenuCombo = 0;

            _ArrayImagenesSubMenuCombo = new Bitmap[100];

            _ArrayNombresSubMenuCombo = new string[100];
            _ArrayHijosSubMenuCombo = new string[100];

            for (int Fila = 1; Fila <= dtTemp.Rows.Count; Fila++)
            {
                if (dtTemp.Rows[Fila - 1][0].ToString() == padre && System.Convert.ToBoolean(dtTemp.Rows[Fila - 1][4].ToString()))
                {
                    if (!string.IsNullOrEmpty(dtTemp.Rows[Fila - 1][10].ToString().Trim()))
                    {
                        _ArrayNombresSubMenuCombo[_ContadorSubMenuCombo + 1] = dtTemp.Rows[Fila - 1][2].ToString();

                        string strPath;

                        // As in ArmaMenuSecundario: the picture comes from the server that answered
                        // the ping, and only when the file is there.
                        strPath = @"\\" + (resultado == 1 ? Servidor1 : Servidor2) + @"\Imagenes\" + dtTemp.Rows[Fila - 1][10].ToString();

                        // When no server answered, the path built above points at Servidor2, but
                        // the `resultado` test short-circuits before `File.Exists`, so no image is
                        // read.
                        if (resultado != 0 && File.Exists(strPath))
                        {
                            if (_ArrayNombresSubMenuCombo[_ContadorSubMenuCombo + 1].Length >= 12)
                            {
                                _ArrayImagenesSubMenuCombo[_ContadorSubMenuCombo + 1] = new Bitmap(Image.FromFile(strPath), 75, 43);
                            }
                            else
                            {
                                _ArrayImagenesSubMenuCombo[_ContadorSubMenuCombo + 1] = new Bitmap(Image.FromFile(strPath), 75, 53);
                            }
                        }
                        _ArrayHijosSubMenuCombo[_ContadorSubMenuCombo + 1] = dtTemp.Rows[Fila - 1][1].ToString();
                    }
                    else
                    {
                        _ArrayNombresSubMenuCombo[_ContadorSubMenuCombo + 1] = dtTemp.Rows[Fila - 1][2].ToString();
                        _ArrayHijosSubMenuCombo[_ContadorSubMenuCombo + 1] = dtTemp.Rows[Fila - 1][1].ToString();
                    }
                    this._ContadorSubMenuCombo = (this._ContadorSubMenuCombo + 1);
                }
            }
            // With no active entries the user is told the family has no products.
            // `BtnSubMenu_Click` still goes on to paint the combo panel, which then shows null
            // captions.
            if (_ContadorSubMenuCombo == 0)
            {
                MessageBox.Show("No existen productos para esta familia", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
        }

        /// <summary>
        /// Pages the combo arrays onto `_ArrayBtnSubMenuCombos` with the same formula. The page
        /// number is `trackBar3.Value`, which `BtnSubMenu_Click` starts at 1 (counting up, unlike
        /// the sub-menu trackbar).
        /// </summary>
        private void ConstruccionSubMenuKombos()
        {
            int reg = 0;
            for (int Fila = (_TotalBotonesSubMenuCombo - 1); Fila >= 0; Fila--)
            {
                if (_ArrayImagenesSubMenuCombo[(_TotalBotonesSubMenuCombo * trackBar3.Value) - (_TotalBotonesSubMenuCombo - 1) + reg] != null)
                {
                    _ArrayBtnSubMenuCombos[Fila].Text = _ArrayNombresSubMenuCombo[(_TotalBotonesSubMenuCombo * trackBar3.Value) - (_TotalBotonesSubMenuCombo - 1) + reg];

                    _ArrayBtnSubMenuCombos[Fila].TextAlign = ContentAlignment.BottomCenter;

                    _ArrayBtnSubMenuCombos[Fila].Image = _ArrayImagenesSubMenuCombo[(_TotalBotonesSubMenuCombo * trackBar3.Value) - (_TotalBotonesSubMenuCombo - 1) + reg];
                    _ArrayBtnSubMenuCombos[Fila].ImageAlign = ContentAlignment.TopCenter;
                    _ArrayBtnSubMenuCombos[Fila].Tag = _ArrayHijosSubMenuCombo[(_TotalBotonesSubMenuCombo * trackBar3.Value) - (_TotalBotonesSubMenuCombo - 1) + reg];

                }
                else
                {
                    _ArrayBtnSubMenuCombos[Fila].Text = _ArrayNombresSubMenuCombo[(_TotalBotonesSubMenuCombo * trackBar3.Value) - (_TotalBotonesSubMenuCombo - 1) + reg];
                    _ArrayBtnSubMenuCombos[Fila].TextAlign = ContentAlignment.MiddleCenter;
                    _ArrayBtnSubMenuCombos[Fila].Image = null;
                    _ArrayBtnSubMenuCombos[Fila].ImageAlign = ContentAlignment.TopCenter;
                    _ArrayBtnSubMenuCombos[Fila].Tag = _ArrayHijosSubMenuCombo[(_TotalBotonesSubMenuCombo * trackBar3.Value) - (_TotalBotonesSubMenuCombo - 1) + reg];

                }
                reg = (reg + 1);
            }
        }

        /// <summary>
        /// Hooks `BtnSubMenuCombo_click` onto combo buttons 0 through 9, so that array needs at
        /// least 10 elements. Each call adds another subscription, so calling it twice makes every
        /// click run the handler twice.
        /// </summary>
        private void asignarEventosCombo()
        {
            for (int Fila = 0; Fila <= 9; Fila++)
            {
                _ArrayBtnSubMenuCombos[Fila].Click += BtnSubMenuCombo_click;
            }
        }
        /// <summary>
        /// Hooks the main-menu and sub-menu button arrays to their click handlers. It has the same
        /// one-call rule as `asignarEventosCombo`.
        /// </summary>
        private void asignarEventosBtns()
        {
            for (int Fila = 0; Fila <= _TotalBotonesMenuPrincipal - 1; Fila++)
            {
                _ArrayBtnMenus[Fila].Click += BtnMenu_CLick;
            }
            for (int Fila = 0; Fila <= _TotalBotonesSubMenu - 1; Fila++)
            {
                _ArrayBtnSubMenus[Fila].Click += BtnSubMenu_Click;
            }
        }
        /// <summary>
        /// Resolves a menu code to the product code for the current service mode: `CodProducto`
        /// when `LocalLLevar` is true, `CodProducto2` otherwise. It returns "" when the menu code
        /// is unknown or the chosen code is null; in the null case it first shows the matching
        /// message.
        /// </summary>
        private string ArmaTablaconDatos(string pCodMenus)
        {
            var product = _MenusVentaListas.Where(m => m.CodMenus == pCodMenus).FirstOrDefault();
            string codigo = "";

            if (product != null)
            {
                if (product.CodProducto == null && LocalLLevar)
                {
                    MessageBox.Show("El item no tiene codigo asignado para LOCAL", "Mensaje al usuario", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                if (product.CodProducto2 == null && !LocalLLevar)
                {
                    MessageBox.Show("El item no tiene codigo asignado para LLEVAR", "Mensaje al usuario", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                // Only the code for the active mode is used. An item with only `CodProducto2` set
                // yields "" when `LocalLLevar` is true.
                codigo = LocalLLevar ? (product.CodProducto == null ? "" : product.CodProducto) : (product.CodProducto2 == null ? "" : product.CodProducto2);
            }

            return codigo;
        }
        #region *** ENVENTO CLIC BOTON MENU ****
        /// <summary>
        /// A main-menu button's Tag is a child code. The handler uses it as the parent to load and
        /// paint the sub-menu, and refuses while a QR product voucher is being registered.
        /// </summary>
        private void BtnMenu_CLick(object sender, EventArgs e)
        {
            if (!EsValeQR)
            {
                HabilitaBotonesFactura();
                // Tag "02" is the only case that sets `EsHamburguesa`; every other category clears
                // it.
                if (((Button)sender).Tag.ToString() == "02")
                    EsHamburguesa = true;
                else
                    EsHamburguesa = false;

                // The sub-menu trackbar counts down, so Value = Maximum means page 1: (Max -
                // Value) + 1 = 1.
                trackBarSubMenu.Value = trackBarSubMenu.Maximum;

                this._TrackBarNroMenus = (trackBarSubMenu.Maximum - trackBarSubMenu.Value) + 1;

                ApareceBotonesSubMenu();
                ArmaMenuSecundario(((Button)sender).Tag.ToString());
                // The trackbar appears only when entries outnumber buttons. Its new Maximum comes
                // from `Redondea` and its Value is set to that Maximum, so the first page stays
                // selected.
                if (this._ContadorSubMenu > this._TotalBotonesSubMenu)
                {
                    trackBarSubMenu.Maximum = Redondea(_ContadorSubMenu, _TotalBotonesSubMenu);
                    trackBarSubMenu.Value = trackBarSubMenu.Maximum;
                    trackBarSubMenu.Visible = true;
                }
                else
                {
                    trackBarSubMenu.Visible = false;

                }

                // Painting must follow `ArmaMenuSecundario`, because it reads the arrays that call
                // just rebuilt.
                ConstruccionMenuSecundario();
                DesapareceBotonesSubMenu();
                gbxSecundario.Refresh();
            }
            else
            {
                MessageBox.Show("No se puede incluir productos en el proceso de registro de un Vale por producto", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        #endregion
        #region EVENTO CLIC BOTON SUBMENU ****
        /// <summary>
        /// For a sub-menu button, the entry's Combo flag decides the path. For a combo, its
        /// contents are shown in `gbxCombo`. Otherwise the product code is resolved and added to
        /// the sale grid. The QR-voucher lock is the same as for main-menu buttons.
        /// </summary>
        private void BtnSubMenu_Click(object sender, EventArgs e)
        {
            if (!EsValeQR)
            {
                string codigo = ((Button)sender).Tag.ToString();

                DataTable dtTemp = UtilFunciones.ConvertirListaDataTable(_MenusVentaListas.Where(m => m.CodMenus == codigo)
                                    .Select(m => new { m.Combo, m.CodMenus })
                                    .ToList());

                string esCombo = "";
                if (dtTemp.Rows.Count > 0)
                {
                    esCombo = System.Convert.ToString(dtTemp.Rows[0][0]);
                }
                string CodProdAccion = "";

                if (esCombo == "True")
                {
                    ApareceBotonesCombo();
                    DeshabilitaBotonesFactura();
                    gbxCombo.Visible = true;

                    this._ContadorSubMenuCombo = 1;
                    ArmaSubMenuKombos(codigo);

                    if (this._ContadorSubMenuCombo > 9)
                    {
                        // The combo panel uses 9 buttons per page for its trackbar and starts at
                        // page 1.
                        trackBar3.Maximum = Redondea(_ContadorSubMenuCombo, 9);
                        trackBar3.Value = 1;
                        trackBar3.Visible = true;

                    }
                    else
                    {
                        trackBar3.Visible = false;
                    }

                    ConstruccionSubMenuKombos();
                    DesapareceBotonesCombo();
                    DeshabilitaBotonesSecundario();
                    gbxCombo.Refresh();
                }
                else
                {
                    // The Tag is passed as a menu code. An empty result from `ArmaTablaconDatos`
                    // is still handed to the grid builder.
                    CodProdAccion = ArmaTablaconDatos(((Button)sender).Tag.ToString());
                    if (varDelivery)
                    {
                        ArmaGrillaVentaDelivery(CodProdAccion);
                    }
                    else
                    {
                        ArmaGrillaVenta(CodProdAccion);
                    }

                    // The label shows what is left of the QR voucher after this sale. For example,
                    // a voucher of 100 and a total of "35.50" give 64.50. The format adds group
                    // separators (1234.5 becomes "1,234.50") and shows a minus sign when the total
                    // exceeds the voucher.
                    decimal importeReal = (ValesQR.ValorValeQR - UtilFunciones.StringToTipoDecimal(LblMontoTotalBs.Text));
                    lblSaldoVale.Text = importeReal.ToString("##,##0.00");

                }

            }
            else
            {
                MessageBox.Show("No se puede incluir productos en el proceso de registro de un Vale por producto", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        #endregion
        #region EVENTO CLIC BOTON SUBMENUCOMBO ****
        /// <summary>
        /// Adds the product behind a combo button to the grid chosen by delivery mode and refreshes
        /// the voucher balance, the same way as the product path of `BtnSubMenu_Click`.
        /// </summary>
        private void BtnSubMenuCombo_click(object sender, EventArgs e)
        {
            var CodProdAccion = ArmaTablaconDatos(((Button)sender).Tag.ToString());
            if (varDelivery)
            {
                ArmaGrillaVentaDelivery(CodProdAccion);
            }
            else
            {
                ArmaGrillaVenta(CodProdAccion);
            }

            decimal importeReal = (ValesQR.ValorValeQR - UtilFunciones.StringToTipoDecimal(LblMontoTotalBs.Text));
            lblSaldoVale.Text = importeReal.ToString("##,##0.00");
        }
        #endregion
        #region EVENTO BOTON ACEPTAR MODULO COMPLEMENTOS ****
        /// <summary>
        /// Applies the extras dialog to the grid's active row. It rebuilds the description in
        /// column 3 from the stock article plus the chosen options, records the options in columns
        /// 8, 9, 12 and 14, and replaces the row's linked extra rows. It proceeds only when the
        /// dialog's pending-extras counter reads "0".
        /// </summary>
        private void btnAceptarAgregados_Click(object sender, EventArgs e)
        {
            if (frmAgregados.nExtra.Text != "0")
            {
                MessageBox.Show("Debe completar los Extras asignados para el Producto", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                // The active cell's row is the parent item that every following write targets.
                int fila = gridProductosElegidos.ActiveCell.Row;

                int registro = int.Parse(fila.ToString());

                gridProductosElegidos.Cell(registro, 3).WrapText = true;

                string CodigoProducto = gridProductosElegidos.Cell(registro, 1).Text;

                StockProductoDto producto = _StockProductoDtos.Where(s => s.CodProducto == CodigoProducto).FirstOrDefault();

                // Column 3 is reset to the plain article name first, so confirming again does not
                // stack suffixes from an earlier confirmation.
                gridProductosElegidos.Cell(registro, 3).Text = producto!.Articulo;

                if (frmAgregados.txt1.Text != "")
                {
                    gridProductosElegidos.Cell(registro, 3).Text = gridProductosElegidos.Cell(registro, 3).Text + " - " + ConvierteCadena(frmAgregados.txt1.Text);
                    // The visible text gets `ConvierteCadena` of the box, while column 8 stores
                    // `ConvierteBarraBaja` of the dialog's global value. Column 9 does the same
                    // for the second option, and both are cleared when their box is empty.
                    gridProductosElegidos.Cell(registro, 8).Text = frmAgregados.ConvierteBarraBaja(frmAgregados.txt1global);
                }
                else
                {
                    gridProductosElegidos.Cell(registro, 8).Text = "";
                }

                if (frmAgregados.txt2.Text != "")
                {
                    gridProductosElegidos.Cell(registro, 3).Text = gridProductosElegidos.Cell(registro, 3).Text + " - " + ConvierteCadena(frmAgregados.txt2.Text);
                    gridProductosElegidos.Cell(registro, 9).Text = frmAgregados.ConvierteBarraBaja(frmAgregados.txt2global);
                }
                else
                {
                    gridProductosElegidos.Cell(registro, 9).Text = "";
                }

                // Unlike columns 8 and 9, column 12 is only written when the box has text;
                // otherwise its previous value remains.
                if (frmAgregados.algomas.Text != "")
                {
                    gridProductosElegidos.Cell(registro, 3).Text = gridProductosElegidos.Cell(registro, 3).Text + " - " + frmAgregados.algomas.Text;
                    gridProductosElegidos.Cell(registro, 12).Text = frmAgregados.algomas.Text;
                }

                string CodPadre = gridProductosElegidos.Cell(registro, 1).Text;

                limpiarCodigosExtraDeProducto(CodPadre);

                if (this.nExtrasProducto > 0)
                {
                    // Removes the rows whose column 14 holds this parent's code. `Rows` is re-read
                    // each pass and `i` is stepped back after a delete, because deleting shifts
                    // the next row into position `i`.
                    for (int i = 1; i <= gridProductosElegidos.Rows - 1; i++)
                    {
                        if (gridProductosElegidos.Cell(i, 14).Text == CodPadre)
                        {
                            gridProductosElegidos.Row(i).Delete();
                            i--;
                        }
                    }
                }

                // Extras are added only outside a QR product voucher or when it is a value
                // voucher.
                if (frmAgregados.txtExtras.Text != "" && (EsValeValor || !EsValeQR))
                {
                    gridProductosElegidos.Cell(registro, 14).Text = frmAgregados.txtExtrasGlobal;
                    SeparaExtras(frmAgregados.txtExtras.Text);

                    // `SeparaExtras` leaves names and quantities in `_ExtrasNombre` and
                    // `_ExtrasCantidad`, read from index 1 up to `_ExtrascontCompleto - 1`.
                    for (int i = 1; i <= _ExtrascontCompleto - 1; i++)
                    {
                        // Each extra is added once per unit, so a quantity of "2" adds two rows.
                        // `int.Parse` throws on a non-numeric quantity.
                        for (int x = 1; x <= int.Parse(_ExtrasCantidad[i]); x++)
                        {
                            // Matches on trimmed article text. Products that are not found or are
                            // inactive are skipped silently.
                            var product = _StockProductoDtos.Where(s => s.Articulo.Trim() == _ExtrasNombre[i].TrimEnd()).FirstOrDefault();

                            if (product != null && product.Activo == true)
                            {
                                // When the product has extras, new rows are linked to the parent
                                // through `ArmaGrillaVentaExtra`; otherwise they are added as
                                // ordinary sale lines.
                                if (this.nExtrasProducto > 0)
                                {
                                    ArmaGrillaVentaExtra(product.CodProducto, CodPadre);
                                }
                                else
                                {
                                    ArmaGrillaVenta(product.CodProducto);
                                }
                            }
                        }
                    }
                }

                // Autofit follows the wrap set on column 3, so the longer description is shown in
                // full.
                gridProductosElegidos.Row(registro).AutoFit();
                gridProductosElegidos.Refresh();
                frmAgregados.Close();
            }
        }
        #endregion
        /// <summary>
        /// Confirms the yes/no prompt. In delivery mode it empties the grid, recalculates and
        /// closes the prompt; otherwise `DevuelveyLimpiaItemsdeGrilla` handles the clearing. The
        /// main form is re-enabled in both cases.
        /// </summary>
        private void BtnSiNo_Click(object sender, EventArgs e)
        {
            if (varDelivery)
            {
                gridProductosElegidos.Rows = 1;
                FuncionRecalculo();
                frmSiNo.Close();
            }
            else
            {
                DevuelveyLimpiaItemsdeGrilla();
            }
            frmFacturacion.Enabled = true;

        }

        /// <summary>
        /// Resets the screen after a finished sale and does nothing while `Facturar.VentaConcluida`
        /// is false.
        /// </summary>
        public void btonAceptar_Click(object sender, EventArgs e)
        {
            if (Facturar.VentaConcluida)
            {
                // Replacing `sender` makes the rebuild use `BtnMenu1`'s Tag, so the sub-menu
                // returns to the first main category.
                sender = BtnMenu1;

                gridProductosElegidos.Rows = 1;
                ApareceBotonesSubMenu();
                ArmaMenuSecundario(((Button)sender).Tag.ToString());
                if (this._ContadorSubMenu > this._TotalBotonesSubMenu)
                {
                    trackBarSubMenu.Maximum = Redondea(_ContadorSubMenu, _TotalBotonesSubMenu);
                    trackBarSubMenu.Value = trackBarSubMenu.Maximum;
                    trackBarSubMenu.Visible = true;
                }
                else
                {
                    trackBarSubMenu.Visible = false;
                }

                // Unlike `BtnMenu_CLick`, this path does not reset `_TrackBarNroMenus`, so the
                // page painted is whatever that field last held.
                ConstruccionMenuSecundario();
                DesapareceBotonesSubMenu();

                FinalizandoVenta = true;

                // A manual invoice keeps its form open; otherwise the billing form, when it
                // exists, is closed.
                if (Facturar.EsFacturaManual == false && frmFacturar is not null)
                {
                    frmFacturar.Close();
                }

                Facturar.VentaConcluida = true;
                ExisteInsumosFaltantes = false;
                InsumosFaltantes = new string[100];
                // The total is the sum of grid column 5. The amount in words is built from it with
                // commas removed and is shown upper-cased.
                LblMontoTotalBs.Text = SumaColumna(gridProductosElegidos, 5).ToString("##,##0.00");
                this._Literalbs = NumeroLiteral.ToCardinal(UtilFunciones.Sincomas(LblMontoTotalBs.Text));
                LblMontoLiteral.Text = this._Literalbs.ToUpper();
                BtnReimprimir.Enabled = true;
            }
        }

        /// <summary>
        /// Cancelling only re-enables this form and changes nothing else.
        /// </summary>
        private void btonCancelar_Click(object sender, EventArgs e)
        {
            Enabled = true;
        }

        #endregion

    }
}
