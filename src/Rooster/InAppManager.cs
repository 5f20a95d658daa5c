/*
 * Wraps OpenIAB in-app billing for the Google store. Event handlers are attached in OnEnable and
 * detached in OnDisable. Start maps each Android SKU to the same id on the Google store and
 * initializes the service with the license key. A purchase stores one callback, which the purchase
 * success and failure events later invoke. Each successful purchase is consumed right away so the
 * product can be bought again.
 */
using System;
using System.Collections.Generic;
using OnePF;
using UnityEngine;

namespace Rooster
{
    public class InAppManager : Singleton<InAppManager>
    {
        private bool _isInitialized;
        public string lincenseKey;
        public List<string> skuListAndroid;
        public List<string> skuListIOS;
        public List<string> skuListWP;
        /// <summary>
        /// This is a single shared slot: the result of any purchase goes to whichever callback was
        /// stored last.
        /// </summary>
        private Action<PurchaseCallBack> inAppCallback;


        void OnEnable()
        {
            OpenIABEventManager.billingSupportedEvent += billingSupportedEvent;
            OpenIABEventManager.billingNotSupportedEvent += billingNotSupportedEvent;
            OpenIABEventManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
            OpenIABEventManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
            OpenIABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;
            OpenIABEventManager.purchaseFailedEvent += purchaseFailedEvent;
            OpenIABEventManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
            OpenIABEventManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
        }

        void OnDisable()
        {
            // Remove all event handlers
            OpenIABEventManager.billingSupportedEvent -= billingSupportedEvent;
            OpenIABEventManager.billingNotSupportedEvent -= billingNotSupportedEvent;
            OpenIABEventManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
            OpenIABEventManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
            OpenIABEventManager.purchaseSucceededEvent -= purchaseSucceededEvent;
            OpenIABEventManager.purchaseFailedEvent -= purchaseFailedEvent;
            OpenIABEventManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
            OpenIABEventManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
        }

        // Use this for initialization
        void Start()
        {
            foreach (var skuId in skuListAndroid)
            {
                // Each SKU is mapped to itself, so game code uses the same id that the store uses.
                OpenIAB.mapSku(skuId, OpenIAB_Android.STORE_GOOGLE, skuId);
            }


            // Only the Google store is listed as preferred and available, and its key is
            // lincenseKey.
            var options = new Options
            {
                verifyMode = OptionsVerifyMode.VERIFY_EVERYTHING,
                prefferedStoreNames = new string[] { OpenIAB_Android.STORE_GOOGLE },
                availableStoreNames = new string[] { OpenIAB_Android.STORE_GOOGLE },
                storeKeys = new Dictionary<string, string> { { OpenIAB_Android.STORE_GOOGLE, lincenseKey } },
                storeSearchStrategy = SearchStrategy.INSTALLER_THEN_BEST_FIT
            };

            // Transmit options and start the service
            OpenIAB.init(options);
        }


        #region PUBLICS
        public void QueryInventory(string[] skus)
        {
            OpenIAB.queryInventory(skus);
        }

        public void PurchaseProduct(string sku, Action<PurchaseCallBack> callback)
        {
            // A null callback keeps the previously stored one, so that older callback receives
            // this purchase's result.
            if (callback != null)
            {
                inAppCallback = callback;
            }

            // The developer payload is passed as an empty string.
            OpenIAB.purchaseProduct(sku, string.Empty);
        }

        public void ConsumeProduct(Purchase purchase)
        {
            OpenIAB.consumeProduct(purchase);
        }

        public void ConsumeProduct(string sku)
        {
            // Builds a Purchase from the SKU alone so a product can be consumed by id.
            OpenIAB.consumeProduct(Purchase.CreateFromSku(sku));
        }
        #endregion
        #region CALLBACK
        private void billingSupportedEvent()
        {
            // _isInitialized is set only here, so a billingNotSupported event leaves it false.
            _isInitialized = true;
            Debug.Log("billingSupportedEvent");
        }

        private void billingNotSupportedEvent(string error)
        {
            Debug.Log("billingNotSupportedEvent: " + error);
        }

        private void queryInventorySucceededEvent(Inventory inventory)
        {
            Debug.Log("queryInventorySucceededEvent: " + inventory);
        }

        private void queryInventoryFailedEvent(string error)
        {
            Debug.Log("queryInventoryFailedEvent: " + error);
        }

        private void purchaseSucceededEvent(Purchase purchase)
        {
            Debug.Log("purchaseSucceededEvent: " + purchase);

            // The callback is invoked before the purchase is consumed and is not cleared
            // afterwards.
            if (inAppCallback != null)
            {
                var callback = new PurchaseCallBack();
                callback.success = true;
                inAppCallback.Invoke(callback);
            }

            // Consuming every successful purchase treats all products as consumable.
            ConsumeProduct(purchase);
        }

        private void purchaseFailedEvent(int errorCode, string errorMessage)
        {
            Debug.Log("purchaseFailedEvent: " + errorMessage);
            // A failure reports success false, and the error code and message are only logged.
            if (inAppCallback != null)
            {
                var callback = new PurchaseCallBack();
                callback.success = false;
                inAppCallback.Invoke(callback);
            }
        }

        private void consumePurchaseSucceededEvent(Purchase purchase)
        {
            Debug.Log("consumePurchaseSucceededEvent: " + purchase);
        }

        private void consumePurchaseFailedEvent(string error)
        {
            Debug.Log("consumePurchaseFailedEvent: " + error);
        }
        #endregion
    }
}
