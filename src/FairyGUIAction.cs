using System.Collections.Generic;
using DG.Tweening;
using FairyGUI;

/// <summary>
/// DOTween sequences owned by a FairyGUI object, in the manner of cocos actions: an owner's
/// sequences are killed when it is disposed (checked every frame) or when stopAllActions is
/// called on it.
/// </summary>
public static class FairyGUIAction
{
    private static readonly Dictionary<GObject, List<Sequence>> _sequences = new Dictionary<GObject, List<Sequence>>();

    /// <summary>
    /// An empty sequence that starts playing on the next update. With ignoreTimeScale it runs on
    /// real time, unaffected by Time.timeScale.
    /// </summary>
    public static Sequence CreateSequence(GObject owner, bool ignoreTimeScale = false)
    {
        Sequence sequence = DOTween.Sequence();
        if (ignoreTimeScale)
        {
            sequence.SetUpdate(true);
        }

        List<Sequence> list;
        if (!_sequences.TryGetValue(owner, out list))
        {
            list = new List<Sequence>();
            _sequences.Add(owner, list);
        }
        list.Add(sequence);

        // Adding an update that is already there only keeps it.
        Timers.inst.AddUpdate(CheckOwners);
        return sequence;
    }

    /// <summary>
    /// Kills the owner's sequences; with complete they first jump to their end (callbacks run).
    /// </summary>
    public static void StopAllSequences(GObject owner, bool complete)
    {
        List<Sequence> list;
        if (!_sequences.TryGetValue(owner, out list))
        {
            return;
        }

        _sequences.Remove(owner);
        foreach (Sequence sequence in list)
        {
            if (sequence.IsActive())
            {
                sequence.Kill(complete);
            }
        }
    }

    private static void CheckOwners(object param)
    {
        List<GObject> owners = new List<GObject>(_sequences.Keys);
        foreach (GObject owner in owners)
        {
            if (owner.isDisposed)
            {
                StopAllSequences(owner, false);
                continue;
            }

            List<Sequence> list;
            if (!_sequences.TryGetValue(owner, out list))
            {
                continue;
            }
            list.RemoveAll(sequence => !sequence.IsActive());
            if (list.Count == 0)
            {
                _sequences.Remove(owner);
            }
        }

        if (_sequences.Count == 0)
        {
            Timers.inst.Remove(CheckOwners);
        }
    }
}
