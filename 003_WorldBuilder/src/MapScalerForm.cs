/*
 * Hosts a docked MapScalerUI and closes itself with DialogResult.OK when that control raises
 * MapAccepted.
 */
using System;
using System.Windows.Forms;
using WorldBuilderEngine;

namespace WorldBuilder
{
    public partial class MapScalerForm : Form
    {
        public MapScalerForm()
        {
            InitializeComponent();
        }

        private void MapScalerUI_MapAccepted(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
