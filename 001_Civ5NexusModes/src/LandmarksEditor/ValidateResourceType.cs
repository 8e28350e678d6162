/*
 * Ensures that every resource type used with a real improvement also has an entry whose
 * improvement is ART_DEF_IMPROVEMENT_NONE, and warns about entries that lack an improvement or
 * resource type. For each entry, Evaluate scans the whole landmark list again. It records each
 * problem with the sender and landmark as context for Inspect, and adds a success only if nothing
 * was found.
 */
using System;
using System.Linq;
using Telterex.Framework;
using System.ComponentModel;

namespace Civ5NexusModes.LandmarksEditor
{
    [Description("Check for existing None Improvement Types")]
    [DisplayName("Resource Type")]
    class ValidateResourceType : IValidator
    {
        public ValidateResourceType()
        {
            Enabled = true;
        }

        public bool Enabled { get; set; }

        /// <summary>
        /// Treats ART_DEF_RESOURCE_NONE and ART_DEF_RESOURCE_ALL as placeholder resource types that
        /// need no NONE partner.
        /// </summary>
        bool IsNoneResource(string resource)
        {
            return (resource.CompareTo("ART_DEF_RESOURCE_NONE") == 0) || (resource.CompareTo("ART_DEF_RESOURCE_ALL") == 0);
        }

        public void Evaluate(IValidationResults results)
        {
            IAssetProvider provider = (IAssetProvider)results.Sender;
            LandmarkResource landmarkResource = (LandmarkResource)provider.AssetContents;

            bool bHasFailure = false;

            // Check that each resource type defined has a corresponding None entry
            foreach (ILandmarkInfo landmark in landmarkResource.Landmarks)
            {
                // An entry with no improvement type gets only this warning; the else branch, and
                // with it the partner search, is skipped for that entry.
                if (string.IsNullOrEmpty(landmark.ImprovementType))
                {
                    results.AddFailure(ValidationResultLevel.Warning, "Improvement type not defined", new object[] { results.Sender, landmark });
                    bHasFailure = true;
                }
                else if ((landmark.ImprovementType.CompareTo("ART_DEF_IMPROVEMENT_NONE") != 0) && (!string.IsNullOrEmpty(landmark.ResourceType)) && (!IsNoneResource(landmark.ResourceType)))
                {
                    // Reached only for a named, non-placeholder resource type with a non-NONE
                    // improvement. For example, an entry with resource X and a mine improvement
                    // passes only if another entry has resource X and ART_DEF_IMPROVEMENT_NONE.
                    bool bFound = false;
                    foreach (ILandmarkInfo check in landmarkResource.Landmarks)
                    {
                        // The static string.Compare is used on the candidate's improvement type,
                        // so a candidate without one simply fails to match rather than being
                        // dereferenced.
                        if ((landmark != check) && (!string.IsNullOrEmpty(check.ResourceType)) && 
                                (landmark.ResourceType.CompareTo(check.ResourceType) == 0) && (string.Compare(check.ImprovementType, "ART_DEF_IMPROVEMENT_NONE") == 0))
                        {
                            bFound = true;                            
                        }
                    }

                    if (!bFound)
                    {
                        results.AddFailure(ValidationResultLevel.Error, string.Format("Resource type '{0}' does not contain 'None' Improvement type", landmark.ResourceType), new object[] { results.Sender, landmark });
                        bHasFailure = true;
                    }
                }

                // Checked separately from the branch above, so one entry can receive both the
                // improvement warning and the resource warning.
                if (string.IsNullOrEmpty(landmark.ResourceType))
                {
                    results.AddFailure(ValidationResultLevel.Warning, "Resource type not defined", new object[] { results.Sender, landmark });
                    bHasFailure = true;
                }
            }            

            if (bHasFailure == false)
            {
                results.AddSuccess("All assets seem to be good", null);
            }
        }
        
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
