/*
 * Holds an imported asset document, shows a preview of it, and writes the import out as Granny
 * files, per-model-group files with FXSXML descriptors, and per-animation files. Setting Document
 * rebuilds the animation and model manager interfaces and loads the preview asset from
 * TempFXSXMLFilename. Graphics attach and detach events reload or clear that preview, and each
 * change raises DocumentModified. TempFXSXMLFilename is set only by CreateTempXML, so the preview
 * always comes from the last descriptor that method wrote. CreateOutputFiles reports progress
 * through a callback against a step total it computes before starting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using Telterex.Framework;
using Telterex.Framework.Granny;
using Telterex.Framework.FirePlace;
using Telterex.Framework.Export;
using System.Windows.Forms;
using System.Xml;

using Civ5NexusModes.AssetViewer;

namespace Civ5NexusModes.AssetImporter
{
	/// <summary>
	/// As a provider it returns only Asset, Modified and EnableEdit; FileAsset, ParentAsset,
	/// AssetContents and the remaining provider methods throw NotSupportedException.
	/// </summary>
	class AssetImportContext : IAssetProvider, IAssetTarget
	{
		private AssetDocument m_kDocument;

		/// <summary>
		/// Public delegate field, raised when Document is assigned and when graphics attach or
		/// detach while a document exists.
		/// </summary>
		public EventHandler DocumentModified;

		public AssetDocument Document
		{
			get
			{
				return m_kDocument;
			}
			set
			{
				m_kDocument = value;

				// The tool interfaces are recreated on every non-null assignment, so any state in
				// the previous interfaces is dropped.
				if (m_kDocument != null)
				{
					AnimationManagerInterface = new AssetImportAnimationManagerInterface(this);
					ModelManagerInterface = new AssetImportModelManagerInterface(this);

					IFireGraphics kFireGraphics = Context.GetService<IFireGraphics>();

					// With no initialized graphics the preview is not loaded here;
					// graphics_GraphicsAttached loads it once graphics become available.
					if (kFireGraphics != null && kFireGraphics.Initalized)
					{
						Document.Asset = kFireGraphics.LoadAsset(TempFXSXMLFilename);
					}
				}
				else
				{
					AnimationManagerInterface = null;
					ModelManagerInterface = null;
				}

				// Raised on every assignment, including null.
				if (DocumentModified != null)
				{
					DocumentModified(this, EventArgs.Empty);
				}
			}
		}

		public AssetImportContext()
		{
			IFireGraphics kFireGraphics = Context.GetService<IFireGraphics>();

			if (kFireGraphics != null)
			{
				kFireGraphics.GraphicsAttached += new EventHandler(graphics_GraphicsAttached);
				kFireGraphics.GraphicsDetached += new EventHandler(graphics_GraphicsDetached);
			}
		}
		~AssetImportContext()
		{
			IFireGraphics kFireGraphics = Context.GetService<IFireGraphics>();

			if (kFireGraphics != null)
			{
				// Removing a newly created delegate works because delegates compare equal by
				// target and method.
				kFireGraphics.GraphicsAttached -= new EventHandler(graphics_GraphicsAttached);
				kFireGraphics.GraphicsDetached -= new EventHandler(graphics_GraphicsDetached);
			}
		}

		/// <summary>
		/// Reloads the preview from the temp descriptor, but only while a document is set; nothing
		/// is raised otherwise.
		/// </summary>
		void graphics_GraphicsAttached(object sender, EventArgs e)
		{
			IFireGraphics kFireGraphics = Context.GetService<IFireGraphics>();

			if (Document != null)
			{
				Document.Asset = kFireGraphics.LoadAsset(TempFXSXMLFilename);

				if (DocumentModified != null)
				{
					DocumentModified(this, EventArgs.Empty);
				}
			}
		}
		void graphics_GraphicsDetached(object sender, EventArgs e)
		{
			if (Document != null)
			{
				Document.Asset = null;

				if (DocumentModified != null)
				{
					DocumentModified(this, EventArgs.Empty);
				}
			}
		}

		public string ImportFilename
		{
			get;
			set;
		}

		public string TempFXSXMLFilename
		{
			get;
			private set;
		}

		public IAnimationManagerToolInterface AnimationManagerInterface
		{
			get;
			private set;
		}

		public IModelManagerToolInterface ModelManagerInterface
		{
			get;
			private set;
		}

		public string OutputFolder
		{
			get;
			set;
		}

		/// <summary>
		/// Builds an Asset element holding one Mesh, one Animation per entry when a list is given,
		/// and one Texture per texture-type material parameter with a non-empty string value, then
		/// saves it as szBaseDir plus DataFilename. Repeated textures are not merged.
		/// </summary>
		private void CreateFXSXML(string szBaseDir, IGrannyFile kFile, ModelGroupEntry ModelGroup, List<AnimationEntry> AnimationList)
		{
			XmlDocument kDoc = new XmlDocument();
			XmlElement pkAssetElement = kDoc.CreateElement("Asset");
			kDoc.AppendChild(pkAssetElement);

			XmlElement pkMeshElement = kDoc.CreateElement("Mesh");
			pkMeshElement.SetAttribute("file", ModelGroup.ModelFilename);
			pkMeshElement.SetAttribute("source", "Tool");
			pkAssetElement.AppendChild(pkMeshElement);


			if (AnimationList != null)
			{
				foreach (AnimationEntry kEntry in AnimationList)
				{
					XmlElement pkAnimationElement = kDoc.CreateElement("Animation");
					pkAnimationElement.SetAttribute("file", kEntry.AnimationFilename);
					pkAnimationElement.SetAttribute("name", kEntry.AnimationName);
					pkAnimationElement.SetAttribute("ec", kEntry.EventCode.ToString());
					pkAnimationElement.SetAttribute("source", "Tool");
					pkAssetElement.AppendChild(pkAnimationElement);
				}
			}

			foreach(IGrannyMaterial kGrannyMaterial in kFile.Materials)
			{
				for(int i = 0; i < kGrannyMaterial.GetParameterSetCount(); ++i)
				{
					IFGXParameterSet kIParameterSet = kGrannyMaterial.GetParameterSet(i);
					for(int s = 0; s < kIParameterSet.ParamCount; ++s)
					{
						if (FSLUtility.IsTextureType(kIParameterSet.GetParameterType(s)))
						{
							string szParameterValue = kIParameterSet.GetParameterValue(s) as string;
							if (szParameterValue != null && szParameterValue.Length > 0)
							{
								XmlElement TextureElement = kDoc.CreateElement("Texture");
								// Only the file name is kept, so a parameter value of
								// "C:\tex\a.dds" becomes "a.dds".
								TextureElement.SetAttribute("file", Path.GetFileName(szParameterValue));
								pkAssetElement.AppendChild(TextureElement);
							}
						}
					}
				}
			}
			kDoc.Save(Path.Combine(szBaseDir, ModelGroup.DataFilename));
		}

		/// <summary>
		/// The element name is taken from the DataNameAttribute on AssetResourceType.Animation.
		/// Event code 1000 matches the code PlayAnimationRange selects for playback.
		/// </summary>
		public XmlDoc CreateTempXML(string szTempFilename)
		{
			XmlDocument kDoc = new XmlDocument();
			XmlNode kAssetElement = kDoc.CreateNode(XmlNodeType.Element, "Asset", "");
			kDoc.AppendChild(kAssetElement);

			XmlElement FXSElement = kDoc.CreateNode(XmlNodeType.Element, ReflectionHelper.GetAttribute<DataNameAttribute>(AssetResourceType.Animation).Name, "") as XmlElement;
			FXSElement.SetAttribute("file", szTempFilename);
			FXSElement.SetAttribute("source", "Tool");
			FXSElement.SetAttribute("ec", "1000");
			kAssetElement.AppendChild(FXSElement);

			// Side effect: "x.gr2" makes the descriptor "x.fxsxml" in the same folder, and every
			// later preview load uses it.
			TempFXSXMLFilename = Path.ChangeExtension(szTempFilename, "fxsxml");

			kDoc.Save(TempFXSXMLFilename);

			return new XmlDoc(kDoc);
		}

		/// <summary>
		/// These three fields are shared by CreateOutputFiles and OutputFilesProgressUpdate for the
		/// length of one export.
		/// </summary>
		private OutputPageProgress OutputCallback = null;
		progress_window TempProgress;
		int AnimationSteps;

		/// <summary>
		/// Maps the exporter's own progress fraction onto the AnimationSteps slot without advancing
		/// CurrentStep. With 4 animation steps and the exporter at step 3 of 6, the offset is 2 and
		/// CurrentStep + 2 is reported.
		/// </summary>
		void OutputFilesProgressUpdate(progress_window Progress)
		{
			if(OutputCallback != null && Progress.TotalSteps > 0)
			{
				int iStepOffset = Convert.ToInt32((float)AnimationSteps * ((float)Progress.CurrentStep / (float)Progress.TotalSteps));
				TempProgress.TaskName = "Re-filtering Animation";
				OutputCallback(TempProgress.CurrentStep + iStepOffset, TempProgress);
			}
		}

		/// <summary>
		/// Needs a non-null Document, so that both manager interfaces exist. Total steps = files +
		/// model groups + 2 × animations. For example, 2 files, 1 group and 3 animations give 9:
		/// one step for each animation's share of the re-filter export and one for each animation
		/// file written.
		/// </summary>
		public void CreateOutputFiles(OutputPageProgress pfnProgress)
		{
			OutputCallback = pfnProgress;

			TempProgress = new progress_window();

			// we will process every file
			TempProgress.TotalSteps = (Document.Files as List<IGrannyFile>).Count;

			TempProgress.TotalSteps += ModelManagerInterface.ModelGroupList.Count;
			TempProgress.TotalSteps += AnimationManagerInterface.AnimationList.Count * 2;
			AnimationSteps = AnimationManagerInterface.AnimationList.Count;

			TempProgress.CurrentStep = 0;

			// we have not been canceled
			TempProgress.Canceled = false;

			TempProgress.TaskName = "Initializing";
			OutputCallback(TempProgress.CurrentStep, TempProgress);

			GrannyContext kContext = Context.Get<GrannyContext>();
			
			string szOutputFolder = OutputFolder;
			TempProgress.TaskName = "Analyzing Import";
			// write out every file
			foreach (IGrannyFile kFile in Document.Files as List<IGrannyFile>)
			{
				// The filename is swapped so Save writes a copy into the output folder, then
				// restored so the document keeps its source path.
				string oldFilename = kFile.Filename;
				kFile.Filename = Path.Combine(szOutputFolder, Path.GetFileName(kFile.Filename));
				kFile.Save();
				kFile.Filename = oldFilename;

				OutputCallback(++TempProgress.CurrentStep, TempProgress);
			}

			foreach (ModelGroupEntry kModelGroup in ModelManagerInterface.ModelGroupList)
			{
				IGrannyFile kModelFile = kContext.CreateEmptyGrannyFile(Path.Combine(szOutputFolder, kModelGroup.ModelFilename));
				// Tool and exporter information is copied from the first document file, so at
				// least one file is required.
				kModelFile.AddArtToolAndExporterReference((Document.Files as List<IGrannyFile>)[0]);

				// add the mesh references
				var meshes = (Document.Files.SelectMany(f => (from m in f.Meshes where kModelGroup.Meshes.Find(name => name == m.Name) != null select m)));

				// The meshes query selects, from all files, the meshes named in the group. Both
				// meshes and models are lazy queries that are re-evaluated each time they are
				// enumerated.
				var models = Document.Files.SelectMany((f => (from m in f.Models select m )));
				List<IGrannyModel> kRefModelList = new List<IGrannyModel>();
				List<IGrannyMaterial> kRefMaterialList = new List<IGrannyMaterial>();

				List<IGrannyReferenceStorage> kLogicalModelsForPatching = new List<IGrannyReferenceStorage>();

				foreach (IGrannyMesh kUsedMesh in meshes)
				{
					kModelFile.AddMeshReference(kUsedMesh);
					// A material is skipped when it is already in the list, so a material shared
					// by several meshes is referenced once.
					kRefMaterialList.AddRange(from mat in kUsedMesh.MaterialBindings where !kRefMaterialList.Contains(mat) select mat);



					foreach (string szBone in kUsedMesh.BoneBindings)
					{
						// A model is pulled in when its skeleton has a bone with the name of any
						// bone the used mesh binds to.
						IEnumerable<IGrannyModel> mObjs = from m in models where (m.Skeleton.Bones.Find(kBone => kBone.Name == szBone) != null) select m;

						kRefModelList.AddRange(from kModel in mObjs where !kRefModelList.Contains(kModel) select kModel);
					}
				}

				//logical models should be stored and restored in the same manner they were retrieved, to avoid interdependcy issues
				kLogicalModelsForPatching.AddRange(from m in kRefModelList select m);
				// References are stored before mesh bindings are stripped and restored after the
				// save, so the source models keep their full bindings for the next group.
				foreach (IGrannyReferenceStorage kReferenceStorage in kLogicalModelsForPatching)
				{
					kReferenceStorage.StoreReferences();
				}

				foreach (IGrannyModel kModel in kRefModelList)
				{
					kModelFile.AddModelReference(kModel);
					// Collects each binding whose name is not among the group's meshes. ToList
					// materializes the result before RemoveMeshBinding changes the bindings.
					List<IGrannyMesh> kMeshesToRemove = (from m1 in kModel.MeshBindings.Except((from m1 in kModel.MeshBindings join m2 in meshes on m1.Name equals m2.Name select m1).ToList()) select m1).ToList();
					foreach (IGrannyMesh kMesh in kMeshesToRemove)
					{
						kModel.RemoveMeshBinding(kMesh);
					}
				}

				foreach (IGrannyMaterial kMaterial in kRefMaterialList)
				{
					kModelFile.AddMaterialReference(kMaterial);
				}

				// Animation entries go into the descriptor only for groups flagged UsesAnimations.
				CreateFXSXML(szOutputFolder, kModelFile, kModelGroup, kModelGroup.UsesAnimations ? AnimationManagerInterface.AnimationList : null);
				kModelFile.Save();

				foreach (IGrannyReferenceStorage kLogicalModel in kLogicalModelsForPatching) /* reset rep */
				{
					kLogicalModel.RestoreReferences();
				}

				TempProgress.TaskName = String.Format("Processing Model {0}", kModelGroup.ModelFilename);
				OutputCallback(++TempProgress.CurrentStep, TempProgress);
			}


			// The manager's settings are written to a temp XML, and the FBX exporter re-exports
			// ImportFilename to a temp .gr2 through the progress hook. The hook is cleared
			// afterwards.
			if (AnimationManagerInterface.AnimationList.Count > 0) // animation
			{
				string szAnimationFilename = Path.Combine(Path.GetTempPath(), "animation.temp.gr2");
				string szXMLFilename = Path.Combine(Path.GetTempPath(), "animation.temp.xml");

				GrannyExporterFBX.ProgressUpdate = OutputFilesProgressUpdate;
				AnimationManagerInterface.ExportToFile(szXMLFilename);
				GrannyExporterFBX.ExportFBXFile(ImportFilename, szAnimationFilename, szXMLFilename);
				GrannyExporterFBX.ProgressUpdate = null;

				// CreateTempXML overwrites TempFXSXMLFilename, so the preview path is saved and
				// restored around the call.
				string szPreviewFilename = TempFXSXMLFilename;
				AssetDocument kAssetDocument = new AssetDocument(CreateTempXML(szAnimationFilename));
				TempFXSXMLFilename = szPreviewFilename;
				// This advances past the slot that OutputFilesProgressUpdate filled in
				// proportionally.
				TempProgress.CurrentStep += AnimationSteps;
				

				foreach (AnimationEntry kAnimEntry in AnimationManagerInterface.AnimationList)
				{
					
					string szFullAnimationFilename = Path.Combine(szOutputFolder, kAnimEntry.AnimationFilename);

					IGrannyFile kGrannyFile = kContext.CreateEmptyGrannyFile(szFullAnimationFilename);
					// find our animation
					var animations = kAssetDocument.Animations.Where(a => a.Name==kAnimEntry.AnimationName);
					foreach (IGrannyAnimation kAnimation in animations)
					{
						kGrannyFile.AddAnimationReference(kAnimation);
					}
					kGrannyFile.AddArtToolAndExporterReference((kAssetDocument.Files as List<IGrannyFile>)[0]);
					kGrannyFile.Save();

					TempProgress.TaskName = String.Format("Processing Animation {0}", kAnimEntry.AnimationName);
					OutputCallback(++TempProgress.CurrentStep, TempProgress);
				}

				
			}

			TempProgress.TaskName = "Finished";
			// The final report jumps to TotalSteps whatever CurrentStep reached. The callback is
			// then cleared.
			OutputCallback(TempProgress.TotalSteps, TempProgress);
			OutputCallback = null;
		}

		/// <summary>
		/// Seeks the preview clock to the start frame, using the first animation's TimeStep ×
		/// Oversampling as the frame length. With TimeStep 1/30, Oversampling 1 and iStart 15, the
		/// start time is 0.5.
		/// </summary>
		public void PlayAnimationRange(int iStart, int iEnd)
		{
			if ((Document.Animations as List<IGrannyAnimation>).Count == 0)
			{
				return;
			}

			float fTimeStep = (Document.Animations as List<IGrannyAnimation>)[0].TimeStep * (Document.Animations as List<IGrannyAnimation>)[0].Oversampling;

			float fStartTime = fTimeStep * iStart;

			IFireGraphics kFireGraphics = Context.GetService<IFireGraphics>();

			if(kFireGraphics != null && kFireGraphics.Initalized && Document.Asset != null)
			{
				kFireGraphics.SetPlaybackEventCode(Document.Asset, 1000);
				kFireGraphics.SetAssetLocalClock(Document.Asset, fStartTime);
			}
		}

		#region IAssetProvider implementation

		Telterex.Framework.SourceControlFile IAssetProvider.FileAsset
		{
			get { throw new NotSupportedException(); }
		}

		public IAssetProvider ParentAsset
		{
			get
			{
				throw new NotSupportedException();
			}
			set
			{
				throw new NotSupportedException();
			}
		}

		object IAssetProvider.AssetContents
		{
			get { throw new NotSupportedException(); }
		}

		string IAssetProvider.Asset
		{
			get { return TempFXSXMLFilename; }
		}

		bool IAssetProvider.Modified
		{
			// Always reports modified, and assignments are ignored.
			get { return true; }
			set {  }
		}

		bool IAssetProvider.EnableEdit
		{
			get;
			set;
		}

		void IAssetProvider.SetAsset(string asset, IAssetProvider parentAsset)
		{
			throw new NotSupportedException();
		}
		#endregion


		#region IAssetTarget implementation

		public string TargetName
		{
			get { return String.Empty; }
		}

		public void ShowIt()
		{
			throw new NotSupportedException();
		}

		void IAssetProvider.ClearAsset()
		{
			throw new NotSupportedException();
		}

		void IAssetProvider.Reload()
		{
			throw new NotSupportedException();
		}

		void IAssetProvider.Save()
		{
			throw new NotSupportedException();
		}

		void IAssetProvider.SaveAs(string file)
		{
			throw new NotSupportedException();
		}

		public event EventHandler ModifiedChanged;

		public event EventHandler AssetChanged;

		public event EventHandler EnableEditChanged;

		public event EventHandler ParentAssetChanged;

		/// <summary>
		/// Each On… method raises its event only when it has subscribers, with this instance as
		/// sender.
		/// </summary>
		protected virtual void OnModifiedChanged(EventArgs e)
		{
			if (ModifiedChanged != null)
			{
				ModifiedChanged(this, e);
			}
		}

		protected virtual void OnAssetChanged(EventArgs e)
		{
			if (AssetChanged != null)
			{
				AssetChanged(this, e);
			}
		}

		protected virtual void OnEnableEditChanged(EventArgs e)
		{
			if (EnableEditChanged != null)
			{
				EnableEditChanged(this, e);
			}
		}

		protected virtual void OnParentAssetChanged(EventArgs e)
		{
			if (ParentAssetChanged != null)
			{
				ParentAssetChanged(this, e);
			}
		}

		#endregion
	}
}
