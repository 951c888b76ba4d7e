using System.Collections.Generic;
using Config;
using Framework.Utils;
using UnityEngine;

namespace FishRun
{
    /// <summary>
    /// Puts a fish model on show in the UI (home screen, skin picker) and plays its animations.
    /// Each display point holds one model at a time.
    /// </summary>
    public class ShowModelManager : Singleton<ShowModelManager>
    {
        public const float ANI_FADE = 0.1f;

        // Model on show, by the display point (instance id) that holds it.
        private readonly Dictionary<int, GameObject> _shown = new Dictionary<int, GameObject>();

        private ShowModelManager()
        {
        }

        /// <summary>
        /// Shows the model of FishConfig row modelId under parent at localPos, on the parent's
        /// layer, replacing the model that point showed before. Nothing changes if the row or its
        /// prefab (Prefabs/&lt;Model&gt;) is missing.
        /// </summary>
        public void ShowModel(int modelId, Transform parent, Vector3 localPos)
        {
            if (parent == null)
            {
                return;
            }
            FishConfig config = Singleton<ConfigManager>.Instance.GetFishConfigByID(modelId);
            if (config == null)
            {
                return;
            }
            GameObject prefab = ResourcesMgr.Load<GameObject>("Prefabs/" + config.Model);
            if (prefab == null)
            {
                Debug.LogErrorFormat("Show model Prefabs/{0} is missing", config.Model);
                return;
            }
            int key = parent.GetInstanceID();
            GameObject old;
            if (_shown.TryGetValue(key, out old) && old)
            {
                // Hidden at once, so PlayAni in this frame finds the new model's Animator and not
                // the old one that is destroyed at the end of the frame.
                old.SetActive(false);
                Object.Destroy(old);
            }
            GameObject model = Object.Instantiate(prefab, parent);
            model.name = config.Model;
            model.transform.localPosition = localPos;
            ObjectUtil.ChangeLayerAll(model, parent.gameObject.layer);
            model.SetActive(true);
            _shown[key] = model;
        }

        /// <summary>
        /// Cross-fades the first Animator under root (the model on show) to the state aniName.
        /// </summary>
        public void PlayAni(string aniName, Transform root)
        {
            if (root == null || string.IsNullOrEmpty(aniName))
            {
                return;
            }
            Animator animator = root.GetComponentInChildren<Animator>();
            if (animator != null)
            {
                animator.CrossFade(aniName, ANI_FADE);
            }
        }
    }
}
