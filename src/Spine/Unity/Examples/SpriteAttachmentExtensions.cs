/*
 * Provides obsolete extension methods that turn a Unity Sprite into a Spine RegionAttachment.
 * AttachUnitySprite puts the attachment into a slot of a live Skeleton, while AddUnitySprite
 * stores it in a skin of the shared SkeletonData. The overloads that take a shader name look it up
 * with Shader.Find and forward to the overloads that take a Shader.
 */
using Spine;
using Spine.Unity.Modules.AttachmentTools;
using System;
using UnityEngine;

namespace Spine.Unity.Examples
{
  public static class SpriteAttachmentExtensions
  {
    /// <summary>
    /// Forwards to the Shader overload below after looking up the shader by name.
    /// </summary>
    [Obsolete]
    public static RegionAttachment AttachUnitySprite(
      this Skeleton skeleton,
      string slotName,
      Sprite sprite,
      string shaderName = "Spine/Skeleton",
      bool applyPMA = true,
      float rotation = 0.0f)
    {
      return skeleton.AttachUnitySprite(slotName, sprite, Shader.Find(shaderName), applyPMA, rotation);
    }

    [Obsolete]
    public static RegionAttachment AddUnitySprite(
      this SkeletonData skeletonData,
      string slotName,
      Sprite sprite,
      string skinName = "",
      string shaderName = "Spine/Skeleton",
      bool applyPMA = true,
      float rotation = 0.0f)
    {
      return skeletonData.AddUnitySprite(slotName, sprite, skinName, Shader.Find(shaderName), applyPMA, rotation);
    }

    [Obsolete]
    public static RegionAttachment AttachUnitySprite(
      this Skeleton skeleton,
      string slotName,
      Sprite sprite,
      Shader shader,
      bool applyPMA,
      float rotation = 0.0f)
    {
      // With applyPMA, a premultiplied-alpha clone in RGBA32 is built from the sprite. Without it,
      // a new Material wraps the shader and is created again on every call.
      RegionAttachment region = applyPMA ? AttachmentRegionExtensions.ToRegionAttachmentPMAClone(sprite, shader, TextureFormat.RGBA32, false, rotation: rotation) : AttachmentRegionExtensions.ToRegionAttachment(sprite, new Material(shader), rotation);
      // Replaces whatever attachment the named slot currently shows on this skeleton only.
      skeleton.FindSlot(slotName).Attachment = region;
      return region;
    }

    [Obsolete]
    public static RegionAttachment AddUnitySprite(
      this SkeletonData skeletonData,
      string slotName,
      Sprite sprite,
      string skinName,
      Shader shader,
      bool applyPMA,
      float rotation = 0.0f)
    {
      // Uses the same choice between premultiplied-alpha clone and new material as
      // AttachUnitySprite.
      RegionAttachment region = applyPMA ? AttachmentRegionExtensions.ToRegionAttachmentPMAClone(sprite, shader, TextureFormat.RGBA32, false, rotation: rotation) : AttachmentRegionExtensions.ToRegionAttachment(sprite, new Material(shader), rotation);
      int index = skeletonData.FindSlotIndex(slotName);
      // Any non-empty skin name switches to that skin, and the region is then filed under its slot
      // index and region name.
      Skin skin = skeletonData.DefaultSkin;
      if (skinName != "")
        skin = skeletonData.FindSkin(skinName);
      skin.AddAttachment(index, region.Name, region);
      return region;
    }
  }
}
