using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using DG.Tweening;

public class LoadingScreen : MonoBehaviour {
    public GameObject canvas_go;
    public Image overlay;
    public Image bg;
    public RectTransform progress_bar;

    AsyncOperation scene_loader;
    List<float> progress_samples = new List<float>();
    public float window = 3f;
    bool has_rescaled_root;
    bool started_destroy;

    void Start() {
        // Begin the loading process.
        scene_loader = SceneManager.LoadSceneAsync("play", LoadSceneMode.Additive);

        // Smooth the progress bar over a window.
        float num_samples = window / Time.fixedDeltaTime;
        // The buffer is seeded with zeros so the bar starts at 0 and rises gradually; with a 3s
        // window and 0.02s fixed step that is 150 samples.
        for(int i = 0; i < num_samples; i++) {
            progress_samples.Add(0);
        }
    }

    void Update() {
        // Update our rolling average
        progress_samples.Add(scene_loader.progress);
        // One sample is added and one removed each frame, so the buffer stays the same size. It is
        // filled every frame, not every fixed step, so the real smoothing time depends on frame
        // rate.
        progress_samples.RemoveAt(0);

        float smoothed_progress = progress_samples.Average();
        progress_bar.anchorMax = new Vector2(smoothed_progress, 0);

        // Rescale the screen to match what the menu was last displayed as.
        if (scene_loader.isDone && !has_rescaled_root) {
            float parent_uniform_scale = transform.localScale.x;
            UnityUtil.GetRoot().transform.localScale = new Vector3(parent_uniform_scale, parent_uniform_scale, 1);
            has_rescaled_root = true;
        }

        // Remove the loading screen itself.
        const float end_dur = 0.5f;
        // Waits both for the smoothed average to catch up and for the load to finish;
        // started_destroy stops the fade from being started again on later frames.
        if (smoothed_progress > 0.99f && scene_loader.isDone && !started_destroy) {
            overlay.DOFade(1f, end_dur).OnComplete(() => {
                // Set the progress bar color to the background color so the loading screen fades out seamlessly. 
                bg.color = Color.black;
                progress_bar.GetComponent<Image>().color = Color.black;
                canvas_go.GetComponent<CanvasGroup>().DOFade(0f, 0.25f).OnComplete(() => {
                    Destroy(canvas_go);
                    Destroy(gameObject);
                });
            });

            started_destroy = true;
        }
    }
}
