/*
 * Presents a material preview shape as an IFireAsset, where the chosen EPreviewType serves as both
 * the asset's Name and its integer ID; the constructor picks Sphere.
 */
using System;
using Telterex.Framework.FirePlace;
using Telterex.Framework;
using System.Drawing;
using Telterex.Framework.Export;

namespace Civ5NexusModes.AssetImporter
{
    public class MaterialPreviewAsset : IFireAsset
    {
        // Asset Image
        public enum EPreviewType
        {
            None,
            Sphere,
            /// <summary>
            /// Count is last, so its integer value, 2, equals the number of members before it.
            /// </summary>
            Count,
        }

        public event System.EventHandler StatusChanged;

        public MaterialPreviewAsset()
        {
            PreviewType = EPreviewType.Sphere;
        }

        //**************************************************
        // Interfaces
        //**************************************************

        public AssetStatus Status
        {
            // Status reports the default AssetStatus value whatever the preview type is.
            get { return default(AssetStatus); }
        }

        protected virtual void OnStatusChanged(System.EventArgs e)
        {
            if (StatusChanged != null)
                StatusChanged(this, e);
        }

        private EPreviewType m_type;
        public EPreviewType PreviewType { get { return m_type; } set { m_type = value; } }

        public string Name
        {
            get 
            {
                return PreviewType.ToString();
            }
        }

        public int ID
        {
            get 
            {
                return Convert.ToInt32(PreviewType);
            }
            set 
            {
                // The cast is unchecked: setting ID to 7 stores an undefined EPreviewType, and
                // Name then returns "7".
                PreviewType = (EPreviewType)value;
            }
        }

        public void Dispose()
        {
        }
    }
}
