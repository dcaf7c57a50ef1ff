// Stand-in for the Spine Unity runtime: a SkeletonRenderer holds its SkeletonData and builds its
// own Skeleton in Awake; SpriteAttacher puts a sprite on one slot of it; the region extensions
// make a RegionAttachment named after the sprite.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonRenderer : MonoBehaviour
    {
        public SkeletonData skeletonData;
        public Skeleton skeleton;

        protected virtual void Awake() => skeleton = new Skeleton(skeletonData);
    }

    public class SkeletonAnimation : SkeletonRenderer { }
}

namespace Spine.Unity.Modules.AttachmentTools
{
    public static class AttachmentRegionExtensions
    {
        public static RegionAttachment ToRegionAttachmentPMAClone(this Sprite sprite, Shader shader, TextureFormat textureFormat = TextureFormat.RGBA32, bool mipmaps = false, Material materialPropertySource = null, float rotation = 0f)
            => new RegionAttachment { Name = sprite.name };

        public static RegionAttachment ToRegionAttachment(this Sprite sprite, Material material, float rotation = 0f)
            => new RegionAttachment { Name = sprite.name };
    }
}

namespace Spine.Unity.Examples
{
    public class SpriteAttacher : MonoBehaviour
    {
        public string slot;
        public Sprite sprite;
        SkeletonRenderer skeletonRenderer;

        public void Initialize(bool overwrite = true)
        {
            if (overwrite || skeletonRenderer == null)
                skeletonRenderer = GetComponent<SkeletonRenderer>();
        }

#pragma warning disable CS0612
        public void Attach() => skeletonRenderer.skeleton.AttachUnitySprite(slot, sprite);
#pragma warning restore CS0612
    }
}
