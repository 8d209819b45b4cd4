/*
 * Shows and hides the broadcast column. PlayGuangBo and StopGuangBo both toggle the GameObject
 * held by the UIModel singleton, so that column must be assigned before either is called.
 */
using com.bribevex.Common;
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.GuangBo
{
    /// <summary>
    /// Model of the broadcast (marquee); its column is UIModel.GuangBoColumn.
    /// </summary>
    public class GuangBoModel : Singleton<GuangBoModel>, IContextModel
    {
        public void Init()
        {
        }

        public void OnLoadData()
        {
        }

        public void PlayGuangBo()
        {
            SetColumnActive(true);
        }

        public void StopGuangBo()
        {
            SetColumnActive(false);
        }

        private void SetColumnActive(bool active)
        {
            // The column is read on each call, so a replaced column is used.
            Singleton<UIModel>.Instance.GuangBoColumn.SetActive(active);
        }

        public void Tick(float deltaTimeInSeconds)
        {
        }
    }
}
