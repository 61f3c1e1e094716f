using UnityEngine;

/// <summary>
/// Writes rate_app_status as 1 after Rate, 2 for Later and 3 for Never.
/// </summary>
public class RatePanelController : MonoBehaviour
{
    private GameObject ratePanel;

    private void Awake()
    {
        // The panel must be the first child of this object.
        ratePanel = gameObject.transform.GetChild(0).gameObject;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Rate()
    {
        Application.OpenURL("market://details?id=com.example.wheelofphrases");
        PlayerPrefs.SetInt("rate_app_status", 1);
    }

    public void Later()
    {
        PlayerPrefs.SetInt("rate_app_status", 2);
    }

    public void Never()
    {
        PlayerPrefs.SetInt("rate_app_status", 3);
    }
}
