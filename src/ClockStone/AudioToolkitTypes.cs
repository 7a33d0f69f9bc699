/*
 * Declares how an audio item picks among its sub-items, whether a sub-item is a clip or a nested
 * item, and small interfaces for registered components and singleton behaviours.
 */
namespace ClockStone
{
    public enum AudioPickSubItemMode
    {
        Disabled,
        Random,
        RandomNotSameTwice,
        Sequence,
        SequenceWithRandomStart,
        AllSimultaneously,
        TwoSimultaneously,
        StartLoopSequenceWithFirst,
        RandomNotSameTwiceOddsEvens
    }

    public enum AudioSubItemType
    {
        Clip,
        Item
    }

    public interface IRegisteredComponent
    {
        System.Type GetRegisteredComponentBaseClassType();
    }

    internal interface ISingletonMonoBehaviour
    {
        bool isSingletonObject { get; }
    }
}
