/*
 * Builds and prints the order tickets (comandas) for kitchen or bar printers, and several
 * promotional coupon and voucher tickets, for the billing form. The two order-ticket builders walk
 * the order grid row by row and read rows marked "L" and "P" (both, or one chosen by a flag). They
 * expand each row into item texts held in the form's shared arrays, replace names of available
 * pieces and sodas with their codes, and ask the printer manager which items belong on the given
 * printer. Group 1 items print on their own line; items of other groups are joined on one line
 * until the group changes or the row ends. An order ticket is printed only when at least one item
 * matched the printer, while the coupon methods always print and then call CortaTicket.
 */
using System;
using System.Data;
using System.Drawing.Drawing2D;
using System.IO;
using System.Net.Http;
using System.Windows.Forms;
using Soltenix.Comun.Json;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Managers;
using Soltenix.Poco;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Configuracion;
using Soltenix.Poco.Modelos.Impresoras;
using System.Linq;
using CrystalDecisions.CrystalReports.Engine;
using System.Drawing.Printing;

namespace Soltenix.App.Formularios
{
    public partial class Facturar : Form
    {
        /// <summary>
        /// Composes one order ticket for the printer described by item. TicketImpresionComanda
        /// collects the text, and a separate CreaTicket is used only to cut the paper afterwards.
        /// GrupoActualaImprimir is the starting group for joined lines and is reassigned while
        /// items are processed. The delivery time depends on Facturacion.varDelivery. The delivery
        /// client block at the end depends on pEsDelivery instead, and observacion is printed only
        /// in that block.
        /// </summary>
        private void LlenarPorductosParaImpresionComanadaNuevo(FlexCell.Grid gridflex, int GrupoActualaImprimir,
          ImpresoraSegunPuntoDeVentaDto item, bool pEsCxC, bool pEsVale, bool pEsDelivery,
          string pNombreClienteVale, string pNombreClienteCxC, string pNombreCliente, string NoPedido, string Cajero, string observacion)
        {
            string NombreProducto;
            string FilaProducto;
            string hora_delivery;
            // The delivery time is shown only when a delivery history record exists and the
            // delivery flag is on. A nonzero Delivery uses the record's FechaRegistro; otherwise
            // the form's _FechaHoraRegistroDelivery is used. In every other case the time stays
            // empty, which suppresses the "Hora Delivery" header line below.
            if (Facturacion.HistorialAtencionDeliveryDto != null && Facturacion.varDelivery == true)
            {
                if (Facturacion.HistorialAtencionDeliveryDto.Delivery != 0)
                {
                    hora_delivery = Facturacion.HistorialAtencionDeliveryDto.FechaRegistro.ToShortTimeString();
                }
                else
                {
                    hora_delivery = _FechaHoraRegistroDelivery.ToShortTimeString();
                }
            }
            else
            {
                hora_delivery = string.Empty;
            }
            NombreProducto = string.Empty;
            FilaProducto = string.Empty;
            // The printed date is the server date from the configuration manager, not the local
            // clock.
            var Fecha = _ConfiguracionManager.FechaServidor();
            // Set only when some item of the order is valid for this printer. While it stays
            // false, the ticket is composed but never printed or cut.
            bool ArchivoCreado = false;
            // Resolves the physical printer alias to the path later passed to PrintTicket.
            string RutaImpresora = Soltenix.Comun.Utils.UtilFunciones.RutaImpresoraporAlias(item.ImpresoraFisica);
            Soltenix.Comun.Utils.UtilFunciones.TicketImpresionComanda nuevoTicket = new Soltenix.Comun.Utils.UtilFunciones.TicketImpresionComanda();
            Soltenix.Comun.Utils.UtilFunciones.CreaTicket ticket = new Soltenix.Comun.Utils.UtilFunciones.CreaTicket(true, "");

            // The title and order number go through AddHeaderLine with true as the second
            // argument. The lines after them are subheader lines with false.
            nuevoTicket.AddHeaderLine(nuevoTicket.centrarTexto(Principal.WC_TITULO1), true);
            nuevoTicket.AddHeaderLine("Nro. Pedido: " + NoPedido, true);
            nuevoTicket.AddSubHeaderLine("Cajero: " + Cajero, false);
            nuevoTicket.AddSubHeaderLine("Fecha: " + Fecha.ToString(), false);
            nuevoTicket.AddSubHeaderLine("Punto de Venta: " + _PuntoVentaDescripcion, false);
            nuevoTicket.AddSubHeaderLine(nuevoTicket.LineasGuion(), false);
            nuevoTicket.AddSubHeaderLine(nuevoTicket.centrarTexto("RAZON SOCIAL"), false);
            // The client name is taken straight from the billing form's txtNombre box, trimmed.
            nuevoTicket.AddSubHeaderLine(nuevoTicket.ImpresionInicio(frmFacturar.txtNombre.Text.Trim()), false);
            nuevoTicket.AddSubHeaderLine(nuevoTicket.LineasGuion(), false);
            nuevoTicket.AddSubHeaderLine(item.Alias, false);
            // The VALE and CxC captions are independent, so both print when both flags are set.
            if (pEsVale)
            {
                nuevoTicket.AddSubHeaderLine(nuevoTicket.centrarTexto("VALE"), false);
            }
            if (pEsCxC)
            {
                nuevoTicket.AddSubHeaderLine(nuevoTicket.centrarTexto("CUENTAS POR COBRAR"), false);
            }
            nuevoTicket.AddSubHeaderLine("\n", false);
            // Non-empty only through the delivery branch at the top of the method.
            if (hora_delivery !=string.Empty)
            {
                nuevoTicket.AddSubHeaderLine("Hora Delivery: " + hora_delivery, false);
                nuevoTicket.AddSubHeaderLine(nuevoTicket.LineasGuion(), false);
            }

            // Makes the LOCAL heading print once, before the first row marked L, and not at all
            // when no row has that mark.
            bool band1 = false;
            // The loop starts at row 1, so row 0 of the grid is never read.
            for (int i = 1; i <= gridflex.Rows - 1; i++)
            {
                // Column 11 holds the row's L/P mark. It is trimmed so padding does not hide it.
                if (gridflex.Cell(i, 11).Text.Trim() == "L")
                {
                    if (!band1)
                    {
                        nuevoTicket.AddSubHeaderLine(nuevoTicket.centrarTexto("------- LOCAL------- "), false);
                        band1 = true;
                    }


                    // Fresh arrays and counters for every row, so texts from the previous row
                    // cannot carry over. The counters start at 1, which leaves slot 0 unused: the
                    // row's quantity (column 2) and name (column 1) land in slot 1, and both
                    // counters move to 2.
                    _ArrayNumeros = new string[100];
                    _ArrayTextos = new string[100];
                    _ContadorNumero = 1;
                    _ContadorTexto = 1;
                    _ArrayNumeros[_ContadorNumero++] = gridflex.Cell(i, 2).Text;
                    _ArrayTextos[_ContadorTexto++] = gridflex.Cell(i, 1).Text;

                    // Columns 8 and 9 reach FuncionClave only when non-empty. After column 8, both
                    // counters advance one more slot once FuncionClave returns.
                    if (gridflex.Cell(i, 8).Text != "")
                    {
                        FuncionClave(gridflex.Cell(i, 8).Text);
                        _ContadorNumero++;
                        _ContadorTexto++;
                    }

                    if (gridflex.Cell(i, 9).Text != "")
                    {
                        FuncionClave(gridflex.Cell(i, 9).Text);
                    }

                    // Each text is trimmed. A name found in the available pieces list is replaced
                    // by its CodPresas, and one found in the sodas list by its Codigo. If a name
                    // is in both lists, the soda code wins because it is assigned last. Unmatched
                    // texts keep their trimmed name, and the printer lookup below uses whatever
                    // value remains.
                    for (int indice = 1; indice <= CuentaTextos(_ArrayTextos); indice++)
                    {
                        _ArrayTextos[indice] = _ArrayTextos[indice].Trim();

                        var PresasDisponiblesDto = _PresasDisponiblesDtos.Where(p => p.Nombre == _ArrayTextos[indice].Trim()).FirstOrDefault();
                        var SodasDisponiblesDto = _SodasDisponiblesDtos.Where(s => s.Nombre == _ArrayTextos[indice]).FirstOrDefault();

                        if (PresasDisponiblesDto != null)
                        {
                            _ArrayTextos[indice] = PresasDisponiblesDto.CodPresas;
                        }

                        if (SodasDisponiblesDto != null)
                        {
                            _ArrayTextos[indice] = SodasDisponiblesDto.Codigo;
                        }
                    }

                    // For each text, the printer manager returns rows only when the item is valid
                    // for this printer. Column 0 of the first row is the printed name and column 3
                    // its group. int.Parse throws if the printer code or the group column is not
                    // an integer.
                    for (int k = 1; k <= CuentaTextos(_ArrayTextos); k++)
                    {
                        DataTable vT = _ImpresorasManager.ObtenerPorductosImpresoraValidos(int.Parse(item.CodImpresora.ToString()),
                            _ArrayTextos[k]);
                        if (vT.Rows.Count > 0)
                        {
                            ArchivoCreado = true;
                            NombreProducto = vT.Rows[0][0].ToString();
                            // Group 1 items bypass the joined line and print at once on their own
                            // line. They get the quantity as a prefix when the matching number
                            // slot is not null. A joined line already pending stays pending and
                            // prints later.
                            if (vT.Rows[0][3].ToString() == "1")
                            {
                                if (_ArrayNumeros[k] == null)
                                {
                                    nuevoTicket.AddSubHeaderLine(nuevoTicket.ImpresionInicio(NombreProducto), true);
                                }
                                else
                                {
                                    nuevoTicket.AddSubHeaderLine(nuevoTicket.ImpresionInicio(_ArrayNumeros[k] + " " + NombreProducto), true);
                                }

                            }
                            else
                            {
                                // An item in the current group is appended to the pending line,
                                // with two spaces as separator. Example, starting in group 2 with
                                // texts A, B, C in groups 2, 2, 3 and quantity 2 on A: after k=1
                                // the line is "2 A  ", after k=2 it is "2 A  B  ". At k=3 the
                                // group differs, so "  2 A  B  " prints, the line restarts as "C
                                // " and the current group becomes 3.
                                if (GrupoActualaImprimir == int.Parse(vT.Rows[0][3].ToString()))
                                {
                                    if (_ArrayNumeros[k] == null)
                                    {
                                        FilaProducto = FilaProducto + NombreProducto + "  ";
                                    }
                                    else
                                    {
                                        FilaProducto = FilaProducto + _ArrayNumeros[k] + " " + NombreProducto + "  ";
                                    }
                                }
                                else
                                {
                                    // A group change first flushes what was collected under the
                                    // previous group, then starts a new line with this item.
                                    if (FilaProducto != "")
                                    {
                                        nuevoTicket.AddSubHeaderLine(nuevoTicket.ImpresionInicio("  " + FilaProducto), true);
                                    }

                                    FilaProducto = "";

                                    if (_ArrayNumeros[k] == null)
                                    {
                                        FilaProducto = FilaProducto + NombreProducto + "  ";
                                    }
                                    else
                                    {
                                        FilaProducto = FilaProducto + _ArrayNumeros[k] + " " + NombreProducto + "  ";
                                    }

                                    // This item's group becomes the current one, so following
                                    // items of the same group join its line.
                                    GrupoActualaImprimir = int.Parse(vT.Rows[0][3].ToString());
                                }

                                // At the last text of the grid row, the pending line is printed
                                // and the group is reset to 2, so the next row starts grouping
                                // from 2. This branch is skipped when the last text is in group 1
                                // or is not routed to this printer. In that case the pending line
                                // is printed once all texts of the grid row are processed.
                                if (CuentaTextos(_ArrayTextos) == k)
                                {
                                    if (FilaProducto != "")
                                    {
                                        nuevoTicket.AddSubHeaderLine(nuevoTicket.ImpresionInicio("  " + FilaProducto), true);
                                    }

                                    FilaProducto = "";
                                    GrupoActualaImprimir = 2;
                                }
                            }
                        }
                    }

                    if (FilaProducto != "")
                    {
                        nuevoTicket.AddSubHeaderLine(nuevoTicket.ImpresionInicio("  " + FilaProducto), true);
                        FilaProducto = "";
                        GrupoActualaImprimir = 2;
                    }

                    // Column 12 is the row's note. Here it is lowercased and prefixed with "** ",
                    // and false is passed where item lines pass true.
                    if (gridflex.Cell(i, 12).Text != "")
                    {
                        nuevoTicket.AddSubHeaderLine(nuevoTicket.ImpresionInicio("** "+gridflex.Cell(i, 12).Text.ToLower()), false);
                    }
                }
            }

            // Second pass over the same grid, for rows marked P, under a LLEVAR heading added once
            // through AddHeaderLine. The per-row logic mirrors the L pass, except that item lines
            // use ImpresionInicioBold and the note is not lowercased.
            bool band2 = false;
            for (int i = 1; i <= gridflex.Rows - 1; i++)
            {
                if (gridflex.Cell(i, 11).Text.Trim() == "P")
                {
                    if (!band2)
                    {
                        nuevoTicket.AddHeaderLine("-------LLEVAR-------", false);
                        band2 = true;
                    }


                    // The same per-row reset as in the L pass. GrupoActualaImprimir is not reset
                    // here, so it keeps whatever value the L pass left.
                    _ArrayNumeros = new string[100];
                    _ArrayTextos = new string[100];
                    _ContadorNumero = 1;
                    _ContadorTexto = 1;
                    _ArrayNumeros[_ContadorNumero++] = gridflex.Cell(i, 2).Text;
                    _ArrayTextos[_ContadorTexto++] = gridflex.Cell(i, 1).Text;

                    if (gridflex.Cell(i, 8).Text != "")
                    {
                        FuncionClave(gridflex.Cell(i, 8).Text);
                        _ContadorNumero++;
                        _ContadorTexto++;
                    }

                    if (gridflex.Cell(i, 9).Text != "")
                    {
                        FuncionClave(gridflex.Cell(i, 9).Text);
                    }

                    for (int indice = 1; indice <= CuentaTextos(_ArrayTextos); indice++)
                    {
                        _ArrayTextos[indice] = _ArrayTextos[indice].Trim();

                        var PresasDisponiblesDto = _PresasDisponiblesDtos.Where(p => p.Nombre == _ArrayTextos[indice].Trim()).FirstOrDefault();
                        var SodasDisponiblesDto = _SodasDisponiblesDtos.Where(s => s.Nombre == _ArrayTextos[indice]).FirstOrDefault();

                        if (PresasDisponiblesDto != null)
                        {
                            _ArrayTextos[indice] = PresasDisponiblesDto.CodPresas;
                        }

                        if (SodasDisponiblesDto != null)
                        {
                            _ArrayTextos[indice] = SodasDisponiblesDto.Codigo;
                        }
                    }

                    for (int k = 1; k <= CuentaTextos(_ArrayTextos); k++)
                    {
                        DataTable vT = _ImpresorasManager.ObtenerPorductosImpresoraValidos(int.Parse(item.CodImpresora.ToString()),
                            _ArrayTextos[k]);
                        if (vT.Rows.Count > 0)
                        {
                            ArchivoCreado = true;
                            NombreProducto = vT.Rows[0][0].ToString();
                            // Group 1 items print alone, as in the L pass, but through
                            // ImpresionInicioBold.
                            if (vT.Rows[0][3].ToString() == "1")
                            {
                                if (_ArrayNumeros[k] == null)
                                {
                                    nuevoTicket.AddSubHeaderLine(nuevoTicket.ImpresionInicioBold(NombreProducto), true);
                                }
                                else
                                {
                                    nuevoTicket.AddSubHeaderLine(nuevoTicket.ImpresionInicioBold(_ArrayNumeros[k] + " " + NombreProducto), true);
                                }

                            }
                            else
                            {
                                if (GrupoActualaImprimir == int.Parse(vT.Rows[0][3].ToString()))
                                {
                                    if (_ArrayNumeros[k] == null)
                                    {
                                        FilaProducto = FilaProducto + NombreProducto + "  ";
                                    }
                                    else
                                    {
                                        FilaProducto = FilaProducto + _ArrayNumeros[k] + " " + NombreProducto + "  ";
                                    }
                                }
                                else
                                {
                                    if (FilaProducto != "")
                                    {
                                        nuevoTicket.AddSubHeaderLine(nuevoTicket.ImpresionInicioBold("  " + FilaProducto), true);
                                    }

                                    FilaProducto = "";

                                    if (_ArrayNumeros[k] == null)
                                    {
                                        FilaProducto = FilaProducto + NombreProducto + "  ";
                                    }
                                    else
                                    {
                                        FilaProducto = FilaProducto + _ArrayNumeros[k] + " " + NombreProducto + "  ";
                                    }

                                    GrupoActualaImprimir = int.Parse(vT.Rows[0][3].ToString());
                                }

                                // On the last text of the row, the pending line is flushed and the
                                // group returns to 2, the same rule as in the L pass.
                                if (CuentaTextos(_ArrayTextos) == k)
                                {
                                    if (FilaProducto != "")
                                    {
                                        nuevoTicket.AddSubHeaderLine(nuevoTicket.ImpresionInicioBold("  " + FilaProducto), true);
                                    }

                                    FilaProducto = "";
                                    GrupoActualaImprimir = 2;
                                }
                            }
                        }
                    }

                    // End-of-row flush for a line still pending, in bold.
                    if (FilaProducto != "")
                    {
                        nuevoTicket.AddSubHeaderLine(nuevoTicket.ImpresionInicioBold("  " + FilaProducto), true);
                        FilaProducto = "";
                        GrupoActualaImprimir = 2;
                    }

                    if (gridflex.Cell(i, 12).Text != "")
                    {
                        nuevoTicket.AddSubHeaderLine(nuevoTicket.ImpresionInicio("** " + gridflex.Cell(i, 12).Text), false);
                    }
                }
            }

            // The footer and printing happen only when an item matched this printer. The vale, CxC
            // and delivery blocks are independent, so an order with several flags gets one client
            // block per flag.
            if (ArchivoCreado)
            {
                nuevoTicket.AddFooterLine(nuevoTicket.LineasGuion(), false);
                if (pEsVale)
                {
                    nuevoTicket.AddFooterLine(nuevoTicket.centrarTexto("DATOS CLIENTE"), false);
                    nuevoTicket.AddFooterLine(nuevoTicket.centrarTexto("Nombre: " + pNombreClienteVale), false);
                    nuevoTicket.AddFooterLine(nuevoTicket.LineasGuion(), false);
                }
                if (pEsCxC)
                {
                    nuevoTicket.AddFooterLine(nuevoTicket.centrarTexto("DATOS CLIENTE"), false);
                    nuevoTicket.AddFooterLine(nuevoTicket.centrarTexto("Nombre: " + pNombreClienteCxC), false);
                    nuevoTicket.AddFooterLine(nuevoTicket.LineasGuion(), false);
                }
                if (pEsDelivery)
                {
                    // Ci and Telefono fall back to empty text when the delivery client or address
                    // record is null.
                    string ci = Facturacion.ClientesDeliveryDto != null ? Facturacion.ClientesDeliveryDto.Ci.ToString() : "";
                    string telefono = Facturacion.DireccionesDeliveryDto != null ?  Facturacion.DireccionesDeliveryDto.Telefono.ToString() : "";
                    nuevoTicket.AddFooterLine(nuevoTicket.centrarTexto("DATOS CLIENTE"), false);
                    nuevoTicket.AddFooterLine(nuevoTicket.centrarTexto("Nombre: " + pNombreCliente), false);
                    nuevoTicket.AddFooterLine(nuevoTicket.centrarTexto("C.I. : " + ci), false);
                    nuevoTicket.AddFooterLine(nuevoTicket.centrarTexto("Telefono : " + telefono), false);
                    nuevoTicket.AddFooterLine(nuevoTicket.centrarTexto("Observ.: " + observacion), false);
                    nuevoTicket.AddFooterLine(nuevoTicket.LineasGuion(), false);
                }
                // PrintTicket sends the composed lines to RutaImpresora. CortaTicket on the
                // separate CreaTicket is called only after it returns.
                nuevoTicket.PrintTicket(RutaImpresora, false);
                ticket.CortaTicket();
            }
        }

