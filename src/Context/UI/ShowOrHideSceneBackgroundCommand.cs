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
            sceneBackground.gameObject.SetActiveSilent(IsShow);
            if (IsShow)
            {
                sceneBackground.SetBackground(SpriteId);
            }
        }
    }
}
