/*
 * An entity that, after the base Entity setup, moves the GameObject of the first
 * SkinnedMeshRenderer found on it or its children to the layer Constant.Layer.UILayerId.
 */
using GameFramework;
using UnityEngine;
using UnityGameFramework.Runtime;

namespace WoS
{
    public class ModelLogic : Entity
    {
        /// <summary>
        /// 在这里修改需要显示在战场（Battlefield）中的模型的Layer
        /// </summary>
        protected override void OnShow(object userData)
        {
            base.OnShow(userData);

            GetComponentInChildren<SkinnedMeshRenderer>().gameObject.layer = Constant.Layer.UILayerId;
        }
    }
}
