/*
 * Shows a hit effect with the damage number on the unit targeted by a non-healing Attacked
 * message, and plays the melee hit sound.
 */
using TMPro;
using UnityEngine;

internal class AttackedHighlighter : MessageRecieverBase
{

    public override void Start()
    {
        base.Start();
        Trigger = typeof(Message.Attacked);
        InitEffectInstnce(ResourceHolderSingleton.Instance.combatResources.AttackedEffect);
    }

    public override void Act()
    {
        // The text is set before base.Act activates the effect, and the true argument finds the
        // TextMeshPro even while it is inactive. Damage is written with one decimal, so 12.34
        // shows as "12.3".
        TextMeshPro tm = effectInstance.GetComponentInChildren<TextMeshPro>(true);
        if (tm != null)
            tm.text = ((Message.Attacked)lastMessage).GetDamageDelt().ToString("f1");
        base.Act();
        AudioManager.instance.Play("MeleeHit1");
    }

    public override bool AmIMentWithMessage(Message.IMessage message)
    {
        // Heals arrive as the same message type and are left to HealHighlighter.
        return message.GetMessageType() == Trigger && !((Message.Attacked)message).IsHeal() && gameObject.GetComponentInParent<CombatView>().AmIUnitAtPos(gameObject, ((Message.Attacked)message).GetTargetPos());
    }
}
