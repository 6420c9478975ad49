using System;

/// <summary>
/// The fields every profile saves, whatever the game: audio settings, the social opt-in, when the
/// player joined and which save layout the data follows. Games derive their own data from it.
/// </summary>
[Serializable]
public class CoreProfileData {
    public bool is_bg_music_enabled = true;
    public bool is_sfx_enabled = true;
    public float master_volume = 1f;
    public bool is_social_enabled;
    public double join_date; // unix seconds
    public int save_version;
}
