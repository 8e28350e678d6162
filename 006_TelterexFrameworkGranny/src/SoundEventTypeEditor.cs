/*
 * Gives the property grid a modal editor that opens a SoundEventForm preloaded with the current
 * event name and returns the name chosen when the user confirms.
 */
namespace Telterex.Framework.Granny {
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Windows.Forms;

    public class SoundEventTypeEditor : UITypeEditor {
        public SoundEventTypeEditor() {

        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Created on first use and kept afterwards, so later edits reuse the same form.
        /// </summary>
        SoundEventForm dialog;

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
            if(this.dialog == null) {
                this.dialog = new SoundEventForm();
            }
            this.dialog.SoundEventName = (string)value;

            if(this.dialog.ShowDialog() == DialogResult.OK) {
                return this.dialog.SoundEventName;

            }

            // Cancelling or closing the dialog returns the original value unchanged.
            return value;
        }
    }
}
