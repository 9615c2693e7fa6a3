/*
 * Contract for a collection that carries a name and a description and also acts as its own
 * enumerator.
 */
using System.Collections;
using System.Collections.Generic;

namespace GarneVo.DataSource {
    public interface IELMDataCollection : ICollection, IEnumerable, IEnumerator {
        string Name { get; set; }
        string Description { get; set; }
    }
}
