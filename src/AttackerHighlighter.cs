/*
 * Highlights the unit whose position a HighlightAttacker message names; with the base Done, the
 * repeater waits only while the effect's root particle system plays.
 */
using UnityEngine;

internal class AttackerHighlighter : MessageRecieverBase
{
    public override void Start()
    {
        base.Start();
        Trigger = typeof(Message.HighlightAttacker);
        ScaleEffect = 1;
        InitEffectInstnce(ResourceHolderSingleton.Instance.combatResources.AttackerHighlighting);
    }

    public override bool AmIMentWithMessage(Message.IMessage message)
    {
        CombatView cw = gameObject.GetComponentInParent<CombatView>();
        return message.GetMessageType() == Trigger && cw.AmIUnitAtPos(gameObject, ((Message.HighlightAttacker)message).GetAttackerPos());
    }
}
