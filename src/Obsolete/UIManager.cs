/*
 * Drives a debug panel in the Obsolete namespace. Slider callbacks overwrite movement settings on
 * ConfigManager.Instance and copy each value into that slider's CSlider input field. On Start it
 * copies defaults from Prm into ConfigManager and the sliders, and a button toggles the panel's
 * visibility.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Obsolete
{
    public class UIManager : MonoBehaviour
    {
        public Transform toolBoard;
        public Text switchWord;

        public Slider massSlider;
        public Slider forceSlider;
        public Slider speedSlider;
        public Slider turnRateSlider;

        /// <summary>
        /// True while the panel is shown; it starts true, so the first toggle hides the panel.
        /// </summary>
        bool IsSwitchOn = true;
        void Start()
        {
            // Seeds ConfigManager and the sliders from Prm before any slider is moved.
            ResetParam();
        }

        void Update()
        {

        }

        public void UpdateMass(float mass)
        {
            ConfigManager.Instance.mass = mass;
            // Each slider needs a CSlider component on the same object; otherwise GetComponent
            // returns null and the call throws.
            massSlider.GetComponent<CSlider>().UpdateInputField(mass);
        }

        public void UpdateForce(float force)
        {
            ConfigManager.Instance.maxForce = force;
            forceSlider.GetComponent<CSlider>().UpdateInputField(force);
        }

        public void UpdateSpeed(float speed)
        {
            ConfigManager.Instance.maxSpeed = speed;
            speedSlider.GetComponent<CSlider>().UpdateInputField(speed);
        }

        public void UpdateTurnRate(float turnRate)
        {
            ConfigManager.Instance.maxTurnRate = turnRate;
            turnRateSlider.GetComponent<CSlider>().UpdateInputField(turnRate);
        }

        public void SwitchToolBoard()
        {
            if (IsSwitchOn)
            {
                // The label names the action the next click performs, so it offers to open the
                // panel while the panel is hidden.
                switchWord.text = "开启配置面板";
                toolBoard.gameObject.SetActive(false);
            }
            else
            {
                switchWord.text = "关闭配置面板";
                toolBoard.gameObject.SetActive(true);
            }
            IsSwitchOn = !IsSwitchOn;
        }

        public void ResetParam()
        {
            ConfigManager.Instance.mass = Prm.PlayerMass;
            ConfigManager.Instance.maxForce = Prm.PlayerMaxForce;
            ConfigManager.Instance.maxSpeed = Prm.PlayerMaxSpeedWithoutBall;
            ConfigManager.Instance.maxTurnRate = Prm.PlayerMaxTurnRate;
            // Sliders are set after ConfigManager so they show the values just assigned.
            massSlider.value = ConfigManager.Instance.mass;
            forceSlider.value = ConfigManager.Instance.maxForce;
            speedSlider.value = ConfigManager.Instance.maxSpeed;
            turnRateSlider.value = ConfigManager.Instance.maxTurnRate;
        }

        public void ChooseTurnType(int mode)
        {
            Debug.Log(mode);
            // The int is cast without a range check, so any value is stored, whether or not
            // TurnType defines it.
            ConfigManager.Instance.turnType = (TurnType)mode;
        }

    }
}
