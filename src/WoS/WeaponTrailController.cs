using UnityEngine;

namespace WoS
{
    /// <summary>
    /// 武器残影。
    /// </summary>
    public class WeaponTrailController : MonoBehaviour
    {
        [SerializeField]
        private GameObject m_Trail = null;

        /// <summary>
        /// Hides the weapon trail.
        /// </summary>
        public void HideTrail()
        {
            m_Trail.SetActive(false);
        }
    }
}
