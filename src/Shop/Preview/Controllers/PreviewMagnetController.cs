/*
 * Previews a magnet with no setup or visuals of its own. Show and Hide either toggle the object's
 * activation at once or wait one second before setting isShow. Show triggers ZoomCommand on both
 * paths, passing true only in the immediate case.
 */
using System.Collections;
using System.Collections.Generic;

using LanroTra.Shop.Invoker;
using LanroTra.Shop.Invoker.Commands.Visual;
using LanroTra.Utils;
using UnityEngine;

namespace LanroTra.Shop.Preview.Controllers {
    public class PreviewMagnetController : Base.BasePreviewController {
        public override void Initialize() {
        }

        public override void DeInitialize() {
        }

        public override void UpdateVisual() {
        }

        public override IEnumerator Show(bool isImmediate = false) {
            if (isImmediate) {
                isShow = true;
                gameObject.SetActive(true);
                ZoomCommand.Instance.Invoke(true);
                yield break;
            }
            
            ZoomCommand.Instance.Invoke();
            // WaitForSeconds counts scaled time, so this one-second delay follows Time.timeScale.
            yield return new WaitForSeconds(1);
            isShow = true;
        }

        public override IEnumerator Hide(bool isImmediate = false) {
            if (isImmediate) {
                isShow = false;
                gameObject.SetActive(false);
                yield break;
            }
            
            yield return new WaitForSeconds(1);
            isShow = false;
            gameObject.SetActive(false);
        }
    }
}