        /// <summary>
        /// Composes an order ticket through a CreaTicket built with the printer path, adding each
        /// line as it is produced. bandera chooses a single pass: 1 prints rows marked L and 2
        /// prints rows marked P. pTipoPrepracion is the heading printed once before the first
        /// matching row. Any other bandera matches no row, so nothing is printed. Grouping, group 1
        /// lines and row flushing follow LlenarPorductosParaImpresionComanadaNuevo, but there are
        /// no bold lines, no delivery time and only the name in the delivery block.
        /// </summary>
        private void LlenarPorductosParaImpresionComanada_ANTES(FlexCell.Grid gridflex, int GrupoActualaImprimir, int bandera,
            ImpresoraSegunPuntoDeVentaDto item, string pTipoPrepracion, bool pEsCxC, bool pEsVale, bool pEsDelivery,
            string pNombreClienteVale, string pNombreClienteCxC, string pNombreCliente,string NoPedido,string Cajero)
        {
            string NombreProducto;
            string FilaProducto;

            NombreProducto = string.Empty;
            FilaProducto = string.Empty;
            // The server date from the configuration manager, printed in the header.
            var Fecha = _ConfiguracionManager.FechaServidor();
            bool ArchivoCreado = false;
            string RutaImpresora = Soltenix.Comun.Utils.UtilFunciones.RutaImpresoraporAlias(item.ImpresoraFisica);
            Soltenix.Comun.Utils.UtilFunciones.CreaTicket ticket = new Soltenix.Comun.Utils.UtilFunciones.CreaTicket(false,RutaImpresora);
            ticket.TextoCentro(Principal.WC_TITULO1);
            ticket.TextoCentro("Nro. Pedido: " + NoPedido);
            ticket.TextoIzquierda("Cajero: "+ Cajero);
            ticket.TextoIzquierda("Fecha: " + Fecha.ToString());
            ticket.TextoIzquierda("Punto de Venta: " + _PuntoVentaDescripcion);
            ticket.LineasGuion();
            ticket.TextoCentro("RAZON SOCIAL");
            ticket.ImpresionInicio(frmFacturar.txtNombre.Text.Trim());
                        ticket.LineasGuion();
            ticket.TextoCentro(item.Alias);
            if (pEsVale)
            {
                ticket.TextoCentro("VALE");
            }
            if (pEsCxC)
            {
                ticket.TextoCentro("CUENTAS POR COBRAR");
            }
            // A blank line between the header and the item list.
            ticket.AgregaSaltoLinea();

            bool band1 = false;
            for (int i = 1; i <= gridflex.Rows - 1; i++)
            {
                // A row qualifies only when its mark matches the pass chosen by bandera.
                if ((gridflex.Cell(i, 11).Text.Trim() == "L" && bandera == 1) || (gridflex.Cell(i, 11).Text.Trim() == "P" && bandera == 2))
                {
                    if (!band1)
                    {
                        ticket.TextoCentro(pTipoPrepracion);
                        band1 = true;
                    }


                    // Per-row reset of the shared arrays and counters, as in the other builder,
                    // with slot 0 left unused.
                    _ArrayNumeros = new string[100];
                    _ArrayTextos = new string[100];
                    _ContadorNumero = 1;
                    _ContadorTexto = 1;
                    _ArrayNumeros[_ContadorNumero++] = gridflex.Cell(i, 2).Text;
                    _ArrayTextos[_ContadorTexto++] = gridflex.Cell(i, 1).Text;

                    if (gridflex.Cell(i, 8).Text != "")
                    {
                        FuncionClave(gridflex.Cell(i, 8).Text);
                        _ContadorNumero++;
                        _ContadorTexto++;
                    }

                    if (gridflex.Cell(i, 9).Text != "")
                    {
                        FuncionClave(gridflex.Cell(i, 9).Text);
                    }

                    // Name-to-code mapping for pieces and sodas. The soda code takes precedence
                    // when a name is in both lists.
                    for (int indice = 1; indice <= CuentaTextos(_ArrayTextos); indice++)
                    {
                        _ArrayTextos[indice] = _ArrayTextos[indice].Trim();

                        var PresasDisponiblesDto = _PresasDisponiblesDtos.Where(p => p.Nombre == _ArrayTextos[indice].Trim()).FirstOrDefault();
                        var SodasDisponiblesDto = _SodasDisponiblesDtos.Where(s => s.Nombre == _ArrayTextos[indice]).FirstOrDefault();

                        if (PresasDisponiblesDto != null)
                        {
                            _ArrayTextos[indice] = PresasDisponiblesDto.CodPresas;
                        }

                        if (SodasDisponiblesDto != null)
                        {
                            _ArrayTextos[indice] = SodasDisponiblesDto.Codigo;
                        }
                    }

                    // The printer lookup and grouping work as in the other builder, but each
                    // finished line goes straight to the CreaTicket.
                    for (int k = 1; k <= CuentaTextos(_ArrayTextos); k++)
                    {
                        DataTable vT = _ImpresorasManager.ObtenerPorductosImpresoraValidos(int.Parse(item.CodImpresora.ToString()),
                            _ArrayTextos[k]);
                        if (vT.Rows.Count > 0)
                        {
                            ArchivoCreado = true;
                            NombreProducto = vT.Rows[0][0].ToString();
                            if (vT.Rows[0][3].ToString() == "1")
                            {
                                if (_ArrayNumeros[k] == null)
                                {
                                    ticket.ImpresionInicio(NombreProducto);
                                }
                                else
                                {
                                    ticket.ImpresionInicio(_ArrayNumeros[k] + " " + NombreProducto);
                                }

                            }
                            else
                            {
                                if (GrupoActualaImprimir == int.Parse(vT.Rows[0][3].ToString()))
                                {
                                    if (_ArrayNumeros[k] == null)
                                    {
                                        FilaProducto = FilaProducto + NombreProducto + "  ";
                                    }
                                    else
                                    {
                                        FilaProducto = FilaProducto + _ArrayNumeros[k] + " " + NombreProducto + "  ";
                                    }
                                }
                                else
                                {
                                    if (FilaProducto != "")
                                    {
                                        ticket.ImpresionInicio("  " + FilaProducto);
                                    }

                                    FilaProducto = "";

                                    if (_ArrayNumeros[k] == null)
                                    {
                                        FilaProducto = FilaProducto + NombreProducto + "  ";
                                    }
                                    else
                                    {
                                        FilaProducto = FilaProducto + _ArrayNumeros[k] + " " + NombreProducto + "  ";
                                    }

                                    GrupoActualaImprimir = int.Parse(vT.Rows[0][3].ToString());
                                }

                                if (CuentaTextos(_ArrayTextos) == k)
                                {
                                    if (FilaProducto != "")
                                    {
                                        ticket.ImpresionInicio("  " + FilaProducto);
                                    }

                                    FilaProducto = "";
                                    GrupoActualaImprimir = 2;
                                }
                            }
                        }
                    }

                    if (FilaProducto != "")
                    {
                        ticket.ImpresionInicio("  " + FilaProducto);
                        FilaProducto = "";
                        GrupoActualaImprimir = 2;
                    }

                    // Here the note prints as written, with no prefix or lowercasing.
                    if (gridflex.Cell(i, 12).Text != "")
                    {
                        ticket.ImpresionInicio(gridflex.Cell(i, 12).Text);
                    }
                }
            }

            // With no matched item, nothing is printed or cut, even though header lines were
            // already given to the CreaTicket.
            if (ArchivoCreado)
            {
                ticket.LineasGuion();
                if (pEsVale)
                {
                    ticket.TextoCentro("DATOS CLIENTE");
                    ticket.TextoCentro("Nombre: " + pNombreClienteVale);
                    ticket.LineasGuion();
                }
                if (pEsCxC)
                {
                    ticket.TextoCentro("DATOS CLIENTE");
                    ticket.TextoCentro("Nombre: " + pNombreClienteCxC);
                    ticket.LineasGuion();
                }
                if (pEsDelivery)
                {
                    ticket.TextoCentro("DATOS CLIENTE");
                    ticket.TextoCentro("Nombre: " + pNombreCliente);
                    ticket.LineasGuion();
                }
                // ImprimirTodo sends the accumulated lines, and CortaTicket follows it.
                ticket.ImprimirTodo();
                ticket.CortaTicket();
            }
        }

