// The scenes of the game (engine data): the objects each scene holds, in build-index order, and the prefabs.
using FairyGUI;
using UnityEngine;

/// <summary>
/// Registers the scenes with the engine loop in build-index order (0 Start, 1 Loading, 2 Boot,
/// 3 Education) and the TrashManObject prefab. Used by the host and the tests.
/// </summary>
public static class Scenes {
    public static void Register() {
        EngineLoop.RegisterScene("Start", () => {
            new GameObject("StartController").AddComponent<StartController>();
        });
        EngineLoop.RegisterScene("Loading", () => {
            new GameObject("LoadingController").AddComponent<LoadingController>();
        });
        EngineLoop.RegisterScene("Boot", () => {
            new GameObject("TransitionController").AddComponent<TransitionController>();
        });
        EngineLoop.RegisterScene("Education", () => {
            // First, so that on unload it hands the teardown to EducationNode before
            // EducationController removes the UI packages.
            new GameObject("PretreatEducationController").AddComponent<PretreatEducationController>();
            // Found by name by EducationNode for the swipe trail.
            new GameObject("TouchObject").AddComponent<TrailRenderer>();
            new GameObject("TouchParticle").AddComponent<ParticleSystem>();
            // EducationController's Awake takes the UIPanel of its own object.
            var panel = new GameObject("UIPanel");
            panel.AddComponent<UIPanel>();
            panel.AddComponent<EducationController>();
        });
        EngineLoop.RegisterPrefab("TrashManObject", go => go.AddComponent<TrashMan>());
    }
}
