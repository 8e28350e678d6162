/*
 * Edits the materials held in an asset document's files and mirrors every edit to a live preview
 * that a Nexus client renders. The constructor fills the material list from every file and the
 * Assign drop-down from every mesh, and fills the shader name list either at once or once shader
 * definitions attach. ShowIt creates the nested preview mode and registers it as a client. From
 * then on, adding, deleting, renaming, reselecting, changing a shader or editing a parameter each
 * send a named message through that client, and the client's shader progress messages come back to
 * drive the status strip.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Forms;

using Telterex.Framework;
using Telterex.Framework.FirePlace;
using Telterex.Framework.Granny;
using Telterex.Framework.Controls;
using Telterex.Nexus;
using Telterex.Nexus.Launcher;

namespace Civ5NexusModes.AssetImporter
{
	/// <summary>
	/// The form plays three roles at once: asset viewer, asset provider and asset target. The
	/// provider and target members are mostly inert, so the viewer role and the Nexus client carry
	/// the real work.
	/// </summary>
	internal class TelterexMaterialEditor : Form, IAssetViewerProvider, IAssetProvider, IAssetTarget
	{
        /// <summary>
        /// The single preview asset, shared by three paths: it is launched in the constructor,
        /// exposed as the viewer's Asset, and its ID is sent in SetPreviewAsset.
        /// </summary>
        private MaterialPreviewAsset PreviewAsset = new MaterialPreviewAsset();
        /// <summary>
        /// Nexus mode that links the preview client back to this form: it hands the form's view to
        /// the client and routes incoming messages to the parent's handlers.
        /// </summary>
        private class MaterialEditorPreviewMode : INexusMode
        {
            public INexusClient Client { get; private set; }

            public TelterexMaterialEditor Parent { get; private set; }
            public MaterialEditorPreviewMode(TelterexMaterialEditor parent)
            {
                Parent = parent;
            }

            /// <summary>
            /// Client is assigned before SetAsset is called because SetAsset sends SetPreviewAsset
            /// only once PreviewMode.Client is non-null; the window is sent first so the asset has
            /// a view to render into.
            /// </summary>
            void INexusMode.Init(INexusClient client)
            {
                Client = client;
                Client.SendMessage("SetWindow", Parent.MaterialPreview);
                ((IAssetViewerProvider)Parent).SetAsset(Parent.PreviewAsset, Parent);
            }

            void INexusMode.Shutdown()
            {
            }

            /// <summary>
            /// Render begin and end messages are received and ignored.
            /// </summary>
            [NexusMessage]
            private void BeginRender()
            {
            }

            [NexusMessage]
            private void EndRender()
            {
            }

            /// <summary>
            /// Forwards to the parent, which resets the status strip to Ready and hides the
            /// progress bar.
            /// </summary>
            [NexusMessage]
            private void ShaderComplete()
            {
                Parent.ShaderComplete();
            }

            /// <summary>
            /// Passes the raw comma-separated progress text on to the parent for parsing.
            /// </summary>
            [NexusMessage]
            private void ShaderCallback(string message)
            {
                Parent.ShaderCallback(message);
            }
        }

        /// <summary>
        /// Null until ShowIt runs and finds the graphics category; every handler that sends to
        /// PreviewMode.Client dereferences it, so ShowIt must come before user edits reach them.
        /// </summary>
        private MaterialEditorPreviewMode PreviewMode;

        private Civ5NexusModes.AssetViewer.AssetDocument m_kDocument;

		public TelterexMaterialEditor(Civ5NexusModes.AssetViewer.AssetDocument kDocument)
		{
			InitializeComponent();
            this.m_kDocument = kDocument;
            // Add stays disabled until PopulateShaderList runs, because Add_Click reads the shared
            // shader list; Delete and Assign wait for a selection.
            Add.Enabled = false;
            Delete.Enabled = false;
            Assign.Enabled = false;

            IFireGraphics graphics = Telterex.Framework.Context.GetService<IFireGraphics>();

            // If graphics are ready the list is filled now; otherwise it is filled when
            // definitions attach. With no graphics service at all, neither happens and Add stays
            // disabled.
            if(graphics != null && graphics.Initalized)
            {
                PopulateShaderList();
            }
            else
            {
                if (graphics != null) graphics.ShadersDefinitionsAttached += ShaderDefsAttached;
            }

            // The registration here is undone in the FormClosed handler.
            IAssetViewerManager manager = Telterex.Framework.Context.Get<IAssetViewerManager>();
            manager.AssetViewers.Add(this);
            manager.LaunchViewer(PreviewAsset, this);

            // One drop-down entry per mesh across all files; each entry's Tag holds its mesh,
            // which is how Assign_Click knows its target. Materials are listed in file order.
            Assign.DropDownItems.Clear();
            foreach (IGrannyFile iFile in this.m_kDocument.Files)
            {
                foreach(IGrannyMesh iMesh in iFile.Meshes)
                {
                    ToolStripItem tItem = Assign.DropDownItems.Add(iMesh.Name);
                    tItem.Tag = iMesh;
                    tItem.Click += new EventHandler(Assign_Click);
                }
                foreach (IGrannyMaterial iMaterial in iFile.Materials)
                {
                    AddMaterialToList(iMaterial);
                }
            }
        }

        /// <summary>
        /// Replaces the shared shader name array with one sized to the definition count, filled in
        /// definition order; Add_Click takes index 0 as the default shader for new materials.
        /// </summary>
        private void PopulateShaderList()
        {
            Add.Enabled = true;
            IFireGraphics graphics = Telterex.Framework.Context.GetService<IFireGraphics>();
            ShaderGlobalVars.ShaderList = new string[graphics.ShaderDefinitions.Count];
            int i = 0;
            foreach (FSLShaderPackage package in graphics.ShaderDefinitions)
            {
                ShaderGlobalVars.ShaderList[i++] = package.Name;
            }
        }

        /// <summary>
        /// Finds the lowest free "Material" name among the list's item texts, not the document's
        /// materials. With Material0000 and Material0001 listed, it tries 0000 and 0001 (both
        /// found), then returns Material0002. D4 pads to four digits; past 9999 the number simply
        /// grows wider.
        /// </summary>
        private string GetUnusedMaterialName()
        {
            int counter = 0;
            string test;
            bool bFound;
            do
            {
                bFound = false;
                test = string.Format("{0}{1:D4}", "Material", counter++);
                foreach (ListViewItem lvItem in MaterialList.Items)
                {
                    if (lvItem.Text == test)
                    {
                        bFound = true;
                        break;
                    }
                }
            }
            while (bFound == true);

            return test;
        }

        private void Add_Click(object sender, System.EventArgs e)
        {
            // Uses the first shader name in the list, or "Default" when the list is empty.
            string shaderName = (ShaderGlobalVars.ShaderList.Count() > 0) ? ShaderGlobalVars.ShaderList[0] : "Default";

            // New materials always go into the document's first file.
            IGrannyMaterial iMaterial = this.m_kDocument.Files[0].AddMaterial();
            iMaterial.Name = GetUnusedMaterialName();
            iMaterial.ShaderSet = shaderName;

            ListViewItem lvItem = AddMaterialToList(iMaterial);

            PreviewMode.Client.SendMessage("ShaderAdd", iMaterial.Name);

            (lvItem.Tag as MaterialEntry).ShaderName = shaderName;

            // Selecting the new row raises SelectedIndexChanged, which rebuilds the parameter
            // controls and sends ShaderSelected for it.
            lvItem.Selected = true;
        }

        /// <summary>
        /// The MaterialEntry stored in Tag is what every other handler reads back; the shader name
        /// goes in column index 1, which the ShaderName handler rewrites.
        /// </summary>
        private ListViewItem AddMaterialToList(IGrannyMaterial MaterialInstance)
        {
            MaterialEntry entry = new MaterialEntry(MaterialInstance);
            ListViewItem lvItem = MaterialList.Items.Add(entry.Name);
            lvItem.SubItems.Add(entry.ShaderName);
            lvItem.Tag = entry;

            return lvItem;
        }

        /// <summary>
        /// The owner defaults to the first file and is replaced by whichever file lists the
        /// material (the last match wins). The material is then removed from that file, from the
        /// list and from the preview. MultiSelect is off, so at most one item is handled.
        /// </summary>
        private void Delete_Click(object sender, System.EventArgs e)
        {
            foreach (ListViewItem lvItem in MaterialList.SelectedItems)
            {
                MaterialEntry entry = (lvItem.Tag as MaterialEntry);
                IGrannyFile owner = this.m_kDocument.Files[0];
                foreach (IGrannyFile iFile in this.m_kDocument.Files)
                    foreach (IGrannyMaterial iMaterial in iFile.Materials)
                        if (iMaterial == entry.MaterialInstance) owner = iFile;
                owner.RemoveMaterial(entry.MaterialInstance);
                MaterialList.Items.Remove(lvItem);
                PreviewMode.Client.SendMessage("ShaderDelete", entry.Name);
            }

            // Clearing the property grid keeps it from showing a deleted entry.
            MaterialTypeProperty.SelectedObjects = null;
        }

        /// <summary>
        /// Replaces all of the mesh's bindings with the one selected material by removing index 0
        /// until the binding list is empty. It does nothing without a selection or a ToolStripItem
        /// sender.
        /// </summary>
        private void Assign_Click(object sender, EventArgs e)
        {
            if (MaterialList.SelectedItems.Count == 0) return;

            ToolStripItem tItem = (sender as ToolStripItem);
            if (tItem == null) return;

            IGrannyMesh iMesh = tItem.Tag as IGrannyMesh;
            IGrannyMaterial iMaterial = (MaterialList.SelectedItems[0].Tag as MaterialEntry).MaterialInstance;

            while (iMesh.MaterialBindings.Count > 0)
            {
                iMesh.RemoveMaterialBinding(iMesh.MaterialBindings[0]);
            }

            iMesh.AddMaterialBinding(iMaterial);
        }

        private void ShaderDefsAttached(object sender, EventArgs e)
        {
            PopulateShaderList();
        }

        /// <summary>
        /// Chooses an editor from the shader variable's type: a float with COLOR usage gets a color
        /// editor, other floats get a float editor sized to ElementSize, texture2D and textureCUBE
        /// get a texture editor, and any other type gets no control. The editor's Name and Tag
        /// (variable name and container) are the keys Editor_ValueChanged uses to write values
        /// back.
        /// </summary>
        private void BuildControlsForVariable(FSLVariable kVar, IFSLNamedVariableContainer kContainer, IFGXParameterSet kInstance)
        {
            IParameterEditor kEditor = null;
            switch (kVar.Type)
            {
                case "float":
                    if (kVar.UsageStrings.Contains("COLOR") == false)
                    {
                        FloatParameterEditor pk = new FloatParameterEditor();
                        pk.ElementCount = kVar.ElementSize;
                        kEditor = pk;
                        MaterialParameters.Controls.Add(pk);
                        break;
                    }
                    else
                    {
                        ColorParameterEditor pk = new ColorParameterEditor();
                        kEditor = pk;
                        MaterialParameters.Controls.Add(pk);
                        break;
                    }
                case "texture2D":
                case "textureCUBE":
                    TextureParameterEditor ptk = new TextureParameterEditor();
                    kEditor = ptk;
                    MaterialParameters.Controls.Add(ptk);
                    break;
            }

            if (kEditor != null)
            {
                kEditor.Name = kVar.Name;
                kEditor.Tag = kContainer;
                // A null parameter set means the material has no set of this name, so the editor
                // keeps its default value.
                if (kInstance != null) kEditor.Value = kInstance.GetParameterValue(kVar.Name);
                kEditor.ValueChanged += Editor_ValueChanged;
            }
        }

        /// <summary>
        /// Writes the new value into the matching parameter set of each selected material, then
        /// pushes it to the preview. A float array is sent with its length, so a four-float value
        /// sends 4 and the array; a texture editor's value is sent as a string. Values of any other
        /// kind are stored but not sent.
        /// </summary>
        private void Editor_ValueChanged(object sender, EventArgs e)
        {
            IParameterEditor kEditor = sender as IParameterEditor;
            IFSLNamedVariableContainer kContainer = kEditor.Tag as IFSLNamedVariableContainer;
            if (kContainer == null) return;

            foreach (ListViewItem lvItem in MaterialList.SelectedItems)
            {
                MaterialEntry me = lvItem.Tag as MaterialEntry;
                if (me != null)
                {
                    IFGXParameterSet pSet = me.MaterialInstance.FindParameterSet(kContainer.Name);
                    if (pSet != null)
                    {
                        pSet.SetParameterValue(kEditor.Name, kEditor.Value);
                        // Floats are recognised by the value's runtime type, textures by the
                        // editor's type.
                        if (kEditor.Value.GetType() == typeof(float[]))
                        {
                            float [] d = (float [])kEditor.Value;
                            PreviewMode.Client.SendMessage("ShaderDataFloat", me.Name, kEditor.Name, d.Count(), d);
                        }
                        else if (kEditor.GetType() == typeof(TextureParameterEditor))
                        {
                            PreviewMode.Client.SendMessage("ShaderDataTexture", me.Name, kEditor.Name, (string)kEditor.Value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears the panel first, so a null entry or an unknown shader name leaves it empty.
        /// Constant sets are added before sampler sets, which fixes the order of controls in the
        /// flow panel.
        /// </summary>
        private void BuildMaterialParameterControls(MaterialEntry kEntry)
        {
            MaterialParameters.Controls.Clear();

            if (kEntry == null) return;

            IFireGraphics kGraphics = Telterex.Framework.Context.GetService<IFireGraphics>();
            FSLShaderPackage Package = kGraphics.ShaderDefinitions.Find(kPackage => kPackage.Name == kEntry.ShaderName);

            if (Package == null) return;

            List<IFSLNamedVariableContainer> list = new List<IFSLNamedVariableContainer>();
            list.AddRange(Package.ConstantSets.ConvertAll<IFSLNamedVariableContainer>(kCS => kCS));
            list.AddRange(Package.SamplerSets.ConvertAll<IFSLNamedVariableContainer>(kSS => kSS));

            foreach(IFSLNamedVariableContainer kSet in list)
            {
                IFGXParameterSet pSet = null;
                if (kEntry != null && kEntry.MaterialInstance != null)
                {
                    // A material without a set of this container's name gets a null set, and its
                    // controls show defaults.
                    pSet = kEntry.MaterialInstance.FindParameterSet(kSet.Name);
                }

                foreach (FSLVariable kVar in kSet.Variables)
                {
                    BuildControlsForVariable(kVar, kSet, pSet);
                }
            }

            // Lays out the panel after all its controls are added.
            MaterialParameters.PerformLayout();
        }

        /// <summary>
        /// Loads every selected entry into the property grid between Begin and End, but builds
        /// parameter controls only when exactly one is selected; zero or several selections clear
        /// the panel.
        /// </summary>
        private void BuildMaterialParameterControls()
        {
            List<MaterialEntry> list = new List<MaterialEntry>();

            foreach (ListViewItem lvItem in MaterialList.SelectedItems)
            {
                list.Add(lvItem.Tag as MaterialEntry);
            }

            MaterialTypeProperty.BeginSelected();
            list.ForEach(MaterialTypeProperty.PushSelected);
            MaterialTypeProperty.EndSelected();

            if (list.Count == 1) BuildMaterialParameterControls(list[0]);
            else BuildMaterialParameterControls((MaterialEntry)null);
        }

        /// <summary>
        /// Delete and Assign need a selection. The preview gets the selected name when exactly one
        /// row is selected, and an empty string otherwise.
        /// </summary>
        private void MaterialList_SelectedIndexChanged(object sender, EventArgs e)
        {
            int cnt = (sender as ListView).SelectedItems.Count;
            bool bSelected = (cnt > 0);
            Delete.Enabled = bSelected;
            Assign.Enabled = bSelected;

            BuildMaterialParameterControls();
            PreviewMode.Client.SendMessage("ShaderSelected", (cnt == 1) ? ((sender as ListView).SelectedItems[0].Tag as MaterialEntry).Name : "");
        }

        /// <summary>
        /// A null label means the edit was cancelled. Otherwise the entry takes the new name and
        /// the preview is told both the old and the new one so it can rekey the shader.
        /// </summary>
        private void MaterialList_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            if (e.Label == null) return;

            MaterialEntry me = (sender as ListView).Items[e.Item].Tag as MaterialEntry;
            string oldName = me.Name;
            me.Name = e.Label;
            PreviewMode.Client.SendMessage("ShaderRename", oldName, me.Name);
        }

        /// <summary>
        /// Only ShaderName changes are acted on. The parameter controls are rebuilt for the new
        /// shader, then both columns of each selected row are refreshed from its entry and sent as
        /// a material and shader pair.
        /// </summary>
        private void MaterialTypeProperty_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            if (e.ChangedItem.Label == "ShaderName")
            {
                BuildMaterialParameterControls();

                foreach (ListViewItem lvItem in MaterialList.Items)
                {
                    if (lvItem.Selected)
                    {
                        lvItem.Text = (lvItem.Tag as MaterialEntry).Name;
                        lvItem.SubItems[1].Text = (lvItem.Tag as MaterialEntry).ShaderName;

                        PreviewMode.Client.SendMessage("ShaderNameChange", lvItem.Text, lvItem.SubItems[1].Text);
                    }
                }
            }
        }

        /// <summary>
        /// Undoes the viewer registration made in the constructor.
        /// </summary>
        private void TelterexMaterialEditor_FormClosed(object sender, FormClosedEventArgs e)
        {
            Telterex.Framework.Context.Get<IAssetViewerManager>().AssetViewers.Remove(this);
        }

        /// <summary>
        /// Looks for a launcher category that is a framework provider and whose runtime type name
        /// matches exactly. If none is found the form is not shown and PreviewMode stays null.
        /// Unhandled-message warnings are turned off for the new client.
        /// </summary>
        public void ShowIt()
        {
            INexusLauncher nexusLauncher = Telterex.Framework.Context.Get<INexusLauncher>();
            INexusCategory category = nexusLauncher.Categories.Find(kCat => kCat is INexusFrameworkProvider && kCat.GetType().ToString() == "FireGraphics.FGXCategory");
            if (category == null) return;

            PreviewMode = new MaterialEditorPreviewMode(this);
            INexusClientHandle clientHandle = (category as INexusFrameworkProvider).NexusFramework.AddClient(PreviewMode);
            clientHandle.WarnUnhandled = false;

            this.Show();
        }

        #region IAssetViewerProvider Implementation
        IFireAsset IAssetViewerProvider.Asset
        {
            get { return PreviewAsset; }
        }

        /// <summary>
        /// Ignores both arguments and always sends PreviewAsset's ID; nothing is sent until the
        /// client's Init has run.
        /// </summary>
        void IAssetViewerProvider.SetAsset(IFireAsset asset, IAssetProvider parent)
        {
            if (PreviewMode.Client != null)
            {
                PreviewMode.Client.SendMessage("SetPreviewAsset", PreviewAsset.ID);
            }
        }

        #endregion IAssetViewerProvider Implementation

        #region IAssetTarget Implementation
        public string TargetName
        {
            get { return String.Empty; }
        }
        #endregion IAssetTarget Implementation
        #region IAssetProvider Implementation

        #region Properties

        /// <summary>
        /// The provider members return null or false, ignore assignments and keep no event
        /// handlers.
        /// </summary>
        SourceControlFile IAssetProvider.FileAsset
        {
            get { return null; }
        }

        object IAssetProvider.AssetContents
        {
            get { return null; }
        }

        bool IAssetProvider.Modified
        {
            get { return false; }
            set { }
        }

        bool IAssetProvider.EnableEdit
        {
            get { return false; }
            set { }
        }

        string IAssetProvider.Asset
        {
            get { return PreviewAsset.Name; }
        }

        /// <summary>
        /// The form reports itself as its own parent; assignments are ignored.
        /// </summary>
        public IAssetProvider ParentAsset { get { return this; } set { } }
        #endregion Properties

        void IAssetProvider.SetAsset(string asset, IAssetProvider parentAsset)
        {
        }

        void IAssetProvider.ClearAsset()
        {
        }

        void IAssetProvider.Reload()
        {
        }

        void IAssetProvider.Save()
        {
        }

        void IAssetProvider.SaveAs(string file)
        {
        }

        event EventHandler IAssetProvider.ModifiedChanged
        {
            add { }
            remove { }
        }

        event EventHandler IAssetProvider.AssetChanged
        {
            add { }
            remove { }
        }

        event EventHandler IAssetProvider.EnableEditChanged
        {
            add { }
            remove { }
        }

        event EventHandler IAssetProvider.ParentAssetChanged
        {
            add { }
            remove { }
        }
        #endregion IAssetProvider Implementation


        /// <summary>
        /// Runs when the preview client reports ShaderComplete.
        /// </summary>
        public void ShaderComplete()
        {
            statusLabel.Text = "Ready";
            statusProgress.Visible = false;
        }
        /// <summary>
        /// Reads four comma-separated fields: stage, path, current and maximum.
        /// "Compiling,shaders/b.fx,3,10" shows "Compiling: b.fx" with the bar at 3 of 10. Maximum
        /// is set before Value so the new value falls inside the bar's range. A message with fewer
        /// than four fields throws on indexing.
        /// </summary>
        public void ShaderCallback(string message)
        {
            string[] mes = message.Split(',');

            statusLabel.Text = string.Format("{0}: {1}", mes[0], System.IO.Path.GetFileName(mes[1]));
            statusProgress.Maximum = Transpose.FromString<int>(mes[3]);
            statusProgress.Value = Transpose.FromString<int>(mes[2]);
            statusProgress.Visible = true;
        }
        #region Form Initialization Junk

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton Add;
        private System.Windows.Forms.ToolStripButton Delete;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox2;
        private Telterex.Framework.PropertyGridEx MaterialTypeProperty;
        private System.Windows.Forms.ListView MaterialList;
        private System.Windows.Forms.FlowLayoutPanel MaterialParameters;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        /// <summary>
        /// Public because the preview mode sends this view to the client in SetWindow as the render
        /// target.
        /// </summary>
        public Telterex.Nexus.NexusView MaterialPreview;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripProgressBar statusProgress;
        private System.Windows.Forms.ToolStripLabel statusLabel;
        private System.Windows.Forms.ToolStripDropDownButton Assign;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: on the left, the preview over the material list and its toolbar; on
        /// the right, the property grid over the parameter panel. MultiSelect is off and LabelEdit
        /// on, which enables renaming. Assign has no click handler of its own; its drop-down items
        /// get theirs in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.MaterialPreview = new Telterex.Nexus.NexusView();
            this.MaterialList = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.Add = new System.Windows.Forms.ToolStripButton();
            this.Delete = new System.Windows.Forms.ToolStripButton();
            this.Assign = new System.Windows.Forms.ToolStripDropDownButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.MaterialParameters = new System.Windows.Forms.FlowLayoutPanel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.MaterialTypeProperty = new Telterex.Framework.PropertyGridEx();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.statusProgress = new System.Windows.Forms.ToolStripProgressBar();
            this.statusLabel = new System.Windows.Forms.ToolStripLabel();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.groupBox3);
            this.splitContainer1.Panel2.Controls.Add(this.groupBox2);
            this.splitContainer1.Size = new System.Drawing.Size(735, 515);
            this.splitContainer1.SplitterDistance = 344;
            this.splitContainer1.TabIndex = 0;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.groupBox1);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.MaterialList);
            this.splitContainer2.Panel2.Controls.Add(this.toolStrip1);
            this.splitContainer2.Size = new System.Drawing.Size(344, 515);
            this.splitContainer2.SplitterDistance = 308;
            this.splitContainer2.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.toolStrip2);
            this.groupBox1.Controls.Add(this.MaterialPreview);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(344, 308);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Material Preview";
            // 
            // MaterialPreview
            // 
            this.MaterialPreview.BackColor = System.Drawing.Color.Black;
            this.MaterialPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MaterialPreview.Location = new System.Drawing.Point(3, 16);
            this.MaterialPreview.MinimumSize = new System.Drawing.Size(32, 32);
            this.MaterialPreview.Name = "MaterialPreview";
            this.MaterialPreview.Size = new System.Drawing.Size(338, 289);
            this.MaterialPreview.TabIndex = 0;
            this.MaterialPreview.TabStop = false;
            // 
            // MaterialList
            // 
            this.MaterialList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.MaterialList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MaterialList.FullRowSelect = true;
            this.MaterialList.HideSelection = false;
            this.MaterialList.LabelEdit = true;
            this.MaterialList.Location = new System.Drawing.Point(0, 0);
            this.MaterialList.MultiSelect = false;
            this.MaterialList.Name = "MaterialList";
            this.MaterialList.Size = new System.Drawing.Size(344, 167);
            this.MaterialList.TabIndex = 1;
            this.MaterialList.UseCompatibleStateImageBehavior = false;
            this.MaterialList.View = System.Windows.Forms.View.Details;
            this.MaterialList.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.MaterialList_AfterLabelEdit);
            this.MaterialList.SelectedIndexChanged += new System.EventHandler(this.MaterialList_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Material Name";
            this.columnHeader1.Width = 122;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Shader Name";
            this.columnHeader2.Width = 140;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Add,
            this.Delete,
            this.Assign});
            this.toolStrip1.Location = new System.Drawing.Point(0, 167);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(344, 36);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // Add
            // 
            this.Add.Image = global::Civ5NexusModes.Properties.Resources.file_document;
            this.Add.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Add.Name = "Add";
            this.Add.Size = new System.Drawing.Size(70, 33);
            this.Add.Text = "Add Material";
            this.Add.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.Add.Click += new System.EventHandler(this.Add_Click);
            // 
            // Delete
            // 
            this.Delete.Image = global::Civ5NexusModes.Properties.Resources.tool_delete;
            this.Delete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Delete.Name = "Delete";
            this.Delete.Size = new System.Drawing.Size(82, 33);
            this.Delete.Text = "Delete Material";
            this.Delete.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.Delete.Click += new System.EventHandler(this.Delete_Click);
            // 
            // Assign
            // 
            this.Assign.Image = global::Civ5NexusModes.Properties.Resources.import_asset2;
            this.Assign.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Assign.Name = "Assign";
            this.Assign.Size = new System.Drawing.Size(107, 33);
            this.Assign.Text = "Assign Material";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.MaterialParameters);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox3.Location = new System.Drawing.Point(0, 234);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(387, 281);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Material Parameters";
            // 
            // MaterialParameters
            // 
            this.MaterialParameters.AutoScroll = true;
            this.MaterialParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MaterialParameters.Location = new System.Drawing.Point(3, 16);
            this.MaterialParameters.Name = "MaterialParameters";
            this.MaterialParameters.Size = new System.Drawing.Size(381, 262);
            this.MaterialParameters.TabIndex = 0;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.MaterialTypeProperty);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(387, 234);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Material Type";
            // 
            // MaterialTypeProperty
            // 
            this.MaterialTypeProperty.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MaterialTypeProperty.Filter = "";
            this.MaterialTypeProperty.Location = new System.Drawing.Point(3, 16);
            this.MaterialTypeProperty.Name = "MaterialTypeProperty";
            this.MaterialTypeProperty.ReadOnly = false;
            this.MaterialTypeProperty.Size = new System.Drawing.Size(381, 215);
            this.MaterialTypeProperty.TabIndex = 0;
            this.MaterialTypeProperty.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.MaterialTypeProperty_PropertyValueChanged);
            // 
            // toolStrip2
            // 
            this.toolStrip2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusProgress,
            this.statusLabel});
            this.toolStrip2.Location = new System.Drawing.Point(3, 280);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(338, 25);
            this.toolStrip2.TabIndex = 1;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // statusProgress
            // 
            this.statusProgress.Name = "statusProgress";
            this.statusProgress.Size = new System.Drawing.Size(100, 22);
            this.statusProgress.Visible = false;
            // 
            // statusLabel
            // 
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(38, 22);
            this.statusLabel.Text = "Ready";
            // 
            // TelterexMaterialEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(735, 515);
            this.Controls.Add(this.splitContainer1);
            this.Name = "TelterexMaterialEditor";
            this.Text = "TelterexMaterialEditor";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.TelterexMaterialEditor_FormClosed);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            this.splitContainer2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion Form Initialization Junk
    }
}
