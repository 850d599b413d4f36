using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Soltenix.App.Formularios
{
    /// <summary>
    /// Ventana modal de espera: al mostrarse corre el trabajo en un hilo de fondo y se cierra sola
    /// cuando termina, o cuando pasan MaxSegundos (0 = sin limite). Si se cierra por tiempo, el
    /// trabajo sigue en su hilo y el que llamo lee lo que el trabajo haya dejado hasta ese momento.
    /// Un error del trabajo queda en Error.
    /// </summary>
    public class WaitWindow : Form
    {
        #region Atributos

        private readonly Action _Trabajo;
        private DateTime _Inicio;

        private IContainer components = null;
        private Label lblMensaje;
        private ProgressBar pbEspera;
        private Timer tmrControl;

        #endregion

        #region Constructor

        public WaitWindow(Action pTrabajo)
        {
            InitializeComponent();
            _Trabajo = pTrabajo;
        }

        #endregion

        #region Propiedades

        /// <summary>
        /// Segundos maximos de espera; con 0 o menos espera hasta que el trabajo termine.
        /// </summary>
        public int MaxSegundos { get; set; }

        /// <summary>
        /// Verdadero si la ventana se cerro porque se acabo el tiempo.
        /// </summary>
        public bool TiempoAgotado { get; private set; }

        /// <summary>
        /// La excepcion del trabajo, si fallo.
        /// </summary>
        public Exception Error { get; private set; }

        public Task Tarea { get; private set; }

        #endregion

        #region Eventos

        private void WaitWindow_Shown(object sender, EventArgs e)
        {
            _Inicio = DateTime.Now;
            Tarea = Task.Run(() =>
            {
                try
                {
                    _Trabajo?.Invoke();
                }
                catch (Exception ex)
                {
                    Error = ex;
                }
            });
            tmrControl.Start();
        }

        private void tmrControl_Tick(object sender, EventArgs e)
        {
            if (Tarea == null)
                return;

            if (Tarea.IsCompleted)
            {
                tmrControl.Stop();
                DialogResult = DialogResult.OK;
                Close();
            }
            else if (MaxSegundos > 0 && (DateTime.Now - _Inicio).TotalSeconds >= MaxSegundos)
            {
                tmrControl.Stop();
                TiempoAgotado = true;
                DialogResult = DialogResult.Abort;
                Close();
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

        private void InitializeComponent()
        {
            this.components = new Container();
            this.lblMensaje = new Label();
            this.pbEspera = new ProgressBar();
            this.tmrControl = new Timer(this.components);
            this.SuspendLayout();
            // 
            // lblMensaje
            // 
            this.lblMensaje.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblMensaje.Location = new Point(12, 12);
            this.lblMensaje.Name = "lblMensaje";
            this.lblMensaje.Size = new Size(336, 30);
            this.lblMensaje.TabIndex = 0;
            this.lblMensaje.Text = "Procesando, por favor espere...";
            this.lblMensaje.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // pbEspera
            // 
            this.pbEspera.Location = new Point(24, 52);
            this.pbEspera.MarqueeAnimationSpeed = 30;
            this.pbEspera.Name = "pbEspera";
            this.pbEspera.Size = new Size(312, 20);
            this.pbEspera.Style = ProgressBarStyle.Marquee;
            this.pbEspera.TabIndex = 1;
            // 
            // tmrControl
            // 
            this.tmrControl.Interval = 100;
            this.tmrControl.Tick += new EventHandler(this.tmrControl_Tick);
            // 
            // WaitWindow
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.WhiteSmoke;
            this.ClientSize = new Size(360, 90);
            this.ControlBox = false;
            this.Controls.Add(this.pbEspera);
            this.Controls.Add(this.lblMensaje);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WaitWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Espere";
            this.Shown += new EventHandler(this.WaitWindow_Shown);
            this.ResumeLayout(false);
        }
    }
}
