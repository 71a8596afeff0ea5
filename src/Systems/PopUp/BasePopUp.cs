using System.Collections;
using UnityEngine;
using LanroTra.Systems.Windows;
using UnityEngine.UI;

namespace LanroTra.Systems.PopUp
{
    
    /// <summary>
    /// Tüm UI PopUp penceresi tipleri için işlevsel temel sınıf. Çıkış animasyonu ve durum döngüsü <see cref="BaseWindow"/> ordan alınır, ek temel özellik olarak
    /// yönetilecek <see cref="contentsRectTransform"/> eklenir.
    /// <para>Çıkış animasyonu handler callbackleri override edilecekse <see cref="BaseWindow"/> referans alınmalıdır</para>
    /// </summary>
    public abstract class BasePopUp : BaseWindow, IPopUp
    {
        [SerializeField] private RectTransform _contentsRectTransform;
        [SerializeField] private Graphic _backGroundGraphic;
        /// <summary>
        /// Must be assigned in the inspector, because Initialize uses the button without a null
        /// check.
        /// </summary>
        [SerializeField] private Button _backgroundButton;

        private Coroutine destroyCoroutine;

        protected RectTransform contentsRectTransform => _contentsRectTransform;
        protected Graphic backgroundGraphic => _backGroundGraphic;
        protected Button backgroundButton => _backgroundButton;

        //-----------------------------------
        // OVERRIDE METHOD
        //-----------------------------------

        /// <summary>
        /// Arkaplan koyartmanın bainding edilmesini sağlar
        /// </summary>
        protected override void Initialize()
        {
            // The base setup runs first, so the window is prepared before the background tap is
            // bound.
            base.Initialize();

            // Every background tap goes to OnBackgroundTap, which does nothing here, so a subclass
            // must override it to close.
            backgroundButton.onClick.AddListener(OnBackgroundTap);
        }

        /// <summary>
        /// Arkaplanın tıklanma olayı
        /// </summary>
        public virtual void OnBackgroundTap()
        {
        }

        //-----------------------------------
        // CALLBACKS + HANDLERS
        //-----------------------------------
        
        /// <summary>
        /// Çıkış animasyonu oynadıktan sonra objenin temizlenmesi
        /// </summary>
        protected override void OnDisappearingComplete()
        {
            // If completion fires again before destruction, the pending wait restarts, so only one
            // destroy is scheduled.
            if (destroyCoroutine != null)
                StopCoroutine(destroyCoroutine);

            destroyCoroutine = StartCoroutine(DestroyCoroutine());
        }

        private IEnumerator DestroyCoroutine()
        {
            // Waiting one frame lets the rest of the exit-animation handling finish before the
            // object is destroyed.
            yield return null;
            Destroy(gameObject);
        }
    }
}
