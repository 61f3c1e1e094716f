using UnityEngine;
using UnityEngine.UI;

public class SliderValueText : MonoBehaviour
{
    private Text number;

    // Start is called before the first frame update
    void Start()
    {
        // Needs a Text on this object and a Slider on it or a parent. The label changes only when
        // the value changes, not at start.
        number = this.GetComponent<Text>();
        this.GetComponentInParent<Slider>().onValueChanged.AddListener(HandleValueChanged);
    }

    void HandleValueChanged(float value)
    {
        number.text = value.ToString();
    }
}