        /// <summary>
        /// Prints a text file to the printer named by CreaTicket.NombreImpresora without opening
        /// the file in another program. The StreamReader is captured by the PrintPage handler, and
        /// pd.Print() runs inside the using block, so the reader stays open across all pages. Each
        /// page draws lines in the form's Font from the top margin until the next line would pass
        /// the bottom margin. For example, a margin area 1000 units tall with a line height of 20
        /// holds 50 lines per page.
        /// </summary>
        private void ImprimirDocumentoSinAbrirlo(string archivo)
        {
            using (var sr = new StreamReader(archivo))
            {
                var pd = new PrintDocument();
                pd.PrinterSettings.PrinterName = Soltenix.Comun.Utils.UtilFunciones.CreaTicket.NombreImpresora();
                pd.PrintPage += (s, e) =>
                {
                    float alto = this.Font.GetHeight(e.Graphics);
                    float y = e.MarginBounds.Top;
                    string linea;
                    // The space check is evaluated before ReadLine, so a line that would not fit
                    // is not consumed and instead starts the next page.
                    while (y + alto <= e.MarginBounds.Bottom && (linea = sr.ReadLine()) != null)
                    {
                        e.Graphics.DrawString(linea, this.Font, System.Drawing.Brushes.Black, e.MarginBounds.Left, y);
                        y += alto;
                    }
                    // Peek returns -1 at end of file, so another page is requested only while
                    // unread text remains. An empty file prints one blank page.
                    e.HasMorePages = sr.Peek() >= 0;
                };
                pd.Print();
                sr.Close();
            }
        }

