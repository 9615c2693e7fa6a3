/*
 * Typed collection of Recipient entries over ELMDataCollection; Clone fills a new collection with
 * each recipient's own Clone.
 */
using System;

namespace GarneVo.DataSource {
    public class RecipentCollection : ELMDataCollection, ICloneable {
        public override int AddSample(object sample) {
            return base.AddSample(sample);
        }
        public override bool Contains(object sample) {
            return base.Contains(sample);
        }

        public Recipient this[int index] {
            get { return ((Recipient)(List[index])); }
            set { List[index] = value; }
        }

        /// <summary>
        /// A Recipient argument binds to this overload. It asks the list directly, so it matches by
        /// case-insensitive email address through Recipient.Equals.
        /// </summary>
        public bool Contains(Recipient sample)
        {
            return List.Contains(sample);
        }

        public Object Clone() {
            RecipentCollection cloneRecipentCollection = new RecipentCollection();
            foreach (Recipient sample in this.List) {
                cloneRecipentCollection.AddSample(sample.Clone());
            }
            return cloneRecipentCollection;
        }
    }

}
