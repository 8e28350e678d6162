/*
 * Shows a modal progress dialog while a Civ IV map loader runs, and reports whether the load gave
 * a map. PerformLoad clears the result and hooks the loader's message, progress and completion
 * events, then blocks in ShowDialog. The Shown event starts the load with Program.Mod, so the
 * window is up before any progress arrives. Completion either adds the map to the editor or shows
 * an error, and both paths close the dialog. Closing lets PerformLoad unhook the loader and return
 * the result.
 */
using System;
using System.Windows.Forms;
using WorldBuilderEngine;

namespace WorldBuilder
{
    public partial class MapConverterDialog : Form
    {
        bool m_bSuccess;
        string m_sCivIVMap;
        CivIVWorldBuilderMapLoader m_Loader;

        public MapConverterDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns true only when OnLoadComplete saw Success with a non-null Map; Cancel and every
        /// failure path leave it false.
        /// </summary>
        public bool PerformLoad(string sCivIVMap, CivIVWorldBuilderMapLoader loader)
        {
            // Reset so that a result from an earlier call on the same dialog cannot leak into this
            // one.
            m_bSuccess = false;
            m_sCivIVMap = sCivIVMap;

            Attach(loader);
            // Blocks until OnLoadComplete or the Cancel button calls Close.
            ShowDialog();
            // Unhooks the loader once the dialog has closed, so later loader events no longer
            // reach this form.
            Detach();
            
            return m_bSuccess;
        }

        private void MapConverterDialog_Shown(object sender, System.EventArgs e)
        {
            // With no loader nothing starts, and the dialog stays open until Cancel is pressed.
            if (m_Loader != null)
            {
                m_Loader.Load(m_sCivIVMap, Program.Mod);
            }
        }

        #region Loader Attachments.
        /// <summary>
        /// Attach to a map loader monitoring it's progress.
        /// </summary>
        private void Attach(CivIVWorldBuilderMapLoader loader)
        {
            // Drops any loader attached earlier, so two loaders never feed the same dialog.
            Detach();

            m_Loader = loader;

            if (null != m_Loader)
            {
                m_Loader.InvokeTarget = this;
                m_Loader.ProgressMessage += new CivIVWorldBuilderMapLoader.ProgressMessageHandler(OnProgressMessage);
                m_Loader.ProgressUpdated += new CivIVWorldBuilderMapLoader.ProgressHandler(OnProgressUpdated);
                m_Loader.LoadComplete += new CivIVWorldBuilderMapLoader.LoadCompleteHandler(OnLoadComplete);
            }

            // Clears the label and bar so a reused dialog does not start with the last run's text
            // and position.
            m_lblProgressMessage.Text = string.Empty;
            m_ProgressBar.Value = 0;
        }

        /// <summary>
        /// Detach from an existing map loader.
        /// </summary>
        public void Detach()
        {
            if (null != m_Loader)
            {
                m_Loader.InvokeTarget = null;
                // Removing works with a fresh delegate because delegates compare equal by target
                // and method.
                m_Loader.ProgressMessage -= new CivIVWorldBuilderMapLoader.ProgressMessageHandler(OnProgressMessage);
                m_Loader.ProgressUpdated -= new CivIVWorldBuilderMapLoader.ProgressHandler(OnProgressUpdated);
                m_Loader.LoadComplete -= new CivIVWorldBuilderMapLoader.LoadCompleteHandler(OnLoadComplete);
            }
        }

        /// <summary>
        /// Update with the current progress message.
        /// </summary>
        private void OnProgressMessage(CivIVWorldBuilderMapLoader loader, CivIVWorldBuilderMapLoader.ProgressMessageArgs args)
        {
            m_lblProgressMessage.Text = args.ProgressMessage;
        }

        /// <summary>
        /// Update with our progress bar information.
        /// </summary>
        private void OnProgressUpdated(CivIVWorldBuilderMapLoader loader, CivIVWorldBuilderMapLoader.ProgressArgs args)
        {
            // Progress is taken as a fraction, for example 0.42 gives 42; the bar keeps its
            // default range of 0 to 100.
            m_ProgressBar.Value = (int)(args.Progress * 100.0f);
        }

        /// <summary>
        /// Handle notification of the map loading completing.
        /// </summary>
        private void OnLoadComplete(CivIVWorldBuilderMapLoader loader, CivIVWorldBuilderMapLoader.LoadCompleteArgs args)
        {
            // A Success flag with a null Map is still handled as a failure.
            if (args.Success && null != args.Map)
            {
                UI.MapEditor.AddMap(args.Map);
                m_bSuccess = true;
            }
            else
            {
                if (!string.IsNullOrEmpty(args.Error))
                {
                    MessageBox.Show(args.Error, "Map Load Failure");
                }
                else
                {
                    // Used when the loader reported failure but gave no error text.
                    MessageBox.Show("Unkown Error", "Map Load Failure");
                }

                m_bSuccess = false;
            }

            // Closing here ends ShowDialog in PerformLoad.
            Close();
        }
        #endregion

        #region Button Handlers
        private void m_btnCancel_Click(object sender, System.EventArgs e)
        {
            if (null != m_Loader)
            {
                // Asks the loader to stop; the dialog closes at once with a false result, without
                // waiting for the loader.
                m_Loader.CancelLoad();
            }

            m_bSuccess = false;
            Close();
        }
        #endregion

    }
}
