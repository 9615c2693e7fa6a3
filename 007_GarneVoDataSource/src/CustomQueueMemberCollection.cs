/*
 * Typed collection of CustomQueueMember entries on top of ELMDataCollection, with an indexer that
 * casts, and a Contains that asks the underlying list.
 */
using System;

namespace GarneVo.DataSource {

    public class CustomQueueMemberCollection : ELMDataCollection, ICloneable {
        public override int AddSample(object dataValue) {
            return base.AddSample(dataValue);
        }

        public Boolean Contains(object dataValue) {
            return List.Contains(dataValue);
        }

        public CustomQueueMember this[int index] {
            get { return ((CustomQueueMember)(List[index])); }
            set { List[index] = value; }
        }

        public object Clone() {
            CustomQueueMemberCollection cloneCustomQueueMemberCollection = new CustomQueueMemberCollection();
            foreach (CustomQueueMember sample in this.List) {
                // Members are added as they are, without calling a Clone on each, unlike the image
                // and recipient collections.
                cloneCustomQueueMemberCollection.AddSample(sample);
            }
            return cloneCustomQueueMemberCollection;
        }
    }
}
