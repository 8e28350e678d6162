/*
 * A user control that shows one legend row: a 16 by 16 bordered color swatch beside a label. The
 * Text and Color properties read and write straight through to the label's text and the swatch's
 * back color, so the control keeps no state of its own.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WorldBuilder
{
    public class LegendEntry : UserControl
    {
        // Required designer variable.
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel m_ColorPanel;
        private System.Windows.Forms.Label m_lblName;

        /// <summary>
        /// The text for the legend
        /// </summary>
        public override string Text
        {
            get
            {
                return m_lblName.Text;
            }
            // The label auto-sizes, so a long name widens the label but leaves the control at the
            // fixed 123 by 26 size set in InitializeComponent.
            set
            {
                m_lblName.Text = value;
            }
        }
        /// <summary>
        /// The color for the entry
        /// </summary>
        public Color Color
        {
            get
            {
                return m_ColorPanel.BackColor;
            }
            set
            {
                m_ColorPanel.BackColor = value;
            }
        }

        public LegendEntry()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.m_ColorPanel = new System.Windows.Forms.Panel();
            this.m_lblName = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_ColorPanel
            // 
            this.m_ColorPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_ColorPanel.Location = new System.Drawing.Point(3, 3);
            this.m_ColorPanel.Name = "m_ColorPanel";
            this.m_ColorPanel.Size = new System.Drawing.Size(16, 16);
            this.m_ColorPanel.TabIndex = 0;
            // 
            // m_lblName
            // 
            this.m_lblName.AutoSize = true;
            this.m_lblName.Location = new System.Drawing.Point(25, 6);
            this.m_lblName.Name = "m_lblName";
            this.m_lblName.Size = new System.Drawing.Size(0, 13);
            this.m_lblName.TabIndex = 1;
            // 
            // LegendEntry
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_lblName);
            this.Controls.Add(this.m_ColorPanel);
            this.Name = "LegendEntry";
            this.Size = new System.Drawing.Size(123, 26);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
