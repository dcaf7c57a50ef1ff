/*
 * Defines the messages a combat turn records for the view, each reporting its own class through
 * GetMessageType so they can be told apart by type. CombatSimulator brackets each attack with
 * StartGroup and EndGroup and fills the group with Attack, Attacked, Dodge, Miss, Death and UI
 * update messages. Dodge and Miss reuse Attacked with zero damage, so they carry a target position
 * the same way.
 */
using System;
using UnityEngine;

public class Message {
    public interface IMessage  {
        Type GetMessageType();
    }
    public class StartGroup : IMessage
    {
        public Type GetMessageType()
        {
            return typeof(StartGroup);
        }
    }
    public class EndGroup : IMessage
    {
        public Type GetMessageType()
        {
            return typeof(EndGroup);
        }
    }
    public class TargetOutOfRange : IMessage
    {
        public Type GetMessageType()
        {
            return typeof(TargetOutOfRange);
        }
    }
    public class UpdateUnits : IMessage
    {
        public Type GetMessageType()
        {
            return typeof(UpdateUnits);
        }
    }
    /// <summary>
    /// Carries the battlefield position of the attacker, not a unit reference.
    /// </summary>
    public class Attack : IMessage
    {
        int attacker;

        public Type GetMessageType()
        {
            return typeof(Attack);
        }

        public Attack(int attacker)
        {
            this.attacker = attacker;
        }

        public int GetAttacker()
        {
            return attacker;
        }
    }
    public class Attacked : IMessage
    {
        /// <summary>
        /// For heals the simulator passes a zero or negative amount and sets isHeal.
        /// </summary>
        float damageAmount;
        bool critical;
        bool isHeal;
        /// <summary>
        /// Holds a battlefield position, which GetTargetPos returns.
        /// </summary>
        int targetID;
        /// <summary>
        /// Virtual so Dodge and Miss report their own type even when held as Attacked.
        /// </summary>
        public virtual Type GetMessageType()
        {
            return typeof (Attacked);
        }

        public Attacked(int targetID, float damageAmount, bool critical, bool isHeal = false)
        {
            this.targetID = targetID;
            this.damageAmount = damageAmount;
            this.isHeal = isHeal;
            this.critical = critical;
        }

        public int GetTargetPos()
        {
            return targetID;
        }

        public bool IsHeal()
        {
            return isHeal;
        }
        public float GetDamageDelt()
        {
            return damageAmount;
        }


    }
    public class Dodge : Attacked, IMessage
    {
        public override Type GetMessageType()
        {
            return typeof(Dodge);
        }

        /// <summary>
        /// Only the defender position is kept; damage is 0 and the hit is never critical.
        /// </summary>
        public Dodge(int attacker, int defender) : base(defender, 0, false)
        { }

    }
    public class Miss : Attacked, IMessage
    {
        public override Type GetMessageType()
        {
            return typeof(Miss);
        }

        /// <summary>
        /// Same shape as Dodge: defender position only, zero damage, no crit.
        /// </summary>
        public Miss(int attacker, int defender) : base(defender, 0, false)
        {
        }
    }

    public class ResetHighlighting : IMessage
    {
        public Type GetMessageType()
        {
            return typeof(ResetHighlighting);
        }
    }

    public class UpdateHealthBar : IMessage
    {
        public Type GetMessageType()
        {
            return typeof(UpdateHealthBar);
        }
    }

    /// <summary>
    /// Wraps a BattleFieldBools value passed in at construction.
    /// </summary>
    public class Attackable : IMessage
    {
        private BattleFieldBools attackable;
        public Type GetMessageType()
        {
            return typeof(Attackable);
        }
        public BattleFieldBools GetAttackable()
        {
            return attackable;
        }
        public Attackable(BattleFieldBools attackable)
        {
            this.attackable = attackable;
        }
    }


    /// <summary>
    /// The position is a public field, unlike the private fields with getters in the other
    /// messages.
    /// </summary>
    public class Death : IMessage
    {
        public int targetPosition;
        public Death(int targetPosition) {
            this.targetPosition = targetPosition;
         }

        public Type GetMessageType()
        {
            return typeof(Death);
        }
    }
    public class HighlightAttacker : IMessage
    {
        private int attackerPos;

        public Type GetMessageType()
        {
            return typeof (HighlightAttacker);
        }

        public HighlightAttacker(int attackerPos)
        {
            this.attackerPos = attackerPos;
        }

        public int GetAttackerPos()
        {
            return attackerPos;
        }
    }
    public class DotApplied : IMessage
    {
        int victimPosition;
        float damage;
        
        public DotApplied(int victimPosition, float damage)
        {
            this.victimPosition = victimPosition;
            this.damage = damage;
        }

        public Type GetMessageType()
        {
            return typeof(DotApplied);
        }
    }



}
