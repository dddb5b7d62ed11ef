using UnityEngine;

[System.Serializable]
public class CharacterAction
{
//	<summary>
//	Name of the animation Trigger or state Boolean parameter
//	</summary>
    public string name;
//	<summary>
//	Name of the animation clip
//	</summary>
    public string animationName;
//	<summary>
//	If true, interrupt playing animation and play a current one, else queued
//	</summary>
    public bool interrupt;
//	<summary>
//	True if action must reach the end, applied when the other action has interrupt = true
//	</summary>
    public bool mustEnd;
    public float blendTime;
    public AnimationEvent[] events;
    public float speed = 1;

    /// <summary>
    /// Sends every event at once with BroadcastMessage; delay is not read here.
    /// </summary>
    public void Act()
    {
        foreach (AnimationEvent item in events)
        {
            item.go.BroadcastMessage(item.functionName);
        }
    }
    [System.Serializable]
    public class AnimationEvent
    {
        public GameObject go;
        public string functionName;
//		<summary>
//		How long need to wait fo turn on
//		</summary>
        public float delay;
    }
}
