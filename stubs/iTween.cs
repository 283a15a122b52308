// Stand-in for the iTween tweening plug-in: MoveTo from a hash of options, Stop, advanced each frame.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Queues moves in one shared list, and a single Engine.Frame handler advances each by
/// Time.deltaTime, writes the local or world position, and sends the oncomplete message to the
/// moved object once its time has passed.
/// </summary>
public static class iTween
{
    public enum EaseType
    {
        linear
    }

    class Move
    {
        public GameObject target;
        public Vector3 from;
        public Vector3 to;
        public float time;
        public float passed;
        public bool isLocal;
        public string onComplete;
    }

    static readonly List<Move> moves = new List<Move>();

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Move move = new Move();
        move.target = target;
        move.isLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
        move.from = move.isLocal ? target.transform.localPosition : target.transform.position;
        // Only the position key sets the destination here; iTween's x, y, z, delay and easetype
        // keys are ignored, so without position the object stays where it is.
        move.to = args.ContainsKey("position") ? (Vector3)args["position"] : move.from;
        move.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        move.onComplete = args["oncomplete"] as string;
        moves.Add(move);
        // Exactly one subscription, even after the host cleared the event.
        Engine.Frame -= Update;
        Engine.Frame += Update;
    }

    public static void Stop(GameObject target)
    {
        moves.RemoveAll(m => ReferenceEquals(m.target, target));
    }

    // Like a component's Update: only while the object is active in the hierarchy.
    static void Update()
    {
        foreach (Move move in moves.ToArray())
        {
            if (move.target == null)
            {
                moves.Remove(move);
                continue;
            }
            if (!moves.Contains(move) || !move.target.activeInHierarchy)
            {
                continue;
            }
            move.passed += Time.deltaTime;
            bool ended = move.passed >= move.time;
            // Only linear easing is kept.
            float t = ended ? 1f : move.passed / move.time;
            Vector3 position = move.from + (move.to - move.from) * t;
            if (move.isLocal)
            {
                move.target.transform.localPosition = position;
            }
            else
            {
                move.target.transform.position = position;
            }
            if (!ended)
            {
                continue;
            }
            moves.Remove(move);
            if (!string.IsNullOrEmpty(move.onComplete))
            {
                GameObject target = move.target;
                string message = move.onComplete;
                Engine.Guard(() => target.SendMessage(message));
            }
        }
    }
}
