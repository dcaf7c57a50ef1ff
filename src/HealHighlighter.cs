/*
 * Shows a heal effect with the healed amount on the unit targeted by an Attacked message marked as
 * a heal, and plays the heal sound.
 */
using TMPro;
using UnityEngine;

public class HealHighlighter : MessageRecieverBase
{

    public override void Start()
    {
        base.Start();
        Trigger = typeof(Message.Attacked);
        InitEffectInstnce(ResourceHolderSingleton.Instance.combatResources.HealEffect);
    }

    public override void Act()
    {
        TextMeshPro tm = effectInstance.GetComponentInChildren<TextMeshPro>(true);
        if (tm != null)
            tm.text = (((Message.Attacked)lastMessage).GetDamageDelt() * -1f).ToString("f1");
        base.Act();
        AudioManager.instance.Play("Heal");

    }

    public override bool AmIMentWithMessage(Message.IMessage message)
    {
        // Shares the Attacked trigger with AttackedHighlighter; IsHeal decides which of the two
        // reacts.
        return message.GetMessageType() == Trigger && ((Message.Attacked)message).IsHeal() && gameObject.GetComponentInParent<CombatView>().AmIUnitAtPos(gameObject, ((Message.Attacked)message).GetTargetPos());
    }
}
