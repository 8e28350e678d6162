/*
 * Wraps an asset XmlDoc whose Asset element lists typed child entries, most naming a file with
 * "file" and its origin with "source". Construction loads the Granny files those entries point to,
 * gathers their meshes, models, animations and event codes into the public lists, and only then
 * builds the name provider, which copies names from those lists once. Later edits go only to the
 * XML: adding or removing entries does not reload Files or refresh the provider. Dispose releases
 * the loaded files and the editor asset held in Asset.
 */
using System;
using Telterex.Framework;
using System.Xml;
using Telterex.Framework.Granny;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using Telterex.Framework.FirePlace;
using Civ5NexusModes.AssetImporter;

namespace Civ5NexusModes.AssetViewer
{
    public class AssetDocument : IGrannyFileProvider, IDisposable
    {
        /// <summary>
        /// Owned by this document: replacing it through Asset, or clearing the document, disposes
        /// the previous instance.
        /// </summary>
        private IFireAsset asset;        

        public AssetDocument(XmlDoc document)
        {
            Document = document;
            Animations = new ListEvent<IGrannyAnimation>();
            Meshes = new ListEvent<IGrannyMesh>();
            Models = new ListEvent<IGrannyModel>();
            Files = new ListEvent<IGrannyFile>();
            EventCodes = new List<int>();
            CollectAnimations();
            // Must follow CollectAnimations, because the provider reads Animations and Files in
            // its constructor and keeps no link to later changes.
            GrannyNameProvider = new AssetGrannyNameProvider(this);
        }

        public XmlDoc Document { get; private set; }
        public ListEvent<IGrannyFile> Files { get; private set; }
        public ListEvent<IGrannyAnimation> Animations { get; private set; }
        public ListEvent<IGrannyMesh> Meshes { get; private set; }
        public ListEvent<IGrannyModel> Models { get; private set; }
        public List<int> EventCodes { get; private set; }
        public IGrannyNameProvider GrannyNameProvider { get; private set; }

        //***********************************************
        // BoneUsage:
        // Bone Names which aren't part of the model but 
        // or animations can select bones which
        // otherwise don't exist.
        //
        // May be animations are centered about a direction
        // so meshes can aim at something, but aren't rigged
        // to support it.
        // 
        // This data gets saved to the fsxml data file.
        //***********************************************
        public bool HasBoneUsage(string name)
        {
            // Scans only the Bone children of the BoneUsage node Find returns and matches "name"
            // with CompareTo, so the test is case-sensitive; with no BoneUsage node, every name is
            // reported absent.
            XmlNode node = Document.Find("BoneUsage");
            if (node != null)
            {
                node = Document.Child(node, "Bone");
                while (node != null)
                {
                    if (Document.GetAttrib(node, "name").CompareTo(name) == 0)
                    {
                        return true;
                    }
                    node = Document.Sibling(node, "Bone");
                }
            }
            return false;
        }

        public void UpdateBonesUsage(IEnumerable<string> bones)
        {
            // BoneUsage is created under Asset on first use, and a bone whose name HasBoneUsage
            // already finds is skipped, so calling this again with the same names adds nothing.
            XmlNode root = Document.Find("Asset");
            XmlNode ndBoneUsage = Document.Find(root, "BoneUsage");
            if (ndBoneUsage == null)
            {
                ndBoneUsage = Document.AddNode(root, "BoneUsage");
            }

            //collect
            foreach (string bone in bones)
            {
                if (!HasBoneUsage(bone))
                {
                    XmlNode ndBone = Document.AddNode(ndBoneUsage, "Bone");
                    Document.SetAttrib(ndBone, "name", bone);
                }
            }
        }

        //***********************************
        // Asset
        // For the editor/viewer to distinguish
        // between an IFireAsset and an IGrannyFileProvider,
        // the editor's asset will always get stored here.
        public IFireAsset Asset
        {
            get { return asset; }
            set
            {
                // Assigning null, as Clear does, disposes the current asset and leaves none.
                if (asset != null)
                    asset.Dispose();
                asset = value;
            }
        }

        public IGrannyAnimation Find(int eventCode)
        {
            // Returns the first animation, in load order, whose EventCodes contain eventCode;
            // those codes come from the "ec" attribute read in CollectAnimations.
            return Animations.Find((IGrannyAnimation a) => { return a.EventCodes.Contains(eventCode); });
        }

        public void Dispose()
        {
            Clear();
        }

