using System.Collections.Generic;
using System.Linq;

namespace Brabedex.Scripts.FigmaImport.Data.DataObjects
{
    /// <summary>
    /// A Figma file as its REST API gives it (GET /v1/files/:key).
    /// </summary>
    public class FigmaFile
    {
        public Node document;

        /// <summary>
        /// The shown frames of every page, their nodes linked to their parents.
        /// </summary>
        public IEnumerable<Node> Frames
        {
            get
            {
                document.LinkChildren();
                return document.EnumerateNotSkippedChildren().SelectMany(p => p.EnumerateNotSkippedChildren())
                    .Where(n => n.type == FigmaTypes.Frame).ToList();
            }
        }
    }
}
