/*
 * Builds single components on bare GameObjects and checks what they do when enabled or called,
 * with no room running. Captioned creates the object inactive so the component's fields can be set
 * before any start-up code runs. It then activates the object and runs one PlayerLoop frame so
 * that code has run before the label is read.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Tests.Client
{
    public class ComponentTests : SceneTest
    {
        /// <summary>
        /// Passing withLabel false leaves the object with no UILabel and returns null, so a test
        /// can check the component copes with a missing label.
        /// </summary>
        static UILabel Captioned<T>(System.Action<T> set, bool withLabel = true) where T : MonoBehaviour
        {
            GameObject go = new GameObject("Label_Captioned");
            go.SetActive(false);
            UILabel label = withLabel ? go.AddComponent<UILabel>() : null;
            set(go.AddComponent<T>());
            go.SetActive(true);
            PlayerLoop.Frame();
            return label;
        }

        [Fact]
        public void CaptionControllerPutsTheCaptionOnItsLabel()
        {
            Assert.Equal("연승 보너스", Captioned<CaptionController>(c => c.caption_id = "winstreak_caption_1").text);
        }

        [Fact]
        public void CaptionControllerWithoutALabelDoesNothing()
        {
            // There is no assertion: the test passes if enabling the component without a label
            // throws nothing.
            Captioned<CaptionController>(c => c.caption_id = "winstreak_caption_1", false);
        }

        [Fact]
        public void DeviceCaptionIsTheAndroidOneOffMobileAndTheIosOneOnIPhone()
        {
            // One setter is used for both objects, and only Application.platform differs between
            // them. So the first label shows the caption_aos text and the second the caption_ios
            // text.
            System.Action<CaptionController_Device> set = c => { c.caption_aos = "system_ok"; c.caption_ios = "winstreak_caption_1"; };
            Assert.Equal("확인", Captioned(set).text);
            Application.platform = RuntimePlatform.IPhonePlayer;
            Assert.Equal("연승 보너스", Captioned(set).text);
        }

        [Fact]
        public void ChildIsPlacedByTheFirstPresetContainedInItsName()
        {
            // The parent stays inactive while the child and the preset list are attached.
            // Activation therefore sees the default position and the filled list.
            GameObject parent = new GameObject("Holder");
            parent.SetActive(false);
            GameObject child = new GameObject("Gun_01");
            child.transform.SetParent(parent.transform);
            ChildTransformController ctc = parent.AddComponent<ChildTransformController>();
            ctc.defalutLocalPosition = new Vector3(9, 9, 9);
            ctc.lsTranInfo = new List<ChildTransformController.ChildInfo> {
                new ChildTransformController.ChildInfo { name = "Gun", localPosition = new Vector3(1, 2, 3), localScale = new Vector3(2, 2, 2) },
                new ChildTransformController.ChildInfo { name = "Gun_01", localPosition = new Vector3(4, 5, 6) },
            };
            parent.SetActive(true);
            // Activation alone puts the child at the default position, before any preset is
            // matched.
            Assert.Equal(new Vector3(9, 9, 9), child.transform.localPosition);

            // The name Gun_01 contains both Gun and Gun_01. The first entry in the list wins,
            // giving position (1,2,3) and scale 2.
            ctc.SetChildTransformController(child);
            Assert.Equal(new Vector3(1, 2, 3), child.transform.localPosition);
            Assert.Equal(new Vector3(2, 2, 2), child.transform.localScale);

            child.name = "Sword";
            // A name containing no preset name falls back to the default position and to scale
            // one.
            ctc.SetChildTransformController(child);
            Assert.Equal(new Vector3(9, 9, 9), child.transform.localPosition);
            Assert.Equal(Vector3.one, child.transform.localScale);
        }
    }
}
