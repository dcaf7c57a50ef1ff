/*
 * Base for components that play a visual effect when a combat message concerns their unit. Awake
 * registers the component with the MessageRepeater above it, and subclasses set Trigger and create
 * the hidden effect in Start. The repeater then calls ProccesMessage, which filters with
 * AmIMentWithMessage and plays the effect through Act, and it polls Done to pace the next message.
 */
using UnityEngine;

public abstract class MessageRecieverBase : MonoBehaviour
{ 
    /// <summary>
    /// Message type the subclass reacts to, set in its Start.
    /// </summary>
    [HideInInspector] public System.Type Trigger;
    protected GameObject effectInstance;
    protected int ScaleEffect;
    MessageRepeater myDistribtuter;

    protected Message.IMessage lastMessage;

    public abstract bool AmIMentWithMessage(Message.IMessage message);


    public virtual void Awake()
    {
        myDistribtuter = GetComponentInParent<MessageRepeater>();
        // Fails when the component is already registered; GetComponentInParent also searches this
        // object itself.
        if (!myDistribtuter.AddMeToDistribution(this))
        {
            Debug.LogError("well.... Frick this should have been bullet prove. was this unit not instantiated under a message repeater like on the game manager?");
        }
    }

    public virtual void Start()
    {
     
    }



    public void InitEffectInstnce(GameObject prefab)
    {
        // A missing prefab removes this component, and OnDestroy then unregisters it. Otherwise
        // the effect is instantiated as a child, put on layer 8 together with its descendants down
        // to three levels, and left inactive until Act.
        if (prefab == null)
        {
            Debug.LogError("no effect set in resource holder singleton for " + name + " " + Trigger);
            Destroy(this);
            return;
        }

        effectInstance = Instantiate(prefab, transform);
        effectInstance.layer = 8;
        foreach (Transform child in effectInstance.transform)
        {
            child.gameObject.layer = 8;
            foreach (Transform c in child)
            {
                c.gameObject.layer = 8;
                foreach (Transform c2 in c)
                {
                    c2.gameObject.layer = 8;
                }
            }
        }
        effectInstance.SetActive(false);
    }

    public virtual void Reset()
    {
        // Hides the effect; a receiver without an effect is removed instead.
        if (effectInstance!=null)
        {
            effectInstance.SetActive(false);
        }
        else
        {
            Destroy(this);
        }
        
    }
    public virtual void Act()
    {
        // Restarts the root particle system from time 0 and replays the first Animator's current
        // layer-0 state from its start, so a repeated message replays the effect.
        effectInstance.SetActive(true);
        //play first particle
        ParticleSystem ps = effectInstance.GetComponent<ParticleSystem>();
        if (ps != null)
        {
            ps.Stop();
            ps.time = 0;
            ps.Play();
        }
        //hit animator
        Animator anima = effectInstance.GetComponentInChildren<Animator>();
        if (anima != null)
        {
            int current = (anima.GetCurrentAnimatorStateInfo(0).fullPathHash);
            anima.Play(current, 0, 0);
        }
    }

    public void ProccesMessage(Message.IMessage message)
    {
        if (AmIMentWithMessage(message))
        {
            // lastMessage is stored before Act so the subclass can read the message that triggered
            // it.
            lastMessage = message;
            Act();
        }
    }

    public virtual bool Done()
    {
        // Busy only while a ParticleSystem on the effect's root object is playing; particle
        // systems on children and animators are not checked.
        ParticleSystem ps = effectInstance.GetComponent<ParticleSystem>();
        bool isStillLooping = false;
        if (ps != null && ps.isPlaying)
        {
            isStillLooping = true;
        }
        if (!isStillLooping)
        {
            return true;
        }
        return false;
    }

    private void OnDestroy()
    {
        // Unregisters so the repeater no longer iterates over this receiver.
        if (myDistribtuter != null)
        {
            if (this == null)
            {
                Debug.LogError("HOW?!?!?!?");
            }
            myDistribtuter.RemoveMeFromDistribution(this);
        }
    }



}
