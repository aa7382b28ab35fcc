/*
 * Connects purchases to game actions. Init subscribes to the purchase-success event and then
 * initializes PurchaseMgr. When a purchase succeeds and its TDPurchase serviceKey names a public
 * method of shopServiceType, that method is invoked by reflection.
 */
using System;
using System.Reflection;
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class ShopModule : MonoBehaviour
    {

        private Type m_ShopServiceType;

        /// <summary>
        /// Resolved by name on first read and then cached. The name resolves to this module's own
        /// type, so its public methods, such as RandomLevelUp, act as the services.
        /// </summary>
        public Type shopServiceType
        {
            get
            {
                if (m_ShopServiceType == null)
                {
                    m_ShopServiceType = Type.GetType("SydaTia.Game.ShopModule");
                }
                return m_ShopServiceType;
            }

        }

        public void Init()
        {
            TSingleton<EventSystem>.S.Register(SDKEventID.OnPurchaseSuccess, OnPurchaseSuccess);

            PurchaseMgr.S.Init();
            PurchaseMgr.S.InitPurchaseInfo();
        }

        protected void OnPurchaseSuccess(int key, params object[] args)
        {
            // args[0] is expected to hold the TDPurchase; the "as" cast gives null for any other
            // type.
            TDPurchase tdPurachase = args[0] as TDPurchase;

            if (tdPurachase.itemNum > 0)
            {
            }

            // 处理自定义的服务
            ProcessPurchaseService(tdPurachase);
        }

        protected void ProcessPurchaseService(TDPurchase data)
        {
            if (data == null || String.IsNullOrEmpty(data.serviceKey))
            {
                return;
            }

            Type shopServiceType = this.shopServiceType;

            if (shopServiceType == null)
            {
                return;
            }

            // serviceKey must name a public method on this type: a static one runs without a
            // target, an instance one on this module; it gets the TDPurchase if it takes one.
            MethodInfo method = shopServiceType.GetMethod(data.serviceKey);

            if (method == null)
            {
                Log.e("Invalid Purchase Service Name:" + data.serviceKey);
                return;
            }

            try
            {
                // Exceptions thrown by the service are logged and not rethrown to the event
                // sender.
                method.Invoke(method.IsStatic ? null : this, method.GetParameters().Length == 0 ? null : new object[] { data });
            }
            catch (Exception e)
            {
                Log.e(e);
            }
        }

        /// <summary>
        /// A service reached through the serviceKey "RandomLevelUp". It takes no parameter, so
        /// Invoke passes no arguments.
        /// </summary>
        public void RandomLevelUp()
        {
            GameInfo.data.GetInfoHelper().GetRandomHandler().ProcessClickAction(true);
        }
    }
}
