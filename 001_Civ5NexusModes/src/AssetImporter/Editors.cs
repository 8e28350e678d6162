using System.ComponentModel;
using Telterex.Framework;
using Telterex.Framework.Export;
using Telterex.Framework.FirePlace;
using Telterex.Framework.Granny;
using System.Windows.Forms;
using Civ5NexusModes.AssetViewer;
using System.Drawing.Imaging;
using Civ5NexusModes.AssetImporter;

namespace Civ5NexusModes.AssetImporter
{
    /// <summary>
    /// Gives the property grid a fixed drop-down of ShaderGlobalVars.ShaderList. Because the list
    /// is exclusive, a shader is only chosen from those names, never typed in.
    /// </summary>
    public class ShaderTypeConverter : StringConverter
    {
        /// <summary>
        /// Override StandardValuesSupported to return true.
        /// </summary>
        /// <param name="context">A ITypeDescriptorContext that provides the context information.</param>
        /// <returns>A value of true if GetStandardValues should be called to find a common set of values 
        /// the object supports; otherwise, false.</returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Override GetStandardValues to return the list of shaders from ShaderGlobalVars
        /// </summary>
        /// <param name="context">A ITypeDescriptorContext that provides the context information.</param>
        /// <returns>A TypeConverter.StandardValuesCollection that holds a standard set of valid values,which 
        ///can be an empty collection if the data type does not support a standard set of values.</returns>
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(ShaderGlobalVars.ShaderList);
        }

        /// <summary>
        /// Override GetStandardValuesExclusive to return true, so users can only select from the list.  They can't type their own shader name.
        /// </summary>
        /// <param name="context">A ITypeDescriptorContext that provides the context information.</param>
        /// <returns>A value of true if the StandardValuesCollection returned from GetStandardValues is an 
        /// exhaustive list of possible values; false if other values are possible.</returns>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

    }


    //**************************************************
    /// <summary>
    /// Data wrapper for the properties.
    /// </summary>
    public class MaterialEntry
    {
        /// <summary>
        /// Every property below reads and writes this Granny material directly, so edits take
        /// effect at once with no local copy to sync.
        /// </summary>
        internal IGrannyMaterial MaterialInstance;

        public MaterialEntry(IGrannyMaterial kMaterialInstance)
        {
            this.MaterialInstance = kMaterialInstance;
        }

        [Description("The name of the material.")]
        [Category("Shader")]
        public string Name
        {
            get { return MaterialInstance.Name; }
            set { MaterialInstance.Name = value; }
        }

        [Category("Shader")]
        [Description("The name of the shader the material uses.")]
        [TypeConverter(typeof(Civ5NexusModes.AssetImporter.ShaderTypeConverter))]
        public string ShaderName
        {
            get { return MaterialInstance.ShaderSet; }
            set 
            { 
                // The name is stored before the package lookup. An unknown name is still kept, but
                // the skin bone count and parameter sets stay unchanged.
                MaterialInstance.ShaderSet = value;
                IFireGraphics kGraphics = Context.GetService<IFireGraphics>();
                
                //Setup parameter sets from FSL Variables
                FSLShaderPackage package = kGraphics.ShaderDefinitions.Find((FSLShaderPackage kPackage) => { return (kPackage.Name == value); });
                if(package == null)
                {
                    return;
                }                
                MaterialInstance.SkinBoneCount = package.SkinBoneCount;

                //disable all.
                for (int i = 0; i < this.MaterialInstance.GetParameterSetCount(); i++)
                {
                    IFGXParameterSet kSet = this.MaterialInstance.GetParameterSet(i);
                    kSet.ParamActive = false;
                }
                //update
                foreach (IFSLNamedVariableContainer kProvider in package.ConstantSets)
                {
                    UpdateParameterSets(kProvider);
                }
                foreach (IFSLNamedVariableContainer kProvider in package.SamplerSets)
                {
                    UpdateParameterSets(kProvider);
                }
            }
        }

        
        //**************************************************
        // Parameter sets
        //**************************************************
        private void UpdateParameterSets(IFSLNamedVariableContainer kProvider)
        {
            // Sets are matched by the provider's name. Variables are only added when the set is
            // first created, so an existing set keeps its parameters even if the package's
            // variable list differs.
            IFGXParameterSet kSet = MaterialInstance.FindParameterSet(kProvider.Name);
            if (kSet == null)
            {
                kSet = MaterialInstance.AddParameterSet();
                kSet.ParamBlock = kProvider.Name;

                foreach (FSLVariable var in kProvider.Variables)
                {
                    kSet.AddParameter(var);
                }
            }
            kSet.ParamActive = true;
        }

        //**************************************************
        // Render States
        //**************************************************
        [Category("Preview")]
        [Description("The blending mode used by the 3D preview window.")]
        public int AlphaMode
        {
            get { return MaterialInstance.AlphaMode; }
            set { MaterialInstance.AlphaMode = value; }
        }

        [Category("Preview")]
        [Description("The z-buffer mode used by the 3D preview window.")]
        public int ZBufferMode
        {
            get { return MaterialInstance.ZMode; }
            set { MaterialInstance.ZMode = value; }
        }

        [Description("The alpha ref value used by the 3D preview window.")]
        [Category("Preview")]
        public int AlphaRef
        {
            get { return MaterialInstance.AlphaRef; }
            set { MaterialInstance.AlphaRef = value; }
        }
    } // MaterialEntry

}
