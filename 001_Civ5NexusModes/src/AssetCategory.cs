/*
 * Registers the Assets category's editors with the host. The constructor adds context items, five
 * module makers, form makers for the asset manager and layout makers for the layout manager, both
 * managers fetched from Context. It then fills one validator provider with eight validators and
 * hands it to the validator registry. All of this wiring happens once, at construction; the attach
 * and detach hooks add nothing to it.
 */
using Telterex.Nexus.Launcher;
using Telterex.Framework;
using Telterex.Framework.Layout;
using Civ5NexusModes.AssetViewer;
using Civ5NexusModes.GraphViewer;
using Telterex.Framework.Granny;
using Civ5NexusModes.GraphViewer.Validation;
using Civ5NexusModes.AssetViewer.Validation;
using Civ5NexusModes.AssetImporter;

namespace Civ5NexusModes
{
    /// <summary>
    /// These ComponentModel attributes supply the name and description shown for the category.
    /// </summary>
    [System.ComponentModel.DisplayName("Assets")]
    [System.ComponentModel.Description("Various Asset Editors")]
    public class AssetCategory : INexusCategory
    {
        /// <summary>
        /// A single provider holds every validator; AddValidators fills it and the constructor's
        /// last step registers it.
        /// </summary>
        private ValidatorProvider provider = new ValidatorProvider();

        public AssetCategory()
        {
            // Context items
            Context.Add(new ActionValueProvider());
            Context.Add(new GrannyContext());

            // Modules
            this.ModuleFactory = new ModuleFactory();
            ModuleFactory.Add( new NexusModuleMaker<StateGraphModule>( this ) );
            ModuleFactory.Add( new NexusModuleMaker<AssetViewModule>( this ) );
            ModuleFactory.Add(new NexusModuleMaker<AnimGraphModule>(this));
            ModuleFactory.Add(new NexusModuleMaker<TriggerViewModule>(this));
            ModuleFactory.Add(new NexusModuleMaker<AssetImporterModule>(this));


            // Forms
            IAssetManager manager = Context.Get<IAssetManager>();
            manager.Factory.Add(new Maker<StateGraphForm>());
            manager.Factory.Add(new Maker<AssetViewForm>());
            manager.Factory.Add(new Maker<AnimGraphForm>());
            manager.Factory.Add(new Maker<TriggerViewForm>());
            manager.Factory.Add(new Maker<GrannyFileViewerForm>());

            // Layouts
            ILayoutManager layoutManager = Context.Get<ILayoutManager>();
            layoutManager.LayoutFactory.Add(new Maker<TriggerViewForm>());
            layoutManager.LayoutFactory.Add(new Maker<StateGraphForm>());
            layoutManager.LayoutFactory.Add(new Maker<AssetViewForm>());
            layoutManager.LayoutFactory.Add(new Maker<AnimGraphForm>());
            layoutManager.LayoutFactory.Add(new Maker<TriggerViewForm>());

            // Validators
            AddValidators();
            // The provider is filled first, so when the registry receives it, it already holds all
            // eight validators.
            Context.Get<IValidatorRegistry>().Providers.Add(provider);
        }

        // INexusCategory.
        public void OnNexusAttach( NexusContextEventArgs e )
        {
        }
        /// <summary>
        /// Neither hook undoes anything the constructor registered.
        /// </summary>
        public void OnNexusDetach()
        {
        }

        /// <summary>
        /// This property is hidden from property grids and is assigned only in the constructor.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public ModuleFactory ModuleFactory { get; private set; }
        /// <summary>
        /// The constructor calls this before the provider is added to the registry.
        /// </summary>
        private void AddValidators()
        {
            provider.Add(new ValidateStateAnimations());
            provider.Add(new ValidateInUseAnimation());
            provider.Add(new ValidateStateConditions());
            provider.Add(new ValidateUnknownMethod());
            provider.Add(new ValidateActionClearedAfterTest());
            provider.Add(new ValidateTriggers());
            provider.Add(new ValidateExistAsset());
            provider.Add(new ValidateAnimGraph());

        }
    }
}
