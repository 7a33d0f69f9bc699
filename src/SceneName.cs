/// <summary>
/// Scenes by build index, so a Scene's buildIndex casts straight to a name. Menu, DRAW and
/// EDUCATION all name the game scene (index 3); NONE is no scene.
/// </summary>
public enum SceneName
{
    NONE = -1,
    LOADING = 1,
    BOOT = 2,
    EDUCATION = 3,
    Menu = 3,
    DRAW = 3
}
