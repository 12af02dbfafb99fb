// Stand-in for I2 Localization's Localize component: holds a term and writes the term's
// translation (see LocalizationManager: the term itself when none is held) into the Text or
// TextMeshPro text on its object, when enabled, when the term is set and when the language changes.
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace I2.Loc
{
    public class Localize : MonoBehaviour
    {
        public string mTerm = "";

        public string Term { get => mTerm; set => SetTerm(value); }

        /// <summary>As in I2, an empty term leaves the current one.</summary>
        public void SetTerm(string primary)
        {
            if (!string.IsNullOrEmpty(primary)) mTerm = primary;
            OnLocalize(true);
        }

        public void OnLocalize(bool Force = false)
        {
            if (!Force && !isActiveAndEnabled) return;
            if (string.IsNullOrEmpty(mTerm)) return;
            var translation = LocalizationManager.GetTermTranslation(mTerm, LocalizationManager.IsRight2Left, 0, true);
            var tmp = GetComponents<Component>().OfType<TMP_Text>().FirstOrDefault();
            if (tmp != null) { tmp.text = translation; return; }
            var text = GetComponent<Text>();
            if (text != null) text.text = translation;
        }

        void Refresh() => OnLocalize();

        void OnEnable()
        {
            LocalizationManager.OnLocalizeEvent += Refresh;
            OnLocalize();
        }

        void OnDisable() => LocalizationManager.OnLocalizeEvent -= Refresh;
    }
}