        //***********************************
        // Support Functions
        public bool AddNewAsset(string file, AssetResourceType type)
        {
            // The file is created first; if that throws, the error is logged and shown, and false
            // is returned with the XML untouched.
            IAssetResourceTypeCreator creator = Context.Get<IAssetResourceTypeCreator>();
            try
            {
                creator.CreateEmptyAsset(file, type);
            }
            catch (Exception e)
            {
                ExceptionLogger.Log(e, "Error creating empty asset");
                MessageBox.Show("Error creating empty asset. Check error log");
                return false;
            }

            // The element name comes from the DataNameAttribute on the enum value, and only the
            // file name, not its directory, is stored.
            string name = ReflectionHelper.GetAttribute<DataNameAttribute>(type).Name;
            XmlNode newNode = Document.AddNode(Document.Find("Asset"), name);
            Document.SetAttrib(newNode, "file", Path.GetFileName(file));
            Document.SetAttrib(newNode, "source", "Tool");

            Context.Get<IVirtualSpace>().Refresh();
            return true;
        }

        public bool HasAsset(AssetResourceType type)
        {
            return GetAssets(type).Count > 0;
        }

        public IEnumerable<string> AssetFiles
        {
            get
            {
                // Yields lazily, so the XML is read when the result is enumerated, not when the
                // property is fetched; every child of Asset is visited whatever its element name,
                // and children without a non-empty "file" are skipped.
                XmlNode node = Document.Find("Asset");
                node = Document.Child(node);
                while (node != null)
                {
                    string asset = Document.GetAttrib(node, "file");
                    if (!string.IsNullOrEmpty(asset))
                        yield return asset;
                    node = Document.Sibling(node);
                }
            }
        }

        public bool HasAsset(string file)
        {
            // Matching ignores both directory and case, so "D:\Art\Trireme.GR2" matches an entry
            // whose file is "trireme.gr2".
            file = Path.GetFileName(file);
            XmlNode node = Document.Find("Asset");
            node = Document.Child(node);
            while (node != null)
            {
                string asset = Document.GetAttrib(node, "file");
                if (!string.IsNullOrEmpty(asset) && string.Compare(asset, file, true) == 0)
                    return true;
                node = Document.Sibling(node);
            }
            return false;
        }

        public XmlNode AddAsset(string file, AssetResourceType type)
        {
            // No duplicate check is made and nothing is loaded; the entry is only written to the
            // XML, keyed by file name.
            file = Path.GetFileName(file);
            string name = DataNameAttribute.GetDataName<AssetResourceType>(type);
            XmlNode newNode = Document.AddNode(Document.Find("Asset"), name);
            Document.SetAttrib(newNode, "file", file);
            Document.SetAttrib(newNode, "source", "Tool");
            return newNode;
        }

        public XmlNode AddAsset(XmlNode kNode)
        {
            // Copies the element name and every attribute of kNode, but not its children; "source"
            // is set afterwards, so any copied source value is replaced with Tool.
            XmlNode newNode = Document.AddNode(Document.Find("Asset"), kNode.Name);
            foreach (XmlAttribute attrib in kNode.Attributes)
            {
                Document.SetAttrib(newNode, attrib.Name, attrib.Value);
            }
            Document.SetAttrib(newNode, "source", "Tool");
            
            return newNode;
        }

        /// <summary>
        /// Get a list of assets given their type
        /// </summary>
        /// <param name="type"></param>
        /// <returns>asset list</returns>
        public List<string> GetAssets(AssetResourceType type)
        {
            List<string> list = new List<string>();
            // Only children whose element name is the type's data name are listed, and the result
            // is sorted, so its order does not follow the XML.
            string name = DataNameAttribute.GetDataName<AssetResourceType>(type);
            XmlNode node = Document.Find("Asset");
            node = Document.Child(node,name);

            while (node != null)
            {
                list.Add(Document.GetAttrib(node, "file"));
                node = Document.Sibling(node, name);
            }
            list.Sort();
            return list;
        }

        /// <summary>
        /// Remove multiple items
        /// </summary>
        /// <param name="nodes">The nodes you wish to remove</param>
        public void RemoveItems(List<XmlNode> nodes)
        {
            foreach (XmlNode node in nodes)
            {
                // Each node is removed from the XML only; any Granny file already loaded from it
                // stays in Files.
                Document.Remove(node);
            }
        }
      
