using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Applies the effects of in-app purchases. Each handler sets ownership flags in GlobalVariables
/// and writes matching PlayerPrefs keys. The ad-removal and full-game handlers also hide ad views
/// and move menu buttons.
/// </summary>
public class ShopManager : MonoBehaviour
{
    /// <summary>
    /// Each price holder needs at least two children and a parent carrying a Button. On purchase,
    /// child 1 is shown, child 0 is hidden and the parent Button is disabled.
    /// </summary>
    public GameObject allLevelsPriceHolder;
    public GameObject removeAdsPriceHolder;
    public GameObject allItemsPriceHolder;
    public GameObject fullGamePriceHolder;
    public Text specialOfferPriceText;

    public GameObject shopXButton;
    public GameObject soundButton;
    /// <summary>
    /// Pop-up shown after a purchase; RemoveAdsBought fills its image and name holders.
    /// </summary>
    public GameObject inappBoughtPopUp;
    public Image inappImageHolder;
    public Text inappNameHolder;
    public Sprite removeAdsInappIcon;
    public Sprite allLevelsInappIcon;
    public Sprite allItemsInappIcon;
    public Sprite fullGameInappIcon;

    void Awake()
    {
        // When ads are already removed, the sound button keeps its x but drops to y -100, and the
        // shop button is turned off. GameObject.Find only finds active objects, so "ButtonShop"
        // must be active in the scene or SetActive throws on the null result.
        if(GlobalVariables.removeAdsOwned)
        {
            soundButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(soundButton.GetComponent<RectTransform>().anchoredPosition.x, -100);
            GameObject.Find("ButtonShop").SetActive(false);
        }
        StartCoroutine(OpenMouth());
    }

    IEnumerator OpenMouth()
    {
        yield return new WaitForSeconds(0.01f);
    }

    public void RemoveAdsBought()
    {
        GlobalVariables.removeAdsOwned = true;
        PlayerPrefs.SetString("nemareklama", "tacno");
        PlayerPrefs.Save();

        // Child 1 becomes visible, child 0 is hidden and the parent button is disabled, so ad
        // removal cannot be bought again from this entry.
        removeAdsPriceHolder.transform.GetChild(1).gameObject.SetActive(true);
        removeAdsPriceHolder.transform.GetChild(0).gameObject.SetActive(false);
        removeAdsPriceHolder.transform.parent.GetComponent<Button>().enabled = false;
        
        // The shop X and sound buttons are moved only in MainScene; both go to y -100 and keep
        // their x.
        if (Application.loadedLevelName == "MainScene")
        {
            shopXButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(shopXButton.GetComponent<RectTransform>().anchoredPosition.x, -100);
            soundButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(soundButton.GetComponent<RectTransform>().anchoredPosition.x, -100);
        }

        GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMenu(inappBoughtPopUp);
        inappImageHolder.sprite = removeAdsInappIcon;
        inappNameHolder.text = "There are no ads in the game now!";

        ZenvirixCMS.Instance.HideBanner();

        // Every object tagged NativeAd must carry a FacebookNativeAd component; otherwise
        // GetComponent returns null and the call throws.
        GameObject[] nativeAds = GameObject.FindGameObjectsWithTag("NativeAd");
        for (int i = 0; i < nativeAds.Length; i++)
            nativeAds[i].GetComponent<FacebookNativeAd>().RemoveAdCompletly();

        // With ads now removed, owning levels and items too means every flag FullGameBought sets
        // is held, so the full game entry is marked as bought as well.
        if (GlobalVariables.allLevelsOwned && GlobalVariables.allItemsOwned)
        {
            fullGamePriceHolder.transform.GetChild(1).gameObject.SetActive(true);
            fullGamePriceHolder.transform.GetChild(0).gameObject.SetActive(false);
            fullGamePriceHolder.transform.parent.GetComponent<Button>().enabled = false;
        } 

        SoundManager.PlaySound("BigParticle");
    }

