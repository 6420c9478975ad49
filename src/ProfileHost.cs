using UnityEngine;

/// <summary>
/// Sits on the object tagged "profile" and owns the player's profile: it creates the model in
/// Awake, so that others can read it from their own Awake or Start, loads the saved profile or
/// starts a new one, and steps the model every frame.
/// </summary>
public class ProfileHost<Model, Data> : MonoBehaviour
    where Model : ProfileModel<Data>, new()
    where Data : CoreProfileData, new() {

    public Model model;

    void Awake() {
        this.model = new Model();
        // A missing, unreadable or tampered save starts a new profile.
        if (!this.model.LoadLocal()) {
            this.model.Reset();
        }
        this.model.ActivateConfiguration();
    }

    void Update() {
        this.model.Step(Time.deltaTime);
    }
}