        //****************************************************************
        // Loads the files listed in the asset.
        // First pass is animation files, the second pass is the rest.
        private void CollectAnimations()
        {
            // Animation entries are loaded before Mesh entries, so Files, and the lists filled
            // from it, hold the animation files first.
            IGrannyFileLoader loader = Context.Get<IGrannyFileLoader>();

            XmlNode node = Document.Find("Asset");

            // animation files
            XmlNode animationNode = Document.Child(node, "Animation");
            while (animationNode != null)
            {
                string animation = Document.GetAttrib(animationNode, "file");
                string animationfile = Context.Get<IVirtualSpace>().FindFullPath(animation);
                // A file that fails to load is logged and skipped, so one bad entry does not stop
                // the rest of the asset from loading.
                try
                {

                    IGrannyFile gFile = loader.LoadGrannyFile(animationfile);
                    gFile.Source = Document.GetAttrib(animationNode, "source");
                    Files.Add(gFile);

                    List<int> ecs = new List<int>();
                    // "ec" holds comma-separated event codes; the split drops empty pieces and
                    // TryParse drops pieces that are not integers, so "10, 12,,x" gives 10 and 12.
                    string[] eventCodes = Document.GetAttrib(animationNode, "ec").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    
                    eventCodes.ForEach((string a) => 
                    {
                        int code;
                        if (int.TryParse(a, out code))
                        {
                            ecs.Add(code); 
                            // EventCodes collects codes from every Animation entry without
                            // removing repeats, while ecs holds only this entry's codes.
                            EventCodes.Add(code);
                        }
                    });
                    foreach (IGrannyAnimation animationobj in gFile.Animations)
                    {
                        // A node's name goes to every animation in the file; without one they keep
                        // their own.
                        string name = Document.GetAttrib(animationNode, "name");
                        if (!string.IsNullOrEmpty(name)) animationobj.Name = name;
                        // Every animation in the file receives all of this entry's codes.
                        animationobj.EventCodes.AddRange(ecs);
                    }
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, "Error loading animation: " + animation);
                }
                animationNode = Document.Sibling(animationNode, "Animation");
            }

            // mesh files
            XmlNode meshNode = Document.Child(node, "Mesh");
            while (meshNode != null)
            {
                string mesh = Document.GetAttrib(meshNode, "file");
                string meshFile = Context.Get<IVirtualSpace>().FindFullPath(mesh);
                try
                {
                    IGrannyFile gFile = loader.LoadGrannyFile(meshFile);
                    gFile.Source = Document.GetAttrib(meshNode, "source");
                    Files.Add(gFile);
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, "Error loading mesh: " + mesh);
                }
                meshNode = Document.Sibling(meshNode, "Mesh");
            }

            // Collect contents
            foreach (IGrannyFile granny in Files)
            {
                Meshes.AddRange(granny.Meshes);
                Models.AddRange(granny.Models);
                Animations.AddRange(granny.Animations);
            }             
        }

        /// <summary>
        /// Disposes every loaded file before emptying the lists, and assigning null to Asset
        /// disposes the editor asset as well.
        /// </summary>
        private void Clear()
        {
            foreach (IGrannyFile file in Files)
            {
                file.Dispose();
            }

            Files.Clear();
            Animations.Clear();
            Meshes.Clear();
            Asset = null;
        }



        /// <summary>
        /// Builds its lists once from the owning document's Animations and Files, so names added
        /// after construction are not seen.
        /// </summary>
        private class AssetGrannyNameProvider : IGrannyNameProvider
        {
            AssetDocument doc;
            public AssetGrannyNameProvider(AssetDocument doc)
            {
                this.doc = doc;
                BoneNames = new List<string>();
                TrackNames = new List<string>();

                // Event Codes
                EventCodes = new List<EventCodeType>();
                // Adds one EventCodeType per animation and code, so a code listed for two
                // animations gets two entries, and lookups return the first.
                foreach (IGrannyAnimation kAnim in doc.Animations)
                {
                    foreach (int code in kAnim.EventCodes)
                    {
                        EventCodes.Add(new EventCodeType(kAnim.Name, code));
                    }
                }

                // other names
                foreach (IGrannyFile kFile in doc.Files)
                {
                    // Names are merged across all files with exact-match duplicates dropped, and
                    // both lists are then sorted.
                    AddUniqueNames(BoneNames, kFile.BoneNames);
                    AddUniqueNames(TrackNames, kFile.TrackMaskNames);
                }

                TrackNames.Sort();
                BoneNames.Sort();
            }

            public string GetEventCodeName(int eventCode)
            {
                // FindEventCodeType returns a nameless EventCodeType rather than null for an
                // unknown code, so that code is still formatted through EventCodeType.ToString.
                EventCodeType code = FindEventCodeType(eventCode);
                if (code == null)
                    return eventCode.ToString();
                return code.ToString();
            }

            public EventCodeType FindEventCodeType(int eventCode)
            {
                EventCodeType code = EventCodes.Find((EventCodeType a) => { return a.Code == eventCode; });
                if (code == null)
                    return new EventCodeType("", eventCode);
                return code;
            }

            public List<EventCodeType> EventCodes { get; private set; }
            public List<string> BoneNames { get; private set; }
            public List<string> TrackNames { get; private set; }

            public List<string> GetAssets(AssetResourceType type)
            {
                return doc.GetAssets(type);
            }

            private void AddUniqueNames(List<String> list, IEnumerable<String> names)
            {
                foreach (string name in names)
                {
                    // This is a linear search for each name, so merging n names costs on the order
                    // of n² comparisons.
                    if (list.Find((string a) => { return a.CompareTo(name) == 0; }) == null)
                    {
                        list.Add(name);
                    }
                }
            }
        }
    }
}
