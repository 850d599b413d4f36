/*
 * Builds the layout of the chosen-products grid, works out the delivery shipping cost from a
 * product list, and checks that soda-linked products have a soda before going on. It also handles
 * the menu slider and two timers. The grid's column positions are shared: the header setup puts
 * the code in column 1, the soda in column 9 and the product name in column 10, and the soda check
 * reads those same columns. Moving a column in the setup means changing the check too.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Configuracion;
using FlexCell;

namespace Soltenix.App.Formularios
{
    public partial class Facturacion : Form
    {
        /// <summary>
        /// Row 0 is the header row, and column 0 gets width 0. Only columns 2 to 5 stay visible.
        /// Columns 1 and 6 to 15 are hidden but still hold per-row data that other methods read.
        /// </summary>
        private void ConstruyendoGridProductosElegidos()
        {
            gridProductosElegidos.Column(0).Width = 0;
            gridProductosElegidos.Cell(0, 1).Text = "Codigo";
            gridProductosElegidos.Cell(0, 2).Text = "Cant.";
            gridProductosElegidos.Cell(0, 3).Text = "Descripción";
            gridProductosElegidos.Cell(0, 4).Text = "Precio Unit.";
            gridProductosElegidos.Cell(0, 5).Text = "Debe";
            gridProductosElegidos.Cell(0, 6).Text = "Cod Referencia";
            gridProductosElegidos.Cell(0, 7).Text = "Cod Vale";
            gridProductosElegidos.Cell(0, 8).Text = "Presa";
            gridProductosElegidos.Cell(0, 9).Text = "Soda";
            gridProductosElegidos.Cell(0, 10).Text = "Producto";
            gridProductosElegidos.Cell(0, 11).Text = "Local/LLevar";
            gridProductosElegidos.Cell(0, 12).Text = "Algomas";
            gridProductosElegidos.Cell(0, 13).Text = "nit";
            gridProductosElegidos.Cell(0, 14).Text = "Extras";
            gridProductosElegidos.Cell(0, 15).Text = "Codigo QR";
            gridProductosElegidos.Column(2).Width = 40;
            gridProductosElegidos.Column(3).Width = 245;
            gridProductosElegidos.Column(4).Width = 75;
            gridProductosElegidos.Column(5).Width = 75;
            gridProductosElegidos.Column(1).Visible = false;
            gridProductosElegidos.Column(6).Visible = false;
            gridProductosElegidos.Column(7).Visible = false;
            gridProductosElegidos.Column(8).Visible = false;
            gridProductosElegidos.Column(9).Visible = false;
            gridProductosElegidos.Column(10).Visible = false;
            gridProductosElegidos.Column(11).Visible = false;
            gridProductosElegidos.Column(12).Visible = false;
            gridProductosElegidos.Column(13).Visible = false;
            gridProductosElegidos.Column(14).Visible = false;
            gridProductosElegidos.Column(15).Visible = false;
            gridProductosElegidos.Column(2).Alignment = AlignmentEnum.CenterCenter;
            gridProductosElegidos.Column(4).Alignment = AlignmentEnum.RightCenter;
            gridProductosElegidos.Column(5).Alignment = AlignmentEnum.RightCenter;
            gridProductosElegidos.Cell(0, 4).Alignment = AlignmentEnum.CenterCenter;
            gridProductosElegidos.Cell(0, 5).Alignment = AlignmentEnum.CenterCenter;
            gridProductosElegidos.Refresh();
        }

        /// <summary>
        /// The property is set to 0 for each non-matching item until the first item whose code
        /// equals _WC_PROD_COSTO, and then the method returns. For example, [A, cost item with Debe
        /// 15] gives 0 after A and then 15. An empty list leaves the earlier value unchanged.
        /// </summary>
        public void ValorCostoDeEnvioDelivery(List<ProductosClientesDeliveryDto> dt)
        {
            foreach (var producto in dt)
            {
                if (producto.CodProducto == _WC_PROD_COSTO)
                {
                    CostoDeEnvioDelivery = Convert.ToDecimal(producto.Debe);
                    return;
                }
                CostoDeEnvioDelivery =0;
            }

            
        }


        /// <summary>
        /// Starts at row 1 to skip the header. A row needs a soda when its trimmed code in column 1
        /// matches a product in _ProductosImpresoraRefrescos. The first such row with an empty
        /// column 9 shows a warning naming the product from column 10 and returns false.
        /// </summary>
        private bool ValidaProductosConRefresco()
        {

            int fila = 1;
            while (fila < gridProductosElegidos.Rows)
            {
                var productoPadre = _ProductosImpresoraRefrescos.FirstOrDefault(x => x.CodTexto.Trim()==gridProductosElegidos.Cell(fila,1).Text.Trim());
                if (productoPadre != null)
                {
                    var refrescoMarcaProducto= gridProductosElegidos.Cell(fila,9).Text.Trim();
                    if (refrescoMarcaProducto == string.Empty )
                    {
                        MessageBox.Show("El producto "+ gridProductosElegidos.Cell(fila,10).Text.Trim() +" no tienen asignado su Refresco, por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return false;
                    }
                }
                fila++;
            }
            return true;
        }

        /// <summary>
        /// The menu buttons are shown before the menu is rebuilt from "0", and hidden again at the
        /// end. In between, the first menu button's click handler runs with the same sender and
        /// args, so the first menu page loads.
        /// </summary>
        private void trackBarMenu_Scroll(object sender, EventArgs e)
        {
            ApareceBotonesBtnMenu();
            ArmaMenuPrincipal("0");
            if (trackBarMenu.Value == trackBarMenu.Value)
            {
                ConstruccionMenuPrincipal();
            }
            BtnMenu1_Click(sender, e);
            DesapareceBotonesBtnMenu();
        }

        /// <summary>
        /// Each tick shows the server's date and time rather than the local clock's. While the
        /// delivery flag is set, the alert colouring takes over and the colour reset below is
        /// skipped. Once the flag clears, the next tick puts BtnPostPago back to Gainsboro on
        /// black.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            var fecha = _ConfiguracionManager.FechaServidor();
            lblFecha.Text = fecha.ToLongDateString();
            lblHora.Text = fecha.ToLongTimeString();
            if (_SwCambiaColorDelivery)
            {
                CambiaColorAlerta();
                return;
            }
            BtnPostPago.BackColor = Color.Gainsboro;
            BtnPostPago.ForeColor = Color.Black;

        }
        private void timerActualizaDatos_Tick(object sender, EventArgs e)
        {
            // Runs the pending delivery-order check on every tick of this timer.
            VerificaPeidosDeliveryPendientes();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are disposed only on an explicit dispose call, when disposing is
            // true.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
