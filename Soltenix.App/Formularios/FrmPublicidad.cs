/*
 * Shows a borderless, always-on-top advertising window that cycles through up to ten images from a
 * folder, and can switch to a QR payment view and back. When the form is shown, it reads the
 * folder's image paths and starts an async loop that advances an index every few seconds. On each
 * tick, MostrarImagenActual displays the image from a cache that a background task fills in blocks
 * of ten files. MostrarQR sets a flag that makes the loop skip ticks until VolverAPublicidad
 * clears it. The form owns each displayed Image and disposes it when it is replaced or when the
 * form closes.
 */
using Soltenix.App.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Soltenix.App.Formularios
{
    public class FrmPublicidad : Form
    {
        /// <summary>
        /// Folder the images are read from; each time the form is shown it is overwritten from
        /// Principal.WC_DIR_IMG_PUBL.
        /// </summary>
        public string _carpetaImagenes;
        private string[] _rutasImagenes = Array.Empty<string>();
        /// <summary>
        /// Position in _rutasImagenes of the next image to show; the loop advances it modulo the
        /// path count.
        /// </summary>
        private int _indiceImagenActual = 0;
        /// <summary>
        /// While true, the rotation loop keeps running but shows nothing, so the QR stays on
        /// screen.
        /// </summary>
        private bool _mostrandoQR = false;
        private CancellationTokenSource? _ctsRotacion;
        /// <summary>
        /// Background task that fills the cache; a new block load starts only when this is null or
        /// completed.
        /// </summary>
        private Task? _precargaEnCurso = null;
        /// <summary>
        /// Image currently shown in Pic1; the form disposes it when it is replaced or when the form
        /// closes.
        /// </summary>
        private Image _ultimaImagen = null;
        /// <summary>
        /// Raw file bytes keyed by path, so each tick decodes images from memory instead of reading
        /// them from disk.
        /// </summary>
        private Dictionary<string, byte[]> _cacheImagenes = new();
        /// <summary>
        /// Block whose files the cache holds; -1 means none is loaded, so the first display always
        /// starts a load.
        /// </summary>
        private int _bloqueActual = -1;
        private const int TAMANO_BLOQUE = 10;
        private const int MAX_IMAGENES = 10;
        private const int TIEMPO_CARGA_MS = 3000; // tiempo máximo en ms
        /// <summary>
        /// Backs Instancia; it is replaced with a new form once the previous one is disposed.
        /// </summary>
        private static FrmPublicidad _instancia;

        protected override bool ShowWithoutActivation => true;

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x08000000 | 0x00000080; // WS_EX_NOACTIVATE | WS_EX_TOOLWINDOW
                return cp;
            }
        }

        /// <summary>
        /// Returns the shared form, creating a new one on first use or after the previous instance
        /// was disposed, so callers never receive a disposed form.
        /// </summary>
        public static FrmPublicidad Instancia
        {
            get
            {
                if (_instancia == null || _instancia.IsDisposed)
                {
                    _instancia = new FrmPublicidad();
                }
                return _instancia;
            }
        }

        public FrmPublicidad()
        {
            InitializeComponent();

            FormBorderStyle = FormBorderStyle.None;
            // Runs after InitializeComponent, so Manual replaces the designer's CenterScreen and
            // callers must position the window themselves.
            StartPosition = FormStartPosition.Manual;
            TopMost = true;
            ShowInTaskbar = false;
            // The window handle exists by Load, so the extended-style change applies to the real
            // window.
            this.Load += (s, e) => HideFromAltTab();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Stops the rotation loop; its pending Task.Delay ends with a TaskCanceledException,
            // which the loop catches.
            _ctsRotacion?.Cancel();
            _ultimaImagen?.Dispose();
            LimpiarCacheImagenes();
            base.OnFormClosing(e);
        }

        public void MostrarQR(Image qr, string idTexto, string vencimientoTexto, string montoTexto)
        {
            // A null code leaves the current view and the rotation untouched.
            if (qr == null) return;

            // Set before the image swap so the loop does not replace the QR on its next tick.
            _mostrandoQR = true;

            btnQR.Visible = lbIdQr.Visible = lbVencimiento.Visible = lbMonto.Visible = lbQrMensaje1.Visible = lbQrMensaje2.Visible = true;

            Pic1.Dock = DockStyle.None;
            // The image is undocked into a fixed 320 by 325 box at 360,140, so the labels placed
            // below it stay visible.
            Pic1.Size = new System.Drawing.Size(320, 325);
            Pic1.Location = new System.Drawing.Point(360, 140);

            lbIdQr.Text = idTexto;
            lbVencimiento.Text = vencimientoTexto;
            lbMonto.Text = montoTexto;

            // The form takes ownership of qr: it is disposed when the next image replaces it, when
            // VolverAPublicidad runs, or when the form closes.
            CambiarImagenThreadSafe(qr, disposeAnterior: true);
        }

        public void VolverAPublicidad()
        {
            // Hidden while layout and image are reset, so the intermediate states are not drawn.
            Pic1.Visible = false;
            btnQR.Visible = lbIdQr.Visible = lbVencimiento.Visible = lbMonto.Visible = lbQrMensaje1.Visible = lbQrMensaje2.Visible = false;

            Pic1.Dock = DockStyle.Fill;
            Pic1.Location = System.Drawing.Point.Empty;
            Pic1.SizeMode = PictureBoxSizeMode.Zoom;

            _ultimaImagen?.Dispose();
            _ultimaImagen = null;
            Pic1.Image = null;
            Pic1.BackColor = Color.Black;

            // Shows the image at the current index at once instead of waiting for the next tick;
            // if its block is still loading, nothing is drawn and the black background shows.
            if (_rutasImagenes.Length > 0)
                MostrarImagenActual();

            // Cleared only after the advert view is restored; from the next tick on, the loop
            // displays and advances images again.
            _mostrandoQR = false;
            Pic1.Visible = true;
        }

        private async Task RotarImagenesAsync(CancellationToken ct)
        {
            // Principal.WN_TMP_CAMB_PUB is treated as seconds; for example, 5 gives a 5000 ms
            // delay between ticks.
            int intervaloMs = Principal.WN_TMP_CAMB_PUB * 1000;
            try
            {
                while (!ct.IsCancellationRequested)
                {
                    if (!_mostrandoQR && _rutasImagenes.Length > 0)
                    {
                        MostrarImagenActual();
                        // The index advances even when the image could not be drawn yet, so with 4
                        // paths it goes 0,1,2,3,0 whatever the cache state.
                        _indiceImagenActual = (_indiceImagenActual + 1) % _rutasImagenes.Length;
                    }
                    await Task.Delay(intervaloMs, ct);
                }

            }
            catch (System.Threading.Tasks.TaskCanceledException)
            {

            }
        }

        private void MostrarImagenActual()
        {
            if (_rutasImagenes.Length == 0) return;

            // Integer division by TAMANO_BLOQUE: index 7 falls in block 0 and index 13 in block 1.
            int bloqueNecesario = _indiceImagenActual / TAMANO_BLOQUE;

            // Si este bloque no es el que tenemos en caché, lo carga en background junto al siguiente,
            // sólo si no hay precarga en curso
            if (bloqueNecesario != _bloqueActual && (_precargaEnCurso == null || _precargaEnCurso.IsCompleted))
            {
                // Clearing before the new load keeps only the needed block and the next one in
                // memory.
                LimpiarCacheImagenes();
                _bloqueActual = bloqueNecesario;
                _precargaEnCurso = Task.Run(() =>
                {
                    CargarBloqueCache(bloqueNecesario);
                    // Also preloads the following block; with at most MAX_IMAGENES paths, block 1
                    // starts at index 10 and its loop runs zero times.
                    CargarBloqueCache(bloqueNecesario + 1);
                });
            }

            // Mientras la carga sigue en background queda la imagen anterior en pantalla.
            if (bloqueNecesario != _bloqueActual || _precargaEnCurso?.IsCompleted == false) return;

            // Reached only when the needed block is loaded and no load is running.
            string ruta = _rutasImagenes[_indiceImagenActual];

            try
            {
                // A path whose read failed or timed out is absent from the cache, so nothing
                // changes and the previous image stays on screen.
                if (_cacheImagenes.TryGetValue(ruta, out byte[] imgBytes))
                {
                    // The stream stays open because an Image decoded from a stream needs that
                    // stream for its whole lifetime.
                    var ms = new MemoryStream(imgBytes);
                    var imagen = Image.FromStream(ms);
                    CambiarImagenThreadSafe(imagen, disposeAnterior: true);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Error cargando imagen '{ruta}': {ex.Message}");
            }
        }

        private void CargarBloqueCache(int numeroBloque)
        {
            // For block 0 with 7 paths the range is 0 to 7; for block 1 it is 10 to min(20, 7), so
            // no files are read.
            int indexInicial = numeroBloque * TAMANO_BLOQUE;
            int indexFinal = Math.Min(indexInicial + TAMANO_BLOQUE, _rutasImagenes.Length);

            for (int i = indexInicial; i < indexFinal; i++)
            {
                string ruta = _rutasImagenes[i];
                if (!_cacheImagenes.ContainsKey(ruta))
                {
                    try
                    {
                        byte[] data = null;
                        // The token fires after TIEMPO_CARGA_MS, and Wait then throws
                        // OperationCanceledException. The catch logs it, and the path stays out of
                        // the cache until a block change clears and reloads it.
                        var cts = new CancellationTokenSource(TIEMPO_CARGA_MS);
                        var cacheTask = Task.Run(() => File.ReadAllBytes(ruta), cts.Token);

                        // Espera con timeout
                        cacheTask.Wait(cts.Token);

                        // Si terminó antes del timeout usa el resultado
                        data = cacheTask.Result;

                        _cacheImagenes[ruta] = data;
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine($"No se pudo recuperar imagen del servidor: '{ruta}'. Error: {ex.Message}");
                    }
                }
            }
        }

        private void LimpiarCacheImagenes()
        {
            _cacheImagenes.Clear();
        }

        /// <summary>
        /// When called off the UI thread, marshals the call to it with Invoke, then swaps the
        /// PictureBox image; with disposeAnterior, the previous image is disposed first.
        /// </summary>
        private void CambiarImagenThreadSafe(Image nueva, bool disposeAnterior)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<Image, bool>(CambiarImagenThreadSafe), nueva, disposeAnterior);
                return;
            }
            if (disposeAnterior)
                _ultimaImagen?.Dispose();

            _ultimaImagen = nueva;
            Pic1.Image = _ultimaImagen;
        }

        private void CargarImagenesDesdeCarpeta()
        {
            // A missing folder leaves the path array as it was (empty at first), and the loop then
            // shows nothing.
            if (Directory.Exists(_carpetaImagenes))
            {
                // Keeps files ending in .jpg, .png, .bmp or .jpeg in any letter case, sorts them
                // by full path and takes only the first MAX_IMAGENES.
                _rutasImagenes = Directory.GetFiles(_carpetaImagenes)
                    .Where(f => f.EndsWith(".jpg", StringComparison.OrdinalIgnoreCase) ||
                                f.EndsWith(".png", StringComparison.OrdinalIgnoreCase) ||
                                f.EndsWith(".bmp", StringComparison.OrdinalIgnoreCase) ||
                                f.EndsWith(".jpeg", StringComparison.OrdinalIgnoreCase))
                    .OrderBy(f => f)
                    .Take(MAX_IMAGENES)
                    .ToArray();
            }
        }

        /// <summary>
        /// Wired to Shown in InitializeComponent. It reads the folder, then starts the rotation
        /// loop without awaiting it, keeping the token source so closing can cancel the loop.
        /// </summary>
        private void FrmPublicidad_Shown(object sender, EventArgs e)
        {
            _carpetaImagenes = Principal.WC_DIR_IMG_PUBL;
            CargarImagenesDesdeCarpeta();
            _ctsRotacion = new CancellationTokenSource();
            _ = RotarImagenesAsync(_ctsRotacion.Token);
        }

        private void HideFromAltTab()
        {
            // Reads the live extended style and ORs in the tool-window bit, so the bits already
            // set stay in place.
            int exStyle = (int)Win32.GetWindowLong(this.Handle, Win32.GWL_EXSTYLE);
            exStyle |= Win32.WS_EX_TOOLWINDOW; // evita aparecer en Alt+Tab
            Win32.SetWindowLong(this.Handle, Win32.GWL_EXSTYLE, (IntPtr)exStyle);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmPublicidad));
            Pic1 = new PictureBox();
            lbIdQr = new Label();
            lbVencimiento = new Label();
            lbMonto = new Label();
            lbQrMensaje1 = new Label();
            lbQrMensaje2 = new Label();
            btnQR = new Button();
            ((System.ComponentModel.ISupportInitialize)Pic1).BeginInit();
            SuspendLayout();
            // 
            // Pic1
            // 
            Pic1.BackColor = Color.Black;
            Pic1.Dock = DockStyle.Fill;
            Pic1.Location = new System.Drawing.Point(0, 0);
            Pic1.Name = "Pic1";
            Pic1.Size = new System.Drawing.Size(1024, 768);
            Pic1.SizeMode = PictureBoxSizeMode.Zoom;
            Pic1.TabIndex = 0;
            Pic1.TabStop = false;
            // 
            // lbIdQr
            // 
            lbIdQr.Anchor = AnchorStyles.Top;
            lbIdQr.AutoSize = true;
            lbIdQr.BackColor = Color.Transparent;
            lbIdQr.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lbIdQr.ForeColor = Color.Black;
            lbIdQr.Location = new System.Drawing.Point(208, 510);
            lbIdQr.Name = "lbIdQr";
            lbIdQr.Size = new System.Drawing.Size(131, 20);
            lbIdQr.TabIndex = 1;
            lbIdQr.Text = "Id QR 1524532";
            lbIdQr.Visible = false;
            // 
            // lbVencimiento
            // 
            lbVencimiento.Anchor = AnchorStyles.Top;
            lbVencimiento.AutoSize = true;
            lbVencimiento.BackColor = Color.Transparent;
            lbVencimiento.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lbVencimiento.ForeColor = Color.Black;
            lbVencimiento.Location = new System.Drawing.Point(402, 510);
            lbVencimiento.Name = "lbVencimiento";
            lbVencimiento.Size = new System.Drawing.Size(183, 20);
            lbVencimiento.TabIndex = 2;
            lbVencimiento.Text = "Vencimiento 03-05-2025";
            lbVencimiento.Visible = false;
            // 
            // lbMonto
            // 
            lbMonto.Anchor = AnchorStyles.Top;
            lbMonto.AutoSize = true;
            lbMonto.BackColor = Color.Transparent;
            lbMonto.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lbMonto.ForeColor = Color.Black;
            lbMonto.Location = new System.Drawing.Point(658, 510);
            lbMonto.Name = "lbMonto";
            lbMonto.Size = new System.Drawing.Size(119, 20);
            lbMonto.TabIndex = 3;
            lbMonto.Text = "Monto 159.50";
            lbMonto.Visible = false;
            // 
            // lbQrMensaje1
            // 
            lbQrMensaje1.Anchor = AnchorStyles.Top;
            lbQrMensaje1.AutoSize = true;
            lbQrMensaje1.BackColor = Color.Transparent;
            lbQrMensaje1.Font = new System.Drawing.Font("Microsoft Sans Serif", 26.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lbQrMensaje1.ForeColor = Color.Black;
            lbQrMensaje1.Location = new System.Drawing.Point(225, 589);
            lbQrMensaje1.Name = "lbQrMensaje1";
            lbQrMensaje1.Size = new System.Drawing.Size(517, 39);
            lbQrMensaje1.TabIndex = 4;
            lbQrMensaje1.Text = "QR HABILITADO PARA PAGO";
            lbQrMensaje1.Visible = false;
            // 
            // lbQrMensaje2
            // 
            lbQrMensaje2.Anchor = AnchorStyles.Top;
            lbQrMensaje2.AutoSize = true;
            lbQrMensaje2.BackColor = Color.Transparent;
            lbQrMensaje2.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lbQrMensaje2.ForeColor = Color.Black;
            lbQrMensaje2.Location = new System.Drawing.Point(320, 628);
            lbQrMensaje2.Name = "lbQrMensaje2";
            lbQrMensaje2.Size = new System.Drawing.Size(342, 37);
            lbQrMensaje2.TabIndex = 5;
            lbQrMensaje2.Text = "Gracias por la Compra";
            lbQrMensaje2.Visible = false;
            // 
            // btnQR
            // 
            btnQR.BackColor = Color.FromArgb(255, 190, 70);
            btnQR.Dock = DockStyle.Top;
            btnQR.FlatAppearance.BorderSize = 0;
            btnQR.FlatStyle = FlatStyle.Flat;
            btnQR.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            btnQR.ForeColor = Color.WhiteSmoke;
            btnQR.Location = new System.Drawing.Point(0, 0);
            btnQR.Name = "btnQR";
            btnQR.Size = new System.Drawing.Size(1024, 30);
            btnQR.TabIndex = 63;
            btnQR.Text = "Pago QR";
            btnQR.TextAlign = ContentAlignment.TopCenter;
            btnQR.UseVisualStyleBackColor = false;
            btnQR.Visible = false;
            this.DoubleBuffered = true;
            // 
            // FrmPublicidad
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.ButtonHighlight;
            BackgroundImage = Resources.Tapa_cara_menu;
            BackgroundImageLayout = ImageLayout.Stretch;
            ClientSize = new System.Drawing.Size(1024, 768);
            ControlBox = false;
            Controls.Add(btnQR);
            Controls.Add(lbQrMensaje2);
            Controls.Add(lbQrMensaje1);
            Controls.Add(lbMonto);
            Controls.Add(lbVencimiento);
            Controls.Add(lbIdQr);
            Controls.Add(Pic1);
            FormBorderStyle = FormBorderStyle.None;
            Icon = (Icon)resources.GetObject("$this.Icon");
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FrmPublicidad";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Bienvenido al sistema P.O.S.";
            Shown += FrmPublicidad_Shown;
            ((System.ComponentModel.ISupportInitialize)Pic1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The single picture box used for both the rotating adverts and the QR code.
        /// </summary>
        private PictureBox Pic1;
        private Label lbIdQr;
        private Label lbVencimiento;
        private Label lbMonto;
        private Label lbQrMensaje1;
        private Label lbQrMensaje2;
        private Button btnQR;
    }


}
