/// <summary>
/// Build indices of the tutorial scenes: each value is compared with Application.loadedLevel.
/// </summary>
public enum ENUM_TUTORIAL_SCENE
{
    TUTORIAL_SCENE_3 = 3,
    TUTORIAL_SCENE_4 = 4,
    TUTORIAL_SCENE_5 = 5,
    TUTORIAL_SCENE_6 = 6,
    TUTORIAL_SCENE_7 = 7,
    TUTORIAL_SCENE_8 = 8,
    TUTORIAL_SCENE_9 = 9,
    TUTORIAL_SCENE_10 = 10
}
