using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// A saved player profile: the data, the settings every game has (music, sound, social), and
/// saving and loading it under Application.persistentDataPath in a file named after the profile.
///
/// The file holds the data as JSON together with a validation hash (HMAC-SHA256, keyed by the
/// profile name) of the values GetValidatableFieldValues returns; with encryption the JSON is
/// encrypted with AES (key from the profile name, a new random IV in front of every save). A save
/// whose hash doesn't match, or that can't be read, is not loaded.
/// </summary>
public class ProfileModel<Data> where Data : CoreProfileData, new() {
    public Data data;

    readonly string name;
    readonly bool do_encryption;

    class SaveFile {
        public Data data;
        public string validation;
    }

    public ProfileModel(string name, bool do_encryption) {
        this.name = name;
        this.do_encryption = do_encryption;
        this.data = new Data();
    }

    public virtual void Step(float dt) {
    }

    /// <summary>
    /// Starts a new profile: fresh data, joined now.
    /// </summary>
    public virtual void Reset() {
        this.data = new Data();
        this.data.join_date = Util.ToUnixEpoch(DateTime.Now);
        this.data.save_version = 1;
    }

    /// <summary>
    /// Applies the saved settings once the profile is loaded or new.
    /// </summary>
    public virtual void ActivateConfiguration() {
    }

    /// <summary>
    /// The values kept from being edited by hand: a save whose values don't match its hash is
    /// rejected on load.
    /// </summary>
    protected virtual List<string> GetValidatableFieldValues() {
        return new List<string>();
    }

    public void SaveLocal() {
        var save = new SaveFile {
            data = this.data,
            validation = ComputeValidation(),
        };
        byte[] bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(save));
        if (do_encryption) {
            bytes = Encrypt(bytes);
        }
        File.WriteAllBytes(GetSavePath(), bytes);
    }

    /// <summary>
    /// Loads the saved profile; false, leaving data as it was, when there is none or it is
    /// unreadable or fails validation.
    /// </summary>
    public bool LoadLocal() {
        string path = GetSavePath();
        if (!File.Exists(path)) {
            return false;
        }

        SaveFile save;
        try {
            byte[] bytes = File.ReadAllBytes(path);
            if (do_encryption) {
                bytes = Decrypt(bytes);
            }
            save = JsonConvert.DeserializeObject<SaveFile>(Encoding.UTF8.GetString(bytes));
        } catch (Exception e) {
            Debug.LogWarning("Profile '" + name + "': save unreadable (" + e.Message + ")");
            return false;
        }
        if (save == null || save.data == null) {
            Debug.LogWarning("Profile '" + name + "': save unreadable");
            return false;
        }

        var previous = this.data;
        this.data = save.data;
        if (save.validation != ComputeValidation()) {
            Debug.LogWarning("Profile '" + name + "': save failed validation");
            this.data = previous;
            return false;
        }
        return true;
    }

    public bool IsSFXEnabled() {
        return data.is_sfx_enabled;
    }

    public bool IsBGMusicEnabled() {
        return data.is_bg_music_enabled;
    }

    // Muting the channel is up to the caller.
    public void SetSFXEnabled(bool enabled, bool persist) {
        data.is_sfx_enabled = enabled;
        if (persist) {
            SaveLocal();
        }
    }

    public void SetBGMusicEnabled(bool enabled, bool persist) {
        data.is_bg_music_enabled = enabled;
        if (persist) {
            SaveLocal();
        }
    }

    public bool IsSocialEnabled() {
        return data.is_social_enabled;
    }

    /// <summary>
    /// Enabling signs the local user in first and is enabled only if that succeeds; on_complete
    /// gets whether social ended up as asked.
    /// </summary>
    public void EnableSocial(bool enable, bool persist, Action<bool> on_complete) {
        if (!enable) {
            data.is_social_enabled = false;
            if (persist) {
                SaveLocal();
            }
            on_complete?.Invoke(true);
            return;
        }

        Social.localUser.Authenticate((bool is_success) => {
            data.is_social_enabled = is_success;
            if (persist) {
                SaveLocal();
            }
            on_complete?.Invoke(is_success);
        });
    }

    string GetSavePath() {
        return Path.Combine(Application.persistentDataPath, name + ".sav");
    }

    string ComputeValidation() {
        byte[] values = Encoding.UTF8.GetBytes(string.Join("\n", GetValidatableFieldValues()));
        using (var hmac = new HMACSHA256(DeriveKey("validation"))) {
            return Convert.ToBase64String(hmac.ComputeHash(values));
        }
    }

    byte[] DeriveKey(string purpose) {
        using (var sha = SHA256.Create()) {
            return sha.ComputeHash(Encoding.UTF8.GetBytes(purpose + ":" + name));
        }
    }

    // The IV goes in front of the encrypted bytes.
    byte[] Encrypt(byte[] plain) {
        using (var aes = Aes.Create()) {
            aes.Key = DeriveKey("encryption");
            aes.GenerateIV();
            using (var encryptor = aes.CreateEncryptor()) {
                byte[] encrypted = encryptor.TransformFinalBlock(plain, 0, plain.Length);
                return aes.IV.Concat(encrypted).ToArray();
            }
        }
    }

    byte[] Decrypt(byte[] bytes) {
        using (var aes = Aes.Create()) {
            int iv_length = aes.BlockSize / 8;
            aes.Key = DeriveKey("encryption");
            aes.IV = bytes.Take(iv_length).ToArray();
            using (var decryptor = aes.CreateDecryptor()) {
                return decryptor.TransformFinalBlock(bytes, iv_length, bytes.Length - iv_length);
            }
        }
    }
}
