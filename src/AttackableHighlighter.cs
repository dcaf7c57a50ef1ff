/*
 * Shows the attackable highlight on any unit whose battlefield position is flagged in an
 * Attackable message. The effect is created hidden in Start and shown by the base Act.
 */
using UnityEngine;

internal class AttackableHighlighter : MessageRecieverBase
{

    public override void Start()
    {
        base.Start();
        Trigger = typeof(Message.Attackable);
        ScaleEffect = 1;
        InitEffectInstnce(ResourceHolderSingleton.Instance.combatResources.AttackableHighlighting);
    }

    public override void Act()
    {
        base.Act();
    }

    public override bool AmIMentWithMessage(Message.IMessage message)
    {
        if (message.GetMessageType() != Trigger)
        {
            return false;
        }
        CombatView cw = gameObject.GetComponentInParent<CombatView>();
        // Scans positions 0 to CombatView.MaxNumUnits - 1 and matches as soon as a flagged
        // position is the one this unit occupies.
        for (int i = 0; i < CombatView.MaxNumUnits; i++)
        {
            if (((Message.Attackable)message).GetAttackable().ValueForPos(i) && cw.AmIUnitAtPos(gameObject, i))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Reports finished at once, so the repeater never waits on this highlight; it stays visible
    /// until a ResetHighlighting message hides it.
    /// </summary>
    public override bool Done()
    {
        return true;
    }
}
