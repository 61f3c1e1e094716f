/*
 * Drives a consent screen for ad personalization. The two choice handlers store the answer in
 * PlayerPrefs under cookies_policy, as 1 for personalized or 0 for non-personalized, then load the
 * menu scene. ShowNonPersonalizeContent and BackButtonClick switch the same dialog between two
 * views by swapping localized text and which buttons are visible. Awake caches the text and
 * buttons first, so the handlers can use them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PrivacyDialogController : MonoBehaviour
{
    private Text CookieContent;
    private Button PersonalizeBtn;
    private Button NonPersonalizeBtn;
    private Button AgreeBtn;
    private Button MoreBtn;
    private Button BackBtn;

    private void Awake()
    {
        // Each lookup uses an exact child name and path; renaming a child in the hierarchy makes
        // Find return null and the handlers fail.
        CookieContent = gameObject.transform.Find("ScrollView").transform.Find("Viewport").transform.Find("Content")
            .transform.Find("CookiesContent").GetComponent<Text>();
        PersonalizeBtn = gameObject.transform.Find("PersonalizeButton").GetComponent<Button>();
        NonPersonalizeBtn = gameObject.transform.Find("NonPersonalizeButton").GetComponent<Button>();
        MoreBtn = gameObject.transform.Find("MoreButton").GetComponent<Button>();
        AgreeBtn = gameObject.transform.Find("AgreeButton").GetComponent<Button>();
        BackBtn = gameObject.transform.Find("BackButton").GetComponent<Button>();
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void PersonalizeAdsClick()
    {
        // Other code reads this key, so its name and the values 1 and 0 must stay in step with
        // those readers.
        PlayerPrefs.SetInt("cookies_policy", 1);
        SceneManager.LoadScene(SceneNames.Menu);
    }

    public void NonPersonalizeAdsClick()
    {
        PlayerPrefs.SetInt("cookies_policy", 0);
        SceneManager.LoadScene(SceneNames.Menu);
    }

    public void ShowNonPersonalizeContent()
    {
        // Switches to the explanation view: the choice buttons hide, and Agree and Back appear
        // with the link relabelled.
        CookieContent.text = Localize.GetLocalizedString("CookiesContentNon");
        PersonalizeBtn.gameObject.SetActive(false);
        NonPersonalizeBtn.gameObject.SetActive(false);
        MoreBtn.GetComponentInChildren<Text>().text = Localize.GetLocalizedString("NonPersonalizeBtnLink");
        AgreeBtn.gameObject.SetActive(true);
        BackBtn.gameObject.SetActive(true);
    }

    public void ShowLearnHowContent()
    {
        Application.OpenURL("http://apps.example/privacy_policy_and.html");
    }

    public void BackButtonClick()
    {
        // Restores exactly what ShowNonPersonalizeContent changed, so the two methods must stay
        // mirror images.
        CookieContent.text = Localize.GetLocalizedString("CookiesContent");
        PersonalizeBtn.gameObject.SetActive(true);
        NonPersonalizeBtn.gameObject.SetActive(true);
        MoreBtn.GetComponentInChildren<Text>().text = Localize.GetLocalizedString("LearnHowBtn");
        AgreeBtn.gameObject.SetActive(false);
        BackBtn.gameObject.SetActive(false);
    }
}
