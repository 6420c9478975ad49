/*
 * Turns a button into a two-tap confirm. The first click swaps in the confirm view and starts a
 * countdown. A second click before it runs out fires on_confirm once, and expiry swaps the
 * original content back. Reset clears the callback and the latch so the button can be reused.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class ConfirmableButton : MonoBehaviour
{
    public delegate void OnConfirmFun();
    public OnConfirmFun on_confirm = () => { };

    public RectTransform content_container;
    public RectTransform confirm_container;
    public Image circle_timer;
    public float max_confirm_time;

    float confirm_time_remaining;
    bool has_confirmed;
	
	void Start()
    {
        this.confirm_container.Find("text").GetComponent<TMPro.TextMeshProUGUI>().text = ScriptLocalization.Get("CONFIRM_BUTTON");

        this.GetComponent<PPButton>().onClick.AddListener(() => {

            if(this.has_confirmed)
            {
                return;
            }

            // The remaining time starts at 0 and is set to -1 on expiry, so any click outside a
            // live countdown starts a new one. If max_confirm_time is 0 or less, a click never
            // reaches the confirm branch.
            if(this.confirm_time_remaining <= 0)
            {
                this.StartConfirmation();
            }
            else
            {
                this.EndConfirmation(do_confirm: true);
            }
        });
    }

    public void Reset()
    {
        this.on_confirm = () => { };
        this.has_confirmed = false;
        this.EndConfirmation(false);
    }

    void StartConfirmation()
    {
        this.confirm_time_remaining = this.max_confirm_time;
        this.confirm_container.gameObject.SetActive(true);
        this.content_container.gameObject.SetActive(false);
    }

    void EndConfirmation(bool do_confirm)
    {
        if (do_confirm == false)
        {
            this.confirm_time_remaining = -1;
            this.confirm_container.gameObject.SetActive(false);
            this.content_container.gameObject.SetActive(true);
        }
        else
        {
            // has_confirmed latches true: later clicks are ignored and Update stops the countdown,
            // so the confirm view stays up until Reset.
            this.has_confirmed = do_confirm;
            this.on_confirm();
        }
    }

    void Update()
    {
        if(this.confirm_time_remaining > 0 && this.has_confirmed == false)
        {
            this.confirm_time_remaining -= Time.deltaTime;
            // The fill shows the fraction left: a 3 s maximum with 1.5 s left gives 0.5.
            this.circle_timer.GetComponent<Image>().fillAmount = this.confirm_time_remaining / this.max_confirm_time;

            if(this.confirm_time_remaining <= 0)
            {
                this.EndConfirmation(do_confirm: false);
            }
        }
    }
}