        /// <summary>
        /// Prints a promotion coupon through CreaTicket. The promo name and unique code are
        /// centred, followed by the invoice data and underscore fields for name, ID and phone
        /// numbers. Pairs of AgregaSaltoLinea calls add blank space between those fields.
        /// ImprimirTodo is called before CortaTicket.
        /// </summary>
        private void ImprimeTicket(string nombreSucursal, DateTime fecha, string num_autoriz,
            int factura, string razonSocial, string nit, string codigoCupon)
        {
            Soltenix.Comun.Utils.UtilFunciones.CreaTicket ticket = new Soltenix.Comun.Utils.UtilFunciones.CreaTicket(true, "");

            ticket.TextoCentro(this._NombrePromo.Trim());
            ticket.TextoCentro("CÓDIGO ÚNICO: " + codigoCupon.ToString().Trim());
            ticket.LineasAsterisco();
            // Labels are padded with spaces to the same width so the values line up in one column.
            ticket.TextoIzquierda("RESTAURANTE:  " + nombreSucursal);
            ticket.TextoIzquierda("FECHA:        " + fecha.ToShortDateString());
            ticket.TextoIzquierda("NUM. AUTORIZ: " + num_autoriz.Trim());
            ticket.TextoIzquierda("FACTURA:      " + factura);
            // The business name goes through LiteralImporte rather than TextoIzquierda like the
            // other invoice fields.
            ticket.LiteralImporte("RAZON SOCIAL: " + razonSocial.Trim());
            ticket.TextoIzquierda("NIT:          " + nit.Trim());
            ticket.AgregaSaltoLinea();
            ticket.AgregaSaltoLinea();
            ticket.TextoIzquierda("Nombre y Apellidos:   ______________________________");
            ticket.AgregaSaltoLinea();
            ticket.AgregaSaltoLinea();
            ticket.TextoIzquierda("____________________________________________________");
            ticket.AgregaSaltoLinea();
            ticket.AgregaSaltoLinea();
            ticket.TextoIzquierda("C.I. :       ______________________________");
            ticket.AgregaSaltoLinea();
            ticket.AgregaSaltoLinea();
            ticket.TextoIzquierda("Números de Teléfonos: ______________________________");
            ticket.AgregaSaltoLinea();
            ticket.ImprimirTodo();
            ticket.CortaTicket();
        }


