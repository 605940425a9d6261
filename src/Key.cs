/// <summary>
/// Names under which Data stores each setting in PlayerPrefs; renaming one leaves the values saved
/// under the old name unread.
/// </summary>
public static class Key
{
    public static string controls = "controls";
    public static string language = "Language";

    public static string music = "Music";
    public static string sfx = "SFX";
    public static string sensitivityX = "SensitivityX";
    public static string sensitivityY = "SensitivityY";

    public static string initialized = "initialized";

    public static string notifications = "notifications";
}
