/*
 * Delivers combat messages from a queue to registered receivers in a coroutine. Messages are
 * queued through AddMessages. Outside a group, the next message waits until every receiver reports
 * Done; messages between StartGroup and EndGroup go out back to back without waiting. Receivers
 * add and remove themselves through AddMeToDistribution and RemoveMeFromDistribution.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

class MessageRepeater : MonoBehaviour
{
    List<MessageRecieverBase> listeners = new List<MessageRecieverBase>();
    private List<Message.IMessage> dueMessages = new List<Message.IMessage>();

    private void Start()
    {
        StartCoroutine(nameof(MessageMouth));
    }
    public void AddMessages(List<Message.IMessage> messages)
    {
        dueMessages.AddRange(messages);
    }

    IEnumerator MessageMouth()
    {
        // Waits 0.1 seconds once, before the first delivery.
        yield return new WaitForSeconds(0.1f);
        bool inMessageGroup = false;
        while (true)
        {
            if (dueMessages.Count > 0)
            {
                // StartGroup opens the group before the Done check, so it and the messages after
                // it skip the wait; a second StartGroup inside a group only logs an error.
                if (dueMessages[0].GetMessageType() == typeof(Message.StartGroup))
                {
                    if (inMessageGroup)
                    {
                        Debug.LogError("Started 2 message groups at once! not intendet or supported!");
                    }
                    else
                    {
                        inMessageGroup = true;
                    }
                }
                // There is no yield after a message is sent, so several messages can go out in one
                // frame when all receivers are already done.
                if (!Done() && !inMessageGroup)
                {
                    yield return null;
                }
                else
                {
                    // The group closes before EndGroup is shouted, so EndGroup itself goes out as
                    // a non-group message.
                    if (dueMessages[0].GetMessageType() == typeof(Message.EndGroup))
                    {
                        if (inMessageGroup)
                        {
                            inMessageGroup = false;
                        }
                        else
                        {
                            Debug.LogError("Tryed to end an nonexisting message group!");
                        }
                    }
                    ShoutMessage(dueMessages[0], inMessageGroup);
                    dueMessages.RemoveAt(0);
                }
            }
            else
            {
                // An empty queue inside a group means EndGroup never arrived, so the group is
                // closed and waiting resumes.
                if (inMessageGroup)
                {
                    Debug.LogError("Corupt message group");
                    inMessageGroup = false;
                }
                yield return null;
            }
        }
    }

    public int GetLogLength()
    {
        return dueMessages.Count;
    }

    private void ShoutMessage(Message.IMessage message, bool messageGroupElement)
    {

        // UpdateUnits moves the unit views only outside a group, and in both cases it is not
        // passed to any receiver.
        if (!messageGroupElement && message.GetMessageType() == typeof(Message.UpdateUnits))
        {
            GetComponent<CombatView>().UpdateUnitPositions();
        }

        foreach (MessageRecieverBase mr in listeners)
        {
            // Destroyed receivers compare equal to null and are skipped.
            if (mr == null)
            {
                continue;
            }
            if (message.GetMessageType() == typeof(Message.ResetHighlighting))
            {
                // An exact type match, so only AttackerHighlighter and AttackableHighlighter hide
                // their effects; their subclasses would not.
                if (mr.GetType() == typeof(AttackerHighlighter) || mr.GetType() == typeof(AttackableHighlighter))
                    mr.Reset();
            }
            else if (message.GetMessageType() == typeof(Message.UpdateUnits))
            {
                //nothing
            }
            else
            {
                mr.ProccesMessage(message);
            }
        }
    }

    internal void RemoveMeFromDistribution(MessageRecieverBase me)
    {
        if (listeners.Contains(me))
        {
            listeners.Remove(me);
        }
    }

    public bool AddMeToDistribution(MessageRecieverBase me)
    {
        // A duplicate registration is refused with false, which the receiver's Awake reports as an
        // error.
        if (!listeners.Contains(me))
        {
            listeners.Add(me);
            return true;
        }
        print("will i ever get calledß will my heard evver goon?!??♪♫♪");
        return false;

    }

    public bool Done()
    {
        foreach (MessageRecieverBase mr in listeners)
        {
            // One busy receiver holds back the queue.
            if (!mr.Done()) return false;
        }
        return true;
    }
}
