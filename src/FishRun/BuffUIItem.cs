/*
 * Shows one buff as an icon with a fill bar, taking both sprites from the buff's config entry.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FishRun
{
    public class BuffUIItem : UIBase
    {
        public const string RESOURCE_NAME = "BuffUIItem";

        private Image m_BuffImage = null;
        private Image m_BuffFill = null;

        public BuffType m_buffType;

        public override void InitUI()
        {
            base.InitUI();
            // The icon image is looked up under the same name as RESOURCE_NAME.
            m_BuffImage = GetCom<Image>(RESOURCE_NAME);
            m_BuffFill = GetCom<Image>("Silder");
        }

        public void SetBuffFillAmount(float value)
        {
            if (m_BuffFill)
            {
                // Clamped to 0..1, so 1.5 fills fully and -0.2 empties the bar. With no fill image
                // the call is ignored.
                value = Mathf.Clamp01(value);

                m_BuffFill.fillAmount = value;
            }
        }

        public void SetUIDataByBuffId(BuffType id)
        {
            var config = AppFacade.DManager.DDataTableManager.GetBuffStruct(id);
            // An unknown buff id changes nothing, not even m_buffType.
            if (config != null)
            {
                m_buffType = id;
                m_BuffImage.sprite = ResourcesMgr.LoadSprite(config.Icon);
                m_BuffFill.sprite = ResourcesMgr.LoadSprite(config.Silder);
            }
        }

        public void Show(bool isShow)
        {
            gameObject.SetActive(isShow);
        }
    }
}
