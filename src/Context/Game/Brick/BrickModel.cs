using com.bribevex.Common;

namespace com.bribevex.Context.Game.Brick
{
    /// <summary>
    /// Model of the brick context.
    /// </summary>
    public class BrickModel : Singleton<BrickModel>, IContextModel
    {
        /// <summary>
        /// Index of the equipped cube skin (RoleSetting.SelectBall).
        /// </summary>
        public int SelectBall;

        public void Init()
        {
        }

        public void OnLoadData()
        {
            SelectBall = ManagerMediator.GameRecord.Role.SelectBall;
        }

        public void Tick(float deltaTimeInSeconds)
        {
        }
    }
}
