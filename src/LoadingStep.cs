/// <summary>
/// Loading steps in the order they run. LoadingNode reaches the next step by adding 1, so the
/// values must stay consecutive.
/// </summary>
public enum LoadingStep
{
    StepNone,
    StepInitSDK,
    StepLoadInitAsset,
    StepShowLabel,
    StepCheckLocalData,
    StepLogin,
    StepCheckGuide,
    StepCheckFacebookFriends,
    StepInitScene,
    StepReplaceScene,
    StepFinish
}

/// <summary>
/// Begin runs the current step, Waiting idles until the step completes, Complete moves on.
/// </summary>
public enum LoadingStepStatus
{
    LoadingStepBegin,
    LoadingStepWaiting,
    LoadingStepComplete
}
