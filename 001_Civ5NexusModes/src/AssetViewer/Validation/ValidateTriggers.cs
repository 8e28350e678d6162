using System.Collections.Generic;
using System.ComponentModel;

using Telterex.Framework;
using Telterex.Framework.Granny;
using Telterex.Framework.Granny.Trigger;
using Telterex.Framework.Trigger;

namespace Civ5NexusModes.AssetViewer.Validation
{
    /// <summary>
    /// Checks what the Trigger View's trigger list shows as not defined: a sound or effect trigger
    /// needs an event, a transfer trigger an effect trigger to transfer. The sender is a trigger
    /// editor, or the data of Validate Everything (each trigger file's path with its trigger system).
    /// </summary>
    [Description("Checks that triggers name their sound, effect or transferred effect")]
    [DisplayName("Triggers")]
    public class ValidateTriggers : IValidator
    {
        public ValidateTriggers()
        {
            Enabled = true;
        }

        public bool Enabled { get; set; }

        public void Evaluate(IValidationResults results)
        {
            bool failed = false;
            foreach (KeyValuePair<object, ITriggerSystem> file in TriggerSystems(results.Sender))
            {
                foreach (ITrigger trigger in file.Value.Triggers)
                {
                    string problem = null;
                    ValidationResultLevel level = ValidationResultLevel.Warning;

                    if (trigger is GrannyTriggerSound && !(trigger is GrannyTriggerStopSound) && string.IsNullOrEmpty(((GrannyTriggerSound)trigger).Event))
                        problem = "Sound event not defined";
                    else if (trigger is ITriggerEffect && string.IsNullOrEmpty(((ITriggerEffect)trigger).Event))
                        problem = "Effect event not defined";
                    else if (trigger is ITransferTrigger && !(file.Value.Triggers.Find(((ITransferTrigger)trigger).RefID) is ITriggerEffect))
                    {
                        problem = "Transfer names no effect trigger";
                        level = ValidationResultLevel.Error;
                    }

                    if (problem != null)
                    {
                        int eventCode = trigger is ITriggerTrackInfo ? ((ITriggerTrackInfo)trigger).TrackID : 0;
                        results.AddFailure(level, string.Format("{0}: event code {1} at {2:0.00}s", problem, eventCode, trigger.Time), new object[] { file.Key, trigger });
                        failed = true;
                    }
                }
            }

            if (!failed)
                results.AddSuccess("All triggers are defined", null);
        }

        /// <summary>Selects the trigger in its editor, opening the trigger file first when the sender was a path.</summary>
        public void Inspect(IValidationResults results, object context)
        {
            if (context == null)
                return;

            object[] array = (object[])context;
            ISelectAssetItem editor = array[0] as ISelectAssetItem;
            if (editor == null && array[0] is string)
                editor = Context.Get<IAssetManager>().LaunchAsset((string)array[0]) as ISelectAssetItem;
            if (editor != null)
                editor.SelectAssetItem(array[1]);
        }

        /// <summary>Each trigger system of the sender, keyed by the editor or the file path it came from.</summary>
        static IEnumerable<KeyValuePair<object, ITriggerSystem>> TriggerSystems(object sender)
        {
            IAssetProvider provider = sender as IAssetProvider;
            if (provider != null && provider.AssetContents is ITriggerSystem)
                yield return new KeyValuePair<object, ITriggerSystem>(sender, (ITriggerSystem)provider.AssetContents);

            PropertyBag data = sender as PropertyBag;
            if (data != null)
                foreach (KeyValuePair<string, List<object>> entry in data)
                    foreach (object value in entry.Value)
                        if (value is ITriggerSystem)
                            yield return new KeyValuePair<object, ITriggerSystem>(entry.Key, (ITriggerSystem)value);
        }
    }
}
