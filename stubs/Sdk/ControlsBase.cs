// Stand-in for the SDK controls' singleton base (ads, analytics, sign-in): one lazy instance per type.
public class ControlsBase<T> where T : class, new()
{
    static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
                instance = new T();
            return instance;
        }
    }
}

public class YY_SDK
{
}
