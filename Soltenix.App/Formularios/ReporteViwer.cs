/*
 * Dialog that hosts a Crystal Reports viewer filling its client area; the dialog is fixed-size,
 * topmost and kept out of the taskbar. The viewer is a public field, so callers assign the report
 * before showing the form. The load and closing handlers are wired but have empty bodies.
 */
using CrystalDecisions.Windows.Forms;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Soltenix.App.Formularios
{
    public class ReporteViwer : Form
    {
        public ReporteViwer()
        {
            InitializeComponent();
        }

        private void ReporteUnidades_Load(object sender, EventArgs e)
        {
            
        }

        private void ReporteViwer_FormClosing(object sender, FormClosingEventArgs e)
        {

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReporteViwer));
            crystalReportViewer1 = new CrystalReportViewer();
            SuspendLayout();
            // 
            // crystalReportViewer1
            // 
            crystalReportViewer1.ActiveViewIndex = -1;
            crystalReportViewer1.BorderStyle = BorderStyle.FixedSingle;
            crystalReportViewer1.Cursor = Cursors.Default;
            crystalReportViewer1.Dock = DockStyle.Fill;
            crystalReportViewer1.Location = new System.Drawing.Point(0, 0);
            crystalReportViewer1.Name = "crystalReportViewer1";
            crystalReportViewer1.Size = new System.Drawing.Size(1003, 645);
            crystalReportViewer1.TabIndex = 0;
            crystalReportViewer1.ToolPanelView = CrystalDecisions.Windows.Forms.ToolPanelViewType.None;
            crystalReportViewer1.ToolPanelWidth = 150;
            // 
            // ReporteViwer
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(1003, 645);
            Controls.Add(crystalReportViewer1);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MinimizeBox = false;
            Name = "ReporteViwer";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Vista de Informe";
            TopMost = true;
            FormClosing += ReporteViwer_FormClosing;
            Load += ReporteUnidades_Load;
            ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Public so calling code can set the report source and show it in this form.
        /// </summary>
        public CrystalReportViewer crystalReportViewer1;
    }


}
