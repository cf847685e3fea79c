// Stand-in for UniFramework.Singleton.ISingleton: a singleton that UniSingleton creates, updates each frame and destroys.
namespace UniFramework.Singleton
{
    public interface ISingleton
    {
        void OnCreate(object createParam);
        void OnUpdate();
        void OnDestroy();
    }
}
