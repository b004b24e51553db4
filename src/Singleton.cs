namespace Util
{
    /// <summary>
    /// Plain (non-MonoBehaviour) singleton: created on first use of Instance, then Init runs once.
    /// </summary>
    public class Singleton<T> where T : Singleton<T>, new()
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new T();
                    instance.Init();
                }
                return instance;
            }
        }

        protected virtual void Init()
        {
        }
    }
}
