/*
 * Typed collection of EmbedImage entries over ELMDataCollection. The indexer casts stored objects
 * back to EmbedImage, and Clone fills a new collection from each image's own Clone.
 */
using System;

namespace GarneVo.DataSource {

    public class EmbedlmageCollection : ELMDataCollection, ICloneable {
        public override int AddSample(object sample) {
            return base.AddSample(sample);
        }
        public override bool Contains(object sample) {
            return base.Contains(sample);
        }
        public EmbedImage this[int index] {
            // A stored object of another type makes this cast throw InvalidCastException.
            get { return ((EmbedImage)(List[index])); }
            set { List[index] = value; }
        }

        public Object Clone() {
            EmbedlmageCollection cloneEmbedlmageCollection = new EmbedlmageCollection();
            foreach (EmbedImage sample in this.List) {
                cloneEmbedlmageCollection.AddSample(sample.Clone());
            }
            return cloneEmbedlmageCollection;
        }
    }
}
