/*
 * Shows the dodge effect on the unit whose position a Dodge message targets, and logs each time it
 * plays; when it counts as finished is left to the base Done.
 */
using UnityEngine;

internal class DodgeHighlighter : MessageRecieverBase
{

    public override void Start()
    {
        base.Start();
        Trigger = typeof(Message.Dodge);
        InitEffectInstnce(ResourceHolderSingleton.Instance.combatResources.DodgeEffect);
    }

    public override void Act()
    {
        base.Act();
        Debug.Log("# - # Ddoged");
    }

    public override bool AmIMentWithMessage(Message.IMessage message)
    {
        return message.GetMessageType() == Trigger && gameObject.GetComponentInParent<CombatView>().AmIUnitAtPos(gameObject, ((Message.Dodge)message).GetTargetPos());
    }
}
