/*
 * Text popup that hides itself: the object starts inactive, and setting Hide to false shows it and
 * restarts the timer. Update deactivates it again once showTime (1 s) has passed. TextContent
 * writes to the label only when one is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class DelayHide : MonoBehaviour {

    private float duration;

    [SerializeField]
    private Text context;

    private float showTime = 1.0f;
    private bool _hide = true;

    // Use this for initialization
    void Start ()
    {
        gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
        if (!_hide)
        {
            duration += Time.deltaTime;
            if (duration >= showTime)
            {
                duration = 0.0f;
                _hide = true;
                gameObject.SetActive(false);
            }
        }
    }

    public bool Hide
    {
        set {
            gameObject.SetActive(!value);
            // Resetting duration here gives every new show a full second, even if the popup was
            // already visible.
            this.duration = 0;
            _hide = value;
        }
    }

    public string TextContent
    {
        set {
            if (context)
            {
                this.context.text = value;
            }
        }
    }
}