        /// <summary>
        /// Prints entry coupons for the products in pDt. The stock manager returns a ResultadoDto,
        /// and only a Success of 0 leads to printing. Data is deserialized as a list and only its
        /// first element is used; First throws if the list is empty. Cantidad coupons are printed,
        /// and a Cantidad of zero or less prints none.
        /// </summary>
        private void ImrimirEntradaMulticine(DataTable pDt)
        {
            ResultadoDto f1 = this._StockManager.ProductosOnlineCantidadPromocion(pDt);
            if (f1.Success == 0)
            {
                var dtoProductosOnlineCantidadPromocion = SerializarJson.DesSerializarList<ProductosOnlineCantidadPromocionDto>(f1.Data).First();
                if (dtoProductosOnlineCantidadPromocion.Cantidad > 0)
                {
                    // Both titles are read once from configuration, outside the loop, and reused
                    // for every coupon.
                    var WC_TITULO2 = _ConfiguracionManager.ObtieneValorConfig("WC_TITULO2");
                    var WC_TITULO1 = _ConfiguracionManager.ObtieneValorConfig("WC_TITULO1");

                    var Fecha = _ConfiguracionManager.FechaServidor();
                    // Example: a Cantidad of 3 prints three tickets labelled Cupon 1, 2 and 3,
                    // because the label shows i + 1.
                    for (int i = 0; i < dtoProductosOnlineCantidadPromocion.Cantidad; i++)
                    {
                        // A new CreaTicket and TicketImpresionComanda for each coupon, so each
                        // coupon is printed and cut on its own.
                        Soltenix.Comun.Utils.UtilFunciones.CreaTicket ticket = new Soltenix.Comun.Utils.UtilFunciones.CreaTicket(true, "");

                        Soltenix.Comun.Utils.UtilFunciones.TicketImpresionComanda nuevoTicket = new Soltenix.Comun.Utils.UtilFunciones.TicketImpresionComanda();

                        nuevoTicket.AddHeaderLine(nuevoTicket.centrarTextoNegrita(WC_TITULO1), false);
                        nuevoTicket.AddSubHeaderLine("\n", false);
                        nuevoTicket.AddSubHeaderLine(nuevoTicket.centrarTextoNegrita("RESTAURANTE:  " + WC_TITULO2), false);
                        nuevoTicket.AddSubHeaderLine("________________________________________", false);
                        nuevoTicket.AddSubHeaderLine("\n", false);
                        nuevoTicket.AddSubHeaderLine("Fecha :         " + Fecha.ToShortDateString(), false);
                        nuevoTicket.AddSubHeaderLine("Num. Autoriz. : " + dtoProductosOnlineCantidadPromocion.NumAutorizacion.Trim(), false);
                        nuevoTicket.AddSubHeaderLine("Factura :       " + dtoProductosOnlineCantidadPromocion.Factura.ToString(), false);
                        nuevoTicket.AddSubHeaderLine("________________________________________", false);
                        nuevoTicket.AddSubHeaderLine("\n", false);
                        nuevoTicket.AddSubHeaderLine(nuevoTicket.ImpresionInicio("Cliente: " + dtoProductosOnlineCantidadPromocion.Nombre.Trim()), true);
                        nuevoTicket.AddSubHeaderLine("\n", false);
                        nuevoTicket.AddSubHeaderLine("Cupon : " + (i + 1).ToString(), true);
                        nuevoTicket.AddSubHeaderLine("________________________________________", false);
                        nuevoTicket.AddSubHeaderLine("\n", false);
                        nuevoTicket.AddSubHeaderLine("Valido por 1 entrada al Autocine para  2", false);
                        nuevoTicket.AddSubHeaderLine("personas en el día de su función.", false);
                        nuevoTicket.AddSubHeaderLine("________________________________________", false);
                        nuevoTicket.AddSubHeaderLine("\n", false);
                        // The expiry date is the server date plus ten months. AddMonths clamps to
                        // the target month's last day, so 31 January becomes 30 November.
                        nuevoTicket.AddSubHeaderLine("Valido hasta: " + Fecha.AddMonths(10).ToShortDateString(), false);
                        nuevoTicket.AddSubHeaderLine("________________________________________", false);
                        nuevoTicket.AddSubHeaderLine("\n", false);
                        nuevoTicket.AddSubHeaderLine("Canje en el Autocine de Multicine.", false);
                        nuevoTicket.AddSubHeaderLine("(La Paz, Av. Arce).", false);
                        nuevoTicket.AddSubHeaderLine("________________________________________", false);
                        nuevoTicket.AddSubHeaderLine("\n", false);
                        nuevoTicket.AddSubHeaderLine(" DISFRUTA DE TU PELÍCULA EN EL AUTOCINE ", false);
                        nuevoTicket.AddSubHeaderLine("               DE MULTICINE.            ", false);
                        // PrintTicket is called with an empty path and true, as in
                        // ImprimeTicketNuevo. The order builder passes the resolved printer path
                        // and false instead.
                        nuevoTicket.PrintTicket("", true);

                        ticket.CortaTicket();
                    }
                }
            }
        }

