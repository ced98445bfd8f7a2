using System.Collections.Generic;
using System.Xml.Serialization;

namespace valvador.data
{
    /// <summary>
    /// The user's data: the root of the default user XML files and of the saved ones.
    /// </summary>
    [XmlRoot("UserDataCollection")]
    public class NUserDataCollection<T>
    {
        public List<T> DataList = new List<T>();
    }
}
