using System.Collections.Generic;
using System.Xml.Serialization;

namespace valvador.data
{
    /// <summary>
    /// Bundled data: the root of every init XML file.
    /// </summary>
    [XmlRoot("DataCollection")]
    public class NDataCollection<T>
    {
        public List<T> DataList = new List<T>();
    }
}