        /// <summary>
        /// Prints the same promotion coupon as ImprimeTicket, but composed with
        /// TicketImpresionComanda. Each blank line is a "\n" subheader line instead of an
        /// AgregaSaltoLinea call, and the text is sent with PrintTicket before the cut.
        /// </summary>
        private void ImprimeTicketNuevo(string nombreSucursal, DateTime fecha, string num_autoriz,
           int factura, string razonSocial, string nit, string codigoCupon)
        {
            Soltenix.Comun.Utils.UtilFunciones.CreaTicket ticket = new Soltenix.Comun.Utils.UtilFunciones.CreaTicket(true, "");
            Soltenix.Comun.Utils.UtilFunciones.TicketImpresionComanda nuevoTicket = new Soltenix.Comun.Utils.UtilFunciones.TicketImpresionComanda();
            nuevoTicket.AddHeaderLine(nuevoTicket.centrarTexto(_NombrePromo.Trim()), false);
            nuevoTicket.AddSubHeaderLine(nuevoTicket.centrarTexto("CÓDIGO ÚNICO: " + codigoCupon.ToString().Trim()), false);
            nuevoTicket.AddSubHeaderLine("", false);
            nuevoTicket.AddSubHeaderLine("RESTAURANTE:  " + nombreSucursal, false);
            nuevoTicket.AddSubHeaderLine("FECHA:        " + fecha.ToShortDateString(), false);
            nuevoTicket.AddSubHeaderLine("NUM. AUTORIZ: " + num_autoriz.Trim(), false);
            nuevoTicket.AddSubHeaderLine("FACTURA:      " + factura, false);
            // The business name is wrapped by ImpresionInicio, as item lines are in the order
            // tickets, instead of LiteralImporte.
            nuevoTicket.AddSubHeaderLine(nuevoTicket.ImpresionInicio("RAZON SOCIAL: " + razonSocial.Trim()), false);
            nuevoTicket.AddSubHeaderLine("NIT:          " + nit.Trim(), false);
            nuevoTicket.AddSubHeaderLine("\n", false);
            nuevoTicket.AddSubHeaderLine("\n", false);
            nuevoTicket.AddSubHeaderLine("Nombre y Apellidos:   ______________________________", false);
            nuevoTicket.AddSubHeaderLine("\n", false);
            nuevoTicket.AddSubHeaderLine("\n", false);
            nuevoTicket.AddSubHeaderLine("____________________________________________________", false);
            nuevoTicket.AddSubHeaderLine("\n", false);
            nuevoTicket.AddSubHeaderLine("\n", false);
            nuevoTicket.AddSubHeaderLine("C.I. :       ______________________________", false);
            nuevoTicket.AddSubHeaderLine("\n", false);
            nuevoTicket.AddSubHeaderLine("\n", false);
            nuevoTicket.AddSubHeaderLine("Números de Teléfonos: ______________________________", false);
            nuevoTicket.AddSubHeaderLine("\n", false);
            nuevoTicket.PrintTicket("",true);
            ticket.CortaTicket();
        }

