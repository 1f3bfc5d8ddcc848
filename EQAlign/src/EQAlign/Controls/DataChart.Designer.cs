using System;
using System.Drawing;
using System.Windows.Forms;

namespace EQAlign.Controls
{
    partial class DataChart
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnControl = new System.Windows.Forms.Panel();
            this.scroll = new System.Windows.Forms.HScrollBar();
            this.cmdOptions = new System.Windows.Forms.Button();
            this.pnChart = new System.Windows.Forms.Panel();
            this.pnGraph = new System.Windows.Forms.Panel();
            this.graph = new System.Windows.Forms.PictureBox();
            this.YFactor = new System.Windows.Forms.TrackBar();
            this.pnScrllH = new System.Windows.Forms.Panel();
            this.XFactor = new System.Windows.Forms.TrackBar();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnControl.SuspendLayout();
            this.pnChart.SuspendLayout();
            this.pnGraph.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.graph)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.YFactor)).BeginInit();
            this.pnScrllH.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.XFactor)).BeginInit();
            this.SuspendLayout();
            // 
            // pnControl
            // 
            this.pnControl.Controls.Add(this.scroll);
            this.pnControl.Controls.Add(this.cmdOptions);
            this.pnControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnControl.Location = new System.Drawing.Point(0, 362);
            this.pnControl.Name = "pnControl";
            this.pnControl.Size = new System.Drawing.Size(535, 23);
            this.pnControl.TabIndex = 0;
            // 
            // scroll
            // 
            this.scroll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scroll.Location = new System.Drawing.Point(0, 0);
            this.scroll.Name = "scroll";
            this.scroll.Size = new System.Drawing.Size(511, 23);
            this.scroll.TabIndex = 4;
            this.scroll.Scroll += new System.Windows.Forms.ScrollEventHandler(this.scroll_Scroll);
            // 
            // cmdOptions
            // 
            this.cmdOptions.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmdOptions.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdOptions.Location = new System.Drawing.Point(511, 0);
            this.cmdOptions.Name = "cmdOptions";
            this.cmdOptions.Size = new System.Drawing.Size(24, 23);
            this.cmdOptions.TabIndex = 3;
            this.cmdOptions.UseVisualStyleBackColor = true;
            this.cmdOptions.Click += new System.EventHandler(this.cmdOptions_Click);
            // 
            // pnChart
            // 
            this.pnChart.AutoScroll = true;
            this.pnChart.Controls.Add(this.pnGraph);
            this.pnChart.Controls.Add(this.YFactor);
            this.pnChart.Controls.Add(this.pnScrllH);
            this.pnChart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnChart.Location = new System.Drawing.Point(0, 0);
            this.pnChart.Name = "pnChart";
            this.pnChart.Size = new System.Drawing.Size(535, 362);
            this.pnChart.TabIndex = 1;
            // 
            // pnGraph
            // 
            this.pnGraph.AutoScroll = true;
            this.pnGraph.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.pnGraph.Controls.Add(this.graph);
            this.pnGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnGraph.Location = new System.Drawing.Point(0, 0);
            this.pnGraph.Name = "pnGraph";
            this.pnGraph.Size = new System.Drawing.Size(520, 342);
            this.pnGraph.TabIndex = 61;
            // 
            // graph
            // 
            this.graph.Cursor = System.Windows.Forms.Cursors.Cross;
            this.graph.Location = new System.Drawing.Point(0, 0);
            this.graph.Name = "graph";
            this.graph.Size = new System.Drawing.Size(100, 50);
            this.graph.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.graph.TabIndex = 1;
            this.graph.TabStop = false;
            this.graph.MouseMove += new System.Windows.Forms.MouseEventHandler(this.graph_MouseMove);
            // 
            // YFactor
            // 
            this.YFactor.AutoSize = false;
            this.YFactor.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.YFactor.Dock = System.Windows.Forms.DockStyle.Right;
            this.YFactor.LargeChange = 1;
            this.YFactor.Location = new System.Drawing.Point(520, 0);
            this.YFactor.Maximum = 15;
            this.YFactor.Minimum = 1;
            this.YFactor.Name = "YFactor";
            this.YFactor.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.YFactor.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.YFactor.Size = new System.Drawing.Size(15, 342);
            this.YFactor.TabIndex = 58;
            this.YFactor.Value = 5;
            this.YFactor.MouseUp += new System.Windows.Forms.MouseEventHandler(this.YFactor_MouseUp);
            // 
            // pnScrllH
            // 
            this.pnScrllH.Controls.Add(this.XFactor);
            this.pnScrllH.Controls.Add(this.panel1);
            this.pnScrllH.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnScrllH.Location = new System.Drawing.Point(0, 342);
            this.pnScrllH.Name = "pnScrllH";
            this.pnScrllH.Size = new System.Drawing.Size(535, 20);
            this.pnScrllH.TabIndex = 2;
            // 
            // XFactor
            // 
            this.XFactor.AutoSize = false;
            this.XFactor.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.XFactor.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.XFactor.LargeChange = 1;
            this.XFactor.Location = new System.Drawing.Point(0, 5);
            this.XFactor.Maximum = 15;
            this.XFactor.Minimum = 1;
            this.XFactor.Name = "XFactor";
            this.XFactor.Size = new System.Drawing.Size(517, 15);
            this.XFactor.TabIndex = 60;
            this.XFactor.Value = 5;
            this.XFactor.MouseUp += new System.Windows.Forms.MouseEventHandler(this.XFactor_MouseUp);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(517, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(18, 20);
            this.panel1.TabIndex = 59;
            // 
            // DataChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnChart);
            this.Controls.Add(this.pnControl);
            this.Name = "DataChart";
            this.Size = new System.Drawing.Size(535, 385);
            this.pnControl.ResumeLayout(false);
            this.pnChart.ResumeLayout(false);
            this.pnGraph.ResumeLayout(false);
            this.pnGraph.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.graph)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.YFactor)).EndInit();
            this.pnScrllH.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.XFactor)).EndInit();
            this.ResumeLayout(false);

        }

        private Panel pnControl;
        private Button cmdOptions;
        private Panel pnChart;
        private TrackBar YFactor;
        private Panel pnScrllH;
        private TrackBar XFactor;
        private Panel panel1;
        private HScrollBar scroll;
        private Panel pnGraph;
        private PictureBox graph;
        #endregion
    }
}
