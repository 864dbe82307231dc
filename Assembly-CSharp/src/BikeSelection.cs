/*
 * Runs the bike picker: one model from bikeModels is shown at a time and the arrows slide between
 * neighbours. Each bike is either selected, which loads the level for the current game type, or
 * unlocked by purchase or by watching enough rewarded videos. Unlock state is saved in PlayerPrefs
 * as BikeStatus_N and reward counts as rewarsdOfPlayer_N, where N is the 1-based bike number,
 * while count and remainingNumOfRewards use 0-based indices. The static selectedItem survives
 * scene loads, so the picker reopens on the last bike. The rewarded-ad close event is subscribed
 * in Start and removed in OnDestroy.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BikeSelection : MonoBehaviour
{
	public Transform selectBike, watchAdButton, buyBike;
	public RawImage loading;
    /// <summary>
    /// Index of the bike on screen; every PlayerPrefs key built from it adds 1.
    /// </summary>
    int count;
    /// <summary>
    /// Held while a slide coroutine runs, so arrow taps during an animation are ignored.
    /// </summary>
    bool isButtonPressed;
	public Transform[] bikeModels;

	public RawImage rightButton;
	public RawImage leftButton;

	Transform currentImgRT;
	Transform targetImgRT;

	/// <summary>
	/// Local x positions where sliding models enter and leave; actualPosition keeps the resting
	/// spot taken from the first model.
	/// </summary>
	float leftXPos;
	float rightXPos;
    Vector3 actualPosition;

	public static int selectedItem;

	public static BikeSelection instance;
    public Transform nextLevelLoading;

    public static string TOTAL_BIKES_UNLCOKED;
    public static int MAX_BIKES_TO_UNLOCK;

    public int numberOfRewardsToUnlock = 3;
    /// <summary>
    /// 1-based number of the bike an ad was started for, so the reward goes to that bike even if
    /// the player browses while the ad plays.
    /// </summary>
    static int bikeToUnlock;
    int[] remainingNumOfRewards;
    public Text remainingRewardsText;
    public RectTransform rewardAlert;
    string rewarsdOfPlayer = "rewarsdOfPlayer_";
    /// <summary>
    /// Set to 1 while the ad-not-ready alert is showing, so repeated taps do not restart it.
    /// </summary>
    int inProgress=0;
    public static int isAlertActived;
    void Awake()
	{
		instance = this;
        TOTAL_BIKES_UNLCOKED = "countUnLockBikes";
         MAX_BIKES_TO_UNLOCK = 6;
        rewarsdOfPlayer = "rewarsdOfPlayer_";
        // bikeModels is read here, so it must be set in the inspector; there is one reward slot
        // per model.
        remainingNumOfRewards = new int[bikeModels.Length];

        rewardAlert.gameObject.SetActive(false);
        isAlertActived = 0;
    }
    void Start()
    {

        // Starts at 1 because the first bike is unlocked on first run; any bike whose saved count
        // has reached the threshold is marked unlocked. For example, threshold 3 and
        // rewarsdOfPlayer_4 = 3 set BikeStatus_4 to 1.
        for(int i=1;i< remainingNumOfRewards.Length; i++)
        {
            remainingNumOfRewards[i] = PlayerPrefs.GetInt(rewarsdOfPlayer + (i+1));
            if (remainingNumOfRewards[i] >= numberOfRewardsToUnlock)
            {
                if(PlayerPrefs.GetInt("BikeStatus_" + (i + 1)) != 1)
                {
                    PlayerPrefs.SetInt("BikeStatus_" + (i + 1), 1);
                }
            }
        }


        // Paired with the removal in OnDestroy so the static event stops calling into this picker
        // once it is destroyed.
        GoogleMobileAd.OnRewardedVideoAdClosed += OnAdRewarded;
		leftXPos = -15f;
		rightXPos = 15f;
        actualPosition = bikeModels[0].localPosition;
        // First launch only: lock every bike, unlock bike 1, then set the flag so this never
        // repeats.
        if(PlayerPrefs.GetInt("FistTimeFlagFobBike") == 0)
        {
            for (int i = 1; i <= bikeModels.Length; i++)
            {

                PlayerPrefs.SetInt("BikeStatus_" + i, 0);

            }
            PlayerPrefs.SetInt("BikeStatus_" + 1, 1);

            PlayerPrefs.SetInt("FistTimeFlagFobBike", 1);

        }
       
        // Reopens on the remembered bike, showing only that model and the button set for its lock
        // state.
        count = selectedItem;
        for (int i = 0; i < bikeModels.Length; i++)
        {
            if (i == selectedItem)
            {
                bikeModels[i].gameObject.SetActive(true);

                if (PlayerPrefs.GetInt("BikeStatus_" + (selectedItem + 1)) != 0)
                {
                    showSelectButton(true);

                }
                else
                {
                    showSelectButton(false);

                }

            }

            else
            {
                bikeModels[i].gameObject.SetActive(false);
            }
        }
        loading.gameObject.SetActive(false);
        nextLevelLoading.gameObject.SetActive(false);

    }

    void Update()
    {
        // Rewards still needed for the bike on screen; for example, threshold 3 with 1 reward
        // watched shows 2.
        remainingRewardsText.text = ""+(numberOfRewardsToUnlock-remainingNumOfRewards[count]);

        // Arrows hide at the ends of the list, and the activeSelf checks avoid calling SetActive
        // every frame. With 6 models the right arrow shows for indices 0–4 and hides at 5.
        if (count <= 0 && leftButton.gameObject.activeSelf)
        {
            leftButton.gameObject.SetActive(false);
        }
        else if (count >= 1 && !leftButton.gameObject.activeSelf)
        {
            leftButton.gameObject.SetActive(true);
        }

        if (count >= 0 && count <= bikeModels.Length-2 && !rightButton.gameObject.activeSelf)
        {
            rightButton.gameObject.SetActive(true);
        }
        else if (count >= bikeModels.Length-1 && rightButton.gameObject.activeSelf)
        {
            rightButton.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Unlocked bikes get the select button and locked ones get buy and watch-ad, never both sets.
    /// </summary>
    public void showSelectButton(bool toggle)
    {
        selectBike.gameObject.SetActive(toggle);
        buyBike.gameObject.SetActive(!toggle);
        watchAdButton.gameObject.SetActive(!toggle);
    }

    public void onSelectedBike()
    {
        print(PlayerPrefs.GetInt("BikeStatus_" + (count + 1)));
        if(ButtonHandler.instance != null)
        {
            ButtonHandler.instance.playButtonSound();
        }
        // Unlocked: show the loading overlay, load the scene for the game type and record the
        // choice. Locked: start a purchase for the 1-based bike number unless a request is already
        // pending.
        if (PlayerPrefs.GetInt("BikeStatus_" + (count + 1)) != 0)
        {
            nextLevelLoading.gameObject.SetActive(true);
            if (GameManager.gameType == GameManager.GameType.racing)
            {
                Application.LoadLevel("level" + ScrollLevel.selectedLevel);
            }
            else if (GameManager.gameType == GameManager.GameType.endless)
            {
                Application.LoadLevel("Endless");
            }
            else if (GameManager.gameType == GameManager.GameType.Challenge)
            {
                Application.LoadLevel("MP_Level_" + ScrollLevel.selectedLevel);
            }
            selectedItem = count;

        }
        else
        {
            if(JCBridge.inAppRequest == 0)
            {
                JCBridge.BuyInAppNumber(count + 1);
             
                print("buy bike "+(count+1));
            }
        }
      

    }

    void PopUpAlert(int num)
    {

        print("num " + num);
      

        // The position is saved and restored so only the scale resets; the alert then grows from
        // zero over 0.5 s, and DisableAlert1 shrinks it after 3 s.
        Vector3 pos = rewardAlert.position;
        iTween.Stop(rewardAlert.gameObject);
        rewardAlert.localScale = Vector3.zero;
        rewardAlert.position = pos;

        iTween.ScaleTo(rewardAlert.gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.5f, "easeType", iTween.EaseType.easeOutBack));

        rewardAlert.gameObject.SetActive(true);

        StartCoroutine("DisableAlert1");

    }

    public void DisableUnlockAlert()
    {
        ButtonHandler.instance.playButtonSound();
        // Hides the parent's backdrop image and shrinks the alert, clearing both flags so another
        // alert can open.
        rewardAlert.parent.GetComponent<RawImage>().enabled = false;
        iTween.ScaleTo(rewardAlert.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easeType", iTween.EaseType.easeInBack));
        inProgress = 0;
        isAlertActived = 0;
    }

    private static bool _allowRewardVideoToLoad = true;
    /// <summary>
    /// The backing field is never assigned in this class, so this returns true.
    /// </summary>
    public static bool AllowRewardVideoToLoad
    {
        get
        {
            return _allowRewardVideoToLoad;
        }
    }

    public void CountBikesUnlock()
	{
        
    }

    public void rightButtonClicked()
    {
        // Acts only when no slide is running and a next bike exists; selectedItem is updated at
        // once so leaving the scene keeps the new choice.
        if (isButtonPressed == false && count < bikeModels.Length - 1)
        {
            if (ButtonHandler.instance != null)
            {
                ButtonHandler.instance.playButtonSound();
            }
            count++;
            selectedItem = count;
            isButtonPressed = true;
            StartCoroutine(moveTowardsRight());
            if (PlayerPrefs.GetInt("BikeStatus_" + (count+1)) != 0)
            {
                print("Active");
                selectBike.gameObject.SetActive(true);
                buyBike.gameObject.SetActive(false);
                watchAdButton.gameObject.SetActive(false);
            }
            else
            {
                selectBike.gameObject.SetActive(false);
                buyBike.gameObject.SetActive(true);
                watchAdButton.gameObject.SetActive(true);
            }
        }
    }

    public void leftButtonClicked()
    {
        // Mirror of rightButtonClicked, bounded at index 0.
        if (isButtonPressed == false && count >= 1)
        {
            if (ButtonHandler.instance != null)
            {
                ButtonHandler.instance.playButtonSound();
            }
            count--;
            selectedItem = count;
            print("bike num "+ count);
            isButtonPressed = true;
            StartCoroutine(moveTowardsLeft());
            if (PlayerPrefs.GetInt("BikeStatus_" + (count + 1)) != 0)
            {
                print("Active");
                selectBike.gameObject.SetActive(true);
                buyBike.gameObject.SetActive(false);
                watchAdButton.gameObject.SetActive(false);

            }
            else
            {
                selectBike.gameObject.SetActive(false);
                buyBike.gameObject.SetActive(true);
                watchAdButton.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Hides the shown model before loading the first scene, while selectedItem keeps its index for
    /// the next visit.
    /// </summary>
    public void onBack()
    {
        if (ButtonHandler.instance != null)
        {
            ButtonHandler.instance.playButtonSound();
        }
        bikeModels[selectedItem].gameObject.SetActive(false);
        loading.gameObject.SetActive(true);
        Application.LoadLevel("FirstScene");
    }

    /// <summary>
    /// The previous model (count−1) moves out to x 15 while the new one, placed at x −15, moves to
    /// the resting x starting 0.1 s later (0.25 × 0.4), and all other models are hidden. The lock
    /// is released 0.35 s after that, about 0.45 s in total.
    /// </summary>
    IEnumerator moveTowardsRight()
    {
        float dur = 0.25f;
        for (int i = 0; i < bikeModels.Length; i++)
        {
            if (i == (count - 1) || i == count)
            {
                if (i == count)
                {

                    bikeModels[count].gameObject.SetActive(true);
                    targetImgRT = bikeModels[count];
                    targetImgRT.localPosition = new Vector3(leftXPos, targetImgRT.localPosition.y, targetImgRT.localPosition.z);
                    print("targetImgRT.localPosition.y " + targetImgRT.localPosition.y);
                }
                else
                {
                    bikeModels[count - 1].gameObject.SetActive(true);
                    currentImgRT = bikeModels[count - 1];
                }
            }
            else
            {
                bikeModels[i].gameObject.SetActive(false);
            }
        }

        iTween.MoveTo(currentImgRT.gameObject, iTween.Hash("position", new Vector3(rightXPos, currentImgRT.localPosition.y, currentImgRT.localPosition.z), "isLocal", true,
            "time", dur,
            "easeType", iTween.EaseType.linear));

        yield return new WaitForSeconds(dur * 0.4f);
        iTween.MoveTo(targetImgRT.gameObject, iTween.Hash("position", new Vector3(actualPosition.x, targetImgRT.localPosition.y, targetImgRT.localPosition.z), "isLocal", true,
       "time", dur,
       "easeType", iTween.EaseType.linear));

        yield return new WaitForSeconds(dur + 0.1f);

        isButtonPressed = false;
    }

    /// <summary>
    /// Runs when a rewarded video closes, and only a Rewarded status counts. bikeToUnlock is
    /// 1-based, hence the −1 index. Reaching the threshold unlocks the bike and shows select;
    /// otherwise the new count is saved.
    /// </summary>
    void OnAdRewarded()
    {

        if(JCBridge.rewardVideoStatus == JCBridge.RewardVideoStatus.Rewarded)
        {
            Debug.Log("bikeToUnlock "+ bikeToUnlock);
            remainingNumOfRewards[bikeToUnlock-1]++;
            watchAdButton.gameObject.SetActive(true);
            if (remainingNumOfRewards[bikeToUnlock-1] >= numberOfRewardsToUnlock)
            {
                PlayerPrefs.SetInt("BikeStatus_" + bikeToUnlock, 1);
                instance.showSelectButton(true);
            }
            else
            {
                PlayerPrefs.SetInt(rewarsdOfPlayer + bikeToUnlock, remainingNumOfRewards[bikeToUnlock-1]);

                if (GoogleMobileAd.IsRewardedVideoReady)
                {
                    
                    watchAdButton.gameObject.SetActive(true);
                }
                
            }
            
        }else if(JCBridge.rewardVideoStatus == JCBridge.RewardVideoStatus.Falied)
        {

        }
        // Reset so a later close event without a fresh reward is not counted again.
        JCBridge.rewardVideoStatus = JCBridge.RewardVideoStatus.None;
    }


   

    public void OnWatchRewardAd()
    {
        // With an ad ready, remember which bike it is for and launch it; otherwise show the
        // not-ready alert, at most one at a time.
        if (GoogleMobileAd.IsRewardedVideoReady)
        {
            ButtonHandler.instance.playButtonSound();
            bikeToUnlock = count + 1;
            Debug.Log("....bikeToUnlock " + bikeToUnlock);
            JCBridge.LaunchRewardVideoAd();
            Debug.Log("WatchVideo");
        }
        else
        {
            if(inProgress == 0)
            {
                ButtonHandler.instance.playButtonSound();
                inProgress = 1;
                PopUpAlert(1);
            }
            
        }
        
       
        
    }

    /// <summary>
    /// Mirror of moveTowardsRight: the previous model (count+1) leaves to x −15 and the new one
    /// enters from x 15.
    /// </summary>
    IEnumerator moveTowardsLeft()
    {
        float dur = 0.25f;
        for (int i = 0; i < bikeModels.Length; i++)
        {
            if (i == (count + 1) || i == count)
            {
                if (i == count)
                {

                    bikeModels[count].gameObject.SetActive(true);
                    targetImgRT = bikeModels[count];
                    targetImgRT.localPosition = new Vector3(rightXPos, targetImgRT.localPosition.y, targetImgRT.localPosition.z);
                }
                else
                {
                    bikeModels[count + 1].gameObject.SetActive(true);
                    currentImgRT = bikeModels[count + 1];
                }
            }
            else
            {
                bikeModels[i].gameObject.SetActive(false);
            }
        }

        iTween.MoveTo(currentImgRT.gameObject, iTween.Hash("position", new Vector3(leftXPos, currentImgRT.localPosition.y, currentImgRT.localPosition.z), "isLocal", true,
            "time", dur,
            "easeType", iTween.EaseType.linear));

        yield return new WaitForSeconds(dur * 0.4f);
        iTween.MoveTo(targetImgRT.gameObject, iTween.Hash("position", new Vector3(actualPosition.x, targetImgRT.localPosition.y, targetImgRT.localPosition.z), "isLocal", true,
       "time", dur,
       "easeType", iTween.EaseType.linear));

        yield return new WaitForSeconds(dur + 0.1f);

        isButtonPressed = false;
    }


    IEnumerator DisableAlert1()
    {
        yield return new WaitForSeconds(3f);
        print("DisableAlert1");
        iTween.ScaleTo(rewardAlert.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easeType", iTween.EaseType.easeInBack));
        inProgress = 0;

    }


    private void OnDestroy()
    {
        GoogleMobileAd.OnRewardedVideoAdClosed -= OnAdRewarded;
        print("destroy");
    }
}
