// Stand-in for the Spine runtime (skeleton data, skins, slots and attachments): slots hold
// attachments by name; nothing is animated or drawn.
using System.Collections.Generic;
using System.Linq;

namespace Spine
{
    public class Attachment
    {
        public string Name { get; set; }
    }

    public class RegionAttachment : Attachment { }

    public class Event { }

    public class AnimationState { }

    public class Skin
    {
        public string Name { get; }
        readonly Dictionary<(int, string), Attachment> attachments = new Dictionary<(int, string), Attachment>();

        public Skin(string name) => Name = name;

        public void AddAttachment(int slotIndex, string name, Attachment attachment) => attachments[(slotIndex, name)] = attachment;
    }

    public class SkeletonData
    {
        readonly List<string> slotNames;
        readonly List<Skin> skins = new List<Skin> { new Skin("default") };

        public SkeletonData(params string[] slotNames) => this.slotNames = slotNames.ToList();

        public IReadOnlyList<string> SlotNames => slotNames;
        public Skin DefaultSkin => skins[0];

        public int FindSlotIndex(string slotName) => slotNames.IndexOf(slotName);

        public Skin FindSkin(string skinName) => skins.FirstOrDefault(s => s.Name == skinName);
    }

    public class Slot
    {
        public string Name { get; }
        public Attachment Attachment { get; set; }

        public Slot(string name) => Name = name;
    }

    public class Skeleton
    {
        public List<Slot> Slots { get; }

        public Skeleton(SkeletonData data) => Slots = data.SlotNames.Select(n => new Slot(n)).ToList();

        public Slot FindSlot(string slotName) => Slots.FirstOrDefault(s => s.Name == slotName);
    }
}
