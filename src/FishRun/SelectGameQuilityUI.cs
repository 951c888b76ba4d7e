/*
 * Two-option quality view that marks the chosen option by swapping sprites between its two images.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FishRun
{
    public class SelectGameQuilityUI : UIBase
    {
        public const string RESOURCE_NAME = "SelectGameQuilityUI";

        // 页面元素
        Image _selectFast;
        Image _selectNormal;
        Text _fastTxt;
        Text _normalTxt;

        Sprite unselectSp;
        Sprite selectSp;

        public override void InitUI()
        {
            _selectFast = GetCom<Image>("SelectFast");
            _selectNormal = GetCom<Image>("SelectNormal");
            _normalTxt = GetCom<Text>("NormalText");
            _fastTxt = GetCom<Text>("FastNormal");
            // The prefab's starting sprites define both states: the fast image supplies the
            // unselected look and the normal image the selected look, so the prefab must start
            // with normal shown as selected.
            unselectSp = _selectFast.sprite;
            selectSp = _selectNormal.sprite;
        }

        /// <summary>
        /// Each setter writes both images, so one call is enough; the mediator calls both with
        /// opposite values, which gives the same result.
        /// </summary>
        public void SetSelectFast(bool isShow)
        {
            _selectFast.sprite = isShow ? selectSp : unselectSp;
            _selectNormal.sprite = isShow ? unselectSp : selectSp;
        }

        public void SetSelectNormal(bool isShow)
        {
            _selectNormal.sprite = isShow ? selectSp : unselectSp;
            _selectFast.sprite = isShow ? unselectSp : selectSp;
        }
    }
}
