using System;
using System.Collections.Generic;
using Telterex.Framework.Export;
using System.IO;
using Telterex.Framework.Granny;
using Telterex.Framework;
using Civ5NexusModes.AssetViewer;
using System.Windows.Forms;


namespace Civ5NexusModes.AssetImporter
{
    //--------------------------------
    // This class is outlined so that it could be implemented 
    // to export things independently from the asset manager.
    // UI will have to change, but the basic operations should
    // still work.
    //--------------------------------
    class AssetImportModelManagerInterface : IModelManagerToolInterface
    {
        private AssetImportContext ImportContext;
        private AssetDocument AssetDocument
        {
            get { return ImportContext.Document; }
        }

        public override string DefaultGroupName
        {
            // Placeholder that GetModelName replaces with the import file's base name.
            get { return "$(FILENAME)"; }
        }

        //***********************
        /// <summary>
        /// Model group list that will be used by sub processes
        /// to export models and animations. This will contain
        /// data for every pane.
        /// </summary>
        private List<ModelGroupEntry> m_kModelGroupList = new List<ModelGroupEntry>();
        public override List<ModelGroupEntry> ModelGroupList
        {
            get { return m_kModelGroupList; }
            set { m_kModelGroupList = value; }
        }

        private List<string> m_kMeshList = new List<string>();
        public override List<string> MeshList
        {
            get { return m_kMeshList; }
        }

        //********************
        /// <summary>
        /// Constructor
        /// </summary>
        public AssetImportModelManagerInterface(AssetImportContext importContext)
        {
            // Must be assigned first, because AssetDocument and AddDefaultGroup read through
            // ImportContext.
            ImportContext = importContext;

            // Populate GroupList
            AddDefaultGroup();
            // Setup autoselector
            foreach (IGrannyMesh kMesh in AssetDocument.Meshes)
            {
                // Mesh names are captured once here. AddOneGroupPerMesh works from this list, so
                // meshes added to the document later are not offered.
                MeshList.Add(kMesh.Name);
            }     
        }

        //**************************************************
        /// <summary>
        /// Start the member selection
        /// </summary>
        public override void StartSelect()
        {
        }

        //**************************************************
        /// <summary>
        /// Select member group
        /// </summary>
        /// <param name="kEntry"></param>
        public override void SelectGroup(ModelGroupEntry kEntry)
        {
        }

        //**************************************************
        /// <summary>
        /// End selection
        /// </summary>
        public override void EndSelect()
        {
        }

        //**************************************************
        /// <summary>
        /// Add default group settings
        /// </summary>
        public override void AddDefaultGroup()
        {
            // Replaces every existing group, discarding any user-made groups and their settings.
            ModelGroupList.Clear();
            
            ModelGroupEntry kEntry = new ModelGroupEntry(this);
            kEntry.ModelGroupName = DefaultGroupName;
            kEntry.UsesAnimations = true;
            // Every new group takes the first export settings entry, so ModelExportSettings must
            // hold at least one.
            kEntry.ExportSettings = MESGlobalVars.ModelExportSettings[0];

            // Auto select all meshes in the first group.
            foreach (IGrannyMesh msh in AssetDocument.Meshes)
            {
                //mesh name is the key
                kEntry.Meshes.Add(msh.Name); 
            }

            ModelGroupList.Add(kEntry);
        }

        //**************************************************
        public override void AddOneGroupPerMesh()
        {
            ModelGroupList.Clear();
            // One group per mesh, named after it. Two meshes with the same name give two groups
            // with the same output file name.
            foreach (string s in m_kMeshList)
            { 
                ModelGroupEntry temp = new ModelGroupEntry(this);
                temp.Meshes.Add(s);
                temp.ModelGroupName = s;
                temp.ExportSettings = MESGlobalVars.ModelExportSettings[0];
                temp.UsesAnimations = true;
                ModelGroupList.Add(temp);
            }
        }

        //**************************************************
        // Data names
        //**************************************************
        /// <summary>
        /// Get name of file that the data will save to
        /// 
        /// The '$(FILENAME)' portion of the string is replaced with
        /// the filename of the exported model. I.E if your file is named
        /// trireme.msh then this will result in trireme.gr2
        /// </summary>
        /// <returns></returns>
        public override string GetModelName(ModelGroupEntry kEntry)
        {
            string importName = ImportContext.ImportFilename;
            string filename = Path.GetFileNameWithoutExtension(importName);
            // For import "C:\art\trireme.msh", group "$(FILENAME)_lod" becomes "trireme_lod.gr2".
            // A group name without the placeholder is used as it stands.
            string outFilename = kEntry.ModelGroupName.Replace(DefaultGroupName, filename);
            
            return outFilename + ".gr2";            
        }

        /// <summary>
        /// Get the name of the animation data file that the selector
        /// will generate.
        /// </summary>
        /// <param name="kEntry"></param>
        /// <returns></returns>
        public override string GetDataName(ModelGroupEntry kEntry)
        {
            string modelName = GetModelName(kEntry);
            // For "trireme.gr2" this gives "trireme.fxsxml".
            return Path.GetFileNameWithoutExtension(modelName) + ".fxsxml";
        }

    }
}
