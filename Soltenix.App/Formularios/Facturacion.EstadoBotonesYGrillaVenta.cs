/*
 * Runs the sale screen of the billing form. It switches the form's buttons on and off to match the
 * sale mode (plain sale, value vale, product vale, external vale, post-paid delivery). It also
 * builds the grid of chosen products, gridProductosElegidos. ArmaGrillaVenta and
 * ProcesarProductoEnGrilla look a product up in _StockProductoDtos, check its supplies through
 * _FacturacionManager, then add a row or add one unit to an existing row, after which the total
 * and its amount-in-words label are rebuilt from column 5. Row 0 of the grid never holds a
 * product, so Rows > 1 means at least one item; the columns written are 1 code, 2 quantity, 3
 * description, 4 unit price, 5 subtotal, 10 reference, 11 order type "L" or "P", 13 NIT and 15 the
 * QR flag. The remaining helpers walk the menu button arrays up to their _Total counters and split
 * or rewrite the free-text extras line.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Management;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using ClosedXML.Excel;
using FlexCell;
using Microsoft.PointOfService;
using Soltenix.Poco.Modelos;
using Soltenix.Comun.Utils;
using Application = System.Windows.Forms.Application;
using Control = System.Windows.Forms.Control;
using DateTimePicker = System.Windows.Forms.DateTimePicker;
using Font = System.Drawing.Font;
using Form = System.Windows.Forms.Form;
using NumeroLiteral = Soltenix.Comun.Utils.NumeroLiteral;
using Point = System.Drawing.Point;
using ToolTip = System.Windows.Forms.ToolTip;
using UtilFunciones = Soltenix.Comun.Utils.UtilFunciones;
using System.Net.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Soltenix.App.Formularios
{
    public partial class Facturacion : Form
    {
        /// <summary>
        /// Sets button states for the current sale mode. The flags are joined with the
        /// non-short-circuit &amp;, so both operands are always read. An external vale that is not
        /// also a value vale falls through every branch and leaves all buttons as they were.
        /// </summary>
        public void HabilitaBotonesFactura()
        {
            // Value vale: only the editing buttons depend on _MasOpciones; QR invoicing and
            // invoice voiding stay off either way.
            if (EsVale & EsValeValor)
            {
                if (_MasOpciones)
                {
                    BtnCambiarCantidad.Enabled = true;
                    BtnAnularItem.Enabled = true;
                    BtnLimpiarTodo.Enabled = true;
                    BtnFacturacionQR.Enabled = false;
                    BtnAnularFactura.Enabled = false;
                }
                else
                {
                    BtnCambiarCantidad.Enabled = false;
                    BtnAnularItem.Enabled = false;
                    BtnLimpiarTodo.Enabled = false;
                    BtnFacturacionQR.Enabled = false;
                    BtnAnularFactura.Enabled = false;
                }
            }
            else
            {
                // With an external vale open nothing below runs, so the buttons keep whatever
                // DeshabilitaBotonesFactura or an earlier call left.
                if (!EsValeExterno)
                {
                    // Product vale: BtnMasOpciones is locked and only the extras picker is opened
                    // up; the other buttons are left untouched.
                    if (EsVale & !EsValeValor)
                    {
                        BtnMasOpciones.Enabled = false;
                        BtnPresasSabores.Enabled = true;
                        BtnAnularFactura.Enabled = false;
                    }
                    else
                    {
                        // Post-paid delivery keeps the order fixed: quantity, voiding, clearing,
                        // extra options and every alternative invoicing route are disabled.
                        if (PostPagoaDelivery)
                        {
                            BtnCambiarCantidad.Enabled = false;
                            BtnAnularFactura.Enabled = false;
                            BtnAnularItem.Enabled = false;
                            BtnLimpiarTodo.Enabled = false;
                            BtnMasOpciones.Enabled = false;
                            BtnPostPago.Enabled = false;
                            BtnFacturaManual.Enabled = false;
                            BtnPostPago.Enabled = false;
                            BtnFacturacionQR.Enabled = false;
                        }
                        else
                        {
                            BtnPresasSabores.Enabled = true;
                            BtnAtencionMesa.Enabled = true;
                            BtnSalir.Enabled = true;

                            BtnCambiarCantidad.Enabled = true;
                            BtnAnularFactura.Enabled = true;
                            BtnAnularItem.Enabled = true;
                            BtnLimpiarTodo.Enabled = true;
                            BtnPostPago.Enabled = true;
                            BtnMasOpciones.Enabled = true;
                            BtnFacturacionQR.Enabled = true;
                            BtnFacturaManual.Enabled = true;

                            // BtnFacturacion needs at least one product row below row 0. For
                            // example, Rows = 1 disables it and Rows = 2 enables it.
                            if (this.gridProductosElegidos.Rows > 1)
                            {
                                BtnFacturacion.Enabled = true;
                            }
                            else
                            {
                                BtnFacturacion.Enabled = false;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Puts the form into a "nothing to invoice" state. BtnSalir and BtnMasOpciones stay
        /// enabled and everything else is turned off. The vale checks run after this blanket reset
        /// so they override it: a product vale or an external vale swaps BtnMasOpciones off and
        /// BtnPresasSabores on.
        /// </summary>
        private void DeshabilitaBotonesFactura()
        {
            BtnAtencionMesa.Enabled = false;
            BtnSalir.Enabled = true;
            BtnFacturacion.Enabled = false;

            BtnCambiarCantidad.Enabled = false;
            BtnAnularItem.Enabled = false;
            BtnLimpiarTodo.Enabled = false;
            BtnPostPago.Enabled = false;
            BtnMasOpciones.Enabled = true;
            BtnFacturacionQR.Enabled = false;
            BtnAnularFactura.Enabled = false;
            BtnFacturaManual.Enabled = false;
            if (EsVale & !EsValeValor)
            {
                BtnMasOpciones.Enabled = false;
                BtnPresasSabores.Enabled = true;
            }

            if (EsValeExterno)
            {
                BtnPresasSabores.Enabled = true;
                BtnMasOpciones.Enabled = false;
            }
        }

        /// <summary>
        /// Enables every submenu button from index 0 to _TotalBotonesSubMenu - 1, labelled or not.
        /// The counter, not the array length, bounds the loop, so it must never exceed the array
        /// size.
        /// </summary>
        public void ApareceBotonesSubMenu()
        {
            for (var f = 0; f <= _TotalBotonesSubMenu - 1; f++)
            {
                _ArrayBtnSubMenus[f].Enabled = true;
            }
        }

        /// <summary>
        /// Only disables submenu buttons whose trimmed text is empty and never enables any. Run
        /// after ApareceBotonesSubMenu, it leaves just the labelled buttons usable.
        /// </summary>
        public void DesapareceBotonesSubMenu()
        {
            for (var f = 0; f <= _TotalBotonesSubMenu - 1; f++)
            {
                if (_ArrayBtnSubMenus[f].Text.Trim() == string.Empty)
                {
                    _ArrayBtnSubMenus[f].Enabled = false;
                }
            }
        }

        /// <summary>
        /// Enables all main-menu buttons up to _TotalBotonesMenuPrincipal, regardless of their
        /// text.
        /// </summary>
        public void ApareceBotonesBtnMenu()
        {
            for (var f = 0; f <= _TotalBotonesMenuPrincipal - 1; f++)
            {
                _ArrayBtnMenus[f].Enabled = true;
            }
        }

        /// <summary>
        /// Disables every main-menu button, labelled or blank, up to _TotalBotonesMenuPrincipal.
        /// </summary>
        public void DeshabilitaBotonesBtnMenu()
        {
            for (var f = 0; f <= _TotalBotonesMenuPrincipal - 1; f++)
            {
                _ArrayBtnMenus[f].Enabled = false;
            }
        }

        /// <summary>
        /// Disables only blank main-menu buttons; labelled ones keep their current state.
        /// </summary>
        public void DesapareceBotonesBtnMenu()
        {
            for (var f = 0; f <= _TotalBotonesMenuPrincipal - 1; f++)
            {
                if (_ArrayBtnMenus[f].Text.Trim() == string.Empty)
                {
                    _ArrayBtnMenus[f].Enabled = false;
                }
            }
        }

        /// <summary>
        /// Has the same effect as ApareceBotonesSubMenu: every submenu button up to
        /// _TotalBotonesSubMenu is enabled.
        /// </summary>
        public void HabilitaBotonesSecundario()
        {
            for (var f = 0; f <= _TotalBotonesSubMenu - 1; f++)
            {
                _ArrayBtnSubMenus[f].Enabled = true;
            }
        }

        /// <summary>
        /// Disables every submenu button up to _TotalBotonesSubMenu, including labelled ones.
        /// </summary>
        public void DeshabilitaBotonesSecundario()
        {
            for (var f = 0; f <= _TotalBotonesSubMenu - 1; f++)
            {
                _ArrayBtnSubMenus[f].Enabled = false;
            }
        }

        //Los botones del Submenú combo
        private void ApareceBotonesCombo()
        {
            // The loop is bounded by _TotalBotonesSubMenuCombo, which must not exceed the length
            // of _ArrayBtnSubMenuCombos.
            for (var f = 0; f <= _TotalBotonesSubMenuCombo - 1; f++)
            {
                _ArrayBtnSubMenuCombos[f].Enabled = true;
            }
        }

        /// <summary>
        /// Disables only combo buttons with blank text; paired with ApareceBotonesCombo it leaves
        /// the labelled combo buttons enabled.
        /// </summary>
        private void DesapareceBotonesCombo()
        {
            for (var f = 0; f <= _TotalBotonesSubMenuCombo - 1; f++)
            {
                if (_ArrayBtnSubMenuCombos[f].Text.Trim() == string.Empty)
                {
                    _ArrayBtnSubMenuCombos[f].Enabled = false;
                }
            }
        }

        /// <summary>
        /// Updates BtnPresasSabores for the grid's active row. The row index comes from the active
        /// cell, and that row's column 1 product code is matched against the menu list.
        /// </summary>
        private void ActualizaBotonExtras()
        {
            var itemsel = Int32.Parse(gridProductosElegidos.ActiveCell.Row.ToString());
            var cod = gridProductosElegidos.Cell(itemsel, 1).Text;

            // A menu entry matches on either of its two product codes. FirstOrDefault gives null
            // when none matches, which skips the menu check below.
            var menusextr = _MenusVentaListas.Where(m => m.CodProducto2 == cod || m.CodProducto == cod).FirstOrDefault();

            if (menusextr != null)
            {
            if (menusextr.Extras || menusextr.Soda || menusextr.Presas)
                {
                    BtnPresasSabores.Enabled = true;
                }
                else
                {
                    BtnPresasSabores.Enabled = true;
                }
            }
            // Row 0 holds no product, so an active cell there still enables the extras button.
            if (itemsel == 0)
            {
                BtnPresasSabores.Enabled = true;
            }
        }

        /// <summary>
        /// Re-evaluates whether the sale can be invoiced. ArmaGrillaVenta calls it after every
        /// attempt to add a product, whether or not a row was added.
        /// </summary>
        private void HabilitacionFacturacion()
        {
            if (gridProductosElegidos.Rows > 1) //todos 
                //los productos seleccionados
            {
                // si el combo está activado no se puede facturar 
                // hasta que termine de elegir la variedad de cada uno de los items 
                // que forman parte del combo
                if (gbxCombo.Visible)
                {
                    BtnFacturacion.Enabled = false;
                }
                else
                {
                    BtnFacturacion.Enabled = true;
                }
            }
            else
            {
                BtnFacturacion.Enabled = false;
            }
        }

        /// <summary>
        /// Empties the sale. It is the first step of DevuelveyLimpiaItemsdeGrilla, which then
        /// recomputes the vale balance from the label set here.
        /// </summary>
        public void LimpiaGrilla()
        {
            // Setting Rows to 1 removes every product row and keeps only row 0.
            gridProductosElegidos.Rows = 1;
            BtnPresasSabores.Enabled = false;
            BtnFacturacion.Enabled = false;
            // Rebuilds the total from column 5 of the emptied grid so the labels do not keep the
            // previous sale's figures. The literal is then built from this formatted label text,
            // not from the numeric sum.
            LblMontoTotalBs.Text = SumaColumna(gridProductosElegidos, 5).ToString("##,##0.00"); //monto total 
            _Literalbs = NumeroLiteral.ToCardinal(UtilFunciones.Sincomas(LblMontoTotalBs.Text)); // m.TotalBs.ToString
            LblMontoLiteral.Text = _Literalbs.ToUpper();
        }
        /// <summary>
        /// Replaces each comma with a space and a dash. For example, "Papas,Soda" becomes "Papas
        /// -Soda"; text without commas comes back unchanged.
        /// </summary>
        private string ConvierteCadena(string cadena)
        {
            var cadena_aux = "";
            for (var a = 0; a <= cadena.Length - 1; a++)
            {
                if (cadena.Substring(a, 1) == ",")
                {
                    cadena_aux = cadena_aux + " -";
                }
                else
                {
                    cadena_aux = cadena_aux + cadena.Substring(a, 1);
                }
            }
            return cadena_aux;
        }

        /// <summary>
        /// Splits an extras line on dashes into the shared arrays _ExtrasCompleto, _ExtrasCantidad
        /// and _ExtrasNombre, filled from index 1, and leaves _ExtrascontCompleto one past the last
        /// piece. For example, "2 Papas - Soda" gives pieces "2 Papas " and "Soda", quantities "2"
        /// and "1", names "Papas " and "Soda", and a counter of 3.
        /// </summary>
        private void SeparaExtras(string cadena)
        {
            //para buscar la cedena de texto
            int a = 0;
            int b;
            string c = "";
            // The counter starts at 1 because slot 0 of each array is never used. An empty string
            // leaves it at 1 with no pieces stored.
            _ExtrascontCompleto = 1;
            // Fresh arrays on each call discard the previous line's extras. With 100 slots and
            // slot 0 unused, at most 99 pieces fit.
            _ExtrasCompleto = new String[100];
            _ExtrasCantidad = new String[100];
            _ExtrasNombre = new String[100];
            for (b = 0; b <= cadena.Length - 1; b++)
            {
                // At a dash, the text from a up to the dash, including the space before it,
                // becomes a piece. a then jumps two places, past the dash and the single character
                // after it, which the format expects to be a space.
                if (cadena.Substring(b, 1) == "-")
                {
                    c = cadena.Substring(a, b - a);
                    _ExtrasCompleto[_ExtrascontCompleto] = c;
                    this._ExtrascontCompleto = _ExtrascontCompleto + 1;
                    a = b + 2;
                }

                // The last character flushes whatever follows the final separator, so the final
                // piece is stored even though no dash ends it.
                if (b == cadena.Length - 1)
                {
                    c = cadena.Substring(a, (b - a) + 1);
                    _ExtrasCompleto[_ExtrascontCompleto] = c;
                    this._ExtrascontCompleto = _ExtrascontCompleto + 1;
                }
            }

            //
            // para ver si existe la cantidad al principio de la cadena y si no lo
            // setea a 1
            bool h;
            h = true;
            // Derives the quantity and name of each stored piece, reading slots 1 to
            // _ExtrascontCompleto - 1.
            for (int d = 1; d <= _ExtrascontCompleto - 1; d++)
            {
                c = _ExtrasCompleto[d];
                for (int e = 0; e <= c.Length - 1; e++)
                {
                    // A piece not starting with a digit counts as one unit and the whole piece is
                    // its name. For example, "Soda" gives quantity "1".
                    if (!Char.IsNumber(Convert.ToChar(c.Substring(0, 1))))
                    {
                        _ExtrasCantidad[d] = "1";
                        _ExtrasNombre[d] = _ExtrasCompleto[d];
                        break;
                    }

                    // Otherwise the text before the first space is the quantity and the rest is
                    // the name. For example, "2 Papas " gives "2" and "Papas ". A digit-led piece
                    // with no space gets neither value, so its slots stay null.
                    if ((c.Substring(e, 1) == " ") & h)
                    {
                        _ExtrasCantidad[d] = c.Substring(0, e);
                        _ExtrasNombre[d] = c.Substring(e + 1, (c.Length) - (e + 1));
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Adds up every run of digits in the text: "2 Papas 10 Soda" gives 2 + 10 = 12. Runs are
        /// kept from nums[1], and a run ends at the first non-digit after it or at the end of the
        /// text.
        /// </summary>
        private int SumaNumerosdeCadena(string cadena)
        {
            bool j;
            string[] nums = new string[100];
            int i;
            string cad;
            int suma;
            // j starts true, so a leading non-digit advances i to 2 and leaves nums[1] null.
            // Convert.ToInt32 turns a null string into 0, so "Papas 2" sums 0 + 2 = 2.
            j = true;
            i = 1;
            cad = cadena;
            suma = 0;
            for (int x = 0; x < cad.Length; x++)
            {
                if (Char.IsNumber(Convert.ToChar(cad.Substring(x, 1))))
                {
                    nums[i] = nums[i] + cad.Substring(x, 1);
                    j = true;
                }
                else
                {
                    // Only the first non-digit after a run advances i, so several separators
                    // between numbers do not create extra slots.
                    if (j)
                    {
                        i = i + 1;
                        j = false;
                    }
                }
            }

            // When the text ends inside a run, i still has to step past it so the summing loop
            // includes it. An empty string also takes this path and returns 0.
            if (j)
            {
                i = i + 1;
            }

            // Each run is converted with Convert.ToInt32, so a run beyond the int range throws
            // OverflowException rather than being summed.
            for (int x = 1; x <= i - 1; x++)
            {
                suma = suma + Convert.ToInt32(nums[x]);
            }

            return suma;
        }

        /// <summary>
        /// Only the first space of the whole string stays a space; antiguo is never reset, so every
        /// later space becomes "_". For example, "2 Papas Fritas" becomes "2 Papas_Fritas".
        /// </summary>
        public string ConvierteEspacios2(string cadena)
        {
            var cadena_aux = "";
            var antiguo = true;
            for (var a = 0; a <= cadena.Length - 1; a++)
            {
                if (cadena.Substring(a, 1) == " ")
                {
                    if (antiguo)
                    {
                        cadena_aux = cadena_aux + " ";
                        antiguo = false;
                    }
                    else
                    {
                        cadena_aux = cadena_aux + "_";
                    }
                }
                else
                {
                    cadena_aux = cadena_aux + cadena.Substring(a, 1);
                }
            }
            return cadena_aux;
        }

        /// <summary>
        /// Turns every underscore into a space, undoing ConvierteEspacios2. For example, "2
        /// Papas_Fritas" returns to "2 Papas Fritas", though underscores already in the text are
        /// also turned into spaces.
        /// </summary>
        public string ConvierteGuiones(string cadena)
        {
            var cadena_aux = "";
            for (var a = 0; a <= cadena.Length - 1; a++)
            {
                if (cadena.Substring(a, 1) == "_")
                {
                    cadena_aux = cadena_aux + " ";
                }
                else
                {
                    cadena_aux = cadena_aux + cadena.Substring(a, 1);
                }
            }
            return cadena_aux;
        }

        /// <summary>
        /// Empties the sale and resets the vale display in one step.
        /// </summary>
        public void DevuelveyLimpiaItemsdeGrilla()
        {
            // LimpiaGrilla runs first so the total label is already rebuilt when the balance is
            // computed below.
            LimpiaGrilla();
            frmSiNo.Close();
            // The total labels go back to black in case ArmaGrillaVenta had painted them red for
            // exceeding the vale.
            LblMontoTotalBs.ForeColor = Color.Black;
            LblMontoLiteral.ForeColor = Color.Black;
            LblTotal.ForeColor = Color.Black;
            lblLiteral.ForeColor = Color.Black;
            // The balance is the vale value minus the recomputed total. For example, a 50 vale
            // with a label reading 0.00 shows 50.00.
            var saldoSum = ValesQR.ValorValeQR - UtilFunciones.StringToTipoDecimal(LblMontoTotalBs.Text);
            lblSaldoVale.Text = saldoSum.ToString("##,##0.00");

            // Clears the product tables and QR product id held on frmFacturacion so the next QR or
            // vale sale starts without the previous items.
            frmFacturacion.DtEmpresaProductoFactura.Rows.Clear();
            frmFacturacion.IdProductoQR = 0;
            frmFacturacion.DtEmpresaproducto.Rows.Clear();
        }

        /// <summary>
        /// Enables the labelled buttons of both the submenu and the main menu. It never disables
        /// anything, so blank buttons keep their current state.
        /// </summary>
        public void HabilitaBotones()
        {
            for (var f = 0; f <= _TotalBotonesSubMenu - 1; f++)
            {
                if (_ArrayBtnSubMenus[f].Text.Trim() != string.Empty)
                {
                    _ArrayBtnSubMenus[f].Enabled = true;
                }
            }

            for (var f = 0; f <= _TotalBotonesMenuPrincipal - 1; f++)
            {
                if (_ArrayBtnMenus[f].Text.Trim() != string.Empty)
                {
                    _ArrayBtnMenus[f].Enabled = true;
                }
            }
        }

        /// <summary>
        /// Adds one product to the sale grid by code. It picks the price, finds any existing row
        /// for the same code and order type, and checks the recipe supplies for the new quantity.
        /// It then creates a row or raises the existing row by one unit, and refreshes the totals
        /// and the invoicing buttons.
        /// </summary>
        public void ArmaGrillaVenta(string CodigoProducto)
        {
            // Products can be added only while ValidarProductoQR passes and no external vale is
            // open; otherwise a message is shown and the method returns.
            if (ValidarProductoQR() && !EsValeExterno)
            {
                // The stored code is trimmed on both sides but the argument only at the end, so an
                // argument with leading spaces finds no product.
                StockProductoDto productoe = _StockProductoDtos.Where(s => s.CodProducto.Trim() == CodigoProducto.TrimEnd()).FirstOrDefault();

                if (productoe != null)
                {
                    // An inactive product is still accepted during a vale sale.
                    if (productoe.Activo || EsVale)
                    {
                        var nit = _Nit;
                        var descripcion = productoe.Articulo;
                        var referencia = descripcion;
                        // First throws InvalidOperationException when the stock filter returns no
                        // entry. The price is kept as text and parsed again in each branch.
                        var precio = _StockManager.FiltrarDatosStock<StockProductoDto>(productoe.CodProducto, false).First().Precio.ToString();
                        // The delivery-cost product takes its price from CostoDeEnvioDelivery
                        // instead of the stock list.
                        if (productoe.CodProducto == _WC_PROD_COSTO)
                        {
                            precio = CostoDeEnvioDelivery.ToString();
                        }
                        var tipoO = "";
                        // The order type goes to BuscaRepetidos together with the code. item > 0
                        // is the matching row and 0 means no row yet.
                        if (LocalLLevar)
                        {
                            tipoO = "L";
                        }
                        else
                        {
                            tipoO = "P";
                        }
                        var item = BuscaRepetidos(CodigoProducto, tipoO, "");
                        int cant = 0;
                        if (item > 0)
                        {
                            // cant is the row's current quantity, so the supply breakdown below is
                            // requested for cant + 1, the quantity after this addition.
                            cant = Int32.Parse(gridProductosElegidos.Cell(item, 2).Text);
                        }

                        //verificar si es receta
                        var dtinsumos = UtilFunciones.ConvertirListaDataTable(_FacturacionManager.DesagregadoProductosInsumos(cant + 1, CodigoProducto, _CodSuc, false));
                        // Any breakdown row lets the product be added directly. An empty result
                        // leads to the shortage branch, which tells missing supplies apart from a
                        // missing recipe.
                        if (dtinsumos.Rows.Count > 0)
                        {
                            if (item == 0)
                            {
                                gridProductosElegidos.Rows = gridProductosElegidos.Rows + 1;
                                gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 10).Text = referencia;
                                gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 3).WrapText = true;//seteo la propidad :D
                                
                                // A code read by QR starts at cantidadQR units; any other starts
                                // at 1.
                                if (CodigoQR == true)
                                {
                                    gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 2).Text = cantidadQR.ToString();
                                }
                                else
                                {
                                    gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 2).Text = 1.ToString();
                                }

                                var cantidad = Convert.ToDecimal(gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 2).Text);

                                gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 3).Text = descripcion;
                                gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 4).Text = precio;
                                // The subtotal is price times quantity, written with decimal's
                                // default ToString rather than the "##,##0.00" format used when a
                                // row is updated.
                                gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 5).Text = (Convert.ToDecimal(precio) * cantidad).ToString();
                                gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 13).Text = nit;
                                gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 15).Text = CodigoQR.ToString();//a datos si es codigo qr
                                gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 1).Text = CodigoProducto;
                                // The new row's first two cells are selected before
                                // ActualizaBotonExtras reads the grid's active cell.
                                gridProductosElegidos.Range(gridProductosElegidos.Rows - 1, 1, gridProductosElegidos.Rows - 1, 2).SelectCells();
                                gridProductosElegidos.Row(gridProductosElegidos.Rows - 1).AutoFit();
                                ActualizaBotonExtras();

                                //pintar la grilla segun TipoPedido
                                if (LocalLLevar)
                                {
                                    // Take-away rows (LocalLLevar) are painted DodgerBlue and
                                    // tagged "L" in column 11; the other order type is red and
                                    // tagged "P".
                                    gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 1).ForeColor = Color.DodgerBlue;
                                    gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 2).ForeColor = Color.DodgerBlue;
                                    gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 3).ForeColor = Color.DodgerBlue;
                                    gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 4).ForeColor = Color.DodgerBlue;
                                    gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 5).ForeColor = Color.DodgerBlue;
                                    gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 11).Text = "L";
                                }
                                else
                                {
                                    gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 1).ForeColor = Color.Red;
                                    gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 2).ForeColor = Color.Red;
                                    gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 3).ForeColor = Color.Red;
                                    gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 4).ForeColor = Color.Red;
                                    gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 5).ForeColor = Color.Red;
                                    gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 11).Text = "P";
                                }
                            }
                            else
                            {
                                // An existing row always grows by exactly one unit, even for a QR
                                // code. For example, 2 units at 12.50 become 3, with subtotal
                                // "37.50".
                                var cantidad = Double.Parse(gridProductosElegidos.Cell(item, 2).Text) + 1;
                                gridProductosElegidos.Cell(item, 2).Text = cantidad.ToString();
                                var subtotal = (UtilFunciones.StringToTipoDouble(precio) * cantidad);
                                gridProductosElegidos.Cell(item, 5).Text = subtotal.ToString("##,##0.00");
                                gridProductosElegidos.Cell(item, 3).Text = descripcion;
                                gridProductosElegidos.Range(item, 1, item, 2).SelectCells();
                                ActualizaBotonExtras();
                                gridProductosElegidos.Cell(item, 3).WrapText = true;
                                gridProductosElegidos.Row(item).AutoFit();
                                //pintar la grilla segun TipoPedido
                                if (LocalLLevar)
                                {
                                    gridProductosElegidos.Cell(item, 1).ForeColor = Color.DodgerBlue;
                                    gridProductosElegidos.Cell(item, 2).ForeColor = Color.DodgerBlue;
                                    gridProductosElegidos.Cell(item, 3).ForeColor = Color.DodgerBlue;
                                    gridProductosElegidos.Cell(item, 4).ForeColor = Color.DodgerBlue;
                                    gridProductosElegidos.Cell(item, 5).ForeColor = Color.DodgerBlue;
                                    gridProductosElegidos.Cell(item, 11).Text = "L";
                                }
                                else
                                {
                                    gridProductosElegidos.Cell(item, 1).ForeColor = Color.Red;
                                    gridProductosElegidos.Cell(item, 2).ForeColor = Color.Red;
                                    gridProductosElegidos.Cell(item, 3).ForeColor = Color.Red;
                                    gridProductosElegidos.Cell(item, 4).ForeColor = Color.Red;
                                    gridProductosElegidos.Cell(item, 5).ForeColor = Color.Red;
                                    gridProductosElegidos.Cell(item, 11).Text = "P";
                                }
                            }
                        }
                        else
                        {
                            // Asks for the supplies missing for the same quantity, cant + 1.
                            var dtinsum = UtilFunciones.ConvertirListaDataTable(_FacturacionManager.ObtenerInsumosFaltantesDeProducto(cant + 1, CodigoProducto, _CodSuc));
                            var cadmsg = "";
                            // InsumosFaltantes is filled from index 1, and
                            // ContadorInsumosFaltantes ends equal to the number of missing
                            // supplies.
                            for (var i = 1; i <= dtinsum.Rows.Count; i++)
                            {
                                cadmsg = cadmsg + "- " + dtinsum.Rows[i - 1][0] + "\n";
                                InsumosFaltantes[i] = dtinsum.Rows[i - 1][0].ToString();
                                ContadorInsumosFaltantes = i;
                            }

                            if (dtinsum.Rows.Count > 0)
                            {
                                MessageBox.Show("Los siguientes insumos son insuficientes para completar el pedido:\n" + cadmsg);
                            }
                            else
                            {
                                // No missing supplies and no breakdown means the product has no
                                // recipe. The method returns before the totals and buttons are
                                // refreshed.
                                MessageBox.Show("La receta para el Producto no existe", "Atencion!!");
                                return;
                            }

                            // cajeros de deliverys no preguntan
                            var resTemp = DialogResult.Yes;
                            // Delivery cashiers skip the question and the sale continues as if Yes
                            // were chosen.
                            if (!CajeroVendeDelivery)
                            {
                                resTemp = MessageBox.Show("Desea Continuar con la Venta", "Insumos Insuficientes", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                            }
                            // Choosing No adds nothing, but the totals and button refresh below
                            // still run.
                            if (resTemp == DialogResult.Yes) //aceptar
                                {
                                   // Marks the sale as containing a product with insufficient
                                   // supplies.
                                   ExisteInsumosFaltantes = true;
                                    if (item == 0)//item = 0 no esta en la grilla, sino esta en la grilla...
                                    {
                                        gridProductosElegidos.Rows = gridProductosElegidos.Rows + 1;
                                        gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 10).Text = referencia;
                                        gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 3).WrapText = true;//seteo la propiedad :D
                                        
                                        if (CodigoQR == true)
                                        {
                                            gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 2).Text = cantidadQR.ToString();
                                        }
                                        else
                                        {
                                            gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 2).Text = "1";
                                        }

                                        gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 3).Text = descripcion;
                                        gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 4).Text = precio;
                                        gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 5).Text = (Convert.ToDecimal(precio) * Convert.ToDecimal(gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 2).Text)).ToString();
                                        gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 13).Text = nit;
                                        gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 15).Text = CodigoQR.ToString();
                                        gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 1).Text = CodigoProducto;
                                        
                                        gridProductosElegidos.Range(gridProductosElegidos.Rows - 1, 1, gridProductosElegidos.Rows - 1, 2).SelectCells();
                                        gridProductosElegidos.Row(gridProductosElegidos.Rows - 1).AutoFit();
                                        ActualizaBotonExtras();

                                        //pintar la grilla segun TipoPedido
                                        if (LocalLLevar)
                                        {
                                            gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 1).ForeColor = Color.DodgerBlue;
                                            gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 2).ForeColor = Color.DodgerBlue;
                                            gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 3).ForeColor = Color.DodgerBlue;
                                            gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 4).ForeColor = Color.DodgerBlue;
                                            gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 5).ForeColor = Color.DodgerBlue;
                                            gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 11).Text = "L";
                                        }
                                        else
                                        {
                                            gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 1).ForeColor = Color.Red;
                                            gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 2).ForeColor = Color.Red;
                                            gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 3).ForeColor = Color.Red;
                                            gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 4).ForeColor = Color.Red;
                                            gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 5).ForeColor = Color.Red;
                                            gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 11).Text = "P";
                                        }
                                    }
                                    else
                                    {
                                        // The same add-one-unit update as the recipe branch, but
                                        // the quantity text is parsed as an int here.
                                        var cantidad = int.Parse(gridProductosElegidos.Cell(item, 2).Text) + 1;
                                        gridProductosElegidos.Cell(item, 2).Text = cantidad.ToString();
                                        var subtotal = UtilFunciones.StringToTipoDouble(precio) * cantidad;
                                        gridProductosElegidos.Cell(item, 5).Text = subtotal.ToString("##,##0.00");
                                        gridProductosElegidos.Cell(item, 3).Text = descripcion;
                                        
                                        gridProductosElegidos.Range(item, 1, item, 2).SelectCells();
                                        ActualizaBotonExtras();
                                        gridProductosElegidos.Cell(item, 3).WrapText = true;
                                        gridProductosElegidos.Row(item).AutoFit();
                                        //pintar la grilla segun TipoPedido
                                        if (LocalLLevar)
                                        {
                                            gridProductosElegidos.Cell(item, 1).ForeColor = Color.DodgerBlue;
                                            gridProductosElegidos.Cell(item, 2).ForeColor = Color.DodgerBlue;
                                            gridProductosElegidos.Cell(item, 3).ForeColor = Color.DodgerBlue;
                                            gridProductosElegidos.Cell(item, 4).ForeColor = Color.DodgerBlue;
                                            gridProductosElegidos.Cell(item, 5).ForeColor = Color.DodgerBlue;
                                            gridProductosElegidos.Cell(item, 11).Text = "L";
                                        }
                                        else
                                        {
                                            gridProductosElegidos.Cell(item, 1).ForeColor = Color.Red;
                                            gridProductosElegidos.Cell(item, 2).ForeColor = Color.Red;
                                            gridProductosElegidos.Cell(item, 3).ForeColor = Color.Red;
                                            gridProductosElegidos.Cell(item, 4).ForeColor = Color.Red;
                                            gridProductosElegidos.Cell(item, 5).ForeColor = Color.Red;
                                            gridProductosElegidos.Cell(item, 11).Text = "P";
                                        }
                                    }
                                }
                        }
                        // Totals are rebuilt from column 5 after every path that reaches this
                        // point, including a declined sale.
                        LblMontoTotalBs.Text = SumaColumna(gridProductosElegidos, 5).ToString("##,##0.00"); //monto total 
                        _Literalbs = NumeroLiteral.ToCardinal(UtilFunciones.Sincomas(LblMontoTotalBs.Text));// m.TotalBs.ToString
                        LblMontoLiteral.Text = _Literalbs.ToUpper();
                        // Red means the total exceeds a vale with a nonzero value. For example, a
                        // 100 vale with a 120 total turns red; with no vale (value 0) the labels
                        // stay black.
                        if (UtilFunciones.StringToTipoDecimal(LblMontoTotalBs.Text) > ValesQR.ValorValeQR && ValesQR.ValorValeQR != 0)
                        {
                            LblMontoTotalBs.ForeColor = Color.Red;
                            LblMontoLiteral.ForeColor = Color.Red;
                            LblTotal.ForeColor = Color.Red;
                            lblLiteral.ForeColor = Color.Red;
                        }
                        else
                        {
                            LblMontoTotalBs.ForeColor = Color.Black;
                            LblMontoLiteral.ForeColor = Color.Black;
                            LblTotal.ForeColor = Color.Black;
                            lblLiteral.ForeColor = Color.Black;
                        }
                    }
                }
                // These messages run after the add block, so a missing product or an inactive
                // product outside a vale only produces a warning and nothing is added.
                if (productoe == null)
                {
                    MessageBox.Show("El producto no existe en almacen, por favor revise", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (!productoe.Activo && !EsVale)
                {
                    MessageBox.Show("El producto no esta Activo consulte con el departamento de sistemas, por favor revise", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }



                // The invoicing and extras buttons are re-evaluated after every attempt, including
                // ones that showed a warning.
                HabilitacionFacturacion();
                ActualizaBotonExtras();
            }
            else
            {
                if (EsValeExterno)
                {
                    MessageBox.Show("No se puede añadir mas productos, termine de registrar el ValeExterno", "Mansaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show("No se puede añadir mas productos, termine de registrar la transaccion QR", "Mansaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return;
            }
            

            // Only the first branch reaches this line, since the external-vale and QR branch
            // returns first.
            ActualizaBotonExtras();

        }

        /// <summary>
        /// Adds a product during an external vale and reports the outcome as a bool. Unlike
        /// ArmaGrillaVenta, it does not stop for an open external vale, trims both sides of the
        /// code, and rejects inactive products even during a vale. Each warning returns false, and
        /// otherwise the result comes from ProcesarProductoEnGrilla.
        /// </summary>
        public bool ArmaGrillaVentaValesExternos(string CodigoProducto)
        {
            if (!ValidarProductoQR())
            {
                MessageBox.Show("No se puede añadir más productos, termine de registrar la transacción QR", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            var productoe = _StockProductoDtos.FirstOrDefault(s => s.CodProducto.Trim() == CodigoProducto.Trim());
            if (productoe == null)
            {
                MessageBox.Show("El producto no existe en almacén, por favor revise", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            if (!productoe.Activo)
            {
                MessageBox.Show("El producto no está activo. Consulte con el departamento de sistemas.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            return ProcesarProductoEnGrilla(productoe);
        }

        /// <summary>
        /// Helper-based form of the add-product flow. The current quantity of the matching row, or
        /// 0 when there is none, plus one is checked against the supply breakdown. Any breakdown
        /// entry goes to AgregarActualizarFila; an empty one goes to ProcesarInsumosFaltantes, and
        /// a false from it returns false before ActualizarTotales runs.
        /// </summary>
        private bool ProcesarProductoEnGrilla(StockProductoDto producto)
        {
            var codigo = producto.CodProducto;
            var descripcion = producto.Articulo;
            var nit = _Nit;
            var precio = ObtenerPrecioProducto(producto);
            var tipoO = LocalLLevar ? "L" : "P";
            var item = BuscaRepetidos(codigo, tipoO, "");
            // The existing row's quantity is parsed as an int, so column 2 must hold a whole
            // number.
            var cantidad = item > 0 ? int.Parse(gridProductosElegidos.Cell(item, 2).Text) : 0;

            if (_FacturacionManager.DesagregadoProductosInsumos(cantidad + 1, codigo, _CodSuc, false).Any())
            {
                AgregarActualizarFila(item, codigo, descripcion, precio, nit);
            }
            else
            {
                if (!ProcesarInsumosFaltantes(codigo, cantidad + 1, descripcion, precio, nit, item))
                    return false;
            }

            ActualizarTotales();
            return true;
        }

        /// <summary>
        /// The delivery-cost product is priced from CostoDeEnvioDelivery. Any other product takes
        /// the price of its first stock entry, and First throws InvalidOperationException when
        /// there is none.
        /// </summary>
        private string ObtenerPrecioProducto(StockProductoDto producto)
        {
            return producto.CodProducto == _WC_PROD_COSTO
                ? CostoDeEnvioDelivery.ToString()
                : _StockManager.FiltrarDatosStock<StockProductoDto>(producto.CodProducto, false).First().Precio.ToString();
        }
    }
}
