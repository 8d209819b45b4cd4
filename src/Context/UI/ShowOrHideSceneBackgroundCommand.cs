using com.bribevex.Common;
using com.bribevex.SDK;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// Shows the main scene background with the sprites from SpriteId on, or hides it.
    /// </summary>
    public class ShowOrHideSceneBackgroundCommand : UIBaseCommand
    {
        [Inject]
        public bool IsShow { get; set; }

        [Inject]
        public SpriteId SpriteId { get; set; }

        public override void Execute()
        {
            var sceneBackground = Model.SceneBackgroundElementView;
            if (null == sceneBackground)
            {
                LogManager.LogError("No scene background to show or hide");
                return;
            }
            sceneBackground.gameObject.SetActiveSilent(IsShow);
            if (IsShow)
            {
                sceneBackground.SetBackground(SpriteId);
            }
        }
    }
}
