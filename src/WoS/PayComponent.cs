/*
 * Framework component that turns ad and exit requests into messages for the bridge held in
 * m_LorbetraPay. It shows or hides a reward button according to ADStrategy, sends window and
 * reward ad requests with callbacks, and keeps a running timer used for interval ads. The bridge
 * reference is assigned in the Inspector.
 */
using UnityEngine;
using UnityGameFramework.Runtime;
namespace WoS
{
    public class PayComponent : GameFrameworkComponent
    {

        [SerializeField]
        private LorbetraPay m_LorbetraPay = null;

        private float m_Timer = 0f;

        private float m_lastWindowADTime = 0f;


        private void Start()
        {

        }
        void Update()
        {
            // Game time summed since this component began updating; PopIntervalWindowAD passes it
            // along with the last window-ad time.
            m_Timer += Time.deltaTime;
        }

        /// <summary>
        /// 根据策略判断是否得显示
        /// </summary>
        /// <param name="button"></param>
        public void CanShowRewardADBtn(GameObject button)
        {
            // Any strategy above zero shows the button; zero or a negative value hides it.
            if(m_LorbetraPay.ADStrategy > 0)
            {
                button.SetActive(true);
            }else
            {
                button.SetActive(false);
            }
        }

        /// <summary>
        /// 间隔弹出窗口广告
        /// </summary>
        public void PopIntervalWindowAD()
        {
            // PayUtility decides from the strategy, the stored last-ad time and the timer; the
            // last time goes by ref so it can record a new pop. Both callbacks do nothing.
            if (PayUtility.CanPopIntervalWindowAD(m_LorbetraPay.ADStrategy, ref m_lastWindowADTime, m_Timer))
                m_LorbetraPay.u3dToJava_msg("100", new Callback(() => { return; }), new Callback(() => { return;  }));
        }

        /// <summary>
        /// 弹出窗口广告
        /// </summary>
        public void PopWindowAD()
        {
            m_LorbetraPay.u3dToJava_msg("100", new Callback(() => { return; }), new Callback(() => { return; }));
        }

        /// <summary>
        /// 弹出窗口广告
        /// </summary>
        public void PopPauseWindowAD()
        {
            m_LorbetraPay.u3dToJava_msg("101", new Callback(() => { return; }), new Callback(() => { return; }));
        }

        /// <summary>
        /// 播放激励广告
        /// </summary>
        /// <param name="OnPlayRewardADSuccess"></param>
        /// <param name="OnPlayRewardADFail"></param>
        public void PlayRewardAD(Callback OnPlayRewardADSuccess, Callback OnPlayRewardADFail)
        {
            // The caller's callbacks are wrapped and run when the bridge reports the outcome.
            m_LorbetraPay.u3dToJava_msg("150", new Callback(() => { OnPlayRewardADSuccess(); return; }), new Callback(() => { OnPlayRewardADFail(); return; }));
        }

        /// <summary>
        /// 退出游戏
        /// </summary>
        public void Quit()
        {
            m_LorbetraPay.u3dToJava_exit();
        }
    }
}
