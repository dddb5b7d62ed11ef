// Part of a plain stand-in of Unity's engine: coroutine yield instructions (EngineHost runs them).
using System.Collections;

namespace UnityEngine;

public class YieldInstruction { }

public sealed class WaitForSeconds : YieldInstruction
{
    internal readonly float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public sealed class WaitForEndOfFrame : YieldInstruction { }

public sealed class Coroutine : YieldInstruction
{
    internal MonoBehaviour owner;
    internal IEnumerator routine;
    internal bool done;
    internal int kind, frame, phase;
    internal double until;
    internal Coroutine child;
    internal Coroutine() { }
}
