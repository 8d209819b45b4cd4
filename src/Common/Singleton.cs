namespace com.bribevex.Common
{
    /// <summary>
    /// Lazily created process-wide instance of a plain class.
    /// </summary>
    public class Singleton<T> where T : class, new()
    {
        private static T s_instance;

        public static T Instance
        {
            get { return s_instance ?? (s_instance = new T()); }
        }
    }
}
