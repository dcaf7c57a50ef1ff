/*
 * Resolves one use of the selected skill against a target position and turns the outcome into a
 * list of log messages for the combat state. For each position in the skill's area around the
 * target it checks whether the unit there can be hit, rolls accuracy, dodge and crit, then applies
 * push, damage over time, and damage or healing. The messages are bracketed by StartGroup and
 * EndGroup, followed by UpdateUnits, and handed over in a single AddLogs call. The turn then ends
 * if any position was acted on, or whenever the attacker is not a player unit.
 */
using UnityEngine;
using System.Collections.Generic;

class CombatSimulator
{
    /// <summary>
    /// p_targetPosition is the battlefield index at the center of the area; with an AoE radius of 1
    /// and a target of 4, positions 3, 4 and 5 are processed in that order.
    /// </summary>
    public static void SimulateAttack(CombatState combatState, int p_targetPosition)
    {
        List<Message.IMessage> logs = new List<Message.IMessage>();
        Skill skill = combatState.GetSelectedSkill();
        // With no selected skill nothing is logged and the turn is not ended.
        if (skill == null)
        {
            Debug.Log("Had no skill selekted");
            return;
        }
        bool didAction = false;

        // Counts loop passes; past 999 the method returns early, before EndGroup is added, before
        // AddLogs and without ending the turn.
        int whileInsurance = 0;
        logs.Add(new Message.StartGroup());
        // The Attack message carries the attacker's position and is added once, even if no
        // position in the area turns out to be valid.
        logs.Add(new Message.Attack(combatState.GetSelectedAttackerPosition()));

        for (int i = skill.GetAoERadius() * -1; i <= skill.GetAoERadius(); i++)
        {
            whileInsurance++;
            if (whileInsurance > 999) { Debug.LogError("corrupted Loop!!!!!!!!!!"); return; }
            int AoEpos = (p_targetPosition + i);
            IUnit attacker = combatState.GetSelectedAttacker();
            int attackerpos = combatState.GetSelectedAttackerPosition();
            Item item = combatState.GetSelectedItem();
            // Each position is looked up fresh on every pass; empty positions return null and are
            // skipped without any message.
            IUnit defender = combatState.GetCurrentBattleField().GetUnitAtPos(AoEpos);
            if (defender != null)
            {
                //Determine if it is a Heal
                bool isPureHeal = false;
                // A skill counts as a pure heal only when its attack modifier is negative and its
                // DoT modifier is not positive; a negative attack with a positive DoT is treated
                // as an attack.
                if (skill.GetAttachModifier() < 0 && skill.GetDotDamageModifier() <= 0)
                {
                    isPureHeal = true;
                }

                //determine friendly Fire
                bool isPlayerAttackingPlayer = (attacker.IsPlayerUnit() == defender.IsPlayerUnit());
                // Same-side targets are allowed only for pure heals; targets on the other side
                // pass this part of the check whether the skill heals or not.
                bool friendlyFire = isPureHeal && isPlayerAttackingPlayer;

                //is it even possible to attack the target?
                bool canAttack = true;
                if (!skill.IsValidFromPos(attackerpos))
                    canAttack = false;
                if (!skill.IsValidForPos(AoEpos))
                    canAttack = false;
                if (defender.IsDead())
                    canAttack = false;

                bool isOkayFire = friendlyFire || !isPlayerAttackingPlayer;
                Debug.LogWarning("AttackerPos: " + attackerpos + " TargetPos: " + AoEpos + " is this friendly fire? " +
                    isPlayerAttackingPlayer + " or real life?(pureHeal) " + isPureHeal + " - " + isOkayFire);

                // The position, origin and death checks are combined with the side rule here; any
                // one failing sends this position to the warning branch below.
                canAttack = canAttack && (friendlyFire || !isPlayerAttackingPlayer);

                if (canAttack) // some weapons are usable from some places
                {
                    // Set as soon as a position is valid, before the rolls, so a player attack
                    // that misses or is dodged still ends the turn.
                    didAction = true;
                    float realaccuracy = attacker.GetAbsAccuracyModifier(); //get real acc/prot and dodge mod
                    // Both rolls compare a 0–1 modifier against a uniform random number in [0, 1];
                    // a dodge modifier of 0.25 dodges about a quarter of the time, and an accuracy
                    // of 0.9 fails about one time in ten.
                    bool dodge_ = defender.GetAbsDodgeModifier() > Random.Range(0f, 1f); //dodge and prot are seperated incase u dodged into a tree
                    bool failed_ = realaccuracy < Random.Range(0f, 1f);

                    if (isPureHeal) //when something is healed it cant be dodged
                    {
                        dodge_ = false;
                    }

                    if (!dodge_ && !failed_)
                    {
                        if (skill.GetPushDistance() != 0)
                        {
                            // The push is applied before damage, to whatever unit stands at this
                            // position.
                            combatState.PushUnit(AoEpos, skill.GetPushDistance());
                            Debug.LogWarning("Add a listener to this message on the combatView");
                        }

                        bool critical = skill.GetCritChance() > Random.Range(0f, 1f);
                        float possibleAttack = skill.GetPossibleAttackModifier() * Random.Range(0f, 1f);
                        float pureAttack = skill.GetAttachModifier();

                        //this is real Damage and real Dodge to make protections and resists possible:
                        float pureAttackMod = attacker.GetAbsDamageModifier();
                        // Taking the absolute value leaves the sign of the result to the skill's
                        // attack terms alone.
                        pureAttackMod = Mathf.Abs(pureAttackMod);
                        if (isPureHeal && pureAttack > 0)
                        {
                            Debug.LogError("._. this should literaly be impossible but is covered anyway");
                            pureAttack = Mathf.Abs(pureAttack) * -1; //negative values can be healed
                        }
                        // Base amount is (possible × roll + attack) × |damage modifier|; with
                        // possible 10, roll 0.5, attack 5 and modifier 2 this gives (5 + 5) × 2 =
                        // 20.
                        float realPossibleDamage = (possibleAttack + pureAttack) * pureAttackMod;

                        // A crit adds the full unrolled maximum on top: (10 + 5) × 2 = 30, giving
                        // 50 in the example above.
                        float critMaxDamage_ = (skill.GetPossibleAttackModifier() + pureAttack) * pureAttackMod;

                        if (critical)
                            realPossibleDamage += critMaxDamage_;

                        // A heal's random part or crit can outweigh its negative base; the result
                        // is clamped to zero so a heal never damages.
                        if (isPureHeal && realPossibleDamage > 0)
                            realPossibleDamage = 0;

                        // The DoT takes the skill's raw DoT modifier, not scaled by the attacker's
                        // damage modifier, and is attached on every successful hit whether it
                        // heals or damages.
                        if (skill.GetDotTurns() > 0)
                        {
                            DoT dot = new DoT(skill.GetDotDamageModifier(), skill.GetDotTurns());
                            defender.AddDoT(dot);
                        }

                        if (realPossibleDamage > 0)
                        {
                            // Protection scales damage down proportionally; 50 damage against
                            // protection 0.2 leaves 40, and protection above 1 would give a
                            // negative value that is clamped to 0 next.
                            float finalDamage_ = realPossibleDamage * (1f - defender.GetAbsProtModifier());
                            if (finalDamage_ < 0)
                            {
                                finalDamage_ = 0;
                            }
                            Debug.Log("the defender took " + finalDamage_.ToString("f1") + " points of damage");
                            defender.TakeDamage(finalDamage_);
                            // Death is checked after the damage, and its message is logged before
                            // the Attacked message for the same position.
                            if (defender.IsDead())
                            {
                                Debug.Log("the defender died");
                                logs.Add(new Message.Death(AoEpos));
                            }
                            Debug.LogWarning("# Dev print #  the target now has " + defender.GetHp().ToString("f1") + " or " +
                                (defender.GetHPPercent() * 100).ToString("f1") + "% health left");

                            logs.Add(new Message.Attacked(AoEpos, finalDamage_, critical));
                        }
                        else
                        {
                            // Reached for heals and for exactly zero damage; with attack −8,
                            // possible 4, roll 0.5 and modifier 1 the amount is −6, and both the
                            // message and TakeDamage receive that negative value.
                            Debug.LogWarning("Heal! with for: " + realPossibleDamage * -1);
                            logs.Add(new Message.Attacked(AoEpos, realPossibleDamage, critical, true)); //Attack or heal message
                            defender.TakeDamage(realPossibleDamage);
                        }

                        // Both follow every hit that got past the rolls, whether it damaged or
                        // healed.
                        logs.Add(new Message.ResetHighlighting());
                        logs.Add(new Message.UpdateHealthBar());
                    }
                    else if (failed_)
                    {
                        // When both rolls go against the attacker, the failed aim wins because it
                        // is checked before the dodge.
                        logs.Add(new Message.Miss(attackerpos, AoEpos));
                        Debug.Log("the attacker Failed to aim");
                    }
                    else if (dodge_)
                    {
                        logs.Add(new Message.Dodge(attackerpos, AoEpos));
                        Debug.Log("defender dodges");
                    }
                    else
                    {
                        Debug.Log("somethign went wrong");
                    }
                }
                else
                {
                    // Rechecks each condition only to report which ones blocked this position;
                    // nothing is added to the logs here.
                    if (!skill.IsValidFromPos(attackerpos))
                        Debug.LogWarning("Attack cant be used from " + attackerpos + " but only from " + skill.GetAllOriginPos());
                    if (!skill.IsValidForPos(AoEpos))
                        Debug.LogWarning("Attack cant reach the targetpositon " + AoEpos);
                    if (defender.IsDead())
                        Debug.LogWarning("the target is already dead");
                    if (!isPureHeal && isPlayerAttackingPlayer)
                        Debug.LogWarning("Attackw was friendlyFire and not a pure Heal");
                }
            }
        }
        logs.Add(new Message.EndGroup());
        logs.Add(new Message.UpdateUnits());
        combatState.AddLogs(logs);
        // A player unit keeps its turn when no position in the area was valid, so another target
        // can be chosen; units that are not player units end their turn either way.
        if (didAction || !combatState.GetSelectedAttacker().IsPlayerUnit()) //Command to end turn.
        {
            combatState.EndTurn();
        }
    }
}
