/*
 * Tracks double clicks on the Button on this object: a first click stores its time, a later click
 * resets the count, and Update drops a first click older than CLICK_DELAY seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class DoubleClick : MonoBehaviour {

    public const float CLICK_DELAY = 0.5f;
    int clickCount;
    float time = 0;

    void Update() {
        // Example: a first click at 3.0 seen by Update at 3.6 gives 0.6 > 0.5, so the count
        // resets.
        if (Time.time - time > CLICK_DELAY)
            clickCount = 0;
    }

    void Start() {
        Button button = gameObject.GetComponent<Button>();
        button.onClick.AddListener(() => OnClick(button));
        clickCount = 0;
    }

    private void OnClick(Button button) {
        if (clickCount == 0) {
            time = Time.time;
            clickCount++;
            return;
        }

        if (clickCount > 2) {
            clickCount = 0;
            return;
        }

        switch (button.name) {
            case "PanelF":
            case "PanelR":
                break;
        }
        clickCount = 0;
    }
}