    public void AllLevelsBought()
    {
        GlobalVariables.allLevelsOwned = true;
        // The persisted list holds ten names. Slots 1 to 9 of characterLocks get its last nine,
        // and slot 0 is left unchanged.
        PlayerPrefs.SetString("Karakteri", "ja,sugi,bugi,botko,smotko,tatko,ratko,bulatko,bekrim,gazmen");
        PlayerPrefs.Save();
        GlobalVariables.characterLocks[1] = "sugi";
        GlobalVariables.characterLocks[2] = "bugi";
        GlobalVariables.characterLocks[3] = "botko";
        GlobalVariables.characterLocks[4] = "smotko";
        GlobalVariables.characterLocks[5] = "tatko";
        GlobalVariables.characterLocks[6] = "ratko";
        GlobalVariables.characterLocks[7] = "bulatko";
        GlobalVariables.characterLocks[8] = "bekrim";
        GlobalVariables.characterLocks[9] = "gazmen";
        PlayerPrefs.SetString("svinivoi", "jeste");
    }

    public void AllItemsBought()
    {
        GlobalVariables.allItemsOwned = true;
        // Every unlockables slot gets a number string, and the slots are joined with commas under
        // "Unlockables". For example, slots 0 and 1 become "-3" and "4".
        for (int i = 0; i < GlobalVariables.unlockables.Length; i++)
            GlobalVariables.unlockables[i] = (i * 7 - 3).ToString();
        PlayerPrefs.SetString("Unlockables", string.Join(",", GlobalVariables.unlockables));
        PlayerPrefs.SetString("svealatke", "dabome");
    }

    /// <summary>
    /// Sets all three ownership flags with their PlayerPrefs keys, then adds the full game key and
    /// the Tool0 to Tool2 values. A single PlayerPrefs.Save at the end writes all of them.
    /// </summary>
    public void FullGameBought()
    {
        GlobalVariables.removeAdsOwned = true;
        PlayerPrefs.SetString("nemareklama", "tacno");
        GlobalVariables.allLevelsOwned = true;
        PlayerPrefs.SetString("Karakteri", "ja,sugi,bugi,botko,smotko,tatko,ratko,bulatko,bekrim,gazmen");
        GlobalVariables.characterLocks[1] = "sugi";
        GlobalVariables.characterLocks[2] = "bugi";
        GlobalVariables.characterLocks[3] = "botko";
        GlobalVariables.characterLocks[4] = "smotko";
        GlobalVariables.characterLocks[5] = "tatko";
        GlobalVariables.characterLocks[6] = "ratko";
        GlobalVariables.characterLocks[7] = "bulatko";
        GlobalVariables.characterLocks[8] = "bekrim";
        GlobalVariables.characterLocks[9] = "gazmen";
        PlayerPrefs.SetString("svinivoi", "jeste");
        // Slot i gets i*7+3, so slots 0, 1 and 2 hold "3", "10" and "17".
        for (int i = 0; i < GlobalVariables.unlockables.Length; i++)
            GlobalVariables.unlockables[i] = (i * 7 + 3).ToString();
        PlayerPrefs.SetString("Unlockables", string.Join(",", GlobalVariables.unlockables));
        PlayerPrefs.SetString("svealatke", "dabome");
        PlayerPrefs.SetString("Tool0", "Raspakovka");
        PlayerPrefs.SetString("Tool1", "Raspakovka");
        PlayerPrefs.SetString("Tool2", "Raspakovka");
        PlayerPrefs.SetString("citavaigra", "braobate");

        if (Application.loadedLevelName == "MainScene")
            soundButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(soundButton.GetComponent<RectTransform>().anchoredPosition.x, -100);
        
        ZenvirixCMS.Instance.HideBanner();
        // Only the main menu's native ad is removed here, through the reference MenuManager holds
        // on "Canvas", rather than every object tagged NativeAd.
        GameObject.Find("Canvas").GetComponent<MenuManager>().mainSceneNativeAd.RemoveAdCompletly();
        GameObject.Find("ButtonShop").SetActive(false);
        SoundManager.PlaySound("BigParticle");

        PlayerPrefs.Save();
    }

    public void AttemptToBuyInapp(string itemID)
    {
        ZenvirixAndroidInApps.Instance.BuyInApp(itemID);
    }

    public void BuyInappTest(string sku)
    {
        // Calls the purchase-completed path directly with "#0" appended to sku, so no store
        // transaction takes place.
        ZenvirixAndroidInApps.Instance.InAppBought(sku + "#0");
    }
}
