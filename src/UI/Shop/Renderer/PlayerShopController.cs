/*
 * A MonoBehaviour exposing public OpenShopWindow and CloseShopWindow calls whose bodies are empty,
 * so calling either has no effect; it also declares a private Rigidbody field and a Coroutine
 * field.
 */
using System;
using DG.Tweening;
using LanroTra.Systems.Inventory;
using LanroTra.Systems;
using UnityEngine;
using LanroTra.Systems.Windows;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using Random = UnityEngine.Random;

namespace LanroTra.UI.Shop.Renderer
{
    public class PlayerShopController : MonoBehaviour
    {
        #region Private Variables
        
        private Rigidbody _rigidbody;
        private Coroutine turnCoroutine;
        
        #endregion

        #region Public Functions
        public void OpenShopWindow()
        {
        }
        
        public void CloseShopWindow()
        {
        }
        #endregion
        
    }
}
