/*
 * Checks every ANIMATED landmark in the open landmark asset against the other entries of the same
 * asset. Each must have exactly one partner with the same resource type and Era. The pair must
 * differ in whether its improvement type is ART_DEF_IMPROVEMENT_NONE, and must match in State,
 * Scale and resource file. Evaluate records each problem as a failure whose context is the sender
 * plus the offending landmark, and adds a single success only when nothing failed. Inspect later
 * receives that context and asks the editor to highlight the landmark.
 */
using System;
using System.Linq;
using Telterex.Framework;
using System.ComponentModel;

namespace Civ5NexusModes.LandmarksEditor
{
    [Description("Checks ANIMATED layout handlers have two matching resource types")]
    [DisplayName("Animated")]
    class ValidateAnimatedEntry : IValidator
    {
        public ValidateAnimatedEntry()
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

            // Each entry is checked on its own, so a bad group is reported once per ANIMATED
            // member; for example, three matching entries give three "Found 3 entries" errors.
            for (var i = 0; i < landmarkResource.Landmarks.Count; ++i)
            {
                ILandmarkInfo landmark = landmarkResource.Landmarks[i];

                if (landmark.LayoutHandler.CompareTo("ANIMATED") == 0)
                {                    
                    // Starts at 1 because the outer landmark counts as the first member of its own
                    // group.
                    int count = 1;
                    // Slot 0 holds the outer landmark and slot 1 the first partner found. Because
                    // the elements are structs, the slots already exist with default fields and
                    // are filled in place.
                    LandmarkInfoMatch[] pMatchingLandmarks = new LandmarkInfoMatch[2];
                    pMatchingLandmarks[0].li = landmark;
                    pMatchingLandmarks[0].none = landmark.ImprovementType.CompareTo("ART_DEF_IMPROVEMENT_NONE") == 0;

                    // search for matching animation resource types
                    for (var j = 0; j < landmarkResource.Landmarks.Count; ++j)
                    {
                        ILandmarkInfo li = landmarkResource.Landmarks[j];
                        // A partner must be a different object that is also ANIMATED and shares
                        // both resource type and Era. Position in the list does not matter, so the
                        // scan covers the whole list.
                        if ( (landmark != li) && (li.LayoutHandler.CompareTo("ANIMATED") == 0) && (landmark.ResourceType.CompareTo(li.ResourceType) == 0) && (landmark.Era == li.Era))
                        {
                            count++;
                            // Only the first partner is kept; later ones just raise count so the
                            // size check below can report them.
                            if (count == 2)
                            {
                                pMatchingLandmarks[1].li = li;
                                pMatchingLandmarks[1].none = li.ImprovementType.CompareTo("ART_DEF_IMPROVEMENT_NONE") == 0;
                            }
                        }
                    }

                    // A lone entry (count 1) leaves slot 1 at its default with a null landmark,
                    // and this continue keeps the checks below from reading it.
                    if (count != 2)                        
                    {
                        results.AddFailure(ValidationResultLevel.Error, "Resource type '" + landmark.ResourceType + "' with ANIMATED layout requires exactly two entries for the same Era. Found " + count + " entries", new object[] { results.Sender, landmark });
                        bHasFailure = true;

                        continue;
                    }

                    // Exactly one of the two must use the NONE improvement: NONE paired with any
                    // other improvement passes, while two NONE entries or two non-NONE entries
                    // fail.
                    if (pMatchingLandmarks[0].none == pMatchingLandmarks[1].none)
                    {
                        results.AddFailure(ValidationResultLevel.Error, string.Format("Two matching Resource types '{0}' with ANIMATED can not be the same ART_DEF_IMPROVEMENT_NONE", landmark.ResourceType), new object[] { results.Sender, landmark });
                        bHasFailure = true;

                        continue;
                    }                    

                    if (pMatchingLandmarks[0].li.Era != pMatchingLandmarks[1].li.Era)
                    {
                        results.AddFailure(ValidationResultLevel.Error, string.Format("Two matching Resource types '{0}' with ANIMATED have mismatching Eras", landmark.ResourceType), new object[] { results.Sender, landmark });
                        bHasFailure = true;
                    }

                    // The remaining checks do not continue, so one pair can collect several
                    // mismatch errors at once.
                    if (pMatchingLandmarks[0].li.State != pMatchingLandmarks[1].li.State)
                    {
                        results.AddFailure(ValidationResultLevel.Error, string.Format("Two matching Resource types '{0}' with ANIMATED have mismatching States", landmark.ResourceType), new object[] { results.Sender, landmark });
                        bHasFailure = true;
                    }

                    if (pMatchingLandmarks[0].li.Scale != pMatchingLandmarks[1].li.Scale)
                    {
                        results.AddFailure(ValidationResultLevel.Error, string.Format("Two matching Resource types '{0}' with ANIMATED have mismatching Scales", landmark.ResourceType), new object[] { results.Sender, landmark });
                        bHasFailure = true;
                    }

                    // Resource holds the .fxsxml reference, and both entries must name it with the
                    // same text.
                    if (pMatchingLandmarks[0].li.Resource.CompareTo(pMatchingLandmarks[1].li.Resource) != 0)
                    {
                        results.AddFailure(ValidationResultLevel.Error, string.Format("Two matching Resource types '{0}' with ANIMATED have mismatching fxsxml resources", landmark.ResourceType), new object[] { results.Sender, landmark });
                        bHasFailure = true;
                    }

                }
            }

            if (bHasFailure == false)
            {
                results.AddSuccess("All assets seem to be good", null);
            }
        }

        /// <summary>
        /// Pairs a landmark with a precomputed flag telling whether its improvement type is
        /// ART_DEF_IMPROVEMENT_NONE.
        /// </summary>
        struct LandmarkInfoMatch
        {
            public ILandmarkInfo li;
            public bool none;
        };

        /// <summary>
        /// The context is the object array built by Evaluate: element 0 is the sender, which must
        /// also be the NexusLandmarkEditor, and element 1 is the landmark to highlight. Success
        /// results carry a null context, so selecting one does nothing.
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
