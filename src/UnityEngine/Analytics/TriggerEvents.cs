/*
 * Declares enumerations naming trigger kinds, lifecycle moments and comparison operators. It holds
 * named values only, with no behavior.
 */
using UnityEngine;

namespace UnityEngine.Analytics
{
    public enum TriggerType
    {
        Lifecycle,
        External,
        Timer,
        ExposedMethod
    }

    public enum TriggerLifecycleEvent
    {
        /// <summary>
        /// None is the first member, so it has value 0 and is the default of any unset
        /// TriggerLifecycleEvent.
        /// </summary>
        None,
        Awake,
        Start,
        OnEnable,
        OnDisable,
        OnApplicationPause,
        OnApplicationUnpause,
        OnDestroy
    }

    public enum TriggerOperator
    {
        Equals,
        DoesNotEqual,
        IsGreaterThan,
        IsGreaterThanOrEqualTo,
        IsLessThan,
        IsLessThanOrEqualTo,
        IsBetween,
        IsBetweenOrEqualTo
    }

}
