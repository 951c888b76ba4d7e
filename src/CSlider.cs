/*
 * Mirrors a Slider's value as text in an InputField: Start copies the value of the Slider on this
 * GameObject, and UpdateInputField writes whatever value it is given.
 */
using UnityEngine;
using UnityEngine.UI;

public class CSlider : MonoBehaviour {
    public InputField inputField;

    public void UpdateInputField(float v)
    {
        inputField.text = v.ToString();
    }
	void Start () {
        inputField.text = GetComponent<Slider>().value.ToString();
    }
	
	// Update is called once per frame
	void Update () {
	
	}


    
}
