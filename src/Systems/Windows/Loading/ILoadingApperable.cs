/*
 * Contract for objects that show and hide a LoadingWindow as coroutines, given a LoadingType:
 * None, in and out, in only, or out only.
 */
using System.Collections;

namespace LanroTra.Systems.Windows.Loading
{
    public interface ILoadingApperable
    {
        #region Functions

        #region Public Functions

        public IEnumerator AppearLoadingWindow(LoadingWindow loadingWindow, LoadingType loadingType);
        public IEnumerator DisappearLoadingWindow(LoadingWindow loadingWindow, LoadingType loadingType);

        #endregion


        #endregion
    }

    public enum LoadingType
    {
        None,
        InAndOut,
        InOnly,
        OutOnly
    }
}
