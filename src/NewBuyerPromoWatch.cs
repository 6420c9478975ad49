/*
 * Drives a button that opens the new buyer package dialog. Start and then Update, every 3 seconds,
 * deactivate the button for good once the profile has the gold doubler or the offer time has run
 * out. Otherwise the button fades out through its CanvasGroup while a TeleprinterMessage exists or
 * the packs and powder tutorial is incomplete, and fades back in when neither holds. It bounces
 * until opened, but only if the last view was more than 12 hours ago.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// Show the new buyer package promo manually as an alternative to advertisement
public class NewBuyerPromoWatch : MonoBehaviour
{
	public GameObject nbp_dialog;
	public AnimationCurve curve;
	
	/// <summary>
	/// Starts at 0, so the first Update runs the checks at once.
	/// </summary>
	private float next_visibility_test_ttl = 0;
	private Tween visibility_tween;
	private WarProfileModel profile;
	private Sequence bounce_seq;
	
	void Start()
	{
    profile = WarUtil.GetProfile();
    if (!TestActivation())
    {
      gameObject.SetActive(false);
      return;
    }
    
    GetComponent<Button>().onClick.AddListener(() =>
    {
      GameObject dialog = (GameObject)Instantiate (nbp_dialog);
      dialog.transform.SetParent (UnityUtil.GetRootCanvas().transform, false);
      dialog.GetComponent<IAPInterstitial> ().Init (WarIAPHandler.nbp_id);
      dialog.GetComponent<Dialog> ().Open ();
      
      // Opening the dialog stops the bounce and stores the view time that the 12-hour check reads.
      bounce_seq.Kill (true);
      PPAnalytics.View("nbp_ad_above_map");
      
      profile.data.last_nbp_interstitial_view_time = Util.ToUnixEpoch (DateTime.Now);
      profile.SaveLocal();
    });
    
    // 12*3600 is 43200 seconds; a stored time of 0 always passes.
    if( Util.ToUnixEpoch(DateTime.Now) - 12*3600 > profile.data.last_nbp_interstitial_view_time )
    {
      bounce_seq = DOTween.Sequence ();
      // SetRelative makes the 5-unit move an offset from the current Y, and the curve shapes its
      // ease; loops of -1 repeat it forever.
      bounce_seq.Append (GetComponent<RectTransform> ().DOAnchorPosY (5f, 0.75f).SetEase (curve).SetRelative().SetTarget(this));
      bounce_seq.SetDelay (0.5f);
      bounce_seq.SetLoops (-1);
      bounce_seq.SetTarget (this);
    }
	}

  bool TestActivation(){
	  if (profile.data.has_gold_doubler) return false; // does not need the ad
	  if (profile.GetNBPTimeRemaining() <= 0f) return false; // offer expired
	  return true;	  
  }
  
  bool TestVisibility()
  {
    // FindObjectOfType scans the scene, one reason the checks run only every 3 seconds.
    bool is_opponent_dialog_up = FindObjectOfType<TeleprinterMessage>() != null;
    return !is_opponent_dialog_up && profile.data.has_completed_packs_and_powder_tut;
  }
	
	void Update()
	{
	  next_visibility_test_ttl -= Time.deltaTime;
	  if( next_visibility_test_ttl <= 0f )
    {
      if( !TestActivation() )
      {
        gameObject.SetActive( false );
        return;
      }
  	  if( !TestVisibility() )
  	  {
  	    // The running fade is killed before a new one starts, so two fades never drive the alpha
  	    // at once.
  	    if( visibility_tween != null )
  	      visibility_tween.Kill(false);
        visibility_tween = GetComponent<CanvasGroup>().DOFade(0f, 0.25f);
      }
      else{
        if( visibility_tween != null )
          visibility_tween.Kill(false);
        visibility_tween = GetComponent<CanvasGroup>().DOFade(1f, 0.25f);
      }
      next_visibility_test_ttl = 3f;
    }
	}
}