        /// <summary>
        /// Prints a voucher through CreaTicket. The invoice data comes first, between underscore
        /// rules, followed by centred text stating that the voucher is exchanged for numeroCupones
        /// coupons with the restaurant administrator. ImprimirTodo precedes CortaTicket.
        /// </summary>
        private void ImprimirVoucherManual(int numeroCupones, string nombreSucursal,
            DateTime fecha, string num_autoriz, int factura)
        {
            Soltenix.Comun.Utils.UtilFunciones.CreaTicket ticket = new Soltenix.Comun.Utils.UtilFunciones.CreaTicket(true, "");

            ticket.TextoIzquierda("____________________________________________________");
            ticket.TextoIzquierda("RESTAURANTE:  " + nombreSucursal);
            ticket.TextoIzquierda("FECHA:        " + fecha.ToShortDateString());
            ticket.TextoIzquierda("NUM. AUTORIZ: " + num_autoriz.Trim());
            ticket.TextoIzquierda("FACTURA:      " + factura);
            ticket.AgregaSaltoLinea();
            ticket.TextoIzquierda("____________________________________________________");
            // string.Format inserts the count, so 5 gives "CANJEE ESTE VOUCHER POR 5 CUPONES".
            // Zero or negative counts are printed as given.
            ticket.TextoCentro(string.Format("CANJEE ESTE VOUCHER POR {0} CUPONES", numeroCupones));
            ticket.TextoCentro("CON EL ADMINISTRADOR DEL RESTAURANTE");
            ticket.TextoCentro(nombreSucursal);
            ticket.TextoIzquierda("____________________________________________________");
            ticket.ImprimirTodo();
            ticket.CortaTicket();
        }
    }
}
