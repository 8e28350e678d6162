/*
 * Checks that every landmark in the open asset names an .fxsxml file and that the file is present
 * in the refreshed virtual file space. A missing name gives a warning and a missing file gives an
 * error. A single success is added when neither occurred, and Inspect highlights the landmark
 * stored with a selected failure.
 */
using System.Linq;
using Telterex.Framework;
using System.ComponentModel;
using System.IO;

namespace Civ5NexusModes.LandmarksEditor
{
    [Description("Checks if a referenced .fxsxml file exists")]
    [DisplayName("Asset")]
    class ValidateFxsxml : IValidator
    {
        public ValidateFxsxml()
        {
            Enabled = true;
        }

        public bool Enabled { get; set; }

        public void Evaluate(IValidationResults results)
        {
            IAssetProvider provider = (IAssetProvider)results.Sender;

            // Get the asset and cast it to what it is
            LandmarkResource landmarkResource = (LandmarkResource)provider.AssetContents;
            // Asset lister
            IVirtualSpace vsIn = Context.Get<IVirtualSpace>();
            // Refresh it to make sure its got an up to date version
            vsIn.Refresh();
            // A fail checker
            bool bHasFailure = false;

            foreach (ILandmarkInfo landmark in landmarkResource.Landmarks)
            {
                string file = landmark.Resource;

                // An empty name gets only a warning; continue skips the existence test, which
                // would otherwise report the same entry a second time as a missing file.
                if (string.IsNullOrEmpty(file))
                {
                    results.AddFailure(ValidationResultLevel.Warning, ".fxsxml not defined", new object[] { results.Sender, landmark });
                    bHasFailure = true;
                    continue;
                }

                // The virtual space was refreshed above, so files added since the last check are
                // seen. The message shows only the file name, with its directories stripped.
                if (!vsIn.FileExists(file))
                {
                    results.AddFailure(ValidationResultLevel.Error, string.Format("Missing .fxsxml file: {0}", Path.GetFileName(file)), new object[] { results.Sender, landmark });
                    bHasFailure = true;
                }
            }

            if (bHasFailure == false)
            {
                results.AddSuccess("All assets seem to be good", null);
            }
        }

        /// <summary>
        /// Expects the object array built by Evaluate, holding the sender as the editor and then
        /// the landmark. Success results carry null and are ignored.
        /// </summary>
        public void Inspect(IValidationResults results, object context)
        {
            // If the selected item is a result from here, it should be an object.
            if (context != null)
            {
                object[] array = (object[])context;

                NexusLandmarkEditor editor = (NexusLandmarkEditor)array[0];
                ILandmarkInfo li = (ILandmarkInfo)array[1];

                editor.HighlightItem(li);
            }

            return;
        }
    }
}
