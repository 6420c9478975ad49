/*
 * Shows the profile's gold, gunpowder and energy, subscribing to the profile's change events in
 * Start and unsubscribing in OnDestroy so the events stop calling into a destroyed HUD. Each
 * change rewrites its text and plays a pickup clip only when the delta is positive. Gold and
 * gunpowder changes also punch-scale their parent panel.
 */
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

public class HUD : MonoBehaviour {
    public Text gold_value;
    public Text gunpowder_value;
    public Text energy_value;
    public RectTransform energy_bar;

    public AudioClip gold_get_clip;
    public AudioClip gunpowder_get_clip;
    public AudioClip rations_get_clip;

    void Start() {
        WarProfileModel profile = WarUtil.GetProfile();

        profile.on_change_energy += OnChangeEnergyListener;
        profile.on_change_gold += OnChangeGoldListener;
        profile.on_change_gunpowder += OnChangeGunpowderListener;

        // Initial values are written without going through SetGold or SetGunpowder, so no tween
        // plays on start.
        SetEnergy(profile.data.energy);
        gold_value.text = profile.data.gold.ToString();
        gunpowder_value.text = profile.data.gunpowder.ToString();
    }

    void OnDestroy() {
        WarProfileModel profile = WarUtil.GetProfile();
        profile.on_change_energy -= OnChangeEnergyListener;
        profile.on_change_gold -= OnChangeGoldListener;
        profile.on_change_gunpowder -= OnChangeGunpowderListener;
    }

    void OnChangeEnergyListener(int delta,int energy) {
        SetEnergy(energy);
        if (delta > 0) {
            UnityUtil.GetRoot().GetComponent<AudioPlayer>().Play(rations_get_clip);
        }
    }

    void OnChangeGoldListener(int delta,int gold) {
        SetGold(gold);
        if (delta > 0) {
            UnityUtil.GetRoot().GetComponent<AudioPlayer>().Play(gold_get_clip);
        }
    }

    void OnChangeGunpowderListener(int delta,int gunpowder) {
        SetGunpowder(gunpowder);
        if (delta > 0) {
            UnityUtil.GetRoot().GetComponent<AudioPlayer>().Play(gunpowder_get_clip);
        }
    }

    void SetEnergy(int energy) {
        WarProfileModel profile = WarUtil.GetProfile();
        energy_value.text = energy.ToString() + "/" + profile.GetMaxPVEEnergy();
        // The bar's horizontal anchor is the fill fraction. For example, 30 energy with a maximum
        // of 60 gives anchorMax.x = 0.5.
        energy_bar.anchorMax = new Vector2((float)energy / profile.GetMaxPVEEnergy(),0.5f);
    }

    void SetGold(int value) {
        ApplyStandardFieldTween(gold_value.transform.parent.GetComponent<RectTransform>());

        gold_value.text = value.ToString();
    }

    void SetGunpowder(int value) {
        ApplyStandardFieldTween(gunpowder_value.transform.parent.GetComponent<RectTransform>());
        gunpowder_value.text = value.ToString();
    }

    Tweener ApplyStandardFieldTween(RectTransform rect_transform) {
        // Returns null while a tween is already running on the panel, so rapid changes do not
        // stack punches.
        if (DOTween.IsTweening(rect_transform)) {
            return null;
        }

        // Punches the scale by half of one over 0.25 seconds, with vibrato 10 and elasticity 1.
        return rect_transform.DOPunchScale(Vector3.one / 2,0.25f,10,1.0f);
    }
}
