using UnityEngine;
using UnityEngine.UI;

public class HSVColor : MonoBehaviour {
    Text text;
    void Awake()
    {
        text = GetComponent<Text>();
    }
	// Update is called once per frame
	void Update ()
    {
        // Hue ping-pongs between 0 and 1 each second, cycling the text colour.
        text.color = Color.HSVToRGB(Mathf.PingPong(Time.time, 1), 1, 1);
	}
}
