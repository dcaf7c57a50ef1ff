/*
 * Shows the miss effect on the unit whose position a Miss message targets; apart from this filter
 * it keeps the base behaviour.
 */
using UnityEngine;

internal class MissHighlighter : MessageRecieverBase
{

    public override void Start()
    {
        base.Start();
        Trigger = typeof(Message.Miss);
        InitEffectInstnce(ResourceHolderSingleton.Instance.combatResources.MissEffect);
    }

    public override void Act()
    {
        base.Act();
    }

    public override bool AmIMentWithMessage(Message.IMessage message)
    {
        return message.GetMessageType() == Trigger && gameObject.GetComponentInParent<CombatView>().AmIUnitAtPos(gameObject, ((Message.Miss)message).GetTargetPos());
    }
}
