namespace com.bribevex.Context
{
    /// <summary>
    /// Model of a child context; ContextUtils keeps the started ones and ticks them.
    /// </summary>
    public interface IContextModel
    {
        void Init();

        void OnLoadData();

        void Tick(float deltaTimeInSeconds);
    }
}
