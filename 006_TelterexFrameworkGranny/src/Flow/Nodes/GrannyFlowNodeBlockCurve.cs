/*
 * Flow-graph node holding a piecewise curve of three blocks plus a vertical Scale. Each block's
 * length, type and X/Y flips are exchanged with the animation graph node under indexed keys such
 * as "Duration_0" and "FlipY_2", so the array index and the key suffix must stay aligned. The
 * constructor allocates the blocks once, and ResetBlocks then sets the default shape.
 */
using System;
using System.ComponentModel;
using Telterex.Framework.Graph;

namespace Telterex.Framework.Granny.Flow.Nodes
{
    [DisplayName("Block Curve")]
    [DataName("TypeMarker_NodeDataBlockCurve")]
    [Description("Curve modification 0.0 - 1.0")]
    [ColorProvider(170, 214, 119)]
    class GrannyFlowNodeBlockCurve : GrannyFlowNode, IFlowGraphBlockCurve
    {
        #region Constructors

        public GrannyFlowNodeBlockCurve(IGraph owner)
            : base (owner)
        {
            Scale = 1.0f;

            // The array is created here with NumBlocks entries; Blocks has a private setter, so
            // later code changes the elements, not the array.
            Blocks = new BlockCurveInfo[NumBlocks];
            for (int i = 0; i < NumBlocks; i++)
            {
                Blocks[i] = new BlockCurveInfo();
            }
            ResetBlocks();
        }

        #endregion

        #region IGraphNode

        public override void AcquireValues(IGrannyAnimGraphNode node)
        {
            Scale = node.GetValue<float>("Scale");

            for (int i = 0; i < NumBlocks; i++)
            {
                // Dist is read from the Duration key; block types travel as ints and are cast back
                // to BlockCurveType.
                Blocks[i].Dist = node.GetValue<float>(string.Format("Duration_{0}", i));
                Blocks[i].Type = (BlockCurveType)node.GetValue<int>(string.Format("BlockType_{0}", i));
                Blocks[i].FlipX = node.GetValue<int>(string.Format("FlipX_{0}", i));
                Blocks[i].FlipY = node.GetValue<int>(string.Format("FlipY_{0}", i));
            }
        }

        public override void ApplyValues(IGrannyAnimGraphNode node)
        {
            node.SetValue<float>("Scale", Scale);

            for (int i = 0; i < NumBlocks; i++)
            {
                node.SetValue<float>(string.Format("Duration_{0}", i), Blocks[i].Dist);
                node.SetValue<int>(string.Format("BlockType_{0}", i), (int)Blocks[i].Type);
                node.SetValue<int>(string.Format("FlipX_{0}", i), Blocks[i].FlipX);
                node.SetValue<int>(string.Format("FlipY_{0}", i), Blocks[i].FlipY);
            }
        }

        #endregion

        [Category("Behavior")]
        [Description("Amount to scale the curve in the Y direction")]
        [DefaultValue(1.0f)]
        public float Scale { get; set; }

        #region Block Functions

        [Browsable(false)]
        public BlockCurveInfo[] Blocks { get; private set; }

        /// <summary>
        /// Fixed at 3; every loop over Blocks and the key suffixes 0 to 2 depend on this count.
        /// </summary>
        [Browsable(false)]
        public int NumBlocks { get { return 3; } }

        [Browsable(false)]
        public int NumUsedBlocks
        {
            get
            {
                int count = 0;
                for (int i = 0; i < NumBlocks; i++)
                {
                    if (Blocks[i].Type != BlockCurveType.Unused)
                    {
                        count++;
                    }
                }
                return count;
            }
        }

        public BlockCurveInfo GetBlock(int index)
        {
            // Out-of-range indexes throw rather than return null.
            if (index < 0 || index >= NumBlocks)
            {
                throw new ArgumentOutOfRangeException("index");
            }

            return Blocks[index];
        }

        public void ResetBlocks()
        {
            for (int i = 0; i < NumBlocks; i++)
            {
                Blocks[i].Reset();
                // Default shape: block 0 Constant, block 1 Lerp, block 2 Constant, with only the
                // last block getting FlipX = 1; Reset is called first, then Type and FlipX are
                // overwritten.
                Blocks[i].Type = (i == 1) ? BlockCurveType.Lerp : BlockCurveType.Constant;
                Blocks[i].FlipX = (i == NumBlocks - 1) ? 1 : 0;
            }
        }

        #endregion

    }
}
