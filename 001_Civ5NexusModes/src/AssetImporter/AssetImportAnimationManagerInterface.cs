/*
 * Adapts an asset-import session to the animation manager tool. Frame ranges set by the tool are
 * forwarded to the import context for playback. Bone names and the initial end frame come from the
 * Granny files in the context's document, and output file names are built from the import file's
 * name. Animation and layer lists are plain stored lists, and bone weights live in a per-layer,
 * per-bone map that reads zero when unset. The constructor writes the frame fields directly, so
 * playback is only triggered once the tool assigns StartFrame or EndFrame.
 */
using System;
using System.Collections.Generic;
using Telterex.Framework.Export;
using Civ5NexusModes.AssetViewer;
using Telterex.Framework.Granny;
namespace Civ5NexusModes.AssetImporter
{
    class AssetImportAnimationManagerInterface : IAnimationManagerToolInterface
    {
        AssetImportContext ImportContext;
        AssetDocument AssetDocument { get { return ImportContext.Document; } }
        /// <summary>
        /// Scans the document's files in order and returns the first animation of the first file
        /// that has any, or null when none do; it rescans the files on every read.
        /// </summary>
        IGrannyAnimation GrannyAnimation
        {
            get
            {
                foreach (IGrannyFile kFile in AssetDocument.Files)
                {
                    if (kFile.Animations.Count > 0)
                    {
                        return kFile.Animations[0];
                    }
                }
                return null;
            }
        }
        public AssetImportAnimationManagerInterface(AssetImportContext importContext)
        {
            ImportContext = importContext;
            if (GrannyAnimation != null)
            {
                // The frame count is the duration over the time per frame: Duration 2.0 with
                // TimeStep 1/30 and Oversampling 1 gives 60. Math.Round with zero digits rounds
                // halves to even, so 12.5 becomes 12.
                m_iEndFrame = (int)Math.Round(GrannyAnimation.Duration / (GrannyAnimation.TimeStep * GrannyAnimation.Oversampling), 0);
            }
            else
            {
                // With no animation, the end frame is 0, which matches the default start frame.
                m_iEndFrame = 0;
            }
        }


        private int m_iStartFrame;
        private int m_iEndFrame;


        #region AnimationEntries
        private List<AnimationEntry> m_kAnimationList = new List<AnimationEntry>();
        public override List<AnimationEntry> AnimationList
        {
            get { return m_kAnimationList; }
            set { m_kAnimationList = value; }
        }
        #endregion

        #region GR2 Viewer Interface
        /// <summary>
        /// Sends both current bounds to the import context. Each setter calls this, so setting
        /// StartFrame and then EndFrame plays twice, the first time with the old end frame.
        /// </summary>
        void ChangePlayRange()
        {
            ImportContext.PlayAnimationRange(StartFrame, EndFrame);
        }

        public override int StartFrame
        {
            get
            {
                return m_iStartFrame;
            }
            set
            {
                m_iStartFrame = value;
                ChangePlayRange();
            }
        }

        public override int EndFrame
        {
            get
            {
                return m_iEndFrame;
            }
            set
            {
                m_iEndFrame = value;
                ChangePlayRange();
            }
        }

        /// <summary>
        /// Always reports frame 0 and ignores any assignment.
        /// </summary>
        public override int CurrentFrame
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }

        public override string DefaultExportSettings
            {
            // Uses the first entry of the shared animation export settings.
            get { return AESGlobalVars.AnimExportSettings[0]; }
            }

        public override List<string> BoneList
            {
            get
                {
                // Any failure while reading the first file's bone names, such as an empty file
                // list, returns a new empty list instead of throwing.
                try
                {
                    return AssetDocument.Files[0].BoneNames;
                }
                catch (Exception)
                {
                    return new List<string>();
                }
                }
            }
        #endregion

        #region LayerEntries
        private List<LayerEntry> m_kLayerList = new List<LayerEntry>();
        public override List<LayerEntry> LayerList
        {
            get { return m_kLayerList; }
            set { m_kLayerList = value; }
        }
        #endregion

        #region BoneWeightEntry
        /// <summary>
        /// Maps layer name to bone name to weight; a layer's inner map exists only after its first
        /// SetBoneWeight.
        /// </summary>
        Dictionary<String, Dictionary<string, float>> m_kBoneWeightDictionary = new Dictionary<string, Dictionary<string, float>>();
        /// <summary>
        /// A missing layer and a missing bone both read as 0.0f, so an unset weight looks the same
        /// as one explicitly set to zero.
        /// </summary>
        public override float GetBoneWeight(String szLayerName, String szBoneName)
        {
            if (!m_kBoneWeightDictionary.ContainsKey(szLayerName))
            {
                return 0.0f;
            }
            else
            {
                Dictionary<string, float> kBoneMap = m_kBoneWeightDictionary[szLayerName];
                if (!kBoneMap.ContainsKey(szBoneName))
                {
                    return 0.0f;
                }
                return kBoneMap[szBoneName];
            }
        }

        /// <summary>
        /// Creates the layer's map on first use; setting the same layer and bone again overwrites
        /// the earlier weight.
        /// </summary>
        public override void SetBoneWeight(String szLayerName, String szBoneName, float fWeight)
        {
            Dictionary<string, float> kBoneMap;
            if (!m_kBoneWeightDictionary.ContainsKey(szLayerName))
            {
                kBoneMap = m_kBoneWeightDictionary[szLayerName] = new Dictionary<string, float>();
            }
            else
            {
                kBoneMap = m_kBoneWeightDictionary[szLayerName];
            }
            kBoneMap[szBoneName] = fWeight;
        }
        #endregion

        /// <summary>
        /// Builds "&lt;import name&gt;_&lt;animation name&gt;.gr2" without doubling the underscore:
        /// importing "Unit.fbx" with animation "Idle" gives "Unit_Idle.gr2", and "Unit_.fbx" gives
        /// the same name.
        /// </summary>
        public override string GetAnimationFilename(AnimationEntry kEntry)
        {
            String szFilename = ImportContext.ImportFilename;
            String szName = System.IO.Path.GetFileNameWithoutExtension(szFilename);
            if (!szName.EndsWith("_"))
            {
                szName += "_";
            }

            return szName + kEntry.AnimationName + ".gr2";
        }

    }
}
