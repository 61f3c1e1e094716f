/*
 * Runs the statistics screen. On start it reads the saved state into a Statistic, fills in the
 * result numbers and shows four wheel panels, greying those not yet unlocked. The next locked
 * wheel gets an unlock button; its dialog shows the points and coins needed, and Unlock spends the
 * coins, saves and reloads the scene so the panels are redrawn. While the unlock or shop dialog is
 * open, the screen behind is dimmed and inert, and Escape closes the dialog instead of leaving.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StatisticController : MonoBehaviour
{
    private GameObject ResultPanel;
    private GameObject WheelPanel;

    /// <summary>
    /// Both are set in ShowSingleStats and later read by UnlockDialogOpen and Unlock, so the dialog
    /// depends on Start having run.
    /// </summary>
    private int UnlockStage;
    private int CurrentPoints;

    private GameObject DialogShop;
    private GameObject DialogUnlock;

    /// <summary>
    /// These flags decide what Escape does in Update, so every open and close path must set them.
    /// </summary>
    private bool isUnlockDialogOpen = false;
    private bool isShopDialogOpen = false;

    private GameObject DialogInterface;
    private FadingDialog FadingDialog;
    private GameObject CoinsEmptyText;

    /// <summary>
    /// Tint applied to both the panel and its wheel image for each locked stage.
    /// </summary>
    private Color lockColor = new Color(150f / 255f, 139f / 255f, 139f / 255f);

    private GameServicesImpl GameServicesImpl;

    private void Awake()
    {
        ResultPanel = gameObject.transform.Find("ResultPanel").gameObject;
        WheelPanel = gameObject.transform.Find("WheelPanel").gameObject;

        DialogInterface = GameObject.Find("DialogInterface");
        // Child order matters: index 0 must be the unlock dialog and index 1 the shop.
        DialogUnlock = DialogInterface.transform.GetChild(0).gameObject;
        DialogShop = DialogInterface.transform.GetChild(1).gameObject;
        FadingDialog = FindObjectOfType<FadingDialog>();
        GameServicesImpl = FindObjectOfType<GameServicesImpl>();

        CoinsEmptyText = gameObject.transform.Find("CoinsEmptyText").gameObject;
    }

    // Start is called before the first frame update
    void Start()
    {
        ShowSingleStats();
    }

    // Update is called once per frame
    void Update()
    {
        // Escape leaves for the menu only when neither dialog is open.
        if(Input.GetKeyDown(KeyCode.Escape) && 
            !isUnlockDialogOpen && !isShopDialogOpen)
        {
            SceneManager.LoadScene(SceneNames.Menu);
        }

        // The shop is checked first, so if both flags were set, one press closes only the shop.
        if (Input.GetKeyDown(KeyCode.Escape) && isShopDialogOpen)
        {
            DialogShopClose();
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && isUnlockDialogOpen)
        {
            UnlockDialogClose(); 
        }
    }

    public void UnlockDialogOpen()
    {
        isUnlockDialogOpen = true; 
        DialogUnlock.SetActive(true);

        // UnlockStage indexes the HelperConstants arrays; for example, at stage 2 the dialog shows
        // Stages[2] minus the player's points and the price CoinsUnlock[2].
        DialogUnlock.gameObject.transform.Find("DialogUnlockTitle").GetComponent<Text>().text = HelperConstants.StagesNames[UnlockStage];
        DialogUnlock.gameObject.transform.Find("DialogUnlockNeeded").GetComponent<Text>().text = Localize.GetLocalizedString("MoreNeededPoints") + " " 
            + HelperFunction.ChangePointsToString(HelperConstants.Stages[UnlockStage] - CurrentPoints);
        DialogUnlock.gameObject.transform.Find("DialogUnlockButton").gameObject.transform.Find("CoinTxt").GetComponent<Text>().text = HelperConstants.CoinsUnlock[UnlockStage].ToString();

        // The extra text line appears only for stages 2 and 3.
        if (UnlockStage > 1)
        {
            DialogUnlock.gameObject.transform.Find("DialogUnlockText3").gameObject.SetActive(true);
        }

        StartCoroutine(FadingDialog.FadeCanvas(DialogUnlock.gameObject.GetComponent<CanvasGroup>(), 0f, 1f, 0.5f));
        // Dims the screen behind and blocks its input until a matching close restores alpha 1 and
        // interactivity.
        this.gameObject.GetComponent<CanvasGroup>().alpha = 0.5f;
        this.gameObject.GetComponent<CanvasGroup>().interactable = false;
    }

    public void UnlockDialogClose()
    {
        isUnlockDialogOpen = false;
        DialogUnlock.SetActive(false);

        StartCoroutine(FadingDialog.FadeCanvas(DialogUnlock.gameObject.GetComponent<CanvasGroup>(), 1f, 0f, 0.5f));
        this.gameObject.GetComponent<CanvasGroup>().alpha = 1f;
        this.gameObject.GetComponent<CanvasGroup>().interactable = true;
    }

    public void ShopOpen()
    {
        isShopDialogOpen = true;
        DialogShop.SetActive(true);

        StartCoroutine(FadingDialog.FadeCanvas(DialogShop.gameObject.GetComponent<CanvasGroup>(), 0f, 1f, 0.5f));
        this.gameObject.GetComponent<CanvasGroup>().alpha = 0.5f;
        this.gameObject.GetComponent<CanvasGroup>().interactable = false;
    }

    public void DialogShopClose()
    {
        isShopDialogOpen = false;
        DialogShop.SetActive(false);

        StartCoroutine(FadingDialog.FadeCanvas(DialogShop.gameObject.GetComponent<CanvasGroup>(), 1f, 0f, 0.5f));
        this.gameObject.GetComponent<CanvasGroup>().alpha = 1f;
        this.gameObject.GetComponent<CanvasGroup>().interactable = true;
    }

    public void Unlock()
    {
        GameState gs = GameState.Instance;
        State state = gs.State;
        Statistic statistic = new Statistic(state);

        // A fresh Statistic is built from the live state, so the coin balance reflects any earlier
        // spending.
        if(statistic.CoinsToSpend >= HelperConstants.CoinsUnlock[UnlockStage])
        {
            state.UnlockWheelWithCoins(HelperConstants.CoinsUnlock[UnlockStage]);
            gs.Save();

            // Stage 3 is the golden panel, so unlocking it also triggers the golden achievement.
            if(UnlockStage == 3)
            {
                GameServicesImpl.GetGoldenAchiev();
            }

            // Reloading this scene redraws every panel with the new unlock state.
            SceneManager.LoadScene(SceneNames.Statistic);
        }
        else
        {
            UnlockDialogClose();
            CoinsEmptyText.SetActive(true);
            // HideCoinsEmptyText is invoked by name after two seconds, so it must keep that exact
            // name.
            Invoke("HideCoinsEmptyText", 2.0f);
        }
    }

    private void ShowSingleStats()
    {
        Statistic statistic = new Statistic(GameState.Instance.State);

        ResultPanel.transform.Find("WonNumber").GetComponent<Text>().text = statistic.WonSingleGames.ToString();
        ResultPanel.transform.Find("PointsNumber").GetComponent<Text>().text = HelperFunction.ChangePointsToString(statistic.TotalSinglePoints);
        ResultPanel.transform.Find("RoundRecord").GetComponent<Text>().text = statistic.RecordRound.ToString();
        ResultPanel.transform.Find("CoinsNumber").GetComponent<Text>().text = statistic.CoinsToSpend.ToString();

        // The next wheel after the current one is the one to unlock; for example, CurrentWheel 1
        // gives UnlockStage 2.
        UnlockStage = statistic.CurrentWheel + 1;
        CurrentPoints = statistic.TotalSinglePoints;

        GameObject[] wheelPanels = new GameObject[4];
        wheelPanels[0] = WheelPanel.gameObject.transform.Find("StandardWheelPanel").gameObject;
        wheelPanels[1] = WheelPanel.gameObject.transform.Find("BronzeWheelPanel").gameObject;
        wheelPanels[2] = WheelPanel.gameObject.transform.Find("SilverWheelPanel").gameObject;
        wheelPanels[3] = WheelPanel.gameObject.transform.Find("GoldenWheelPanel").gameObject;

        // The localized Dict string picks a per-language sprite folder under Resources/Wheels.
        string dict = Localize.GetLocalizedString("Dict");
        for (int i = 0; i < wheelPanels.Length; i++)
        {
            string file = "Wheels/" + dict + "/" + HelperConstants.StagesFiles[i];
            wheelPanels[i].transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>(file);
        }

        // With UnlockStage 2, panels 2 and 3 are greyed with their point gaps shown; with
        // UnlockStage 4 every wheel is unlocked and nothing is greyed.
        if (UnlockStage < wheelPanels.Length)
        {
            for (int i = UnlockStage; i < wheelPanels.Length; i++)
            {
                wheelPanels[i].GetComponent<Image>().color = lockColor;
                wheelPanels[i].transform.GetChild(0).GetComponent<Image>().color = lockColor;
                GameObject unlockPoints = wheelPanels[i].transform.Find("UnlockPoints").gameObject;
                unlockPoints.SetActive(true);
                unlockPoints.GetComponent<Text>().text = Localize.GetLocalizedString("MoreNeededPoints") + " "
                    + HelperFunction.ChangePointsToString(HelperConstants.Stages[i] - CurrentPoints);
            }

            // Only the immediate next wheel gets an unlock button, so stages are unlocked in
            // order.
            GameObject button = wheelPanels[UnlockStage].transform.Find("UnlockButton").gameObject;
            button.SetActive(true);
        }
    }

    public void BackToMainMenu()
    {
        SceneManager.LoadScene(SceneNames.Menu);
    }

    public void HideCoinsEmptyText()
    {
        CoinsEmptyText.SetActive(false);
    }
}
