using Spine;
using Spine.Unity;
using UnityEngine;
using Spine.Unity.Examples;

using Event = Spine.Event;
using AnimationState = Spine.AnimationState;

//https://esotericsoftware.com/spine-applying-animations
//https://esotericsoftware.com/spine-unity-faq
//https://github.com/EsotericSoftware/spine-runtimes/blob/4.1/examples/unity/weighted-mesh/Assets/example/Example.cs
//https://github.com/EsotericSoftware/spine-runtimes/blob/4.1/spine-unity/Assets/Spine/Examples/Scripts/SpriteAttacher.cs
//https://github.com/EsotericSoftware/spine-runtimes/blob/4.1/spine-unity/Assets/Spine/Examples/Scripts/SpineGamePreview.cs
//https://forum.esotericsoftware.com/t/how-i-can-change-the-trigger-event-animation-in-my-player-when-i-am-running-how-i-can-revew-my-run-animation-to-the-idle-animation/2954/2

/**
 * This Class applies animations to the Animated Component of a GameObject.
 * 
 * When adding this to an object, make sure to add references at the bottom to what you want to be used
 * (!even if the propoerty is visible witout scroll down, that is probably just an editor formating error!)
 */
public class AnimationHandler : MonoBehaviour
{
    // reference the SkeletonAnimation to control Animations during play
    SkeletonAnimation skeletonAnim;

    // Items with there visual Component that should be attached to theyr respective Hands
    [SerializeField] private Item leftItem;
    [SerializeField] private Item rightItem;


    ///<summary>
    /// Reference these values if you want to change them via editor.
    /// This area is also used to show how the attacher works internally
    /// <summary>
    [Header("Debug")]
    [SerializeField] GameObject animatedObject;
    [SerializeField] SkeletonRenderer animatedComponent;
    //https://en.esotericsoftware.com/spine-unity-migration-guide
    //Attachments to slot definition now in other place in skeleton data resource - reference and modify SpriteAttacher.slot, not .boneName (for bone names, use SpineAttacher)
    [SerializeField] SpriteAttacher leftHandAttacher;
    [SerializeField] SpriteAttacher rightHandattacher;
    // Start is called before the first frame update
    void Start()
    {
        // Attachers must exist before items are given; on failure the object is deactivated so
        // later calls do not hit missing components.
        if (Initialize())
        {
            UpdateSlots();
        }
        else
        {
            Debug.LogError(this.ToString() + " failed to initialize on:" + this.name + " !");
            gameObject.SetActive(false);
        }

    }

    /// <summary>Basic Insurance and ReInitialisation</summary>
    public bool Initialize()
    {
        bool init = true;
        #region valid SkeletonAnimation
        // Falls back to a SkeletonRenderer on this same object; returning false here leaves the
        // object without animation handling.
        if (animatedComponent == null)
        {
            animatedComponent = GetComponent<SkeletonRenderer>();
            if (animatedComponent == null)
            {
                return false;
            }
        }

        animatedObject = animatedComponent.gameObject;

        if (animatedObject.gameObject == null)
        {
            Debug.LogWarning("if you ever get this. ..*sigh*.. ...*seconds pass* .. well... take a chair since somethign went horribly wrong. anyone up for an apocalypse after-party?");
        }

        #endregion
        #region valid SpriteAttachers for generic slots
        if (leftHandAttacher == null)
        {

            // The flag is set only around AddComponent and reset right after, so it marks just the
            // creation of these attachers.
            GlobalStatics.zalrolioIsWorkingAndKnowsWhatHeIsDoing = true;
            leftHandAttacher = animatedObject.gameObject.AddComponent<SpriteAttacher>();
            GlobalStatics.zalrolioIsWorkingAndKnowsWhatHeIsDoing = false;

            if (leftHandAttacher == null)
            {
                return false;
            }
        }

        if (rightHandattacher == null)
        {
            GlobalStatics.zalrolioIsWorkingAndKnowsWhatHeIsDoing = true;
            rightHandattacher = animatedObject.gameObject.AddComponent<SpriteAttacher>();
            GlobalStatics.zalrolioIsWorkingAndKnowsWhatHeIsDoing = false;

            if (rightHandattacher == null)
            {
                return false;
            }
        }
        #endregion

        return init;
    }

    /// <summary>
    /// Yes this is empty, but i dont want to simply delete it since this script might be long and i dont want to repeatedly use Update since that can get very time consuming and makes me feel bad.
    /// </summary>
    void Update()
    {

    }

    /// <summary>
    /// Attaches Image to slot defined in SpriteAttacher Class in an already defined Field 
    /// (in the AnimationHandler abs path)
    /// </summary>
    /// <param name="item">The tiem used for atachment</param>
    public void GiveRightItem(Item item)
    {
        if (item != null && rightHandattacher != null && item.GetImage() != null)
        {
            string slot = "WeaponRight";
            // The attacher is disabled while slot and sprite change and then restored, so its own
            // enable handling does not run with half-updated values.
            bool wasEnabled = rightHandattacher.enabled;
            rightHandattacher.enabled = false;
            // The slot name is "WeaponRight" plus the item's orientation suffix, so the skeleton
            // needs a slot for every suffix an item can report.
            rightHandattacher.slot = slot + item.GetOrientationString();
            rightHandattacher.sprite = item.GetImage();
            rightHandattacher.enabled = wasEnabled;
            // Reinitializing before Attach makes the new slot and sprite take effect.
            rightHandattacher.Initialize(false);
            rightHandattacher.Attach();
        }
        else
        {
            Debug.LogError("# - # " + gameObject.name + " received a invalid item (probably a missing sprite) or big error occured");
        }

        // Runs after the error branch too, so a null attacher throws here; an attacher without a
        // sprite is disabled to avoid an empty attachment.
        if (rightHandattacher.sprite == null)
        {
            rightHandattacher.enabled = false;
        }
    }
    /// <summary>
    /// Attaches Image to slot defined in SpriteAttacher Class in an already defined Field 
    /// (in the AnimationHandler abs path)
    /// </summary>
    /// <param name="item">The tiem used for atachment</param>
    public void GiveLeftItem(Item item)
    {
        if (item != null && leftHandAttacher != null && item.GetImage() != null)
        {
            string slot = "WeaponLeft";
            bool wasEnabled = leftHandAttacher.enabled;
            leftHandAttacher.enabled = false;
            // Same slot naming as the right hand, with "WeaponLeft" as the prefix.
            leftHandAttacher.slot = slot + item.GetOrientationString();
            leftHandAttacher.sprite = item.GetImage();
            leftHandAttacher.enabled = wasEnabled;
            leftHandAttacher.Initialize(false);
            leftHandAttacher.Attach();
        }
        else
        {
            Debug.LogError("gave invalid item or big error");
        }
        if (leftHandAttacher.sprite == null)
        {
            leftHandAttacher.enabled = false;
        }
    }

    /// <summary>
    /// Should force a update of the weapons
    /// <summary>
    void UpdateSlots()
    {
        // Only the serialized items are applied; items given later through GiveLeftItem or
        // GiveRightItem replace them.
        if (leftItem != null)
        {
            GiveLeftItem(leftItem);
        }

        if (rightItem != null)
        {
            GiveRightItem(rightItem);
        }
    }

}
