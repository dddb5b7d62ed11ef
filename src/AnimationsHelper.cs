/*
 * Drives a character's animation through one interface whether it has an Animator or only a legacy
 * Animation in its children. Awake picks whichever is found, preferring the Animator. SetBool and
 * SetTrigger pass straight to the Animator when there is one. Otherwise they look up a
 * CharacterAction by name, play its clip and fire its events. currentAction links the steps:
 * PlayAnimation checks it before interrupting, ApplyAction sets it, and Update re-syncs it when
 * its clip stops.
 */
using UnityEngine;

public class AnimationsHelper : MonoBehaviour
{
    public Animator animator;
    public new Animation animation;
    public GameObject target;
    /// <summary>
    /// You can configure animation parameters here, is animator is null
    /// </summary>
    public CharacterAction[] actions;
    public CharacterAction currentAction;

    void Awake()
    {
        animator = GetComponentInChildren<Animator>();
        animation = GetComponentInChildren<Animation>();

        if (animator != null)
        {
            target = animator.gameObject;
        }
        else if (animation != null)
        {
            target = animation.gameObject;
        }
    }


    void Update()
    {
        // When the current action's clip has stopped, currentAction is reset to the action whose
        // clip matches the Animation's clip.
        if (animator == null && !animation.IsPlaying(currentAction.animationName))
        {
            foreach (CharacterAction item in actions)
            {
                if (item.animationName == animation.clip.name)
                {
                    currentAction = item;
                    break;
                }
            }
        }
    }


    public void SetBool(string _name, bool value)
    {
        if (animator != null)
        {
            animator.SetBool(_name, value);
        }
        else
        {
            // Without an Animator, value is not used: the action is chosen by name alone.
            ApplyAction(_name);
        }
    }


    public void SetTrigger(string _name)
    {
        if (animator != null)
        {
            animator.SetTrigger(_name);
        }
        else
        {
            ApplyAction(_name);
        }
    }

    void ApplyAction(string _name)
    {
        // Only the first action with a matching name runs; an unknown name does nothing.
        for (int i = 0; i < actions.Length; i++)
        {
            if (actions[i].name == _name)
            {
                // Played first, so events with no target get the default object before they are sent.
                bool played = PlayAnimation(actions[i]);
                actions[i].Act();
                if (played)
                {
                    currentAction = actions[i];
                }
                break;
            }
        }
    }

//	<summary>
//	Play animation and returns true if action.interrupt = true
//	</summary>
//	<param name="action">";</param>
    bool PlayAnimation(CharacterAction action)
    {
        foreach (CharacterAction.AnimationEvent item in action.events)
        {
            if (item.go == null)
                item.go = animation.gameObject;
        }
        // The clip interrupts only if the action asks to and the running action does not have to
        // finish. Otherwise it is queued at its existing speed and currentAction stays unchanged.
        if (action.interrupt && !currentAction.mustEnd)
        {
            animation[action.animationName].speed = action.speed;
            animation.CrossFade(action.animationName, action.blendTime);
        }
        else
        {
            animation.CrossFadeQueued(action.animationName, action.blendTime);
            return false;
        }
        return true;
    }
}
