using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;
using LanroTra.Systems.Windows;
using LanroTra.Systems.Windows.MainUIWindows;
using UnityEngine.Serialization;

#if UNITY_EDITOR
using UnityEditor;
#endif

namespace LanroTra.Systems.PopUp
{
    /// <summary>
    /// Pop-up sistemi, List bir sistem, Prefab olarak kesindeleştirilmiş pop-up'ları create edebilir
    /// mevcut id'leriyle show/hide methodlarıyla kontrol sağlar
    /// </summary>
    [DisallowMultipleComponent]
    public class PopUpSystem : BaseSystem<PopUpSystem>
    {
        [SerializeField] private List<BasePopUp> popupPrefabs;

        private RectTransform safeAreaRectTransform => WindowSystem.Instance.Get<StaticMainCanvas>().SafeAreaRectTransform;
        private List<IPopUp> popUps => safeAreaRectTransform.GetComponentsInChildren<IPopUp>().ToList();

        //-----------------------------------
        //  INITIALIZE METHODS
        //-----------------------------------
        public override void Initialize()
        {
            
        }

        //-----------------------------------
        //  PUBLIC METHODS
        //-----------------------------------
        /// <summary>
        /// Prefab referansı ile T pop-up'u oluşturarak bu objeyi geri döndürür
        /// </summary>
        public T Create<T>(IPopUp prefab = null) where T : IPopUp
        {
            IPopUp popup = prefab == null ? popupPrefabs.First(_popup => _popup is T) : prefab;
            IPopUp popUp = Instantiate((Object)popup, safeAreaRectTransform, false) as IPopUp;

            return (T)popUp;
        }

        /// <summary>
        /// Elde aktif olarak olan pop-up'larda T id'sine sahip olanı geri döndürür
        /// </summary>
        public T Get<T>() where T : IPopUp
        {
            return (T)popUps.Find(_popup => _popup is T);
        }

        public T ForceGet<T>(IPopUp prefab = null) where T : IPopUp
        {
            return popUps.Find(_popup => _popup is T) is T popup ? popup : Create<T>(prefab);
        } 
        
        //-----------------------------------
        //  SHOW/HIDE METHODS
        //-----------------------------------
        /// <summary>
        /// T ile id'lenmiş pop-up'ı delay ve duration değerleri kullanarak gösterir
        /// </summary>
        public void Show<T>(float? delay = null, float? duration = null) where T : IPopUp
        {
            List<IPopUp> popUps = this.popUps;
            for (int i = 0; i < popUps.Count; ++i)
            {
                IPopUp popup = popUps[i];
                if (popup is T)
                {
                    popup.Appear(delay, duration);
                    break;
                }
            }
        }

        /// <summary>
        /// T ile id'lenmiş pop-up'ı delay ve duratio değerleriyle gizler
        /// </summary>
        public void Hide<T>(float? delay = null, float? duration = null) where T : IPopUp
        {
            List<IPopUp> popUps = this.popUps;
            for (int i = 0; i < popUps.Count; ++i)
            {
                IPopUp popup = popUps[i];
                if (popup is T)
                {
                    popup.Disappear(delay, duration);
                    break;
                }
            }
        }

        /// <summary>
        /// T ile id'lenmiş pop-up'ın gösterilme durumunu bool olarak döndürür
        /// </summary>
        public bool IsVisible<T>() where T : IPopUp
        {
            return popUps.Exists(popUp => popUp is T);
        }
        
        /// <summary>
        /// Aktif olarak shown olan tüm pop-uplaro gizler
        /// </summary>
        public void HideAll(float? delay = null, float? duration = null)
        {
            popUps.ForEach(popup =>popup.Disappear(delay, duration));
        }
    }
}
