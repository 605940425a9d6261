/*
 * Stores settings and progress in PlayerPrefs behind typed static properties keyed by Key.
 * Unwritten float and int keys read as zero, so Initialize sets the volumes and sensitivities
 * once. It then stores an initialized flag that makes later calls return early. Map and
 * notification flags are bools under keys built from their names.
 */
using UnityEngine;

public static class Data
{
    /// <summary>
    /// Tipo de los controles
    /// </summary>
    public static Controls controls
    {
        // Stored as the enum's int value; an unwritten key reads as 0.
        get { return (Controls)GetInt(Key.controls); }
        set { SetInt(Key.controls, (int)value); }
    }

    /// <summary>
    /// Idioma del juego
    /// </summary>
    public static int language
    {
        get { return GetInt(Key.language); }
        set { SetInt(Key.language, value); }
    }

    /// <summary>
    /// Sensibilidad del Mouse - Eje X
    /// </summary>
    public static float sensitivityX
    {
        get { return GetFloat(Key.sensitivityX); }
        set { SetFloat(Key.sensitivityX, value); }
    }

    /// <summary>
    /// Sensibilidad del Mouse - Eje Y
    /// </summary>
    public static float sensitivityY
    {
        get { return GetFloat(Key.sensitivityY); }
        set { SetFloat(Key.sensitivityY, value); }
    }

    /// <summary>
    /// Volumen de Música
    /// </summary>
    public static float music
    {
        get { return GetFloat(Key.music); }
        set { SetFloat(Key.music, value); }
    }

    /// <summary>
    /// Volumen de SFX
    /// </summary>
    public static float sfx
    {
        get { return GetFloat(Key.sfx); }
        set { SetFloat(Key.sfx, value); }
    }

    public static bool initialized
    {
        get { return GetBool(Key.initialized, false); }
        set { SetBool(Key.initialized, value); }
    }

    /// <summary>
    /// Establece los valores por primera vez.
    /// </summary>
    public static void Initialize()
    {
        // Once the flag is saved, settings the player has changed are not overwritten.
        if (initialized)
        {
            return;
        }

        music = 1.0f;
        sfx = 1.0f;
        sensitivityX = 5.0f;
        sensitivityY = 5.0f;

        SetMap("Map 1", true);

        // Written last, so if a step above throws, the defaults are applied again next time.
        initialized = true;
    }

    public static float GetFloat(string key)
    {
        return PlayerPrefs.GetFloat(key);
    }
    public static void SetFloat(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
    }

    public static int GetInt(string key)
    {
        return PlayerPrefs.GetInt(key);
    }
    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static bool GetBool(string key, bool defaultValue = false)
    {
        return PlayerPrefsX.GetBool(key, defaultValue);
    }
    public static void SetBool(string key, bool value)
    {
        PlayerPrefsX.SetBool(key, value);
    }

    public static bool GetMap(string map)
    {
        // The map name itself is the key; an unset map reads false.
        return GetBool(string.Format("{0}", map));
    }
    public static void SetMap(string map, bool value)
    {
        SetBool(string.Format("{0}", map), value);
    }

    public static bool GetNotification(string name)
    {
        // Names never written read as true; each key is the name prefixed with "Notif".
        return GetBool(string.Format("Notif{0}", name), true);
    }
    public static void SetNotification(string name, bool value)
    {
        SetBool(string.Format("Notif{0}", name), value);
    }
}
