/*
 * Dialog for editing the plot data format, the global data format and the map's global values
 * shown in a property grid. Whenever the global format is edited, a new object of the generated
 * type is created and initialized. Values from the current globals are then converted from the
 * previous format, and the result replaces the grid's object. GlobalsFormat should be set before
 * editing begins, because its setter takes the previous-format snapshot that this conversion
 * needs.
 */
using System;
using System.Windows.Forms;
using WorldBuilderEngine;

namespace WorldBuilder 
{
    public partial class ModDataManager : Form
    {
        /// <summary>
        /// Format the current MapGlobals object was built for; refreshed after each conversion so
        /// that the next edit converts from the latest format.
        /// </summary>
        private CustomType m_OldGlobalsFormat;

        public ModDataManager()
        {
            InitializeComponent();
        }

        public CustomType GlobalsFormat
        {
            get { return m_GlobalsFormatEditor.ModData; }
            set
            {
                // A null value gives the editor a new CustomType built from the mod's module
                // builder instead of leaving it empty.
                if (value != null)
                {
                    m_GlobalsFormatEditor.ModData = new CustomType(value);
                }
                else
                {
                    m_GlobalsFormatEditor.ModData = new CustomType(Program.Mod.ModuleBuilder);
                }

                m_OldGlobalsFormat = new CustomType(m_GlobalsFormatEditor.ModData);
            }
        }

        public CustomType PlotDataFormat
        {
            get { return m_PlotFormatEditor.ModData; }
            set
            {
                if (value != null)
                {
                    m_PlotFormatEditor.ModData = new CustomType(value);
                }
                else
                {
                    m_PlotFormatEditor.ModData = new CustomType(Program.Mod.ModuleBuilder);
                }
            }
        }

        public object MapGlobals
        {
            get { return m_Globals.SelectedObject; }
            set { m_Globals.SelectedObject = value; }
        }

        private void m_GlobalsFormatEditor_FormatEdited(object sender, EventArgs e)
        {
            if (GlobalsFormat != null)
            {
                Type dataType = GlobalsFormat.GenerateType();
                object data = Activator.CreateInstance(dataType);
                GlobalsFormat.Initialize(data);

                // Convert the values of the previous instance, if any to the new format
                if (m_OldGlobalsFormat != null && MapGlobals != null)
                {
                    GlobalsFormat.Convert(m_OldGlobalsFormat, MapGlobals, data);
                }

                MapGlobals = data;
                m_OldGlobalsFormat = new CustomType(GlobalsFormat);
            }
            else
            {
                MapGlobals = null;
            }
        }
    }
}
