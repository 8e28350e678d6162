using System;
using System.IO;

using Telterex.Framework;
using Telterex.Framework.Graph;

namespace Telterex.Framework.Granny
{
    public partial class GrannyContainerCreator : IGrannyAnimGraphCreator
    {
        public GrannyContainerCreator()
        { 
        }
        
        
        public virtual IGrannyAnimGraph CreateAnimGraph()
        {
            return new GrannyContainer();
        }

        public virtual IGrannyAnimGraph LoadAnimGraph(String file)
        {   

            IVirtualFile item = null;
            IVirtualSpace vs = null;
            
            item = null;
            FileStream fs = null;

            vs = Context.Get<IVirtualSpace>();
            // Without a registered virtual space the file is loaded from disk.
            if (vs != null)
                item = vs.FindItem(file);

            if (item != null)
                return LoadAnimGraph(item.Stream);

            // The disk is used only when no virtual space is registered or it has no such item; a
            // missing file makes FileStream throw.
            fs = new FileStream(file, FileMode.Open, FileAccess.Read);

            return LoadAnimGraph(fs);
        }
    }
}
