using System;
using System.Linq;
using Xunit;
using Xunit.Abstractions;
namespace Game.Tests
{
    public class ZzH5Scratch
    {
        private readonly ITestOutputHelper _out;
        public ZzH5Scratch(ITestOutputHelper o) { _out = o; }
        [Fact]
        public void Dump()
        {
            foreach (var t in new Action[] {
                () => new MessageBoxTests().MessageBox3_ConfirmRunsAction_QuitPlaysCloseSoundAndCloses(),
                () => new MessageBoxTests().MessageBoxBuy_RightConfirmsLeftCancelsQuitCloses_BackdropIsBlankScreenshot(),
                () => new MessageBoxTests().MessageTextBox_TypeFillsLinesHidesExtraSlotsStacksThem_UnknownTypeLogs_QuitCloses(),
                () => new PromptTests().QiPao_ShowsTextUnderTransform_GuideEffectDestroyedOnHide(),
                () => new PromptTests().UI3DActor_ViewGetsActorCameraAndTexture_HidingReleasesThem(),
                () => new PromptTests().SceneBackground_ShowsBothHalves_KeepsRightWhenMissing_Hides() })
            {
                t();
                _out.WriteLine("-----");
                foreach (var l in TestScene.Logs.Where(l => !l.StartsWith("[Log]"))) _out.WriteLine(l.Length > 200 ? l.Substring(0, 200) : l);
            }
        }
    }
}
