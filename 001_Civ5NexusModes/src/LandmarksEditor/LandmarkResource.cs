/*
 * Holds the landmark list in memory. Load replaces Landmarks with one entry per Landmark element,
 * Add and Remove change the list, and Save writes the whole list out as a new document. Entries
 * created here are the private LandmarkInfo type, but the public list takes any ILandmarkInfo, and
 * Save reads entries only through the interface.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Civ5NexusModes.LandmarksEditor
{
    /// <summary>
    /// The landmark art-define file: a root element holding one Landmark element per entry, its
    /// seven fields as attributes, e.g.
    /// &lt;Landmark ImprovementType="..." ResourceType="..." State="..." LayoutHandler="..."
    /// Resource="x.fxsxml" Era="..." Scale="1" /&gt;
    /// </summary>
    public class LandmarkResource
    {
        /// <summary>
        /// The defaults match Load's fallbacks, empty strings and scale 1, so a newly added entry
        /// and an element with no attributes load alike.
        /// </summary>
        private class LandmarkInfo : ILandmarkInfo
        {
            public string ImprovementType { get; set; } = "";
            public string ResourceType { get; set; } = "";
            public string State { get; set; } = "";
            public string LayoutHandler { get; set; } = "";
            public string Resource { get; set; } = "";
            public string Era { get; set; } = "";
            public float Scale { get; set; } = 1;
        }

        public List<ILandmarkInfo> Landmarks { get; } = new List<ILandmarkInfo>();

        public void Load(string path)
        {
            // Clearing first makes a second Load replace entries rather than append to them. If
            // XDocument.Load throws, the list is already empty.
            Landmarks.Clear();
            // Only direct children named Landmark are read. The root's name is not checked, and
            // other child elements are ignored.
            foreach (XElement element in XDocument.Load(path).Root.Elements("Landmark"))
            {
                // A missing attribute becomes "" (or 1 for Scale). A Scale that is not a number,
                // such as Scale="big", makes the float? conversion throw partway through the loop.
                Landmarks.Add(new LandmarkInfo
                {
                    ImprovementType = (string)element.Attribute("ImprovementType") ?? "",
                    ResourceType = (string)element.Attribute("ResourceType") ?? "",
                    State = (string)element.Attribute("State") ?? "",
                    LayoutHandler = (string)element.Attribute("LayoutHandler") ?? "",
                    Resource = (string)element.Attribute("Resource") ?? "",
                    Era = (string)element.Attribute("Era") ?? "",
                    Scale = (float?)element.Attribute("Scale") ?? 1,
                });
            }
        }

        public void Save(string path)
        {
            // Save always writes the root name Civ5ArtDefines_Landmarks and all seven attributes,
            // with null strings written as "". A loaded file with another root name or other
            // elements is rewritten without them.
            new XDocument(new XElement("Civ5ArtDefines_Landmarks", Landmarks.Select(li => new XElement("Landmark",
                new XAttribute("ImprovementType", li.ImprovementType ?? ""),
                new XAttribute("ResourceType", li.ResourceType ?? ""),
                new XAttribute("State", li.State ?? ""),
                new XAttribute("LayoutHandler", li.LayoutHandler ?? ""),
                new XAttribute("Resource", li.Resource ?? ""),
                new XAttribute("Era", li.Era ?? ""),
                new XAttribute("Scale", li.Scale))))).Save(path);
        }

        public ILandmarkInfo Add()
        {
            LandmarkInfo li = new LandmarkInfo();
            Landmarks.Add(li);
            return li;
        }

        public void Remove(ILandmarkInfo li)
        {
            // LandmarkInfo does not override Equals, so this removes by reference. An entry not in
            // the list is ignored.
            Landmarks.Remove(li);
        }
    }
}
