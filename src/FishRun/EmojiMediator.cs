/*
 * Drives the emoji picker. The constructor copies the initiative emoji configs, gives up to eight
 * child images under the view's root their icons, and binds one name per filled slot plus the
 * background. The handlers below are named "OnClick" followed by each bound name. An emoji click
 * plays the click sound, sends "Battle_Emoji_CD" and closes the picker. A background click only
 * closes it. OnRemove empties and drops all three collections.
 */
using System.Collections.Generic;
using PureMVC.Patterns;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Config;
namespace FishRun
{
    public class EmojiMediator : Mediator
    {
        public new const string NAME = "EmojiMediator";
        private EmojiUI _ui;
        /// <summary>
        /// This is a new list filled by AddRange, so clearing it in OnRemove leaves whatever
        /// ConfigManager returned untouched.
        /// </summary>
        private List<EmojiConfig> m_EmojiConfigList;

        /// <summary>
        /// Names to bind: one per emoji slot, then "BgImageBtn" last. A slot whose config lookup
        /// fails keeps a null entry.
        /// </summary>
        private string[] m_Btns;

        /// <summary>
        /// One entry per child of EmojiRoot, in child order. A child without an Image adds null.
        /// </summary>
        private List<Image> m_EmojiImage;

        public EmojiMediator(UIBase view) : base(NAME, view)
        {
            _ui = (EmojiUI)view;
            _ui.InitUI();
            m_EmojiConfigList = new List<EmojiConfig>();
            m_EmojiConfigList.AddRange(Singleton<ConfigManager>.Instance.GetInitiativeEmojiConfigList());
            m_EmojiImage = new List<Image>();
            
            InitBtns();
            _ui.BindButtons(this, m_Btns, "OnClick");
        }

        private void InitBtns()
        {
            for (int i = 0; i < _ui.EmojiRoot.childCount; i++)
            {
                m_EmojiImage.Add(_ui.EmojiRoot.GetChild(i).GetComponent<Image>());
            }

            // Capped at eight to match the eight OnClickEmoji handlers. For example, 10 configs
            // give count 8 and a name array of length 9. EmojiRoot needs at least count children,
            // or m_EmojiImage[i] throws.
            int count = Mathf.Min(m_EmojiConfigList.Count,8);
            m_Btns = new string[count + 1];
            for (int i = 0; i < count; i++)
            {
                EmojiConfig info = Singleton<ConfigManager>.Instance.GetEmojiConfigById(m_EmojiConfigList[i].Id);
                // If the lookup by Id fails, that slot gets no sprite, no bound name and stays in
                // its current active state.
                if(info != null)
                {
                    m_EmojiImage[i].sprite = ResourcesMgr.LoadSprite(info.IconName);
                    m_Btns[i] = "Emoji" + i;
                    m_EmojiImage[i].gameObject.SetActive(true);
                }
            }
            // The background always takes the last slot, so it is bound even with zero configs;
            // count 0 gives an array of one.
            m_Btns[m_Btns.Length - 1] = "BgImageBtn";
        }

        private void OnClickEmoji0(PointerEventData p)
        {
            ShowEmojiById(0);
        }
        private void OnClickEmoji1(PointerEventData p)
        {
            ShowEmojiById(1);
        }
        private void OnClickEmoji2(PointerEventData p)
        {
            ShowEmojiById(2);
        }
        private void OnClickEmoji3(PointerEventData p)
        {
            ShowEmojiById(3);
        }
        private void OnClickEmoji4(PointerEventData p)
        {
            ShowEmojiById(4);
        }
        private void OnClickEmoji5(PointerEventData p)
        {
            ShowEmojiById(5);
        }
        private void OnClickEmoji6(PointerEventData p)
        {
            ShowEmojiById(6);
        }
        private void OnClickEmoji7(PointerEventData p)
        {
            ShowEmojiById(7);
        }


        private void ShowEmojiById(int id)
        {
            MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_ClickBtn);
            AppFacade.SendNotification("Battle_Emoji_CD");
            UIManager.Close<EmojiUI>();
        }
        private void OnClickBgImageBtn(PointerEventData p)
        {
            MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_ClickBtn);
            UIManager.Close<EmojiUI>();
        }

        /// <summary>
        /// After this, all three collections are null. Calling InitBtns again would throw
        /// NullReferenceException, so the mediator is not reusable once removed.
        /// </summary>
        public override void OnRemove()
        {
            base.OnRemove();
            m_EmojiConfigList.Clear();
            m_EmojiConfigList = null;
            System.Array.Clear(m_Btns, 0, m_Btns.Length);
            m_Btns = null;
            m_EmojiImage.Clear();
            m_EmojiImage = null;
        }
        
    }
}
