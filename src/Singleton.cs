using DallaVo;

// The inherited class or 'subclass' that actually is a singleton
public sealed class Singleton : SingletonBase<Singleton>
{    // This constructor is private, so it's not possible to create an instance of this class outside of the class,
    // or through inheritance
    
    private Singleton()
    {
    }
   
}
